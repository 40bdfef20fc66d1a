/*
 * Holds a disk serial, a Windows user name and an application id.
 */
namespace VelteRel.DAL.MyType { 

    public class Lisans
    {
        public string HDD_SERI { get; set; }
        public string WINDOWS_KULLANICISI { get; set; }
        public int UygulamaID { get; set; }
    }


}
