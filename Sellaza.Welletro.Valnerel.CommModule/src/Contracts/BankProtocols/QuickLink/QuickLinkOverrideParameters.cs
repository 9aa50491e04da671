/*
 * Extends OverrideParameters with IBAN, Copies and BankID values, all plain strings.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.QuickLink
{
    public class QuickLinkOverrideParameters : OverrideParameters
    {
        public string IBAN { get; set; }

        public string Copies { get; set; }

        public string BankID { get; set; }
    }
}
