/*
 * When the window has loaded, a new thread walks through a fixed series of status texts and
 * percentages, handing each one to the UI thread through the Dispatcher. Each step sets the
 * progress bar and the status label. The step at 100 opens the main menu window and closes the
 * splash screen.
 */
namespace VelteRel.Wpf
{
    using System;
    using System.Threading;
    using System.Windows;
    using System.Windows.Threading;

    public partial class SplashScreen : Window
    {
        public SplashScreen()
        {
            InitializeComponent();
            // Starting the work on Loaded means the progress bar and label already exist and are
            // shown before any update reaches them.
            Loaded += new RoutedEventHandler(SplashScreen_Loaded);
        }

        private void SplashScreen_Loaded(object sender, RoutedEventArgs e)
        {
            Go();
        }

        void Go()
        {
            string str = "";

            // Dispatcher.Invoke blocks this thread until the UI thread has run each lambda, so
            // every lambda reads the shared str before the next assignment changes it; BeginInvoke
            // here would let a lambda see a later text.
            ThreadStart start = delegate () {
                str = "STOK KARTLARI YUKLENİYOR";
                Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => this.Update(10, str)));
                str = "MARKALAR YUKLENİYOR";
                Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => Update(20, str)));
                str = "KDV GRUPLARI YUKLENİYOR";
                Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => Update(30, str)));
                str = "KATEGORİLER YUKLENİYOR";
                Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => Update(40, str)));
                str = "KASALAR YUKLENİYOR";
                Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => Update(50, str)));
                str = "CARİ KARTLARI YUKLENİYOR";
                Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => Update(60, str)));
                str = "BİRİMLER YUKLENİYOR";
                Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => Update(100, str)));
            };
            Thread t = new Thread(start);
            t.Start();
        }

        private void Update(int value,string str)
        {
            this.progressBar.Value = (double)value;
            this.Info.Text = str;
            if (value == 100)
            {
                // The main menu is shown before this window closes, so an application window stays
                // open at every point during the switch.
                AnaMenu ana = new AnaMenu();
                ana.Show();
                this.Close();
            }
        }

        private void SplashYukle()
        {
        }
    }
}
