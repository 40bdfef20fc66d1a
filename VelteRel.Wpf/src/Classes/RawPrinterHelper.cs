/*
 * Sends one string as a single raw spooler job. The printer is opened, a document and a page are
 * started, the bytes are written, and each step is closed in reverse order. The RAW data type
 * passes the bytes to the device unchanged.
 */
using System;
using System.Runtime.InteropServices;

namespace VelteRel.Wpf.Classes
{
    /// <summary>
    /// Sends raw text (label printer commands) to a named Windows printer through the spooler.
    /// </summary>
    public static class RawPrinterHelper
    {
        /// <summary>
        /// Fields are laid out in order to match the spooler's level-1 document info: name, output
        /// file, data type. Leaving pOutputFile null sends the output to the printer's own port.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class DOCINFO
        {
            public string pDocName;
            public string pOutputFile;
            public string pDataType;
        }

        /// <summary>
        /// SetLastError keeps each call's Win32 error readable through Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool OpenPrinter(string pPrinterName, out IntPtr phPrinter, IntPtr pDefault);
        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool ClosePrinter(IntPtr hPrinter);
        [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool StartDocPrinter(IntPtr hPrinter, int level, [In] DOCINFO di);
        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool EndDocPrinter(IntPtr hPrinter);
        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool StartPagePrinter(IntPtr hPrinter);
        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool EndPagePrinter(IntPtr hPrinter);
        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool WritePrinter(IntPtr hPrinter, IntPtr pBytes, int dwCount, out int dwWritten);

        /// <summary>
        /// The text goes to the printer as ANSI bytes.
        /// </summary>
        public static void SendStringToPrinter(string szPrinterName, string szString)
        {
            IntPtr hPrinter;
            // A printer that cannot be opened ends the call quietly, before any memory is
            // allocated.
            if (!OpenPrinter(szPrinterName, out hPrinter, IntPtr.Zero)) return;
            IntPtr pBytes = Marshal.StringToCoTaskMemAnsi(szString);
            try
            {
                if (StartDocPrinter(hPrinter, 1, new DOCINFO { pDocName = "VelteRel Barkod", pDataType = "RAW" }))
                {
                    if (StartPagePrinter(hPrinter))
                    {
                        int yazilan;
                        // The byte count passed is the string's character count.
                        WritePrinter(hPrinter, pBytes, szString.Length, out yazilan);
                        EndPagePrinter(hPrinter);
                    }
                    EndDocPrinter(hPrinter);
                }
            }
            finally
            {
                // Runs even if a step throws, so the unmanaged copy is freed and the handle is
                // closed.
                Marshal.FreeCoTaskMem(pBytes);
                ClosePrinter(hPrinter);
            }
        }
    }
}
