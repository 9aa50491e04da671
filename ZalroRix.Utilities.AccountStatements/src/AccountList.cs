/*
 * Parses a plain-text account balance listing into an XML document with an AccountList root and
 * one Account element per data line. ConvertAccountList normalises line breaks, trims the text and
 * hands it to the ALSARIA parser. That parser checks three fixed header lines in order, then walks
 * the remaining lines one at a time. Each line is cut into fixed-width columns and, when it yields
 * an account number, appended through AddAccountNode. AddAccountNode creates the document on the
 * first account and reuses its root afterwards.
 */
using static ZalroRix.Shared.Compression.Targz;
using ZalroRix.Shared.Core;
using ZalroRix.Utilities.SharedUtilities;
using ZalroRix.Utilities.SwiftMessage.Common;
using System;
using System.Xml;
using System.Diagnostics;

namespace ZalroRix.Utilities.AccountStatements
{
    #region class AccountList

    class AccountList
    {
        /// <summary>
        /// Both out parameters are set to null first, so callers see null rather than stale values
        /// when the input is not recognised.
        /// </summary>
        internal static bool ConvertAccountList(string inputAccountList, string format, out XmlDocument xmlAccountList, out string errorMessage)
        {
            xmlAccountList = null;
            errorMessage = null;

            StringEx.NormalizeLineBreaks(ref inputAccountList);
            SwiftMessageText accountListText = new SwiftMessageText(inputAccountList, SwiftMessageText.Type.Text);
            accountListText = accountListText.Trim();

            bool success = false;

            // success is still false here, so the ALSARIA converter always runs and its result
            // alone decides the return value.
            if (!success)
            {
                if (ConvertAccountListAlsaria(new SwiftMessageText(accountListText), format, out xmlAccountList, out errorMessage))
                    success = true;
            }

            return success;
        }

        /// <summary>
        /// Returns true once all three headers match, even if no account line is parsed; in that
        /// case xmlAccountList stays null. The header checks are strict: the first line must equal
        /// "ALSARIA" exactly, the second must start with "Saldoueberblick per ", and the third must
        /// match the column header character for character.
        /// </summary>
        static bool ConvertAccountListAlsaria(SwiftMessageText accountListText, string format, out XmlDocument xmlAccountList, out string errorMessage)
        {
            xmlAccountList = null;
            errorMessage = null;

            bool success = false;
            if (accountListText.Length > 0 && accountListText.GetFirstLine().text == "ALSARIA")
            {
                accountListText = accountListText.RemoveFirstLine();
                accountListText = accountListText.Trim();

                if (accountListText.Length > 0 && accountListText.GetFirstLine().StartsWith("Saldoueberblick per "))
                {
                    accountListText = accountListText.RemoveFirstLine();
                    accountListText = accountListText.Trim();

                    if (accountListText.Length > 0 && accountListText.GetFirstLine().text == "Kontonummer              Bezeichnung              Waehrung      Aktueller Saldo")
                    {
                        accountListText = accountListText.RemoveFirstLine();
                        accountListText = accountListText.Trim();

                        success = true;

                        // Every remaining line is treated as one account. The result of
                        // ConvertAccountAlsaria is ignored, so a line that cannot be read never
                        // stops the loop or changes the overall result.
                        while (accountListText.Length > 0)
                        {
                            SwiftMessageText accountText = accountListText.GetFirstLine();

                            accountListText = accountListText.RemoveFirstLine();
                            accountListText = accountListText.Trim();

                            ConvertAccountAlsaria(accountText, ref xmlAccountList, ref errorMessage);
                        }
                    }
                }
            }

            return success;
        }

        static bool ConvertAccountAlsaria(SwiftMessageText accountText, ref XmlDocument xmlAccountList, ref string errorMessage)
        {
            bool success = false;
            string accountNumber = null;
            string accountName = null;
            string accountCurrency = null;
            string accountClosingBalance = null;

            try
            {
                // The columns are fixed-width. The number takes positions 0 to 24, the name 25 to
                // 49 and the currency 50 to 52. Positions 53 and 54 are skipped, and the balance
                // runs from 55 to the end of the line.
                accountNumber = accountText.Substring(0, 25).Trim().text; //first 25 chars
                accountName = accountText.Substring(25, 25).Trim().text; //2nd 25 chars
                accountCurrency = accountText.Substring(50, 3).Trim().text; //next 3 chars
                accountClosingBalance = accountText.Substring(55, accountText.Length - 55).Trim().text; //rest of line, for safety's sake
            } catch(Exception e)
            {
                // If any Substring call throws, the error is only traced. Fields read before the
                // failure keep their values, so a line can still be added with a number but a null
                // name, currency or balance.
                Trace.Write("" + e.Message + "\n", "Error");
            }
            // Lines with an empty or missing account number, such as separators, produce no
            // Account element.
            if (!string.IsNullOrEmpty(accountNumber))
            {
                Account account = new Account(accountNumber, accountName, accountCurrency, accountClosingBalance);

                AddAccountNode(ref xmlAccountList, account);

            }
            return success;
        }
        /// <summary>
        /// The document is created on the first call, with an ISO-8859-1 declaration and an
        /// AccountList root. Later calls locate the root through the XPath /AccountList. If that
        /// root is absent from a document passed in, the account is dropped without notice.
        /// </summary>
        static void AddAccountNode(ref XmlDocument xmlAccountList, Account account)
        {
            XmlElement xmlAccountListElement = null;
            if (xmlAccountList == null)
            {
                xmlAccountList = new XmlDocument();

                //insert processing instruction
                XmlDeclaration xmlDeclaration = xmlAccountList.CreateXmlDeclaration("1.0", "ISO-8859-1", null);
                xmlAccountList.AppendChild(xmlDeclaration);

                xmlAccountListElement = xmlAccountList.CreateElement("AccountList");
                xmlAccountList.AppendChild(xmlAccountListElement);
            }
            else
            {
                xmlAccountListElement = (XmlElement)xmlAccountList.SelectSingleNode("/AccountList");
            }

            if (xmlAccountListElement != null)
            {
                XmlElement xmlAccountElement = xmlAccountList.CreateElement("Account");
                xmlAccountListElement.AppendChild(xmlAccountElement);

                // The four fields are written as child elements in a fixed order.
                XmlFunctions.AddElement(ref xmlAccountList, ref xmlAccountElement,"AccountNumber", account.AccountNumber);
                XmlFunctions.AddElement(ref xmlAccountList, ref xmlAccountElement,"AccountName", account.AccountName);
                XmlFunctions.AddElement(ref xmlAccountList, ref xmlAccountElement,"AccountCurrency", account.AccountCurrency);
                XmlFunctions.AddElement(ref xmlAccountList, ref xmlAccountElement,"AccountClosingBalance", account.AccountClosingBalance);
            }
        }

      

    }
   
    #endregion
}
