/*
 * Flat entity with an Id and two optional integers, and no navigation properties.
 */
namespace VelteRel.DAL
{
    using System;
    
    public class MX_001_BarTerazi
    {
        public int Id { get; set; }
        public Nullable<int> TeraziBasKodu { get; set; }
        public Nullable<int> AgirlikTuru { get; set; }
    }
}
