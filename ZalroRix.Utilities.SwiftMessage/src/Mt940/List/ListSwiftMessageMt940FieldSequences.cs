/*
 * Turns a flat list of parsed MT940 fields into typed sequences, and those sequences into
 * per-account transaction lists. The constructor describes five sequence kinds by their tags. It
 * lets ListSwiftMessageFieldSequences split the fields on that basis and keeps the resulting
 * sequences as its own items. GetListTransactionsAllAccounts then walks the sequences in order: a
 * header sequence sets the account and opening balance, each 61/86/NS sequence becomes one
 * transaction, and a 62F/62M sequence sets the closing balance of the latest transaction. All
 * handlers append to the shared parseErrors field, which is handed to each finished account and
 * then reset.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Utilities.SharedUtilities.Data.AccountInfos;
using ZalroRix.Utilities.SharedUtilities.Data.AccountTransactions;
using ZalroRix.Utilities.SwiftMessage.Common;
using ZalroRix.Utilities.SwiftMessage.Common.List;
using ZalroRix.Utilities.SwiftMessage.Common.Structure;
using static ZalroRix.Utilities.SwiftMessage.Common.SwiftMessage;
using ZalroRix.Utilities.SwiftMessage.Mt940.Structure;
using SELLAZA.CoreLib;
using System;
using System.Collections.Generic;

namespace ZalroRix.Utilities.SwiftMessage.Mt940.List
{
	/// <summary>
	/// Each item is one grouped sequence whose swiftMessageSequenceType holds a
	/// SwiftMessageMt940SequenceType cast to int; GetListTransactionsAllAccounts casts it back to
	/// decide which handler reads it.
	/// </summary>
	public class ListSwiftMessageMt940FieldSequences : List<SwiftMessageFieldSequence>
	{
		#region enums
		/// <summary>
		/// Values are stored as ints in the definitions and cast back when dispatching, so each
		/// member must keep a distinct value.
		/// </summary>
		public enum SwiftMessageMt940SequenceType
		{
			Mt940Sequence_Field1_5 = 1,
			Mt940Sequence_Field6_7 = 2,
			Mt940Sequence_Field8_9 = 3,
			Mt940Sequence_Field10 = 4,
			Mt940Sequence_Field11 = 5
		}
		#endregion

		#region Private consts, variables
		/// <summary>
		/// Collects errors from the grouping step and from every field handler; replaced by a new
		/// empty collection whenever an account's results are finalised.
		/// </summary>
		private ParseErrors parseErrors;
		private const string CurrencyCHF = "CHF";
		private const string CurrencyWIR = "CHW";
		/// <summary>
		/// Number of trailing characters of the account number or IBAN that SetWirCurrency
		/// inspects.
		/// </summary>
		private const int LenRelevantPartAccountNumberWirBank = 4;
		#endregion

		#region Constructors
		/// <summary>
		/// With a null field list no sequences are created and parseErrors stays the instance
		/// passed in; otherwise the list is filled by the grouper and parseErrors is taken from it
		/// afterwards.
		/// </summary>
		public ListSwiftMessageMt940FieldSequences(ListSwiftMessageFields listSwiftMessageFields, ParseErrors parseErrors)
		{
			this.parseErrors = parseErrors;

			if (listSwiftMessageFields != null)
			{
				// Definitions are added in statement order: header, repeated transaction blocks,
				// closing balance, repeated 65 lines, trailing 86.
				List<SwiftMessageSequenceDefinition> listSwiftMessageSequenceDefinitions = new List<SwiftMessageSequenceDefinition>();

				SwiftMessageSequenceDefinition swiftMessageSequenceDefinition = new SwiftMessageSequenceDefinition();
				swiftMessageSequenceDefinition.swiftMessageSequenceStatus = SwiftMessageSequenceDefinition.SwiftMessageSequenceStatus.NonRepetive_Optional;
				swiftMessageSequenceDefinition.swiftMessageSequenceType = (int)SwiftMessageMt940SequenceType.Mt940Sequence_Field1_5;
				// Header tags: references, account (25), the SBS* and NS blocks read in
				// HandleSequence_Field1_5, statement number (28/28C) and opening balance
				// (60F/60M).
				List<string> newLlistSwiftMessageTags = new List<string>()
				{
					"20",
					"21",
					"25",
					"SBSB0",
					"SBSB1",
					"SBSB2",
					"SBSB3",
					"SBSK0",
					"SBSB4",
					"SBSK1",
					"SBSK2",
					"SBSK3",
					"28",
					"28C",
					"NS",
					"60F",
					"60M",
				};
				swiftMessageSequenceDefinition.listSwiftMessageTags = newLlistSwiftMessageTags;
				listSwiftMessageSequenceDefinitions.Add(swiftMessageSequenceDefinition);

				swiftMessageSequenceDefinition = new SwiftMessageSequenceDefinition();
				swiftMessageSequenceDefinition.swiftMessageSequenceStatus = SwiftMessageSequenceDefinition.SwiftMessageSequenceStatus.Repetive_Optional;
				swiftMessageSequenceDefinition.swiftMessageSequenceType = (int)SwiftMessageMt940SequenceType.Mt940Sequence_Field6_7;
				// NS and 86 are listed in more than one definition; the sequence type the grouper
				// assigns decides which handler reads them.
				newLlistSwiftMessageTags = new List<string>()
				{
					"61",
					"NS",
					"86",
				};
				swiftMessageSequenceDefinition.listSwiftMessageTags = newLlistSwiftMessageTags;
				listSwiftMessageSequenceDefinitions.Add(swiftMessageSequenceDefinition);

				swiftMessageSequenceDefinition = new SwiftMessageSequenceDefinition();
				swiftMessageSequenceDefinition.swiftMessageSequenceStatus = SwiftMessageSequenceDefinition.SwiftMessageSequenceStatus.NonRepetive_Optional;
				swiftMessageSequenceDefinition.swiftMessageSequenceType = (int)SwiftMessageMt940SequenceType.Mt940Sequence_Field8_9;
				newLlistSwiftMessageTags = new List<string>()
				{
					"62F",
					"62M",
					"64"
				};
				swiftMessageSequenceDefinition.listSwiftMessageTags = newLlistSwiftMessageTags;
				listSwiftMessageSequenceDefinitions.Add(swiftMessageSequenceDefinition);

				swiftMessageSequenceDefinition = new SwiftMessageSequenceDefinition();
				swiftMessageSequenceDefinition.swiftMessageSequenceStatus = SwiftMessageSequenceDefinition.SwiftMessageSequenceStatus.Repetive_Optional;
				swiftMessageSequenceDefinition.swiftMessageSequenceType = (int)SwiftMessageMt940SequenceType.Mt940Sequence_Field10;
				newLlistSwiftMessageTags = new List<string>()
				{
					"65",
				};
				swiftMessageSequenceDefinition.listSwiftMessageTags = newLlistSwiftMessageTags;
				listSwiftMessageSequenceDefinitions.Add(swiftMessageSequenceDefinition);

				swiftMessageSequenceDefinition = new SwiftMessageSequenceDefinition();
				swiftMessageSequenceDefinition.swiftMessageSequenceStatus = SwiftMessageSequenceDefinition.SwiftMessageSequenceStatus.NonRepetive_Optional;
				swiftMessageSequenceDefinition.swiftMessageSequenceType = (int)SwiftMessageMt940SequenceType.Mt940Sequence_Field11;
				newLlistSwiftMessageTags = new List<string>()
				{
					"86",
				};
				swiftMessageSequenceDefinition.listSwiftMessageTags = newLlistSwiftMessageTags;
				listSwiftMessageSequenceDefinitions.Add(swiftMessageSequenceDefinition);

				// The grouper gets the current parseErrors and hands back its own collection
				// through GetParseErrors, which then replaces the field.
				ListSwiftMessageFieldSequences listSwiftMessageFieldSequences = new ListSwiftMessageFieldSequences(listSwiftMessageFields, listSwiftMessageSequenceDefinitions, this.parseErrors);

				AddRange(listSwiftMessageFieldSequences);

				this.parseErrors = listSwiftMessageFieldSequences.GetParseErrors();
			}
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Builds one ListTransactionsOneAccount per run of sequences for the same account.
		/// Example: header(A), trx, trx, closing, header(B), trx, closing gives two accounts, A
		/// with two transactions (the second carrying the closing balance) and B with one. A
		/// further header(A) right after A's block would continue A's list, because the account
		/// infos compare equal. An empty sequence list returns an empty
		/// ListTransactionsAllAccounts.
		/// </summary>
		public ListTransactionsAllAccounts GetListTransactionsAllAccounts()
		{
			ListTransactionsAllAccounts listTransactionsAllAccounts = new ListTransactionsAllAccounts();
			ListTransactionsOneAccount listTransactionsOneAccount = null;

			// Opening balance from the latest header; only the first transaction that follows it
			// receives it.
			Balance openingBalance = null;

			// Set through the header handler and passed to the field parsers of every later
			// sequence, across account changes as well.
			String valnerelClearingNo = null;

			for (int aswiftMessageMt940SequenceTypeIdx = 0; aswiftMessageMt940SequenceTypeIdx < this.Count; aswiftMessageMt940SequenceTypeIdx++)
			{
				// Created lazily, so the closing block after the loop runs only when at least one
				// sequence was processed.
				if (listTransactionsOneAccount == null)
				{
					listTransactionsOneAccount = new ListTransactionsOneAccount();
				}

				SwiftMessageFieldSequence swiftMessageSequenceFields = this[aswiftMessageMt940SequenceTypeIdx];

				// No range check happens here, so an unknown type number reaches the default
				// branch and throws.
				SwiftMessageMt940SequenceType swiftMessageMt940SequenceType = (SwiftMessageMt940SequenceType) swiftMessageSequenceFields.swiftMessageSequenceType;

				switch (swiftMessageMt940SequenceType)
				{
					case SwiftMessageMt940SequenceType.Mt940Sequence_Field1_5:
						{
							AccountInfo accountInfo = HandleSequence_Field1_5(swiftMessageSequenceFields, out openingBalance, ref valnerelClearingNo);
							if (accountInfo != null)
							{
								// A header for a different account closes the current one: missing
								// values are calculated, accumulated errors are attached and
								// reset, and a fresh container starts. The first header only sets
								// accountInfo, because it is still null.
								if ((listTransactionsOneAccount.accountInfo != null) && (!listTransactionsOneAccount.accountInfo.Equals(accountInfo)))
								{
									// CalculateMissingValues returns the object to keep, so its
									// result replaces the current reference.
									listTransactionsOneAccount = listTransactionsOneAccount.CalculateMissingValues();

									listTransactionsOneAccount.AddParseErrors(this.parseErrors);
									this.parseErrors = new ParseErrors();

									listTransactionsAllAccounts.Add(listTransactionsOneAccount);
									listTransactionsOneAccount = new ListTransactionsOneAccount();
								}

								listTransactionsOneAccount.accountInfo = accountInfo;
							}
						}
						break;
					case SwiftMessageMt940SequenceType.Mt940Sequence_Field6_7:
						{
							AccountTransaction accountTransaction = HandleSequence_Field6_7(swiftMessageSequenceFields, openingBalance, valnerelClearingNo);

							if (accountTransaction != null)
							{
								// HandleSequence_Field6_7 already stored this balance. Clearing
								// the local here means later transactions get null until the next
								// header supplies a new opening balance.
								if (openingBalance != null)
								{
									accountTransaction.openingBalance = openingBalance;
									openingBalance = null;
								}

								if (listTransactionsOneAccount.listAccountTransactions == null)
								{
									listTransactionsOneAccount.listAccountTransactions = new List<AccountTransaction>();
								}

								listTransactionsOneAccount.listAccountTransactions.Add(accountTransaction);
							}

						}
						break;
					case SwiftMessageMt940SequenceType.Mt940Sequence_Field8_9:
						{
							Balance closingBalance = null;
							HandleSequence_Field8_9(swiftMessageSequenceFields, out closingBalance, valnerelClearingNo);

							// The closing balance goes to the most recent transaction of the
							// current account; with no transactions yet it is dropped.
							if (closingBalance != null)
							{
								if (listTransactionsOneAccount.listAccountTransactions != null)
								{
									int listTransactionsCount = listTransactionsOneAccount.listAccountTransactions.Count;
									if (listTransactionsCount > 0)
									{
										listTransactionsOneAccount.listAccountTransactions[listTransactionsCount - 1].closingBalance = closingBalance;
									}
								}
							}
						}
						break;
					case SwiftMessageMt940SequenceType.Mt940Sequence_Field10:
						HandleSequence_Field10(swiftMessageSequenceFields, valnerelClearingNo);
						break;
					case SwiftMessageMt940SequenceType.Mt940Sequence_Field11:
						HandleSequence_Field11(swiftMessageSequenceFields, valnerelClearingNo);
						break;
					default:
						throw new Exception(string.Format("swiftMessageMt940SequenceType = {0} -> unexpected value!", swiftMessageMt940SequenceType));
				}
			}

			// Die Sequenzelemente in eine Liste zusammenstellen

			if (listTransactionsOneAccount != null)
			{
				// Finalises the last account; afterwards GetParseErrors returns a new empty
				// collection.
				listTransactionsOneAccount.AddParseErrors(this.parseErrors);
				listTransactionsOneAccount = listTransactionsOneAccount.CalculateMissingValues();

				this.parseErrors = new ParseErrors();

				listTransactionsAllAccounts.Add(listTransactionsOneAccount);
				listTransactionsOneAccount = null;
			}

			return listTransactionsAllAccounts;
		}

		/// <summary>
		/// Before GetListTransactionsAllAccounts this holds the grouping errors; after it, those
		/// errors have been moved into the accounts.
		/// </summary>
		public ParseErrors GetParseErrors()
		{
			return this.parseErrors;
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Reads one header sequence into a new AccountInfo, which is never null. In the loop a
		/// later 25, NS or 60F/60M field overwrites an earlier one, while all SBS* tags feed one
		/// SwiftMessageMt940FieldSBS. Results are merged with field 25 first, then 60F/60M, SBS and
		/// NS. The setters only fill empty targets, so earlier sources win; for example, an account
		/// holder from SBS takes precedence over NS subfield 22.
		/// </summary>
		private AccountInfo HandleSequence_Field1_5(SwiftMessageFieldSequence swiftMessageSequenceFields, out Balance openingBalance, ref String valnerelClearingNo)
		{
			openingBalance = null;

			SwiftMessageMt940Field25 swiftMessageMt940Field25 = null;
			SwiftMessageMt940FieldSBS swiftMessageMt940FieldSBS = null;
			SwiftMessageMt940Field6xBalance swiftMessageMt940Field6xBalance = null;
			SwiftMessageMt940FieldNS swiftMessageMt940FieldNS = null;

			AccountInfo accountInfo = new AccountInfo();

			accountInfo.clientBankSwiftAddress = swiftMessageSequenceFields.bankSwiftAddress;

			for (int swiftMessageFieldIdx = 0; swiftMessageFieldIdx < swiftMessageSequenceFields.listSwiftMessageFields.Count; swiftMessageFieldIdx++)
			{
				SwiftMessageField swiftMessageField = swiftMessageSequenceFields.listSwiftMessageFields[swiftMessageFieldIdx];

				// Records where this account's data starts in the input, taken from the first
				// field whatever its tag.
				if (swiftMessageFieldIdx == 0)
				{
					accountInfo.startAccountInfo_FirstPos_LineNumber = swiftMessageField.field.firstPos_LineNumber;
					accountInfo.startAccountInfo_FirstPos_ColumnNumber = swiftMessageField.field.firstPos_ColumnNumber;
				}

				if (swiftMessageField.fieldTag.text == "25")
				{
					swiftMessageMt940Field25 = new SwiftMessageMt940Field25(swiftMessageField.fieldTag, swiftMessageField.listFieldValueLines);
					// Fields 25 and NS only supply the clearing number while none is known yet.
					if (valnerelClearingNo == null)
					{
						valnerelClearingNo = swiftMessageMt940Field25.GetValnerelClearingNo();
					}
				}
				else if (swiftMessageField.fieldTag.text == "NS")
				{
					swiftMessageMt940FieldNS = new SwiftMessageMt940FieldNS(swiftMessageField.fieldTag, swiftMessageField.listFieldValueLines);
					if (valnerelClearingNo == null)
					{
						valnerelClearingNo = swiftMessageMt940FieldNS.GetValnerelClearingNo();
					}
				}
				else if (   swiftMessageField.fieldTag.text == "SBSB0"
						 || swiftMessageField.fieldTag.text == "SBSB1"
						 || swiftMessageField.fieldTag.text == "SBSB2"
						 || swiftMessageField.fieldTag.text == "SBSB3"
						 || swiftMessageField.fieldTag.text == "SBSB4"
						 || swiftMessageField.fieldTag.text == "SBSK0"
						 || swiftMessageField.fieldTag.text == "SBSK1"
						 || swiftMessageField.fieldTag.text == "SBSK2"
						 || swiftMessageField.fieldTag.text == "SBSK3")
				{
					// All SBS* tags go into one object: the first creates it and later ones are
					// added through HandleField. Both take valnerelClearingNo by reference.
					if (swiftMessageMt940FieldSBS == null)
					{
						swiftMessageMt940FieldSBS = new SwiftMessageMt940FieldSBS(swiftMessageField.fieldTag, swiftMessageField.listFieldValueLines, ref valnerelClearingNo);
					}
					else
					{
						swiftMessageMt940FieldSBS.HandleField(swiftMessageField.fieldTag, swiftMessageField.listFieldValueLines, ref valnerelClearingNo);
					}

					if (valnerelClearingNo == null)
					{
						valnerelClearingNo = swiftMessageMt940FieldSBS.GetValnerelClearingNo();
					}
				}
				else if (swiftMessageField.fieldTag.text == "60F" || swiftMessageField.fieldTag.text == "60M")
				{
					// Parsed with the clearing number known at this point, so a 25 or SBS field
					// earlier in the sequence can influence it.
					swiftMessageMt940Field6xBalance = new SwiftMessageMt940Field6xBalance(swiftMessageField.fieldTag, swiftMessageField.listFieldValueLines, valnerelClearingNo);
				}
			}

			if (swiftMessageMt940Field25 != null)
			{
				this.parseErrors.AddRange(swiftMessageMt940Field25.GetParseErrors());

				// Applied first, so account number, IBAN and clearing number from field 25 take
				// precedence over SBS and NS values.
				SetAccountNumberIbanClearingNumber(swiftMessageMt940Field25.accountNumber, swiftMessageMt940Field25.clearingNumber, ref accountInfo.clientAccountNumber, ref accountInfo.clientAccountIban, ref accountInfo.clientAccountClearingNumber);
			}

			if (swiftMessageMt940Field6xBalance != null)
			{
				this.parseErrors.AddRange(swiftMessageMt940Field6xBalance.GetParseErrors());

				// Without 60F/60M the currency stays unset, and SetWirCurrency then leaves it
				// unchanged.
				accountInfo.clientAccountCurrency = swiftMessageMt940Field6xBalance.subFields.subfield3_Currency;

				openingBalance = new Balance();
				openingBalance.balance = new Amount(swiftMessageMt940Field6xBalance.amount);
				openingBalance.balanceType = swiftMessageMt940Field6xBalance.balanceType;
				openingBalance.balanceSource = AccountTransaction.ValueSource.FromBank;
			}

			if (swiftMessageMt940FieldSBS != null)
			{
				this.parseErrors.AddRange(swiftMessageMt940FieldSBS.GetParseErrors());

				// SBS contributes only a clearing number; passing null skips the account/IBAN
				// step.
				SetAccountNumberIbanClearingNumber(null, swiftMessageMt940FieldSBS.sbsFields.clientBankClearingNumber, ref accountInfo.clientAccountNumber, ref accountInfo.clientAccountIban, ref accountInfo.clientAccountClearingNumber);

				if (accountInfo.clientBankName == null)
				{
					accountInfo.clientBankName = swiftMessageMt940FieldSBS.sbsFields.clientBankName;
				}

				if (accountInfo.clientBankAddress == null)
				{
					accountInfo.clientBankAddress = swiftMessageMt940FieldSBS.sbsFields.clientBankPostalCodeCity;
				}

				if (accountInfo.clientAccountName == null)
				{
					accountInfo.clientAccountName = swiftMessageMt940FieldSBS.sbsFields.clientAccountDescription;
				}

				if (accountInfo.clientAccountHolder == null)
				{
					accountInfo.clientAccountHolder = swiftMessageMt940FieldSBS.sbsFields.clientAccountHolderName;
				}
			}

			if (swiftMessageMt940FieldNS != null)
			{
				this.parseErrors.AddRange(swiftMessageMt940FieldNS.GetParseErrors());

				if (accountInfo.clientAccountHolder == null)
				{
					accountInfo.clientAccountHolder = swiftMessageMt940FieldNS.subFields.subfield22_ClientAccountOwner;
				}

				if (accountInfo.clientAccountName == null)
				{
					accountInfo.clientAccountName = swiftMessageMt940FieldNS.subFields.subfield23_ClientAccountSpecialDesignation;
				}

				SetAccountNumberIbanClearingNumber(swiftMessageMt940FieldNS.subFields.subfield34_ClientAccountNumber, swiftMessageMt940FieldNS.subFields.subfield30_ClientClearingNumber, ref accountInfo.clientAccountNumber, ref accountInfo.clientAccountIban, ref accountInfo.clientAccountClearingNumber);
			}

			// Only for this clearing number is a CHF account currency checked for
			// reclassification.
			if (valnerelClearingNo == "8391")
			{
				SetWirCurrency(ref accountInfo.clientAccountCurrency, accountInfo.clientAccountNumber, accountInfo.clientAccountIban);
			}

			return accountInfo;
		}

		/// <summary>
		/// Changes CHF to CurrencyWIR when the last four characters are digits forming 0000,
		/// 3000–3199 or 5000–5199. They come from the account number, or from the IBAN if the
		/// account number is null or shorter than four characters. Example: an account number
		/// ending in 3105 gives CurrencyWIR, one ending in 4200 stays CHF, and one ending in 12A4
		/// is left unchanged. Any other currency, including null, is untouched.
		/// </summary>
		private void SetWirCurrency(ref String currency, String accountNumber, Iban iban)
		{
			if (currency == CurrencyCHF)
			{
				String restNumber = null;

				if ((accountNumber != null) && (accountNumber.Length >= LenRelevantPartAccountNumberWirBank))
				{
					restNumber = accountNumber.Substring(accountNumber.Length - LenRelevantPartAccountNumberWirBank);
				}
				else if ((iban != null) && (iban.iban.Length >= LenRelevantPartAccountNumberWirBank))
				{
					restNumber = iban.iban.Substring(iban.iban.Length - LenRelevantPartAccountNumberWirBank);
				}

				// The length and IsNumeric checks restrict int.Parse to four-digit input.
				if ((restNumber != null) && (restNumber.Length == LenRelevantPartAccountNumberWirBank) && restNumber.IsNumeric())
				{
					int numValue = int.Parse(restNumber);
					if ((numValue == 0) ||
						((numValue >= 3000) && (numValue <= 3199)) ||
						((numValue >= 5000) && (numValue <= 5199)))
					{
						currency = CurrencyWIR;
					}
				}
			}
		}

		/// <summary>
		/// Fills clearingNumber, iban and accountNumber only where they are still empty. The
		/// clearing number comes from clearingNumberFromBank (trimmed), or else is extracted from
		/// an already known Swiss IBAN. Then accountNumberOrIban becomes the IBAN if it is
		/// recognised as Swiss and no IBAN is set yet, with clearingNumber passed by reference to
		/// Iban.Create. Any other non-empty value becomes the account number if none is set.
		/// </summary>
		private void SetAccountNumberIbanClearingNumber(String accountNumberOrIban, String clearingNumberFromBank, ref String accountNumber, ref Iban iban, ref ClearingNumber clearingNumber)
		{
			if ((clearingNumber == null) || String.IsNullOrEmpty(clearingNumber.clearingNumber))
			{
				if (!String.IsNullOrEmpty(clearingNumberFromBank))
				{
					clearingNumber = ClearingNumber.Create(clearingNumberFromBank.Trim());
				}

				if ((clearingNumber == null) || String.IsNullOrEmpty(clearingNumber.clearingNumber))
				{
					// Uses an IBAN stored by an earlier call; an IBAN given as accountNumberOrIban
					// in this same call is handled only afterwards.
					if (iban != null)
					{
						bool checkIbanLength = true;

						IBANType ibanType = IBANFunc.IsIBAN(iban.iban, checkIbanLength);
						if (ibanType == IBANType.Switzerland)
						{
							clearingNumber = ClearingNumber.Create(IBANFunc.ExtractClearing(iban.iban));
						}
					}
				}
			}

			if (!String.IsNullOrEmpty(accountNumberOrIban))
			{
				// Recognition here runs with checkIbanLength false, while the clearing extraction
				// above uses true.
				bool checkIbanLength = false;

				IBANType ibanType = IBANFunc.IsIBAN(accountNumberOrIban, checkIbanLength);
				if (ibanType == IBANType.Switzerland)
				{
					if (iban == null)
					{
						iban = Iban.Create(accountNumberOrIban, ref clearingNumber);
					}
				}
				else
				{
					if (String.IsNullOrEmpty(accountNumber))
					{
						accountNumber = accountNumberOrIban;
					}
				}
			}
		}

		/// <summary>
		/// Turns one transaction sequence into an AccountTransaction; if a 61, 86 or NS field
		/// repeats, the last one wins. Amount, dates, picture and supplementary details come from
		/// 61, free text from 86, and purpose, addressee, statement text and bank transaction id
		/// from NS. All text is merged into listStatementDescriptions in a fixed order, with
		/// duplicates dropped.
		/// </summary>
		private AccountTransaction HandleSequence_Field6_7(SwiftMessageFieldSequence swiftMessageSequenceFields, Balance openingBalance, String valnerelClearingNo)
		{
			SwiftMessageMt940Field61 swiftMessageMt940Field61 = null;
			SwiftMessageMt940Field86 swiftMessageMt940Field86 = null;
			SwiftMessageMt940FieldNS swiftMessageMt940FieldNS = null;

			AccountTransaction accountTransaction = new AccountTransaction();

			// Feld 61 
			for (int swiftMessageFieldIdx = 0; swiftMessageFieldIdx < swiftMessageSequenceFields.listSwiftMessageFields.Count; swiftMessageFieldIdx++)
			{
				SwiftMessageField swiftMessageField = swiftMessageSequenceFields.listSwiftMessageFields[swiftMessageFieldIdx];

				// Records where the transaction starts in the input, taken from the first field
				// whatever its tag.
				if (swiftMessageFieldIdx == 0)
				{
					accountTransaction.startAccountTransaction_FirstPos_LineNumber = swiftMessageField.field.firstPos_LineNumber;
					accountTransaction.startAccountTransaction_FirstPos_ColumnNumber = swiftMessageField.field.firstPos_ColumnNumber;
				}

				if (swiftMessageField.fieldTag.text == "61")
				{
					swiftMessageMt940Field61 = new SwiftMessageMt940Field61(swiftMessageField.fieldTag, swiftMessageField.listFieldValueLines, valnerelClearingNo);
				}
				else if (swiftMessageField.fieldTag.text == "86")
				{
					swiftMessageMt940Field86 = new SwiftMessageMt940Field86(swiftMessageField.fieldTag, swiftMessageField.listFieldValueLines, valnerelClearingNo);
				}
				else if (swiftMessageField.fieldTag.text == "NS")
				{
					swiftMessageMt940FieldNS = new SwiftMessageMt940FieldNS(swiftMessageField.fieldTag, swiftMessageField.listFieldValueLines);
				}
			}

			List<String> listStatementAdditionalDetails61 = new List<String>();
			if (swiftMessageMt940Field61 != null)
			{
				this.parseErrors.AddRange(swiftMessageMt940Field61.GetParseErrors());

				accountTransaction.valutaDate = new Date(swiftMessageMt940Field61.subFields.subfield1_ValueDate, AccountTransaction.ValueSource.FromBank);

				// Bookingdate muss ergänzt werden, da im Swiftfile nur MMDD -> Eine Jahreszahl für die Einlesung wird vom aktuellen Datum genommen
				if ((swiftMessageMt940Field61.subFields.subfield1_ValueDate != null) && (swiftMessageMt940Field61.subFields.subfield2_BookingDate != null))
				{
					// If either the value date or the booking date is missing, bookingDate stays
					// unset.
					String expandedBookingDate = SwiftMessageText.ExpandBookingDate(swiftMessageMt940Field61.subFields.subfield2_BookingDate, swiftMessageMt940Field61.subFields.subfield1_ValueDate);

					accountTransaction.bookingDate = new Date(expandedBookingDate, AccountTransaction.ValueSource.FromBank);
				}

				if (swiftMessageMt940Field61.subFields.subfield9_SupplementaryDetails != null)
				{
					listStatementAdditionalDetails61.Add(swiftMessageMt940Field61.subFields.subfield9_SupplementaryDetails);
				}

				accountTransaction.amount = new Amount(swiftMessageMt940Field61.amount);

				if (swiftMessageMt940Field61.pictureImage != null)
				{
					accountTransaction.picture = new Picture(swiftMessageMt940Field61.pictureName, null, swiftMessageMt940Field61.pictureImage);
				}
			}

			List<String> listStatementAdditionalDetails86 = new List<String>();
			if (swiftMessageMt940Field86 != null)
			{
				this.parseErrors.AddRange(swiftMessageMt940Field86.GetParseErrors());

				for (int aField86_InformationAccountOwnerIdx = 0; aField86_InformationAccountOwnerIdx < swiftMessageMt940Field86.field86_InformationAccountOwner.Count; aField86_InformationAccountOwnerIdx++)
				{
					listStatementAdditionalDetails86.Add(swiftMessageMt940Field86.field86_InformationAccountOwner[aField86_InformationAccountOwnerIdx]);
				}
			}

			List<String> listPurpose = new List<String>();
			List<String> listAddressee = new List<String>();
			List<String> listStatementAdditionalDetailsNS = new List<String>();

			// Feld NS
			if (swiftMessageMt940FieldNS != null)
			{
				this.parseErrors.AddRange(swiftMessageMt940FieldNS.GetParseErrors());

				listPurpose = swiftMessageMt940FieldNS.subFields.subfield1to14_IntendedPurpose;
				listAddressee = swiftMessageMt940FieldNS.subFields.subfield15to16_Client;
				if (swiftMessageMt940FieldNS.subFields.subfield17_StatementText != null)
				{
					listStatementAdditionalDetailsNS.Add(swiftMessageMt940FieldNS.subFields.subfield17_StatementText);
				}

				accountTransaction.transactionIdBank = swiftMessageMt940FieldNS.subFields.subfield18_Primanotennumber;
			}

			// Andere
			List<String> listStatementDescriptions = new List<String>();

			// Order decides which copy survives: if 86 and the NS statement text both hold the
			// same line, only the 86 line is kept.
			AddStatementDescriptions(ref listStatementDescriptions, listStatementAdditionalDetails61);
			AddStatementDescriptions(ref listStatementDescriptions, listStatementAdditionalDetails86);
			AddStatementDescriptions(ref listStatementDescriptions, listStatementAdditionalDetailsNS);
			AddStatementDescriptions(ref listStatementDescriptions, listPurpose);
			AddStatementDescriptions(ref listStatementDescriptions, listAddressee);

			if ((listStatementDescriptions != null) && (listStatementDescriptions.Count > 0))
			{
				accountTransaction.listStatementDescriptions = listStatementDescriptions;
			}

			// The caller sets the opening balance again and then clears it; closingBalance is
			// filled later from a 62F/62M sequence.
			accountTransaction.openingBalance = openingBalance;
			accountTransaction.closingBalance = null;

			return accountTransaction;
		}

		/// <summary>
		/// Appends the new lines except those already in the collected list, removing the
		/// duplicates from the passed list itself. The scan runs backwards so RemoveAt does not
		/// shift entries still to be checked. Duplicates within the new list are kept: all = [A],
		/// new = [A, B, B] gives [A, B, B].
		/// </summary>
		private void AddStatementDescriptions(ref List<String> listAllStatementDescriptions, List<String> listAdditionalStatementDescriptions)
		{
			if ((listAdditionalStatementDescriptions != null) && (listAdditionalStatementDescriptions.Count > 0))
			{
				// Duplikate sollen entfernt werden
				for (int listAdditionalStatementDescriptionIdx = listAdditionalStatementDescriptions.Count - 1; listAdditionalStatementDescriptionIdx >= 0; listAdditionalStatementDescriptionIdx--)
				{
					String line2 = listAdditionalStatementDescriptions[listAdditionalStatementDescriptionIdx];
					foreach (String line1 in listAllStatementDescriptions)
					{
						if (line2 == line1)
						{
							listAdditionalStatementDescriptions.RemoveAt(listAdditionalStatementDescriptionIdx);
							break;
						}
					}
				}
				listAllStatementDescriptions.AddRange(listAdditionalStatementDescriptions);
			}
		}

		/// <summary>
		/// Only 62F and 62M produce a closing balance, and the last one in the sequence wins;
		/// without either, closingBalance stays null and the caller attaches nothing.
		/// </summary>
		private void HandleSequence_Field8_9(SwiftMessageFieldSequence swiftMessageSequenceFields, out Balance closingBalance, String valnerelClearingNo)
		{
			closingBalance = null;

			SwiftMessageMt940Field6xBalance swiftMessageMt940Field6xBalance = null;

			for (int swiftMessageFieldIdx = 0; swiftMessageFieldIdx < swiftMessageSequenceFields.listSwiftMessageFields.Count; swiftMessageFieldIdx++)
			{
				SwiftMessageField swiftMessageField = swiftMessageSequenceFields.listSwiftMessageFields[swiftMessageFieldIdx];

				if (swiftMessageField.fieldTag.text == "62F" || swiftMessageField.fieldTag.text == "62M")
				{
					swiftMessageMt940Field6xBalance = new SwiftMessageMt940Field6xBalance(swiftMessageField.fieldTag, swiftMessageField.listFieldValueLines, valnerelClearingNo);
				}
			}

			if (swiftMessageMt940Field6xBalance != null)
			{
				this.parseErrors.AddRange(swiftMessageMt940Field6xBalance.GetParseErrors());

				closingBalance = new Balance();
				closingBalance.balance = new Amount(swiftMessageMt940Field6xBalance.amount);
				closingBalance.balanceType = swiftMessageMt940Field6xBalance.balanceType;
				closingBalance.balanceSource = AccountTransaction.ValueSource.FromBank;
			}
		}

		private void HandleSequence_Field10(SwiftMessageFieldSequence swiftMessageSequenceFields, String valnerelClearingNo)
		{
		}

		private void HandleSequence_Field11(SwiftMessageFieldSequence swiftMessageSequenceFields, String valnerelClearingNo)
		{
		}

		#endregion
	}
}
