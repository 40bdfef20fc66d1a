using System.Windows;
using System.Windows.Controls;

namespace VelteRel.Wpf.KeyBoard
{
    /// <summary>
    /// A numeric keypad. Tamam closes with DialogResult true and the typed text in Result (null
    /// when nothing was typed); İptal closes with false.
    /// </summary>
    public partial class NumPad : Window
    {
        public string Result { get; private set; }

        public NumPad(string deger, FrameworkElement hedef)
        {
            InitializeComponent();
            txt_deger.Text = deger;
            if (hedef != null) Owner = Window.GetWindow(hedef);
        }

        private void Tus_Click(object sender, RoutedEventArgs e)
        {
            // İptal is the window's cancel button and closes it by itself.
            string tus = (e.OriginalSource as Button)?.Content as string;
            if (tus == null || tus == "İptal") return;
            if (tus == "Tamam")
            {
                Result = txt_deger.Text == "" ? null : txt_deger.Text;
                DialogResult = true;
            }
            else if (tus == "C") txt_deger.Text = "";
            else if (tus == "←")
            {
                if (txt_deger.Text.Length > 0) txt_deger.Text = txt_deger.Text.Remove(txt_deger.Text.Length - 1);
            }
            else if (tus != "," || !txt_deger.Text.Contains(",")) txt_deger.Text += tus;
        }
    }
}
