namespace WebStampInterface
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The COM interface of WebStamp: with ClassInterfaceType.None it is the only way a COM caller
    /// reaches the class.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface _WebStamp
    {
        string GetURL(int versionNumber);

        int IsTestMode();

        int SetSender(string senderName, string senderKontakt, string senderStrasse, string senderPLZOrt);

        int OrderStamp5(bool preview, string userid, string password, string language, string firma, string firmazusatz,
                        string anrede, string name, string vorname, string adresse, string zusatz, string zip, string city,
                        string kontakt, string senderName, string senderStrasse, string senderPLZ, string senderOrt, int product,
                        out String message, out String exception, out String image64, out int width, out int height);

        int GetProducts5(string userid, string password, string language, out String message, out String exception, out String productString);

        int GetBalance5(string userid, string password, string language, out String message, out String exception, out String balanceString);

        void SetLogFileName(string logFileName);
    }
}
