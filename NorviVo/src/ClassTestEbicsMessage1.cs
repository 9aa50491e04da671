using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace NorviVo
{
    class ClassTestEbicsMessage1
    {
        /// <summary>
        /// These fields are static and shared by every instance. Constructing another
        /// ClassTestEbicsMessage1 replaces the message, the root name, the version and the counters
        /// for all instances.
        /// </summary>
        private static string origEbicsMessage;
        private static string rootNodeName = string.Empty;
        private DataSetTestXml1 dataSetTestXml1;
        private readonly bool isClassTestEbicsMessage1Active;
        private readonly bool displayErrorsOnly;
        private static string ebicsVersion = string.Empty;
        private bool analyseValid;
        private bool noError;
        private bool noWarning;
        private Exception lastException;
        private static string xsdPartialPath = string.Empty;
        private static string xsdSourceFile = string.Empty;
        private static string xsdDSigCoreSchemaFile = string.Empty;
        private static int xmlValidationErrors = 0;
        private static int xmlValidationWarnings = 0;
        private enum TestType
        {
            StateBeforTests, IsValidXml, CanFindRootElement, ValidateXml
        }

        public ClassTestEbicsMessage1(string ebicsMessage)
        {
            // Validation is active only when InternXsdValidation is exactly "true", which is
            // case-sensitive. If that key is missing, DisplayErrorsOnly is not read and stays
            // false.
            object AppSettingsValue = System.Configuration.ConfigurationManager.AppSettings["InternXsdValidation"];
            if (AppSettingsValue != null)
            {
                isClassTestEbicsMessage1Active = (AppSettingsValue.ToString() == "true");
                AppSettingsValue = System.Configuration.ConfigurationManager.AppSettings["DisplayErrorsOnly"];
                displayErrorsOnly = (AppSettingsValue != null && AppSettingsValue.ToString() == "true");
            }
            else
                isClassTestEbicsMessage1Active = false;

            origEbicsMessage = ebicsMessage;
        }

        public bool IsClassTestEbicsMessage1Active()
        {
            return isClassTestEbicsMessage1Active;
        }

        public string GetRootElementName(bool throwExceptionIfError)
        {
            if (throwExceptionIfError && string.IsNullOrEmpty(rootNodeName))
                throw new Exception("Root element is not found/known.");
            return rootNodeName;
        }

        public void GetDetailedState(out bool boolAnalyseValid, out bool withError, out bool withWarning, out Exception lastException, out uint validationListErrorsCount, out uint validationListWarningsCount)
        {
            // When validation is inactive, every output is zero, false or null, so callers see no
            // state at all.
            if (!isClassTestEbicsMessage1Active)
            {
                boolAnalyseValid = false;
                withError = false;
                withWarning = false;
                lastException = null;
                validationListErrorsCount = 0;
                validationListWarningsCount = 0;
                return;
            }
            // withError and withWarning are forced to true when analysis was not valid.
            // lastException is reported only while analyseValid is true.
            boolAnalyseValid = this.analyseValid;
            withError = (!this.analyseValid || !noError);
            withWarning = (!this.analyseValid || !noWarning);
            lastException = analyseValid ? this.lastException : null;
            validationListErrorsCount = Convert.ToUInt32(xmlValidationErrors);
            validationListWarningsCount = Convert.ToUInt32(xmlValidationWarnings);
        }

        public string GetXmlValidationMessage(bool getError, int index)
        {
            if (!isClassTestEbicsMessage1Active)
                return string.Empty;
            if (!analyseValid)
                throw new Exception("Invalid call of GetXmlValidationMessage() without having calles AnalyseMessage().");
            // && binds tighter than ||, so each index is checked only against the counter of the
            // list that was requested.
            if (getError && index >= xmlValidationErrors || !getError && index >= xmlValidationWarnings)
                throw new ArgumentException("Index out of range.", "index");

            // A document that failed to load never creates the data set, so a fixed text is
            // returned instead of a lookup.
            if (dataSetTestXml1 == null)
                return "Request/Result seems to be not an XML (XML reader cannot read the data.)";

            string[] messages = null;
            if (getError)
            {
                if (dataSetTestXml1.TableValidationErrors.Rows.Count == 0)
                    throw new Exception("No data found.");
                // Row IDs are the counter values at insertion time (0, 1, 2, ...), so each valid
                // index matches exactly one row.
                messages = (from e in dataSetTestXml1.TableValidationErrors where e.ID == index select e.Message).ToArray<string>();
            }
            else
            {
                if (dataSetTestXml1.TableValidationWarnings.Rows.Count == 0)
                    throw new Exception("No data found.");
                messages = (from e in dataSetTestXml1.TableValidationWarnings where e.ID == index select e.Message).ToArray<string>();
            }
            if (messages.Length != 1)
                throw new Exception(string.Format("Unexpected query result. Expected records: 1 instead of {0} recoord(s).", messages.Length));
            return messages[0];
        }

        public bool AnalyseMessage()
        {
            if (!isClassTestEbicsMessage1Active)
                return true;

            // analyseValid is set before parsing, so it stays true even when parsing fails below.
            // After any AnalyseMessage call on an active instance, GetXmlValidationMessage no
            // longer rejects the call.
            analyseValid = true;

            XmlDocument ebicsDoc = new XmlDocument();
            try
            {
                ebicsDoc.LoadXml(origEbicsMessage);
            }
            catch (Exception ex)
            {
                lastException = ex;
                return false;
            }

            XmlNode rootNode = null;
            try
            {
                // The message must start with an XML declaration. The first element after it is
                // taken as root, and comments and whitespace in between are skipped.
                if (ebicsDoc.FirstChild == null)
                    throw new Exception("Xml without FirstChild (XmlDeclaration).");
                if (ebicsDoc.FirstChild.NodeType != XmlNodeType.XmlDeclaration)
                    throw new Exception("Xml FirstChild is not XmlDeclaration.");
                if (ebicsDoc.FirstChild.NextSibling == null)
                    throw new Exception("Xml without FirstSibling of XmlDeclaration.");
                rootNode = ebicsDoc.FirstChild.NextSibling;
                while (rootNode.NodeType != XmlNodeType.Element)
                {
                    if (rootNode.NextSibling == null)
                        throw new Exception("Xml without root element.");
                    rootNode = rootNode.NextSibling;
                }
            }
            catch (Exception ex)
            {
                lastException = ex;
                return false;
            }

            // rootNodeName is kept even if validation fails below, so GetRootElementName and the
            // log file name still use it.
            rootNodeName = rootNode.LocalName;
            try
            {
                // Only these six root elements are schema-checked. Any other root is reported as
                // an unknown message type through lastException.
                switch (rootNodeName)
                {
                    case "ebicsUnsecuredRequest":
                    case "ebicsUnsignedRequest":
                    case "ebicsNoPubKeyDigestsRequest":
                    case "ebicsKeyManagementResponse":
                    case "ebicsRequest":
                    case "ebicsResponse":
                        XmlValidateEbicsMessage(rootNodeName, ebicsDoc);
                        break;
                    default:
                        throw new Exception(string.Format("Unknown EBICS message type '{0}'.", rootNodeName));
                }
            }
            catch (Exception ex)
            {
                lastException = ex;
                return false;
            }
            // This line is reached only when the root is known and schema validation reported no
            // error.
            noError = true;
            return noError;
        }

        // see: https://msdn.microsoft.com/en-us/library/aa468557.aspx
        private void XmlValidateEbicsMessage(string rootNodeName, XmlDocument ebicsDoc)
        {
            // This reads the namespace of the node after the declaration, or of the first child if
            // nothing follows it. The indexer then finds the root by local name and that
            // namespace.
            string rootNodeNamespace = (ebicsDoc.FirstChild.NextSibling == null ? ebicsDoc.FirstChild : ebicsDoc.FirstChild.NextSibling).NamespaceURI;
            XmlElement el = ebicsDoc[rootNodeName, rootNodeNamespace];
            // The root's Version attribute chooses the xsd folder under the executable directory.
            // Only H003, H004 and H005 are accepted.
            if (!el.HasAttribute("Version")) throw new Exception("Version attribute missing.");

            ebicsVersion = el.GetAttribute("Version");
            string ebicsSchemeFileName = string.Empty;
            string ebicsSchemeDSigCoreSchemaDSigFileName = string.Empty;
            switch (ebicsVersion)
            {
                case "H003":
                    xsdPartialPath = @"xsd\EBICS_H003";
                    ebicsSchemeFileName = "ebics.xsd";
                    ebicsSchemeDSigCoreSchemaDSigFileName = "xmldsig-core-schema.xsd";
                    break;
                case "H004":
                    xsdPartialPath = @"xsd\EBICS_H004";
                    ebicsSchemeFileName = "ebics_H004.xsd";
                    ebicsSchemeDSigCoreSchemaDSigFileName = "xmldsig-core-schema.xsd";
                    break;
                case "H005":
                    xsdPartialPath = @"xsd\EBICS_H005";
                    ebicsSchemeFileName = "ebics_H005.xsd";
                    ebicsSchemeDSigCoreSchemaDSigFileName = "xmldsig-core-schema.xsd";
                    break;
                default: throw new Exception("Unkown EBICS version '" + ebicsVersion + "' found.");
            }

            string directoryName = new System.IO.FileInfo(System.Windows.Forms.Application.ExecutablePath).DirectoryName;

            xsdSourceFile = System.IO.Path.Combine(directoryName, xsdPartialPath, ebicsSchemeFileName);
            if (!System.IO.File.Exists(xsdSourceFile))
                throw new Exception("Cannot find file '" + xsdSourceFile + "'.");

            xsdDSigCoreSchemaFile = System.IO.Path.Combine(directoryName, xsdPartialPath, ebicsSchemeDSigCoreSchemaDSigFileName);
            if (!System.IO.File.Exists(xsdDSigCoreSchemaFile))
                throw new Exception("Cannot find file '" + xsdDSigCoreSchemaFile + "'.");

            bool hasAttributeXmlns = false;
            bool hasAttributeXmlnsDS = false;
            bool hasAttributeXmlnsXsi = false;
            if (el.HasAttributes)
            {
                for (int ii = 0; ii < el.Attributes.Count; ii++)
                {
                    // Matching is by the literal attribute name, so a prefix other than "ds" or
                    // "xsi" does not count, and the default declaration is added again.
                    switch (el.Attributes.Item(ii).Name)
                    {
                        case "xmlns":
                            hasAttributeXmlns = true;
                            break;
                        case "xmlns:ds":
                            hasAttributeXmlnsDS = true;
                            break;
                        case "xmlns:xsi":
                            hasAttributeXmlnsXsi = true;
                            break;
                    }
                }
            }
            // Missing namespace declarations are added to the in-memory document only. The
            // original message string that is logged later stays unchanged.
            if (hasAttributeXmlns == false)
            {
                XmlAttribute newAttribute = ebicsDoc.CreateAttribute("xmlns");
                newAttribute.Value = ClassEbicsNameSpaces1.GetEbicsXmlns(ebicsVersion);
                el.Attributes.Append(newAttribute);
            }
            if (hasAttributeXmlnsDS == false)
            {
                XmlAttribute newAttribute = ebicsDoc.CreateAttribute("xmlns:ds");
                newAttribute.Value = "http://www.w3.org/2000/09/xmldsig#";
                el.Attributes.Append(newAttribute);
            }
            if (hasAttributeXmlnsXsi == false)
            {
                XmlAttribute newAttribute = ebicsDoc.CreateAttribute("xmlns:xsi");
                newAttribute.Value = "http://www.w3.org/2001/XMLSchema-instance";
                el.Attributes.Append(newAttribute);
            }

            string lastReadSchemaFilename = string.Empty;
            try
            {
                lastReadSchemaFilename = xsdDSigCoreSchemaFile;
                XmlTextReader readerXmlDSigCore = new XmlTextReader(xsdDSigCoreSchemaFile);
                // A null XmlResolver keeps the reader from fetching external resources, while
                // DtdProcessing.Parse still lets a schema file carry a DOCTYPE.
                readerXmlDSigCore.XmlResolver = null;
                readerXmlDSigCore.DtdProcessing = DtdProcessing.Parse;
                // The signature core schema is added before the EBICS schema, so the ds: types the
                // EBICS schema refers to are already present.
                ebicsDoc.Schemas.Add("http://www.w3.org/2000/09/xmldsig#", readerXmlDSigCore);

                lastReadSchemaFilename = xsdSourceFile;
                XmlTextReader readerEbics = new XmlTextReader(xsdSourceFile);
                readerEbics.XmlResolver = null;
                readerEbics.DtdProcessing = DtdProcessing.Parse;
                ebicsDoc.Schemas.Add(ClassEbicsNameSpaces1.GetEbicsXmlns(ebicsVersion), readerEbics);
            }
            catch (Exception ex)
            {
                // lastReadSchemaFilename names whichever of the two schema files was being read
                // when loading failed.
                throw new Exception("Cannot load XmlScheme from file '" + lastReadSchemaFilename + "'.", ex);
            }

            try
            {
                System.Xml.Schema.ValidationEventHandler eventHandler = new System.Xml.Schema.ValidationEventHandler(ValidationEventHandler);
                dataSetTestXml1 = new DataSetTestXml1();
                // The counters are reset and a fresh data set is created right before Validate,
                // because the handler uses the counters as row IDs.
                xmlValidationErrors = xmlValidationWarnings = 0;
                // Errors and warnings arrive through the handler rather than as exceptions. An
                // exception here comes from the validation itself, not from a schema violation.
                ebicsDoc.Validate(eventHandler);
            }
            catch (Exception ex)
            {
                throw new Exception("Cannot validate XmlDocument.", ex);
            }

            // Warnings alone do not fail the analysis. Any error count above zero throws, and
            // AnalyseMessage turns that into false.
            noWarning = (xmlValidationWarnings == 0);
            if (xmlValidationErrors > 0)
                throw new Exception(string.Format("Validation Errors: Detected {0} errors and {1} warnings.", xmlValidationErrors, xmlValidationWarnings));
        }

        private void ValidationEventHandler(object sender, System.Xml.Schema.ValidationEventArgs e)
        {
            switch (e.Severity)
            {
                case System.Xml.Schema.XmlSeverityType.Error:
                    // The counter is used as the row ID before it is incremented, so IDs run from
                    // 0 to count minus 1.
                    DataSetTestXml1.TableValidationErrorsRow er = dataSetTestXml1.TableValidationErrors.NewTableValidationErrorsRow();
                    er.ID = xmlValidationErrors;
                    er.Message = e.Message;
                    dataSetTestXml1.TableValidationErrors.AddTableValidationErrorsRow(er);
                    xmlValidationErrors++;
                    break;
                case System.Xml.Schema.XmlSeverityType.Warning:
                    DataSetTestXml1.TableValidationWarningsRow wr = dataSetTestXml1.TableValidationWarnings.NewTableValidationWarningsRow();
                    wr.ID = xmlValidationWarnings;
                    wr.Message = e.Message;
                    dataSetTestXml1.TableValidationWarnings.AddTableValidationWarningsRow(wr);
                    xmlValidationWarnings++;
                    break;
            }
        }

        internal void DisplayDebugResult(string msgBoxTitle)
        {
            // Rules: [If this class is not used (assembly value) => return]
            //        If error-only and no error => return

            if (!isClassTestEbicsMessage1Active)
                return;
            Exception lastException;
            bool boolAnalyseValid;
            bool withError;
            bool withWarning;
            uint validationListErrorsCount, validationListWarningsCount;
            GetDetailedState(out boolAnalyseValid, out withError, out withWarning, out lastException, out validationListErrorsCount, out validationListWarningsCount);
            // With DisplayErrorsOnly, a message that passed validation shows no dialog, even if it
            // has warnings.
            if (displayErrorsOnly && noError)
                return;

            string msg = string.Format("Message is: {0}\r\n", noError ? "OK" : "NOT OK");
            msg += string.Format("\r\n" + "Has Errors: {0}" + "\r\n", withError ? "YES !" : "no");
            msg += string.Format("Has Warnings: {0}" + "\r\n", withWarning ? "YES !" : "no");
            // 'H004' is labelled V 2.5 and 'H005' V 3.0 in the dialog. H003 has no label.
            msg += string.Format("EBICS Version: {0}" + "\t" + "('H004':V 2.5; 'H005': V 3.0)", ebicsVersion);
            if (lastException != null)
                msg += string.Format("\r\n" + "\r\n" + "Last Exception:" + "\r\n" + "{0}", lastException.ToString());
            if (validationListErrorsCount > 0 || validationListWarningsCount > 0)
            {
                msg += string.Format("\r\n" + "\r\n" + "# of validation errors: {0}" + "\r\n" + "# of validation warnings: {1}", validationListErrorsCount, validationListWarningsCount);
                if (validationListErrorsCount > 0)
                {
                    msg += "\r\n" + "\r\n" + "Validation Errors:";
                    for (int ii = 0; ii < validationListErrorsCount; ii++)
                        msg += string.Format("\r\n" + "\t{0}\t{1}", ii, GetXmlValidationMessage(true, ii));
                }
                if (validationListWarningsCount > 0)
                {
                    msg += "\r\n" + "\r\n" + "Validation Warnings:";
                    for (int ii = 0; ii < validationListWarningsCount; ii++)
                        msg += string.Format("\r\n" + "\t{0}\t{1}", ii, GetXmlValidationMessage(false, ii));
                }
            }
            // The icon is Error when validation did not pass, Warning when it passed with
            // warnings, and Information otherwise. Answering No ends the method without writing a
            // file.
            if (System.Windows.Forms.DialogResult.No == System.Windows.Forms.MessageBox.Show(msg + "\r\n- - - - - - - \r\nShow this XML?", msgBoxTitle,
                MessageBoxButtons.YesNo, noError ? (validationListWarningsCount == 0 ? System.Windows.Forms.MessageBoxIcon.Information : System.Windows.Forms.MessageBoxIcon.Warning) : System.Windows.Forms.MessageBoxIcon.Error))
                return;

            string finalInputXmlLogDir = Path.Combine(new System.IO.FileInfo(System.Windows.Forms.Application.ExecutablePath).DirectoryName, "log");
            if (!Directory.Exists(finalInputXmlLogDir)) Directory.CreateDirectory(finalInputXmlLogDir);
            string filenamePattern = Path.Combine(finalInputXmlLogDir, @"EBICS.{0}.{1}.Xml");
            string tmpLogName = string.Empty;
            // The first unused number is taken, so files are named EBICS.<root>.000.Xml, 001, and
            // so on. Past 999, ToString("000") gives four digits.
            for (int ii = 0; ; ii++)
            {
                tmpLogName = string.Format(filenamePattern, rootNodeName, ii.ToString("000"));
                if (!File.Exists(tmpLogName)) break;
            }
            try
            {
                // The original message text is written, not the document with added namespace
                // declarations. Write errors are ignored and the file is still opened below.
                using (StreamWriter w = new StreamWriter(tmpLogName, false))
                {
                    w.Write(origEbicsMessage);
                    w.Close();
                    w.Dispose();
                }
            }
            catch (Exception)
            {
            }
            System.Diagnostics.Process assocApp = new System.Diagnostics.Process();
            assocApp.StartInfo.FileName = tmpLogName;
            // Starting a Process with a file name opens the file with the application registered
            // for its extension.
            assocApp.Start();
        }
    }
}
