/*
 * Passes MX_Parameters entities straight to the inherited Add and Update with no checks.
 */
using VelteRel.BLL.Base;
using VelteRel.DAL;
using System.Reflection;

namespace VelteRel.BLL
{
    public class BllParametreler : BaseDataObject<MX_Parameters>
    {

        /// <summary>
        /// Set per instance to the declaring type's name, BllParametreler.
        /// </summary>
        private string _key = MethodBase.GetCurrentMethod().DeclaringType.Name;

        public void Ekle(MX_Parameters item)
        {
            Add(item);
        }
        public void Guncelle(MX_Parameters item)
        {
            Update(item);
        }
    }

}
