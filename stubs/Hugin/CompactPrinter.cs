// Stand-in for the Hugin FP300 fiscal-printer SDK (Hugin.POS.CompactPrinter.FP300 and
// Hugin.Common), not served. Pairing and every register command need the vendor's protocol,
// so each of them throws NotSupportedException; none reports a success.
using System;
using System.Net;

namespace Hugin.Common
{
    public enum IPProtocol
    {
        IPV4
    }

    public class DeviceInfo
    {
        public string Brand { get; set; }
        public IPAddress IP { get; set; }
        public IPProtocol IPProtocol { get; set; }
        public string Model { get; set; }
        public int Port { get; set; }
        public string TerminalNo { get; set; }
        public string Version { get; set; }
        public string SerialNum { get; set; }
    }
}

namespace Hugin.POS.CompactPrinter.FP300
{
    using Hugin.Common;

    public interface ICompactPrinter
    {
        string FiscalRegisterNo { get; set; }
        int PrinterBufferSize { get; }
        bool Connect(object commObject, DeviceInfo device);
        void SetCommObject(object commObject);
        string SignInCashier(int id, string password);
        string PrintDocumentHeader();
        string PrintItem(int plu, decimal quantity, decimal price, string name, string code, int vatGroup, int option);
        string PrintSubtotal(bool option);
        string PrintAdjustment(int type, decimal amount, int percent);
        string PrintPayment(int type, int index, decimal amount);
        string CloseReceipt(bool option);
        string VoidReceipt();
        string GetEFTCardInfo(decimal amount);
        string GetEFTAuthorisation(decimal amount, int installments, string cardPrefix);
        string PrintXReport(int target);
        string PrintXPluReport(int firstPlu, int lastPlu, int target);
        string PrintSystemInfoReport(int target);
        string PrintReceiptTotalReport(int target);
        string PrintZReport();
        string PrintEndDayReport();
        string PrintPeriodicZZReport(int firstZ, int lastZ, int target, bool detailed);
        string PrintPeriodicDateReport(DateTime first, DateTime last, int target, bool detailed);
        string PrintEJDetail(int target);
        string PrintEJPeriodic(int firstZ, int firstDoc, int lastZ, int lastDoc, int target);
        string PrintEJPeriodic(DateTime day, int target);
        string PrintEJPeriodic(DateTime first, DateTime last, int target);
    }

    public class CompactPrinter : ICompactPrinter
    {
        public string FiscalRegisterNo { get; set; }
        /// <summary>
        /// Every member but FiscalRegisterNo throws here, where the Hugin SDK talks to the printer
        /// and returns its answer. A caller can never reach a successful sale, report or EFT step
        /// through this class.
        /// </summary>
        public int PrinterBufferSize => throw Yok();
        public bool Connect(object commObject, DeviceInfo device) => throw Yok();
        public void SetCommObject(object commObject) => throw Yok();
        public string SignInCashier(int id, string password) => throw Yok();
        public string PrintDocumentHeader() => throw Yok();
        public string PrintItem(int plu, decimal quantity, decimal price, string name, string code, int vatGroup, int option) => throw Yok();
        public string PrintSubtotal(bool option) => throw Yok();
        public string PrintAdjustment(int type, decimal amount, int percent) => throw Yok();
        public string PrintPayment(int type, int index, decimal amount) => throw Yok();
        public string CloseReceipt(bool option) => throw Yok();
        public string VoidReceipt() => throw Yok();
        public string GetEFTCardInfo(decimal amount) => throw Yok();
        public string GetEFTAuthorisation(decimal amount, int installments, string cardPrefix) => throw Yok();
        public string PrintXReport(int target) => throw Yok();
        public string PrintXPluReport(int firstPlu, int lastPlu, int target) => throw Yok();
        public string PrintSystemInfoReport(int target) => throw Yok();
        public string PrintReceiptTotalReport(int target) => throw Yok();
        public string PrintZReport() => throw Yok();
        public string PrintEndDayReport() => throw Yok();
        public string PrintPeriodicZZReport(int firstZ, int lastZ, int target, bool detailed) => throw Yok();
        public string PrintPeriodicDateReport(DateTime first, DateTime last, int target, bool detailed) => throw Yok();
        public string PrintEJDetail(int target) => throw Yok();
        public string PrintEJPeriodic(int firstZ, int firstDoc, int lastZ, int lastDoc, int target) => throw Yok();
        public string PrintEJPeriodic(DateTime day, int target) => throw Yok();
        public string PrintEJPeriodic(DateTime first, DateTime last, int target) => throw Yok();

        static Exception Yok() => FP300Service.SdkYok.Hata();
    }
}
