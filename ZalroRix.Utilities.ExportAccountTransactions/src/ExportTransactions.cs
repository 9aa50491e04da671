/*
 * Exports the booked transactions of one account to an XML file built from the serializable
 * AccountInfo classes. Start finds the account from the options, checks that it belongs to the
 * current mandant and parses the optional date range. If no account matches, it shows a message
 * and returns AccountNotFound without writing anything. Otherwise ExportData builds one file
 * header, one bank detail and one transaction block, and serializes them to options.OutputPath.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Globalization;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.Core;

namespace ZalroRix.Utilities.ExportAccountTransactions
{
	internal class ExportTransactions
	{
		private readonly Options options;
		private readonly IWin32Window dialogOwner;

		private const string DateFormatPattern = "yyyy-MM-dd";

		public ExportTransactions(Options options, IWin32Window dialogOwner)
		{
			this.options = options;
			this.dialogOwner = dialogOwner;
		}

		public ExportResult Start()
		{
			string clearingNo = options.ClearingNr;
			// The account may be stored under the given clearing number or under the one returned
			// here, so the match below accepts either.
			string valnerelClearingNo = BankClearing.Instance.GetHauptsitzClearingNo(clearingNo);

			var accountsForMandant = Account.GetAccountsByNr(options.AccountNr, true, false);
			if (accountsForMandant == null || accountsForMandant.Count == 0)
			{
				MessageBox.Show(dialogOwner, string.Format(Strings.AccountNotFound, options.AccountNr, clearingNo));
				return ExportResult.AccountNotFound;
			}

			// Takes the first account whose Bc equals either clearing number and whose mandant
			// check returns non-null; a matching account number alone is not enough.
			var ac = accountsForMandant.FirstOrDefault(acc =>
					(string.Equals(acc.Bc, clearingNo) || string.Equals(acc.Bc, valnerelClearingNo)) &&
					AccountPerMandator.IsAccountActiveForCurrentMandant(acc.AccountId.Value) != null);

			if (ac == null)
			{
				MessageBox.Show(dialogOwner, string.Format(Strings.AccountNotFound, options.AccountNr, clearingNo));
				return ExportResult.AccountNotFound;
			}

			// ParseExact rejects any other layout with a FormatException, which reaches the catch
			// in Program.Start and gives exit code 1.
			DateTime? from = !string.IsNullOrEmpty(options.DateFrom) ?
							(DateTime?)DateTime.ParseExact(options.DateFrom, DateFormatPattern, CultureInfo.InvariantCulture) :
							null;
			// Moves the bound to midnight after the given day, so a booking time on that last day
			// still lies below it; ExportData writes this shifted value as UntilDateTime.
			DateTime? to = !string.IsNullOrEmpty(options.DateTo) ?
							(DateTime?)DateTime.ParseExact(options.DateTo, DateFormatPattern, CultureInfo.InvariantCulture).AddDays(1) :
							null;

			ExportData(ac, from, to);

			return ExportResult.Success;
		}

		private void ExportData(Account ac, DateTime? from, DateTime? to)
		{
			//
			// Block: Fileheader
			//
			var info = new AccountInfo()
			{
				FileData = new STypeFileData()
				{
					FileType = TypeFileType.AccountTransactionData,
					FileVersion = "1.1"
				}
			};

			var currency = ac.Currency;

			//
			// Block: Bankdetails
			//
			STypeBankData bankData = new STypeBankData()
			{
				Accounts = new STypeOneAccountData[]
				{
					new STypeOneAccountData()
					{
						AcNumber = ac.Number,
						AcCurrency = currency,
						BBClearingNbr = ac.Bc
					}
				}
			};

			info.BankDetails = new STypeBankData[] { bankData };

			//
			// Block: AcDetails, Transactions
			//
			var acTransactions = new STypeTransactionOfOneAccount()
			{
				AcNumber = ac.Number,
			};

			info.TransactionData = new STypeTransactionOfOneAccount[] { acTransactions };

			// From - To:
			if (from != null || to != null)
			{
				// The period is written only when at least one bound was given; an open side
				// becomes DateTime.MinValue or DateTime.MaxValue.
				acTransactions.ExtractPeriod = new STypeExtractPeriod();
				acTransactions.ExtractPeriod.FromDateTime = from ?? DateTime.MinValue;
				acTransactions.ExtractPeriod.UntilDateTime = to ?? DateTime.MaxValue;
			}

			var transactions = AccountTransaction.GetTransactionsForAccount(ac.AccountId.Value,
				from,
				to,
				AccountTransaction.TransactionType.Booked);

			uint transactionNr = 1;
			var list = new List<STypeOneTransaction>(transactions.Count);
			foreach (AccountTransaction trans in transactions)
			{
				var transItem = new STypeOneTransaction();
				// Both dates are read with .Value, so every booked transaction needs a valuta and
				// a booking date, or InvalidOperationException stops the export.
				transItem.TrValutaDateTime = trans.ValutaDate.Value;
				transItem.TrBookingDateTime = trans.BookingDate.Value;
				transItem.TrBookingDateTimeSpecified = true;

				transItem.TrId_CC = CreateTransId(trans);
				transItem.TrId_CC_Bank = trans.TxIdBank;
				transItem.TrNbrInFile = transactionNr;

				transItem.TrAmount = new STypeAmountCurr()
				{
					Amount = WriteCurrency(trans.Amount),
					Currency = currency
				};

				transItem.TrDescription = ConcatText(
					trans.BookingText1, trans.BookingText2, trans.BookingText3, trans.BookingText4,
					trans.BookingText5, trans.BookingText6, trans.BookingText7, trans.BookingText8);

				// Without a closing balance, TrActBalance stays null and the serializer omits it.
				if (trans.ClosingBalance != null)
				{
					transItem.TrActBalance = new STypeActBalance()
					{
						Amount = WriteCurrency(trans.ClosingBalance),
						Currency = currency
					};
				}

				list.Add(transItem);
				transactionNr++;
			}

			acTransactions.Transactions = list.ToArray();

			XmlSerializer s = new XmlSerializer(typeof(AccountInfo));
			// The file is opened only after the whole tree is built, so a failing query leaves an
			// existing file as it was; FileMode.Create then replaces it.
			using (var stream = File.Open(options.OutputPath, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
			{
				s.Serialize(stream, info);
			}
		}
		
		/// <summary>
		/// With intraday number 7, the id is the booking date as yyyy-MM-dd followed by "-7"; if
		/// either part is missing, it falls back to AccountTransactionId.
		/// </summary>
		private string CreateTransId(AccountTransaction trans)
		{
			//Siehe auch "Buchungsmerkmal.docx"
			return (trans.BookingDate.HasValue && trans.TxIdIntraDay.HasValue) ?
				trans.BookingDate.Value.ToString(DateFormatPattern) + "-" + trans.TxIdIntraDay.Value.ToString() :
				trans.AccountTransactionId.Value.ToString();
		}

		//Serialize: Separator "." if this type: System.Xml.Serialization.XmlIgnoreAttribute [System.Xml.Serialization.XmlElement(DataType = "token")]
		private string WriteCurrency(decimal? decVal)
		{
			// The invariant culture fixes "." as the separator, and decimal keeps its scale, so
			// 1234.50m becomes "1234.50"; null stays null.
			string str = null;
			if (decVal != null)
			{
				str = Convert.ToString(decVal, System.Globalization.CultureInfo.InvariantCulture);
			}
			return str;
		}

		/// <summary>
		/// ("A", null, "", "B") gives "A" + NewLine + "B"; all empty lines give an empty string.
		/// </summary>
		private string ConcatText(params string[] lines)
		{
			StringBuilder builder = new StringBuilder();
			foreach (string line in lines)
			{
				if (!String.IsNullOrEmpty(line))
				{
					builder.Append(line);
					builder.Append(Environment.NewLine);
				}
			}

			if (builder.Length > 0)
			{
				// Each appended line ends with a separator, so removing the last one leaves
				// separators only between lines.
				int len = Environment.NewLine.Length;
				builder.Remove(builder.Length - len, len);
			}
			return builder.ToString();
		}

	}
}
