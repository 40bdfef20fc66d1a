/*
 * Projects MX_001_ORFICHE headers, loaded untracked through BllSiparisler with their card, into
 * flat Siparis rows. TumListe returns every row matching the filter, while TumListeTopSkip also
 * passes on top and skip with a fixed LogicalRef ordering. Both methods map the fields the same
 * way, so a change to one projection has to be repeated in the other to keep their results
 * consistent.
 */
using VelteRel.DAL;
using VelteRel.DAL.Enums;
using VelteRel.DAL.View;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace VelteRel.BLL.View
{
    public class SiparislerView
    {
        public List<DAL.View.Siparis> TumListe(Expression<Func<MX_001_ORFICHE, bool>> filter = null)
        {


            // CariKod and CariAdi use ?., so an order without a loaded card gets null for them
            // while CariRef still comes from the order. BelgeTuru must match a SiparisBelgeTurleri
            // member: it is looked up twice, once for the enum and once for its label, and First
            // throws when none matches.
            List<DAL.View.Siparis> hareket = new BllSiparisler().GetAll_AsNoTracking(filter, null, a => a.MX_001_CLCARD).Select(p => new DAL.View.Siparis()
            {
                SiparisId = p.LogicalRef,
                CariKod = p.MX_001_CLCARD?.Code,
                CariRef = p.CardRef,
                CariAdi = p.MX_001_CLCARD?.Definition_,
                BelgeNo = p.BelgeNo,
                SiparisTarihi = p.SiparisTarihi,
                VadeTarihi = p.VadeTarihi,
                BelgeTuru = p.BelgeTuru,
                NetToplam = p.NetToplam,
                SlsMan = p.SlsMan,
                AraToplam = p.AraToplam,
                Kdv = p.Kdv,
                FaturaIskontoTutar = p.FaturaIskontoTutar,
                EnumFaturaBelgeTuru = MyEnum.EnumToList<SiparisBelgeTurleri>().First(a => p.BelgeTuru == (int)a),
                BelgeTuruAdi = MyEnum.StringValue(MyEnum.EnumToList<SiparisBelgeTurleri>().First(a => p.BelgeTuru == (int)a)),
                Aciklama = p.Text,
                InvoiceRef = p.InvoiceRef,
                Status = p.Status,
                FaturalanmaTarihi = p.FaturalanmaTarihi,
                FaturaBelgeNo=p.FaturaBelgeNo
            }).ToList();
            return hareket;
        }

        public List<DAL.View.Siparis> TumListeTopSkip(int top,int skip,Expression<Func<MX_001_ORFICHE, bool>> filter = null)
        {


            // Ordering by LogicalRef gives the skip and top window a defined row order across
            // calls. Text is exposed as Aciklama here, as in TumListe.
            List<DAL.View.Siparis> hareket = new BllSiparisler().GetAll_AsNoTracking_Top(filter,top,skip,a=>a.OrderBy(x=>x.LogicalRef), a => a.MX_001_CLCARD).Select(p => new DAL.View.Siparis()
            {
                SiparisId = p.LogicalRef,
                CariKod = p.MX_001_CLCARD?.Code,
                CariRef = p.CardRef,
                CariAdi = p.MX_001_CLCARD?.Definition_,
                BelgeNo = p.BelgeNo,
                SiparisTarihi = p.SiparisTarihi,
                VadeTarihi = p.VadeTarihi,
                BelgeTuru = p.BelgeTuru,
                NetToplam = p.NetToplam,
                SlsMan = p.SlsMan,
                AraToplam = p.AraToplam,
                Kdv = p.Kdv,
                FaturaIskontoTutar = p.FaturaIskontoTutar,
                EnumFaturaBelgeTuru = MyEnum.EnumToList<SiparisBelgeTurleri>().First(a => p.BelgeTuru == (int)a),
                BelgeTuruAdi = MyEnum.StringValue(MyEnum.EnumToList<SiparisBelgeTurleri>().First(a => p.BelgeTuru == (int)a)),
                Aciklama = p.Text,
                InvoiceRef = p.InvoiceRef,
                Status = p.Status,
                FaturalanmaTarihi = p.FaturalanmaTarihi,
                FaturaBelgeNo=p.FaturaBelgeNo
            }).ToList();
            return hareket;
        }
    }
}
