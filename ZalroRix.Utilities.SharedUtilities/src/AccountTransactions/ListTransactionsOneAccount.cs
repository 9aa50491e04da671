/*
 * Holds one account's header data and its transaction list, fills in missing booking dates,
 * per-day transaction ids and opening and closing balances, and writes the result as XML elements
 * or as semicolon-separated CSV text. CalculateMissingValues first trims the statement
 * descriptions. It then runs one forward pass for dates and ids, a second forward pass that chains
 * balances from each previous closing balance, and a backward pass that chains them from each next
 * opening balance. Errors from the calculation and from XML detail export go into one shared
 * ParseErrors instance, which HasErrors, GetErrorText and AddXmlErrors read. Both exports write
 * only the values that are present, so derived fields appear only if CalculateMissingValues ran
 * before them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using ZalroRix.Shared.Core;
using ZalroRix.Utilities.SharedUtilities.Data.AccountInfos;
using ZalroRix.Utilities.SharedUtilities.Data;

namespace ZalroRix.Utilities.SharedUtilities.Data.AccountTransactions
{
	/// <summary>
	/// Callers assign accountInfo and listAccountTransactions directly. Every public method that
	/// reads the transaction list checks it for null first and treats a null list as having no
	/// transactions.
	/// </summary>
	public class ListTransactionsOneAccount
	{
		#region fields
		/// <summary>
		/// Source of the labelled header rows in the CSV and of the AccountInfo node in the XML.
		/// When it is null, the CSV header holds only the column title row.
		/// </summary>
		public AccountInfo accountInfo;
		/// <summary>
		/// The list order is taken as booking order. Per-day ids and balance chaining compare each
		/// transaction with its direct neighbours in this list, so reordering it changes the
		/// derived values. The calculation loops skip null entries.
		/// </summary>
		public List<AccountTransaction> listAccountTransactions;

		/// <summary>
		/// FirstField suppresses the separator that AddCsvField otherwise writes before the value,
		/// so each CSV row must start with exactly one FirstField call.
		/// </summary>
		private enum FieldType
		{
			FirstField = 1,
			NextField,
		}

		/// <summary>
		/// ExcelHandling makes AddCsvField prefix non-empty values; NoExcelHandling writes the
		/// value unchanged apart from quote escaping.
		/// </summary>
		private enum ValueType
		{
			NoExcelHandling = 1,
			ExcelHandling,
		}

		/// <summary>
		/// Rows end with CR LF whatever the platform, fields are separated by semicolons, and every
		/// field is wrapped in double quotes.
		/// </summary>
		private const string CsvNewLine = "\r\n";
		private const string CsvFieldSeparator = ";";
		private const string CsvFieldDelimiter = "\"";
		/// <summary>
		/// A run of five spaces is treated as the boundary between parts of one description line
		/// when descriptions are trimmed.
		/// </summary>
		private const string StatementDescriptionSeparator		= "     ";

		/// <summary>
		/// The String.Split overload that takes string separators together with StringSplitOptions
		/// needs them as an array.
		/// </summary>
		private string[] ListStatementDescriptionSeparator = new string[] {StatementDescriptionSeparator};

		/// <summary>
		/// Created in the constructor. It collects errors merged through AddParseErrors, errors
		/// raised while exporting unknown detail types to XML, and the calculation errors and
		/// warnings merged at the end of CalculateMissingValues.
		/// </summary>
		private ParseErrors parseErrors;
		#endregion

		#region public
		public ListTransactionsOneAccount()
		{
			parseErrors	= new ParseErrors();
		}

		/// <summary>
		/// A null argument is ignored. Otherwise the entries are appended to those already held, so
		/// repeated calls accumulate.
		/// </summary>
		public void AddParseErrors(ParseErrors parseErrors)
		{
			if (parseErrors != null)
			{
				this.parseErrors.AddRange(parseErrors);
			}
		}

		/// <summary>
		/// Appends one Account element under the given parent. It holds the AccountInfo node and a
		/// Transactions node, and the Transactions node gets a CountTransactions child and one
		/// Transaction child per list entry. A null list leaves the Transactions element empty.
		/// </summary>
		public void AddXmlData(ref XmlDocument xmlDocument, ref XmlElement xmlNodeTransactionType)
		{
			XmlElement xmlNodeAccount = xmlDocument.CreateElement("Account");
			xmlNodeTransactionType.AppendChild(xmlNodeAccount);

			AccountInfo.AddNodeAccountInfo(ref xmlDocument, ref xmlNodeAccount, "AccountInfo", this.accountInfo);

			XmlElement xmlNodeTransactions = xmlDocument.CreateElement("Transactions");
			xmlNodeAccount.AppendChild(xmlNodeTransactions);
			if (this.listAccountTransactions != null)
			{
				XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTransactions, "CountTransactions", this.listAccountTransactions.Count);

				foreach (AccountTransaction accountTransaction in this.listAccountTransactions)
				{
					// The parseErrors field is passed by reference, so a detail with an unexpected
					// type records its Error in this instance, and HasErrors sees it afterwards.
					AddNodeTransaction(ref xmlDocument, ref xmlNodeTransactions, "Transaction", accountTransaction, ref parseErrors);
				}
			}
		}

		/// <summary>
		/// Returns 0 when the list is null.
		/// </summary>
		public int GetCountAccountTransactions()
		{
			int nrOfTransactions = 0;
			if (this.listAccountTransactions != null)
			{
				nrOfTransactions = this.listAccountTransactions.Count;
			}

			return nrOfTransactions;
		}

		/// <summary>
		/// Returns the number that ParseErrors.AddErrorsToXml reports, or 0 when there is no error
		/// collection.
		/// </summary>
		public int AddXmlErrors(ref XmlDocument xmlDocument, ref XmlElement xmlNodeListEntry, ParseErrors.ErrorDetails errorDetails)
		{
			int nrOfErrors = 0;

			if (this.parseErrors != null)
			{
				nrOfErrors = parseErrors.AddErrorsToXml(ref xmlDocument, ref xmlNodeListEntry, errorDetails);
			}

			return nrOfErrors;
		}

		/// <summary>
		/// Returns null only when there is no error collection; otherwise the text comes from
		/// ParseErrors.GetErrorText using the given separator.
		/// </summary>
		public String GetErrorText(string errorSeparator)
		{
			String errorText = null;

			if (this.parseErrors != null)
			{
				errorText = parseErrors.GetErrorText(errorSeparator);
			}

			return errorText;
		}

		/// <summary>
		/// Writes the account header block, then one block per transaction. When several accounts
		/// are concatenated into one writer, pass true only for the first, because false puts four
		/// blank lines before this account's header to separate it from the previous one.
		/// </summary>
		public void AddCsvData(ref TextWriter streamWriterCsvDocument, bool firstAccount)
		{
			AddCsvHeader(ref streamWriterCsvDocument, firstAccount, this.accountInfo);

			if (this.listAccountTransactions != null)
			{
				foreach (AccountTransaction accountTransaction in this.listAccountTransactions)
				{
					AddCsvStatement(ref streamWriterCsvDocument, accountTransaction);
				}
			}

			firstAccount = false;
		}

		/// <summary>
		/// Only Error-level entries count. The balance mismatches found by the calculation are
		/// recorded as Warning, so they alone never make this return true.
		/// </summary>
		public bool HasErrors()
		{
			bool hasErrors = false;

			foreach (ParseError parseError in this.parseErrors.GetListParseErrors())
			{
				if (parseError.errorLevel == ParseError.ErrorLevel.Error)
				{
					hasErrors = true;
					break;
				}
			}

			return hasErrors;
		}
		#endregion

		#region private
		/// <summary>
		/// Writes one transaction as a full row, followed by one extra row for each additional
		/// description line. A null transaction writes nothing. Missing values become empty quoted
		/// fields.
		/// </summary>
		private void AddCsvStatement(ref TextWriter streamWriterCsvDocument, AccountTransaction accountTransaction)
		{
			if (accountTransaction != null)
			{
				string bookingDate			= string.Empty;
				string statementText		= string.Empty;
				string creditAmount			= string.Empty;
				string debitAmount			= string.Empty;
				string valuta				= string.Empty;
				string closingBalance		= string.Empty;

				if (accountTransaction.bookingDate != null)
				{
					bookingDate = accountTransaction.bookingDate.ToString();
				}

				// Only the first description line goes on the main row together with the date and
				// amounts.
				if ((accountTransaction.listStatementDescriptions != null) && (accountTransaction.listStatementDescriptions.Count > 0))
				{
					statementText = accountTransaction.listStatementDescriptions[0];
				} 

				// The sign picks the column and the other amount column stays empty. For example,
				// -25.5 goes to the debit column, while 0 and 40 go to the credit column.
				if (accountTransaction.amount != null)
				{
					if (accountTransaction.amount.value >= 0.0)
					{
						creditAmount = accountTransaction.amount.value.ToString();
					}
					else
					{
						debitAmount = accountTransaction.amount.value.ToString();
					}
				}

				if (accountTransaction.valutaDate != null)
				{
					valuta = accountTransaction.valutaDate.ToString();
				}

				if (accountTransaction.closingBalance != null)
				{
					closingBalance = accountTransaction.closingBalance.balance.value.ToString();
				}

				// The header and every statement row already end with a line break, so this
				// leading break leaves one blank line before each transaction block.
				AddCsvNewline(ref streamWriterCsvDocument);
				AddCsvStatementLine(ref streamWriterCsvDocument, bookingDate, statementText, creditAmount, debitAmount, valuta, closingBalance);
				// Clearing the other columns makes the following continuation rows carry only
				// description text under the same transaction.
				bookingDate			= string.Empty;
				statementText		= string.Empty;
				creditAmount		= string.Empty;
				debitAmount			= string.Empty;
				valuta				= string.Empty;
				closingBalance		= string.Empty;

				if (accountTransaction.listStatementDescriptions != null)
				{
					// Index 0 was already written on the main row. With three description lines,
					// the output is the main row plus two text-only rows.
					for (int statementTextNo = 1; statementTextNo < accountTransaction.listStatementDescriptions.Count; statementTextNo++)
					{
						statementText		= accountTransaction.listStatementDescriptions[statementTextNo];
						AddCsvStatementLine(ref streamWriterCsvDocument, bookingDate, statementText, creditAmount, debitAmount, valuta, closingBalance);
					}
				}
			}
		}

		/// <summary>
		/// Writes six columns in the same order as the title row written by AddCsvHeader: date,
		/// text, credit, debit, valuta, balance. Only the text column gets the spreadsheet prefix,
		/// because bank texts may hold long digit strings or date-like values.
		/// </summary>
		private void AddCsvStatementLine(ref TextWriter streamWriterCsvDocument, string bookingDate, string statementDescription, string creditAmount, string debitAmount, string valuta, string balance)
		{
			AddCsvField(ref streamWriterCsvDocument, bookingDate, FieldType.FirstField, ValueType.NoExcelHandling);
			AddCsvField(ref streamWriterCsvDocument, statementDescription, FieldType.NextField, ValueType.ExcelHandling);
			AddCsvField(ref streamWriterCsvDocument, creditAmount, FieldType.NextField, ValueType.NoExcelHandling);
			AddCsvField(ref streamWriterCsvDocument, debitAmount, FieldType.NextField, ValueType.NoExcelHandling);
			AddCsvField(ref streamWriterCsvDocument, valuta, FieldType.NextField, ValueType.NoExcelHandling);
			AddCsvField(ref streamWriterCsvDocument, balance, FieldType.NextField, ValueType.NoExcelHandling);

			AddCsvNewline(ref streamWriterCsvDocument);
		}

		private void AddCsvHeader(ref TextWriter streamWriterCsvDocument, bool firstAccount, AccountInfo accountInfo)
		{
			// Four blank lines separate this account's block from the previous account's rows.
			if (!firstAccount)
			{
				AddCsvNewline(ref streamWriterCsvDocument);
				AddCsvNewline(ref streamWriterCsvDocument);
				AddCsvNewline(ref streamWriterCsvDocument);
				AddCsvNewline(ref streamWriterCsvDocument);
			}

			// Each label row is written only when its value object is non-null, so missing items
			// are left out rather than shown blank. Each row has two fields: label, then prefixed
			// value.
			if (accountInfo != null)
			{
				if (accountInfo.clientBankName != null)
				{
					AddCsvField(ref streamWriterCsvDocument, "Bank:", FieldType.FirstField, ValueType.NoExcelHandling);
					AddCsvField(ref streamWriterCsvDocument, accountInfo.clientBankName, FieldType.NextField, ValueType.ExcelHandling);
					AddCsvNewline(ref streamWriterCsvDocument);
				}
				if (accountInfo.clientAccountClearingNumber != null)
				{
					AddCsvField(ref streamWriterCsvDocument, "Clearing-Nr:", FieldType.FirstField, ValueType.NoExcelHandling);
					// The clearing number and the IBAN are read from nested objects. If such an
					// object exists but its inner string is null, AddCsvField writes an empty
					// quoted field.
					AddCsvField(ref streamWriterCsvDocument, accountInfo.clientAccountClearingNumber.clearingNumber, FieldType.NextField, ValueType.ExcelHandling);
					AddCsvNewline(ref streamWriterCsvDocument);
				}
				if (accountInfo.clientAccountCurrency != null)
				{
					AddCsvField(ref streamWriterCsvDocument, "Kontowaehrung:", FieldType.FirstField, ValueType.NoExcelHandling);
					AddCsvField(ref streamWriterCsvDocument, accountInfo.clientAccountCurrency, FieldType.NextField, ValueType.ExcelHandling);
					AddCsvNewline(ref streamWriterCsvDocument);
				}
				if (accountInfo.clientAccountNumber != null)
				{
					AddCsvField(ref streamWriterCsvDocument, "Kontonummer:", FieldType.FirstField, ValueType.NoExcelHandling);
					AddCsvField(ref streamWriterCsvDocument, accountInfo.clientAccountNumber, FieldType.NextField, ValueType.ExcelHandling);
					AddCsvNewline(ref streamWriterCsvDocument);
				}
				if (accountInfo.clientAccountIban != null)
				{
					AddCsvField(ref streamWriterCsvDocument, "IBAN:", FieldType.FirstField, ValueType.NoExcelHandling);
					AddCsvField(ref streamWriterCsvDocument, accountInfo.clientAccountIban.iban, FieldType.NextField, ValueType.ExcelHandling);
					AddCsvNewline(ref streamWriterCsvDocument);
				}
				if (accountInfo.clientAccountName != null)
				{
					AddCsvField(ref streamWriterCsvDocument, "Kontobezeichnung:", FieldType.FirstField, ValueType.NoExcelHandling);
					AddCsvField(ref streamWriterCsvDocument, accountInfo.clientAccountName, FieldType.NextField, ValueType.ExcelHandling);
					AddCsvNewline(ref streamWriterCsvDocument);
				}
				if (accountInfo.clientAccountHolder != null)
				{
					AddCsvField(ref streamWriterCsvDocument, "Kontoinhaber:", FieldType.FirstField, ValueType.NoExcelHandling);
					AddCsvField(ref streamWriterCsvDocument, accountInfo.clientAccountHolder, FieldType.NextField, ValueType.ExcelHandling);
					AddCsvNewline(ref streamWriterCsvDocument);
				}
			}

			// Two blank lines, then the column title row. The titles are written without the
			// prefix so they stay plain text.
			AddCsvNewline(ref streamWriterCsvDocument);
			AddCsvNewline(ref streamWriterCsvDocument);

			AddCsvField(ref streamWriterCsvDocument, "Datum", FieldType.FirstField, ValueType.NoExcelHandling);
			AddCsvField(ref streamWriterCsvDocument, "Buchungstext", FieldType.NextField, ValueType.NoExcelHandling);
			AddCsvField(ref streamWriterCsvDocument, "Gutschrift", FieldType.NextField, ValueType.NoExcelHandling);
			AddCsvField(ref streamWriterCsvDocument, "Lastschrift", FieldType.NextField, ValueType.NoExcelHandling);
			AddCsvField(ref streamWriterCsvDocument, "Valuta", FieldType.NextField, ValueType.NoExcelHandling);
			AddCsvField(ref streamWriterCsvDocument, "Saldo", FieldType.NextField, ValueType.NoExcelHandling);

			AddCsvNewline(ref streamWriterCsvDocument);
		}

		/// <summary>
		/// Writes one quoted field, preceded by a semicolon unless it starts the row. For example,
		/// the value 12"A as a NextField with NoExcelHandling is written as ;"12""A".
		/// </summary>
		private void AddCsvField(ref TextWriter streamWriterCsvDocument, String fieldValue, FieldType fieldType, ValueType valueType)
		{
			if (fieldType != FieldType.FirstField)
			{
				streamWriterCsvDocument.Write(CsvFieldSeparator);
			}

			// A null value is written as an empty quoted field, "".
			if (fieldValue == null)
			{
				fieldValue = string.Empty;
			}

			// Damit Long-Nummern und Datums nicht von der Excel in eine andere Darstellung konvertiert werden
			if ((valueType == ValueType.ExcelHandling) &&
				(fieldValue.Length > 0))
			{
				// The prefix is an apostrophe followed by two spaces and goes inside the quotes.
				// Empty values get no prefix, so empty cells stay "".
				fieldValue = "'  " + fieldValue;
			}

			// Doubling embedded quotes keeps the surrounding delimiters unambiguous. This runs
			// after the prefix is added and before the value is wrapped.
			fieldValue = fieldValue.Replace(CsvFieldDelimiter, CsvFieldDelimiter + CsvFieldDelimiter);

			streamWriterCsvDocument.Write(CsvFieldDelimiter + fieldValue + CsvFieldDelimiter);
		}

		/// <summary>
		/// Used for both row ends and blank separator lines, so every break in the file is CR LF.
		/// </summary>
		private void AddCsvNewline(ref TextWriter streamWriterCsvDocument)
		{
			streamWriterCsvDocument.Write(CsvNewLine);
		}

		/// <summary>
		/// Builds and appends one Transaction element whose children come in a fixed order. A null
		/// transaction still yields an empty Transaction element. The date, balance, description
		/// and picture helpers always append their element, even when it is empty. The Details
		/// element is appended only when at least one detail was written.
		/// </summary>
		static private XmlElement AddNodeTransaction(ref XmlDocument xmlDocument, ref XmlElement xmlNodeAccount, string nodeName, AccountTransaction accountTransaction, ref ParseErrors parseErrors)
		{
			XmlElement xmlNodeTransaction = xmlDocument.CreateElement(nodeName);

			if (accountTransaction != null)
			{
				if (accountTransaction.transactionType != null)
				{
					// The Type attribute is present only when the transaction type is set.
					XmlFunctions.AddAttribute(ref xmlDocument, ref xmlNodeTransaction, "Type", accountTransaction.transactionType.ToString());
				}
				XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTransaction, "ValutaDate", accountTransaction.valutaDate);
				AddNodeDate(ref xmlDocument, ref xmlNodeTransaction, "BookingDate", accountTransaction.bookingDate);
				AddNodeDescriptions(ref xmlDocument, ref xmlNodeTransaction, "StatementDescriptions", accountTransaction.listStatementDescriptions);
				AddNodeDescriptionDetails(ref xmlDocument, ref xmlNodeTransaction, "Details", accountTransaction.listStatementDescriptionDetails, accountTransaction, ref parseErrors);
				XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTransaction, "Amount", accountTransaction.amount);
				XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTransaction, "Currency", accountTransaction.currency);
				AddNodeBalance(ref xmlDocument, ref xmlNodeTransaction, "OpeningBalance", accountTransaction.openingBalance);
				AddNodeBalance(ref xmlDocument, ref xmlNodeTransaction, "ClosingBalance", accountTransaction.closingBalance);
				XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTransaction, "StatementDate", accountTransaction.statementDate);
				XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTransaction, "StatementNumber", accountTransaction.statementNumber);
				XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTransaction, "TransactionIdBank", accountTransaction.transactionIdBank);
				XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTransaction, "TransactionIdPerBookingDate", accountTransaction.transactionIdPerBookingDate);
				AddNodePicture(ref xmlDocument, ref xmlNodeTransaction, "Picture", accountTransaction.picture);
			}

			xmlNodeAccount.AppendChild(xmlNodeTransaction);

			return xmlNodeTransaction;
		}

		/// <summary>
		/// Appends a Picture element holding the file name, the format and the image bytes as a
		/// Base64 string. A null picture yields an empty element, and a null image passes null as
		/// the Image value.
		/// </summary>
		static private XmlElement AddNodePicture(ref XmlDocument xmlDocument, ref XmlElement xmlNodeTransaction, string nodeName, Picture picture)
		{
			XmlElement xmlNode = xmlDocument.CreateElement(nodeName);
			if (picture != null)
			{
				XmlFunctions.AddElement(ref xmlDocument, ref xmlNode, "Name", picture.FileName);
				XmlFunctions.AddElement(ref xmlDocument, ref xmlNode, "Format", picture.Format);
				string image = null;
				if (picture.Image != null)
					image = Convert.ToBase64String(picture.Image);

				XmlFunctions.AddElement(ref xmlDocument, ref xmlNode, "Image", image);
			}

			xmlNodeTransaction.AppendChild(xmlNode);

			return xmlNode;
		}

		/// <summary>
		/// Wraps the date together with its source marker, which tells whether it came from the
		/// data or was calculated. A null date yields an empty element.
		/// </summary>
		static private XmlElement AddNodeDate(ref XmlDocument xmlDocument, ref XmlElement xmlNodeTransaction, string nodeName, Date date)
		{
			XmlElement xmlNode = xmlDocument.CreateElement(nodeName);
			if (date != null)
			{
				XmlFunctions.AddElement(ref xmlDocument, ref xmlNode, "Date", date);
				XmlFunctions.AddElement(ref xmlDocument, ref xmlNode, "DateSource", date.dateSource);
			}

			xmlNodeTransaction.AppendChild(xmlNode);

			return xmlNode;
		}

		/// <summary>
		/// Children are written only when both the Balance and its inner amount are non-null. Type
		/// and source are written as their enum names.
		/// </summary>
		static private XmlElement AddNodeBalance(ref XmlDocument xmlDocument, ref XmlElement xmlNodeTransaction, string nodeName, Balance balance)
		{
			XmlElement xmlNode = xmlDocument.CreateElement(nodeName);
			if ((balance != null) &&
				(balance.balance != null))
			{
				XmlFunctions.AddElement(ref xmlDocument, ref xmlNode, "Balance", balance.balance);
				XmlFunctions.AddElement(ref xmlDocument, ref xmlNode, "BalanceType", balance.balanceType.ToString());
				XmlFunctions.AddElement(ref xmlDocument, ref xmlNode, "BalanceSource", balance.balanceSource.ToString());
			}

			xmlNodeTransaction.AppendChild(xmlNode);

			return xmlNode;
		}

		/// <summary>
		/// The third parameter is the element name. Null or empty description lines are skipped, so
		/// the element can end up with no children.
		/// </summary>
		static private XmlElement AddNodeDescriptions(ref XmlDocument xmlDocument, ref XmlElement xmlNode, string xmlNodeTransaction, List<String> listStatementDescriptions)
		{
			XmlElement xmlNodeStatementDescriptions = xmlDocument.CreateElement(xmlNodeTransaction);
			if (listStatementDescriptions != null)
			{
				foreach (String description in listStatementDescriptions)
				{
					if ((description != null) &&
						(description.Length > 0))
					{
						XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeStatementDescriptions, "Description", description);
					}
				}
			}

			xmlNode.AppendChild(xmlNodeStatementDescriptions);

			return xmlNodeStatementDescriptions;
		}

		/// <summary>
		/// Returns null when the list is null or empty. It can return a non-null element that was
		/// never attached, for example when every list entry is null.
		/// </summary>
		private static XmlElement AddNodeDescriptionDetails(ref XmlDocument xmlDocument, ref XmlElement xmlNodeTransaction, string nodeName, List<StatementDescriptionDetail> listStatementDescriptionDetails, AccountTransaction accountTransaction, ref ParseErrors parseErrors)
		{
			XmlElement xmlNodeStatementDescriptionDetails = null;
			if ((listStatementDescriptionDetails != null) && 
				(listStatementDescriptionDetails.Count > 0))
			{
				xmlNodeStatementDescriptionDetails = xmlDocument.CreateElement(nodeName);

				int detailsCount = 0;
				foreach (StatementDescriptionDetail statementDescriptionDetail in listStatementDescriptionDetails)
				{
					if (AddNodeDescriptionDetail(ref xmlDocument, ref xmlNodeStatementDescriptionDetails, "Detail", statementDescriptionDetail, accountTransaction, ref parseErrors) != null)
					{
						detailsCount++;
					}
				}

				// Attaching only when something was written keeps transactions whose details are
				// all null free of an empty Details element.
				if (detailsCount > 0)
				{
					xmlNodeTransaction.AppendChild(xmlNodeStatementDescriptionDetails);
				}
			}

			return xmlNodeStatementDescriptionDetails;
		}

		/// <summary>
		/// Returns null only for a null detail; otherwise it appends and returns an element
		/// carrying the Type attribute. A Booking detail gets amount, currency and description, and
		/// a DetailText detail gets only the description. Any other type records an Error at the
		/// transaction's start position and still appends the element with just its attribute, so
		/// the caller counts it.
		/// </summary>
		private static XmlElement AddNodeDescriptionDetail(ref XmlDocument xmlDocument, ref XmlElement xmlNodeDetails, string nodeName, StatementDescriptionDetail statementDescriptionDetail, AccountTransaction accountTransaction, ref ParseErrors parseErrors)
		{
			XmlElement xmlNodeStatementDescriptionDetail = null;

			if (statementDescriptionDetail != null)
			{
				xmlNodeStatementDescriptionDetail = xmlDocument.CreateElement(nodeName);
				XmlFunctions.AddAttribute(ref xmlDocument, ref xmlNodeStatementDescriptionDetail, "Type", statementDescriptionDetail.detailType.ToString());

				switch (statementDescriptionDetail.detailType)
				{
					case StatementDescriptionDetail.DetailType.Booking:
						XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeStatementDescriptionDetail, "Amount", statementDescriptionDetail.amount.ToString());
						XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeStatementDescriptionDetail, "Currency", statementDescriptionDetail.currency);
						XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeStatementDescriptionDetail, "Description", statementDescriptionDetail.description);
						break;
					case StatementDescriptionDetail.DetailType.DetailText:
						XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeStatementDescriptionDetail, "Description", statementDescriptionDetail.description);
						break;
					case StatementDescriptionDetail.DetailType.Unknown:
                    default:
						{
							parseErrors.Add(ParseError.ErrorLevel.Error, accountTransaction.startAccountTransaction_FirstPos_LineNumber, accountTransaction.startAccountTransaction_FirstPos_ColumnNumber, Resource1.CalculateMissingData, String.Format(Resource1.ErrorUnexpectedValue, statementDescriptionDetail.detailType, statementDescriptionDetail.detailType.ToString()));
							break;
						}
				}

				xmlNodeDetails.AppendChild(xmlNodeStatementDescriptionDetail);
			}

			return xmlNodeStatementDescriptionDetail;
		}

		/// <summary>
		/// Returns the collection this instance writes its errors into, which is also the one
		/// HasErrors and GetErrorText read.
		/// </summary>
		public ParseErrors GetParseErrors()
		{
			return this.parseErrors;
		}

		/// <summary>
		/// Runs the passes in order: trim descriptions, then dates and ids forward, balances
		/// forward, balances backward. Once any step returns false, every later step in every pass
		/// is skipped. The carried neighbour values still update, though, so the loops always run
		/// to the end. Calculation errors are merged into this instance at the end, and the same
		/// instance is returned.
		/// </summary>
		public ListTransactionsOneAccount CalculateMissingValues()
		{
			// Kept separate during the passes so that calculation errors are merged only once,
			// after all passes have finished.
			ParseErrors parseErrorsCalculatonError = new ParseErrors();

			// Trimming runs first, so descriptions that end up empty are removed before any
			// export.
			TrimStatementDescriptions();

			ListTransactionsOneAccount listTransaction = this;

			bool ok = true;
			if (listTransaction.listAccountTransactions != null)
			{
				{
					// Compute transaction id per day
					DateTime? lastStatementBookingDate = null;
					int lastTransactionIdPerBookingDate = 0;
					for (int i = 0; i < (listTransaction.listAccountTransactions.Count); i++)
					{
						AccountTransaction accountTransaction = listTransaction.listAccountTransactions[i];
						if (accountTransaction != null)
						{
							// Compute Booking date
							if (ok)
							{
								ok = CalculateBookingDate(ref accountTransaction);
							}

							// Compute TransactionIdPerBookingDate
							if (ok)
							{
								// Passing i == 0 lets the first transaction start its counter at 1
								// even though it has no predecessor date.
								ok = CalculateTransactionIdPerBookingDate(ref accountTransaction, (i == 0), lastStatementBookingDate, ref lastTransactionIdPerBookingDate);
							}

							// A transaction without a booking date breaks the chain. The next
							// transaction that lacks an id then cannot be numbered, and the whole
							// calculation stops.
							if ((accountTransaction.bookingDate != null) &&
								(accountTransaction.bookingDate.date != null))
							{
								lastStatementBookingDate = accountTransaction.bookingDate.date;
							}
							else
							{
								lastStatementBookingDate = null;
							}
						}
					}
				}
				{
					// Compute balances forwards
					Amount lastStatementClosingBalance = new Amount();
					// Before the first transaction the carried closing balance is a fresh Amount.
					// The first opening balance is filled from it only if its value is non-null.
					DateTime? lastStatementBookingDate = null;
					for (int i = 0; i < (listTransaction.listAccountTransactions.Count); i++)
					{
						AccountTransaction accountTransaction = listTransaction.listAccountTransactions[i];
						if (accountTransaction != null)
						{
							// Compute Booking date
							if (ok)
							{
								// A second call only fills booking dates that are still missing,
								// for example on PreBooking transactions it leaves them unset.
								ok = CalculateBookingDate(ref accountTransaction);
							}

							// Compute balances
							if (ok)
							{
								ok = CalculateBalanceForwards(i, listTransaction.listAccountTransactions, ref accountTransaction, lastStatementBookingDate, lastStatementClosingBalance, ref parseErrorsCalculatonError);
							}

							// A transaction without a closing balance passes null on, so the next
							// opening balance cannot be derived forwards and is left for the
							// backward pass.
							if (accountTransaction.closingBalance != null)
							{
								lastStatementClosingBalance = accountTransaction.closingBalance.balance;
							}
							else
							{
								lastStatementClosingBalance = null;
							}

							if ((accountTransaction.bookingDate != null) &&
								(accountTransaction.bookingDate.date != null))
							{
								lastStatementBookingDate = accountTransaction.bookingDate.date;
							}
							else
							{
								lastStatementBookingDate = null;
							}
						}
					}
				}

				{
					// Compute balances in reverse order
					Amount nextStatementOpeningBalance = new Amount();
					DateTime? nextStatementBookingDate = null;
					// Walking from the end lets each next transaction's opening balance fill the
					// current closing balance, and then the current opening balance be derived
					// from it.
					for (int i = (listTransaction.listAccountTransactions.Count - 1); i >= 0; i--)
					{
						AccountTransaction accountTransaction = listTransaction.listAccountTransactions[i];
						if (accountTransaction != null)
						{
							// Compute balances
							if (ok)
							{
								ok = CalculateBalanceBackwards(i, listTransaction.listAccountTransactions, ref accountTransaction, nextStatementBookingDate, nextStatementOpeningBalance, ref parseErrorsCalculatonError);
							}

							// A missing opening balance passes null on, so the previous
							// transaction's closing balance is not derived from it.
							if (accountTransaction.openingBalance != null)
							{
								nextStatementOpeningBalance = accountTransaction.openingBalance.balance;
							}
							else
							{
								nextStatementOpeningBalance = null;
							}

							if ((accountTransaction.bookingDate != null) &&
								(accountTransaction.bookingDate.date != null))
							{
								nextStatementBookingDate = accountTransaction.bookingDate.date;
							}
							else
							{
								nextStatementBookingDate = null;
							}
						}
					}
				}
			}

			// Both branches merge the calculation errors into this instance and return it; ok only
			// decides whether the later steps ran.
			if (ok)
			{
				listTransaction.AddParseErrors(parseErrorsCalculatonError);

				return listTransaction;
			}
			else
			{
				this.AddParseErrors(parseErrorsCalculatonError);

				return this;
			}
		}

		/// <summary>
		/// Fills a missing booking date from the valuta date and marks it as Calculated. PreBooking
		/// transactions are left without one. This always returns true.
		/// </summary>
		private static bool CalculateBookingDate(ref AccountTransaction accountTransaction)
		{
			bool ok = true;
			if ((accountTransaction.bookingDate == null) &&
				((accountTransaction.transactionType == null) ||
				((accountTransaction.transactionType != null) &&
				(accountTransaction.transactionType != AccountTransaction.TransactionType.PreBooking))))
			{
				accountTransaction.bookingDate = new Date(accountTransaction.valutaDate.date, AccountTransaction.ValueSource.Calculated);
			}
			return ok;
		}

		/// <summary>
		/// Numbers the transactions within each booking date in list order. For dates D1, D1, D2
		/// with no ids set, the result is 1, 2, 1. A transaction that already has an id keeps it
		/// and does not advance the counter. Returns false when the previous booking date or the
		/// current one is missing and this is not the first transaction.
		/// </summary>
		private static bool CalculateTransactionIdPerBookingDate(ref AccountTransaction accountTransaction, bool firstTransaction, DateTime? lastStatementBookingDate, ref int lastTransactionIdPerBookingDate)
		{
			bool ok = true;
			if (accountTransaction.transactionIdPerBookingDate == null)
			{
				if ((lastStatementBookingDate != null) &&
					(accountTransaction.bookingDate != null) &&
					(accountTransaction.bookingDate.date != null))
				{
					if (lastStatementBookingDate == accountTransaction.bookingDate.date)
					{
						lastTransactionIdPerBookingDate++;
					}
					else
					{
						lastTransactionIdPerBookingDate = 1;
					}
				}
				else if (firstTransaction)
				{
					lastTransactionIdPerBookingDate = 1;
				}
				else
				{
					ok = false;
				}

				if (ok)
				{
					accountTransaction.transactionIdPerBookingDate = lastTransactionIdPerBookingDate;
				}
			}

			return ok;
		}

		/// <summary>
		/// Derives a missing opening balance from the previous closing balance, then a missing
		/// closing balance as opening plus amount. Balance types are set from neighbour booking
		/// dates: Intermediate when the neighbour shares the date, Final when it does not or at the
		/// list edge, Undefined when dates are missing. Finally it checks bank-supplied closing
		/// balances.
		/// </summary>
		private static bool CalculateBalanceForwards(int index, List<AccountTransaction> listAccountTransactions, ref AccountTransaction accountTransaction, DateTime? previousStatementBookingDate, Amount previousStatementClosingBalance, ref ParseErrors parseErrors)
		{
			bool ok = true;

			if ((previousStatementClosingBalance != null) &&
				(previousStatementClosingBalance.value != null))
			{
				// Missing means no Balance object, no amount inside it, or an amount whose value
				// is null.
				if ((accountTransaction.openingBalance == null) ||
					((accountTransaction.openingBalance != null) &&
					(accountTransaction.openingBalance.balance == null)) ||
					((accountTransaction.openingBalance != null) &&
					(accountTransaction.openingBalance.balance != null) &&
					(accountTransaction.openingBalance.balance.value == null)))
				{
					accountTransaction.openingBalance = new Balance();
					if (accountTransaction.openingBalance.balance == null)
					{
						accountTransaction.openingBalance.balance = previousStatementClosingBalance;
						accountTransaction.openingBalance.balanceSource = AccountTransaction.ValueSource.Calculated;

						// The first transaction's opening balance has no predecessor on the same
						// day, so it is typed Final.
						if (index == 0)
						{
							accountTransaction.openingBalance.balanceType = Balance.BalanceType.FinalBalance;
						}
						else
						{
							if ((accountTransaction.bookingDate != null) &&
								(accountTransaction.bookingDate.date != null) &&
								(previousStatementBookingDate != null))
							{
								if (previousStatementBookingDate == accountTransaction.bookingDate.date)
								{
									accountTransaction.openingBalance.balanceType = Balance.BalanceType.IntermediateBalance;
								}
								else
								{
									accountTransaction.openingBalance.balanceType = Balance.BalanceType.FinalBalance;
								}
							}
							else
							{
								accountTransaction.openingBalance.balanceType = Balance.BalanceType.Undefined;
							}
						}
					}
				}
			}

			{
				// The closing balance is derived only from a present opening balance and amount.
				// For example, opening 100.00 plus amount -25.50 gives a Calculated closing
				// balance of 74.50.
				if ((accountTransaction.closingBalance == null) ||
					((accountTransaction.closingBalance != null) &&
					(accountTransaction.closingBalance.balance == null)) ||
					((accountTransaction.closingBalance != null) &&
					(accountTransaction.closingBalance.balance != null) &&
					(accountTransaction.closingBalance.balance.value == null)))
				{
					if ((accountTransaction.openingBalance != null) &&
						(accountTransaction.openingBalance.balance != null) &&
						(accountTransaction.amount != null))
					{
						{
							Amount calculatedClosingAmount = new Amount(accountTransaction.openingBalance.balance.value + accountTransaction.amount.value);

							accountTransaction.closingBalance = new Balance();
							accountTransaction.closingBalance.balance = calculatedClosingAmount;
							accountTransaction.closingBalance.balanceSource = AccountTransaction.ValueSource.Calculated;

							// The last transaction's closing balance is typed Final; otherwise the
							// type depends on whether the next transaction shares this booking
							// date.
							if (index == (listAccountTransactions.Count - 1))
							{
								accountTransaction.closingBalance.balanceType = Balance.BalanceType.FinalBalance;
							}
							else
							{
								AccountTransaction accountTransactionNext = listAccountTransactions[index + 1];
								if ((accountTransactionNext.bookingDate != null) &&
									(accountTransactionNext.bookingDate.date != null) &&
									(accountTransaction.bookingDate != null) &&
									(accountTransactionNext.bookingDate.date != null))
								{
									if (accountTransactionNext.bookingDate.date == accountTransaction.bookingDate.date)
									{
										accountTransaction.closingBalance.balanceType = Balance.BalanceType.IntermediateBalance;
									}
									else
									{
										accountTransaction.closingBalance.balanceType = Balance.BalanceType.FinalBalance;
									}
								}
								else
								{
									accountTransaction.closingBalance.balanceType = Balance.BalanceType.Undefined;
								}
							}
						}
					}
				}
			}

			{
				// Applies only when the closing balance came from the bank. Opening plus amount
				// and the bank value are both rounded and then compared. With opening 100.00,
				// amount -25.50 and bank closing 74.40, the result 74.50 differs, so a Warning is
				// recorded and false is returned, which stops all later calculation steps.
				if (((accountTransaction.closingBalance != null) &&
					(accountTransaction.closingBalance.balanceSource == AccountTransaction.ValueSource.FromBank)) &&
					((accountTransaction.openingBalance != null) &&
					(accountTransaction.openingBalance.balance != null) &&
					(accountTransaction.openingBalance.balance.value != null) &&
					(accountTransaction.closingBalance != null) &&
					(accountTransaction.closingBalance.balance != null) &&
					(accountTransaction.closingBalance.balance.value != null) &&
					(accountTransaction.amount != null) &&
					(accountTransaction.amount.value != null)))
				{
					Amount tempClosingBalance = new Amount(accountTransaction.openingBalance.balance.value + accountTransaction.amount.value);
					tempClosingBalance = new Amount(tempClosingBalance.GetRoundedValue());
					Amount bankClosingBalance = new Amount(accountTransaction.closingBalance.balance.GetRoundedValue());
					if (tempClosingBalance != bankClosingBalance)
					{
						ok = false;
						parseErrors.Add(ParseError.ErrorLevel.Warning, accountTransaction.startAccountTransaction_FirstPos_LineNumber, accountTransaction.startAccountTransaction_FirstPos_ColumnNumber, Resource1.CalculateMissingData, String.Format(Resource1.BalanceError, (accountTransaction.bookingDate != null ? accountTransaction.bookingDate.date : null), tempClosingBalance, accountTransaction.closingBalance.balance));
					}
				}
			}

			return ok;
		}



		/// <summary>
		/// Mirror of the forward pass. It fills a missing closing balance from the next
		/// transaction's opening balance, derives a missing opening balance as closing minus
		/// amount, and checks bank-supplied opening balances. It returns false when an opening
		/// balance cannot be derived.
		/// </summary>
		private static bool CalculateBalanceBackwards(int index, List<AccountTransaction> listAccountTransactions, ref AccountTransaction accountTransaction, DateTime? nextStatementBookingDate, Amount nextStatementOpeningBalance, ref ParseErrors parseErrors)
		{
			bool ok = true;

			if ((nextStatementOpeningBalance != null) &&
				(nextStatementOpeningBalance.value != null))
			{
				if ((accountTransaction.closingBalance == null) ||
					((accountTransaction.closingBalance != null) &&
					(accountTransaction.closingBalance.balance == null)) ||
					((accountTransaction.closingBalance != null) &&
					(accountTransaction.closingBalance.balance != null) &&
					(accountTransaction.closingBalance.balance.value == null)))
				{
					accountTransaction.closingBalance = new Balance();
					if (accountTransaction.closingBalance.balance == null)
					{
						accountTransaction.closingBalance.balance = nextStatementOpeningBalance;
						accountTransaction.closingBalance.balanceSource = AccountTransaction.ValueSource.Calculated;

						// The last transaction's closing balance is typed Final; otherwise it
						// compares with the next entry's booking date.
						if (index == listAccountTransactions.Count - 1)
						{
							accountTransaction.closingBalance.balanceType = Balance.BalanceType.FinalBalance;
						}
						else
						{
							if ((accountTransaction.bookingDate != null) &&
								(accountTransaction.bookingDate.date != null) &&
									(nextStatementBookingDate != null))
							{
								
								{
									DateTime? nextBookingDate = listAccountTransactions[index + 1].bookingDate.date;
									DateTime? currentBookingDate = accountTransaction.bookingDate.date;

									if (nextBookingDate == currentBookingDate)
									{
										accountTransaction.closingBalance.balanceType = Balance.BalanceType.IntermediateBalance;
									}
									else
									{
										accountTransaction.closingBalance.balanceType = Balance.BalanceType.FinalBalance;
									}
								}
							}
							else
							{
								accountTransaction.closingBalance.balanceType = Balance.BalanceType.Undefined;
							}
						}
					}
				}
			}

			{
				if ((accountTransaction.openingBalance == null) ||
					((accountTransaction.openingBalance != null) &&
					(accountTransaction.openingBalance.balance == null)) ||
					((accountTransaction.openingBalance != null) &&
					(accountTransaction.openingBalance.balance != null) &&
					(accountTransaction.openingBalance.balance.value == null)))
				{
					if ((accountTransaction.closingBalance != null) &&
						(accountTransaction.closingBalance.balance != null) &&
						(accountTransaction.amount != null))
					{
						{
							// For example, closing 74.50 minus amount -25.50 gives a Calculated
							// opening balance of 100.00.
							Amount calculatedOpeningAmount = new Amount(accountTransaction.closingBalance.balance.value - accountTransaction.amount.value);

							accountTransaction.openingBalance = new Balance();
							accountTransaction.openingBalance.balance = calculatedOpeningAmount;
							accountTransaction.openingBalance.balanceSource = AccountTransaction.ValueSource.Calculated;

							if (index == 0)
							{
								accountTransaction.openingBalance.balanceType = Balance.BalanceType.FinalBalance;
							}
							else
							{
								// For the opening balance, the neighbour that matters is the
								// previous list entry, whose booking date decides between
								// Intermediate and Final.
								AccountTransaction accountTransactionNext = listAccountTransactions[index - 1];
								if ((accountTransactionNext.bookingDate != null) &&
									(accountTransactionNext.bookingDate.date != null) &&
									(accountTransaction.bookingDate != null) &&
									(accountTransactionNext.bookingDate.date != null))
								{
									if (accountTransactionNext.bookingDate.date == accountTransaction.bookingDate.date)
									{
										accountTransaction.openingBalance.balanceType = Balance.BalanceType.IntermediateBalance;
									}
									else
									{
										accountTransaction.openingBalance.balanceType = Balance.BalanceType.FinalBalance;
									}
								}
								else
								{
									accountTransaction.openingBalance.balanceType = Balance.BalanceType.Undefined;
								}
							}
						}
					}
					else
					{
						// Without a closing balance or an amount the opening balance stays
						// unknown, and the calculation stops. An Error is recorded unless the type
						// is IntraDay or PreBooking, because those may legitimately lack balances.
						ok = false;
						if ((accountTransaction.transactionType != AccountTransaction.TransactionType.IntraDay) &&
							(accountTransaction.transactionType != AccountTransaction.TransactionType.PreBooking))
						{
							parseErrors.Add(ParseError.ErrorLevel.Error, accountTransaction.startAccountTransaction_FirstPos_LineNumber, accountTransaction.startAccountTransaction_FirstPos_ColumnNumber, Resource1.CalculateMissingData, String.Format(Resource1.TransactionError));
						}
					}
				}
			}

			{
				// Applies only when the opening balance came from the bank. Closing minus amount
				// and the bank value are compared after rounding, and a mismatch records a Warning
				// and returns false.
				if (((accountTransaction.openingBalance != null) &&
					(accountTransaction.openingBalance.balanceSource == AccountTransaction.ValueSource.FromBank)) &&
						((accountTransaction.openingBalance != null) &&
					(accountTransaction.openingBalance.balance != null) &&
					(accountTransaction.openingBalance.balance.value != null) &&
					(accountTransaction.closingBalance != null) &&
					(accountTransaction.closingBalance.balance != null) &&
					(accountTransaction.closingBalance.balance.value != null) &&
					(accountTransaction.amount != null) &&
					(accountTransaction.amount.value != null)))
				{
					Amount tempBalance = new Amount(accountTransaction.closingBalance.balance.value - accountTransaction.amount.value);
					tempBalance = new Amount(tempBalance.GetRoundedValue());
					Amount transactionBalance = new Amount(accountTransaction.openingBalance.balance.GetRoundedValue());
					if (tempBalance != transactionBalance)
					{
						ok = false;
						parseErrors.Add(ParseError.ErrorLevel.Warning, accountTransaction.startAccountTransaction_FirstPos_LineNumber, accountTransaction.startAccountTransaction_FirstPos_ColumnNumber, Resource1.CalculateMissingData, String.Format(Resource1.BalanceError2, (accountTransaction.bookingDate != null ? accountTransaction.bookingDate.date : null), tempBalance, accountTransaction.openingBalance.balance));
					}
				}
			}
			return ok;
		}

		/// <summary>
		/// Walks each list from the end, so RemoveAt does not shift entries that are still to be
		/// visited. Description lines that end up empty are removed. Details are removed only when
		/// they are DetailText with empty text; other detail types keep their entry with the
		/// trimmed description.
		/// </summary>
		private void TrimStatementDescriptions()
		{
			if (this.listAccountTransactions != null)
			{
				foreach (AccountTransaction accountTransaction in this.listAccountTransactions)
				{
					if (accountTransaction.listStatementDescriptions != null)
					{
						for (int i = (accountTransaction.listStatementDescriptions.Count - 1); i >= 0; i--)
						{
							String statementDescriptionOld = accountTransaction.listStatementDescriptions[i];

							String statementDescriptionNew = GetTrimmedStatementDescription(statementDescriptionOld);

							if (statementDescriptionNew.Length == 0)
							{
								accountTransaction.listStatementDescriptions.RemoveAt(i);
							}
							else if (statementDescriptionNew != statementDescriptionOld)
							{
								accountTransaction.listStatementDescriptions[i] = statementDescriptionNew;
							}
						}
					}
					if (accountTransaction.listStatementDescriptionDetails != null)
					{
						for (int i = (accountTransaction.listStatementDescriptionDetails.Count - 1); i >= 0; i--)
						{
							StatementDescriptionDetail statementDescriptionDetailOld = accountTransaction.listStatementDescriptionDetails[i];
							String statementDescriptionOld = statementDescriptionDetailOld.description;

							String statementDescriptionNew = GetTrimmedStatementDescription(statementDescriptionOld);
                            if ((statementDescriptionNew.Length == 0) &&
								(statementDescriptionDetailOld.detailType == StatementDescriptionDetail.DetailType.DetailText))
							{
								accountTransaction.listStatementDescriptionDetails.RemoveAt(i);
							}
							else if (statementDescriptionNew != statementDescriptionOld)
							{
								accountTransaction.listStatementDescriptionDetails[i].description = statementDescriptionNew;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Trims the line and, when it contains the five-space separator, re-joins its non-empty
		/// trimmed parts with exactly one separator. For example, "  foo          bar  " becomes
		/// "foo     bar", and "a       b" (seven spaces) becomes "a     b". Lines without five
		/// consecutive spaces are only trimmed.
		/// </summary>
		private String GetTrimmedStatementDescription(String statementDescriptionOld)
		{
			String statementDescriptionNew = statementDescriptionOld.Trim();

				if (statementDescriptionNew.IndexOf(StatementDescriptionSeparator) >= 0)
				{
					String[] statementDescriptionParts = statementDescriptionNew.Split(ListStatementDescriptionSeparator, System.StringSplitOptions.RemoveEmptyEntries);
					statementDescriptionNew = String.Empty;
					foreach (String statementDescriptionPartOld in statementDescriptionParts)
					{
						String statementDescriptionPartNew = statementDescriptionPartOld.Trim();
						if (statementDescriptionPartNew.Length > 0)
						{
							statementDescriptionNew += StatementDescriptionSeparator + statementDescriptionPartNew;
						}
					}
					// Each part is appended with a leading separator, so this final trim removes
					// the one before the first part.
					statementDescriptionNew	= statementDescriptionNew.Trim();
				}

			return statementDescriptionNew;
		}
		#endregion
	}
}
