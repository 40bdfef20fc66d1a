/*
 * Builds machine-bound key strings from the system drive's volume serial number and a normalized
 * current Windows account name. Both property getters recompute their value on every read.
 * ActivationKey joins the two values with '|' before passing them to Base64Prosess.Base64Encode.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Security.Principal;

namespace VelteRel
{
    public static class KeyGetir
    {
        private static string windowsaccount;

        public static string WindowsAccount
        {
            get
            {
                string s = WindowsIdentity.GetCurrent().Name.ToUpper();
                // Decomposes to FormD and drops combining marks, so 'Ç' becomes 'C' plus a cedilla
                // mark, leaving only 'C'.
                windowsaccount = string.Join("", s.Normalize(System.Text.NormalizationForm.FormD)
                             .Where(c => char.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark));

                // Spaces are stripped only from the returned value, not from the stored field.
                return windowsaccount.Replace(" ", "");
            }
            set
            {
                windowsaccount = value;
            }
        }

        private static string hddno;
        public static string HDDSeriNo
        {
            get
            {
                hddno = HDDSeriNoCek();
                return hddno;
            }
            set
            {
                hddno = value;
            }
        }

        /// <summary>
        /// Bu fonksiyon kurulu olan HDD'nin Volume Numarasını geri döndürür.
        /// </summary>
        private static string HDDSeriNoCek()
        {
            // Takes the drive letter and colon, e.g. "C:" from "C:\Windows\system32", which
            // matches the DeviceID form used by Win32_LogicalDisk.
            string strDrive = Environment.GetFolderPath(Environment.SpecialFolder.System).Substring(0, 2).ToString();

            string VolumeSerialNo = "";
            // Backslashes and quotes are escaped so the drive text stays inside the WQL string
            // literal.
            var managementObjectSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_LogicalDisk WHERE DeviceID='" + strDrive.Replace("\\", "\\\\").Replace("'", "\\'") + "'");
            var managementObjectCollection = managementObjectSearcher.Get();

            // Matches are concatenated, so no matching disk or a null serial gives an empty
            // string.
            foreach (var managementObject in managementObjectCollection)
            {
                if (managementObject["VolumeSerialNumber"] == null)
                {
                    continue;
                }
                VolumeSerialNo += (managementObject["VolumeSerialNumber"].ToString());
            }

            return VolumeSerialNo;
        }

        public static string ActivationKey()
        {
            return Base64Prosess.Base64Encode(KeyGetir.HDDSeriNo + "|" + KeyGetir.WindowsAccount);
        }

        public static string RegistrationKey(string value1, string value2, string value3)
        {
            // The fields are joined in the order value2|value1|value3, not in parameter order.
            return Base64Prosess.Base64Encode(value2 + "|" + value1 + "|" + value3);
        }
    }
}
