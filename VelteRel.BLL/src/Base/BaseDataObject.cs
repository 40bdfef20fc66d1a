using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VelteRel.DAL;

namespace VelteRel.BLL.Base
{
    /// <summary>
    ///     Base business logic class reponsible for logic activities such as updating and retrieving of entity
    ///  Based on generic data repository.
    /// 
    ///  Usage: For each business logic class to inherit from this class
    /// </summary>
    /// <typeparam name="TTable">Table/Entity name</typeparam>
    [System.ComponentModel.DataObject]
    public class BaseDataObject<TTable>:GenericDataRepository<TTable, VelteRelEntities>
        where TTable : class, new()
    {


        private VelteRelEntities reository;

        /// <summary>
        /// Entities repository Entitisi
        /// </summary>
        public VelteRelEntities Repository
        {
            get
            {
                // Lazily creates the context on first read; assigning null makes the next read
                // create a fresh one.
                if (reository == null)
                {
                    reository = new VelteRelEntities();
                }
                return reository;
            }
            set
            {
                reository = value;
            }
        }

        /// <summary>
        /// Elementlerin Getirilmesi
        /// </summary>
        /// <returns>Tüm Liste</returns>
        public virtual IList<TTable> GetAll()
        {
            // An empty array rather than null is passed so the base receives zero expressions.
            return base.GetAll(null, null, new System.Linq.Expressions.Expression<Func<TTable, object>>[0]);
        }


        /// <summary>
        /// Ekleme Metotu
        /// </summary>
        /// <param name="items">Eklenecek Elementler</param>
        public override TTable[] Add(params TTable[] items)
        {
            return base.Add(items);
        }

        /// <summary>
        /// Update, like Add, only forwards to the base; derived classes override these to add
        /// logic.
        /// </summary>
        public override void Update(params TTable[] items)
        {
            base.Update(items);
        }
 
    }
}
