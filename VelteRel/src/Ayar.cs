/*
 * Reads the whole settings file as one string from a path relative to the current working
 * directory. If the file can't be opened or read, it returns a fixed message instead of throwing.
 */
using System;
using System.IO;

namespace VelteRel
{
    public static class Ayar
    {
        /// <summary>
        /// Bu fonksiyon ayar dosyasının içeriğini okur.
        /// </summary>
        /// <returns>Ayar dosyasının içeriği</returns>
        public static string Getir()
        {
            try
            {
                string Ayar = null;
                using (var streamreader = new StreamReader("jalmevex.setting"))
                {
                    Ayar = streamreader.ReadToEnd();
                }
                return Ayar;
            }
            catch (Exception)
            {
                // Any exception, not just a missing file, ends here, and callers get this text
                // back in the same string form as real content.
                return "Ayar Dosyası Bulunamadı";
            }
        }
    }
}
