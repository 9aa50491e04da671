using System.Text;
using ZalroRix.Utilities.SharedUtilities.Data.AccountTransactions;

namespace ZalroRix.Utilities.AccountStatements
{
    /// <summary>
    /// Reader of account statements of the Alsaria channel. The layout of these files is defined nowhere in
    /// this source tree, so no file is recognised as one: the conversion goes on with the next format
    /// (SWIFT) as for any other content.
    /// </summary>
    internal class AccountStatementsAlsaria
    {
        /// <summary>
        /// False, with no text: the Alsaria layout is not known here.
        /// </summary>
        public static bool IsAccountStatementsAlsariaFile(byte[] inputFileContent, Encoding encoding, out string inputDataText)
        {
            inputDataText = null;
            return false;
        }

        public ListTransactionsAllAccounts GetListAllAccountsTransactions(string inputDataText)
        {
            return null;
        }
    }
}
