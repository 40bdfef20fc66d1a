// Stand-in for DevExpress.Utils (DevExpress Data/Utils assembly): the flag the VelteRel program sets (Default: left to the control).
namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, Default }
}
