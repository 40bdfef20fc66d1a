/*
 * A row control that holds one entry's data. TahsilatAdi and TahsilatEdilenTutar each store their
 * value and refresh a label. The other properties, GirilenTahsilatTutari among them, only hold
 * data for the caller and change nothing on screen.
 */
using VelteRel.DAL;
using System.Windows;
using System.Windows.Controls;

namespace VelteRel.Wpf.UserControls
{
    /// <summary>
    /// Interaction logic for OdemeTahsilatItem.xaml
    /// </summary>
    public partial class OdemeTahsilatItem : UserControl
    {
        string tahsilatadi;
        decimal tahsilattutar;
        decimal girilentahisilat;
        public OdemeTahsilatItem()
        {
            InitializeComponent();
        }
        public MX_001_Kasa Kasa { get; set; } 
        public int TahsilatTuruId { get; set; }
        public bool EftMi { get; set; }
        public int TahsilatKasaId { get; set; }
        public int TahsilatCariId { get; set; }
        public string TahsilatAdi
        {
            get { return tahsilatadi; }
            set
            {
                tahsilatadi = value;
                // Reads the value back through the getter, which returns the value just stored.
                lbl_adi_soyadi.Content = TahsilatAdi; ;
            }
        }
        public decimal TahsilatEdilenTutar
        {
            get
            {
                return tahsilattutar;
            }
            set
            {
                tahsilattutar = value;
                // The amount is formatted by ToPara and given a fixed caption in front.
                lbl_puantutar.Content = "Tahsil Edilen: " + tahsilattutar.ToPara();
            }
        }
        public decimal GirilenTahsilatTutari
        {
            get { return girilentahisilat; }
            set
            {

                girilentahisilat = value;
            }
        }
    }
}
