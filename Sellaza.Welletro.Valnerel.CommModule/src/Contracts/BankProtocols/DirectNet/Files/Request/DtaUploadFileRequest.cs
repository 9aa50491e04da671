/*
 * Serializes to a DxiRequest XML document that uploads a DTA file: a Header, then RequestContent
 * with timestamp, transaction ID, transaction name and the upload parameters. The constructor
 * builds the whole nested chain, so callers can set parameter fields at once without null checks.
 * It also gives XmlSerializer the public parameterless constructor it requires. Element names come
 * from the attributes, not from property names, so editing an ElementName changes the wire format.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Login;
using System.Xml.Serialization;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Files.Request
{
	[XmlRoot(ElementName = "DxiRequest")]
	public class DtaUploadFileRequest
	{
		public DtaUploadFileRequest()
		{
			Header = new Header();
			RequestContent = new DtaUploadFileRequestContent();
			RequestContent.DtaUploadFileRequestParams = new DtaUploadFileRequestParams();

		}
		[XmlElement(ElementName = "Header")]
		public Header Header { get; set; }
		[XmlElement(ElementName = "RequestContent")]
		public DtaUploadFileRequestContent RequestContent { get; set; }
	}

	public class DtaUploadFileRequestContent
	{
		[XmlElement(ElementName = "ClientTimestamp")]
		public string ClientTimestamp { get; set; }
		[XmlElement(ElementName = "TransactionID")]
		public string TransactionId { get; set; }
		[XmlElement(ElementName = "Transaction")]
		public string Transaction { get; set; }
		/// <summary>
		/// The parameter element is named DtaUploadFileRequest, like the C# class, yet the root
		/// element written for that class is DxiRequest.
		/// </summary>
		[XmlElement(ElementName = "DtaUploadFileRequest")]
		public DtaUploadFileRequestParams DtaUploadFileRequestParams { get; set; }
	}

	public class DtaUploadFileRequestParams
	{
		[XmlElement(ElementName = "Alias")]
		public string Alias { get; set; }
		[XmlElement(ElementName = "DtaContent")]
		public string DtaContent { get; set; }
		[XmlElement(ElementName = "DtaAdviceType")]
		public string DtaAdviceType { get; set; }
		[XmlElement(ElementName = "DtaExecutionType")]
		public string DtaExecutionType { get; set; }
		[XmlElement(ElementName = "Filename")]
		public string Filename { get; set; }
	}
}
