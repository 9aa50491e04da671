/*
 * Looks up Swiss bank clearing numbers in the master data that SixBankenstamm.ReadSixBankenstamm
 * supplies. That data is loaded lazily and kept in two forms: an XML document holding every field
 * of every record, and a DataTable of eight string columns. The name, VALNEREL, Hauptsitz, entry
 * and QR-IBAN lookups run XPath queries against the document's Clearing elements, trying BCNummer,
 * BCNummerNeu and Hauptsitz in an order that differs per lookup. FindFinancialInstitutionInfoByBC
 * searches the DataTable instead. Bank names and entries are memoized in the static Hashdata
 * dictionaries that all instances share, while VALNEREL and Hauptsitz numbers are memoized per
 * instance. Two Hauptsitz numbers, 9000 and 80000, get special mappings to and from VALNEREL
 * numbers.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Xml;

namespace ZalroRix.Shared.Core
{
    /// <summary>
    /// Lookups and most caches live on the instance, but the bank-name and entry caches in Hashdata
    /// are shared by every instance. FindFinancialInstitutionInfoByBC builds its own instance
    /// rather than using Instance.
    /// </summary>
    public class BankClearing
    {
        /// <summary>
        /// Each column name is also a field name of the records from ReadSixBankenstamm. The
        /// DataTable gets one string column per name, and the XPaths below query child elements of
        /// Clearing by these same names.
        /// </summary>
        public const string ColumnNameBCNummer       = "BCNummer";
        public const string ColumnNameBCNummerNeu    = "BCNummerNeu";
        public const string ColumnNameBankinstitut   = "Bankinstitut";
        public const string ColumnNamePlz            = "Plz";
        public const string ColumnNameOrt            = "Ort";
        public const string ColumnNameAddress       =  "Postadresse";
        public const string ColumnNamePostKonto     =  "Postkonto";
        public const string ColumnNameCountryCode     =  "Landcode";


        /// <summary>
        /// The number is inserted without quotes, so XPath 1.0 compares it as a number against each
        /// element's text. An input of 0123 therefore yields the literal 0123, which equals 123 and
        /// matches a BCNummer of 123.
        /// </summary>
        private const string XPathClearingNo      = "/Data/Clearing[BCNummer={0}]";
        private const string XPathNewClearingNo   = "/Data/Clearing[BCNummerNeu={0}]";
        private const string XPathHauptsitzClearingNo = "/Data/Clearing[Hauptsitz={0}]";
        private const string XPathBankinstitut    = "Bankinstitut";
        private const string XPathHauptsitz       = "Hauptsitz";
        /// <summary>
        /// ClearingNoToBankName returns this name when it finds no Bankinstitut text and the input
        /// equals Constants.constPayNetValnerelClearingNo.
        /// </summary>
        private const string BankNamePayNet = "PayNet";
        /// <summary>
        /// Holds the same document as xmlListBankClearing once one of the clearing-number lookups
        /// has fetched it through GetListBankClearing; until then it is null.
        /// </summary>
        private XmlDocument xmlBankClearingStamm;
        private XmlDocument xmlListBankClearing;
        /// <summary>
        /// GetDataTableBankClearing builds this on first use; FindFinancialInstitutionInfoByBC
        /// reads it.
        /// </summary>
        private DataTable dataTableBC;

        public const uint ValnerelClearingNo_PostFinance = 1; // PostFinance setzt immer 1 als VALNEREL-Clearingnummer ein, auch wenn sie eine andere Clearingnummer haben
        public const uint ValnerelClearingNo_ZHKB = 700; // Zuercher Kantonalbank (780) setzt 700

        /// <summary>
        /// ClearingNoToValnerelClearingNo turns this Hauptsitz number into
        /// ValnerelClearingNo_PostFinance. ValnerelClearingNoToHauptsitzClearingNo turns 1 back
        /// into 9000, so name and Hauptsitz lookups can still reach the Hauptsitz record.
        /// </summary>
        private const uint HauptsitzClearingNo_PostFinance = 9000; // PostFinance Hauptsitz hat immer bei der Clearingnummer 9000
        /// <summary>
        /// Used only when forceRaiffeisenToUseHauptsitzClearingNo is false: a Hauptsitz of 80000 is
        /// then replaced by the branch number itself.
        /// </summary>
        private const uint HauptsitzClearingNo_Raiffeisen = 80000; // Raiffeisen Hauptsitz hat immer bei der Clearingnummer 80000

        /// <summary>
        /// Per-instance memo tables. The VALNEREL table stores every result, including string.Empty. The
        /// Hauptsitz table stores only numbers that were found, so a miss is looked up again on
        /// each call.
        /// </summary>
        ConcurrentDictionary<string, string> _hauptSitzClearingNoByBranchClearingNo = new ConcurrentDictionary<string, string>();
        /// <summary>
        /// Keyed by the branch number and the flag joined with '|', e.g. 123|False, because the
        /// flag changes the result.
        /// </summary>
        ConcurrentDictionary<string, string> _valnerelClearingNoByBranchClearingNo = new ConcurrentDictionary<string, string>();

        /// <summary>
        /// Returns the single object held by Nested, created on first access. Constructing the
        /// class directly still gives separate instances with their own loaded data and
        /// per-instance caches.
        /// </summary>
        public static BankClearing Instance
        {
            get { return Nested.instance; }
        }

        /// <summary>
        /// On first call, builds the table from a fresh ReadSixBankenstamm read and keeps it. If
        /// the read returns null, null is returned and the next call reads again.
        /// </summary>
        public DataTable GetDataTableBankClearing()
         {
            DataTable dt = this.dataTableBC;
            if (dt is null)
            {
                List<List<SixRecordFieldType>> sixBankenstamm = SixBankenstamm.ReadSixBankenstamm();
                if (sixBankenstamm != null)
                {
                    this.dataTableBC = this.CreateDataTable(sixBankenstamm);
                    dt = this.dataTableBC;
                }
            }

            return dt;
        }


        /// <summary>
        /// Follows the same lazy pattern as GetDataTableBankClearing but makes its own read, so the
        /// XML document and the DataTable come from separate calls to ReadSixBankenstamm.
        /// </summary>
        public XmlDocument GetListBankClearing()
        {
            var xml = this.xmlListBankClearing;
            if (xml is null)
            {
                List<List<SixRecordFieldType>> sixBankenstamm = SixBankenstamm.ReadSixBankenstamm();
                if (sixBankenstamm != null)
                {
                    this.xmlListBankClearing = this.CreateXmlDocument(sixBankenstamm);
                    xml = this.xmlListBankClearing;
                }
            }

            return xml;
        }

        /// <summary>
        /// An unknown number yields a placeholder of the form Bank[Hauptsitz=number] rather than
        /// null; an empty input yields string.Empty.
        /// </summary>
        public string GetBankName(string valnerelClearingNo)
        {
            return this.GetBankNameWithHashTable(valnerelClearingNo, false);
        }

        /// <summary>
        /// With returnNullIfUnknown true, both an empty input and an unknown number give null; with
        /// false, an empty input gives string.Empty.
        /// </summary>
        public string GetBankName(string valnerelClearingNo, bool returnNullIfUnknown)
        {
            return this.GetBankNameWithHashTable(valnerelClearingNo, returnNullIfUnknown);
        }

        #region hash table access methods

        /// <summary>
        /// Handles empty input before touching the cache, then memoizes ClearingNoToBankName in the
        /// static Hashdata.ValnerelClearingHashTable. A stored null or placeholder is returned on
        /// later calls with the same key, just like a found name.
        /// </summary>
        private string GetBankNameWithHashTable(string valnerelClearingNo, bool returnNullIfUnknown)
        {
	        if (string.IsNullOrEmpty(valnerelClearingNo))
	        {
		        if (returnNullIfUnknown)
		        {
			        return null;
		        }

		        return string.Empty;
	        }

	        // The flag is part of the key because it changes the result for unknown numbers: 123
	        // gives the keys 123_False and 123_True, stored separately.
	        string key = $"{valnerelClearingNo}_{returnNullIfUnknown}";

            if (Hashdata.ValnerelClearingHashTable.ContainsKey(key))
                return Hashdata.ValnerelClearingHashTable[key];

            string bankName = this.ClearingNoToBankName(valnerelClearingNo, returnNullIfUnknown);
            // A failed store is logged, and the computed name is still returned, so a caching
            // error does not change the result.
            try
            {
                Hashdata.ValnerelClearingHashTable[key] = bankName;
            }
            catch (Exception ex)
            {
                Exceptions.AddData(ex, "key", key);
                Exceptions.AddData(ex, "bankName", bankName);
                var msg = "Unable to add entry in ValnerelClearingHashTable";
                Log.LogManager.Instance.WriteLogMsg(Log.LogManager.LogLevel.Error, Log.LogManager.LogType.Technical, msg, ex);

            }
            return bankName;
        }

        #endregion hash table access methods

        /// <summary>
        /// Memoizes ClearingNoToValnerelClearingNo per instance. A null or empty branch number maps
        /// to string.Empty and is stored under a key that begins with the separator.
        /// </summary>
        public string GetValnerelClearingNo(string branchClearingNo, bool forceRaiffeisenToUseHauptsitzClearingNo = false)
        {
            var parameterCompositeKey = $"{branchClearingNo}|{forceRaiffeisenToUseHauptsitzClearingNo}";
            string valnerelClearingNo = string.Empty;
            if (!_valnerelClearingNoByBranchClearingNo.TryGetValue(parameterCompositeKey, out valnerelClearingNo))
            {
                valnerelClearingNo = this.ClearingNoToValnerelClearingNo(branchClearingNo, forceRaiffeisenToUseHauptsitzClearingNo);
                _valnerelClearingNoByBranchClearingNo[parameterCompositeKey] = valnerelClearingNo;
            }


            return valnerelClearingNo;
        }

        #region CheckIsValidQRIban

        /// <summary>
        /// Returns the BcNummer of the bank whose number is embedded in a Swiss QR-IBAN. Returns
        /// null when the string is empty, fails IBANFunc.IsSwissQRIBAN, or names no known bank.
        /// </summary>
        public string CheckIsValidQRIban(string qrIban)
        {
            string resultValnerelCode = null;
            if (!string.IsNullOrEmpty(qrIban) && SELLAZA.CoreLib.IBANFunc.IsSwissQRIBAN(qrIban))
            {
                var valnerelCode = qrIban;

                // Spaces are stripped first so that the fixed offsets below also work on IBANs
                // printed in groups of four.
                if (valnerelCode.IndexOf(' ') > -1)
                {
                    valnerelCode = valnerelCode.Replace(" ", string.Empty);
                }

                // The five characters after the two-letter country code and the two check digits
                // hold the institution number. Leading zeros are dropped, e.g. 03100 becomes 3100,
                // which also keeps the Hashdata cache key the same as for a plain 3100.
                valnerelCode = valnerelCode.Substring(4, 5);
                valnerelCode = valnerelCode.TrimStart(new [] { '0' });

                var bankEntry = GetBankFromBC(valnerelCode);
                if(bankEntry != null)
                {
                    // The returned number comes from the matched entry, so it can differ from the
                    // IBAN digits when the match was made on BCNummerNeu.
                    resultValnerelCode = bankEntry.BcNummer;
                }
            }
            return resultValnerelCode;
        }

        #endregion CheckIsValidQRIban
        /// <summary>
        /// Returns null for empty input, or when no record or Hauptsitz element is found.
        /// </summary>
        public string GetHauptsitzClearingNo(string clearingNo)
        {
            return this.ClearingNoToHauptsitzClearingNo(clearingNo);
        }

        #region GetBankFromBC


        /// <summary>
        /// Converted with int.ToString, so the cache key carries no leading zeros.
        /// </summary>
        public BankClearingEntry GetBankFromBC(int sixClearingNo)
        {
            return GetBankFromBC(sixClearingNo.ToString());
        }

        /// <summary>
        /// Memoizes GetBankFromBCUncached in the static Hashdata.SixClearingNumbers and stores null
        /// for unknown numbers too, so a miss is not searched again for the life of the process.
        /// </summary>
        public BankClearingEntry GetBankFromBC(string sixClearingNo)
        {
	        if (Hashdata.SixClearingNumbers.ContainsKey(sixClearingNo))
            {
		        return Hashdata.SixClearingNumbers[sixClearingNo];
            }


	        BankClearingEntry clearingEntry =this.GetBankFromBCUncached(sixClearingNo);
	        try
	        {
		        Hashdata.SixClearingNumbers[sixClearingNo] = clearingEntry;
	        }
	        catch (Exception ex)
	        {
		        Exceptions.AddData(ex, "sixClearingNo", sixClearingNo);
		        Exceptions.AddData(ex, "clearingEntry", clearingEntry);
		        var msg = "Unable to add entry in 'SixClearingNumbers'";
                Log.LogManager.Instance.WriteLogMsg(Log.LogManager.LogLevel.Error, Log.LogManager.LogType.Technical, msg, ex);

            }
            return clearingEntry;
        }


        /// <summary>
        /// Tries BCNummerNeu first and falls back to BCNummer, taking the first match. Each matched
        /// Clearing element must carry BCNummer, BCNummerNeu, Bankinstitut, Plz and Ort children,
        /// because their InnerText is read without a null check.
        /// </summary>
        private BankClearingEntry GetBankFromBCUncached(string clearingNo)
        {
            BankClearingEntry _bankFromBC = null;
            // Returns null when the master data could not be read, just as it does for a number
            // with no match.
            XmlDocument xmlListBankClearing = this.GetListBankClearing();

            if (xmlListBankClearing != null)
            {
                string xPath = string.Format(BankClearing.XPathNewClearingNo, clearingNo);
                XmlNodeList xmlSelectedNodes = xmlListBankClearing.SelectNodes(xPath);

                if (xmlSelectedNodes == null || xmlSelectedNodes.Count == 0)
                {
                    xPath = string.Format(BankClearing.XPathClearingNo, clearingNo);
                    xmlSelectedNodes = xmlListBankClearing.SelectNodes(xPath);
                }

                if (xmlSelectedNodes != null && xmlSelectedNodes.Count > 0)
                {
                    XmlNode _node = xmlSelectedNodes[0];
                    String _bcNummer = _node.SelectSingleNode(BankClearing.ColumnNameBCNummer).InnerText;
                    String _bcNummerNeu = _node.SelectSingleNode(BankClearing.ColumnNameBCNummerNeu).InnerText;
                    String _bankinstitut = _node.SelectSingleNode(BankClearing.XPathBankinstitut).InnerText;
                    String _plz = _node.SelectSingleNode(BankClearing.ColumnNamePlz).InnerText;
                    String _ort = _node.SelectSingleNode(BankClearing.ColumnNameOrt).InnerText;

                    _bankFromBC = new BankClearingEntry(_bcNummer, _bcNummerNeu, _bankinstitut, _plz, _ort);
                }
            }
            return _bankFromBC;
        }

        #endregion GetBankFromBC

        /// <summary>
        /// Adds one string column per relevant field name, then one row per record. Fields not in
        /// the list are dropped, and a column missing from a record stays DBNull in that row.
        /// </summary>
        private DataTable CreateDataTable(List<List<SixRecordFieldType>> sixBankenstamm)
        {
            var dataTable = new DataTable();
            var listOfRelevantSixRecordFieldTypes = new List<String>();
            listOfRelevantSixRecordFieldTypes.Add(BankClearing.ColumnNameBCNummer);
            listOfRelevantSixRecordFieldTypes.Add(BankClearing.ColumnNameBCNummerNeu);
            listOfRelevantSixRecordFieldTypes.Add(BankClearing.ColumnNameBankinstitut);
            listOfRelevantSixRecordFieldTypes.Add(BankClearing.ColumnNamePlz);
            listOfRelevantSixRecordFieldTypes.Add(BankClearing.ColumnNameOrt);
            listOfRelevantSixRecordFieldTypes.Add(BankClearing.ColumnNameAddress);
            listOfRelevantSixRecordFieldTypes.Add(BankClearing.ColumnNamePostKonto);
            listOfRelevantSixRecordFieldTypes.Add(BankClearing.ColumnNameCountryCode);

            // create the datatable values
            foreach (String sixFieldName in listOfRelevantSixRecordFieldTypes)
            {
                this.AddColumn(sixFieldName, "System.String", ref dataTable);
            }

            // add bank clearing records to datatable
            foreach (List<SixRecordFieldType> sixBank in sixBankenstamm)
            {
                this.AddBank(sixBank, listOfRelevantSixRecordFieldTypes, ref dataTable);
            }

            return dataTable;
        }

        private void AddColumn(String columnName, String dataType, ref DataTable currentDataTableBC)
        {
            System.Data.DataColumn newColumn = new System.Data.DataColumn();
            newColumn.ColumnName = columnName;
            // Type.GetType resolves the type name passed by CreateDataTable, which is always
            // System.String.
            newColumn.DataType = System.Type.GetType(dataType);
            currentDataTableBC.Columns.Add(newColumn);
        }

        /// <summary>
        /// Copies only the listed fields into the new row, matched by field name, and appends the
        /// row even when none matched.
        /// </summary>
        private void AddBank(List<SixRecordFieldType> sixBank, List<String> listSixFieldNames,
                             ref DataTable currentDataTableBC)
        {
            System.Data.DataRow drBank = currentDataTableBC.NewRow();

            foreach (SixRecordFieldType _sixRecordFieldType in sixBank)
            {
                if (listSixFieldNames.Contains(_sixRecordFieldType.FieldName))
                {
                    // An empty Landcode defaults to CH; a record with no Landcode field at all
                    // leaves the cell DBNull.
                    if (String.IsNullOrEmpty(_sixRecordFieldType.FieldValue) && ColumnNameCountryCode == _sixRecordFieldType.FieldName)
                    {
                        drBank[_sixRecordFieldType.FieldName] = "CH";
                    }
                    else
                    {
                        drBank[_sixRecordFieldType.FieldName] = _sixRecordFieldType.FieldValue;
                    }
                }
            }

            currentDataTableBC.Rows.Add(drBank);
        }
        /// <summary>
        /// Builds the document that the XPath lookups search: an ISO-8859-1 declaration, a Data
        /// root with Origin, Type and SchemaVersion attributes, and one Clearing child per record.
        /// </summary>
        private XmlDocument CreateXmlDocument(List<List<SixRecordFieldType>> sixBankenstamm)
        {
            var xmlListBankClearing = new XmlDocument();

            XmlDeclaration xmldecl;
            xmldecl = xmlListBankClearing.CreateXmlDeclaration("1.0", "ISO-8859-1", null);
            xmlListBankClearing.AppendChild(xmldecl);

            XmlElement xmlDataNode = xmlListBankClearing.CreateElement("Data");
            XmlFunctions.AddAttribute(ref xmlListBankClearing, ref xmlDataNode, "Origin", "MELBETRA");
            XmlFunctions.AddAttribute(ref xmlListBankClearing, ref xmlDataNode, "Type", "BankClearing");
            XmlFunctions.AddAttribute(ref xmlListBankClearing, ref xmlDataNode, "SchemaVersion", "1.0");
            xmlListBankClearing.AppendChild(xmlDataNode);

            foreach (List<SixRecordFieldType> sixBank in sixBankenstamm)
            {
                this.AddBank(ref xmlListBankClearing, ref xmlDataNode, sixBank);
            }

            return xmlListBankClearing;
        }

        /// <summary>
        /// Unlike the DataTable variant, this passes every field of the record to
        /// XmlFunctions.AddElement, so Clearing elements also carry fields such as Hauptsitz that
        /// the Hauptsitz XPaths query.
        /// </summary>
        private void AddBank(ref XmlDocument xmlListBankClearing, ref XmlElement xmlNodeData,
                             List<SixRecordFieldType> sixBank)
        {
            XmlElement xmlElemBankClearing = xmlListBankClearing.CreateElement("Clearing");
            xmlNodeData.AppendChild(xmlElemBankClearing);

            foreach (SixRecordFieldType _sixRecordFieldType in sixBank)
            {
                XmlFunctions.AddElement(ref xmlListBankClearing, ref xmlElemBankClearing, _sixRecordFieldType.FieldName,
                                 _sixRecordFieldType.FieldValue);
            }
        }

        /// <summary>
        /// Searches by BCNummer, then by BCNummerNeu, then by Hauptsitz after mapping 1 to 9000,
        /// and returns the trimmed Bankinstitut text. For example, an input of 1 with no record of
        /// its own matches the first record whose Hauptsitz is 9000.
        /// </summary>
        private string ClearingNoToBankName(string valnerelClearingNo, bool returnNullIfUnknown)
        {
            string ret = String.Empty;

            if (!String.IsNullOrEmpty(valnerelClearingNo))
            {
                // GetListBankClearing may still return null; in that case no query runs and the
                // input is treated as unknown.
                if (xmlBankClearingStamm == null) { this.xmlBankClearingStamm = this.GetListBankClearing(); }

                try
                {
                    if (this.xmlBankClearingStamm != null)
                    {
                        string xPath = String.Format(BankClearing.XPathClearingNo, valnerelClearingNo);
                        System.Xml.XmlNode nodeBank = this.xmlBankClearingStamm.SelectSingleNode(xPath);

                        if (nodeBank == null)
                        {
                            xPath = String.Format(BankClearing.XPathNewClearingNo, valnerelClearingNo);
                            nodeBank = this.xmlBankClearingStamm.SelectSingleNode(xPath);
                        }

                        // Only numbers found under neither BCNummer nor BCNummerNeu reach the
                        // Hauptsitz search, which takes the first Clearing element with that
                        // Hauptsitz.
                        if (nodeBank == null)
                        {
                            string hauptsitzClearingNo = ValnerelClearingNoToHauptsitzClearingNo(valnerelClearingNo);
                            xPath = String.Format(BankClearing.XPathHauptsitzClearingNo, hauptsitzClearingNo);
                            nodeBank = this.xmlBankClearingStamm.SelectSingleNode(xPath);
                        }

                        if (nodeBank != null)
                        {
                            System.Xml.XmlNode nodeBankname = nodeBank.SelectSingleNode(XPathBankinstitut);
                            if (nodeBankname != null)
                            {
                                ret = nodeBankname.InnerText.Trim();
                            }
                        }

                        // This fallback name applies only when no Bankinstitut text was found,
                        // whether or not a record matched.
                        if (String.IsNullOrEmpty(ret) && valnerelClearingNo == Constants.constPayNetValnerelClearingNo)
                        {
                            ret = BankNamePayNet;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the queries is logged with the input attached, and the
                    // method continues with whatever name has been set so far.
                    Exceptions.AddData(ex, "valnerelClearingNo", valnerelClearingNo);
                    var technicalErrorMessage = "Wrong clearing no";

                    Log.LogManager.Instance.WriteLogMsg(Log.LogManager.LogLevel.Error, Log.LogManager.LogType.Technical, technicalErrorMessage, ex);

                }

                // An unknown number is logged as a warning here. Because GetBankNameWithHashTable
                // stores the result, a later call with the same number and flag returns the stored
                // value without reaching this point.
                if (string.IsNullOrEmpty(ret))
                {
                    if (returnNullIfUnknown)
                    {
                        ret = null;
                    }
                    else
                    {
                        ret = $"Bank[Hauptsitz={valnerelClearingNo}]";
                    }

                    string warningMessage = $"Unknown VALNEREL-ClearingNo (Hauptsitz): \"{valnerelClearingNo}\" (returnNullIfUnknown={returnNullIfUnknown})";
                    Log.LogManager.Instance.WriteLogMsg(Log.LogManager.LogLevel.Warning, Log.LogManager.LogType.Technical, warningMessage, "");

                }
            }

            return ret;
        }

        /// <summary>
        /// Maps ValnerelClearingNo_PostFinance (1) to its Hauptsitz number 9000 and leaves every
        /// other input unchanged.
        /// </summary>
        private string ValnerelClearingNoToHauptsitzClearingNo(string valnerelClearingNo)
        {
            if (valnerelClearingNo == ValnerelClearingNo_PostFinance.ToString())
            {
                return HauptsitzClearingNo_PostFinance.ToString();
            }
            return valnerelClearingNo;
        }

        /// <summary>
        /// Starts from the branch number and replaces it with the trimmed Hauptsitz of the record
        /// whose BCNummer matches; BCNummerNeu is not searched here. Afterwards 9000 becomes 1 and,
        /// unless forced, 80000 is set back to the branch number. For example, a branch 4567 with
        /// Hauptsitz 80000 gives 4567, or 80000 when forced.
        /// </summary>
        private string ClearingNoToValnerelClearingNo(string branchClearingNo, bool forceRaiffeisenToUseHauptsitzClearingNo = false)
        {
            string ret = String.Empty;

            if (!String.IsNullOrEmpty(branchClearingNo))
            {
                if (xmlBankClearingStamm == null) { this.xmlBankClearingStamm = this.GetListBankClearing(); }

                // A number with no record, or whose record lacks a Hauptsitz element, passes
                // through unchanged.
                ret = branchClearingNo;

                if (this.xmlBankClearingStamm != null)
                {
                    string xPath = String.Format(BankClearing.XPathClearingNo, branchClearingNo);
                    System.Xml.XmlNode bankNode = this.xmlBankClearingStamm.SelectSingleNode(xPath);
                    if (bankNode != null)
                    {
                        System.Xml.XmlNode hauptsitzNode = bankNode.SelectSingleNode(BankClearing.XPathHauptsitz);
                        if (hauptsitzNode != null)
                        {
                            ret = hauptsitzNode.InnerText.Trim();
                        }
                    }
                }

                // This mapping runs after the lookup, so both a branch whose Hauptsitz is 9000 and
                // an input of 9000 with no record become 1.
                if (ret == HauptsitzClearingNo_PostFinance.ToString())
                {
                    ret = ValnerelClearingNo_PostFinance.ToString();
                }

                if (!forceRaiffeisenToUseHauptsitzClearingNo)
                {
                    if (ret == HauptsitzClearingNo_Raiffeisen.ToString())
                    {
                        ret = branchClearingNo;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Searches BCNummer, then BCNummerNeu, then records that name the input as their
        /// Hauptsitz, then the same search after mapping 1 to 9000. Returns that record's trimmed
        /// Hauptsitz, or null; only found values are cached per instance.
        /// </summary>
        private string ClearingNoToHauptsitzClearingNo(string clearingNo)
        {
            string ret = null;

            if (!String.IsNullOrEmpty(clearingNo))
            {
                // A cached value returns before the document is loaded at all.
                if (_hauptSitzClearingNoByBranchClearingNo.TryGetValue(clearingNo, out ret)) return ret;						

                if (xmlBankClearingStamm == null) { this.xmlBankClearingStamm = this.GetListBankClearing(); }

                if (this.xmlBankClearingStamm != null)
                {
                    string xPath = String.Format(BankClearing.XPathClearingNo, clearingNo);
                    System.Xml.XmlNode bankNode = this.xmlBankClearingStamm.SelectSingleNode(xPath);

                    if (bankNode == null)
                    {
                        xPath = String.Format(BankClearing.XPathNewClearingNo, clearingNo);
                        bankNode = this.xmlBankClearingStamm.SelectSingleNode(xPath);
                    }

                    // This step lets a Hauptsitz number resolve to itself: 9000 finds a record
                    // whose Hauptsitz is 9000 and returns 9000.
                    if (bankNode == null)
                    {
                        xPath = String.Format(BankClearing.XPathHauptsitzClearingNo, clearingNo);
                        bankNode = this.xmlBankClearingStamm.SelectSingleNode(xPath);
                    }

                    if (bankNode == null)
                    {
                        string hauptsitzClearingNo = ValnerelClearingNoToHauptsitzClearingNo(clearingNo);
                        xPath = String.Format(BankClearing.XPathHauptsitzClearingNo, hauptsitzClearingNo);
                        bankNode = this.xmlBankClearingStamm.SelectSingleNode(xPath);
                    }

                    if (bankNode != null)
                    {
                        System.Xml.XmlNode hauptsitzNode = bankNode.SelectSingleNode(BankClearing.XPathHauptsitz);
                        if (hauptsitzNode != null)
                        {
                            ret = hauptsitzNode.InnerText.Trim();
                            _hauptSitzClearingNoByBranchClearingNo[clearingNo] = ret;
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Finds the DataTable row whose BCNummer equals bc and builds address lines from it.
        /// Returns null for empty bc, no matching row, a bank without a Postkonto (other than 9000)
        /// or a row with no Bankinstitut.
        /// </summary>
        public static FinancialInstitutionInfo FindFinancialInstitutionInfoByBC(string bc)
        {
            if (!string.IsNullOrEmpty(bc))
            {
                // A new instance is created on every call, so the DataTable is read and built each
                // time rather than taken from Instance.
                var bankClearing = new BankClearing();
                var dataRow = DataTables.Find(bankClearing.GetDataTableBankClearing(), BankClearing.ColumnNameBCNummer, bc);
                if (dataRow != null)
                {
                    var info = new FinancialInstitutionInfo();

                    info.BC = bc;

                    object poko = dataRow[BankClearing.ColumnNamePostKonto];
                    if (poko != null && poko is string)
                    {
                        info.PostKonto = (string)poko;
                    }

                    // These cells may hold DBNull, from a record that lacks the field; the type
                    // checks below then leave the field empty. Postkonto above
                    // tolerates DBNull.
                    object name = dataRow[BankClearing.ColumnNameBankinstitut];
                    object address = dataRow[BankClearing.ColumnNameAddress];
                    object plz = dataRow[BankClearing.ColumnNamePlz];
                    object ort = dataRow[BankClearing.ColumnNameOrt];

                    if (name != null && name is string)
                    {
                        info.Name = (string)name;
                    }
                    if (address != null && address is string)
                    {
                        info.Address = (string)address;
                    }
                    if (plz != null && plz is string)
                    {
                        info.Plz = (string)plz;
                    }
                    if (ort != null && ort is string)
                    {
                        info.Ort = (string)ort;
                    }

                    // Only banks with a Postkonto value, or the exact string 9000 itself, qualify
                    // for address lines.
                    var isPOFI = bc == HauptsitzClearingNo_PostFinance.ToString();
                    var hasPoko = !string.IsNullOrEmpty(info.PostKonto);

                    if (hasPoko || isPOFI)
                    {                        
                        if(!string.IsNullOrEmpty(info.Name))
                        {
                            info.AdressField1 = info.Name;
                            info.AdressField2 = info.Address;

                            // Postal code and town are joined with a space when both are present,
                            // e.g. 1234 and Xdorf give 1234 Xdorf. Otherwise whichever one is
                            // present is used, and AdressField4 stays empty.
                            if (!string.IsNullOrEmpty(info.Plz) && !string.IsNullOrEmpty(info.Ort))
                            {
                                info.AdressField3 = $"{info.Plz} {info.Ort}";
                            }
                            else if (!string.IsNullOrEmpty(info.Plz))
                            {
                                info.AdressField3 = info.Plz;
                            }
                            else if (!string.IsNullOrEmpty(info.Ort))
                            {
                                info.AdressField3 = info.Ort;
                            }
                            return info;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Every property starts as string.Empty, and FindFinancialInstitutionInfoByBC assigns only
        /// non-null strings, so its callers never see a null property.
        /// </summary>
        public class FinancialInstitutionInfo
        {
            public FinancialInstitutionInfo()
            {
                this.PostKonto = string.Empty;
                this.BC = string.Empty;
                this.Name = string.Empty;
                this.Address = string.Empty;
                this.Ort = string.Empty;
                this.Plz = string.Empty;
                this.AdressField1 = string.Empty;
                this.AdressField2 = string.Empty;
                this.AdressField3 = string.Empty;
                this.AdressField4 = string.Empty;
            }
            public string Name { get; set; }
            public string BC { get; set; }
            public string PostKonto { get; set; }
            public string Address { get; set; }
            public string Plz { get; set; }
            public string Ort { get; set; }
            public string AdressField1 { get; set; }
            public string AdressField2 { get; set; }
            public string AdressField3 { get; set; }
            public string AdressField4 { get; set; }
        }

        /// <summary>
        /// Nested class to wrap singleton behavior.
        /// </summary>
        private class Nested
        {
            /// <summary>
            /// The explicit static constructor delays creation until Nested is first touched, which
            /// happens only through Instance.
            /// </summary>
            internal static readonly BankClearing instance;
            static Nested()
            {
                instance = new BankClearing();
            }
        }
    }
}
