/*
 * Order movement types; its only member, Siparis, has value 1.
 */
using VelteRel;
using VelteRel.DAL;

namespace VelteRel.DAL.Enums
{
    public enum SiparisHareketIslemTuru
    {
        [StringValue("Siparis")]
        Siparis = 1,      
    }
}
