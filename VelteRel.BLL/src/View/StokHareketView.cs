/*
 * Loads stock movement rows together with their related records and flattens each one into a
 * StokHareket view object. The optional filter and the list of related navigations go to the
 * repository call. The statement-lambda Select then maps each loaded row in memory, so
 * null-conditional access and enum lookups are allowed there. Several fields are derived per row:
 * the VAT group label, the operation type name, the amount and the seller commission.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelteRel.DAL;
using VelteRel.DAL.View;
using System.Data.Entity;
using VelteRel.DAL.Enums;

namespace VelteRel.BLL.View
{
    public class StokHareketView
    {
        public List<StokHareket> TumListe(System.Linq.Expressions.Expression<Func<MX_001_STLINE, bool>> filter = null)
        {
            // The lambdas after the filter and the null argument name the related records
            // requested along with each movement: item, unit, category, brand, VAT group, invoice,
            // customer card and seller. The mapping below reads all of them.
            return new BllStokHareketleri()
                .GetAll_AsNoTracking(filter,null,
                                                a => a.MX_001_ITEMS,
                                                a => a.MX_001_ITEMS.MX_001_Birim,
                                                a => a.MX_001_ITEMS.MX_001_Categories,
                                                a => a.MX_001_ITEMS.MX_001_Mark,
                                                a=>a.MX_001_ITEMS.MX_001_VatGroup,
                                                a => a.MX_001_INVOICE,
                                                a => a.MX_001_CLCARD,
                                                a => a.MX_001_Saticilar)
                                                .Select(p =>
                                                {
                                                    // The commission rate is a percentage, so it is
                                                    // divided by 100 when computing PrimTutari.
                                                    int mbl = 100;
                                                    // MX_001_ITEMS is read without a null check here and
                                                    // again for the unit, category and brand ids and
                                                    // names. A movement without an item therefore throws
                                                    // NullReferenceException.
                                                    var x = new StokHareket(){ Hareket_LogicalRef = p.LogicalRef,
                                                    Stok_LogicalRef = p.MX_001_ITEMS.LogicalRef,
                                                        StokKodu = p.MX_001_ITEMS.Code, Price1=p.MX_001_ITEMS.Price1,
                                                    StokAdi = p.MX_001_ITEMS.Name };

                                                    // Customer card and invoice are optional, and these
                                                    // fields stay null when they are absent.
                                                    x.Cari_LogicalRef = p.MX_001_CLCARD?.LogicalRef;
                                                    x.Definition_ = p.MX_001_CLCARD?.Definition_;
                                                    x.Fatura_LogicalRef = p.MX_001_INVOICE?.LogicalRef;
                                                    x.BelgeNo = p.MX_001_INVOICE?.BelgeNo;

                                                    x.IslemTuru = p.IslemTuru;
                                                    x.IslemTarihi = p.IslemTarihi;

                                                    x.IskontoOran1 = p.IskontoOran1;
                                                    x.IskontoOran2 = p.IskontoOran2;
                                                    x.IskontoOran3 = p.IskontoOran3;
                                                    x.IskontoluBirimFiyati = p.IskontoluBirimFiyati;
                                                    x.IskontoTutar = p.IskontoTutar;

                                                    x.Miktar = p.Miktar;
                                                    x.BirimFiyat = p.BirimFiyat;
                                                    x.AraTutar = p.AraTutar;
                                                    x.Kdv = p.Kdv;

                                                    x.KdvGrupId = p.MX_001_ITEMS?.VatGrupId;
                                                    // For example, VatName "KDV18" and VatBarcode "B"
                                                    // give "KDV18(B)". An item with no VAT group gives
                                                    // "Tanımlı Değil".
                                                    x.KdvGrupAdi = p.MX_001_ITEMS?.MX_001_VatGroup != null ? p.MX_001_ITEMS?.MX_001_VatGroup?.VatName + "(" + p.MX_001_ITEMS?.MX_001_VatGroup?.VatBarcode + ")" : "Tanımlı Değil";

                                                    x.KdvOrani = p.KdvOran;

                                                    // The result is zero when Miktar is null or 0, and
                                                    // also when Tutar is null, since zero divided by the
                                                    // quantity is zero. Otherwise the stored Tutar is
                                                    // used.
                                                    x.Tutar = p.Miktar != 0 && p.Miktar != null ? p.Tutar==null ? decimal.Zero / p.Miktar.Value : p.Tutar.GetValueOrDefault() : decimal.Zero;
                                                    x.Sign = p.Sign;
                                                    x.SlsMan = p.SlsMan;

                                                    x.BirimId = p.MX_001_ITEMS.BirimId;
                                                    x.CategoriId = p.MX_001_ITEMS.CategoriId;
                                                    x.MarkId = p.MX_001_ITEMS.MarkId;

                                                    x.BirimAdi = p.MX_001_ITEMS.MX_001_Birim?.BirimName;
                                                    x.KategoriAdi = p.MX_001_ITEMS.MX_001_Categories?.CategoriName;
                                                    x.MarkaAdi = p.MX_001_ITEMS.MX_001_Mark?.MarkName;
                                                    // First throws InvalidOperationException if
                                                    // IslemTuru matches no StokHareketIslemTuru member.
                                                    // Otherwise the label comes from MyEnum.StringValue
                                                    // for the matching member.
                                                    x.IslemTuruAdi =MyEnum.StringValue(MyEnum.EnumToList<StokHareketIslemTuru>().First(a => (int)a == p.IslemTuru));


                                                    x.SaticiRef = p.SaticiRef;
                                                    x.SaticiAdiSoyadi = p.MX_001_Saticilar?.AdiSoyadi;
                                                    x.PrimOrani = p.MX_001_Saticilar?.PrimOrani;
                                                    // Commission is Tutar × PrimOrani / 100, rounded to
                                                    // 2 decimals with decimal.Round's default to-even
                                                    // midpoint rule. For example, 250 × 3 / 100 gives
                                                    // 7.50. A null amount or rate counts as 0, and a row
                                                    // without a seller gets 0.
                                                    x.PrimTutari = p.MX_001_Saticilar != null ? decimal.Round((p.Tutar.GetValueOrDefault() * (decimal)p.MX_001_Saticilar.PrimOrani.GetValueOrDefault()) / mbl, 2) : decimal.Zero;


                                                    x.Maliyet = p.Maliyet;
                                                    x.NetFiyat = p.NetFiyat;
                                                    return x;
                                                }).ToList();
        }
    }
}
