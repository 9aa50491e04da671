using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace SELLAZA.CoreLib.RawPrint
{
    /// <summary>
    /// Raw print jobs: through the Windows spooler, elsewhere through the CUPS command lp.
    /// </summary>
    public class Printer : IPrinter
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class DOC_INFO_1
        {
            public string pDocName;
            public string pOutputFile;
            public string pDataType;
        }

        [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool OpenPrinter(string pPrinterName, out IntPtr phPrinter, IntPtr pDefault);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool ClosePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int StartDocPrinter(IntPtr hPrinter, int level, [In] DOC_INFO_1 pDocInfo);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool EndDocPrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool StartPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool EndPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool WritePrinter(IntPtr hPrinter, byte[] pBytes, int dwCount, out int dwWritten);

        public void PrintRawFile(string printerName, string fileName, string documentName, bool deleteFile)
        {
            byte[] data = File.ReadAllBytes(fileName);
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                PrintWithSpooler(printerName, documentName, data);
            else
                PrintWithLp(printerName, documentName, fileName);
            if (deleteFile)
                File.Delete(fileName);
        }

        private static void PrintWithSpooler(string printerName, string documentName, byte[] data)
        {
            IntPtr printer;
            if (!OpenPrinter(printerName, out printer, IntPtr.Zero))
                throw new Win32Exception(Marshal.GetLastWin32Error());
            try
            {
                if (StartDocPrinter(printer, 1, new DOC_INFO_1 { pDocName = documentName, pDataType = "RAW" }) == 0)
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                try
                {
                    int written;
                    if (!StartPagePrinter(printer) || !WritePrinter(printer, data, data.Length, out written) || written != data.Length)
                        throw new Win32Exception(Marshal.GetLastWin32Error());
                    EndPagePrinter(printer);
                }
                finally
                {
                    EndDocPrinter(printer);
                }
            }
            finally
            {
                ClosePrinter(printer);
            }
        }

        private static void PrintWithLp(string printerName, string documentName, string fileName)
        {
            ProcessStartInfo start = new ProcessStartInfo("lp", string.Format("-d \"{0}\" -t \"{1}\" -o raw \"{2}\"", printerName, documentName, fileName))
            {
                UseShellExecute = false,
                RedirectStandardError = true,
            };
            using (Process lp = Process.Start(start))
            {
                string error = lp.StandardError.ReadToEnd();
                lp.WaitForExit();
                if (lp.ExitCode != 0)
                    throw new IOException(error.Trim());
            }
        }
    }
}
