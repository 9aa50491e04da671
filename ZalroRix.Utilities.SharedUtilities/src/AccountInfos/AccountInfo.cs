/*
 * Holds one client account's identifiers and bank details, writes them as child elements of an XML
 * node, and gives the class value equality. AddNodeAccountInfo builds an element named by the
 * caller, fills it through XmlFunctions.AddElement and appends it to the given parent.
 * Equals(object), == and != all end in Equals(AccountInfo), which compares the nine account and
 * bank fields. GetHashCode hashes those same fields, so equal objects always get equal hash codes.
 */
using ZalroRix.Shared.Core;
using System;
using System.Xml;

namespace ZalroRix.Utilities.SharedUtilities.Data.AccountInfos
{
    public class AccountInfo
    {
        /// <summary>
        /// The line and column fields are left out of equality, hashing and XML output, so two
        /// objects read from different positions can still be equal.
        /// </summary>
        public int startAccountInfo_FirstPos_LineNumber = 0;
        public int startAccountInfo_FirstPos_ColumnNumber = 0;
        /// <summary>
        /// ClearingNumber and Iban define their own == operators, so these fields are compared by
        /// their stored string, not by reference.
        /// </summary>
        public ClearingNumber clientAccountClearingNumber = null;
        public string clientAccountNumber = null;
        public Iban clientAccountIban = null;
        public string clientAccountCurrency = null;
        public string clientAccountName = null;
        public string clientAccountHolder = null;
        public string clientBankName = null;
        public string clientBankAddress = null;
        public string clientBankSwiftAddress = null;

        //When modifying fields the Equals(), GetHashCode() and == and !=
        //operators must also be updated!!!

        public static XmlElement AddNodeAccountInfo(ref XmlDocument xmlDocument,
            ref XmlElement xmlNodeAccount, string nodeName, AccountInfo accountInfo)
        {
            // The element is created before the null check, so a null accountInfo still produces
            // an empty element under the parent.
            XmlElement xmlNodeAccountInfo = xmlDocument.CreateElement(nodeName);
            if (accountInfo != null)
            {
                // The order of these calls sets the order of the child elements in the output XML.
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeAccountInfo,
                    "ClientClearingNumber", accountInfo.clientAccountClearingNumber);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeAccountInfo,
                    "ClientAccountNumber", accountInfo.clientAccountNumber);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeAccountInfo,
                    "ClientAccountIBAN", accountInfo.clientAccountIban);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeAccountInfo,
                    "ClientAccountCurrency", accountInfo.clientAccountCurrency);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeAccountInfo,
                    "ClientAccountName", accountInfo.clientAccountName);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeAccountInfo,
                    "ClientAccountHolder", accountInfo.clientAccountHolder);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeAccountInfo,
                    "ClientBankName", accountInfo.clientBankName);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeAccountInfo,
                    "ClientBankAddress", accountInfo.clientBankAddress);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeAccountInfo,
                    "ClientBankSwiftAddress", accountInfo.clientBankSwiftAddress);
            }
            // The new element is appended as the last child of the parent, and it is returned so
            // the caller can add more content to it.
            xmlNodeAccount.AppendChild(xmlNodeAccountInfo);
            return xmlNodeAccountInfo;
        }

        // Implements Equals() using the Equals(object o) of .NET
        public override bool Equals(object obj)
        {
            // If parameter is null, return false
            if (obj == null)
            {
                return false;
            }

            // If parameter is not an AccountInfo, return false
            AccountInfo accountInfo = obj as AccountInfo;
            // Casting to object makes this a plain reference check that skips the overloaded ==
            // operator.
            if ((object)accountInfo == null)
            {
                return false;
            }

            // Return true if the fields match
            return Equals(accountInfo);
        }

        // Implements Equals() using the Equals(AccountInfo account) of this class.
        public bool Equals(AccountInfo accountInfo)
        {
            // If parameter is null, return false.
            if (ReferenceEquals(accountInfo, null))
            {
                // A null argument is never equal, even when every field of this instance is null.
                // Otherwise each field is compared with its own == operator, so strings compare by
                // ordinal value and two null fields count as equal.
                return false;
            }

            // Return true if the fields match:
            return
                (
                clientAccountClearingNumber == accountInfo.clientAccountClearingNumber &&
                clientAccountNumber == accountInfo.clientAccountNumber &&
                clientAccountIban == accountInfo.clientAccountIban &&
                clientAccountCurrency == accountInfo.clientAccountCurrency &&
                clientAccountName == accountInfo.clientAccountName &&
                clientAccountHolder == accountInfo.clientAccountHolder &&
                clientBankName == accountInfo.clientBankName &&
                clientBankAddress == accountInfo.clientBankAddress &&
                clientBankSwiftAddress == accountInfo.clientBankSwiftAddress
                );
        }

        // Combines the hash codes of the fields
        public override int GetHashCode()
        {
            // Null fields add 0 to the XOR. Because XOR ignores order, swapping values between
            // fields leaves the hash unchanged. Equal values in two fields cancel out: if name and
            // holder are both "A", their hashes XOR to 0.
            return
                (clientAccountClearingNumber?.GetHashCode() ?? 0) ^
                (clientAccountNumber?.GetHashCode() ?? 0) ^
                (clientAccountIban?.GetHashCode() ?? 0) ^
                (clientAccountCurrency?.GetHashCode() ?? 0) ^
                (clientAccountName?.GetHashCode() ?? 0) ^
                (clientAccountHolder?.GetHashCode() ?? 0) ^
                (clientBankName?.GetHashCode() ?? 0) ^
                (clientBankAddress?.GetHashCode() ?? 0) ^
                (clientBankSwiftAddress?.GetHashCode() ?? 0);
        }

        // Implements == operator
        public static bool operator ==(AccountInfo accountInfo1, AccountInfo accountInfo2)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(accountInfo1, accountInfo2))
            {
                // This also covers two null operands, which are treated as equal.
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)accountInfo1 == null) || ((object)accountInfo2 == null))
            {
                // Exactly one operand is null here, since the case where both are null already
                // returned.
                return false;
            }

            // Return true if the fields match
            return accountInfo1.Equals(accountInfo2);
        }

        // Implements != operator
        public static bool operator !=(AccountInfo accountInfo1, AccountInfo accountInfo2)
        {
            // Defining != as the negation of == keeps the two operators consistent whenever the
            // equality rules change.
            return !(accountInfo1 == accountInfo2);
        }
    }
}
