/*
 * Reads, adds, updates and removes MX_001_SLSMAN rows; the read path uses the base class's
 * table-name queries, each given the type's name through nameof.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelteRel.Logo.DAL;
using System.Linq.Expressions;
using VelteRel.Logo.BLL.Base;

namespace VelteRel.Logo.BLL
{
    public class BllKullanicilar : BaseDataObject<MX_001_SLSMAN>
    {
        public List<MX_001_SLSMAN> Deneme()
        {
            // The count, the one-row page and the single row are fetched and then discarded;
            // only the name-sorted list is returned.
            var count = Count_by_TableName(nameof(MX_001_SLSMAN), a=>a.LogicalRef==1 || a.LogicalRef == 5);
            // Passes top 1 and skip 1 with ordering by LogicalRef, and no filter.
            var tahact = GetAll_AsNoTracking_Top_by_TableName(nameof(MX_001_SLSMAN), filter: null, top: 1, skip: 1, orderBy: m => m.OrderBy(a => a.LogicalRef));
            var sing = FirstorDefault_by_TableName(nameof(MX_001_SLSMAN), e => e.LogicalRef == 1);
            // The only value returned: every row, untracked, ordered by Name.
            return GetAll_AsNoTracking_TableName(nameof(MX_001_SLSMAN), orderBy: e => e.OrderBy(a => a.Name)).ToList();
        }
        public void Ekle(MX_001_SLSMAN item)
        {
            // Add and update both trim and uppercase the name, so stored names share one form; a
            // null Name throws before the write.
            item.Name = item.Name.Trim().ToUpper();
            Add(item);
        }
        public void Guncelle(MX_001_SLSMAN item)
        {
            item.Name = item.Name.Trim().ToUpper();
            Update(item);
        }
        public void Sil(MX_001_SLSMAN item)
        {
            Remove(item);
        }
    }
}
