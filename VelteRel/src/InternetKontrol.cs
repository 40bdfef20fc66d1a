/*
 * Treats a successful TCP connection to a public web host on port 80 as proof of internet access.
 */
using System;
using System.Net.Sockets;

namespace VelteRel
{
    public static class InternetKontrol
    {
        public static bool InternetVarmi()
        {
            try
            {
                using (var client = new TcpClient("www.google.com.tr", 80))
                {
                    client.Close();
                    return true;
                }
            }
            catch (Exception)
            {
                // DNS failures, refusals and timeouts all report no access.
                return false;
            }
        }
    }
}
