/*
 * Builds the OFX bank statement request for one account and one date range. ToString nests the
 * sign-on block inside SIGNONMSGSRQV2, then places a STMTRQ with BANKACCTFROM and INCTRAN inside
 * the bank message set. ToLogString produces the same text, except that the sign-on block comes
 * from its masked log variant. The constructor creates the sign-on block; the caller sets every
 * other value before either method runs.
 */
using System;
using System.Text;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version15.AccountStmt
{
	public class AccountStatementDownloadRequest
	{
		public AccountStatementDownloadRequest()
		{
			SignOnRequest = new SignOnRequest();
		}
		public SignOnRequest SignOnRequest { get; set; }
		public string TransactionId { get; set; }
		public string BankId { get; set; }
		public string AccountId { get; set; }
		public DateTime DtStart { get; set; }
		public DateTime DtEnd { get; set; }

		public override string ToString()
		{
			var xmlTemplate = new StringBuilder();
			// Both variants begin with an empty line before the OFX tag.
			xmlTemplate.AppendLine();
			xmlTemplate.AppendLine("<OFX>");
			xmlTemplate.AppendLine("<SIGNONMSGSRQV2>");
			var signOnRequest = SignOnRequest.ToString();
			xmlTemplate.Append(signOnRequest);
			xmlTemplate.AppendLine("</SIGNONMSGSRQV2>");
			xmlTemplate.AppendLine("<BANKMSGSRQV2>");
			xmlTemplate.AppendLine("<STMTTRNRQ>");
			xmlTemplate.AppendFormat("<TRNUID>{0}", TransactionId);
				xmlTemplate.AppendLine();
			xmlTemplate.AppendLine("<STMTRQ>");
			xmlTemplate.AppendLine("<BANKACCTFROM>");
			xmlTemplate.AppendFormat("<BANKID>{0}", BankId);
				xmlTemplate.AppendLine();
			xmlTemplate.AppendFormat("<ACCTID>{0}", AccountId);
				xmlTemplate.AppendLine();
			// Account type is fixed to CHECKING whatever account is requested, and INCLUDE is
			// likewise fixed to ALL_TRANSACTIONS.
			xmlTemplate.AppendLine("<ACCTTYPE2>CHECKING");	
			xmlTemplate.AppendLine("</BANKACCTFROM>");
			xmlTemplate.AppendLine("<INCTRAN>");
			// Dates keep only year, month and day, written as eight digits in yyyyMMdd order. The
			// time of day is dropped, so two values on the same day give the same element. An
			// unset DtStart or DtEnd holds DateTime.MinValue, which still formats to eight digits.
			xmlTemplate.AppendFormat("<DTSTART>{0}", DtStart.ToString("yyyyMMdd"));
				xmlTemplate.AppendLine();
			xmlTemplate.AppendFormat("<DTEND>{0}", DtEnd.ToString("yyyyMMdd"));
				xmlTemplate.AppendLine();
			xmlTemplate.AppendLine("<INCLUDE>ALL_TRANSACTIONS");	
			xmlTemplate.AppendLine("</INCTRAN>");
			xmlTemplate.AppendLine("</STMTRQ>");
			xmlTemplate.AppendLine("</STMTTRNRQ>");
			xmlTemplate.AppendLine("</BANKMSGSRQV2>");
			xmlTemplate.AppendLine("</OFX>");
			return xmlTemplate.ToString();
		}

		        /// <summary>
		        /// Differs from ToString only in the sign-on block; bank id, account id and both
		        /// dates appear unmasked.
		        /// </summary>
		        public string ToLogString()
		{
			var xmlTemplate = new StringBuilder();
			xmlTemplate.AppendLine();
			xmlTemplate.AppendLine("<OFX>");
			xmlTemplate.AppendLine("<SIGNONMSGSRQV2>");
			var signOnRequest = SignOnRequest.ToLogString();
			xmlTemplate.Append(signOnRequest);
			xmlTemplate.AppendLine("</SIGNONMSGSRQV2>");
			xmlTemplate.AppendLine("<BANKMSGSRQV2>");
			xmlTemplate.AppendLine("<STMTTRNRQ>");
			xmlTemplate.AppendFormat("<TRNUID>{0}", TransactionId);
				xmlTemplate.AppendLine();
			xmlTemplate.AppendLine("<STMTRQ>");
			xmlTemplate.AppendLine("<BANKACCTFROM>");
			xmlTemplate.AppendFormat("<BANKID>{0}", BankId);
				xmlTemplate.AppendLine();
			xmlTemplate.AppendFormat("<ACCTID>{0}", AccountId);
				xmlTemplate.AppendLine();
			xmlTemplate.AppendLine("<ACCTTYPE2>CHECKING");	
			xmlTemplate.AppendLine("</BANKACCTFROM>");
			xmlTemplate.AppendLine("<INCTRAN>");
			xmlTemplate.AppendFormat("<DTSTART>{0}", DtStart.ToString("yyyyMMdd"));
				xmlTemplate.AppendLine();
			xmlTemplate.AppendFormat("<DTEND>{0}", DtEnd.ToString("yyyyMMdd"));
				xmlTemplate.AppendLine();
			xmlTemplate.AppendLine("<INCLUDE>ALL_TRANSACTIONS");	
			xmlTemplate.AppendLine("</INCTRAN>");
			xmlTemplate.AppendLine("</STMTRQ>");
			xmlTemplate.AppendLine("</STMTTRNRQ>");
			xmlTemplate.AppendLine("</BANKMSGSRQV2>");
			xmlTemplate.AppendLine("</OFX>");
			return xmlTemplate.ToString();
		}
	}
}
