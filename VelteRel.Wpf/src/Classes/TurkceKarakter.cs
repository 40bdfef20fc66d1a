namespace VelteRel.Wpf.Classes
{
    public static class TurkceKarakter
    {
        /// <summary>
        /// Turkish letters become their plain Latin forms (ç→c, ğ→g, ı→i, İ→I, ö→o, ş→s, ü→u), for
        /// label printers without the Turkish code page.
        /// </summary>
        public static string ReplaceTurksihEnglishCharacter(this string metin)
        {
            if (metin == null) return null;
            const string turkce = "çÇğĞıİöÖşŞüÜ", ingilizce = "cCgGiIoOsSuU";
            for (int i = 0; i < turkce.Length; i++)
            {
                metin = metin.Replace(turkce[i], ingilizce[i]);
            }
            return metin;
        }
    }
}
