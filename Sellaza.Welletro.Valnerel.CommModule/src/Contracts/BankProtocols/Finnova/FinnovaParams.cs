/*
 * Holds Finnova connection and login settings: bank identity, URL, HTTPS and challenge flags,
 * start date and a WithOld switch.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Finnova
{
    public class FinnovaParams
    {
        public int BankId { get; set; }
        public bool IsHttps { get; set; }
        public bool IsChallengeTypeNew { get; set; }
        public string BankName { get; set; }
        public string BankShortName { get; set; }
        public string Url { get; set; }
        public bool IsInUseXsaLogin { get; set; } = false;
        public bool IsBcValid { get; set; }
        /// <summary>
        /// This is a separate property from IsChallengeTypeNew; nothing here keeps the two in step.
        /// </summary>
        public bool isNewChallenge { get; set; } = false;

        public string StartDate { get; set; }

        public bool WithOld { get; set; }
    }
}
