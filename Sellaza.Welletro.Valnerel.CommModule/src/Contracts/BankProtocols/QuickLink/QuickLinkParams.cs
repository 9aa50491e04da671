/*
 * Fills the QuickLink connection settings in the constructor: server URL, a JSON content type,
 * UTF-8 encoding and the accept-language. The parameterless constructor uses a fixed URL, while
 * the bankId constructor picks the URL by id.
 */
using System.Text;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.QuickLink
{
    public class QuickLinkParams : SellazaParams
    {
        public QuickLinkParams() : base()
        {
            LoadSettings(null);
        }

        public QuickLinkParams(int bankId) : base()
        {
            LoadSettings(bankId);
        }

        public string Url { get; set; }

        public string ContentType { get; set; }

        public string Encoding { get; set; }

        public string AcceptLanguage { get; set; }

        public string Accept { get; set; }

        /// <summary>
        /// Leaves Accept unset, so it stays null until a caller assigns it.
        /// </summary>
        private void LoadSettings(int? bankId)
        {
            if (bankId != null)
            {
                initUrlFromId((int)bankId);
            }
            else
            {
                Url = "https://u-banking-bekb.hpbsc.ch";
            }

            ContentType = "application/json; charset=UTF8";

            Encoding = "UTF-8";

            AcceptLanguage = "de";
        }

        /// <summary>
        /// Ids 8307 and 8396 get their own URL. 790 and any other id share the default case, whose
        /// URL differs from the one the parameterless constructor sets.
        /// </summary>
        protected void initUrlFromId(int bankId)
        {
            switch (bankId)
            {
                case 8307:
                    Url = "https://banking.dcbank.ch";
                    break;
                case 8396:
                    Url = "https://banking.slguerbetal.ch";
                    break;
                case 790:
                default:
                    Url = "https://banking.bekb.ch";
                    break;
            }

        }


    }
}
