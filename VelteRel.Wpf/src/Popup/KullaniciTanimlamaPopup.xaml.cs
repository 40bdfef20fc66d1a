/*
 * Creates a user record or edits the one passed in. The type list is filled in the constructor,
 * and the Loaded handler fetches the popup window and copies an existing user into the controls
 * inside content through AutoBind. Saving picks Ekle when no user was given and Duzelt otherwise.
 * Both read the controls back through AutoBind, run the business call on a background task behind
 * the loading panel, and close with DialogResult true.
 */
using DevExpress.Xpf.Editors;
using VelteRel.BLL;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using VelteRel.Wpf.UserControls;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace VelteRel.Wpf.Popup
{
    /// <summary>
    /// Interaction logic for KullaniciTanimlamaPopup.xaml
    /// </summary>
    public partial class KullaniciTanimlamaPopup : UserControl
    {
        #region Değişkenler
        JalmevexPopup popup;
        /// <summary>
        /// Null means a new user is being created, and the save button uses this to choose between
        /// Ekle and Duzelt.
        /// </summary>
        MX_001_SLSMAN Kullanici { get; set; }
        #endregion
        #region Catagory
        public KullaniciTanimlamaPopup(MX_001_SLSMAN _kullanici)
        {
            InitializeComponent();
            // The type list is filled and its first entry selected before any model is bound, so a
            // new user defaults to that first type.
            KullaniciTipDoldur();
            Kullanici = _kullanici;

            Loaded += KullaniciTanimlamaPopup_Loaded;


        }
        void KullaniciBilgisiDoldur()
        {
            AutoBind.ControlDoldur(Kullanici, content);
        }
        private void KullaniciTanimlamaPopup_Loaded(object sender, RoutedEventArgs e)
        {
            popup = (JalmevexPopup)Window.GetWindow(this);
            popup.Press.ESC_Press += btn_kapat_my_Click;

            if ( Kullanici != null)
            {
                KullaniciBilgisiDoldur();
            }
        }


        #endregion
 
        #region Button Click
        void btn_kapat_my_Click(object sender, EventArgs e)
        {
            popup.Close();
        }
        #endregion


        private void KullaniciTipDoldur()
        {

            Type.ItemsSource = DAL.MyType.KullaniciType.TypeListesi();
            Type.SelectedIndex = 0;
        }


        private void btn_kaydet_my_Click(object sender, EventArgs e)
        {

            if (Kullanici == null)
            {
                Ekle();
            }
            else if (Kullanici != null)
            {
                Duzelt();
            }
        }

        async void Duzelt()
        {
            // The model returned by AutoBind.ModelDoldur replaces Kullanici before the update
            // runs.
            Kullanici = AutoBind.ModelDoldur(Kullanici, content);
            Genel.LoadingPanelOpen();
            await Task.Factory.StartNew(() => new BllKullanicilar().Guncelle(Kullanici));
            Genel.LoadingPanelClose();
            JalmevexMessageBox.Information("İşlem Tamamlandı");
            popup.DialogResult = true;
            popup.Close();
        }

        public async void Ekle()
        {
            // Unlike Duzelt, this passes null rather than an existing model when reading the
            // controls into the record to insert.
            var model = AutoBind.ModelDoldur<MX_001_SLSMAN>(null, content);
            Genel.LoadingPanelOpen();
            await Task.Factory.StartNew(() => new BllKullanicilar().Ekle(model));
            Genel.LoadingPanelClose();
            JalmevexMessageBox.Information("İşlem Tamamlandı");
            popup.DialogResult = true;
            popup.Close();
        }
    }
}
