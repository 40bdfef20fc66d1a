using Microsoft.Win32;

namespace VelteRel.Wpf.Classes
{
    /// <summary>
    /// The licence key per Windows account, kept in the registry under HKCU\Software\VelteRel.
    /// </summary>
    public class Register
    {
        private const string Anahtar = @"Software\VelteRel";

        /// <summary>
        /// The key stored for the account, or null when there is none.
        /// </summary>
        public string Read(string user)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Anahtar))
            {
                return key?.GetValue(user) as string;
            }
        }

        public void Write(string user, string key)
        {
            using (RegistryKey anahtar = Registry.CurrentUser.CreateSubKey(Anahtar))
            {
                anahtar.SetValue(user, key);
            }
        }
    }
}
