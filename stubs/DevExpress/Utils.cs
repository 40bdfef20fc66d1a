// Stand-in for DevExpress.Utils (DevExpress Data/Utils assembly): the enum the VelteRel program uses.
namespace DevExpress.Utils
{
    public enum DefaultBoolean { True }
}
