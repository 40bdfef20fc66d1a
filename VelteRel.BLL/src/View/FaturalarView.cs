/*
 * Turns invoice rows into flat Fatura view objects for display. It resolves the linked account
 * card and cash box into codes and names, and the document type number into an enum member and its
 * text. Both methods build the same projection; the second asks the data layer for one ordered
 * page instead of every matching row. Each call creates its own BllFaturalar, so nothing is kept
 * between calls.
 */
using VelteRel.DAL;
using VelteRel.DAL.Enums;
using VelteRel.DAL.View;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;


namespace VelteRel.BLL.View
{
    public class FaturalarView
    {


        public List<Fatura> TumListe(Expression<System.Func<VelteRel.DAL.MX_001_INVOICE, bool>> filter = null)
        {
            var db = new BllFaturalar();
            // The projection uses ?., which expression trees reject, so it runs in memory over
            // what the data layer returns; a missing card or cash box leaves its fields null.
            // First throws if BelgeTuru matches no FaturaBelgeTurleri member, failing the whole
            // list.
            List<Fatura> LIST = db.GetAll_AsNoTracking(filter, null, a => a.MX_001_CLCARD, a => a.MX_001_Kasa).Select(p => new Fatura
            {
                FaturaId = p.LogicalRef,
                CariKod = p.MX_001_CLCARD?.Code,
                CariRef = p.CardRef,
                CariAdi = p.MX_001_CLCARD?.Definition_,
                BelgeNo = p.BelgeNo,
                SatisTarihi = p.SatisTarihi,
                VadeTarihi = p.VadeTarihi,
                BelgeTuru = p.BelgeTuru,
                NetToplam = p.NetToplam,
                SlsMan = p.SlsMan,
                AraToplam = p.AraToplam,
                Kdv = p.Kdv,
                ParcaliOdemeMi = p.ParcaliOdemeMi,
                FaturaIskontoTutar = p.FaturaIskontoTutar,
                KasaRef = p.KasaRef,
                KasaAdi = p.MX_001_Kasa?.Name,
                EnumFaturaBelgeTuru = MyEnum.EnumToList<FaturaBelgeTurleri>().First(a => (int)a == p.BelgeTuru),
                BelgeTuruAdi = MyEnum.StringValue(MyEnum.EnumToList<FaturaBelgeTurleri>().First(a => (int)a == p.BelgeTuru)),
                Aciklama = p.Text,
            }).ToList();
            return LIST;
        }

        public List<Fatura> TumListeTopSkip(int top, int skip, Expression<System.Func<VelteRel.DAL.MX_001_INVOICE, bool>> filter = null)
        {
            var db = new BllFaturalar();
            // Ordering by LogicalRef gives pages a fixed row order, so successive skip values do
            // not return overlapping rows. The projection, including its throw on an unknown
            // BelgeTuru, is the same as in TumListe.
            List<Fatura> LIST = db.GetAll_AsNoTracking_Top(filter, top, skip, q => q.OrderBy(x => x.LogicalRef), a => a.MX_001_CLCARD, a => a.MX_001_Kasa).Select(p => new Fatura
            {
                FaturaId = p.LogicalRef,
                CariKod = p.MX_001_CLCARD?.Code,
                CariRef = p.CardRef,
                CariAdi = p.MX_001_CLCARD?.Definition_,
                BelgeNo = p.BelgeNo,
                SatisTarihi = p.SatisTarihi,
                VadeTarihi = p.VadeTarihi,
                BelgeTuru = p.BelgeTuru,
                NetToplam = p.NetToplam,
                SlsMan = p.SlsMan,
                AraToplam = p.AraToplam,
                Kdv = p.Kdv,
                ParcaliOdemeMi = p.ParcaliOdemeMi,
                FaturaIskontoTutar = p.FaturaIskontoTutar,
                KasaRef = p.KasaRef,
                KasaAdi = p.MX_001_Kasa?.Name,
                EnumFaturaBelgeTuru = MyEnum.EnumToList<FaturaBelgeTurleri>().First(a => (int)a == p.BelgeTuru),
                BelgeTuruAdi = MyEnum.StringValue(MyEnum.EnumToList<FaturaBelgeTurleri>().First(a => (int)a == p.BelgeTuru)),
                Aciklama = p.Text,
            }).ToList();
            return LIST;
        }

    }
}
