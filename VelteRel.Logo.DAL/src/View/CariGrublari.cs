/*
 * A plain Id and Name pair with no logic.
 */
using VelteRel.Logo.DAL;

namespace VelteRel.Logo.DAL.View
{
    public class CariGrublari
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
