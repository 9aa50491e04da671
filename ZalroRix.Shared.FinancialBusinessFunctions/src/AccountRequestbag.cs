/*
 * Holds the request data for an account query. It adds a contract number and a list of account
 * numbers to what RequestBag already carries. ToString appends both to the base text, one field
 * per CRLF-terminated line. A null contract number, a null list and an empty list each print
 * differently, so a log shows which of those cases occurred.
 */
using System.Collections.Generic;
using System.Text;
using System;
using ZalroRix.Shared.Core.Log;

namespace ZalroRix.Shared.FinancialBusinessFunctions
{
    /// <summary>
    /// Contains information for requesting an account
    /// </summary>
    public class AccountRequestBag : RequestBag
    {
        /// <summary>
        /// Starts out null, not empty, until ListAccountNumbers is assigned; ToString prints a null
        /// list as "[null]" and an empty one as "[Count=0]".
        /// </summary>
        private List<string> listAccountNumbers;
        /// <summary>
        /// Defaults to an empty string, so ContractNumber is null only when a caller sets it to
        /// null explicitly.
        /// </summary>
        private string contractNumber = string.Empty;
        private DateTime lastTransactionDate = DateTime.Today;

        /// <summary>  
        /// Constructor  
        /// </summary>  
        public AccountRequestBag()
        {  }

        #region overlaod ToString
        /// <summary>
        /// Print AccountRequestBag info
        /// </summary>
        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(base.ToString());
            // A null contract number is printed as [null] rather than as empty quotes, so null and
            // empty stay distinguishable in the output.
            stringBuilder.Append(String.Format("ContractNumber = \"{0}\"\r\n",
                   (this.ContractNumber != null) ? this.ContractNumber : "[null]"));
            if (ListAccountNumbers != null && ListAccountNumbers.Count > 0)
            {
                // This local hides the field of the same name. Each account adds one indented
                // line, so two accounts give a "[Count=2]" header followed by two "AccountNumber:"
                // lines.
                string listAccountNumbers = string.Empty;
                foreach (string accountNumber in ListAccountNumbers)
                {
                    listAccountNumbers += String.Format("     AccountNumber: \"{0}\"\r\n",accountNumber);
                }

                stringBuilder.Append(String.Format("ListAccountNumbers [Count={0}]: \r\n{1}\r\n",
                       ListAccountNumbers.Count, listAccountNumbers));
            }
            else
            {
                stringBuilder.Append(String.Format("ListAccountNumbers = {0}\r\n",
                       (ListAccountNumbers != null) ? "[Count=0]" : "[null]"));
            }

            return stringBuilder.ToString();
        }
        #endregion overlaod ToString

        #region Properties
        /// <summary>
        /// The key of a contract to which the data refer
        /// </summary>
        public string ContractNumber
        {
            get { return contractNumber; }
            set { contractNumber = value; }
        }

        public List<string> ListAccountNumbers
        {
            get { return listAccountNumbers; }
            set { listAccountNumbers = value; }
        }
        #endregion Properties

        /// <summary>
        /// A nested delegate type that takes an account string and a bc string and returns a
        /// DateTime.
        /// </summary>
        public delegate DateTime LatestTransactionDate(string account, string bc);
    }
}
