/*
 * Computes a selling price from an entered unit price: up to three cascading discounts and VAT are
 * applied to a quantity of one, then a profit percentage is added. The result is kept in
 * HesaplananFiyat for the caller to read after the window closes. Closing with the close button
 * resets it to zero.
 */
using System.Windows;

namespace VelteRel.Wpf.Popup
{
    public partial class FiyatUzerindenSatisFiyatiHesaplaPopup : Window
    {
        public decimal HesaplananFiyat { get; set; } = 0;

        public FiyatUzerindenSatisFiyatiHesaplaPopup(decimal? _girilenFiyat)
        {
            InitializeComponent();
            if (_girilenFiyat.HasValue) txtFiyat.Text = _girilenFiyat.Value.ToString();
        }

        /// <summary>
        /// Each discount applies to what remains after the previous one. For example, price 100
        /// with discounts 10, 10 and 0 gives discounts of 10 and 9, a subtotal of 81, VAT at 20 of
        /// 16.2, and a total of 97.2. All outputs are rounded to 2 places.
        /// </summary>
        _PRICE fiyatHesapla(decimal birimFiyat,decimal kdv,decimal miktar,decimal iskonto1,decimal iskonto2,decimal iskonto3)
        {
            _PRICE price = new _PRICE();
            decimal toplam = birimFiyat * miktar;
            decimal iskonto = 0;
            decimal iskonto_1 = toplam * (iskonto1 / 100);
            decimal toplam_2 = toplam - iskonto_1;
            decimal iskonto_2 = toplam_2 * (iskonto2 / 100);
            decimal toplam_3 = toplam_2 - iskonto_2;
            decimal iskonto_3 = toplam_3 * (iskonto3 / 100);
            iskonto = iskonto_1 + iskonto_2 + iskonto_3;
            decimal aratoplam = toplam - iskonto;
            decimal toplamkdv = aratoplam * kdv / 100;
            decimal geneltoplam = aratoplam + (aratoplam * kdv / 100);

            price.TOPLAM = decimal.Round(toplam, 2);
            price.TOPLAM_ISKONTO = decimal.Round(iskonto, 2);
            price.ARATOPLAM = decimal.Round(aratoplam, 2);
            price.GENELTOPLAM = decimal.Round(geneltoplam, 2);
            price.TOPLAM_KDV = decimal.Round(toplamkdv, 2);

            return price;
        }

        /// <summary>
        /// Blank discount and profit fields count as 0; any non-blank text still goes through
        /// decimal.Parse.
        /// </summary>
        private static decimal bosIseSifir(string metin)
        {
            return string.IsNullOrWhiteSpace(metin) ? 0 : decimal.Parse(metin);
        }

        private void btnHesapla_Click(object sender, RoutedEventArgs e)
        {
            HesaplananFiyat = fiyatHesapla(decimal.Parse(txtFiyat.Text), decimal.Parse(txtKdv.Text), 1, bosIseSifir(txtIskonto1.Text), bosIseSifir(txtIskonto2.Text), bosIseSifir(txtIskonto3.Text)).GENELTOPLAM;
            // Profit is added to the already rounded total, and the sum is not rounded again:
            // 97.20 with 25 gives 121.5.
            HesaplananFiyat = HesaplananFiyat + bosIseSifir(txtKarOrani.Text) * HesaplananFiyat / 100;
            lblHesaplananTutar.Content = "₺ " + HesaplananFiyat.ToString();
        }

        private void btnKapat_Click(object sender, RoutedEventArgs e)
        {
            // Zero tells the caller that nothing was transferred. btnAktar closes without
            // resetting, so the last computed value is kept.
            HesaplananFiyat=0;
            this.Close();
        }

        private void btnAktar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
