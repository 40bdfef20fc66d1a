/*
 * Gives each table a data-access class built on GenericDataRepository, so subclasses inherit the
 * generic reads and writes for their table type. A separate MIMAXLOGODBEntities context is exposed
 * through Repository. GetAll, Add and Update all pass straight through to the base repository.
 */
using VelteRel.Logo.DAL;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace VelteRel.Logo.BLL.Base
{
    [DataObject]
    public class BaseDataObject<TTable> : GenericDataRepository<TTable, DAL.MIMAXLOGODBEntities> where TTable : class, new()
    {
        private DAL.MIMAXLOGODBEntities reository;
        /// <summary>
        /// The context is created on the first get and reused afterwards. The setter can swap it,
        /// and setting it to null makes the next get build a new one.
        /// </summary>
        public DAL.MIMAXLOGODBEntities Repository
        {
            get
            {
                if (reository == null)
                {
                    reository = new DAL.MIMAXLOGODBEntities();
                }
                return reository;
            }
            set { reository = value; }
        }

        public virtual IList<TTable> GetAll()
        {
            // Passing null for both arguments fetches every row of TTable, with no filter or
            // related data.
            return base.GetAll(null, null);
        }

        //TIP 06. Tabloya Direk Kayıt Eklemek için Bunu Kullan
        public override TTable[] Add(params TTable[] items)
        {
            foreach (var item in items)
            {
            }
            return base.Add(items);
        }

        public override void Update(params TTable[] items)
        {
            foreach (var item in items)
            {
            }
            base.Update(items);
        }

    }
}
