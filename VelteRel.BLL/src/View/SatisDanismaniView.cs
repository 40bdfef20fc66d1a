/*
 * Builds a list of salesperson view objects, copying each record's fields and adding a commission
 * computed from its MX_001_STLINE amounts and rate.
 */
using VelteRel.DAL;
using VelteRel.DAL.View;
using System.Collections.Generic;
using System.Linq;

namespace VelteRel.BLL.View
{
    public class SatisDanismaniView
    {

        /// <summary>
        /// Lists every consultant with the commission earned so far.
        /// </summary>
        public List<SatisDanismani> TumListe()
        {
            var Saticilar = new BllSaticilar().GetAll_AsNoTracking(null, null, a => a.MX_001_STLINE);
            // Commission is the sum of Tutar over lines whose SaticiRef matches the record, times
            // PrimOrani divided by 100. A null rate counts as 0, and no lines give 0. For example,
            // amounts 1000 and 500 at rate 10 give 1500 × 10 / 100 = 150.
            List<SatisDanismani> LIST = Saticilar.Select(p => new SatisDanismani
            {
                LogicalRef = p.LogicalRef,
                AdiSoyadi = p.AdiSoyadi,
                Adres = p.Adres,
                GirisTarihi = p.GirisTarihi,
                CikisTarihi = p.CikisTarihi,
                PrimOrani = p.PrimOrani,
                Telefon = p.Telefon,
                Referans = p.Referans,
                Durumu = p.Durumu,
                PrimKazanci = p.MX_001_STLINE.Where(a => a.SaticiRef == p.LogicalRef).Sum(a => a.Tutar) * (decimal)p.PrimOrani.GetValueOrDefault() / 100
            }).ToList();
            return LIST;
        }
    }
}
