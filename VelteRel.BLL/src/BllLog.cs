/*
 * Builds, stores and lists MX_001_LOG entries. Callers create an entry with Log_Olustur, which
 * only builds it, then pass a batch to LogEkle to be added. TumListe reads entries back as Log
 * view objects with a readable operation name, ordered by highest LogicalRef first.
 */
using VelteRel.BLL.Base;
using VelteRel.DAL;
using VelteRel.DAL.Enums;
using VelteRel.DAL.View;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace VelteRel.BLL
{
    public class BllLog : BaseDataObject<MX_001_LOG>
    {
        public List<Log> TumListe(System.Linq.Expressions.Expression<System.Func<MX_001_LOG, bool>> filter = null)
        {
            // IslemAdi is found by scanning the LogIslemTuru members for the one whose int value
            // equals IslemTuru. First throws if a stored value has no matching member.
            var list = GetAll_AsNoTracking(filter).Select(a => new Log()
            {
                Aciklama = a.Aciklama,
                IslemAdi = MyEnum.StringValue(MyEnum.EnumToList<LogIslemTuru>().First(b => (int)b == a.IslemTuru)),
                IslemTarihSaati = a.IslemTarihSaati,
                IslemTuru = a.IslemTuru,
                LogicalRef = a.LogicalRef,
                Object = a.Object,
                SlsMan = a.SlsMan,
                Tutar = a.Tutar,

            }).OrderByDescending(a => a.LogicalRef).ToList();
            return list;
        }

        /// <summary>
        /// Stamps local time with DateTime.Now, stores the enum as its int, and stores obj as
        /// Json.NET text (a null obj becomes the text null). SlsMan takes slsMan's Name, or null
        /// when slsMan is null. Nothing is added to storage here.
        /// </summary>
        public MX_001_LOG Log_Olustur(LogIslemTuru islemtürü, decimal? tutar, object obj, string Aciklama, MX_001_SLSMAN slsMan)
        {
            MX_001_LOG lg = new MX_001_LOG();
            lg.Aciklama = Aciklama;
            lg.IslemTarihSaati = System.DateTime.Now;
            lg.IslemTuru = (int)islemtürü;
            string jsonString = JsonConvert.SerializeObject(obj);
            lg.Object = jsonString;
            lg.SlsMan = slsMan?.Name;
            lg.Tutar = tutar;
            return lg;

        }
        public void LogEkle(List<MX_001_LOG> logs)
        {
            // Any exception is caught and discarded, so callers get no error. Items before the
            // failing one have already been added, and items after it are not added.
            try
            {
                foreach (var item in logs)
                {
                    // Entries whose SlsMan is exactly DEMOUSER, compared case-sensitively, are
                    // skipped. Entries with a null SlsMan are still added.
                    if (item.SlsMan != "DEMOUSER" )
                        Add(item);
                }
            }
            catch (System.Exception)
            {
            }
        }
    }
}
