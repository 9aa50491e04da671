/*
 * Holds the inputs and results of updating one account from account XML. The parent window handle,
 * the account node and the IBAN account table are fixed at construction. The account number, Bc
 * and account ID are set later.
 */
using System;
using System.Collections;
using System.Xml;

namespace ZalroRix.PaymentComponents.PCAccounts.Classes
{
    public class UpdateAccountData
    {
        /// <summary>
        /// AccountNo and Bc start as empty strings rather than null, and AccountId stays Guid.Empty
        /// until it is assigned.
        /// </summary>
        public UpdateAccountData(IntPtr parentForm, XmlNode accountNode, Hashtable ibanAccounts)
        {
            this.parentForm = parentForm;
            this.accountNode = accountNode;
            this.ibanAccounts = ibanAccounts;

            accountNo = string.Empty;
            bc = string.Empty;
        }

        #region getter
        public IntPtr ParentForm
        {
            get
            {
                return parentForm;
            }
        }

        public XmlNode AccountNode
        {
            get
            {
                return accountNode;
            }
        }        

        /// <summary>
        /// Returns the same Hashtable instance that was passed in, so every holder of this object
        /// shares and can change it.
        /// </summary>
        public Hashtable IbanAccounts
        {
            get
            {
                return ibanAccounts;
            }
        }
        #endregion getter

        #region setter
        public string AccountNo
        {
            get
            {
                return accountNo;
            }
            set
            {
                accountNo = value;
            }
        }

        public string Bc
        {
            get
            {
                return bc;
            }
            set
            {
                bc = value;
            }
        }

        public Guid AccountId
        {
            get
            {
                return accountId;
            }
            set
            {
                accountId = value;
            }
        }
        #endregion setter

        #region private members        
        IntPtr parentForm;

        XmlNode accountNode;
        Hashtable ibanAccounts;

        string accountNo;
        string bc;

        Guid accountId;
        #endregion private members
    }
}
