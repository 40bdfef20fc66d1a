/*
 * Five operation codes numbered 1 to 5 with no StringValue attribute, so MyEnum.GetStringValue
 * returns null for each of them.
 */
namespace VelteRel.Logo.DAL.Enums
{
    public enum Operasyon
    {
        DBGetir = 1,
        Ekle = 2,
        Guncelle = 3,
        Sil = 4,
        CacheGetir = 5
    }
}
