using System;
using System.Runtime.InteropServices;

namespace EBillInterface
{
    /// <summary>
    /// The COM interface of eBill: with ClassInterfaceType.None it is the only way a COM caller
    /// reaches the class.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface _eBill
    {
        int IsTestMode();

        int UploadBills(string billerId, string userId, string password, string txid, string xmlAllDataIn, out string message, out string exception);

        int DownloadBillerInfo(string billerId, string userId, string password, string downloadDir, out string xmlProtocols, out string xmlInvoices, out string message, out string exception);

        void SetLogFileName(string logFileName);
    }
}
