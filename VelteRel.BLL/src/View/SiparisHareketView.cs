/*
 * Builds SiparisHareket view rows from order lines, pulling in the order header, the stock item
 * with its unit, category, brand and VAT group, and the account card in one data layer call. It
 * then flattens them into names, enum text and a per-unit amount.
 */
using VelteRel.DAL;
using VelteRel.DAL.Enums;
using VelteRel.DAL.View;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace VelteRel.BLL.View
{
    public class SiparisHareketView
    {
        public List<SiparisHareket> TumListe(Expression<System.Func<VelteRel.DAL.MX_001_ORFLINE, bool>> filter = null)
        {
            var siparisHareket = new BllSiparisHareketleri();
            // Item fields read without ?. need each line to carry its stock item, or the
            // projection throws; the nested includes let unit, category, brand and VAT names be
            // read here. Tutar becomes a per-unit amount: Tutar 150 with Miktar 3 gives 50, while
            // Miktar 0 or null gives 0 and a null Tutar counts as 0. Without a VAT group,
            // KdvGrupAdi gets a fixed placeholder text instead of name and barcode.
            List<SiparisHareket> LIST = siparisHareket.GetAll_AsNoTracking(filter, null, a => a.MX_001_ORFICHE, a => a.MX_001_ITEMS, a => a.MX_001_ITEMS.MX_001_Birim, a => a.MX_001_ITEMS.MX_001_Categories, a => a.MX_001_ITEMS.MX_001_Mark, a => a.MX_001_ITEMS.MX_001_VatGroup, a => a.MX_001_CLCARD).Select(p =>
            new SiparisHareket
            {
                Hareket_LogicalRef = p.LogicalRef,
                Stok_LogicalRef = p.MX_001_ITEMS.LogicalRef,
                StokKodu = p.MX_001_ITEMS.Code,
                Price1 = p.MX_001_ITEMS.Price1,
                StokAdi = p.MX_001_ITEMS.Name,
                Cari_LogicalRef = p.MX_001_CLCARD?.LogicalRef,
                Definition_ = p.MX_001_CLCARD?.Definition_,
                Fatura_LogicalRef = p.MX_001_ORFICHE?.InvoiceRef,
                BelgeNo = p.MX_001_ORFICHE?.BelgeNo,
                IslemTuru = p.IslemTuru,
                IslemTarihi = p.IslemTarihi,
                IskontoOran1 = p.IskontoOran1,
                IskontoOran2 = p.IskontoOran2,
                IskontoOran3 = p.IskontoOran3,
                IskontoluBirimFiyati = p.IskontoluBirimFiyati,
                IskontoTutar = p.IskontoTutar,
                Miktar = p.Miktar,
                BirimFiyat = p.BirimFiyat,
                AraTutar = p.AraTutar,
                Kdv = p.Kdv,
                KdvGrupId = p.MX_001_ITEMS?.VatGrupId,
                KdvGrupAdi = p.MX_001_ITEMS?.MX_001_VatGroup != null ? p.MX_001_ITEMS?.MX_001_VatGroup?.VatName + "(" + p.MX_001_ITEMS?.MX_001_VatGroup?.VatBarcode + ")" : "Tanımlı Değil",
                KdvOrani = p.KdvOran,
                Tutar = p.Miktar != 0 && p.Miktar != null ? (p.Tutar ?? (decimal)0.00) / (decimal)p.Miktar : 0.00M,
                SlsMan = p.SlsMan,
                BirimId = p.MX_001_ITEMS.BirimId,
                CategoriId = p.MX_001_ITEMS.CategoriId,
                MarkId = p.MX_001_ITEMS.MarkId,
                BirimAdi = p.MX_001_ITEMS.MX_001_Birim?.BirimName,
                KategoriAdi = p.MX_001_ITEMS.MX_001_Categories?.CategoriName,
                MarkaAdi = p.MX_001_ITEMS.MX_001_Mark?.MarkName,
                IslemTuruAdi = MyEnum.StringValue(MyEnum.EnumToList<StokHareketIslemTuru>().First(a => (int)a == p.IslemTuru))
            }).ToList();
            return LIST;
        }
    }
}
