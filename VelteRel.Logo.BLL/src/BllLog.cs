/*
 * Builds, stores and lists MX_001_LOG rows. Log_Olustur makes an unsaved row from an operation
 * kind, amount, payload object and user. LogEkle writes a batch of those rows through its own
 * MIMAXLOGODBEntities context. TumListe reads rows back as view Log objects with a readable
 * operation name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelteRel.Logo.DAL;
using System.Linq.Expressions;
using VelteRel.Logo.DAL.Enums;
using Newtonsoft.Json;
using VelteRel.Logo.BLL.Base;
using VelteRel.Logo.DAL.View;

namespace VelteRel.Logo.BLL
{
    public class BllLog : BaseDataObject<MX_001_LOG>
    {
        public List<VelteRel.Logo.DAL.View.Log> TumListe(Expression<Func<MX_001_LOG, bool>> filter = null)
        {
            // Each IslemTuru is matched to the LogIslemTuru member with the same int value, whose
            // StringValue becomes IslemAdi; an unmatched value makes First fail; rows come highest
            // LogicalRef first.
            var sadece_goruntulenecek_alanlar = GetAll_AsNoTracking(filter).Select(a => new VelteRel.Logo.DAL.View.Log
                {
                    Aciklama = a.Aciklama,
                    IslemAdi = MyEnum.EnumToList<DAL.Enums.LogIslemTuru>().First(b => (int)b == a.IslemTuru).StringValue(),
                    IslemTarihSaati = a.IslemTarihSaati,
                    IslemTuru = a.IslemTuru,
                    LogicalRef = a.LogicalRef,
                    Object = a.Object,
                    SlsMan = a.SlsMan,
                    Tutar = a.Tutar
                }).OrderByDescending(a => a.LogicalRef).ToList();
            return sadece_goruntulenecek_alanlar;
        }
        public MX_001_LOG Log_Olustur(DAL.Enums.LogIslemTuru islemtürü, decimal? tutar, object obj, string Aciklama, MX_001_SLSMAN slsMan)
        {
            MX_001_LOG log = new MX_001_LOG();
            log.Aciklama = Aciklama;
            log.IslemTarihSaati = DateTime.Now;
            log.IslemTuru = (int)islemtürü;
            // Json.NET serializes the whole object into Object; a null obj gives the text "null".
            var c = JsonConvert.SerializeObject(obj);
            log.Object = c;
            log.SlsMan = slsMan?.Name;
            log.Tutar = tutar;
            return log;
        }
        public void LogEkle(List<MX_001_LOG> logs)
        {
            // Every row is added before a single SaveChanges call on a context disposed by using;
            // an empty list saves nothing.
            using (MIMAXLOGODBEntities e = new MIMAXLOGODBEntities())
            {
                foreach (var log in logs)
                {
                    e.MX_001_LOG.Add(log);
                }
                e.SaveChanges();
            }
        }
    }
}
