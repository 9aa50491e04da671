/*
 * Reads ISR text records from a stream and passes each one to an IIsrCallbacks instance, parsed
 * either as a transaction record or as a total record. The read ends with an EndOfFile call, which
 * carries an error list when processing stopped on a failure. Static helpers recognise ISR
 * content, classify transaction codes and signs, and regroup records from many input files into
 * zip archives. Inputs are unzipped when needed, header and ENDOFFILE lines are dropped, and
 * transaction records are sorted into relative file paths. SumUpTotalRecords then replaces each
 * group's total records with one recomputed total.
 */
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.Statements;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using Sellaza.Welletro.Portable.FormatHandler;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DotNetExtensions.Exceptions;
using Sellaza.Welletro.DotNetExtensions.Interfaces;
using Sellaza.Welletro.Common.Constants;
using Ionic.Zip;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl
{
    public class IsrReader : IReader
    {
        /// <summary>
        /// Receives parsed records and end-of-file signals. ParseRecord, ParseTotalRecord and
        /// EarlyExit skip their callback when it is null.
        /// </summary>
        private readonly IIsrCallbacks callbacks;

        /// <summary>
        /// Set when processing stops on an error path. It keeps ReadStream's finally block from
        /// sending the plain EndOfFile, and it stops the record loop.
        /// </summary>
        private bool earlyExit;

        public IsrReader(IIsrCallbacks cb)
        {
            earlyExit = false;
            callbacks = cb;
        }

        /// <summary>
        /// Always reads from the start of the stream, whatever its current position. The rewind
        /// flag only controls whether the position is reset to the start afterwards, and that
        /// happens on every exit path, including exceptions.
        /// </summary>
        public void ReadStream(Stream input, bool rewind, string fileName = null, string culture = null, string defaultClearingNumber = null)
        {
            try
            {
                input.Seek(0, SeekOrigin.Begin);
                using (var reader = new NoCloseStreamReader(input, Encoding.Default))
                {
                    // Normalises line endings so that CRLF, LF and a lone CR all become one
                    // separator. For example, "A\r\nB" turns into "A\n\nB" and then into "A°B".
                    // Blank lines produce empty entries, which the check below skips.
                    var fixedContent = reader.ReadToEnd().Replace("\r", "\n").Replace("\n\n", "°").Replace("\n", "°");
                    foreach (var record in fixedContent.Split('°').ToList())
                    {
                        if(record.IsNullOrWhiteSpace())
                        {
                            continue;
                        }
                        // Total and total-storno records are parsed as IsrTotalRecord. Every other
                        // type, including Unknown, goes to ParseRecord.
                        var ttype = IsrRecord.GetTransactionType(record);
                        switch (ttype)
                        {
                            case IsrRecord.TransactionType.Total:
                            case IsrRecord.TransactionType.TotalStorno:
                                ParseTotalRecord(record);
                                if (earlyExit)
                                {
                                    return;
                                }
                                break;
                            default:
                                ParseRecord(record);
                                if (earlyExit)
                                {
                                    return;
                                }
                                break;
                        }
                    }
                }
            }
            catch (CallbackException ex)
            {
                // A consumer callback failed. Setting the flag keeps finally from calling
                // EndOfFile, and the consumer's own exception is rethrown as the inner exception.
                earlyExit = true;
                throw new Exception("Error processing data", ex.Inner);
            }
            catch (Exception ex)
            {
                // Any other failure, such as a record that cannot be parsed, is reported through
                // EndOfFile with error E9999 and then swallowed. Only a failure of that EndOfFile
                // callback escapes.
                try
                {
                    EarlyExit(new Error("E9999", ex.ToText()));
                }
                catch (CallbackException ex2)
                {
                    earlyExit = true;
                    throw new Exception("Error processing data", ex2.Inner);
                }
                return;
            }
            finally
            {
                if (rewind)
                {
                    input.Seek(0, SeekOrigin.Begin);
                }
                // Sends the error-free EndOfFile only when no error path has run.
                if (!earlyExit)
                {
                    callbacks.EndOfFile();
                }
            }
        }

        private void ParseRecord(string record)
        {
            // The record is built outside the try block. A parse failure therefore reaches
            // ReadStream as a plain exception and becomes an E9999 error, while only callback
            // failures are wrapped in CallbackException. The raw bytes passed on are the record
            // re-encoded with Encoding.Default, without its line separator.
            var isrRecord = new IsrRecord(record);
            try
            {
                callbacks?.Record(isrRecord, Encoding.Default.GetBytes(record));
            }
            catch (Exception ex)
            {
                throw new CallbackException(ex);
            }
        }

        private void ParseTotalRecord(string record)
        {
            // Same split as ParseRecord: a parse failure stays a plain exception, and a callback
            // failure is wrapped.
            var isrTotalRecord = new IsrTotalRecord(record);
            try
            {
                callbacks?.TotalRecord(isrTotalRecord, Encoding.Default.GetBytes(record));
            }
            catch (Exception ex)
            {
                throw new CallbackException(ex);
            }
        }

        /// <summary>
        /// For content that starts with a BESR header line, only the second line is checked.
        /// Otherwise the record needs a known transaction type, zero-based characters 3 to 11
        /// accepted by Account.IsValidEsrAccount, and characters 12 to 38 accepted by
        /// ESRNumber.IsValid. Any exception, such as one from a record that is too short or content
        /// with no second line, yields false.
        /// </summary>
        public static bool IsIsrRecord(string record)
        {
            try
            {
                if (IsBriritorBesr(record))
                {
                    return IsIsrRecord(ParseIsrFileContent(record)[1]);
                }
                if (IsrRecord.GetTransactionType(record) != IsrRecord.TransactionType.Unknown && 
                    Account.IsValidEsrAccount(record.Substring(3, 9)) && 
                    ESRNumber.IsValid(record.Substring(12, 27)))
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Only Storno and TotalStorno count as negative. Any value not listed here falls through
        /// to false.
        /// </summary>
        public static bool IsNegativeTransaction(IsrRecord.TransactionType transactionType)
        {
            switch (transactionType)
            {
                case IsrRecord.TransactionType.Unknown:
                case IsrRecord.TransactionType.Total:
                case IsrRecord.TransactionType.Credit:
                case IsrRecord.TransactionType.Correction:
                case IsrRecord.TransactionType.Debit:
                    return false;
                case IsrRecord.TransactionType.Storno:
                case IsrRecord.TransactionType.TotalStorno:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A code that does not parse as an integer counts as ESR. Only the six listed codes return
        /// false, and for those SplitFile uses the ASR split list and the ASR default file name.
        /// </summary>
        public static bool IsESR(string transactionCode)
        {
            int trCode;
            if (!int.TryParse(transactionCode, out trCode))
            {
                return true;
            }

            switch (trCode)
            {
                case 552:
                case 555:
                case 558:
                case 652:
                case 655:
                case 658:
                    {
                        return false;
                    }
                default:
                    return true;
            }
        }

        /// <summary>
        /// Returns a zip in which each group of the split result becomes one entry at its relative
        /// path.
        /// </summary>
        public static byte[] SplitFiles(List<byte[]> files, IsrSplitDefinition splitDefinition)
        {
            var result = ParseIsrFiles(files, splitDefinition);

            using (ZipFile zip = new ZipFile())
            {
                foreach (IsrSplitResultElement current in result.FileToRecordsList)
                {
                    zip.AddEntry(current.RelFilePath, current.Records.ToArray());
                }

                using (var stream = new MemoryStream())
                {
                    zip.Save(stream);
                    return stream.ToArray();
                }
            }
        }

        public static IsrSplitResult ParseIsrFiles(List<byte[]> files, IsrSplitDefinition splitDefinition)
        {
            return SplitFile(Unzip(files), splitDefinition);
        }

        /// <summary>
        /// Groups records by each document's own file name instead of routing them through a split
        /// definition. It then zips the groups, each ending with one recomputed total.
        /// </summary>
        public static byte[] GetFilesWithOneTotalRecord(List<IsrDocument> documents)
        {
            Dictionary<string, int> fileNamOccGerOccStorage = new Dictionary<string, int>();
            IsrSplitResult result = new IsrSplitResult(true);

            foreach (IsrDocument doc in documents)
            {
                string fileName = doc.FileName;
                byte[] fileContent = doc.FileContent;

                using (MemoryStream ms = new MemoryStream(fileContent))
                {
                    if (ms.IsStreamZipped())
                    {
                        // For zipped input, both the content and the file name come from the
                        // unzipped entry, so duplicate detection works on the inner names.
                        fileContent = ms.TryToUnzipStream(out fileName).ToArray();
                    }
                }

                // Counts repeated names. The first "data.txt" is stored with 0 and kept as it is,
                // the second raises the count to 1 and becomes "data_1.txt" in the same directory,
                // and the third becomes "data_2.txt". Only the original name is tracked, not the
                // renamed one.
                if (fileNamOccGerOccStorage.ContainsKey(fileName))
                {
                    fileNamOccGerOccStorage[fileName]++;
                    fileName = Path.Combine(Path.GetDirectoryName(fileName) ?? string.Empty, Path.GetFileNameWithoutExtension(fileName) + "_" + fileNamOccGerOccStorage[fileName] + Path.GetExtension(fileName));
                }
                else
                {
                    fileNamOccGerOccStorage.Add(fileName, 0);
                }

                // Uses the same filtering as SplitFile: blank entries, BESR header lines and
                // ENDOFFILE lines are dropped before grouping.
                var list = ParseIsrFileContent(Encoding.Default.GetString(fileContent));
                list.RemoveAll(x => x.IsNullOrWhiteSpace());
                foreach (string record in list)
                {
                    if (MatchRecordFilter(record))
                    {
                        continue;
                    }

                    IsrRecord.TransactionType transactionType = IsrRecord.GetTransactionType(record);
                    if (transactionType == IsrRecord.TransactionType.Total || transactionType == IsrRecord.TransactionType.TotalStorno)
                    {
                        result.AddTotal(record);
                    }
                    else
                    {
                        result.Add(fileName, record);
                    }
                }

                // Runs after each document over every group collected so far, so groups from
                // earlier documents are recomputed again on later passes.
                SumUpTotalRecords(result);
            }

            using (ZipFile zip = new ZipFile())
            {
                foreach (IsrSplitResultElement current in result.FileToRecordsList)
                {
                    zip.AddEntry(current.RelFilePath, current.Records.ToArray());
                }

                using (var stream = new MemoryStream())
                {
                    zip.Save(stream);
                    return stream.ToArray();
                }
            }
        }

        /// <summary>
        /// Joins all inputs back to back into one byte array, unzipping each one that is a zip.
        /// Entry names are discarded, and no separator is added between files.
        /// </summary>
        private static byte[] Unzip(List<byte[]> files)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                foreach (byte[] file in files)
                {
                    using (MemoryStream memStream = new MemoryStream(file))
                    {
                        if (memStream.IsStreamZipped())
                        {
                            string superfluous;
                            byte[] unzippedFile = memStream.TryToUnzipStream(out superfluous).ToArray();

                            stream.Write(unzippedFile, 0, unzippedFile.Length);
                        }
                        else
                        {
                            stream.Write(file, 0, file.Length);
                        }
                    }
                }

                return stream.ToArray();
            }
        }

        private static IsrSplitResult SplitFile(byte[] input, IsrSplitDefinition splitDefinition)
        {
            MemoryStream memoryStream = new MemoryStream(input);
            // The WriteCRLF setting is passed into the result, whereas GetFilesWithOneTotalRecord
            // always passes true.
            IsrSplitResult result = new IsrSplitResult(splitDefinition.WriteCRLF);

            using (var reader = new NoCloseStreamReader(memoryStream, Encoding.Default))
            {
                var list = ParseIsrFileContent(reader.ReadToEnd());
                list.RemoveAll(x => x.IsNullOrWhiteSpace());
                foreach (string record in list)
                {
                    if (MatchRecordFilter(record))
                    {
                        continue;
                    }

                    // The first three characters are the transaction code. A record shorter than
                    // three characters throws here.
                    bool isESR = IsESR(record.Substring(0, 3));
                    List<IsrSplitDefinitonElement> splitDefinitionList = isESR ? splitDefinition.SplitDefinitionListESR : splitDefinition.SplitDefinitionListASR;
                    string defaultFileName = isESR ? splitDefinition.DefaultFileNameESR : splitDefinition.DefaultFileNameASR;

                    // This check runs before totals are handled, so a missing default name fails
                    // the split even when the current record is a total.
                    if (string.IsNullOrEmpty(defaultFileName))
                    {
                        throw new Exception("Default filename is missing");
                    }

                    // Removes unusable definitions (a position that is not positive, or an empty
                    // lookup value or path) from the caller's own split definition list. Repeating
                    // this for each record changes nothing after the first pass.
                    splitDefinitionList.RemoveAll(s => s.StartPosition <= 0 || string.IsNullOrEmpty(s.LookupValue) || string.IsNullOrEmpty(s.RelativeFilePath));

                    var transactionType = IsrRecord.GetTransactionType(record);
                    if (transactionType == IsrRecord.TransactionType.Total || transactionType == IsrRecord.TransactionType.TotalStorno)
                    {
                        // Totals are not routed to a file here; SumUpTotalRecords later rebuilds
                        // each group's total.
                        result.AddTotal(record);
                        continue;
                    }

                    bool assigned = false;
                    // StartPosition is 1-based, and the first matching definition in list order
                    // wins. For example, StartPosition 4 with LookupValue "01" matches a record
                    // whose characters 4 and 5 are "01". A StartPosition greater than the record
                    // length plus one makes Substring throw.
                    foreach (var splitDef in splitDefinitionList)
                    {
                        if (record.Substring(splitDef.StartPosition - 1).StartsWith(splitDef.LookupValue))
                        {
                            result.Add(splitDef.RelativeFilePath, record);
                            assigned = true;
                            break;
                        }
                    }

                    // A record that matches no definition goes to the default file for its ESR or
                    // ASR kind.
                    if (!assigned)
                    {
                        result.Add(defaultFileName, record);
                    }
                }

                SumUpTotalRecords(result);
                return result;
            }
        }

        /// <summary>
        /// True when the first line has at least nine characters and its zero-based characters 5 to
        /// 8, upper-cased, read BESR. For a single record, the first line is the record itself.
        /// </summary>
        private static bool IsBriritorBesr(string record)
        {
            var lines = ParseIsrFileContent(record);
            return lines[0].Length >= 9 && lines[0].Substring(5, 4).ToUpper() == "BESR";
        }

        /// <summary>
        /// Shared splitter: CR, LF and CRLF all become '°' separators, so "A\r\nB" gives ["A","B"].
        /// A '°' already in the content also splits there. Blank lines yield empty entries, which
        /// callers remove.
        /// </summary>
        private static List<string> ParseIsrFileContent(string content)
        {
            return content.Replace("\r", "\n").Replace("\n\n", "°").Replace("\n", "°").Split('°').ToList();
        }

        /// <summary>
        /// Returns true for lines to skip: BESR header lines and lines starting with ENDOFFILE in
        /// any letter case.
        /// </summary>
        private static bool MatchRecordFilter(string record)
        {
            if(!IsBriritorBesr(record) && !record.StartsWith("ENDOFFILE", StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }
            return true;
        }

        private static void SumUpTotalRecords(IsrSplitResult result)
        {
            foreach (IsrSplitResultElement fileRecordsPair in result.FileToRecordsList)
            {
                decimal amountSum = default(decimal);
                decimal pricesForDepositSum = default(decimal);
                decimal postSum = default(decimal);

                // A total record contributes only its Post. A transaction record adds its Amount
                // and PricesForDeposit, which are subtracted instead for storno types.
                foreach (var current in fileRecordsPair.RecordStringList)
                {
                    var transactionType = IsrRecord.GetTransactionType(current);
                    if (transactionType == IsrRecord.TransactionType.Total || transactionType == IsrRecord.TransactionType.TotalStorno)
                    {
                        IsrTotalRecord isrTotalRecord = new IsrTotalRecord(current);
                        postSum += isrTotalRecord.Post;
                    }
                    else
                    {
                        IsrRecord isrRecord = new IsrRecord(current);
                        if (IsNegativeTransaction(transactionType))
                        {
                            amountSum -= isrRecord.Amount;
                            pricesForDepositSum -= isrRecord.PricesForDeposit;
                        }
                        else
                        {
                            amountSum += isrRecord.Amount;
                            pricesForDepositSum += isrRecord.PricesForDeposit;
                        }
                    }
                }

                IsrTotalRecord newTotalRecord = null;
                // The last existing total is reused as the template, so its other fields carry
                // over. Without one, a fresh Total is built from the last transaction's booking
                // date and customer id, with a sort key of 27 nines. Last throws if the group is
                // empty.
                string lastTotalRecordText = fileRecordsPair.RecordStringList.LastOrDefault(f => IsrRecord.GetTransactionType(f) == IsrRecord.TransactionType.Total || IsrRecord.GetTransactionType(f) == IsrRecord.TransactionType.TotalStorno);

                if (!string.IsNullOrEmpty(lastTotalRecordText))
                {
                    newTotalRecord = new IsrTotalRecord(lastTotalRecordText);
                }
                else
                {
                    IsrRecord lastTransactionRecord = new IsrRecord(fileRecordsPair.RecordStringList.Last(f => IsrRecord.GetTransactionType(f) != IsrRecord.TransactionType.Total && IsrRecord.GetTransactionType(f) != IsrRecord.TransactionType.TotalStorno));
                    newTotalRecord = new IsrTotalRecord
                    {
                        TxType = IsrRecord.TransactionType.Total,
                        SortKey = "999999999999999999999999999",
                        CreationDate = lastTransactionRecord.BookingDate,
                        CustomerId = lastTransactionRecord.CustomerId
                    };
                }

                // After the totals are removed, the count covers transaction records only. Taking
                // absolute values drops the sign: a credit of 100 and a storno of 130 give
                // amountSum -30, which is written as Amount 30.
                fileRecordsPair.RecordStringList.RemoveAll(f => IsrRecord.GetTransactionType(f) == IsrRecord.TransactionType.Total || IsrRecord.GetTransactionType(f) == IsrRecord.TransactionType.TotalStorno);

                newTotalRecord.TransactionCount = fileRecordsPair.RecordStringList.Count;
                newTotalRecord.Post = Math.Abs(postSum);
                newTotalRecord.PricesForDeposit = Math.Abs(pricesForDepositSum);
                newTotalRecord.Amount = Math.Abs(amountSum);
                result.Add(fileRecordsPair.RelFilePath, newTotalRecord.ToString());
            }
        }

        private void EarlyExit(Error err)
        {
            // The flag is set before the callback, so ReadStream's finally skips the plain
            // EndOfFile even when this callback throws. That failure is wrapped so that ReadStream
            // rethrows its inner exception.
            earlyExit = true;
            try
            {
                callbacks?.EndOfFile(new List<Error> { err });
            }
            catch (Exception ex)
            {
                throw new CallbackException(ex);
            }
        }
    }
}
