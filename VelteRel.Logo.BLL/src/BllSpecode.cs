/*
 * Copies the DokunmatikMi, Sort, BackGround and ForeGround values of an MV_001_KATEGORILER row
 * into MX_001_SPECODE, adding a row or updating the one whose SpeCodeRef matches.
 */
using VelteRel.Logo.DAL;
using System.Linq.Expressions;
using VelteRel.Logo.BLL.Base;

namespace VelteRel.Logo.BLL
{
    public class BllSpecode:BaseDataObject<MX_001_SPECODE>
    {
        public void EkleGuncelle(MV_001_KATEGORILER kategori)
        {
            // A missing SpeCodeLogicalRef means no settings row exists yet, so one is added keyed
            // by the category's LOGICALREF; Sort is stored as Sira.
            if (!kategori.SpeCodeLogicalRef.HasValue)
            {
                MX_001_SPECODE x = new MX_001_SPECODE();
                x.DokunmatikMi = kategori.DokunmatikMi;
                x.Sira = kategori.Sort;
                x.SpeCodeRef = kategori.LOGICALREF;
                x.BackGround = kategori.BackGround;
                x.ForeGround = kategori.ForeGround;
                Add(x);
            }
            else
            {
                var item = FirstorDefault(a => a.SpeCodeRef == kategori.LOGICALREF);
                item.DokunmatikMi = kategori.DokunmatikMi;
                item.Sira = kategori.Sort;
                item.SpeCodeRef = kategori.LOGICALREF;
                item.BackGround = kategori.BackGround;
                item.ForeGround = kategori.ForeGround;
                Update(item);
            }
        }
    }
}
