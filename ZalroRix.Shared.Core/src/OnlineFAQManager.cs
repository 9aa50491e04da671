using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace ZalroRix.Shared.Core
{
    ///<summary>
    ///Provides access to the online FAQ
    ///</summary>
    public class OnlineFAQManager
    {
        /// <summary>
        /// Displays the online FAQ of the current user. This may be in different language.
        /// </summary>
        /// <param name="control">The windows form control</param>
        /// <returns><c>true</c> if the link to the FAQ could be displayed; otherwise, <c>false</c>.</returns>
        public static bool ShowFAQ(Control control)
        {
            const string standardHelpUrl = "https://support.helpdesk.example/{0}";
            // German is the fallback for every language not matched below.
            string languagePath = "de";

            switch (UserContext.Instance.Language)
            {
                case Constants.UserLanguage.French:
                    languagePath = "fr";
                    break;

                case Constants.UserLanguage.Italian:
                    // It seems that italian is not yet supported
                    languagePath = "en";
                    break;

                case Constants.UserLanguage.English:
                    languagePath = "en";
                    break;
            }

            var helpUrl = string.Format(standardHelpUrl, languagePath);

            return ShowFAQ(control, helpUrl);
        }

        /// <summary>
        /// Displays the online FAQ  of the current user. This may be in different language.
        /// </summary>
        /// <param name="control">The form control.</param>
        /// <param name="helpUrl">The URL of the FAQ to display.</param>
        /// <returns><c>true</c> if the link to the FAQ could be displayed; otherwise, <c>false</c>.</returns>
        public static bool ShowFAQ(Control control, string helpUrl)
        {
            // The control is required because it owns the error message box. A null control or a
            // blank URL returns false without trying to open anything.
            if (!string.IsNullOrWhiteSpace(helpUrl) && control != null)
            {
                // Process.Start with a URL hands it to the system's default handler. A failure
                // there is logged as a warning and also shown to the user.
                try
                {
                    //Start the process with the url
                    Process.Start(helpUrl);
                    return true;
                }
                catch(Exception exception)
                {
                    var errText = string.Format(Strings.OnlineFAQErrorDetail, helpUrl, exception.Message);
                    Shared.Core.Log.LogManager.Instance.WriteLogMsg(
                            Shared.Core.Log.LogManager.LogLevel.Warning,
                            Shared.Core.Log.LogManager.LogType.Technical,
                            errText);
                    var errHead = Strings.OnlineFAQError;
                    MessageBox.Show(control, errText, errHead, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            // Reached on every failure path, including after the error has been shown.
            return false;
        }

        public const long PRODUCT_CODE_PAY_MAKER_HOME = 1;
        public const long PRODUCT_CODE_PAY_MAKER_OFFICE = 2;
        public const long PRODUCT_CODE_PAY_MAKER_3PC_FULL = 0x80;
        public const long PRODUCT_CODE_BUSINESS_MAKER = 0x100000;
        public const long PRODUCT_CODE_CLUB_MAKER = 0x80000;
        public const long PRODUCT_CODE_CLUB_MAKER_PRO = 0x400000000;
        public const long PRODUCT_CODE_PAY_MAKER_3PC_UPGRADE = 0x8000000;

        public const string PRODUCT_URL_SUFFIX_CLUB_MAKER = "sellaza-clubmaker";
        public const string PRODUCT_URL_SUFFIX_PAY_MAKER_HOME = "sellaza-paymaker-home";
        public const string PRODUCT_URL_SUFFIX_BUSINESS_MAKER = "sellaza-businessmaker";
        public const string PRODUCT_URL_SUFFIX_PAY_MAKER_OFFICE = "sellaza-paymaker-office";
    }
}
