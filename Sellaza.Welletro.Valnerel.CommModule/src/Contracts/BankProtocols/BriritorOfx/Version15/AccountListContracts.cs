/*
 * Builds the OFX account-information request and holds the shape of its answer.
 * AccountListRequest.ToString wraps the embedded sign-on block and an ACCTINFORQ that carries the
 * transaction id and the DTACCTUP value. ToLogString emits the same text, except that the sign-on
 * part comes from its log variant. The answer side is plain data: a result pairs an outcome with a
 * response, and that response holds a status and a list of account entries. Each entry holds a
 * description plus bank, currency and balance strings.
 */
using System.Collections.Generic;
using System.Text;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version15
{
	public class AccountListRequest
	{
		/// <summary>
		/// Creates the sign-on block up front so both text methods can call into it; setting it to
		/// null later makes them throw.
		/// </summary>
		public AccountListRequest()
		{
			SignOnRequest = new SignOnRequest();
		}

		public SignOnRequest SignOnRequest { get; set; }
		public string TransactionId { get; set; }
		public string DtAccTup { get; set; }

		public override string ToString()
		{
			var xmlTemplate = new StringBuilder();
			xmlTemplate.AppendLine("<OFX>");
			xmlTemplate.AppendLine("<SIGNONMSGSRQV2>");
			xmlTemplate.Append(SignOnRequest.ToString());
			xmlTemplate.AppendLine("</SIGNONMSGSRQV2>");
			xmlTemplate.AppendLine("<SIGNUPMSGSRQV1>");
			xmlTemplate.AppendLine("<ACCTINFOTRNRQ>");
			// TRNUID and DTACCTUP are leaf elements with no closing tag, in the SGML style of OFX.
			// A null value leaves the element empty, because String.Format writes a null argument
			// as an empty string.
			xmlTemplate.AppendFormat("<TRNUID>{0}", TransactionId);
				xmlTemplate.AppendLine();
			xmlTemplate.AppendLine("<ACCTINFORQ>");

			xmlTemplate.AppendFormat("<DTACCTUP>{0}",DtAccTup );
				xmlTemplate.AppendLine();
			// BALLIST is written as the fixed value Y; no property controls it.
			xmlTemplate.AppendLine("<BALLIST>Y");
			xmlTemplate.AppendLine("</ACCTINFORQ>");
			xmlTemplate.AppendLine("</ACCTINFOTRNRQ>");
			xmlTemplate.AppendLine("</SIGNUPMSGSRQV1>");
			xmlTemplate.AppendLine("</OFX>");
			return xmlTemplate.ToString();
		}

				/// <summary>
				/// The output differs from ToString only in the sign-on block, which is taken from
				/// SignOnRequest.ToLogString.
				/// </summary>
				public string ToLogString()
		{
			var xmlTemplate = new StringBuilder();
			xmlTemplate.AppendLine("<OFX>");
			xmlTemplate.AppendLine("<SIGNONMSGSRQV2>");
			xmlTemplate.Append(SignOnRequest.ToLogString());
			xmlTemplate.AppendLine("</SIGNONMSGSRQV2>");
			xmlTemplate.AppendLine("<SIGNUPMSGSRQV1>");
			xmlTemplate.AppendLine("<ACCTINFOTRNRQ>");
			xmlTemplate.AppendFormat("<TRNUID>{0}", TransactionId);
				xmlTemplate.AppendLine();
			xmlTemplate.AppendLine("<ACCTINFORQ>");

			xmlTemplate.AppendFormat("<DTACCTUP>{0}",DtAccTup );
				xmlTemplate.AppendLine();
			xmlTemplate.AppendLine("<BALLIST>Y");
			xmlTemplate.AppendLine("</ACCTINFORQ>");
			xmlTemplate.AppendLine("</ACCTINFOTRNRQ>");
			xmlTemplate.AppendLine("</SIGNUPMSGSRQV1>");
			xmlTemplate.AppendLine("</OFX>");
			return xmlTemplate.ToString();
		}
	}



	public class AccountListResponse
	{
		public STATUS Status { get; set; }
		public List<AcctInfo> AcctInfoList { get; set; }
	}

	


	public class AccountListResult
	{
		public Result Result { get; set; }
		public AccountListResponse Response { get; set; }
	}

	public class AcctInfo
	{
		public string Desc { get; set; }
		public BankAcctInfo BankAcctInfo { get; set; }
	}
	
	public class BankAcctInfo
	{
		public BankAcctFrom BankAcctFrom { get; set; }
		public BriritorBankAccount BriritorBankAccount { get; set; }
	}
	
	public class BankAcctFrom
	{
		public string BriritorCurDef { get; set; }
		public string BankId { get; set; }
		public string AcctId { get; set; }
		public string AcctType2 { get; set; }
 }
	
	
	public class BriritorBankAccount
	{
		public string Name { get; set; }
		public string BriritorCurrentBalance { get; set; }
		public string BriritorBalOnValueDate { get; set; }
	}
}
