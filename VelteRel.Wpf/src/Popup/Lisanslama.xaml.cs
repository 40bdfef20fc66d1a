/*
 * Builds an activation request and checks a returned license for the current machine. On load, the
 * disk serial and Windows account from KeyGetir go into a Lisans object with UygulamaID -1, which
 * is serialized to indented JSON, encrypted with CryptorEngine and shown in txtKey. On clicking
 * the license button, the text in txtLisansNo is decrypted and deserialized, then compared with
 * the same two machine values before it is stored through Register.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace VelteRel.Wpf.Popup
{
    /// <summary>
    /// Interaction logic for Lisanslama.xaml
    /// </summary>
    public partial class Lisanslama : Window
    {
        private string gelenHDD = "";
        private string gelenUserAccont = "";
        private bool OncedenKayitVarmi = false;
        private int GelenLogicalRef = 0;
        private int uygulamaID = -1;

        public Lisanslama()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {


            string HDD = KeyGetir.HDDSeriNo;
            string WindowsAccount = KeyGetir.WindowsAccount;
            var lisans = new VelteRel.DAL.MyType.Lisans();
            lisans.HDD_SERI = HDD;
            lisans.WINDOWS_KULLANICISI = WindowsAccount;
            // A value of -1 fails the positive check in btnLisansla_Click, so this request key
            // pasted back as a license is rejected.
            lisans.UygulamaID =  -1;

            var jsonToStr =  Newtonsoft.Json.JsonConvert.SerializeObject(lisans, Newtonsoft.Json.Formatting.Indented);
            var key = VelteRel.BLL.JalmevexAraclar.CryptorEngine.Encrypt(jsonToStr, false);
            txtKey.Text = key;


        }

        private void btnLisansla_Click(object sender, RoutedEventArgs e)
        {

            var strToJson = VelteRel.BLL.JalmevexAraclar.CryptorEngine.Decrypt(txtLisansNo.Text, false);
            var gelenLisans = Newtonsoft.Json.JsonConvert.DeserializeObject<VelteRel.DAL.MyType.Lisans>(strToJson);

            // Only a positive UygulamaID is accepted; zero or negative leads to the same alert as
            // a machine mismatch.
            if (gelenLisans.UygulamaID > 0)
            {
                if ((KeyGetir.HDDSeriNo == gelenLisans.HDD_SERI) && (KeyGetir.WindowsAccount == gelenLisans.WINDOWS_KULLANICISI))
                {
                    var jsonToStr = Newtonsoft.Json.JsonConvert.SerializeObject(gelenLisans, Newtonsoft.Json.Formatting.Indented);
                    // The license is re-serialized and encrypted again here, not stored as the
                    // pasted text; Register.Write takes the Windows account as its first argument.
                    var key = VelteRel.BLL.JalmevexAraclar.CryptorEngine.Encrypt(jsonToStr, false);

                    VelteRel.Wpf.Classes.Register register = new VelteRel.Wpf.Classes.Register();
                    register.Write(KeyGetir.WindowsAccount, key);

                    JalmevexMessageBox.Information("Lisanslama İşlemi Başarılı..");
                    // The window closes only on success, so after an alert the user can enter
                    // another key.
                    this.Close();
                }
                else
                {
                    JalmevexMessageBox.Alert("Geçersiz Registration Key");
                }

            }
            else
            {

                JalmevexMessageBox.Alert("Geçersiz Registration Key");
            }
        }

    }
}
