/*
 * Lists cash box movements as KasaHareket view objects. One data layer call loads the cash box,
 * account card, CLFLINE row and description, and the sign and operation type numbers are turned
 * into their enum text.
 */
using VelteRel.DAL;
using VelteRel.DAL.Enums;
using VelteRel.DAL.View;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace VelteRel.BLL.View
{
    public class KasaHareketlerView
    {
        public List<KasaHareket> TumListe(Expression<System.Func<VelteRel.DAL.MX_001_KSLINES, bool>> filter = null, System.Func<IQueryable<VelteRel.DAL.MX_001_KSLINES>, IOrderedQueryable<VelteRel.DAL.MX_001_KSLINES>> orderBy = null)
        {
            var hareket = new BllKasaHareketleri();
            // Kasa fields are read without ?., so every movement must come with its cash box or
            // the projection throws; card and description fields fall back to null. First throws
            // when Sign or IslemTuru has no matching enum member.
            List<KasaHareket> LIST = hareket.GetAll_AsNoTracking(filter, orderBy, a => a.MX_001_Kasa, a => a.MX_001_CLCARD, a => a.MX_001_CLFLINE, a => a.MX_001_Aciklamalar).Select(p => new KasaHareket
            {
                Code = p.MX_001_Kasa.Code,
                Name = p.MX_001_Kasa.Name,
                Kasa_LogicalRef = p.MX_001_Kasa.LogicalRef,
                Hareket_LogicalRef = p.LogicalRef,
                IslemTuru = p.IslemTuru,
                BelgeNo = p.BelgeNo,
                IslemTarihi = p.IslemTarihi,
                Sign = p.Sign,
                SignAdi = MyEnum.StringValue(MyEnum.EnumToList<Sign>().First(a => (int)a == p.Sign)),
                Tutar = p.Tutar,
                SlsMan = p.SlsMan,
                Text = p.Text,
                AciklamaAdi = p.MX_001_Aciklamalar?.Name,
                AciklamaRef = p.AciklamaRef,
                Definition_ = p.MX_001_CLCARD?.Definition_,
                Cari_LogicalRef = p.MX_001_CLCARD?.LogicalRef,
                IslemTuruAdi = MyEnum.StringValue(MyEnum.EnumToList<KasaHareketiIslemTuru>().First(a => (int)a == p.IslemTuru)),
            }).ToList();
            return LIST;
        }
    }
}
