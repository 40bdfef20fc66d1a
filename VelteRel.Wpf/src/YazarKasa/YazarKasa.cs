using System;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;

namespace VelteRel.Wpf.YazarKasa
{
    /// <summary>
    /// Helpers for pairing with the fiscal register and for the receipt lines sent to it.
    /// </summary>
    public class YazarKasa
    {
        /// <summary>This machine's first IPv4 address, as text.</summary>
        public static string GetIPAddress()
        {
            return Dns.GetHostEntry(Dns.GetHostName()).AddressList
                .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork)?.ToString()
                ?? throw new InvalidOperationException("Bu bilgisayarın IPv4 adresi bulunamadı.");
        }

        /// <summary>The motherboard's serial number (WMI Win32_BaseBoard).</summary>
        public static string GetMBId()
        {
            using (var arama = new ManagementObjectSearcher("SELECT SerialNumber FROM Win32_BaseBoard"))
            {
                foreach (ManagementObject kart in arama.Get())
                    return Convert.ToString(kart["SerialNumber"]).Trim();
            }
            throw new InvalidOperationException("Anakart seri numarası okunamadı.");
        }

        /// <summary>MD5 of the UTF-8 text as upper-case hex (32 characters).</summary>
        public static string CreateMD5(string metin)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(metin)).Select(b => b.ToString("X2")));
        }

        /// <summary>Upper-cases with Turkish rules whatever the thread culture: i → İ, ı → I.</summary>
        public static string FixTurkishUpperCase(string metin)
        {
            return metin?.ToUpper(CultureInfo.GetCultureInfo("tr-TR"));
        }
    }
}
