/*
 * Runs the licensing dialog. On load it shows the activation key from KeyGetir, and the user
 * pastes a registration key back. Accepting decodes that key from Base64, splits it on '|' and
 * checks its fields against this machine's KeyGetir values; a match stores the key through
 * Register and closes with DialogResult true. Closing without a license shuts the application
 * down.
 */
using DevExpress.Xpf.Editors;
using VelteRel.BLL;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using VelteRel.Wpf.UserControls;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace VelteRel.Wpf.Popup
{
    /// <summary>
    /// Interaction logic for LisansPopup.xaml
    /// </summary>
    public partial class LisansPopup : UserControl
    {
        #region Değişkenler
        JalmevexPopup popup;
        #endregion
        #region Catagory
        /// <summary>
        /// Decides whether closing keeps the application running; it starts false.
        /// </summary>
        bool isLisans = false;
        public LisansPopup()
        {
            InitializeComponent();
            Loaded += LisansPopup_Loaded;



        }
        private void LisansPopup_Loaded(object sender, RoutedEventArgs e)
        {
            popup = (JalmevexPopup)Window.GetWindow(this);
            activationkey.Text = KeyGetir.ActivationKey();
        }
      
        #endregion

        #region Button Click
        private void btn_tmm_my_Click(object sender, EventArgs e)
        {
            String plc = Base64Prosess.Base64Decode(regiskey.Text);
            String[] aa = plc.Split('|');

            // A key must decode to exactly three '|'-separated fields or it is rejected. The first
            // field must equal KeyGetir.WindowsAccount and the second KeyGetir.HDDSeriNo; the
            // third is not checked.
            if (aa.Length == 3)
            {
                string findWindowPassword = aa[1];
                string findHDD = aa[0];

                if (KeyGetir.HDDSeriNo == findWindowPassword && KeyGetir.WindowsAccount == findHDD)
                {
                    Register reg = new Register();
                    // The encoded key text as entered, not the decoded fields, is stored under the
                    // account value.
                    reg.Write(KeyGetir.WindowsAccount, regiskey.Text);
                    JalmevexMessageBox.Information("Lisanslama İşlemi Başarılı..");
                    popup.DialogResult = true;
                    popup.Close();
                }
                else
                {
                    JalmevexMessageBox.Alert("Geçersiz Registration Key");
                    isLisans = false;
                }
            }
            else
            {
                JalmevexMessageBox.Alert("Geçersiz Registration Key");
                isLisans = false;
            }


        }
        void btn_kapat_my_Click(object sender, EventArgs e)
        {
            if (isLisans)
            {
                popup.DialogResult = true;
                popup.Close();
            }
            else
            {
                popup.DialogResult = false;
                // Without a license the application is shut down and the process is exited
                // outright, instead of only the popup closing.
                System.Windows.Application.Current.Shutdown(110);
                System.Environment.Exit(10);
            }
        }
        #endregion
        private void btn_Copy_my_Click(object sender, EventArgs e)
        {
            // The WinForms clipboard is used both to copy the activation key out and to paste the
            // registration key in.
            System.Windows.Forms.Clipboard.SetText(activationkey.Text);
        }
        private void btn_Copy1_my_Click(object sender, EventArgs e)
        {
            regiskey.Text = System.Windows.Forms.Clipboard.GetText();
        }

        private void btn_kapat_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
