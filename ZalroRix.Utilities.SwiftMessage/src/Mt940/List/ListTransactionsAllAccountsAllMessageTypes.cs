/*
 * Combines the MT940 results of several message-type groups into one ListTransactionsAllAccounts,
 * adding each account's info, transactions and parse errors again. Entries of other types are
 * skipped, and with no MT940 entry the result is null.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Utilities.SharedUtilities.Data.AccountTransactions;
using ZalroRix.Utilities.SwiftMessage.Common.List;
using ZalroRix.Utilities.SwiftMessage.Common.Structure;
using static ZalroRix.Utilities.SwiftMessage.Common.SwiftMessage;
using System.Collections.Generic;

namespace ZalroRix.Utilities.SwiftMessage.Mt940.List
{
	public class ListTransactionsAllAccountsAllMessageTypes : List<ListTransactionsAllAccountsOneMessageType>
	{
		public ListTransactionsAllAccounts GetListTransactionsAllAccounts()
		{
			ListTransactionsAllAccounts listTransactions = null;
			foreach (ListTransactionsAllAccountsOneMessageType listTransactionsServices in this)
			{
				if (listTransactionsServices.swiftMessageType == Common.SwiftMessage.SwiftMessageType.SwiftMessageMt940)
				{
					// Created only on the first MT940 entry, which is why callers get null rather
					// than an empty list when none exists.
					if (listTransactions == null)
					{
						listTransactions = new ListTransactionsAllAccounts();
					}

					foreach (ListTransactionsOneAccount listTransactionsByAccount in listTransactionsServices.listTransactionsAllAccounts)
					{
						ParseErrors parseErrors = listTransactionsByAccount.GetParseErrors();

						listTransactions.Add(listTransactionsByAccount.accountInfo, listTransactionsByAccount.listAccountTransactions, ref parseErrors);
					}
				}
			}

			return listTransactions;
		}
	}
}
