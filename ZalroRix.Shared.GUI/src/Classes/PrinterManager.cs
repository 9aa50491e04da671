using System;

namespace ZalroRix.Shared.GUI.Classes
{
    /// <summary>
    /// Printers. (Its callers name it with SELLAZA.CoreLib.RawPrint, where it is missing.)
    /// </summary>
    public static class PrinterManager
    {
        // Printers that write a file or send the job elsewhere instead of printing on paper.
        private static readonly string[] VirtualPrinterNames = { "PDF", "XPS", "OneNote", "Fax", "Send To", "Document Writer", "Print to File" };

        public static bool IsVirtualPrinter(string printerName)
        {
            if (string.IsNullOrEmpty(printerName))
                return false;
            foreach (string name in VirtualPrinterNames)
            {
                if (printerName.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0)
                    return true;
            }
            return false;
        }
    }
}
