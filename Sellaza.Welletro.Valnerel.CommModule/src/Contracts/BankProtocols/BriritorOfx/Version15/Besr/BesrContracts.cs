/*
 * Covers a two-step inpayment exchange in OFX. First, a list request asks for the available files
 * of one type for an account; then a file request fetches one of them by its identifier.
 * BesrFileListRequest writes a PMTSYNCRQ and BesrFileRequest writes a PMTRQ, both inside the
 * bill-pay message set after the sign-on block. An info entry from the list answer holds a
 * BRIRITOR_BESRID object of the same type that the file request serializes. The account aggregate
 * comes from the statement namespace and is appended through its own ToString.
 */
using System.Collections.Generic;
using System.Text;    
using AcctStmt = Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version15.AccountStmt;
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version15.Besr
{
	/// <summary>
	/// Holds a list of inpayment info entries together with a bank id and an account id.
	/// </summary>
	public class BesrFileList
	{
		public string AccountId { get; set; }
		public string BankId { get; set; }
		public List<BRIRITOR_BESRINFO> BesrInfoList { get; set; }
	}
		
	
	public class BesrFileListRequest
	{
		/// <summary>
		/// Only the sign-on block is created here. BANKACCTFROM stays null until it is set, and
		/// both text methods throw on a null BANKACCTFROM.
		/// </summary>
		public BesrFileListRequest()
		{
			SignOnRequest =  new SignOnRequest();
		}

		public SignOnRequest SignOnRequest { get; set; }
		public string TOKEN2 { get; set; }
		public string BRIRITOR_BESRTYPE { get; set; }
		public AcctStmt.BANKACCTFROM BANKACCTFROM { get; set; }

		/// <summary>
		/// Property names with an underscore map to tag names with a dot, so BRIRITOR_BESRTYPE is
		/// written as BRIRITOR.BESRTYPE.
		/// </summary>
		public override string ToString()
		{
			var xmlTemplate = new StringBuilder();
			xmlTemplate.AppendLine();
			xmlTemplate.AppendLine("<OFX>");
			xmlTemplate.AppendLine("<SIGNONMSGSRQV2>");
			xmlTemplate.Append(SignOnRequest.ToString());
			xmlTemplate.AppendLine("</SIGNONMSGSRQV2>");
			xmlTemplate.AppendLine("<BILLPAYMSGSRQV2>");
			xmlTemplate.AppendLine("<PMTSYNCRQ>");
			xmlTemplate.AppendFormat("<TOKEN2>{0}", TOKEN2);
				xmlTemplate.AppendLine();
			xmlTemplate.AppendFormat("<BRIRITOR.BESRTYPE>{0}", BRIRITOR_BESRTYPE);
				xmlTemplate.AppendLine();
			// The account aggregate's text is appended as-is, so its own line endings decide
			// whether the closing PMTSYNCRQ tag starts on a new line.
			xmlTemplate.Append(BANKACCTFROM.ToString());					
			xmlTemplate.AppendLine("</PMTSYNCRQ>");	
			xmlTemplate.AppendLine("</BILLPAYMSGSRQV2>");	
			xmlTemplate.AppendLine("</OFX>");	
			return xmlTemplate.ToString();
		}

				/// <summary>
				/// Masks only the sign-on part; TOKEN2, the inpayment type and the account
				/// aggregate appear exactly as in ToString.
				/// </summary>
				public string ToLogString()
		{
			var xmlTemplate = new StringBuilder();
			xmlTemplate.AppendLine();
			xmlTemplate.AppendLine("<OFX>");
			xmlTemplate.AppendLine("<SIGNONMSGSRQV2>");
			xmlTemplate.Append(SignOnRequest.ToLogString());
			xmlTemplate.AppendLine("</SIGNONMSGSRQV2>");
			xmlTemplate.AppendLine("<BILLPAYMSGSRQV2>");
			xmlTemplate.AppendLine("<PMTSYNCRQ>");
			xmlTemplate.AppendFormat("<TOKEN2>{0}", TOKEN2);
				xmlTemplate.AppendLine();
			xmlTemplate.AppendFormat("<BRIRITOR.BESRTYPE>{0}", BRIRITOR_BESRTYPE);
				xmlTemplate.AppendLine();
			xmlTemplate.Append(BANKACCTFROM.ToString());					
			xmlTemplate.AppendLine("</PMTSYNCRQ>");	
			xmlTemplate.AppendLine("</BILLPAYMSGSRQV2>");	
			xmlTemplate.AppendLine("</OFX>");	
			return xmlTemplate.ToString();
		}
	}
		

	/// <summary>
	/// Answer to the list request: an outcome plus the info entries; the list stays null unless it
	/// is set.
	/// </summary>
	public class BesrFileListResponse
	{
		public Result Result { get; set; }
		public List<BRIRITOR_BESRINFO> BesrInfoList { get; set; }
	}
	
	
	/// <summary>
	/// Fetches one inpayment file. BRIRITOR_BESRID identifies the file and is normally taken from an
	/// entry of the list answer. It is not created by the constructor.
	/// </summary>
	public class BesrFileRequest
	{
		public BesrFileRequest()
		{
			SignOnRequest = new SignOnRequest();
		}
		public SignOnRequest SignOnRequest {get;set;}
		public string TRNUID { get; set; }
		public string PMTTYPE { get; set; }
		public BRIRITOR_BESRID BRIRITOR_BESRID { get; set; }

		/// <summary>
		/// The transaction id goes into TRNUID, and the file is identified solely by the serialized
		/// BRIRITOR_BESRID aggregate inside PMTINFO2.
		/// </summary>
		public override string ToString()
		{
			var xmlTemplate = new StringBuilder();
			xmlTemplate.AppendLine();
			xmlTemplate.AppendLine("<OFX>");
			xmlTemplate.AppendLine("<SIGNONMSGSRQV2>");
			var signOnRequest = SignOnRequest.ToString();
			xmlTemplate.Append(signOnRequest);
			xmlTemplate.AppendLine("</SIGNONMSGSRQV2>");
			xmlTemplate.AppendLine("<BILLPAYMSGSRQV2>");
			xmlTemplate.AppendLine("<PMTTRNRQ>");
			xmlTemplate.AppendFormat("<TRNUID>{0}", TRNUID);
				xmlTemplate.AppendLine();
			xmlTemplate.AppendLine("<PMTRQ>");
			xmlTemplate.AppendLine("<PMTINFO2>");
			// The payment type element carries the fixed value CHE.BESR.
			xmlTemplate.AppendLine("<PMTTYPE>CHE.BESR");
			xmlTemplate.Append(BRIRITOR_BESRID.ToString());	
			xmlTemplate.AppendLine("</PMTINFO2>");
			xmlTemplate.AppendLine("</PMTRQ>");
			xmlTemplate.AppendLine("</PMTTRNRQ>");
			xmlTemplate.AppendLine("</BILLPAYMSGSRQV2>");
			xmlTemplate.AppendLine("</OFX>");
			return xmlTemplate.ToString();
		}

				public string ToLogString()
		{
			var xmlTemplate = new StringBuilder();
			xmlTemplate.AppendLine();
			xmlTemplate.AppendLine("<OFX>");
			xmlTemplate.AppendLine("<SIGNONMSGSRQV2>");
			var signOnRequest = SignOnRequest.ToLogString();
			xmlTemplate.Append(signOnRequest);
			xmlTemplate.AppendLine("</SIGNONMSGSRQV2>");
			xmlTemplate.AppendLine("<BILLPAYMSGSRQV2>");
			xmlTemplate.AppendLine("<PMTTRNRQ>");
			xmlTemplate.AppendFormat("<TRNUID>{0}", TRNUID);
				xmlTemplate.AppendLine();
			xmlTemplate.AppendLine("<PMTRQ>");
			xmlTemplate.AppendLine("<PMTINFO2>");
			xmlTemplate.AppendLine("<PMTTYPE>CHE.BESR");
			xmlTemplate.Append(BRIRITOR_BESRID.ToString());	
			xmlTemplate.AppendLine("</PMTINFO2>");
			xmlTemplate.AppendLine("</PMTRQ>");
			xmlTemplate.AppendLine("</PMTTRNRQ>");
			xmlTemplate.AppendLine("</BILLPAYMSGSRQV2>");
			xmlTemplate.AppendLine("</OFX>");
			return xmlTemplate.ToString();
		}
	}


	/// <summary>
	/// BRIRITOR_BESRFILE holds the downloaded file content as a string.
	/// </summary>
	public class BesrFileResponse
	{
		public Result Result { get; set; }
		public string  BRIRITOR_BESRFILE { get; set; } 
	}
		
		
	/// <summary>
	/// One entry of the list answer. Amount, dates and order count are kept as strings, and no
	/// parsing happens here.
	/// </summary>
	public class BRIRITOR_BESRINFO
	{
		public string TRNAMT { get; set; }
		public string DTSTART { get; set; }
		public string DTEND { get; set; }
		public string BRIRITOR_BESRNAME { get; set; }
		public string BRIRITOR_NUMBEROFORDERS { get; set; }
		public BRIRITOR_BESRID BRIRITOR_BESRID { get; set; }
	}
	
	
	/// <summary>
	/// Identifies one inpayment file by type, file name, date, number and account; ToString turns
	/// it into the BRIRITOR.BESRID aggregate that the file request embeds.
	/// </summary>
	public class BRIRITOR_BESRID
	{
		public string BRIRITOR_BESRTYPE { get; set; }
		public string BRIRITOR_BESRFILENAME { get; set; }
		public string BRIRITOR_BESRDATE { get; set; }
		public string BRIRITOR_BESRNUM { get; set; }
		public AcctStmt.BANKACCTFROM BANKACCTFROM { get; set; }

		/// <summary>
		/// Writes the four leaf values in a fixed order, then the account aggregate, then closes
		/// BRIRITOR.BESRID. A null BANKACCTFROM makes this method throw.
		/// </summary>
		public override string ToString()
		{
			var xmlTemplate = new StringBuilder();
			xmlTemplate.AppendLine("<BRIRITOR.BESRID>");
			xmlTemplate.AppendFormat("<BRIRITOR.BESRTYPE>{0}", BRIRITOR_BESRTYPE);
				xmlTemplate.AppendLine();					
			xmlTemplate.AppendFormat("<BRIRITOR.BESRFILENAME>{0}", BRIRITOR_BESRFILENAME);
				xmlTemplate.AppendLine();
			xmlTemplate.AppendFormat("<BRIRITOR.BESRDATE>{0}", BRIRITOR_BESRDATE);
				xmlTemplate.AppendLine();
			xmlTemplate.AppendFormat("<BRIRITOR.BESRNUM>{0}", BRIRITOR_BESRNUM);
				xmlTemplate.AppendLine();				
			xmlTemplate.Append(BANKACCTFROM.ToString());	
			xmlTemplate.AppendLine("</BRIRITOR.BESRID>");
			return xmlTemplate.ToString();
		}
	}
}
