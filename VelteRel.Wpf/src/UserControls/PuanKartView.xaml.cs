/*
 * Shows a Vw_Cariler record with an amount. Setting SeciliPuanKartCari puts the record's
 * Definition_ into lbl_adi_soyadi, and setting PuanTutar writes the amount, formatted by ToPara,
 * into lbl_puantutar.
 */
using VelteRel.DAL;
using System.Windows;
using System.Windows.Controls;

namespace VelteRel.Wpf.UserControls
{
    /// <summary>
    /// Interaction logic for PuanKartView.xaml
    /// </summary>
    public partial class PuanKartView : UserControl
    {
        Vw_Cariler secilipuankartCari;
        decimal puanTutar;
        public PuanKartView()
        {
            InitializeComponent();
        }
        public Vw_Cariler SeciliPuanKartCari
        {
            get { return secilipuankartCari; }
            set
            {
                secilipuankartCari = value;
                // Definition_ is read from the new value, so assigning null throws here.
                lbl_adi_soyadi.Content = secilipuankartCari.Definition_;
            }
        }
        public decimal PuanTutar
        {
            get { return puanTutar; }
            set
            {
                puanTutar = value;
                lbl_puantutar.Content = "Puan Tutarı : " + puanTutar.ToPara();
            }
        }
    }
}
