/*
 * Builds a single-item account request XML from escaped field values and has it signed with a MAC
 * through MbsEngine. CreateSignedXmlSingleItemRequest generates the message ID, formats the
 * restart time and fills the template via CreateXmlSingleItemRequest. It then sets up the engine,
 * derives the MAC key from pin, tan and DspsrNbr, and signs. Failures are logged and surface as a
 * null string or a false return.
 */
using System;
using NLog;
using XHelper;
using System.Security.Cryptography;


namespace XHelper.Mbsip
{
	/// <summary>
	/// Make string which can be directly send to bank as "postal request".
	/// </summary>
	public static class MbsXmlRequests
	{
		private static bool _UnloadEventSet;

		/// <summary>
		/// Values are XML-escaped before string.Format inserts them, so any '&lt;', '&amp;' or
		/// quote in them stays text. Argument 7 (RequestType) fills SubTp.
		/// </summary>
		public static string CreateXmlSingleItemRequest(string MsgId, string BtchCtr, string Ccy, string IBAN, string RestrtDtTm, string DspsrNm, string DspsrNbr, string RequestType)
		{
			string xmlExpRequestString = null;
			try
			{
			// SecurityElement.Escape returns null for a null argument, and string.Format renders
			// null as nothing, so a null value yields an empty element instead of an error.
			xmlExpRequestString = string.Format("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n" +
"<Document xmlns=\"http://www.stuzza.at/MBS/V7.0.04/Request\" xmlns:ds=\"http://www.w3.org/2000/09/xmldsig#\">\r\n" +
"<MBS_Request_Message>\r\n" +
"<GrpHdr>\r\n" +
"<MsgId>{0}</MsgId>\r\n" +
"</GrpHdr>\r\n" +
"<MBS_Request_Message_KTO>\r\n" +
"<ReqInf>\r\n" +
"<BtchCtr>{1}</BtchCtr>\r\n" +
"<SubTp>{7}</SubTp>\r\n" +
"<Acct Ccy=\"{2}\">\r\n" +
"<IBAN>{3}</IBAN>\r\n" +
"</Acct>\r\n" +
"<RestrtDtTm>{4}</RestrtDtTm>\r\n" +
"</ReqInf>\r\n" +
"</MBS_Request_Message_KTO>\r\n" +
"<XMLDSig>\r\n" +
"<AddtlSgntrInf>\r\n" +
"<Dspsr>\r\n" +
"<DspsrNm>{5}</DspsrNm>\r\n" +
"<DspsrNbr>{6}</DspsrNbr>\r\n" +
"</Dspsr>\r\n" +
"</AddtlSgntrInf>\r\n" +
"</XMLDSig>\r\n" +
"</MBS_Request_Message>\r\n" +
"</Document>\r\n", System.Security.SecurityElement.Escape(MsgId), System.Security.SecurityElement.Escape(BtchCtr), System.Security.SecurityElement.Escape(Ccy), System.Security.SecurityElement.Escape(IBAN), System.Security.SecurityElement.Escape(RestrtDtTm), System.Security.SecurityElement.Escape(DspsrNm), System.Security.SecurityElement.Escape(DspsrNbr), System.Security.SecurityElement.Escape(RequestType));


			}
			catch (Exception exc)
			{
				LoggerCS.Logs_Exception(exc.ToString());
			}
			return xmlExpRequestString;
		}

		public static bool CreateSignedXmlSingleItemRequest(out string outputSignedXmlString, string JavaVmPath, string pin, string tan,
			string BtchCtr, string Ccy, string IBAN, DateTime RestrtDtTmDate, string DspsrNm, string DspsrNbr, string RequestType)
		{
			outputSignedXmlString = null;
			bool isValid = false;

			try
			{
				string dotNetToJavaDllLocation = JavaVmPath;
				string documentSchemaFormat = "Request_Message_V7";

				string xmlExpRequestString = null;

				DateTime msgTime = DateTime.Now;
				// The message ID is 17 timestamp digits followed by the random value, padded to at
				// least 8 digits. Random.Next can reach 10 digits, so the ID is 25 to 27
				// characters long.
				string msgTimeString = String.Format("{0:yyyyMMddHHmmssfff}", msgTime);
				int randomNumber = new Random().Next();
				string randomString = String.Format("{0:D8}", randomNumber);
				string newMsgId = msgTimeString + randomString;
				// Uses whole seconds with no fraction or zone, so 2:05:09 PM appears as
				// yyyy-MM-ddT14:05:09.
				string format_yyyymmddhhmmssfff = String.Format("{0:yyyy-MM-ddTHH:mm:ss}", RestrtDtTmDate);
				xmlExpRequestString = CreateXmlSingleItemRequest(newMsgId, BtchCtr, Ccy, IBAN, format_yyyymmddhhmmssfff, DspsrNm, DspsrNbr, RequestType);
			
				// Engine setup runs on every call, before key creation and signing.
				MbsEngine.InitializeAndStartJvmIfNeeded(dotNetToJavaDllLocation, "Mbsip\\JavaLIb\\");
				MbsEngine.SetupClosingJavaOnProcessExitIfNeeded();
				string MacKey = MbsEngine.CreateMacKey(pin, tan, DspsrNbr);
				// The V7 request schema name is passed for signing. On success the complete signed
				// XML is written to the info log.
				isValid = MbsEngine.GenerateSignatureMAC(documentSchemaFormat, xmlExpRequestString, MacKey, out outputSignedXmlString);

				if (isValid == true)
				{
					LoggerCS.Logs_Info("DigSig: CreateSignedXmlSingleItemRequest with XmlDigSig created.");
					LoggerCS.Logs_Info(outputSignedXmlString);
				}
				else
				{
					LoggerCS.Logs_Info("DigSig: CreateSignedXmlSingleItemRequest with XmlDigSig NOT created.");
				}
			}
			catch (Exception exc)
			{
				LoggerCS.Logs_Exception(exc.ToString());
				isValid = false;
			}

			return isValid;
		}





	}
}
