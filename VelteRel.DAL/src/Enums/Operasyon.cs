/*
 * Five operation codes from 1 to 5, without the StringValue attributes used on the other enums
 * here.
 */
using VelteRel.DAL;

namespace VelteRel.DAL.Enums
{
    public enum Operasyon
    {
        DBGetir = 1,
        Ekle = 2,
        Guncelle = 3,
        Sil = 4,
        CacheGetir= 5,
    }
}
