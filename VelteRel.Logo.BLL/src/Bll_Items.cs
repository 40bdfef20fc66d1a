/*
 * Bll_ITEMS has no members and no base class, so it adds nothing.
 */
using VelteRel.Logo.DAL;
using System.Linq.Expressions;
using VelteRel.Logo.DAL.View;
using VelteRel.Logo.DAL.Enums;
using Newtonsoft.Json;
using VelteRel.Logo.BLL.Base;

namespace VelteRel.Logo.BLL
{
    public class Bll_ITEMS 
    {
    }
}
