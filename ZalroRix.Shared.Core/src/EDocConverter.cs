using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalroRix.Shared.Core
{
	/// <summary>
	/// Конвертор форматов данных (клиентское ПО <-> сервер банка)
	/// </summary>
	public static class EDocConverter
	{
		public static EDocumentInternal[] ConvertOverview(string eDoc)
		{
			if (eDoc.StartsWith("<DokumentHeader><dokumentId>"))  // <- текст заголовка зависит от версии ПО (на стороне банка)
            {
				return BRALAREXToInternal(eDoc);
			}
			if (eDoc.StartsWith("<EDocsFileListEntry><AccountNumber>"))  // <- текст заголовка зависит от версии ПО (на стороне банка)
            {
				return BraveViaToInternal(eDoc);
			}
			return null;
		}

		// обработка формата 1
		public static EDocumentInternal[] BRALAREXToInternal(string eDoc)
		{
			string _year = null;
			string _month = null;
			string _day = null;
			DateTime _tempDatum;

			string tempEDocString;

			// Wandle den Inhalt ins JAVA-XML-Format
			tempEDocString = String.Format("<EDocs>{0}</EDocs>", eDoc);
			System.Xml.XmlDocument theXMLManager = new System.Xml.XmlDocument();
			theXMLManager.LoadXml(tempEDocString);
			System.Xml.XmlElement thisElement = (System.Xml.XmlElement)theXMLManager.FirstChild;

			// Baue die EDoc-Liste auf
			List<EDocumentInternal> edocs = new List<EDocumentInternal>();

			foreach (System.Xml.XmlElement singleHeader in thisElement.ChildNodes)
			{
				if (singleHeader.Name.ToLower() == "dokumentheader")    // keys без учета регистра
				{
					System.Xml.XmlElement dokid = (System.Xml.XmlElement)singleHeader.SelectSingleNode("dokumentId");
					System.Xml.XmlElement status = (System.Xml.XmlElement)singleHeader.SelectSingleNode("status");
					System.Xml.XmlElement betreff = (System.Xml.XmlElement)singleHeader.SelectSingleNode("betreff");
					DocumentState docStatus = DocumentState.Unknown;
					switch (status.InnerText.ToUpper())
					{
						case "NEU":
							docStatus = DocumentState.New;
							break;
						case "GELESEN":
							docStatus = DocumentState.Downloaded;
							break;
					}

					_year = dokid.InnerText.Substring(20, 4);
					_month = dokid.InnerText.Substring(24, 2);
					_day = dokid.InnerText.Substring(26, 2);
					_tempDatum = new DateTime(int.Parse(_year), int.Parse(_month), int.Parse(_day));
					EDocumentInternal edoc = new EDocumentInternal(dokid.InnerText, betreff.InnerText.Trim(), docStatus, System.DateTime.Now, _tempDatum, null);

					edocs.Add(edoc);
				}
			}
			return edocs.ToArray();
		}

		// обработка формата 2
		public static EDocumentInternal[] BraveViaToInternal(string eDoc)
		{
			// Format der EDOCs Squionce:
			// 1. DocumentID

			// 2. DocumentStatus          1 - ungelesen; 0 - gelesen
			// 3. DocumentType
			// 4. FileName
			// 5. RecipientCif
			// 6. DocIdChar
			// 7. ModifyTicket
			string _year = null;
			string _month = null;
			string _day = null;
			DateTime _tempDatum;

			string tempEDocString;

			// Wandle den Inhalt ins JAVA-XML-Format
			tempEDocString = String.Format("<EDocs>{0}</EDocs>", eDoc);
			System.Xml.XmlDocument theXMLManager = new System.Xml.XmlDocument();
			theXMLManager.LoadXml(tempEDocString);
			System.Xml.XmlElement thisElement = (System.Xml.XmlElement)theXMLManager.FirstChild;

			// Baue die EDoc-Liste auf
			List<EDocumentInternal> edocs = new List<EDocumentInternal>();

			foreach (System.Xml.XmlElement singleHeader in thisElement.ChildNodes)
			{
					System.Xml.XmlElement dokid = (System.Xml.XmlElement)singleHeader.SelectSingleNode("DocumentID");
					System.Xml.XmlElement status = (System.Xml.XmlElement)singleHeader.SelectSingleNode("DocumentStatus");
					System.Xml.XmlElement doctype = (System.Xml.XmlElement)singleHeader.SelectSingleNode("DocumentType");
					System.Xml.XmlElement ciff = (System.Xml.XmlElement)singleHeader.SelectSingleNode("RecipientCif");
					System.Xml.XmlElement docidchar = (System.Xml.XmlElement)singleHeader.SelectSingleNode("DocIdChar");
					System.Xml.XmlElement modifyticket = (System.Xml.XmlElement)singleHeader.SelectSingleNode("ModifyTicket");
					System.Xml.XmlElement filename = (System.Xml.XmlElement)singleHeader.SelectSingleNode("Filename");
					System.Xml.XmlElement createdate = (System.Xml.XmlElement)singleHeader.SelectSingleNode("DateofIssue");
					DocumentState docStatus = DocumentState.Unknown;
					switch (status.InnerText.ToUpper())
					{
						case "1":
							docStatus = DocumentState.New;
							break;
						case "0":
							docStatus = DocumentState.Downloaded;
							break;
					}

					_year = createdate.InnerText.Substring(0, 4);  // YYYY-MM-DD
					_month = createdate.InnerText.Substring(5, 2);
					_day = createdate.InnerText.Substring(8, 2);
					_tempDatum = new DateTime(int.Parse(_year), int.Parse(_month), int.Parse(_day));
					EDocumentInternal edoc = new EDocumentInternal(dokid.InnerText, doctype.InnerText.Trim(),
						filename.InnerText, ciff.InnerText, docidchar.InnerText, modifyticket.InnerText, 
						docStatus, System.DateTime.Now, _tempDatum, null);

					edocs.Add(edoc);
			}
			return edocs.ToArray();
		}

		/// <summary>
		/// Общий метод для конвертирования eDoc документа в бинарный формат
		/// </summary>
		/// <param name="responseData">текст ответа сервера</param>
		public static byte[] ConvertResponse(string responseData)
		{
			string tempResponse = String.Format("<Response>{0}</Response>", responseData);
			System.Xml.XmlDocument theXMLManager = new System.Xml.XmlDocument();
			theXMLManager.LoadXml(tempResponse);
			System.Xml.XmlElement theElement = (System.Xml.XmlElement)theXMLManager.SelectSingleNode("/Response/inhalt");
			if (theElement != null)
			{
				return Convert.FromBase64String(theElement.InnerText);
			}
			else
			{
				return null;
			}
		}
	}
}
