/*
 * A WPF Button with a hand cursor that re-raises its normal Click as the my_Click event, with
 * itself as sender. It also carries an ExtraText string and a kontrol flag.
 */
using System;
using System.Windows.Input;

namespace VelteRel.Wpf.Classes
{
    public class myButton : System.Windows.Controls.Button
    {
        /// <summary>
        /// Free text kept with the button; the class itself only stores and returns it.
        /// </summary>
        private string extraText;

        public string ExtraText
        {
            get
            {
                return extraText;
            }
            set
            {
                extraText = value;
            }
        }

        public myButton()
        {
            this.Cursor = System.Windows.Input.Cursors.Hand;
            MouseLeftButtonUp += myButton_MouseLeftButtonUp;
            
             Click += MyButton_Click;

            kontrol = false;


        }

        /// <summary>
        /// Forwards Click with the same RoutedEventArgs, so my_Click handlers can cast e back to
        /// RoutedEventArgs. With no subscribers, nothing is raised.
        /// </summary>
        private void MyButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (my_Click != null)
            { 
              this.my_Click(this, e);
            }
        }
       



        /// <summary>
        /// Starts false in the constructor.
        /// </summary>
        public bool kontrol { get; set; }

        void myButton_MouseUp(object sender, MouseButtonEventArgs e)
        {
        }

        void myButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            kontrol = false;
        }

        private void timer_Tick(object sender, EventArgs e)
        {
        }

        void myButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// A custom and the regular click event
        /// </summary>
        public event EventHandler my_Click;
    }
}
