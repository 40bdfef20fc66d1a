/*
 * Turns MV_001_STOKHAREKETLERI rows into StokHareket view objects whose IslemTuruAdi is taken from
 * the FaturaBelgeTurleri enum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelteRel.Logo.DAL;
using System.Linq.Expressions;
using VelteRel.Logo.BLL.Base;
using VelteRel.Logo.DAL.View;
using VelteRel.Logo.DAL.Enums;

namespace VelteRel.Logo.BLL.View
{
    public class Bll_MV_STOKHAREKETLERI : BaseDataObject<MV_001_STOKHAREKETLERI>
    {
        public List<StokHareket> TumListe(Expression<Func<MV_001_STOKHAREKETLERI, bool>> filter = null)
        {
            var result = new List<StokHareket>();
            // ToList materializes the rows first, so mapping and the enum lookup run in memory.
            var list = GetAll_AsNoTracking(filter).ToList();
            foreach (var item in list)
            {
                var x = new StokHareket();
                x= item.EntityCopyToEntity2<StokHareket>();
                // The FaturaBelgeTurleri member with the same int value as IslemTuru supplies the
                // StringValue; an unmatched value makes First throw.
                x.IslemTuruAdi = MyEnum.EnumToList<FaturaBelgeTurleri>().First(a => (int)a == item.IslemTuru).StringValue();
                result.Add(x);
            }
            return result;
        }
    }
}
