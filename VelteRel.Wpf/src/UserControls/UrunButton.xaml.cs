/*
 * Product tile control: setting Urun shows the name, adds Price2 on a new line when the
 * constructor flag allows it, and loads a picture by code. A left mouse release raises
 * JalmevexUrunClick with this control as sender.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using Environment = System.Environment;

// ReSharper disable once CheckNamespace
namespace VelteRel.Wpf.UserControls
{
    public partial class UrunButton : UserControl
    {
        public event EventHandler JalmevexUrunClick = null;
        private readonly bool _plufiyatgozuksunmu;
        private MX_001_ITEMS urun;

        public UrunButton(bool plufiyatgozuksunmu)
        {
            _plufiyatgozuksunmu = plufiyatgozuksunmu;
            InitializeComponent();
        }

        public MX_001_ITEMS Urun
        {
            get => urun;
            set
            {
                urun = value;
                tttxxxttt.Text = urun.Name + (_plufiyatgozuksunmu ? Environment.NewLine + urun.Price2.ToPara() : "");
                // ResimGetir is called twice, once to test for null and once to read Resim; with
                // no result the previous image stays.
                if (Genel.ResimGetir(Urun.Code) != null)
                {
                    image.Source = Genel.ResimGetir(Urun.Code).Resim;
                }
            }
        }

        private void UserControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            JalmevexUrunClick?.Invoke(this, e);
        }
    }
}
