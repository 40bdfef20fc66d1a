/*
 * Holds a single process-wide MConfigClass instance in a static, settable property.
 */
namespace VelteRel
{
    public class BaseClass
    {
        public static MConfigClass MConfigClass { get; set; }
    }
}
