/*
 * Fills an EDocument from a PDF's first-page text, its Info dictionary and its XMP metadata.
 * GetIbanInformation should run first, because it sets AccountNumber and ClearingNumber and
 * GetMetadata takes a snapshot of that clearing number to choose the keyword parser. GetMetadata
 * sends keys containing "Date" to ParseDate and Keywords to one of three parsers picked by
 * institution or clearing number. It uses Title as the subject when the subject is blank and
 * stores everything else in MetaData as text. GetMetadataPdfA feeds XMP keywords back through
 * GetMetadata and overwrites CreationDate from the XMP creation date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using Sellaza.Welletro.DocumentHandler.Helper;

using iTextSharp.text.pdf;
using System.Text;

using iTextSharp.xmp;
using iTextSharp.xmp.properties;
using Sellaza.Welletro.Portable.FormatHandler;
using Account = Sellaza.Welletro.Portable.FormatHandler.Account;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl.EDocuments
{
    internal static class PdfHelper
    {
        /// <summary>
        /// Fallback used by GetIbanInformation when the caller passes no pattern or an empty one.
        /// </summary>
        private const string IbanPattern = @"[A-Z]{2}[0-9]{2} [0-9]{4} [0-9]{4} [0-9]{4} [0-9]{4} [0-9]{1}";

        /// <summary>
        /// Selects the keyword parser in GetMetadata; Unknown is the default and leaves the choice
        /// to the clearing number.
        /// </summary>
        internal enum FinancialInstitution
        {
            Unknown = 0,
            BRIRITOR
        }

        /// <summary>
        /// Takes the first regex match, passes it through RemoveSpaces and stores it as
        /// AccountNumber; with no match the account becomes an empty string, replacing any earlier
        /// value. Only a number accepted by Account.IsValidBankAccount yields a clearing number,
        /// e.g. a bank code "00700" becomes "700". Any exception, including one from null text, is
        /// swallowed and leaves doc as far as it got.
        /// </summary>
        internal static void GetIbanInformation(string text, EDocument doc, string ibanPattern = null)
        {
            try
            {
                if (string.IsNullOrEmpty(ibanPattern))
                {
                    ibanPattern = IbanPattern;
                }
                doc.AccountNumber = Regex.Match(text, ibanPattern).Groups[0].Value.RemoveSpaces();
                if (Account.IsValidBankAccount(doc.AccountNumber))
                {
                    var iban = Account.GetIBANData(doc.AccountNumber, false);
                    doc.ClearingNumber = iban.BCNumber.TrimStart('0');
                }
            }
            catch (Exception) { }
        }

        internal static void GetMetadata(Dictionary<string, string> infoList, EDocument doc, FinancialInstitution fi = FinancialInstitution.Unknown)
        {
            if (infoList == null)
            {
                return;
            }

            // Read once before the loop, so a clearing number set later in the same call by
            // BRIRITOR parsing cannot change which parser handles Keywords.
            var clearingNumber = (doc.ClearingNumber.IsNullOrWhiteSpace()) ? string.Empty : doc.ClearingNumber;

            #region Loop MetaData (all Keys of iTextSharp.text.pdf.PdfReader.Info property)

            foreach (var item in infoList)
            {
                // Date values are usually: "D:20151019093000+02'00'"
                if (item.Key.Contains("Date"))
                {
                    ParseDate(item.Key, item.Value, doc);
                    continue;
                }

                switch (item.Key)
                {
                    // The BRIRITOR check comes before the clearing-number check; all other
                    // documents get the raw value stored.
                    case "Keywords":
                        if (fi == FinancialInstitution.BRIRITOR)
                        {
                            ParseKeywordsBRIRITOR(item.Value, doc);
                            break;
                        }
                        if (clearingNumber == "700")
                        {
                            // Zurcher Kantonalbank (ELLELIA) uses a colon separated structure (eg. "7:9251:2014 QUART 3:9267:5002 Kursgewinne"
                            ParseKeywordsELLELIA(item.Value, doc);
                            break;
                        }
                        ParseKeywords(item.Value, doc);
                        break;
                    // Both readers set Subject from the file name first, so Title is normally kept
                    // as metadata and becomes the subject only when that name gave a blank
                    // subject.
                    case "Title":
                        // set subject only if not already set from attachment filename...
                        if (doc.Subject.IsNullOrWhiteSpace())
                        {
                            doc.Subject = item.Value;
                            break;
                        }
                        doc.MetaData.Add(item.Key, item.Value, MetaDataList.DataTypes.StringType);
                        break;
                    default:
                        doc.MetaData.Add(item.Key, item.Value, MetaDataList.DataTypes.StringType);
                        break;
                }
            }

            #endregion
        }

        
        /// <summary>
        /// Parses the XMP packet as UTF-8 text. Any failure, such as malformed XML or an unparsable
        /// date, is swallowed and leaves doc with whatever was already set.
        /// </summary>
        internal static void GetMetadataPdfA(byte[] metadataBytes, EDocument doc, FinancialInstitution fi = FinancialInstitution.Unknown)
        {
            try
            {

                if (metadataBytes == null)
                {
                    return;
                }

                // XMP keywords go through the Info path too, but always with
                // FinancialInstitution.Unknown, so BRIRITOR keyword parsing never runs from here.
                var xmp = XmpMetaFactory.ParseFromString(Encoding.UTF8.GetString(metadataBytes));

                IXmpProperty prop = xmp.GetProperty(XmpConst.NS_PDF, "Keywords");
                if (prop != null)
                {
                    // Reusing GetMetadata means its clearing-number check still applies, so a
                    // "700" document also gets the ELLELIA parser for XMP keywords.
                    GetMetadata(new Dictionary<string, string> { { "Keywords", prop.Value } }, doc);
                }

                IXmpProperty dateParsed = xmp.GetProperty("http://ns.adobe.com/xap/1.0/", "CreateDate");
                if (dateParsed != null)
                {
                    // Unlike ParseDate, this overwrites CreationDate without a check, using
                    // Convert.ToDateTime with the current culture; because the readers call this
                    // after GetMetadata, an XMP date wins over the Info date.
                    doc.CreationDate = Convert.ToDateTime(dateParsed.Value);
                }

            }
            catch
            {
                // parsing data failed...
            }

        }


        #region Private functions

        /// <summary>
        /// Info dates look like "D:20151019093000+02'00'": the first two characters are dropped and
        /// the rest is cut to 14 characters, giving "20151019093000", which parses to 19 October
        /// 2015 09:30:00; the time-zone suffix is discarded.
        /// </summary>
        private static void ParseDate(string key, string value, EDocument doc)
        {
            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            var dfs = new[] {
                                "yyyyMMddHHmmss",
                                "o" // ISO 8601 Timestamp
                            };

            try
            {
                // A one-character value makes Substring throw, and the catch then stores the raw
                // value as text.
                var datString = value.Substring(2);
                if (datString.Length >= dfs[0].Length)
                {
                    datString = datString.Substring(0, dfs[0].Length);
                }
                DateTime datParsed;
                if (System.DateTime.TryParseExact(datString, dfs, 
                    null, System.Globalization.DateTimeStyles.None, out datParsed))
                {
                    // CreationDate is filled only while it is still DateTime.MinValue; both
                    // readers set it beforehand, so for them the parsed date only reaches
                    // MetaData.
                    if (key == "CreationDate" && doc.CreationDate == DateTime.MinValue)
                    {
                        doc.CreationDate = datParsed;
                    }
                    // A parsed date is stored as DateType, formatted by DateTime.ToString in the
                    // current culture; an unparsable one is kept unchanged as text.
                    doc.MetaData.Add(key, datParsed.ToString(), MetaDataList.DataTypes.DateType);
                }
                else
                {
                    doc.MetaData.Add(key, value, MetaDataList.DataTypes.StringType);
                }
            }
            catch (Exception)
            {
                doc.MetaData.Add(key, value, MetaDataList.DataTypes.StringType);
            }
        }

        /// <summary>
        /// Parse simple keyword values: "7|4436010335" -> "|" separation - just one key and one value
        /// </summary>
        private static void ParseKeywords(string value, EDocument doc)
        {
            // The whole keyword string is stored as a single "Keywords" entry without splitting.
            doc.MetaData.Add("Keywords", value, MetaDataList.DataTypes.StringType);
        }

        /// <summary>
        /// Parse keyword values with an extra structure for the value "7:9251:2014 QUART 3:9267:5002 Kursgewinne"
        /// - colon ":" and semi colon separation ";" -> 3 values for one key
        /// </summary>
        private static void ParseKeywordsELLELIA(string value, EDocument doc)
        {
            // Splits on ';' and then each group on ':', keeping only groups of exactly three
            // parts: the middle part is the key, the last part is the value, and the first part is
            // dropped. "7:9251:2014 QUART 3;7:9267:5002 Kursgewinne" adds 9251 = "2014 QUART 3"
            // and 9267 = "5002 Kursgewinne".
            foreach (var keys in value.Split(';').Select(i => i.Split(':').ToList()).Where(i => i.Count == 3).ToList())
            {
                doc.MetaData.Add(keys[1], keys[2], MetaDataList.DataTypes.StringType);
            }
        }

        /// Parse keyword values with an extra structure for the value BRIRITOR sample:
        /// "YE001DA;DA;F_DA_MT940_YE001DA_YE001DA_CHF__24202_BKS;
        /// __TRG_YE001DA_NOBILL;20130312162946;49942740;MT940;
        /// MT940_yyyymmddHHMMSS;300000018976701;258782.88;258782.88;
        /// 20130312162946; ;prd307_ASENT_105, head_a;prd307_ASENT_106, head_b"
        ///  - semi colon separation ";" -> splitted list of values for one key
        private static void ParseKeywordsBRIRITOR(string value, EDocument doc)
        {
            // One-based position of the current semicolon-separated field. Blank fields store
            // nothing but still advance it, so later fields keep their positions, and positions
            // without a case, such as 14 or anything past 16, are ignored.
            var counter = 0;
            foreach (var item in value.Split(';'))
            {
                var itemValue = (item.IsNullOrWhiteSpace()) ? string.Empty : item.Trim();
                counter++;
                switch (counter)
                {
                    case 01:
                        // Code "YE" + 4 digits running number
                        if (!itemValue.IsNullOrWhiteSpace())
                        {
                            doc.MetaData.Add("Branch", itemValue, MetaDataList.DataTypes.StringType);
                        }
                        break;
                    case 02:
                    case 04:
                        //'*2' 'Agency'
                        if (!itemValue.IsNullOrWhiteSpace())
                        {
                            doc.MetaData.Add("Agency", itemValue, MetaDataList.DataTypes.StringType);
                        }
                        break;
                    case 03:
                        //'*3' 'Root'
                        if (!itemValue.IsNullOrWhiteSpace())
                        {
                            doc.MetaData.Add("Root", itemValue, MetaDataList.DataTypes.StringType);
                        }
                        break;
                    case 05:
                        //'*4' 'Object'
                        if (!itemValue.IsNullOrWhiteSpace())
                        {
                            doc.MetaData.Add("Object", itemValue, MetaDataList.DataTypes.StringType);
                        }
                        break;
                    case 06:
                        //'*5' 'Object Addition'
                        if (!itemValue.IsNullOrWhiteSpace())
                        {
                            doc.MetaData.Add("Object addition", itemValue, MetaDataList.DataTypes.StringType);
                        }
                        break;
                    case 07:
                        //'*6' 'Running Number'
                        if (!itemValue.IsNullOrWhiteSpace())
                        {
                            doc.MetaData.Add("Running number", itemValue, MetaDataList.DataTypes.StringType);
                        }
                        break;
                    case 08:
                        //'*7' 'Account Number (IBAN compliant) -> 16-22 digits
                        itemValue = itemValue.RemoveSpaces();
                        // Spaces are removed so a grouped IBAN is validated as one string; a
                        // clearing number is derived only if the IBAN step has not already set
                        // one.
                        if (!itemValue.IsNullOrWhiteSpace() && Account.IsValidBankAccount(itemValue))
                        {
                            doc.AccountNumber = itemValue;
                            if (doc.ClearingNumber.IsNullOrWhiteSpace())
                            {
                                var iban = Account.GetIBANData(itemValue, false);
                                doc.ClearingNumber = iban.BCNumber.TrimStart('0');
                            }
                        }
                        break;
                    case 9:
                        //'*8' 'Rubric'
                        if (!itemValue.IsNullOrWhiteSpace())
                        {
                            doc.MetaData.Add("Rubric", itemValue, MetaDataList.DataTypes.StringType);
                        }
                        break;
                    case 10:
                        //'*9' 'Report Group'
                        if (!itemValue.IsNullOrWhiteSpace())
                        {
                            doc.MetaData.Add("Report Group Code", itemValue, MetaDataList.DataTypes.StringType);
                        }
                        break;
                    case 11:
                        //'*10' 'Report Type'
                        if (!itemValue.IsNullOrWhiteSpace())
                        {
                            doc.MetaData.Add("Report Type Code", itemValue, MetaDataList.DataTypes.StringType);
                        }
                        break;
                    case 12:
                        //'*11' 'Report SubType'
                        if (!itemValue.IsNullOrWhiteSpace())
                        {
                            doc.MetaData.Add("Report SubType Code", itemValue, MetaDataList.DataTypes.StringType);
                        }
                        break;

                    case 13:
                        //'*12' 'Report Title'
                        if (!itemValue.IsNullOrWhiteSpace())
                        {
                            // The report title replaces the subject taken from the file name.
                            doc.Subject = itemValue;
                        }
                        break;

                    case 15:
                        //'*13' 'Report Time'

                        DateTime repDateTime;
                        // The field must match yyyyMMddHHmmss exactly, e.g. "20130312162946"
                        // becomes 12 March 2013 16:29:46 and replaces CreationDate; otherwise the
                        // date is left unchanged.
                        if (!itemValue.IsNullOrWhiteSpace() &&
                            DateTime.TryParseExact(itemValue, "yyyyMMddHHmmss", null, 
                            System.Globalization.DateTimeStyles.None, out repDateTime))
                        {
                            doc.CreationDate = repDateTime;
                        }
                        break;
                    case 16:
                        if (!itemValue.IsNullOrWhiteSpace())
                        {
                            doc.MetaData.Add("Product Identification", itemValue, MetaDataList.DataTypes.StringType);
                        }
                        break;
                }
            }
        }

        #endregion Private functions
    }
}
