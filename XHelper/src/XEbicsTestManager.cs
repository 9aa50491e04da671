/*
 * Checks an EBICS XML message against the XML schema for its EBICS version and keeps the
 * validation errors and warnings for later queries. The constructor stores the message,
 * AnalyseMessage parses it, finds the root element and passes it to XmlValidateEbicsMessage, which
 * picks the XSD files from the root's Version attribute and validates the document.
 * ValidationEventHandler counts each error and warning and stores it in a DataSetTestXml1 row;
 * GetDetailedState, GetXmlValidationMessage and DisplayDebugResult read those results back. Every
 * public method first checks isClassTestEbicsMessage1Active and skips its work when it is false.
 * Several fields are static, so all instances share them.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using XHelper.Ebics;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using XHelper.ServiceContracts;

namespace XHelper
{
    public class XEbicsTestManager : IXEbicsTestManager
    {
        #region Variables
        /// <summary>
        /// Static, so every instance shares one message; each constructor call replaces it, and
        /// AnalyseMessage and DisplayDebugResult use whichever message was stored last.
        /// </summary>
        private static string origEbicsMessage;
        private static string rootNodeName = string.Empty;
        private static string ebicsVersion = string.Empty;
        private static string xsdPartialPath = string.Empty;
        private static string xsdSourceFile = string.Empty;
        private static string xsdDSigCoreSchemaFile = string.Empty;
        /// <summary>
        /// Running counters that ValidationEventHandler also uses as the row IDs, so they must be
        /// reset before each validation run for the IDs to start at 0 again.
        /// </summary>
        private static int xmlValidationErrors = 0;
        private static int xmlValidationWarnings = 0;
        /// <summary>
        /// Holds the error and warning rows of the latest validation; XmlValidateEbicsMessage
        /// replaces it with a new instance before each run.
        /// </summary>
        private DataSetTestXml1 dataSetTestXml1 = null;

        /// <summary>
        /// Readonly, so only the constructor can set it, and the constructor sets it to false;
        /// every public method checks it first and takes its early return path when it is false.
        /// </summary>
        private readonly bool isClassTestEbicsMessage1Active;
        /// <summary>
        /// Set to true once AnalyseMessage gets past its active check; GetXmlValidationMessage
        /// depends on it to know that an analysis has started.
        /// </summary>
        private bool analyseValid;
        /// <summary>
        /// Set only when AnalyseMessage completes without an exception; GetDetailedState and
        /// DisplayDebugResult read it as the overall result.
        /// </summary>
        private bool noError;
        private bool noWarning;
        private Exception lastException;
        #endregion

        #region public functions
        /// <summary>
        /// Initialize class with message into the private string Message.
        /// </summary>
        public XEbicsTestManager(string ebicsMessage)
        {
            this.isClassTestEbicsMessage1Active = false;
            // Only the message is stored here; no parsing happens until AnalyseMessage is called.
            origEbicsMessage = ebicsMessage;
        }

        /// <summary>
        /// Signals the class state.
        /// </summary>
        /// <returns>Class state into variable isClassTestEbicsMessage1Active</returns>
        public bool IsClassTestEbicsMessage1Active()
        {
            return this.isClassTestEbicsMessage1Active;
        }

        /// <summary>
        /// Returns the root XML element <requested root element>.
        /// </summary>
        /// <param name="throwExceptionIfError">If True the exception "Root element is not found/known." is thrown.</param>
        /// <returns>Root XML element as string or null.</returns>
        public string GetRootElementName(bool throwExceptionIfError)
        {
            // rootNodeName is static and is filled only by AnalyseMessage, so before any analysis
            // this either throws or returns an empty string.
            if (throwExceptionIfError && string.IsNullOrEmpty(rootNodeName))
            {
                throw new Exception("Root element is not found/known.");
            }

            return rootNodeName;
        }

        /// <summary>
        /// Signals whether the message analysis was successful, and errors and warnings occurred.
        /// </summary>
        /// <param name="boolAnalyseValid">Signals whether the message analysis was successful.</param>
        /// <param name="withError">Signals whether errors occurred in the message.</param>
        /// <param name="withWarning">Signals whether warnings occurred in the message.</param>
        /// <param name="lastException">Returns the last exception detected during the analysis, or null if none occurred.</param>
        /// <param name="validationListErrorsCount">Returns the number of validation errors.</param>
        /// <param name="validationListWarningsCount">Returns the number of validation warnings.</param>
        public void GetDetailedState(
            out bool boolAnalyseValid,
            out bool withError,
            out bool withWarning,
            out Exception lastException,
            out uint validationListErrorsCount,
            out uint validationListWarningsCount)
        {
            // When inactive, every output is set to its neutral value so callers always get
            // initialised out parameters.
            if (!isClassTestEbicsMessage1Active)
            {
                boolAnalyseValid = false;
                withError = false;
                withWarning = false;
                lastException = null;
                validationListErrorsCount = 0;
                validationListWarningsCount = 0;
            }
            else
            {
                boolAnalyseValid = analyseValid;
                // Reports an error when no analysis has started or when the last analysis did not
                // finish, and the same logic applies to warnings on the next line.
                withError = !analyseValid || !noError;
                withWarning = !analyseValid || !noWarning;
                // The stored exception is passed back only after an analysis has started;
                // otherwise null is returned.
                lastException = analyseValid ? this.lastException : null;
                // The counters are never negative, so the conversion to uint does not fail.
                validationListErrorsCount = Convert.ToUInt32(xmlValidationErrors);
                validationListWarningsCount = Convert.ToUInt32(xmlValidationWarnings);
            }
        }

        /// <summary>
        /// Returns the error/warning message associated with a specific index.
        /// </summary>
        /// <param name="getError">True is returned if the index fetches an error else the index fetches a warning.</param>
        /// <param name="index">Index of the error oder warning. Must not exceed validationListErrorsCount/validationListWarningsCount.</param>
        public string GetXmlValidationMessage(bool getError, int index)
        {
            if (!isClassTestEbicsMessage1Active)
            {
                return string.Empty;
            }

            // Called before AnalyseMessage, no rows exist yet, so this is treated as a misuse
            // rather than an empty result.
            if (analyseValid == false)
            {
                throw new Exception("Invalid call of GetXmlValidationMessage() without having calles AnalyseMessage().");
            }

            // Valid indexes run from 0 to count minus 1; for example, with 3 errors, index 3 is
            // rejected here.
            if ((getError && index >= xmlValidationErrors) || (!getError && index >= xmlValidationWarnings))
            {
                throw new ArgumentException("Index out of range.", "index");
            }

            if (this.dataSetTestXml1 == null)
            {
                throw new Exception("No memory database found.");
            }

            string[] records = null;
            if (getError)
            {
                if(this.dataSetTestXml1.TableValidationErrors.Count == 0)
                {
                    throw new Exception("No data found.");
                }

                // ValidationEventHandler gives rows the IDs 0, 1, 2 in the order of the events, so
                // the index equals the ID and exactly one row should match.
                records = (from e in this.dataSetTestXml1.TableValidationErrors
                           where e.ID == index
                           select e.Message).ToArray();
            }
            else
            {
                if (this.dataSetTestXml1.TableValidationWarnings.Count == 0)
                {
                    throw new Exception("No data found.");
                }

                records = (from e in this.dataSetTestXml1.TableValidationWarnings
                           where e.ID == index
                           select e.Message).ToArray();
            }

            // More than one match would mean the IDs were not reset between runs; no match means
            // the table does not line up with the counters.
            if (records.Length != 1)
            {
                throw new Exception(string.Format("Unexpected query result. Expected records: 1 instead of {0} recoord(s).", records.Length));
            }

            return records[0];
        }

        /// <summary>
        /// Analyses the message to obtain the necessary data.
        /// </summary>
        /// <param name="ebicsNamespace">Namespace of the EBICS message as known from the database.</param>
        /// <returns>True if successfully analysed else false.</returns>
        public bool AnalyseMessage(string ebicsNamespace)
        {
            // Returns true without any analysis when inactive, so callers cannot tell this case
            // from a successful check by the return value alone.
            if (!isClassTestEbicsMessage1Active)
            {
                return true;
            }
            analyseValid = true;

            // Validate XML
            XmlDocument ebicsDoc = new XmlDocument();
            // No resolver is set, so loading does not fetch external DTDs or entities while
            // parsing.
            ebicsDoc.XmlResolver = null;
            try
            {
                // Parse errors are stored in lastException and reported as false, not thrown.
                ebicsDoc.LoadXml(origEbicsMessage);
            }
            catch (Exception ex)
            {
                lastException = ex;
                return false;
            }

            XmlNode ebicsRoot = null;
            try
            {
                // The message must begin with an XML declaration; a document whose first node is
                // the root element itself is rejected here.
                if (ebicsDoc.FirstChild == null)
                {
                    throw new Exception("Xml without FirstChild (XmlDeclaration).");
                }
                if (ebicsDoc.FirstChild.NodeType != XmlNodeType.XmlDeclaration)
                {
                    throw new Exception("Xml FirstChild is not XmlDeclaration.");
                }
                if (ebicsDoc.FirstChild.NextSibling == null)
                {
                    throw new Exception("Xml without FirstSibling of XmlDeclaration.");
                }
                ebicsRoot = ebicsDoc.FirstChild.NextSibling;
                // Skips nodes such as comments or whitespace between the declaration and the root
                // until the first element is reached.
                while (ebicsRoot.NodeType != XmlNodeType.Element)
                {
                    if (ebicsRoot.NextSibling == null)
                    {
                        throw new Exception("Xml without root element.");
                    }
                    ebicsRoot = ebicsRoot.NextSibling;
                }
            }
            catch (Exception analyseEx)
            {
                lastException = analyseEx;
                return false;
            }
            // LocalName drops any prefix, so a prefixed root element still matches the names in
            // the switch below.
            rootNodeName = ebicsRoot.LocalName;
            try
            {
                // Only these six root names are validated; any other name becomes an "Unknown
                // EBICS message type" exception that is stored in lastException.
                switch (rootNodeName)
                {
                    case "ebicsUnsecuredRequest":
                    case "ebicsUnsignedRequest":
                    case "ebicsNoPubKeyDigestsRequest":
                    case "ebicsKeyManagementResponse":
                    case "ebicsRequest":
                    case "ebicsResponse":
                        // Throws when validation finds errors, which lands in the catch below and
                        // makes AnalyseMessage return false.
                        XmlValidateEbicsMessage(rootNodeName, ebicsDoc, ebicsNamespace);
                        break;
                    default:
                        throw new Exception(string.Format("Unknown EBICS message type '{0}'.",
                                                          rootNodeName));
                }
            }
            catch (Exception ex)
            {
                lastException = ex;
                return false;
            }

            // Reached only when parsing, root detection and validation all succeeded; warnings
            // alone do not stop this.
            noError = true;
            return noError;
        }
        #endregion

        #region private functions
        /// <summary>
        /// Selects the schema files from the Version attribute, adds missing namespace declarations
        /// to the root, validates the whole document, and throws on any failure or validation error
        /// so that AnalyseMessage can record it.
        /// </summary>
        private void XmlValidateEbicsMessage(
            string rootNodeName,
            XmlDocument ebicsDoc,
            string ebicsNamespace)
        {
            // Searching the namespace
            string documentNamespace = ((ebicsDoc.FirstChild.NextSibling == null) ? ebicsDoc.FirstChild : ebicsDoc.FirstChild.NextSibling).NamespaceURI;
            // The XmlNode indexer returns the first child element with this local name and
            // namespace, here the root element.
            XmlElement e = ebicsDoc[rootNodeName, documentNamespace];

            // Search EBICS version
            if (!e.HasAttribute("Version"))
            {
                throw new Exception("Version attribute missing.");
            }
            ebicsVersion = e.GetAttribute("Version");

            // Selecting XML schema for EBICS standard and version
            string ebicsSchemaFileName = string.Empty;
            string dSigCoreSchemaFileName = string.Empty;
            // Only H003 and H004 are supported; for example, Version "H004" selects
            // xsd\EBICS_H004\ebics_H004.xsd together with xmldsig-core-schema.xsd in the same
            // folder.
            switch (ebicsVersion)
            {
                case "H003":
                    xsdPartialPath = @"xsd\EBICS_H003";
                    ebicsSchemaFileName = "ebics.xsd";
                    dSigCoreSchemaFileName = @"xmldsig-core-schema.xsd";
                    break;
                
                case "H004":
                    xsdPartialPath = @"xsd\EBICS_H004";
                    ebicsSchemaFileName = "ebics_H004.xsd";
                    dSigCoreSchemaFileName = @"xmldsig-core-schema.xsd";
                    break;

                default:
                    throw new Exception(string.Format("Unkown EBICS version '{0}' found.",
                                                      ebicsVersion));
            }

            // Check if xsdFile exists
            string baseDir = new FileInfo(Application.ExecutablePath).DirectoryName;
            // Paths are built from the folder of the running executable, so the xsd folder must be
            // deployed next to it.
            xsdSourceFile = Path.Combine(baseDir, xsdPartialPath, ebicsSchemaFileName);
            if (!File.Exists(xsdSourceFile))
            {
                throw new Exception(string.Format("Cannot find file '{0}'.",
                                                  xsdSourceFile));
            }
            xsdDSigCoreSchemaFile = Path.Combine(baseDir, xsdPartialPath, dSigCoreSchemaFileName);
            if (!File.Exists(xsdDSigCoreSchemaFile))
            {
                throw new Exception(string.Format("Cannot find file '{0}'.",
                                                  xsdDSigCoreSchemaFile));
            }

            // Add missing attributes if required
            bool hasAttDefault = false;
            bool hasAttDS = false;
            bool hasAttXSI = false;
            // Only the attribute names written exactly as xmlns, xmlns:ds and xmlns:xsi count as
            // present; other prefixes for the same URIs are not recognised.
            if (e.HasAttributes)
            {
                for (int i = 0; i < e.Attributes.Count; ++i)
                {
                    switch (e.Attributes.Item(i).Name)
                    {
                        case "xmlns":
                            hasAttDefault = true;
                            break;
                        case "xmlns:ds":
                            hasAttDS = true;
                            break;
                        case "xmlns:xsi":
                            hasAttXSI = true;
                            break;
                    }
                }
            }
            if (hasAttDefault == false)
            {
                XmlAttribute attNS = ebicsDoc.CreateAttribute("xmlns");
                // The default namespace is taken from the caller's ebicsNamespace argument, not
                // from the document.
                attNS.Value = ebicsNamespace;
                e.Attributes.Append(attNS);
            }
            if (hasAttDS == false)
            {
                XmlAttribute attNS = ebicsDoc.CreateAttribute("xmlns:ds");
                attNS.Value = "http://www.w3.org/2000/09/xmldsig#";
                e.Attributes.Append(attNS);
            }
            if (hasAttXSI == false)
            {
                XmlAttribute attNS = ebicsDoc.CreateAttribute("xmlns:xsi");
                attNS.Value = "http://www.w3.org/2001/XMLSchema-instance";
                e.Attributes.Append(attNS);
            }

            // Validate root node for EBICS standard for the associated EBICS version
            string processedXmlFileName = string.Empty;
            try
            {
                // processedXmlFileName tracks which file is being loaded, so the exception below
                // can name the schema that failed.
                processedXmlFileName = xsdDSigCoreSchemaFile;
                XmlTextReader targetFile = new XmlTextReader(xsdDSigCoreSchemaFile);
                targetFile.XmlResolver = null;
                targetFile.DtdProcessing = DtdProcessing.Parse; // DEPRECATED code, but might be necessary for "xmldsig-core-schema.xsd".
                // The signature schema is added first because the EBICS schema uses the ds
                // namespace.
                ebicsDoc.Schemas.Add("http://www.w3.org/2000/09/xmldsig#", targetFile);

                processedXmlFileName = xsdSourceFile;
                targetFile = new XmlTextReader(xsdSourceFile);
                targetFile.DtdProcessing = DtdProcessing.Parse;
                // The EBICS schema is registered under the caller's namespace, so it only applies
                // to elements in that namespace.
                ebicsDoc.Schemas.Add(ebicsNamespace, targetFile);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Cannot load XmlScheme from file '{0}'.",
                                                  processedXmlFileName), ex);
            }

            try
            {
                // Validate reports problems through this handler instead of throwing, so the
                // counters and table rows are the only record of what was found.
                ValidationEventHandler eventHandler = new ValidationEventHandler(ValidationEventHandler);
                this.dataSetTestXml1 = new DataSetTestXml1();
                // Resets the counters before validating so that row IDs start at 0 and match the
                // indexes GetXmlValidationMessage accepts.
                xmlValidationErrors = xmlValidationWarnings = 0;
                ebicsDoc.Validate(eventHandler);
            }
            catch (Exception ex)
            {
                throw new Exception("Cannot validate XmlDocument.", ex);
            }

            // Set before the error check so that the warning state is kept even when errors make
            // this method throw.
            noWarning = (xmlValidationWarnings == 0);
            // For example, 2 errors and 1 warning produce "Detected 2 errors and 1 warnings",
            // which AnalyseMessage stores as lastException.
            if (xmlValidationErrors > 0)
            {
                throw new Exception(string.Format(
                                        "Validation Errors: Detected {0} errors and {1} warnings.",
                                        xmlValidationErrors,
                                        xmlValidationWarnings));
            }
        }

        /// <summary>
        /// Stores each validation event as a row; the row ID is the counter value before it is
        /// incremented, so IDs run 0, 1, 2 per table.
        /// </summary>
        private void ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            switch (e.Severity)
            {
                case XmlSeverityType.Error:
                    var errorRow = new TableValidationErrors();
                    errorRow.ID = xmlValidationErrors;
                    errorRow.Message = e.Message;
                    this.dataSetTestXml1.TableValidationErrors.Add(errorRow);
                    ++xmlValidationErrors;
                    break;
                case XmlSeverityType.Warning:
                    var warnRow = new TableValidationWarnings();
                    warnRow.ID = xmlValidationWarnings;
                    warnRow.Message = e.Message;
                    this.dataSetTestXml1.TableValidationWarnings.Add(warnRow);
                    ++xmlValidationWarnings;
                    break;
            }
        }

        /// <summary>
        /// Display debug results for this class.
        /// </summary>
        public void DisplayDebugResult(string msgBoxTitle)
        {
            // Returns without output when inactive, and the same check guards the other public
            // methods.
            if (!isClassTestEbicsMessage1Active)
            {
                // This is not a debug version
                return;
            }


            bool boolAnalyseValid;
            bool withError;
            bool withWarning;
            Exception lastException;
            uint validationListErrorsCount;
            uint validationListWarningsCount;
            // Reads the results through the public accessor, so the dialog shows the same values a
            // caller would get.
            GetDetailedState(out boolAnalyseValid, out withError, out withWarning, out lastException, out validationListErrorsCount, out validationListWarningsCount);
            // The headline uses noError, while the lines below use withError and withWarning from
            // GetDetailedState.
            string mb1 = string.Format("Message is: {0}\r\n",
                                       (noError ? "OK" : "NOT OK"));
            mb1 += string.Format("\r\nHas Errors: {0}\r\n",
                                 (withError ? "YES !" : "no"));
            mb1 += string.Format("Has Warnings: {0}\r\n",
                                 (withWarning ? "YES !" : "no"));
            mb1 += string.Format("EBICS Version: {0}\t('H004' == EBICS 2.5)",
                                  ebicsVersion);
            if (lastException != null)
            {
                mb1 += string.Format("\r\n\r\nLast Exception:\r\n{0}",
                                     lastException.ToString());
            }

            if(validationListErrorsCount > 0 || validationListWarningsCount > 0)
            {
                mb1 += string.Format("\r\n\r\n# of validation errors: {0}\r\n# of validation warnings: {1}",
                                        validationListErrorsCount,
                                        validationListWarningsCount);
                if (validationListErrorsCount > 0)
                {
                    mb1 += "\r\n\r\nValidation Errors:";
                    for (int i = 0; i < validationListErrorsCount; ++i)
                    {
                        // Each line is the index, a tab and the stored message;
                        // GetXmlValidationMessage throws if a row for that index is missing.
                        mb1 += string.Format("\r\n\t{0}\t{1}",
                                             i,
                                             GetXmlValidationMessage(true, i));
                    }
                }
                if (validationListWarningsCount > 0)
                {
                    mb1 += "\r\n\r\nValidation Warnings:";
                    for (int i = 0; i < validationListWarningsCount; ++i)
                    {
                        mb1 += string.Format("\r\n\t{0}\t{1}",
                                                i,
                                                GetXmlValidationMessage(false, i));
                    }
                }
            }

            // The icon is Error when the analysis did not complete, Warning when it completed with
            // warnings, and Information otherwise; answering No ends the method without writing a
            // file.
            if (MessageBox.Show(mb1 + "\r\n- - - - - - - \r\nShow this XML?", msgBoxTitle, MessageBoxButtons.YesNo, noError ? (validationListWarningsCount == 0 ? MessageBoxIcon.Information : MessageBoxIcon.Warning) : MessageBoxIcon.Error) == DialogResult.No)
            {
                return;
            }

            // Saving this result and display
            string baseDir = Path.Combine(new FileInfo(Application.ExecutablePath).DirectoryName, "log");
            if (!Directory.Exists(baseDir))
            {
                Directory.CreateDirectory(baseDir);
            }
            string fileNameTmp = Path.Combine(baseDir, "EBICS.{0}.{1}.Xml");
            string fileName = string.Empty;
            int seq = 0;
            // Looks for the first free sequence number; for example, when
            // EBICS.ebicsRequest.000.Xml and .001.Xml exist, the message is written as
            // EBICS.ebicsRequest.002.Xml.
            while (true)
            {
                fileName = string.Format(fileNameTmp, rootNodeName, seq.ToString("000"));
                if (!File.Exists(fileName))
                {
                    break;
                }
                ++seq;
            }
            try
            {
                using (StreamWriter wrfile = new StreamWriter(fileName, false))
                {
                    // Writes the message exactly as passed to the constructor, without the
                    // namespace attributes that validation added to the parsed copy.
                    wrfile.Write(origEbicsMessage);
                    wrfile.Close();
                    wrfile.Dispose();
                }
            }
            catch (Exception)
            {
            }

            // Call system function to open export XML file with associated xml reader
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo.FileName = fileName;
            p.Start();
        }
        #endregion
    }
}
