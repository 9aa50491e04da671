/*
 * Holds the details of a mandate amendment: a mandate id, the creditor and debtor parties with
 * their agents and accounts, and a final collection date and frequency. Clone builds a new
 * instance by calling Clone on each nested party, agent and account, and assigns the strings and
 * dates directly.
 */
using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class AmendmentInformationDetails
    {
        public string MandateId { get; set; }
        public Party CreditorSchemeIdentification { get; set; }
        public Agent CreditorAgent { get; set; }
        public Account CreditorAgentAccount { get; set; }
        public Party Debtor { get; set; }
        public Account DebtorAccount { get; set; }
        public Agent DebtorAgent { get; set; }
        public Account DebtorAgentAccount { get; set; }
        public DateTime? FinalCollectionDt { get; set; }
        public string Frequency { get; set; }

        /// <summary>
        /// A nested object is cloned only when it is set, so a null member stays null in the copy
        /// instead of causing a NullReferenceException. How deep each nested Clone goes depends on
        /// those types.
        /// </summary>
        public AmendmentInformationDetails Clone()
        {
            var result = new AmendmentInformationDetails();
            result.MandateId = MandateId;

            if (CreditorSchemeIdentification != null)
            {
                result.CreditorSchemeIdentification = CreditorSchemeIdentification.Clone();
            }

            if (CreditorAgent != null)
            {
                result.CreditorAgent = CreditorAgent.Clone();
            }

            if (CreditorAgentAccount != null)
            {
                result.CreditorAgentAccount = CreditorAgentAccount.Clone();
            }

            if (Debtor != null)
            {
                result.Debtor = Debtor.Clone();
            }

            if (DebtorAccount != null)
            {
                result.DebtorAccount = DebtorAccount.Clone();
            }

            if (DebtorAgent != null)
            {
                result.DebtorAgent = DebtorAgent.Clone();
            }

            if (DebtorAgentAccount != null)
            {
                result.DebtorAgentAccount = DebtorAgentAccount.Clone();
            }
            
            // Strings are immutable and DateTime? is a value type, so a plain assignment gives the
            // copy its own values.
            result.FinalCollectionDt = FinalCollectionDt;
            result.Frequency = Frequency;
            return result;
        }
    }
}
