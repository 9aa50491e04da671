/*
 * Models the splitting of fixed-width ISR records into separate files. IsrSplitDefinition holds
 * the settings: a line-break flag, default file names, and lists of elements that each pair a
 * start position and lookup value with a relative path, kept separately for ESR and ASR.
 * IsrSplitResult collects padded records per relative path and appends each total record to the
 * file that received the last plain record. IsrSplitResultElement returns a file's records as
 * parsed entries, as its single total record, or as output text. IsrTotalRecord parses and
 * rebuilds a total line.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Sellaza.Welletro.DocumentHandler.DataContracts
{
    /// <summary>
    ///     Definition of Isr Files for Split
    /// </summary>
    public class IsrSplitDefinition
    {
        public bool WriteCRLF { get; set; }

        public string DefaultFileNameESR { get; set; }

        public List<IsrSplitDefinitonElement> SplitDefinitionListESR { get; set; }

        public string DefaultFileNameASR { get; set; }

        public List<IsrSplitDefinitonElement> SplitDefinitionListASR { get; set; }

        public IsrSplitDefinition()
        {
            SplitDefinitionListESR = new List<IsrSplitDefinitonElement>();
            SplitDefinitionListASR = new List<IsrSplitDefinitonElement>();
        }
    }

    /// <summary>
    ///     Definition Item for Isr Files Split
    /// </summary>
    public class IsrSplitDefinitonElement
    {
        public int StartPosition { get; set; }
        public string LookupValue { get; set; }
        public string RelativeFilePath { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="IsrSplitDefinitonElement"/> class.
        /// </summary>
        /// <param name="startPosition">The start position.</param>
        /// <param name="lookupValue">The lookup value.</param>
        /// <param name="relativeFilePath">The relative file path.</param>
        public IsrSplitDefinitonElement(int startPosition, string lookupValue, string relativeFilePath)
        {
            StartPosition = startPosition;
            LookupValue = lookupValue;
            RelativeFilePath = relativeFilePath;
        }
    }

    /// <summary>
    ///     Result of splitting of Isr Filed
    /// </summary>
    public class IsrSplitResult
    {
        /// <summary>
        /// Holds the path used by the most recent Add call, and AddTotal writes to that file. It
        /// stays null until Add runs.
        /// </summary>
        private string lastRelFilePath = null;
        public List<IsrSplitResultElement> FileToRecordsList { get; set; }
        public bool WithCRLF { get; set; }
        public int RecordLength { get; set; }

        /// <summary>
        /// The record length defaults to 128. Every stored record is padded to this length, and the
        /// CRLF output cuts records relative to it.
        /// </summary>
        public IsrSplitResult(bool withCRLF, int recordLength = 128)
        {
            WithCRLF = withCRLF;
            RecordLength = recordLength;
            FileToRecordsList = new List<IsrSplitResultElement>();
        }

        /// <summary>
        /// Finds the element for relFilePath with a linear search and creates it on the first
        /// record for that path, so elements appear in the order their paths were first used.
        /// PadRight only lengthens, so a record longer than RecordLength is stored unchanged.
        /// </summary>
        public void Add(string relFilePath, string record)
        {
            var splitResultElement = FileToRecordsList.FirstOrDefault(f => f.RelFilePath == relFilePath);

            if (splitResultElement == null)
            {
                splitResultElement = new IsrSplitResultElement(relFilePath, WithCRLF, RecordLength);
                FileToRecordsList.Add(splitResultElement);
            }

            splitResultElement.RecordStringList.Add(record.PadRight(RecordLength, ' '));
            lastRelFilePath = relFilePath;
        }

        /// <summary>
        /// Appends the total record to the file that received the last Add call. If Add was never
        /// called, First finds no match and throws InvalidOperationException.
        /// </summary>
        public void AddTotal(string record)
        {
            var splitResultElement = FileToRecordsList.First(f => f.RelFilePath == lastRelFilePath);
            splitResultElement.RecordStringList.Add(record.PadRight(RecordLength, ' '));
        }
    }

    public class IsrSplitResultElement
    {
        /// <summary>
        /// These are copied from IsrSplitResult when the element is created, so later changes to
        /// its WithCRLF or RecordLength do not affect existing elements.
        /// </summary>
        private bool withCRLF;
        private int recordLength;
        public string RelFilePath { get; set; }
        public List<string> RecordStringList { get; set; }

        /// <summary>
        ///     List of all records, excluding total records
        /// </summary>
        public List<IsrRecord> RecordList
        {
            // Leaves out both total and storno total lines and parses each remaining string as an
            // IsrRecord. A new list is built on every access, so changes made to it are not kept.
            get { return RecordStringList.Where(s => IsrRecord.GetTransactionType(s) != IsrRecord.TransactionType.Total && IsrRecord.GetTransactionType(s) != IsrRecord.TransactionType.TotalStorno).Select(r => new IsrRecord(r)).ToList(); }
        }

        public IsrTotalRecord TotalRecord
        {
            // Single requires exactly one total or storno total line; if there is none, or more
            // than one, it throws InvalidOperationException.
            get { return new IsrTotalRecord(RecordStringList.Single(s => IsrRecord.GetTransactionType(s) == IsrRecord.TransactionType.Total || IsrRecord.GetTransactionType(s) == IsrRecord.TransactionType.TotalStorno)); }
        }

        public string Records
        {
            get
            {
                // With CRLF, each record is cut to recordLength - 2 characters and followed by
                // Environment.NewLine, including after the last record; with length 128 that gives
                // 126 data characters and a line break. Records added through IsrSplitResult are
                // padded, so they are long enough for the Substring call.
                if (withCRLF)
                {
                    var records = this.RecordStringList
                        .ConvertAll(x => x.Substring(0, recordLength - 2));
                    return string.Join(System.Environment.NewLine, records.ToArray()) + System.Environment.NewLine;
                }
                else
                    return string.Join("", RecordStringList.ToArray());
            }
        }

        public IsrSplitResultElement(string relFilePath, bool withCRLF, int recordLength)
        {
            RecordStringList = new List<string>();
            RelFilePath = relFilePath;
            this.withCRLF = withCRLF;
            this.recordLength = recordLength;
        }
    }

    public class IsrTotalRecord
    {
        public IsrRecord.TransactionType TxType { get; set; }
        public int Code { get; set; }
        public string CustomerId { get; set; }
        public string SortKey { get; set; }
        public decimal Amount { get; set; }
        public int TransactionCount { get; set; }
        public System.DateTime CreationDate { get; set; }
        public decimal PricesForDeposit { get; set; }
        public decimal Post { get; set; }
        public string Reserve { get; set; }

        public List<Error> ErrorList { get; set; }

        public IsrTotalRecord()
        {
            ErrorList = new List<Error>();
        }

        /// <summary>
        /// Reads fixed-width fields in order, and each call moves position past its field. The
        /// widths are: code 3, customer id 9, sort key 27, amount 12, count 12, date 6 as yyMMdd,
        /// prices 9, post 9 and reserve 13. Together the fields cover the first 100 characters.
        /// TxType comes from IsrRecord, not from the parsed Code.
        /// </summary>
        public IsrTotalRecord(string record)
        {
            var position = 0;

            TxType = IsrRecord.GetTransactionType(record);
            Code = Helper.FlatTextParser.Int32Token("Code", record, 3, ref position);
            CustomerId = Helper.FlatTextParser.StrToken(record, 9, ref position, true);
            SortKey = Helper.FlatTextParser.StrToken(record, 27, ref position, true);
            Amount = Helper.FlatTextParser.DecTokenWithCents("Amount", record, 12, ref position, 2);
            TransactionCount = Helper.FlatTextParser.Int32Token("TransactionCount", record, 12, ref position);
            CreationDate = Helper.FlatTextParser.DateTimeToken("CreationDate", record, "yyMMdd", 6, ref position);
            PricesForDeposit = Helper.FlatTextParser.DecTokenWithCents("PricesForDeposit", record, 9, ref position, 2);
            Post = Helper.FlatTextParser.DecTokenWithCents("Post (ESR+)", record, 9, ref position, 2);
            Reserve = Helper.FlatTextParser.StrToken(record, 13, ref position, true);
        }

        public override string ToString()
        {
            var recordSb = new System.Text.StringBuilder();
            // Money is written as a whole number of hundredths. For example, an Amount of 12.34
            // becomes 1234 and is written as 000000001234.
            var amount = Amount * 100;
            var pricesForDeposit = PricesForDeposit * 100;
            var postRaw = Post * 100;

            // The code is recomputed from the amount and type: a positive amount of a non-storno
            // total gives 999; a storno total, zero or negative gives 995. Any parsed Code is overwritten.
            Code = (amount > 0 && TxType != IsrRecord.TransactionType.TotalStorno) ? 999 : 995;

            recordSb.Append(Code.ToString("D3"));
            recordSb.Append(CustomerId.PadLeft(9, '0'));
            recordSb.Append(SortKey.PadLeft(27, '0'));
            // Only the amount is written as an absolute value, so a negative total is marked only
            // by code 995. For example, -5.00 produces 995 and 000000000500.
            recordSb.Append(System.Math.Abs(amount).ToString("0").PadLeft(12, '0'));
            recordSb.Append(TransactionCount.ToString().PadLeft(12, '0'));
            recordSb.Append(CreationDate.ToString("yyMMdd"));
            recordSb.Append(pricesForDeposit.ToString("0").PadLeft(9, '0'));
            recordSb.Append(postRaw.ToString("0").PadLeft(9, '0'));
            recordSb.Append(Reserve.PadRight(13, ' '));

            return recordSb.ToString();
        }
    }
}
