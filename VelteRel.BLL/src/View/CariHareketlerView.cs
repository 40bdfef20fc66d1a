/*
 * Turns MX_001_CLFLINE records, loaded untracked through BLLCariHareketler with their card, into
 * flat CariHareket rows. Each row carries the card's code and name plus readable Sign and
 * IslemTuru labels.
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
    public class CariHareketlerView
    {
        /// <summary>
        /// A null filter is passed straight on to GetAll_AsNoTracking.
        /// </summary>
        public List<DAL.View.CariHareket> TumListe(Expression<Func<MX_001_CLFLINE, bool>> filter = null)
        {


            // MX_001_CLCARD is dereferenced directly, so every row needs its card loaded. A Sign
            // or IslemTuru with no matching enum member makes First throw
            // InvalidOperationException.
            List<DAL.View.CariHareket> hareket = new BLLCariHareketler().GetAll_AsNoTracking(filter, null, a => a.MX_001_CLCARD, a => a.MX_001_KSLINES).Select(p => new DAL.View.CariHareket()
            {
                Sign = p.Sign,
                SignAdi = MyEnum.StringValue(MyEnum.EnumToList<VelteRel.DAL.Enums.Sign>().First(a => (int)a == p.Sign)),
                Tutar = p.Tutar,
                IslemCode = p.IslemCode,
                IslemTuru = p.IslemTuru,
                SlsMan = p.SlsMan,
                Text = p.Text,
                IslemTarihi = p.IslemTarihi,
                HareketId = p.LogicalRef,
                Cari_LogicalRef = p.MX_001_CLCARD.LogicalRef,
                CariCode = p.MX_001_CLCARD.Code,
                Definition_ = p.MX_001_CLCARD.Definition_,
                IslemTuruAdi = MyEnum.StringValue(MyEnum.EnumToList<CariHareketIslemTuru>().First(a => (int)a == p.IslemTuru))

            }).ToList();
            return hareket;
        }
    }
}
