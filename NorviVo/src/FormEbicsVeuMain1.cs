/*
 * Shows the orders of an EBICS signature folder in a read-only grid and sends follow-up EBICS
 * requests for the selected order. An HVZ response XML is parsed by LoadDataSet into
 * DataTableOrderList, one row per OrderDetails element, through a set of node-lookup helpers. The
 * XML comes from one of three places: the path built from targetFileTemplate on load, a fresh
 * download through formEbicsContract1, or a file the user picks. The HVD, HVT, HVS and HVE buttons
 * read the selected grid row back out, build a small request XML in either the H004-and-older
 * layout or the newer BTF layout, and pass it to formEbicsContract1.ExecuteEbicsJob. The caller
 * must set formEbicsContract1, targetFileTemplate and contractEbicsVersion before the actions that
 * read them run.
 */
namespace NorviVo {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;

    public partial class FormEbicsVeuMain1 : Form {
        /// <summary>
        /// Runs every EBICS job for this form. It must be set before the HVZ, HVD, HVT, HVS or HVE
        /// button is clicked, because the handlers call it without a null check.
        /// </summary>
        public FormEbicsContract1 formEbicsContract1;
        /// <summary>
        /// Composite format string with one {0} slot, which the Load handler fills with "HVZ". For
        /// example, "out_{0}.xml" gives "out_HVZ.xml".
        /// </summary>
        public string targetFileTemplate = String.Empty;
        /// <summary>
        /// Compared with "H004" by HVD, HVS and HVE to pick the request layout, while HVT uses the
        /// row's own version instead. It must be non-null before those three buttons are used.
        /// </summary>
        internal string contractEbicsVersion;

        /// <summary>
        /// The dataset the grid actually shows once Load rebinds it. LoadDataSet clears and refills
        /// its DataTableOrderList.
        /// </summary>
        DataSetSigFolder dataSetSigFolder = new DataSetSigFolder();

        public FormEbicsVeuMain1() {
            // Replaces the instance made by the field initializer. This happens before
            // InitializeComponent, so the designer's dataSetSigFolder1 stays a separate object.
            this.dataSetSigFolder = new DataSetSigFolder();
            InitializeComponent();
        }

        /// <summary>
        /// Downloads a fresh HVZ signature folder through the contract form and reloads the grid
        /// from the file path the job returns.
        /// </summary>
        private void ButtonHVZ_Click(object sender, EventArgs e) {
            string ebicsOrderType = "HVZ";
            string tmpFile = this.formEbicsContract1.ExecuteEbicsJob(ebicsOrderType, true);
            // If no file exists at the returned path, only an error box is shown and the grid
            // keeps its current rows.
            if (!System.IO.File.Exists(tmpFile)) {
                string msg = string.Format("Cannot find file {0}." + Environment.NewLine + "Cannot load 'Signature directory'.", tmpFile);
                string caption = "Cannot load Signature Directory";
                MessageBox.Show(msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.LoadDataSet("HVZ", tmpFile);
        }

        /// <summary>
        /// Rebinds the grid to this.dataSetSigFolder, replacing the designer binding, and then
        /// loads the stored HVZ file named by targetFileTemplate.
        /// </summary>
        private void FormEbicsVeuMain1_Load(object sender, EventArgs e) {
            // Without this rebind the grid would stay bound to dataSetSigFolder1, and rows added
            // by LoadDataSet would not appear.
            BindingSource bs = new BindingSource(this.dataSetSigFolder, "DataTableOrderList");
            dataGridViewOrders.DataSource = bs;
            string hvzFile = string.Format(this.targetFileTemplate, "HVZ");
            // A missing file is reported but does not stop the form from opening. The grid stays
            // empty until HVZ or HVZ-from-file is used.
            if (!File.Exists(hvzFile)) {
                string msg = string.Format("Cannot find file {0}." + Environment.NewLine + "Cannot load 'Signature directory'.", hvzFile);
                string caption = "Cannot load Signature Directory";
                MessageBox.Show(msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.LoadDataSet("HVZ", hvzFile);
        }

        /// <summary>
        /// Parses an HVZ XML file into DataTableOrderList, one row per OrderDetails element. It
        /// then shows either the OrderType column (H004 and older) or the BTF service columns
        /// (newer). Any parse or lookup error propagates to the calling event handler, and rows
        /// added before the error stay in the table.
        /// </summary>
        private void LoadDataSet(string sourceFileType, string sourceFile) {
            // Only HVZ is handled. Any other type throws before the table is touched, so existing
            // rows survive.
            if (sourceFileType != "HVZ") {
                throw new NotImplementedException("The only supportet format is 'HVZ'.");
            }
            this.dataSetSigFolder.DataTableOrderList.Clear();
            // AcceptChanges after Clear leaves the table empty with no pending deleted rows, so
            // the reload starts from an empty, unchanged table.
            this.dataSetSigFolder.DataTableOrderList.AcceptChanges();
            XmlDocument hvzFile = new XmlDocument();
            hvzFile.Load(sourceFile);
            // The root namespace is reused for every lookup below, so elements in any other
            // namespace are not found.
            string xmlNs = hvzFile.DocumentElement.NamespaceURI;
            // Takes the last four characters as the version. For example, "urn:org:ebics:H005" is
            // 18 characters long and yields "H005". Shorter namespaces give "Unknown", which sorts
            // after "H004" in the comparisons below and is therefore treated as the newer layout.
            string ebicsVersion = xmlNs.Length >= 18 ? xmlNs.Substring(xmlNs.Length - 4) : "Unknown";


            // Iterate over every "<OrderDetails>" in the file
            foreach (XmlNode xmlOrderDetails in hvzFile.GetElementsByTagName("OrderDetails", xmlNs)) {
                // The cast cannot yield null here, because GetElementsByTagName returns only
                // element nodes.
                this.AddOderDetails2DatSet(xmlOrderDetails as XmlElement, xmlNs, ebicsVersion);
            }

            // Hide/Show Columns
            bool useOldEbicsVersion = (ebicsVersion.CompareTo("H004") <= 0);
            // Columns are looked up by the Name set in the designer, not by DataPropertyName.
            // Renaming a column there must be mirrored here and in the button handlers.
            this.dataGridViewOrders.Columns["orderTypeDataGridViewTextBoxColumn"].Visible = useOldEbicsVersion;
            this.dataGridViewOrders.Columns["Service_ServiceName"].Visible = !useOldEbicsVersion;
            this.dataGridViewOrders.Columns["Service_Scope"].Visible = !useOldEbicsVersion;
            this.dataGridViewOrders.Columns["Service_ServiceOption"].Visible = !useOldEbicsVersion;
            this.dataGridViewOrders.Columns["Service_ContainerType"].Visible = !useOldEbicsVersion;
            this.dataGridViewOrders.Columns["Service_MsgName"].Visible = !useOldEbicsVersion;
            this.dataGridViewOrders.Columns["Service_MsgName_Variant"].Visible = !useOldEbicsVersion;
            this.dataGridViewOrders.Columns["Service_MsgName_Version"].Visible = !useOldEbicsVersion;
            this.dataGridViewOrders.Columns["Service_MsgName_Format"].Visible = !useOldEbicsVersion;
        }

        /// <summary>
        /// Builds one DataTableOrderListRow from an OrderDetails element and appends it to the
        /// table. Required elements throw when missing or present more than once: OrderID,
        /// DataDigest, OrderDataAvailable, OrderDataSize, OriginatorInfo and its PartnerID, UserID,
        /// Name and Timestamp, plus OrderType for H004 and older or ServiceName for newer versions.
        /// Optional elements are stored as DBNull. Lookups cover all descendants, so a name that
        /// also appears deeper counts toward the duplicate check.
        /// </summary>
        private void AddOderDetails2DatSet(XmlElement xmlOneOrder, string xmlNs, string ebicsVersion) {

            // The row is created detached and joins the table only at the end, so an exception
            // midway leaves no partial row behind.
            DataSetSigFolder.DataTableOrderListRow odr_row = this.dataSetSigFolder.DataTableOrderList.NewDataTableOrderListRow();


            // <OrderType>VCT</OrderType>
            if (ebicsVersion.CompareTo("H004") <= 0) {
                // For H004 and older, the order type comes from the OrderType element. Newer files
                // get the fixed value below, which the request builders later send as
                // adminordertype.
                odr_row.OrderType = this.GetNodeContent(xmlOneOrder, "OrderType", xmlNs);
            } else {
                // Not for each order a "OrderType" List|Construct is found.
                // There are not always "OrderType"-Tags in "OrderDetails"-Section.
                odr_row.OrderType = "BTU";
            }

            // <OrderID>A2BN</OrderID>
            odr_row.OrderID = this.GetNodeContent(xmlOneOrder, "OrderID", xmlNs);

            // hard-coded
            odr_row.ResponseOrderDataSource = "HVZ";

            // <FileFormat>pain.001</FileFormat>
            // <FileFormat>Unknown</FileFormat> 
            if (this.ExistNode(xmlOneOrder, "FileFormat", xmlNs)) {
                // ExistNode accepts one or more matches, but GetNodeContent then throws if there
                // is more than one FileFormat.
                odr_row.FileFormat = this.GetNodeContent(xmlOneOrder, "FileFormat", xmlNs);
            } else {
                // Stored as DBNull, so the HVT and HVS/HVE handlers read it back as an empty
                // string.
                odr_row.SetFileFormatNull();
            }

            // <DataDigest ElectSigVersion="A006">...</DataDigest>
            odr_row.DataDigest = this.GetNodeContent(xmlOneOrder, "DataDigest", xmlNs);
            // Reads the SignatureVersion attribute of DataDigest, which is null when the attribute
            // is absent.
            string signVersion = this.GetNodeAttributeContent(xmlOneOrder, "DataDigest", xmlNs, "SignatureVersion");
            // Null, empty and whitespace-only versions all fall back to A006.
            if (string.IsNullOrWhiteSpace(signVersion)) {
                // Use default value.
                odr_row.DataDigestSignatureVersion = "A006";
            } else {
                odr_row.DataDigestSignatureVersion = signVersion;
            }

            // <OrderDataAvailable>true</OrderDataAvailable>
            odr_row.OrderDataAvailable = this.GetNodeContentBool(xmlOneOrder, "OrderDataAvailable", xmlNs);


            // <OrderDataSize>2468</OrderDataSize>
            odr_row.OrderDataSize = this.GetNodeContentInt(xmlOneOrder, "OrderDataSize", xmlNs);

            // <OriginatorInfo
            XmlElement xmlOriginatorInfo = this.GetNodeContentXmlElement(xmlOneOrder, "OriginatorInfo", xmlNs);
            // These lookups search only inside OriginatorInfo, so same-named elements elsewhere in
            // the order do not count toward the single-match rule.
            odr_row.OriginatorInfoPartnerId = this.GetNodeContent(xmlOriginatorInfo, "PartnerID", xmlNs);
            odr_row.OriginatorInfoUserId = this.GetNodeContent(xmlOriginatorInfo, "UserID", xmlNs);
            odr_row.OriginatorInfoName = this.GetNodeContent(xmlOriginatorInfo, "Name", xmlNs);
            // An unparsable timestamp shows an error box and stores today's date instead of
            // aborting the load.
            odr_row.OriginatorInfoTimeStamp = this.GetNodeContentDateTime(xmlOriginatorInfo, "Timestamp", xmlNs);

            // Kept per row because HVT picks its request layout from the row's version rather than
            // the contract's.
            odr_row.EbicsVersion = ebicsVersion;

            // Uses the same comparison as LoadDataSet, so the stored fields match the columns that
            // will be visible.
            if (ebicsVersion.CompareTo("H004") <= 0) {
                // H001 bis H004

                // No Types 
                odr_row.SetService_ServiceNameNull();
                odr_row.SetService_ScopeNull();
                odr_row.SetService_ServiceOptionNull();
                odr_row.SetService_ContainerTypeNull();
                odr_row.SetService_MsgNameNull();
                odr_row.SetService_MsgName_VariantNull();
                odr_row.SetService_MsgName_VersionNull();
                odr_row.SetService_MsgName_FormatNull();
            } else {
                // H005

                // <ServiceName>MCT</ServiceName>
                odr_row.Service_ServiceName = this.GetNodeContent(xmlOneOrder, "ServiceName", xmlNs);

                // <Scope>BIL</Scope>
                if (this.ExistNode(xmlOneOrder, "Scope", xmlNs)) {
                    // Scope is optional. When it is absent the cell is DBNull and the request
                    // builders send an empty value.
                    odr_row.Service_Scope = this.GetNodeContent(xmlOneOrder, "Scope", xmlNs);
                } else {
                    // Fallback value
                    odr_row.SetService_ScopeNull();
                }

                // <ServiceOption>SE1</ServiceOption>
                if (this.ExistNode(xmlOneOrder, "ServiceOption", xmlNs)) {
                    odr_row.Service_ServiceOption = this.GetNodeContent(xmlOneOrder, "ServiceOption", xmlNs);
                } else {
                    // Fallback value
                    odr_row.SetService_ServiceOptionNull();
                }


                // <Container containerType="ZIP">
                string containerType = this.GetNodeAttributeContent(xmlOneOrder, "Container", xmlNs, "containerType");
                // Null covers both a missing Container element and a missing containerType
                // attribute. An empty attribute value is also stored as DBNull.
                if (string.IsNullOrEmpty(containerType)) {
                    odr_row.SetService_ContainerTypeNull();
                } else {
                    odr_row.Service_ContainerType = containerType;
                }


                // <MsgName version="2019005V05" variant="000001" format="pain.001.001.09.sepa">
                if (this.ExistNode(xmlOneOrder, "MsgName", xmlNs)) {
                    // The InnerText of MsgName is the message name itself. Its variant, version
                    // and format attributes are read separately below.
                    odr_row.Service_MsgName = this.GetNodeContent(xmlOneOrder, "MsgName", xmlNs);
                } else {
                    // Fallback value
                    odr_row.SetService_MsgNameNull();
                }

                // Each of the three MsgName attributes is optional on its own, and a missing or
                // empty one becomes DBNull.
                string variant = this.GetNodeAttributeContent(xmlOneOrder, "MsgName", xmlNs, "variant");
                if (string.IsNullOrEmpty(variant)) {
                    odr_row.SetService_MsgName_VariantNull();
                } else {
                    odr_row.Service_MsgName_Variant = variant;
                }

                string msgNameVersion = this.GetNodeAttributeContent(xmlOneOrder, "MsgName", xmlNs, "version");
                if (string.IsNullOrEmpty(msgNameVersion)) {
                    odr_row.SetService_MsgName_VersionNull();
                } else {
                    odr_row.Service_MsgName_Version = msgNameVersion;
                }

                string msgNameFormat = this.GetNodeAttributeContent(xmlOneOrder, "MsgName", xmlNs, "format");
                if (string.IsNullOrEmpty(msgNameFormat)) {
                    odr_row.SetService_MsgName_FormatNull();
                } else {
                    odr_row.Service_MsgName_Format = msgNameFormat;
                }
            }

            // Only here does the row join the table and, through the binding, appear in the grid.
            dataSetSigFolder.DataTableOrderList.AddDataTableOrderListRow(odr_row);
        }

        /// <summary>
        /// Returns the named attribute of the matching element, or null when the element or
        /// attribute is missing. More than one matching element makes GetNodeContentXmlElement
        /// throw.
        /// </summary>
        private string GetNodeAttributeContent(XmlElement xmlBaseSourceElement, string nodeName, string ns, string attributeName) {
            if (ExistNode(xmlBaseSourceElement, nodeName, ns)) {
                XmlElement node = GetNodeContentXmlElement(xmlBaseSourceElement, nodeName, ns);
                // GetAttribute returns an empty string for a missing attribute, so this check is
                // what keeps that case as null.
                if (node.HasAttribute(attributeName)) {
                    return node.GetAttribute(attributeName);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the text of the single descendant with this local name and namespace. Zero or
        /// several matches throw, with the searched element's text in the message to help locate
        /// the order.
        /// </summary>
        private string GetNodeContent(XmlElement xmlOneOrder, string nodeName, string ns) {
            XmlNodeList nodeResults = xmlOneOrder.GetElementsByTagName(nodeName, ns);
            if (nodeResults == null || nodeResults.Count != 1) {
                throw new Exception(string.Format("Node <{0}> (NS: '{1}') not found.\r\nSource: {2}", nodeName, ns, xmlOneOrder.InnerText));
            }
            // InnerText joins all text below the element, so a node with child elements yields
            // their combined text.
            return nodeResults[0].InnerText;
        }

        /// <summary>
        /// Only the exact lower-case text "true" maps to true; "1", "True" or any other text gives
        /// false.
        /// </summary>
        private bool GetNodeContentBool(XmlElement xmlOneOrder, string nodeName, string ns) {
            XmlNodeList nodeResults = xmlOneOrder.GetElementsByTagName(nodeName, ns);
            if (nodeResults == null || nodeResults.Count != 1) {
                throw new Exception(string.Format("Node <{0}> (NS: '{1}') not found.\r\nSource: {2}", nodeName, ns, xmlOneOrder.InnerText));
            }
            return nodeResults[0].InnerText == "true";
        }

        /// <summary>
        /// Convert.ToInt32 throws FormatException on non-numeric text and OverflowException above
        /// 2147483647. Either one propagates out of the load.
        /// </summary>
        private int GetNodeContentInt(XmlElement xmlOneOrder, string nodeName, string ns) {
            XmlNodeList nodeResults = xmlOneOrder.GetElementsByTagName(nodeName, ns);
            if (nodeResults == null || nodeResults.Count != 1) {
                throw new Exception(string.Format("Node <{0}> (NS: '{1}') not found.\r\nSource: {2}", nodeName, ns, xmlOneOrder.InnerText));
            }
            return Convert.ToInt32(nodeResults[0].InnerText);
        }

        /// <summary>
        /// Returns the matching element itself, so callers can read its attributes or search within
        /// it.
        /// </summary>
        private XmlElement GetNodeContentXmlElement(XmlElement xmlOneOrder, string nodeName, string ns) {
            XmlNodeList nodeResults = xmlOneOrder.GetElementsByTagName(nodeName, ns);
            if (nodeResults == null || nodeResults.Count != 1) {
                throw new Exception(string.Format("Node <{0}> (NS: '{1}') not found.\r\nSource: {2}", nodeName, ns, xmlOneOrder.InnerText));
            }
            // The cast holds because GetElementsByTagName returns only elements.
            return (XmlElement)nodeResults[0];
        }

        /// <summary>
        /// Parses the text with Convert.ToDateTime, which uses the current culture's date rules.
        /// </summary>
        private DateTime GetNodeContentDateTime(XmlElement xmlOneOrder, string nodeName, string ns) {
            XmlNodeList nodeResults = xmlOneOrder.GetElementsByTagName(nodeName, ns);
            if (nodeResults == null || nodeResults.Count != 1) {
                throw new Exception(string.Format("Node <{0}> (NS: '{1}') not found.\r\nSource: {2}", nodeName, ns, xmlOneOrder.InnerText));
            }
            try {
                return Convert.ToDateTime(nodeResults[0].InnerText);
            } catch (Exception ex1) {
                MessageBox.Show(string.Format("Source string: '{0}'." + Environment.NewLine + Environment.NewLine + "{1}", nodeResults[0].InnerText, ex1.ToString()), "Invalid Timestamp detected", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Reached only after a parse failure, so the row gets today's date at midnight instead
            // of stopping the import.
            return DateTime.Today;
        }

        /// <summary>
        /// Returns true for one or more matches. Callers that then read the node still require
        /// exactly one.
        /// </summary>
        private bool ExistNode(XmlElement xmlOneOrder, string nodeName, string ns) {
            XmlNodeList nodeResults = xmlOneOrder.GetElementsByTagName(nodeName, ns);
            if (nodeResults == null || nodeResults.Count < 1) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds an HVD request from the selected order and runs it through the contract form.
        /// </summary>
        private void ButtonHvd_Click(object sender, EventArgs e) {
            // With the grid's default selection mode, a row counts as selected only when its row
            // header is clicked. A selected cell alone leaves SelectedRows empty and shows this
            // warning.
            if (dataGridViewOrders.SelectedRows.Count == 0) {
                System.Windows.Forms.MessageBox.Show("Bitte Zahlungsauftrag auswählen.", "HVD abrufen", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // When several rows are selected, only the first in SelectedRows is used.
            DataGridViewRow selRow = dataGridViewOrders.SelectedRows[0];
            // Cells are fetched by designer column name. Hidden columns such as EbicsVersion still
            // carry their bound values.
            string orderType = this.GetDataGridViewCellValueString(selRow.Cells["orderTypeDataGridViewTextBoxColumn"]);
            string orderId = this.GetDataGridViewCellValueString(selRow.Cells["orderIDDataGridViewTextBoxColumn"]);
            string fileFormat = this.GetDataGridViewCellValueString(selRow.Cells["fileFormatDataGridViewTextBoxColumn"]);
            string partnerId = this.GetDataGridViewCellValueString(selRow.Cells["originatorInfoPartnerIdDataGridViewTextBoxColumn"]);
            string ebicsVersion = this.GetDataGridViewCellValueString(selRow.Cells["EbicsVersion"]);

            string service_ServiceName = GetDataGridViewCellValueString(selRow.Cells["Service_ServiceName"]);
            string service_Scope = GetDataGridViewCellValueString(selRow.Cells["Service_Scope"]);
            string service_ServiceOption = GetDataGridViewCellValueString(selRow.Cells["Service_ServiceOption"]);
            string service_ContainerType = GetDataGridViewCellValueString(selRow.Cells["Service_ContainerType"]);
            string service_MsgName = GetDataGridViewCellValueString(selRow.Cells["Service_MsgName"]);
            string service_MsgNameVariant = GetDataGridViewCellValueString(selRow.Cells["Service_MsgName_Variant"]);
            string service_MsgNameVersion = GetDataGridViewCellValueString(selRow.Cells["Service_MsgName_Version"]);
            string service_MsgNameFormat = GetDataGridViewCellValueString(selRow.Cells["Service_MsgName_Format"]);


            string hvdRequest = null;
            // The layout follows the contract's version, not the row's EbicsVersion read above.
            if (this.contractEbicsVersion.CompareTo("H004") <= 0) {
                // For example, partner P1, type VCT and order A2BN give <partnerid value="P1"
                // /><ordertype value="VCT" /><orderid value="A2BN" /> inside <doc>.
                hvdRequest = string.Format("<?xml version=\"1.0\" encoding=\"ISO-8859-1\" standalone=\"yes\"?><doc><partnerid value=\"{0}\" /><ordertype value=\"{1}\" /><orderid value=\"{2}\" /></doc>", partnerId, orderType, orderId);
            } else {
                // The newer layout has adminordertype plus all eight BTF fields. DBNull cells
                // arrive as empty value attributes, so optional fields are sent empty rather than
                // left out.
                hvdRequest = "<?xml version=\"1.0\" encoding=\"ISO-8859-1\" standalone=\"yes\"?>" +
                             "<doc>" +
                             "<partnerid value=\"" + partnerId + "\" />" +
                             "<adminordertype value=\"" + orderType + "\" />" +
                             "<btfServicename value=\"" + service_ServiceName + "\" />" +
                             "<btfScope value=\"" + service_Scope + "\" />" +
                             "<btfServiceoption value=\"" + service_ServiceOption + "\" />" +
                             "<btfContainertype value=\"" + service_ContainerType + "\" />" +
                             "<btfMsgname value=\"" + service_MsgName + "\" />" +
                             "<btfMsgnamevariant value=\"" + service_MsgNameVariant + "\" />" +
                             "<btfMsgnameversion value=\"" + service_MsgNameVersion + "\" />" +
                             "<btfMsgnameformat value=\"" + service_MsgNameFormat + "\" />" +
                             "<orderid value=\"" + orderId + "\" />" +
                             "</doc>";
            }

            this.formEbicsContract1.ExecuteEbicsJob("HVD", hvdRequest, true, null);


        }

        /// <summary>
        /// Maps DBNull to an empty string; any other value is cast to string. A non-string cell,
        /// such as the check box or size column, would therefore throw InvalidCastException.
        /// </summary>
        private string GetDataGridViewCellValueString(DataGridViewCell cell) {
            if (Convert.IsDBNull(cell.Value)) {
                return string.Empty;
            } else {
                return (string)cell.Value;
            }
        }

        /// <summary>
        /// Asks the user how much transaction detail to fetch, then sends an HVT request built from
        /// the selected row.
        /// </summary>
        private void ButtonHvt_Click(object sender, EventArgs e) {
            if (dataGridViewOrders.SelectedRows.Count == 0) {
                System.Windows.Forms.MessageBox.Show("Bitte Zahlungsauftrag auswählen.", "HVT abrufen", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            DataGridViewRow selRow = dataGridViewOrders.SelectedRows[0];
            DataGridViewCell cell;
            cell = selRow.Cells["orderTypeDataGridViewTextBoxColumn"];
            // Order type, order ID and partner ID are cast directly because AddOderDetails2DatSet
            // always fills them. File format may be DBNull and is mapped to an empty string below.
            string orderType = (string)cell.Value;
            cell = selRow.Cells["orderIDDataGridViewTextBoxColumn"];
            string orderId = (string)cell.Value;
            cell = selRow.Cells["fileFormatDataGridViewTextBoxColumn"];
            string fileFormat = (cell.Value == null || cell.Value == DBNull.Value) ? string.Empty : (string)cell.Value;
            cell = selRow.Cells["originatorInfoPartnerIdDataGridViewTextBoxColumn"];
            string partnerId = (string)cell.Value;
            string ebicsVersion = this.GetDataGridViewCellValueString(selRow.Cells["EbicsVersion"]);

            string service_ServiceName = GetDataGridViewCellValueString(selRow.Cells["Service_ServiceName"]);
            string service_Scope = GetDataGridViewCellValueString(selRow.Cells["Service_Scope"]);
            string service_ServiceOption = GetDataGridViewCellValueString(selRow.Cells["Service_ServiceOption"]);
            string service_ContainerType = GetDataGridViewCellValueString(selRow.Cells["Service_ContainerType"]);
            string service_MsgName = GetDataGridViewCellValueString(selRow.Cells["Service_MsgName"]);
            string service_MsgNameVariant = GetDataGridViewCellValueString(selRow.Cells["Service_MsgName_Variant"]);
            string service_MsgNameVersion = GetDataGridViewCellValueString(selRow.Cells["Service_MsgName_Version"]);
            string service_MsgNameFormat = GetDataGridViewCellValueString(selRow.Cells["Service_MsgName_Format"]);

            FormHvtParameter FormHvtParameter1 = new FormHvtParameter();
            FormHvtParameter1.partnerId = partnerId;
            FormHvtParameter1.orderType = orderType;
            FormHvtParameter1.fileFormat = fileFormat;
            FormHvtParameter1.orderId = orderId;

            FormHvtParameter1.svcName = service_ServiceName;
            FormHvtParameter1.svcScope = service_Scope;
            FormHvtParameter1.svcOption = service_ServiceOption;
            FormHvtParameter1.svcContainer = service_ContainerType;
            FormHvtParameter1.svcMsgName = service_MsgName;
            FormHvtParameter1.svcMsgNameVariant = service_MsgNameVariant;
            FormHvtParameter1.svcMsgNameVersion = service_MsgNameVersion;
            FormHvtParameter1.svcMsgNameFormat = service_MsgNameFormat;

            FormHvtParameter1.ebicsVersion = ebicsVersion;

            // Any dialog result other than OK returns without running a job.
            if (FormHvtParameter1.ShowDialog(this) != System.Windows.Forms.DialogResult.OK) {
                return;
            }

            bool completeOrderData;
            int fetchLimit, fetchOffset;
            // Reports the user's choice. fetchLimit and fetchOffset go into the request only when
            // completeOrderData is false.
            FormHvtParameter1.IsCompleteOrderData(out completeOrderData, out fetchLimit, out fetchOffset);


            string hvtRequest;
            // Unlike HVD, HVS and HVE, the layout here depends on the row's EbicsVersion. A row
            // from an older HVZ file therefore gets the old layout whatever the contract version
            // is.
            if (ebicsVersion.CompareTo("H004") <= 0) {
                // For example, limit 100 and offset 0 append <completeorderdata value="false"
                // /><fetchlimit value="100" /><fetchoffset value="0" /> after orderid.
                hvtRequest = completeOrderData ?
                    "<?xml version=\"1.0\" encoding=\"ISO-8859-1\" standalone=\"yes\"?><doc><partnerid value=\"" + partnerId + "\" /><ordertype value=\"" + orderType + "\" /><orderid value=\"" + orderId + "\" /><completeorderdata value=\"true\" /></doc>"
                    : "<?xml version=\"1.0\" encoding=\"ISO-8859-1\" standalone=\"yes\"?><doc><partnerid value=\"" + partnerId + "\" /><ordertype value=\"" + orderType + "\" /><orderid value=\"" + orderId + "\" /><completeorderdata value=\"false\" />" + string.Format("<fetchlimit value=\"{0}\" />", fetchLimit) + string.Format("<fetchoffset value=\"{0}\" />", fetchOffset) + "</doc>";
            } else {
                // The newer layout puts adminordertype and the BTF fields between partnerid and
                // orderid. The completeorderdata and fetch elements follow orderid, as in the old
                // layout.
                hvtRequest = completeOrderData ?
                    "<?xml version=\"1.0\" encoding=\"ISO-8859-1\" standalone=\"yes\"?>" +
                        "<doc>" +
                        "<partnerid value=\"" + partnerId + "\" />" +
                        "<adminordertype value=\"" + orderType + "\" />" +
                        "<btfServicename value=\"" + service_ServiceName + "\" />" +
                        "<btfScope value=\"" + service_Scope + "\" />" +
                        "<btfServiceoption value=\"" + service_ServiceOption + "\" />" +
                        "<btfContainertype value=\"" + service_ContainerType + "\" />" +
                        "<btfMsgname value=\"" + service_MsgName + "\" />" +
                        "<btfMsgnamevariant value=\"" + service_MsgNameVariant + "\" />" +
                        "<btfMsgnameversion value=\"" + service_MsgNameVersion + "\" />" +
                        "<btfMsgnameformat value=\"" + service_MsgNameFormat + "\" />" +
                        "<orderid value=\"" + orderId + "\" />" +
                        "<completeorderdata value=\"true\" />" +
                        "</doc>"
                    :
                    "<?xml version=\"1.0\" encoding=\"ISO-8859-1\" standalone=\"yes\"?>" +
                        "<doc>" +
                        "<partnerid value=\"" + partnerId + "\" />" +
                        "<adminordertype value=\"" + orderType + "\" />" +
                        "<btfServicename value=\"" + service_ServiceName + "\" />" +
                        "<btfScope value=\"" + service_Scope + "\" />" +
                        "<btfServiceoption value=\"" + service_ServiceOption + "\" />" +
                        "<btfContainertype value=\"" + service_ContainerType + "\" />" +
                        "<btfMsgname value=\"" + service_MsgName + "\" />" +
                        "<btfMsgnamevariant value=\"" + service_MsgNameVariant + "\" />" +
                        "<btfMsgnameversion value=\"" + service_MsgNameVersion + "\" />" +
                        "<btfMsgnameformat value=\"" + service_MsgNameFormat + "\" />" +
                        "<orderid value=\"" + orderId + "\" />" +
                        "<completeorderdata value=\"false\" />" +
                        string.Format("<fetchlimit value=\"{0}\" />", fetchLimit) +
                        string.Format("<fetchoffset value=\"{0}\" />", fetchOffset) +
                        "</doc>";
            }

            this.formEbicsContract1.ExecuteEbicsJob("HVT", hvtRequest, true, null);
        }

        /// <summary>
        /// HVS and HVE share one request builder and differ only in the order type passed to the
        /// job.
        /// </summary>
        private void ButtonHvs_Click(object sender, EventArgs e) {
            this.ExecuteHvsHve("HVS");
        }

        private void ButtonHve_Click(object sender, EventArgs e) {
            this.ExecuteHvsHve("HVE");
        }

        /// <summary>
        /// Builds the request shared by HVS and HVE from the selected row and sends it under the
        /// given order type. The type also appears in the warning title, for example "HVE abrufen".
        /// </summary>
        private void ExecuteHvsHve(string ebicsOrderType) {
            if (dataGridViewOrders.SelectedRows.Count == 0) {
                System.Windows.Forms.MessageBox.Show("Bitte Zahlungsauftrag auswählen.", string.Format("{0} abrufen", ebicsOrderType), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            DataGridViewRow selRow = dataGridViewOrders.SelectedRows[0];
            DataGridViewCell cell;
            cell = selRow.Cells["orderTypeDataGridViewTextBoxColumn"];
            string orderType = (string)cell.Value;
            cell = selRow.Cells["orderIDDataGridViewTextBoxColumn"];
            string orderId = (string)cell.Value;
            cell = selRow.Cells["fileFormatDataGridViewTextBoxColumn"];
            string fileFormat = (cell.Value == null || cell.Value == DBNull.Value) ? string.Empty : (string)cell.Value;
            cell = selRow.Cells["originatorInfoPartnerIdDataGridViewTextBoxColumn"];
            string partnerId = (string)cell.Value;
            cell = selRow.Cells["dataDigestDataGridViewTextBoxColumn"];
            // The stored DataDigest text is sent unchanged as the hash value.
            string dataDigest = (string)cell.Value;
            string ebicsVersion = this.GetDataGridViewCellValueString(selRow.Cells["EbicsVersion"]);

            string service_ServiceName = GetDataGridViewCellValueString(selRow.Cells["Service_ServiceName"]);
            string service_Scope = GetDataGridViewCellValueString(selRow.Cells["Service_Scope"]);
            string service_ServiceOption = GetDataGridViewCellValueString(selRow.Cells["Service_ServiceOption"]);
            string service_ContainerType = GetDataGridViewCellValueString(selRow.Cells["Service_ContainerType"]);
            string service_MsgName = GetDataGridViewCellValueString(selRow.Cells["Service_MsgName"]);
            string service_MsgNameVariant = GetDataGridViewCellValueString(selRow.Cells["Service_MsgName_Variant"]);
            string service_MsgNameVersion = GetDataGridViewCellValueString(selRow.Cells["Service_MsgName_Version"]);
            string service_MsgNameFormat = GetDataGridViewCellValueString(selRow.Cells["Service_MsgName_Format"]);

            string hvsHvdRequest;
            // The layout is chosen by the contract version, as in HVD.
            if (this.contractEbicsVersion.CompareTo("H004") <= 0) {
                hvsHvdRequest = string.Format("<?xml version=\"1.0\" encoding=\"ISO-8859-1\" standalone=\"yes\"?><doc><partnerid value=\"{0}\" /><ordertype value=\"{1}\" /><orderid value=\"{2}\" /><hash value=\"{3}\" /></doc>", partnerId, orderType, orderId, dataDigest);
            } else {
                // Uses the same element order as HVD's newer layout, with hash added after
                // orderid.
                hvsHvdRequest = "<?xml version=\"1.0\" encoding=\"ISO-8859-1\" standalone=\"yes\"?>"
                              + "<doc>"
                              + "<partnerid value=\"" + partnerId + "\" />"

                              + "<adminordertype value=\"" + orderType + "\" />"
                              + "<btfServicename value=\"" + service_ServiceName + "\" />"
                              + "<btfScope value=\"" + service_Scope + "\" />"
                              + "<btfServiceoption value=\"" + service_ServiceOption + "\" />"
                              + "<btfContainertype value=\"" + service_ContainerType + "\" />"
                              + "<btfMsgname value=\"" + service_MsgName + "\" />"
                              + "<btfMsgnamevariant value=\"" + service_MsgNameVariant + "\" />"
                              + "<btfMsgnameversion value=\"" + service_MsgNameVersion + "\" />"
                              + "<btfMsgnameformat value=\"" + service_MsgNameFormat + "\" />"

                              + "<orderid value=\"" + orderId + "\" />"
                              + "<hash value=\"" + dataDigest + "\" />"
                              + "</doc>";
            }

            string destinationFilename = null;
            // Passes false and a null destination name, where HVD and HVT pass true and null.
            this.formEbicsContract1.ExecuteEbicsJob(ebicsOrderType, hvsHvdRequest, false, destinationFilename);
        }

        /// <summary>
        /// Loads an HVZ file chosen by the user instead of downloading one. Cancelling the dialog
        /// leaves the grid unchanged.
        /// </summary>
        private void ButtonHvzAusDatei_Click(object sender, EventArgs e) {
            if (openFileDialog1.ShowDialog(this) != DialogResult.OK) {
                return;
            }
            // There is no File.Exists check here, because the dialog's default CheckFileExists
            // setting already requires an existing file. Parse errors still propagate from
            // LoadDataSet.
            this.LoadDataSet("HVZ", openFileDialog1.FileName);
        }

        private void ButtonClose_Click(object sender, EventArgs e) {
            this.Close();
        }
    }
}
