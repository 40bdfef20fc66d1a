// Stand-in for the SMS32 gateway (an outside server that can't be had): listens on this machine,
// records each message with its sender and number, and answers "OK|<its own reference>".
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace SmsGateway
{
    public class SmsGatewayStandIn : IDisposable
    {
        public class Mesaj
        {
            public string Referans, Gonderen, Numara, Metin;
        }

        private readonly HttpListener listener = new HttpListener();
        private int sayac;
        public List<Mesaj> Mesajlar { get; } = new List<Mesaj>();

        /// <param name="adres">e.g. http://127.0.0.1:8032/sms/ (the address Sms32Adres names)</param>
        public SmsGatewayStandIn(string adres)
        {
            listener.Prefixes.Add(adres);
            listener.Start();
            new Thread(Dinle) { IsBackground = true }.Start();
        }

        private void Dinle()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                string govde;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    govde = reader.ReadToEnd();
                var alanlar = HttpUtility.ParseQueryString(govde, Encoding.UTF8);
                var mesaj = new Mesaj
                {
                    Referans = "SMS-" + Interlocked.Increment(ref sayac),
                    Gonderen = alanlar["gonderen"],
                    Numara = alanlar["numara"],
                    Metin = alanlar["mesaj"]
                };
                lock (Mesajlar) Mesajlar.Add(mesaj);
                var cevap = Encoding.UTF8.GetBytes("OK|" + mesaj.Referans);
                context.Response.OutputStream.Write(cevap, 0, cevap.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
