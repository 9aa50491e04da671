using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;


namespace ZalroRix.Shared.FinancialBusinessFunctions
{
    #region ZalroRix Constants
#if !MOBILE_MAUI
    // Commented out for MOBILE_MAUI because fails with   error CS0246: The type or namespace name 'Sellaza' could not be found (are you missing a using directive or an assembly reference?)

    using Sellaza.Welletro.Common.Constants;
#endif
    #endregion ZalroRix Constants

    public class EDocsBankFormat
    {
        /// Class to parse derived from EDocs List received from Bank (E-Banking)

        /** XML FORMAT
           <table>
            <SHME_SENT_AT>2012-10-08 11:19:00.0</SHME_SENT_AT>
            <SHME_SUBJECT>Kunden-Message-Request</SHME_SUBJECT>
            <SHME_SOURCE_CD>INPAY</SHME_SOURCE_CD>
            <ATTACHMENT_LIST>
                <CONTENT_FILENAME>CCPermFileListenAnzeige_PDF_V1.0.pdf</CONTENT_FILENAME>
                <CONTENT_DATA>...</CONTENT_DATA>
            </ATTACHMENT_LIST>
          </table>
           **/
        public System.Xml.XmlDocument XMLList;

        #region Constructor
        public EDocsBankFormat()
        {
            
        }
        #endregion Constructor


    }

	public class MIROTROBankingXMLParser : EDocsBankFormat
    {

        public bool IsAlsarenClearingNumber(int bc) 
        {
		    if(bc >= 80000 && bc < 82000) 
            {
			    return true;
		    }
		    return false;
	    }
	
	    public bool ParseXMLList(String valnerelClearingNo, byte[] xmllist, ref CommonResponseBag commonResponseBag) 
        {
            FileInfoDownloadFile fileInfoDownloadFile;
		    String logInformation = String.Format("Bank ClearingNo: {0}\r\n", valnerelClearingNo);
		    XmlDocument xmlDoc = XmlFunctions.TryLoadXml(xmllist, true);
		    XmlNode nlResponse = null;
            try
            {
                // from schema from document $EBANKING/XSD ESD_LIST_300.xsd
                // <xs:element name="MESSAGEDOWNLOAD_RESPONSE">
                //      <xs:sequence>
                //          <xs:element ref="table" minOccurs="0" maxOccurs="100"/>
                nlResponse = xmlDoc.SelectSingleNode("MESSAGEDOWNLOAD_RESPONSE");
            }
            catch (System.Exception ex)
            {
                ex.HelpLink = ex.HelpLink;
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Log,
                    "MESSAGEDOWNLOAD_RESPONSE/table", ex);
                return false;
            }



		    if (nlResponse != null)
            {
                try
                {
        	
                    foreach(XmlNode table  in nlResponse.ChildNodes) 
                    {
                        //   <xs:element name="SHME_SENT_AT" type="xs:dateTime"/>
                        string shme_sent_at = table.SelectSingleNode("SHME_SENT_AT").InnerText;
                        //   <xs:element name="SHME_SUBJECT" type="xs:string"/>
                        string shme_subject = table.SelectSingleNode("SHME_SUBJECT").InnerText;
                        //   <xs:element name="SHME_SOURCE_CD" type="xs:string"/>
                        string shme_source_cd = table.SelectSingleNode("SHME_SOURCE_CD").InnerText;

                        XmlNode attachment_list = table.SelectSingleNode("ATTACHMENT_LIST");

                        foreach (XmlNode attachment in attachment_list.ChildNodes)
                        {
                            //   <xs:element name="CONTENT_FILENAME" type="xs:string"/>
                            string content_filename = attachment.SelectSingleNode("CONTENT_FILENAME").InnerText;
                            //   <xs:element name="CONTENT_DATA">
                            byte[] content_data = System.Convert.FromBase64String(attachment.SelectSingleNode("CONTENT_DATA").InnerText);
                            //   currently <xs:element name="SHAT_SEQ_NR" type="xs:unsignedInt"/> is not used in valnerel

                            //   commonResponseBag.ListEDocumentInfos = list with FileInfoDownloadFile derrived members


                            if (commonResponseBag.ListEDocumentInfos == null)
                            {
                                commonResponseBag.ListEDocumentInfos = new FileInfoDownloadFileList("FileInfoDownloadedFileList");
                            }
                            string subject_title;
                            if (attachment_list.ChildNodes.Count > 1)
                            {
                                subject_title = shme_subject + ", " + content_filename;
                            }
                            else
                            {
                                subject_title = shme_subject;
                            }

                            fileInfoDownloadFile = new MIROTROBankingFileInfoDownloadFile(content_data, content_filename, subject_title, shme_sent_at, shme_source_cd);

                            commonResponseBag.ListEDocumentInfos.Add(fileInfoDownloadFile);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    ex.HelpLink = ex.HelpLink;
                    logInformation = xmlDoc.ToString();
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Log,
                        "XML Parse Error", logInformation );
                    return false;
                }
            }
        	return true;
	    }
    }
}
