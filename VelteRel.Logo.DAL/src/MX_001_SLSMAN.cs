/*
 * Plain property bag for one record; only LogicalRef is non-nullable, so it reads 0 when unset
 * while Type reads null.
 */
using System;

namespace VelteRel.Logo.DAL
{
    public class MX_001_SLSMAN
    {
        public int LogicalRef { get; set; }
        public string Sifre { get; set; }
        public string Name { get; set; }
        public int? Type { get; set; }
    }
}
