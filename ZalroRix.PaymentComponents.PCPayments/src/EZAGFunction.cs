/*
 * Builds a fixed-width EZAG transfer file as one string, plus a feedback table with one row per
 * payment. BuildEZAGStream reads the payments for one clearing number and groups consecutive
 * payments that share account number, due date and currency. For each group it writes a header
 * record, one detail record per payment from the writer that matches the payment type, and a total
 * record. Every record starts with the control area from WriteKontrollbereich, continues with a
 * body of at least 650 characters and ends with a newline. Each group takes a new sequence number
 * from a counter persisted in global settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Threading;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.FinancialBusinessFunctions;

using SELLAZA.CoreLib;

namespace 
	ZalroRix.PaymentComponents.PCPayments.Classes
{
	/// <summary>
	/// Holds no state: every member is static, and the writers append to the caller's stream passed
	/// by ref.
	/// </summary>
	internal class EZAGFunction
	{
		/// <summary>
		/// Walks the payments in the order GetPaymentsForBank returns them and closes a group only
		/// when the next payment's key differs. Payments with the same key that are not adjacent
		/// therefore end up in separate groups, each with its own header, sequence and total.
		/// </summary>
		public static void BuildEZAGStream(string valnerelClearingNo, out string strEZAGStream, out DataTable paymentTable)
		{
			strEZAGStream = string.Empty;
			int nSequence = 0;
			int nSequenceInGroup = 0;
			decimal groupAmount = 0;
			int nItems = 0;
			string groupCurrency = string.Empty;
			string groupLast = string.Empty;
			DateTime groupTermin = DateTime.MinValue;
			string groupInfo = string.Empty;

			paymentTable = PaymentRequestBag.CreateDTAFeedbackTable();

			IEnumerable<VWPayPayment> l_vwp;
			l_vwp = VWPayPayment.GetPaymentsForBank(valnerelClearingNo);
			foreach (VWPayPayment vwp in l_vwp)
			{
				Constants.PaymentType nType = (Constants.PaymentType)Enum.Parse(typeof(Constants.PaymentType), vwp.PaymentType.ToString());
				// The due date is compared raw, while the stored value has gone through
				// GetSafeDateTime. On the first payment groupLast is empty, so a new group always
				// starts.
				if (groupLast != vwp.Number || groupTermin != vwp.PayDueDate || groupCurrency != vwp.Currency)
				{
					// Skipped on the first group, because no previous group is open. Otherwise the
					// previous group is totalled before its counters are reset and a new header is
					// written.
					if (groupLast.Length > 0)
					{
						WriteTotalrecord(ref strEZAGStream, groupLast, groupTermin, groupCurrency, nSequence, nItems, groupAmount);
						nItems = 0;
						groupAmount = 0;
					}
					groupLast = vwp.Number;
					groupTermin = Utilities.GetSafeDateTime(vwp.PayDueDate) ;
					groupCurrency = vwp.Currency;
					// Each group advances the persisted counter, so one run with three groups uses
					// three consecutive values.
					nSequence = GetNextEZAGSequence();
					WriteKopfrecord(ref strEZAGStream, groupLast, groupTermin, nSequence);
					nSequenceInGroup = 0;
				}
				// The in-group number becomes the six-digit running number in the control area and
				// column 1 of the feedback row. The count and the amount feed the total record.
				nSequenceInGroup++;
				groupAmount += Utilities.GetSafeDecimal(vwp.Amount);
				nItems ++;

				// A payment type with no case here writes no detail record, but it has already
				// been added to the group count and amount, and it still gets a feedback row.
				switch (nType)
				{
					case Constants.PaymentType.esr:
						WriteESR(vwp, ref strEZAGStream, groupLast, groupTermin, nSequence, nSequenceInGroup);
						break;
					case Constants.PaymentType.bills:
						// Bills with a positive bank clearing number or a Swiss IBAN are written
						// as domestic bank payments (TxArt 27). All others go out as orange-slip
						// records (TxArt 22).
						if (Utilities.GetSafeInt(vwp.BankBC) > 0 || IBANFunc.IsIBAN(vwp.BenAccount, true) == IBANType.Switzerland)
						{
							WriteBankInland(vwp, ref strEZAGStream, Constants.PaymentType.bank, groupLast, groupTermin, nSequence, nSequenceInGroup);
						}
						else
						{
							WriteES(vwp, ref strEZAGStream, groupLast, groupTermin, nSequence, nSequenceInGroup);
						}
						break;
					case Constants.PaymentType.bank:
					case Constants.PaymentType.doubtful:
						WriteBankInland(vwp, ref strEZAGStream, nType, groupLast, groupTermin, nSequence, nSequenceInGroup);
						break;
					case Constants.PaymentType.postcash:
						WritePostCashGiro(vwp, ref strEZAGStream, nType, groupLast, groupTermin, nSequence, nSequenceInGroup);
						break;
					case Constants.PaymentType.postcashplus:
					case Constants.PaymentType.postgiroplus:
					case Constants.PaymentType.postgiro:
						WritePostBankGiro(vwp, ref strEZAGStream, nType, groupLast, groupTermin, nSequence, nSequenceInGroup);
						break;
				}
				// The row layout assumes the table from CreateDTAFeedbackTable has at least ten
				// columns. Column 2 carries groupInfo, which stays empty, and column 7 uses
				// DueDate rather than the PayDueDate used for grouping.
				DataRow paymentRow = paymentTable.NewRow();
				paymentRow[0] = vwp.PaymentId;
				paymentRow[1] = nSequenceInGroup;
				paymentRow[2] = groupInfo;
				paymentRow[3] = nType.ToString();
				paymentRow[4] = vwp.Currency;
				paymentRow[5] = vwp.GetBeneficiaryAddress().ToUnstructuredAddress().AddressLine1;
				paymentRow[6] = vwp.Amount;
				paymentRow[7] = vwp.DueDate;
				paymentRow[8] = vwp.BenAccount;
				paymentRow[9] = paymentRow[9] = String.Empty;
				paymentTable.Rows.Add(paymentRow);
			}

			nSequenceInGroup++;

			// Closes the last group. If no payments were returned, the stream stays empty and the
			// table has no rows.
			if (groupLast != String.Empty)
				WriteTotalrecord(ref strEZAGStream, groupLast, groupTermin, groupCurrency, nSequence, nItems, groupAmount);

		}
		/// <summary>
		/// Keeps the value in 1..99 so it fits the two-digit field. A stored value of 99 becomes
		/// 100 and wraps to 1, and a negative stored value is treated as 0 and yields 1. The new
		/// value is written back before it is returned.
		/// </summary>
		public static int GetNextEZAGSequence()
		{
			int nSequence = GlobalSettings.GetProfileInt("Transfer", "EZAGSequence", 0);
			if (nSequence < 0)
				nSequence = 0;
			nSequence ++;
			if (nSequence > 99)
				nSequence = 1;
			GlobalSettings.WriteProfileString("Transfer", "EZAGSequence", nSequence.ToString());
			return nSequence;
		}
		/// <summary>
		/// A header is the control area with TxArt 0 and running number 0, followed by 650 spaces.
		/// </summary>
		public static void WriteKopfrecord(ref string strEZAGStream, string strLast, DateTime dtTermin, int nEZAGSequence)
		{
			WriteKontrollbereich(ref strEZAGStream, strLast, dtTermin, nEZAGSequence, 0, 0, false);

			const string strInfo = "";

			strEZAGStream += strInfo.PadRight(650);
			strEZAGStream += Environment.NewLine;
		}
		public static void WriteKontrollbereich(
			ref string strEZAGStream, 
			string strGroupLast, DateTime groupTermin, int nEZAGSequence, int nTxArt, int nLaufnummer, bool bSalaer)
		{
			string strInfo;
			// Only the very first record of the stream gets the 505 prefix. Every later record,
			// including later group headers, gets 036, so the stream must be empty when the first
			// header is written.
			if (strEZAGStream.Length == 0)
				strInfo = "505";
			else
				strInfo = "036";
			strInfo += groupTermin.ToString("yyMMdd");
			strInfo += 1.ToString("000000");
			// For a Swiss IBAN, the nine characters from offset 12 of its transfer format replace
			// the account before it is formatted with TransferFormatPK. The same value is written
			// twice.
			if (IBANFunc.IsIBAN(strGroupLast,true) == IBANType.Switzerland)
			{
				strGroupLast = IBANFunc.TransferFormat(strGroupLast).Substring(12,9);
			}
			string strV11 = ESRFunc.TransferFormatPK(strGroupLast);
			strInfo += strV11; // TP Teilnehmer
			strInfo += strV11; // TA Kunden Code
			strInfo += string.Format("{0:00}", nEZAGSequence);
			strInfo += string.Format("{0:00}", nTxArt);
			strInfo += string.Format("{0:000000}", nLaufnummer);
			strInfo += "00";
			strInfo += bSalaer ? "1" : "0";
			strInfo += "0000";
			strEZAGStream += strInfo;

		}

		/// <summary>
		/// Uses TxArt 97 and running number 999999. An empty currency defaults to CHF.
		/// </summary>
		public static void WriteTotalrecord(ref string strEZAGStream, string strLast, DateTime dtTermin, string currency, int nEZAGSequence, int anzahl, decimal betrag)
		{
			WriteKontrollbereich(ref strEZAGStream, strLast, dtTermin, nEZAGSequence, 97, 999999, false);
			if (currency.Length == 0)
				currency = "CHF";
			string strInd;

			strInd = currency;
			strInd.PadRight(3);
			strInd += string.Format("{0:000000}", anzahl);
			// The amount is turned into cents by dropping the culture's decimal separator. For
			// example, 1234.5 becomes "1234.50", then "123450", then "0000000123450".
			strInd += string.Format("{0:0.00}", betrag).Replace(Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator,"").PadLeft(13,'0');
			// Appends 14 blocks of 22 zeros, 308 characters in all.
			for (int i=0; i<14;i++)
			{
				strInd += string.Empty.PadLeft(22,'0');
			}
			// Unlike the detail records, the total body is only padded, not cut, to 650
			// characters.
			strInd = strInd.PadRight(650);
			strInd += Environment.NewLine;
			strEZAGStream += strInd;
		}

		/// <summary>
		/// Writes a TxArt 28 record. Its amount field holds 11 integer digits and 2 decimals with
		/// the separator removed, for example 1234.5 becomes "0000000123450".
		/// </summary>
		public static void WriteESR(VWPayPayment vwp, 
			ref string strEZAGStream, 
			string strGroupLast, DateTime groupTermin, int nEZAGSequence, int nSequence)
		{
			WriteKontrollbereich(ref strEZAGStream, strGroupLast, groupTermin,  nEZAGSequence, 28, nSequence, false);

			string strInd;
			strInd = vwp.Currency;

			string strBetrag = String.Format("{0:00000000000.00}", vwp.Amount);
			strBetrag = strBetrag.Replace(Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator, "");
			strInd += strBetrag;
			strInd += " ";
			strInd += vwp.Currency;
			strInd += "CH";
			strInd += "  ";
			strInd += ESRFunc.TransferFormatTN(vwp.BenAccount);
			// PadLeft only pads, so a reference longer than 27 characters widens this field
			// instead of being cut.
			strInd += vwp.ComReference.PadLeft(27,'0');
			strBetrag = vwp.GetBeneficiaryAddress().ToDisplayText(", ");
			strBetrag = LimitLine(strBetrag, 35);
			strInd += strBetrag;

			// LimitLine pads or truncates the body to exactly 650 characters, so fields that
			// overflow push the trailing address text out of the record.
			strInd = LimitLine(strInd, 650);
			strInd += Environment.NewLine;

			strEZAGStream += strInd;
		}

		public static void WriteES(VWPayPayment vwp, 
			ref string strEZAGStream, 
			string strGroupLast, DateTime groupTermin, int nEZAGSequence, int nSequence)
		{
			// Bit 1 of Flag sets the salary indicator in the control area. The same rule applies
			// in WriteBankInland.
			WriteKontrollbereich(ref strEZAGStream, strGroupLast, groupTermin,  nEZAGSequence, 22, nSequence, (Utilities.GetSafeInt(vwp.Flag) & 1) == 1);

			string strInd;
			strInd = vwp.Currency;

			string strBetrag = String.Format("{0:00000000000.00}", vwp.Amount);
			strBetrag = strBetrag.Replace(Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator, "");
			strInd += strBetrag;
			strInd += " ";
			strInd += vwp.Currency;
			strInd += "CH";
			strInd += ESRFunc.TransferFormatPK(vwp.BenAccount);
			strInd += string.Empty.PadRight(6);
			strInd += string.Empty.PadRight(35);
			string pc = string.Empty;
			string country = string.Empty;
			UnstructuredAddress address = vwp.GetBeneficiaryAddress().ToUnstructuredAddress();
			string line1 = address.AddressLine1;
			string line2 = address.AddressLine2;
			string line3 = address.AddressLine3;
			string line4 = address.AddressLine4;
			Utilities.StackAdressePO(ref line1, ref line2, ref line3, ref line4, ref pc, ref country);

			strBetrag = LimitLine(line1, 35);
			strInd += strBetrag;
			strInd += LimitLine(line2, 35);
			strInd += LimitLine(line3, 35);
			strInd += LimitLine(pc, 10);
			strInd += LimitLine(country, 25);
			strInd += string.Empty.PadRight(140);
			// CRLF is replaced first so that a Windows line break becomes one space rather than
			// two. Any lone LF or CR left over is then replaced too.
			strBetrag = vwp.Message.Replace("\r\n"," "); 
			strBetrag = strBetrag.Replace("\n"," "); 
			strBetrag = strBetrag.Replace("\r"," "); 
			strBetrag = LimitLine(strBetrag, 140);
			strInd += strBetrag;
			strInd += string.Empty.PadRight(4);
			strInd += string.Empty.PadRight(140);
			strInd = LimitLine(strInd, 650);
			strInd += Environment.NewLine;

			strEZAGStream += strInd;
		}

		public static void WriteBankInland(VWPayPayment vwp, 
			ref string strEZAGStream, Constants.PaymentType type,
			string strGroupLast, DateTime dtTermin, int nEZAGSequence, int nSequence)
		{
			// TxArt 27 is used for bank payments and TxArt 24 for doubtful ones.
			int nTXArt = 27;
			if (type == Constants.PaymentType.doubtful)
				nTXArt = 24;

			WriteKontrollbereich(ref strEZAGStream, strGroupLast, dtTermin,  nEZAGSequence, nTXArt, nSequence, (Utilities.GetSafeInt(vwp.Flag) & 1) == 1);
			string strInd;
			strInd = vwp.Currency;

			string strBetrag = String.Format("{0:00000000000.00}", vwp.Amount);
			strBetrag = strBetrag.Replace(Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator, "");
			strInd += strBetrag;
			strInd += " ";
			strInd += vwp.Currency;
			strInd += "CH";
			strBetrag = string.Empty;
			// For bank payments the field holds two spaces plus the clearing number right-padded
			// with zeros to six digits, so "235" becomes "  235000". If the clearing lookup
			// returns "0", the BIC is used instead. Doubtful payments leave this 15-character
			// field blank.
			if (type == Constants.PaymentType.bank)
			{
				string clearing = Payment.ClearingFromAccountOrDatabase(vwp.BenAccount, vwp.BankBC);
				if (clearing != "0")
					strBetrag = string.Format("  {0}", clearing.PadRight(6, '0'));
				else
					strBetrag = vwp.BankBIC;
			}
			strInd += strBetrag.PadRight(15);

			// Both branches fill 35 characters. A doubtful payment uses the last of them as a "1"
			// when bit 4 of Flag is set.
			if (type == Constants.PaymentType.bank)
			{
				strBetrag = IBANFunc.TransferFormat(vwp.BenAccount);
				strInd += strBetrag.PadRight(35);
			}
			else
			{
				strInd += string.Empty.PadRight(34);
				strInd += (Utilities.GetSafeInt(vwp.Flag) & 4) == 4 ? "1" : " ";
			}
			// The 140-space filler comes before the address for bank payments and after it for
			// doubtful ones.
			if (type == Constants.PaymentType.bank)
				strInd += string.Empty.PadRight(140);

			string pc = string.Empty;
			string country = string.Empty;
			UnstructuredAddress address = vwp.GetBeneficiaryAddress().ToUnstructuredAddress();
			string line1 = address.AddressLine1;
			string line2 = address.AddressLine2;
			string line3 = address.AddressLine3;
			string line4 = address.AddressLine4;
			Utilities.StackAdressePO(ref line1, ref line2, ref line3, ref line4, ref pc, ref country);
			strBetrag = LimitLine(line1, 35);
			strInd += strBetrag;
			strInd += LimitLine(line2, 35);
			strInd += LimitLine(line3, 35);
			strInd += LimitLine(pc, 10);
			strInd += LimitLine(country, 25);
			if (type == Constants.PaymentType.doubtful)
				strInd += string.Empty.PadRight(140);
			strBetrag = vwp.Message.Replace("\r\n"," "); 
			strBetrag = strBetrag.Replace("\n"," "); 
			strBetrag = strBetrag.Replace("\r"," "); 
			strBetrag = LimitLine(strBetrag, 140);
			strInd += strBetrag;

			strInd = LimitLine(strInd, 650);
			strInd += Environment.NewLine;
			strEZAGStream += strInd;

		}

		public static void WritePostCashGiro(VWPayPayment vwp, 
			ref string strEZAGStream, Constants.PaymentType type,
			string strGroupLast, DateTime dtTermin, int nEZAGSequence, int nSequence)
		{
			// BuildEZAGStream calls this only with postcash, so from there TxArt is 32, the
			// account is written and the U/N field is a blank.
			WriteKontrollbereich(ref strEZAGStream, strGroupLast, dtTermin,  nEZAGSequence, 
				type == Constants.PaymentType.postcash ? 32 : 34, nSequence, false);

			string strInd;
			strInd = vwp.Currency;

			string strBetrag = String.Format("{0:00000000000.00}", vwp.Amount);
			strBetrag = strBetrag.Replace(Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator, "");
			strInd += strBetrag;
			strInd += " ";
			strInd += vwp.Currency;
			strInd += vwp.Country.PadRight(2);
			strInd += string.Empty.PadRight(15);
			strBetrag = String.Empty;
			if (type == Constants.PaymentType.postcash)
				strBetrag = vwp.BenAccount;
			strInd += LimitLine(strBetrag, 35);
			string pc = string.Empty;
			string country = string.Empty;
			UnstructuredAddress address = vwp.GetBeneficiaryAddress().ToUnstructuredAddress();
			string line1 = address.AddressLine1;
			string line2 = address.AddressLine2;
			string line3 = address.AddressLine3;
			string line4 = address.AddressLine4;
			Utilities.StackAdressePO(ref line1, ref line2, ref line3, ref line4, ref pc, ref country);
			strBetrag = LimitLine(line1, 35);
			strInd += strBetrag;
			strInd += LimitLine(line2, 35);
			strInd += LimitLine(line3, 35);
			strInd += LimitLine(pc, 10);
			strInd += LimitLine(country, 25);
			strInd += string.Empty.PadRight(140);
			// Only Environment.NewLine is replaced here, so a lone CR or LF in the message stays
			// in the record.
			strInd += LimitLine(vwp.Message.Replace(Environment.NewLine," "), 140);
			// Bit 8 of Flag selects the OUR charge code, otherwise BEN.
			strInd += (Utilities.GetSafeInt(vwp.Flag) & 8) == 8 ? "OUR" : "BEN" ;
			strInd += type== Constants.PaymentType.postgiro ? (Utilities.GetSafeInt(vwp.Flag) & 2) == 2 ? "U" : "N" : " ";
			strInd += string.Empty.PadRight(140);

			strInd = LimitLine(strInd, 650);
			strInd += Environment.NewLine;
			strEZAGStream += strInd;
		}

		/// <summary>
		/// Writes a TxArt 38 record with the bank's address block followed by the beneficiary's
		/// address block, each placed after the BIC and IBAN.
		/// </summary>
		public static void WritePostGiroPlus(VWPayPayment vwp, 
			ref string strEZAGStream, 
			string strGroupLast, DateTime dtTermin, int nEZAGSequence, int nSequence)
		{
			WriteKontrollbereich(ref strEZAGStream, strGroupLast, dtTermin,  nEZAGSequence, 38, nSequence, false);

			string strInd;
			strInd = vwp.Currency;

			string strBetrag = String.Format("{0:00000000000.00}", vwp.Amount);
			strBetrag = strBetrag.Replace(Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator, "");
			strInd += strBetrag;
			strInd += " ";
			strInd += vwp.Currency;
			strInd += string.Empty.PadRight(2);
			strInd += vwp.BankBIC.PadRight(15);
			strInd += IBANFunc.TransferFormat(vwp.BenAccount).PadRight(35);
			UnstructuredAddress address = vwp.GetBankAddress().ToUnstructuredAddress();
			string pc = string.Empty;
			string country = string.Empty;
			string line1 = address.AddressLine1;
			string line2 = address.AddressLine2;
			string line3 = address.AddressLine3;
			string line4 = address.AddressLine4;
			Utilities.StackAdressePO(ref line1, ref line2, ref line3, ref line4, ref pc, ref country);
			strInd += LimitLine(line1, 35);
			strInd += LimitLine(line2, 35);
			strInd += LimitLine(line3, 35);
			strInd += LimitLine(pc, 10);
			strInd += LimitLine(country, 25);
			address = vwp.GetBeneficiaryAddress().ToUnstructuredAddress();
			pc = string.Empty;
			country = string.Empty;
			line1 = address.AddressLine1;
			line2 = address.AddressLine2;
			line3 = address.AddressLine3;
			line4 = address.AddressLine4;
			Utilities.StackAdressePO(ref line1, ref line2, ref line3, ref line4, ref pc, ref country);
			strInd += LimitLine(line1, 35);
			strInd += LimitLine(line2, 35);
			strInd += LimitLine(line3, 35);
			strInd += LimitLine(pc, 10);
			strInd += LimitLine(country, 25);
			strInd += LimitLine(vwp.Message.Replace(Environment.NewLine," "), 140);
			strInd += "   ";
			strInd += " ";
			strInd += string.Empty.PadRight(140);
			strInd = LimitLine(strInd, 650);
			strInd += Environment.NewLine;

			strEZAGStream += strInd;

		}

		/// <summary>
		/// Returns true only if all of these hold: IsIBAN classifies the account as Switzerland,
		/// its first two characters are neither "CH" nor "LI", the currency is EUR and a BIC is
		/// given. The Substring calls run only after the IBAN check passes.
		/// </summary>
		public static bool IsGIP(string strKonto, string strWaehrung, string strBIC)
		{
			bool retVal = false;

			if(IBANFunc.IsIBAN(strKonto)== IBANType.Switzerland
				&& strKonto.Substring(0,2) != "CH"
				&& strKonto.Substring(0,2) != "LI"
				&& strWaehrung == "EUR"
				&& strBIC != string.Empty)

				retVal = true;

			return retVal;
		}
		public static void WritePostBankGiro(VWPayPayment vwp, 
			ref string strEZAGStream, Constants.PaymentType type,
			string strGroupLast, DateTime dtTermin, int nEZAGSequence, int nSequence)
		{

			// nTXArt is set to 37 here, so every check on it below writes the country code, the
			// OUR/BEN charge code from bit 8 and the U/N flag from bit 2.
			int nTXArt = 37; // auslandpostgiro für EndtegBC
			WriteKontrollbereich(ref strEZAGStream, strGroupLast, dtTermin,  nEZAGSequence, 
				nTXArt, nSequence, false);

			string strInd;
			strInd = vwp.Currency;

			string strBetrag = String.Format("{0:00000000000.00}", vwp.Amount);
			strBetrag = strBetrag.Replace(Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator, "");
			strInd += strBetrag;
			strInd += " ";
			strInd += vwp.Currency;
			if (nTXArt == 37) // auslandpostgiro für EndtegBC
				strInd += vwp.Country.PadRight(2);
			else
				strInd += string.Empty.PadRight(2);
			// A BIC shorter than 8 characters, including an empty one, is replaced by the bank
			// account. Unlike the IBAN on the next line, this field is padded but not cut.
			strInd += vwp.BankBIC.Length < 8 ? vwp.BankAccount.PadRight(15) : vwp.BankBIC.PadRight(15) ;
			strInd += LimitLine(IBANFunc.TransferFormat(vwp.BenAccount), 35);
			string pc = string.Empty;
			string country = string.Empty;
			UnstructuredAddress address = vwp.GetBankAddress().ToUnstructuredAddress();
			string line1 = address.AddressLine1;
			string line2 = address.AddressLine2;
			string line3 = address.AddressLine3;
			string line4 = address.AddressLine4;
			Utilities.StackAdressePO(ref line1, ref line2, ref line3, ref line4, ref pc, ref country);
			strInd += LimitLine(line1, 35);
			strInd += LimitLine(line2, 35);
			strInd += LimitLine(line3, 35);
			strInd += LimitLine(pc, 10);
			strInd += LimitLine(country, 25);
			pc = string.Empty;
			country = string.Empty;
			UnstructuredAddress address2 = vwp.GetBeneficiaryAddress().ToUnstructuredAddress();
			line1 = address2.AddressLine1;
			line2 = address2.AddressLine2;
			line3 = address2.AddressLine3;
			line4 = address2.AddressLine4;
			Utilities.StackAdressePO(ref line1, ref line2, ref line3, ref line4, ref pc, ref country);
			strInd += LimitLine(line1, 35);
			strInd += LimitLine(line2, 35);
			strInd += LimitLine(line3, 35);
			strInd += LimitLine(pc, 10);
			strInd += LimitLine(country, 25);
			strInd += LimitLine(vwp.Message.Replace(Environment.NewLine," "), 140);
			if (nTXArt == 37) // auslandpostgiro für EndtegBC
				strInd += (Utilities.GetSafeInt(vwp.Flag) & 8) == 8 ? "OUR" : "BEN" ;
			else
				strInd += "   ";
			if (nTXArt == 37)
				strInd += (Utilities.GetSafeInt(vwp.Flag) & 2) == 2 ? "U" : "N";
			else
				strInd += " ";
			strInd += string.Empty.PadRight(140);
			strInd = LimitLine(strInd, 650);
			strInd += Environment.NewLine;

			strEZAGStream += strInd;
		}
		/// <summary>
		/// Pads with spaces and then cuts, so the result is always exactly length characters. For
		/// example, "ABC" with length 5 gives "ABC  ", and "ABCDEFG" gives "ABCDE". A null line
		/// throws.
		/// </summary>
		public static string LimitLine(string line, int length)
		{
			return line.PadRight(length).Substring(0,length);
		}

	}
}
