/*
 * Holds fixed strings shared by the module: prompts asking the user to enter contract data at
 * login, configuration and proxy file names, parameter and file-type keys, and the product name
 * and version that form the user-agent text.
 */
using System.Windows.Forms;

namespace Sellaza.Welletro.Valnerel.CommModule.Common
{
    public static class Constants
    {
        /// <summary>
        /// {0} takes the attempt number and {1} the bank's reply text.
        /// </summary>
        public const string LOGIN_TEXT4USER_SECOND_ATTEMPT = "Der {0}. Login-Versuch war nicht erfolgreich. Rückmeldung der Bank: '{1}'. Bitte geben sie die fehlenden Vertragdaten erneut ein. Diese werden nicht gespeichert.";
        public const string LOGIN_TEXT4USER_FIRST_ATTEMPT = "Bitte geben sie die fehlenden Vertragsdaten ein. Diese werden nicht gespeichert.";
        public const string CONFIG_INI_FILE_NAME = "isclnt.config.txt";
        public const string PROXY_INI_FILE_NAME = "Proxy.Config.txt";
        public const string MTAN = "mTAN";
        public const string ADVICE_TYPE_PARAM = "belanztype";
        public const string FILE_TYPE_DTA = "AUTO.PTK.DNT";

        public const string SoftwareName = "MELBETRA VALNEREL";
        public static string SoftwareVersion => Application.ProductVersion;

        /// <summary>
        /// Example: "MELBETRA VALNEREL / 1.2.3" when the product version is 1.2.3.
        /// </summary>
        public static string UserAgent => string.Format("{0} / {1}", SoftwareName, SoftwareVersion);
    }
}
