/*
 * Builds the OFX upload of a DTA payment file and holds the shape of the answer. DtaUploadRequest
 * puts the notification value, file name and file content into a PMTINFO2 of type CHE.DTA, after
 * the sign-on block. ToLogString repeats that text with only the sign-on part masked, so the file
 * content is written in full in both variants. The response pairs a Result, created by its
 * constructor, with the raw reply text and the file name. It also holds two parsed pieces: a code
 * with a message, and counts named ok, bad and changed.
 */
using System.Text;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version15
{
	/// <summary>
	/// No constructor creates SignOnRequest, so the caller must assign it before calling either
	/// text method; otherwise both methods throw.
	/// </summary>
	public class DtaUploadRequest
	{
		public SignOnRequest SignOnRequest { get; set; }
		public string TransactionId { get; set; }
		public string DtaFileName { get; set; }
		public string DtaFileContent { get; set; }
		public string PmtNotification { get; set; }

		/// <summary>
		/// Unlike ToLogString, this output starts directly with the OFX tag, without a leading
		/// empty line.
		/// </summary>
		public override string ToString()
		{
			var xmlTemplate = new StringBuilder();
			xmlTemplate.AppendLine("<OFX>");
			xmlTemplate.AppendLine("<SIGNONMSGSRQV2>");
			xmlTemplate.Append(SignOnRequest.ToString());
			xmlTemplate.AppendLine("</SIGNONMSGSRQV2>");
			xmlTemplate.AppendLine("<BILLPAYMSGSRQV2>");
			xmlTemplate.AppendLine("<PMTTRNRQ>");
			xmlTemplate.AppendFormat("<TRNUID>{0}", TransactionId);
				xmlTemplate.AppendLine();
			xmlTemplate.AppendLine("<PMTRQ>");
			xmlTemplate.AppendLine("<PMTINFO2>");
			xmlTemplate.AppendLine("<PMTTYPE>CHE.DTA");
			xmlTemplate.AppendFormat("<BRIRITOR.PMTNOTIFICATION>{0}", PmtNotification);
				xmlTemplate.AppendLine();
			xmlTemplate.AppendFormat("<BRIRITOR.DTAFILENAME>{0}", DtaFileName);
				xmlTemplate.AppendLine();
			// The file content goes in as one leaf value, so any line breaks in it end up
			// unchanged inside the message text.
			xmlTemplate.AppendFormat("<BRIRITOR.DTA>{0}", DtaFileContent);
				xmlTemplate.AppendLine();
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
			xmlTemplate.Append(SignOnRequest.ToLogString());
			xmlTemplate.AppendLine("</SIGNONMSGSRQV2>");
			xmlTemplate.AppendLine("<BILLPAYMSGSRQV2>");
			xmlTemplate.AppendLine("<PMTTRNRQ>");
			xmlTemplate.AppendFormat("<TRNUID>{0}", TransactionId);
				xmlTemplate.AppendLine();
			xmlTemplate.AppendLine("<PMTRQ>");
			xmlTemplate.AppendLine("<PMTINFO2>");
			xmlTemplate.AppendLine("<PMTTYPE>CHE.DTA");
			xmlTemplate.AppendFormat("<BRIRITOR.PMTNOTIFICATION>{0}", PmtNotification);
				xmlTemplate.AppendLine();
			xmlTemplate.AppendFormat("<BRIRITOR.DTAFILENAME>{0}", DtaFileName);
				xmlTemplate.AppendLine();
			xmlTemplate.AppendFormat("<BRIRITOR.DTA>{0}", DtaFileContent);
				xmlTemplate.AppendLine();
			xmlTemplate.AppendLine("</PMTINFO2>");
			xmlTemplate.AppendLine("</PMTRQ>");
			xmlTemplate.AppendLine("</PMTTRNRQ>");
			xmlTemplate.AppendLine("</BILLPAYMSGSRQV2>");
			xmlTemplate.AppendLine("</OFX>");
			return xmlTemplate.ToString();
		}
	}
	
	
	public class DtaUploadResponse
	{
		public DtaUploadResponse()
		{
			Result = new Result();
		}

		public Result Result { get; set; }
		public string XmlResponse { get; set; }
		public string BriritorDtaFileName { get; set; }
		public BillPayMsgSrsV2 BillPayMsgSrsV2 { get; set; }
		public PmTprCsTs PmTprCsTs { get; set; }
	}


	public class BillPayMsgSrsV2
	{
		public string Code { get; set; }
		public string Message { get; set; }
	}


	public class PmTprCsTs
	{
		/// <summary>
		/// Each count is 0 until it is set.
		/// </summary>
		public int BriritorDtaNumberOk { get; set; }
		public int BriritorDtaNumberBad { get; set; }
		public int BriritorDtaNumberChanged { get; set; }
	}
}
