/*
 * Maps point movement rows, with their account card, into PuanHareket objects, adding the card
 * name, the point card number and the sign as text.
 */
using VelteRel.DAL;
using VelteRel.DAL.Enums;
using VelteRel.DAL.View;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace VelteRel.BLL.View
{
    public class PuanHareketleriView
    {
        public List<PuanHareket> TumListe(Expression<System.Func<VelteRel.DAL.MX_001_Puan, bool>> filter = null)
        {
            var db = new BllPuanlar();
            // A missing card yields a null name and card number. A Sign value with no Sign enum
            // member makes First throw, and no list is returned.
            List<PuanHareket> LIST = db.GetAll_AsNoTracking(filter, null, a => a.MX_001_CLCARD).Select(p => new PuanHareket
            {
                HareketId = p.LogicalRef,
                IslemTarihi = p.IslemTarihi,
                CariRef = p.CardRef,
                BelgeNo = p.BelgeNo,
                Definition_ = p.MX_001_CLCARD?.Definition_,
                PuanKartNo = p.MX_001_CLCARD?.PuanCardNumber,
                PuanOrani = p.PuanOran,
                PuanTutar = p.PuanTutar,
                SignAdi = MyEnum.StringValue(MyEnum.EnumToList<Sign>().First(a => (int)a == p.Sign)),
                SlsMan = p.SlsMan,
                Sign = p.Sign,
                Text = p.Text,
            }).ToList();
            return LIST;
        }
    }
}
