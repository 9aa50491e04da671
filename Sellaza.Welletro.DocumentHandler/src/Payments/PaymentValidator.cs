/*
 * Checks payment transactions against rules chosen by a transaction type code and records each
 * problem as a coded Error in the transaction's ErrorList instead of throwing. ValidateDta picks
 * the checks for each code and sends most codes through one of the Validate*Payment methods, which
 * add their own rules to the common debtor, amount and value-date checks in ValidateBase. Several
 * checks also change the transaction: a missing value date is filled from the execution date, and
 * a missing debtor clearing number is filled from the default. Most callers here ignore the
 * returned bools; what counts is the set of errors left on the transaction.
 */
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.Helper;
using System;
using Sellaza.Welletro.Portable.FormatHandler;
using Account = Sellaza.Welletro.Portable.FormatHandler.Account;

namespace Sellaza.Welletro.DocumentHandler.Payments
{
	internal static class PaymentValidator
	{
		public static void ValidateDocument(PaymentDocument d) { }

		/// <summary>
		/// The ISR party number and reference are checked before the base checks, so their errors
		/// come first in ErrorList.
		/// </summary>
		public static void ValidateEsrPayment(Transaction t, string defaultClearingNumber, int? recCounter)
		{
			IsValidIsrReference(t, recCounter);
			ValidateBase(t,defaultClearingNumber, recCounter);
		}

		public static void ValidatePcPayment(Transaction t, string defaultClearingNumber, int? recCounter)
		{
			IsValidCreditorAccountPC(t, recCounter);
			ValidateBase(t,defaultClearingNumber, recCounter);
		}

		public static void ValidateChIntPayment(Transaction t, string defaultClearingNumber, int? recCounter)
		{
			ValidateBase(t,defaultClearingNumber, recCounter);
			// Only a creditor account that is a QR-IBAN needs a QR reference. Each failing step
			// adds E1221 and returns, so a transaction gets at most one such error.
			if (!string.IsNullOrEmpty(t.CreditorAccount) && Account.IsValidQrIban(t.CreditorAccount))
			{
				if (t.PaymentReason == null)
				{
					t.ErrorList.Add(new DataContracts.Error("E1221", "QR Reference is missing or wrong", recCounter));
					return;
				}

				// As in IsValidIsrReference, a PaymentReason of another type counts as a
				// missing reference and produces E1221.
				var pay = t.PaymentReason as PaymentInformationStructured;
				if (pay?.CreditorRefInfo == null)
				{
					t.ErrorList.Add(new DataContracts.Error("E1221", "QR Reference is missing or wrong", recCounter));
					return;
				}
				if (!Account.IsValidQrReference(pay.CreditorRefInfo.Reference))
				{
					t.ErrorList.Add(new DataContracts.Error("E1221", "QR Reference is missing or wrong", recCounter));
					return;
				}

				// A valid reference still fails unless its type is the proprietary value "QRR"; a
				// null Type fails too.
				if (pay.CreditorRefInfo.Type?.Proprietary != "QRR")
				{
					t.ErrorList.Add(new DataContracts.Error("E1221", "QR Reference is missing or wrong", recCounter));
					return;
				}
			}
		}

		public static void ValidateIntPaymentSepa(Transaction t, string defaultClearingNumber, int? recCounter)
		{
			ValidateBase(t,defaultClearingNumber, recCounter);
		}

		public static void ValidateMoneyOrder(Transaction t, string defaultClearingNumber, int? recCounter)
		{
			ValidateBase(t,defaultClearingNumber, recCounter);
		}

		public static void ValidateChequeOrder(Transaction t, string defaultClearingNumber, int? recCounter)
		{
			ValidateBase(t,defaultClearingNumber, recCounter);
		}

		public static void ValidateTotal(Total t) { }

		/// <summary>
		/// ta selects the rules; an unlisted code adds no errors at all.
		/// </summary>
		public static void ValidateDta(Transaction t, int ta, string defaultClearingNumber, int? recCounter = null)
		{

			switch (ta)
			{
				// ESR
				case 826:
					// IsValutaDateEmpty runs before ValidateBase and fills ValueDate, so
					// IsValidValutaDate does not also report E1003 for the same transaction.
					IsValutaDateEmpty(t, recCounter);
					IsCreditorAgentBcNrEmpty(t, recCounter);
					IsCurrencyChf(t, recCounter);
					IsValidIsrReference(t, recCounter);
					ValidateEsrPayment(t, defaultClearingNumber, recCounter);
					break;

				// Inland
				case 827:
					IsValutaDateEmpty(t, recCounter);
					IsCurrencyChf(t, recCounter);
					// With no creditor agent clearing number, a blank creditor account means a
					// money order, while a filled one is checked as a postal-account payment; an
					// agent with a Csi leads to the clearing-number and QR checks.
					if (t.CreditorAgent == null || string.IsNullOrEmpty(t.CreditorAgent.Csi))
					{
						if (t.CreditorAccount.IsNullOrWhiteSpace())
							ValidateMoneyOrder(t, defaultClearingNumber, recCounter);
						else
							ValidatePcPayment(t, defaultClearingNumber, recCounter);
					}
					else
					{
						IsValidCreditorAgent(t, recCounter);
						ValidateChIntPayment(t, defaultClearingNumber, recCounter);
					}
					break;

				// Auslandszahlung CHF
				case 830:
					IsExecutionDateEmpty(t, recCounter);
					ValidateChIntPayment(t,defaultClearingNumber, recCounter);
					// HasData is checked after ValidateChIntPayment, so E1203 follows any errors
					// from that method.
					if (t.CreditorAgent == null || !t.CreditorAgent.HasData())
						t.ErrorList.Add(new DataContracts.Error("E1203", "Creditor agent is missing", recCounter));
					break;

				// Money Order
				case 832:
					IsExecutionDateEmpty(t, recCounter);
					IsCreditorAgentBcNrEmpty(t, recCounter);
					ValidateChequeOrder(t,defaultClearingNumber, recCounter);
					break;

				// Currency
				case 836:
					IsExecutionDateEmpty(t, recCounter);
					IsCreditorAgentBcNrEmpty(t, recCounter);
					// Passing true makes a creditor account that fails IsValidBankAccount an error
					// (E1208).
					IsValidCreditorAccount(t, true, recCounter);
					ValidateChIntPayment(t,defaultClearingNumber, recCounter);
					break;

				// SEPA CHF
				case 837:
					IsExecutionDateEmpty(t, recCounter);
					IsCreditorAgentBcNrEmpty(t, recCounter);
					ValidateChIntPayment(t,defaultClearingNumber, recCounter);
					break;

				// Auslandzahlung EWB
				case 828:
				// Auslandszahlung nichtEWB
				case 829:
				// Auslandszahlung EU
				case 831:
					// These codes fall through to one shared break and get no checks.
					break;
			}
		}

		/// <summary>
		/// All three checks always run, so one transaction can collect date, amount, currency and
		/// debtor errors together.
		/// </summary>
		private static void ValidateBase(Transaction t, string defaultClearingNumber, int? recCounter)
		{
			IsValidValutaDate(t, recCounter);
			IsValidAmountAndCurrencies(t, recCounter);
			IsValidDebitor(t,defaultClearingNumber, recCounter);
		}

		private static bool IsValidValutaDate(Transaction t, int? recCounter)
		{
			if (t.ValueDate == DateTime.MinValue)
			{
				t.ErrorList.Add(new DataContracts.Error("E1003", "Value date is missing", recCounter));
				return false;
			}
			return true;
		}

		private static bool IsValidAmountAndCurrencies(Transaction t, int? recCounter)
		{
			var res = true;
			// Only negative amounts are rejected; zero passes.
			if (t.Amount < 0)
			{
				t.ErrorList.Add(new DataContracts.Error("E1010", string.Format("Invalid amount [{0}]", t.Amount.ToString()), null, t.Amount.ToString(), recCounter ));
				res = false;
			}
			// The length is taken after trimming, so "CHF " passes and "CH" gives E1011; a blank
			// TransferCurrency is allowed.
			if (t.Currency.Trim().Length != 3)
			{
				t.ErrorList.Add(new DataContracts.Error("E1011", string.Format("Invalid currency [{0}]", t.Currency.Trim().ToString()), null, t.Currency.Trim().ToString(), recCounter ));
				res = false;
			}
		    if (!t.TransferCurrency.IsNullOrWhiteSpace() && t.TransferCurrency.Trim().Length != 3)
		    {
                t.ErrorList.Add(new DataContracts.Error("E1011", string.Format("Invalid currency [{0}]", t.TransferCurrency.Trim().ToString()), null, t.TransferCurrency.Trim().ToString(), recCounter));
                res = false;
            }
			return res;
		}

		private static bool IsValidDebitor(Transaction t, string defaultClearingNumber, int? recCounter)
		{
			// The checks stop at the first failure, in this order: account missing, QR-IBAN
			// account, agent missing, clearing number, debtor name.
			if (t.DebitorAccount.IsNullOrWhiteSpace())
			{
				t.ErrorList.Add(new DataContracts.Error("E1211", "Debtor account is missing", recCounter));
				return false;
			}
			if (Account.IsValidQrIban(t.DebitorAccount))
			{
				t.ErrorList.Add(new DataContracts.Error("E1220", "Debtor account cannot be a QR-IBAN", recCounter));
				return false;
			}
			if (t.DebitorAgent == null)
			{
				t.ErrorList.Add(new DataContracts.Error("E1212", "Debtor agent is missing", recCounter));
				return false;
			}
			// A Csi outside the clearing-number range is accepted when the agent has a BIC.
			// Otherwise the default clearing number overwrites Csi, and only when that default is
			// blank is E1213 reported.
			if (!IsValidClearingNumber(t.DebitorAgent.Csi) && t.DebitorAgent.Bic.IsNullOrWhiteSpace())
			{
				if (!defaultClearingNumber.IsNullOrWhiteSpace())
				{
					t.DebitorAgent.Csi = defaultClearingNumber;
				}
				else
				{
					t.ErrorList.Add(new DataContracts.Error("E1213", string.Format("Debtor agent bank clearing number is invalid [{0}]", t.DebitorAgent.Csi), null, t.DebitorAgent.Csi, recCounter));
					return false;
				}
			}
			if (t.Debitor == null || t.Debitor.Name.IsNullOrWhiteSpace())
			{
				t.ErrorList.Add(new DataContracts.Error("E1204", "Debtor information is missing", recCounter));
				return false;
			}
			return true;
		}

		private static bool IsValidClearingNumber(string value)
		{
			// Csi must parse as an int from 99 to 99999: "100" passes, while "50", "123456" and
			// "abc" fail.
			var res = int.TryParse(value, out int x);
			if (res)
				res = x >= 99 && x <= 99999;
			return res;
		}

		private static bool IsValidCreditorAgent(Transaction t,int? recCounter)
		{
			// In ValidateDta this is reached only when the agent exists and its Csi is non-empty,
			// so there the clearing-number range decides the result.
			if (t.CreditorAgent != null || !t.CreditorAgent.Csi.IsNullOrWhiteSpace())
			{
				if (!IsValidClearingNumber(t.CreditorAgent.Csi))
				{
					t.ErrorList.Add(new DataContracts.Error("E1205", string.Format("Creditor agent bank clearing number is invalid [{0}]", t.CreditorAgent.Csi), null, t.CreditorAgent.Csi, recCounter));
					return false;
				}
			}
			else
			{
				t.ErrorList.Add(new DataContracts.Error("E1201", "Creditor agent bank clearing number is missing", recCounter));
				return false;
			}
			return true;
		}

		private static bool IsCreditorAgentBcNrEmpty(Transaction t, int? recCounter)
		{
			// The opposite of a requirement: any non-blank creditor clearing number is an error
			// (E1206).
			if (t.CreditorAgent != null && !t.CreditorAgent.Csi.IsNullOrWhiteSpace())
			{
				t.ErrorList.Add(new DataContracts.Error("E1206", string.Format("Creditor agent bank clearing number must be empty [{0}]", t.CreditorAgent.Csi), null, t.CreditorAgent.Csi, recCounter));
				return false;
			}
			return true;
		}

		private static bool IsValidCreditorAccount(Transaction t, bool mustBeIban, int? recCounter)
		{
			if (t.CreditorAccount.IsNullOrWhiteSpace())
			{
				t.ErrorList.Add(new DataContracts.Error("E1207", "Creditor account is missing", recCounter));
				return false;
			}
			if (mustBeIban && !Account.IsValidBankAccount(t.CreditorAccount))
			{
				t.ErrorList.Add(new DataContracts.Error("E1208", string.Format("Invalid creditor account [{0}]", t.CreditorAccount), null, t.CreditorAccount, recCounter ));
				return false;
			}
			return true;
		}

		private static bool IsValidCreditorAccountPC(Transaction t, int? recCounter)
		{
			if (IsValidCreditorAccount(t, false, recCounter))
			{
				// Postal-account format is checked only when there is no creditor agent; with an
				// agent, a non-blank account is enough.
				if (t.CreditorAgent == null && !Account.IsValidPostalAccount(t.CreditorAccount))
				{
					t.ErrorList.Add(new DataContracts.Error("E1209", string.Format("Invalid postal account [{0}]", t.CreditorAccount), null, t.CreditorAccount, recCounter));
					return false;
				}
			}
			else
				return false;
			return true;
		}

		private static bool IsValutaDateEmpty(Transaction t, int? recCounter)
		{
			var res = true;
			// Besides checking, this fills ValueDate from ExecutionDate. Without an execution
			// date, ValueDate is set to the current time and E1005 is added.
			if (t.ValueDate != DateTime.MinValue)
			{
				t.ErrorList.Add(new DataContracts.Error("E1004", "Value date must be empty", recCounter));
				res = false;
			}
			if (t.ExecutionDate.HasValue)
			{
				t.ValueDate = t.ExecutionDate.Value;
			}
			else
			{
				t.ErrorList.Add(new DataContracts.Error("E1005", "Execution date is missing", recCounter));
				t.ValueDate = DateTime.Now;
				res = false;
			}
			return res;
		}

		private static bool IsExecutionDateEmpty(Transaction t, int? recCounter)
		{
			if (t.ExecutionDate.HasValue)
			{
				t.ErrorList.Add(new DataContracts.Error("E1006", "Execution date must be empty", null, t.ExecutionDate.Value.ToShortDateString(), recCounter));
				return false;
			}
			return true;
		}

		private static bool IsCurrencyChf(Transaction t, int? recCounter)
		{
			// Only three-character currencies are compared with CHF; other lengths are left for
			// E1011 in IsValidAmountAndCurrencies.
			if (t.Currency.Trim().Length == 3 && t.Currency.ToUpper() != "CHF")
			{
				t.ErrorList.Add(new DataContracts.Error("E1012", string.Format("Currency must be CHF [{0}]", t.Currency), null, t.Currency, recCounter));
				return false;
			}
			return true;
		}


		#region ESR Payment

		private static bool IsValidIsrReference(Transaction t, int? recCounter)
		{
			// Errors come in this order: E1303 for a blank party number, E1304 for an invalid one,
			// E1306 for a missing structured reference, and E1305 when the reference fails
			// ESRNumber.IsValid.
			if (t.CreditorAccount.IsNullOrWhiteSpace())
			{
				t.ErrorList.Add(new DataContracts.Error("E1303", "ISR party number is missing", recCounter));
				return false;
			}
			if (!Account.IsValidEsrAccount(t.CreditorAccount))
			{
				t.ErrorList.Add(new DataContracts.Error("E1304", string.Format("Invalid ISR party number [{0}]", t.CreditorAccount), null, t.CreditorAccount, recCounter));
				return false;
			}
			var pay = t.PaymentReason as PaymentInformationStructured;
			if (pay == null || pay.CreditorRefInfo == null || pay.CreditorRefInfo.Reference == null)
			{
				t.ErrorList.Add(new DataContracts.Error("E1306", "ISR reference number is missing", recCounter));
				return false;
			}
			if (!ESRNumber.IsValid(pay.CreditorRefInfo.Reference))
			{
				t.ErrorList.Add(new DataContracts.Error("E1305", string.Format("Invalid ISR reference number [{0}]", pay.CreditorRefInfo.Reference), null, pay.CreditorRefInfo.Reference, recCounter ));
				return false;
			}
			return true;
		}

		#endregion

	}
}
