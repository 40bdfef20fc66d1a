/*
 * Order document types; Siparis, with value 1, is the only member.
 */
using VelteRel;
using VelteRel.DAL;

namespace VelteRel.DAL.Enums
{
    public enum SiparisBelgeTurleri
    {
        [StringValue("Sipariş")]
        Siparis = 1,
      
    }

}
