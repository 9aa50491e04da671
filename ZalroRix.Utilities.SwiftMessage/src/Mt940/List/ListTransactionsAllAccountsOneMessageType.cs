/*
 * Pairs one ListTransactionsAllAccounts with its message type; the type defaults to unknown, so
 * only entries set to MT940 are merged by ListTransactionsAllAccountsAllMessageTypes.
 */
using ZalroRix.Utilities.SharedUtilities.Data.AccountTransactions;
using static ZalroRix.Utilities.SwiftMessage.Common.SwiftMessage;
using System.Collections.Generic;

namespace ZalroRix.Utilities.SwiftMessage.Mt940.List
{
	public class ListTransactionsAllAccountsOneMessageType
	{
		public ListTransactionsAllAccounts listTransactionsAllAccounts;
		public Common.SwiftMessage.SwiftMessageType swiftMessageType = Common.SwiftMessage.SwiftMessageType.UnknownSwiftMessageType;
	}
}
