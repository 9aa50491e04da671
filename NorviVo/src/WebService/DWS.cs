using System;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace NorviVo.WebService
{
	/// <summary>
	/// SOAP client of the PayNet e-bill delivery web service (DWS): shipment list, content,
	/// delivery and receipt confirmation. The Url is set by the caller.
	/// </summary>
	[WebServiceBinding(Name = "DWSBinding", Namespace = DWS.Xmlns)]
	public class DWS : SoapHttpClientProtocol
	{
		internal const string Xmlns = "http://www.sap.com/DXPPTypes";

		[SoapDocumentMethod("getShipmentList", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
		[return: XmlElement("ShipmentListMsgReply", Namespace = Xmlns)]
		public ShipmentListMsgReply getShipmentList([XmlElement("ShipmentListMsg", Namespace = Xmlns)] ShipmentListMsg request)
		{
			return (ShipmentListMsgReply)Invoke("getShipmentList", new object[] { request })[0];
		}

		[SoapDocumentMethod("getShipmentContent", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
		[return: XmlElement("ShipmentContentMsgReply", Namespace = Xmlns)]
		public ShipmentContentMsgReply getShipmentContent([XmlElement("ShipmentContentMsg", Namespace = Xmlns)] ShipmentContentMsg request)
		{
			return (ShipmentContentMsgReply)Invoke("getShipmentContent", new object[] { request })[0];
		}

		[SoapDocumentMethod("takeShipment", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
		[return: XmlElement("ShipmentDeliveryMsgReply", Namespace = Xmlns)]
		public ShipmentDeliveryMsgReply takeShipment([XmlElement("ShipmentDeliveryMsg", Namespace = Xmlns)] ShipmentDeliveryMsg request)
		{
			return (ShipmentDeliveryMsgReply)Invoke("takeShipment", new object[] { request })[0];
		}

		[SoapDocumentMethod("confirmShipmentReceipt", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
		public void confirmShipmentReceipt([XmlElement("ShipmentConfirmationMsg", Namespace = Xmlns)] ShipmentConfirmationMsg request)
		{
			Invoke("confirmShipmentReceipt", new object[] { request });
		}
	}

	[XmlType(Namespace = DWS.Xmlns)]
	public class Authorization
	{
		public string UserName { get; set; }
		public string Password { get; set; }
	}

	[XmlType(Namespace = DWS.Xmlns)]
	public class Content
	{
		[XmlElement(DataType = "base64Binary")]
		public byte[] Value { get; set; }
	}

	[XmlType(Namespace = DWS.Xmlns)]
	public enum ShipmentState
	{
		Submitted,
		ReadyForSending,
		ArrivedAtDestination
	}

	[XmlType(Namespace = DWS.Xmlns)]
	public class ShipmentListMsg
	{
		public Authorization Authorization { get; set; }
		public DateTime FromDate { get; set; }
		[XmlIgnore]
		public bool FromDateSpecified { get; set; }
		public DateTime ToDate { get; set; }
		[XmlIgnore]
		public bool ToDateSpecified { get; set; }
		public uint fromEntry { get; set; }
		public uint maxEntries { get; set; }
		[XmlArrayItem("ShipmentState")]
		public ShipmentState[] ShipmentStates { get; set; }
	}

	[XmlType(Namespace = DWS.Xmlns)]
	public class ShipmentListMsgReply
	{
		public uint entriesFound { get; set; }
		[XmlElement("Shipment")]
		public ShipmentListMsgReplyShipment[] Shipment { get; set; }
	}

	[XmlType(Namespace = DWS.Xmlns)]
	public class ShipmentListMsgReplyShipment
	{
		public string ShipmentID { get; set; }
		public FileIdentifier DocumentIdentifier { get; set; }
		public FileIdentifier SignatureIdentifier { get; set; }
		public DateTime CreationDate { get; set; }
		public string SenderID { get; set; }
		public string ReceiverID { get; set; }
		public long ContentSize { get; set; }
		public ShipmentState ShipmentState { get; set; }
	}

	[XmlType(Namespace = DWS.Xmlns)]
	public class FileIdentifier
	{
		public string Format { get; set; }
		public string Extension { get; set; }
	}

	[XmlType(Namespace = DWS.Xmlns)]
	public class ShipmentContentMsg
	{
		public Authorization Authorization { get; set; }
		public string ShipmentID { get; set; }
	}

	[XmlType(Namespace = DWS.Xmlns)]
	public class ShipmentContentMsgReply
	{
		public Content Content { get; set; }
	}

	[XmlType(Namespace = DWS.Xmlns)]
	public class ShipmentDeliveryMsg
	{
		public Authorization Authorization { get; set; }
		public Content Content { get; set; }
	}

	[XmlType(Namespace = DWS.Xmlns)]
	public class ShipmentDeliveryMsgReply
	{
		public string ShipmentID { get; set; }
	}

	[XmlType(Namespace = DWS.Xmlns)]
	public class ShipmentConfirmationMsg
	{
		public Authorization Authorization { get; set; }
		public string ShipmentID { get; set; }
	}
}
