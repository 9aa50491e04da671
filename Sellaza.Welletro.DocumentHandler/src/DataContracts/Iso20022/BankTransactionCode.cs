/*
 * Holds the parts of a bank transaction code as plain strings: a domain, family and sub-family
 * triple, plus a proprietary code, its text and its issuer. Clone copies every string into a new
 * instance, and GetDomainString joins the three domain parts into one dotted string.
 */
using System;
using System.Text;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class BankTransactionCode
    {
        /// <summary>
        /// DOMN.DOMNCD
        /// </summary>
        public string DomainCode { get; set; }

        /// <summary>
        /// DOMN.DOMNCD.FMLY.Cd
        /// </summary>
        public string DomainFamilyCode { get; set; }

        /// <summary>
        /// DOMN.DOMNCD.FMLY.SubFmlyCd
        /// </summary>
        public string DomainSubFamilyCode { get; set; }

        /// <summary>
        /// PrtryBkTxCd.Cd
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// PrtryBkTxCd.SubFmlyCd (FI2FI)
        /// </summary>
        public string CodeText { get; set; }

        /// <summary>
        /// TYPE
        /// </summary>
        public string CodeIssuer { get; set; }

        /// <summary>
        /// Strings are immutable, so sharing them gives a copy that is fully independent of the
        /// source.
        /// </summary>
        public BankTransactionCode Clone()
        {
            return new BankTransactionCode
            {
                DomainCode = this.DomainCode,
                DomainFamilyCode = this.DomainFamilyCode,
                DomainSubFamilyCode = this.DomainSubFamilyCode,
                Code = this.Code,
                CodeText = this.CodeText,
                CodeIssuer = this.CodeIssuer
            };
        }

        /// <summary>
        /// Null and empty parts are skipped, so no doubled or leading dot appears. For example,
        /// DomainCode "A", an empty DomainFamilyCode and DomainSubFamilyCode "C" give "A.C", while
        /// a DomainFamilyCode of "B" alone gives "B".
        /// </summary>
        public string GetDomainString()
        {
            StringBuilder bkTxDomain = new StringBuilder();

            if (!string.IsNullOrEmpty(this.DomainCode))
            {
                bkTxDomain.Append(this.DomainCode);
            }
            if (!string.IsNullOrEmpty(this.DomainFamilyCode))
            {
                // A dot is added only when the builder already holds text, which keeps a separator
                // off the front when earlier parts are missing.
                bkTxDomain.Append(bkTxDomain.Length != 0 ? "." : "");
                bkTxDomain.Append(this.DomainFamilyCode);
            }
            if (!string.IsNullOrEmpty(this.DomainSubFamilyCode))
            {
                bkTxDomain.Append(bkTxDomain.Length != 0 ? "." : "");
                bkTxDomain.Append(this.DomainSubFamilyCode);
            }

            // When all three parts are null or empty, the result is string.Empty, never null.
            if (bkTxDomain.Length == 0)
            {
                return string.Empty;
            }

            return bkTxDomain.ToString();
        }
    }
}
