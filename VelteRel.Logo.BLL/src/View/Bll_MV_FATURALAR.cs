/*
 * Lists invoice view rows through the base no-tracking query, optionally filtered, with no
 * operation-type name mapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelteRel.Logo.DAL;
using System.Linq.Expressions;
using VelteRel.Logo.BLL.Base;
using VelteRel.Logo.DAL.Enums;
using Newtonsoft.Json;
using VelteRel.Logo.DAL.View;
namespace VelteRel.Logo.BLL.View
{
    /// <summary>
    /// Invoices returned as stored, without tracking, and without name mapping.
    /// </summary>
    public class Bll_MV_FATURALAR : BaseDataObject<MV_001_FATURALAR>
    {
        public List<MV_001_FATURALAR> TumListe(Expression<Func<MV_001_FATURALAR, bool>> filter = null)
        {
            // ToList runs the query here, so callers receive loaded rows rather than a deferred
            // query.
            var tt = GetAll_AsNoTracking(filter).ToList();
            return tt;
        }
    }
}
