/*
 * Structured form of payment information: referenced document numbers, an adjustment amount, a
 * creditor reference, invoicer and invoicee text, and extra info lines. It takes part in the
 * visitor pattern through Accept, which routes to the visitor's structured handler. Clone returns
 * the copy typed as the PaymentInformation base.
 */
using System;
using System.Collections.Generic;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class PaymentInformationStructured : PaymentInformation
    {
        /// <summary>
        /// StrdCdtRfrncInf.CdtRfrncTpIssr/Nb
        /// </summary>
        public List<string> ReferredDocInfo { get; set; }

        /// <summary>
        /// StrdInv.AdjstmntAmtAndRsn.Amt
        /// </summary>
        public string ReferredDocAmount { get; set; }

        /// <summary>
        /// StrdInv.CdtrRefInf
        /// </summary>
        public CreditorReferenceInfo CreditorRefInfo { get; set; }

        /// <summary>
        /// StrdInv.Invcr.Nm + ' ' + StrdInv.Invcr.Id.PrvtId.Othr.Id
        /// </summary>
        public string Invoicer { get; set; }

        /// <summary>
        /// StrdInv.Invcee.Nm + ' ' + StrdInv.Invcee.Id.OrgId.Othr.Id
        /// </summary>
        public string Invoicee { get; set; }

        /// <summary>
        /// Contains additional payment related crap
        /// </summary>
        public List<string> AdditionalInfo { get; set; }

        /// <summary>
        /// Double dispatch: the visitor's HandleStructured receives this object and the extra
        /// argument k. With a null visitor the result is default(T), which is null for reference
        /// types and zero for value types.
        /// </summary>
        public override T Accept<T, K>(IPaymentInformationVisitor<T, K> v, K k)
        {
            if (v != null)
            {
                return v.HandleStructured(this, k);
            }

            return default(T);
        }

        public override PaymentInformation Clone()
        {
            PaymentInformationStructured clone = new PaymentInformationStructured();

            // The string lists are copied into new lists, so adding or removing items on the clone
            // leaves the source unchanged. A null list stays null.
            if (ReferredDocInfo != null)
            {
                clone.ReferredDocInfo = new List<String>(ReferredDocInfo);
            }

            clone.ReferredDocAmount = ReferredDocAmount;

            if (CreditorRefInfo != null)
            {
                clone.CreditorRefInfo = CreditorRefInfo.Clone();
            }

            clone.Invoicer = Invoicer;
            clone.Invoicee = Invoicee;

            if (AdditionalInfo != null)
            {
                clone.AdditionalInfo = new List<string>(AdditionalInfo);
            }

            return clone;
        }
    }
}
