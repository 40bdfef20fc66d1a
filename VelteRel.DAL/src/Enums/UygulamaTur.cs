namespace VelteRel.DAL.Enums
{
    /// <summary>
    /// Package levels held in Genel.UygulamaID. Levels 1 to 3 have no barcode printing; the stock
    /// card page gates the same controls on these numbers.
    /// </summary>
    public enum UygulamaTur
    {
        IdaSira = 1,
        IdaSiraModern = 2,
        DiyerKasa = 3,
    }
}
