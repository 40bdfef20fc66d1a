/*
 * Turns MV_001_CARIHAREKETLERI rows into CariHareket view objects that carry a readable operation
 * name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelteRel.Logo.DAL;
using System.Linq.Expressions;
using VelteRel.Logo.DAL.View;
using VelteRel.Logo.DAL.Enums;
using Newtonsoft.Json;
using VelteRel.Logo.BLL.Base;

namespace VelteRel.Logo.BLL.View
{
    public class Bll_MV_CARIHAREKETLERI : BaseDataObject<DAL.MV_001_CARIHAREKETLERI>
    {
        public List<CariHareket> TumListe(Expression<Func<DAL.MV_001_CARIHAREKETLERI, bool>> filter = null)
        {
            var result = new List<CariHareket>();
            // ToList materializes the rows before mapping, so the enum lookup runs in memory.
            var list = GetAll_AsNoTracking(filter, null, null).ToList();
            foreach (var item in list)
            {
                var x = new CariHareket();
                // EntityCopyToEntity2 fills a CariHareket from the row, then IslemTuruAdi comes
                // from the CariHareketIslemTuru member whose int equals IslemTuru; an unmatched
                // value makes First throw.
                x = item.EntityCopyToEntity2<CariHareket>();
                x.IslemTuruAdi = MyEnum.EnumToList<CariHareketIslemTuru>().First(a => (int)a == item.IslemTuru).StringValue();
                result.Add(x);
            }
            return result;
        }
    }
}
