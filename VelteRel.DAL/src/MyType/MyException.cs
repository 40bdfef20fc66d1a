/*
 * Result holder with an error flag, a message and inner-exception text.
 */
namespace VelteRel.DAL.MyType
{
    public class MyException
    {
        public bool Hata { get; set; }
        public string Message { get; set; }
        public string InnerException { get; set; }
    }
}
