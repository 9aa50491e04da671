/*
 * Loads a fixed-width bank master file into a cached list of parsed records, preferring a
 * downloaded copy when it resembles the locally kept one. ReadSixBankenstamm is the entry point.
 * On first use it restores the local file from its backup if needed, parses it, obtains a download
 * no older than seven days, and parses that too. A download that passes the shape checks replaces
 * the local file, and the local file's previous content is copied to the backup first. A download
 * timeout or failure sets a static flag that blocks any further download attempt for the life of
 * the process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Text;
using System.Text.RegularExpressions;
using ICSharpCode.SharpZipLib.Zip;
using System.Net.Http;
using ZalroRix.Shared.Core.Log;

namespace ZalroRix.Shared.Core
{
    public class SixBankenstamm
    {
        #region Constants

        /// <summary>
        /// PrepareSixBankenstamm fetches a download again when its last write time is older than
        /// this many days.
        /// </summary>
        private const int MAX_DOWNLOADED_FILE_AGE_IN_DAYS = 7;
        /// <summary>
        /// Only the opening of the response stream is raced against this delay; reading and
        /// unzipping are not timed.
        /// </summary>
        private const int DOWNLOAD_FILE_TIMEOUT_IN_MS = 3000;
        private const string FileNameSixBankenstamm = "bcbankenstamm";
        private const string BankingStammUrl = "https://api.six-group.com/api/epcd/bankmaster/v2/public/downloads/bcbankenstamm.zip";
        /// <summary>
        /// A single-byte encoding maps every byte to one character, which keeps the fixed field
        /// widths in SixRecord aligned with the file's bytes.
        /// </summary>
        private static readonly Encoding EncodingBankenstamm = Encoding.GetEncoding("ISO-8859-1");
        private const string CharsetBankenstamm = "ISO-8859-1";

        #endregion Constants

        #region Persistent Attributes

        /// <summary>
        ///SIX Bankenstamm
        /// </summary>
        private static List<List<SixRecordFieldType>> _sixBankenStamm = null;

        #endregion Persistent Attributes

        #region Persistent Properties

        /// <summary>
        /// Set only when the current PrepareSixBankenstamm call actually downloaded a file.
        /// ReplaceOriginalSixBankenstammByFile overwrites the local file only in that case, not
        /// when an existing recent download is reused.
        /// </summary>
        private static bool FileDownloaded { get; set; } = false;

        private static string OriginalSixBankenstammPathFile { get; set; } = Path.Combine(UserContext.Instance.ValnerelProgramPath, FileNameSixBankenstamm);

        /// <summary>
        /// The suffix is appended directly to the file name with no separator, so the backup lies
        /// in the same folder.
        /// </summary>
        private static string BackupFileName => OriginalSixBankenstammPathFile + "backup";

        /// <summary>
        /// Starts as the local file path and is switched to the downloaded file's path whenever the
        /// downloaded records are the ones returned.
        /// </summary>
        public static string SixBankenstammPathFilename { get; private set; } = Path.Combine(UserContext.Instance.ValnerelProgramPath, FileNameSixBankenstamm);

        #endregion Persistent Properties

        #region Allgemeine Attribute

        /// <summary>
        /// Guards the lazy load of the cached record list, so concurrent callers trigger only one
        /// parse.
        /// </summary>
        private static readonly object syncObject = new object();
        /// <summary>
        /// Once a download times out or throws, this stays true, and every later call to
        /// DownloadAndSaveSixBankenstamm returns false immediately.
        /// </summary>
        private static bool _timeoutOrException = false;

        #endregion Allgemeine Attribute

        #region Internal Methoden

        internal static List<List<SixRecordFieldType>> ReadSixBankenstamm()
        {
            lock (syncObject)
            {
                // A null result is not kept as a cached value, so the next call runs the whole
                // load again.
                if (_sixBankenStamm == null)
                {
                    // Waits synchronously for the async helper, so the first caller bears the full
                    // cost of restoring, downloading and parsing.
                    _sixBankenStamm = ReadSixBankenstammHelper().Result;
                }

                return _sixBankenStamm;
            }
        }

        #endregion Internal Methoden

        #region Private Methoden

        private static async Task<List<List<SixRecordFieldType>>> ReadSixBankenstammHelper()
        {
            List<List<SixRecordFieldType>> originalSixBankenstamm = null;

            // The local file is parsed only if it exists or could be restored from the backup;
            // otherwise originalSixBankenstamm stays null.
            if (RestoreFromBackupIfMissing())
            {
                originalSixBankenstamm = GetSixBankenstamm(OriginalSixBankenstammPathFile);
            }

            // An empty string means there is no usable download: the data folder is missing, the
            // download failed, or a stale file could not be refreshed.
            string fileName = await PrepareSixBankenstamm().ConfigureAwait(false);
            if (!string.IsNullOrEmpty(fileName))
            {
                List<List<SixRecordFieldType>> onlineSixBankenstamm = GetSixBankenstamm(fileName);
                // The download replaces the local data only if all of these hold: both lists are
                // non-empty, their first records have the same field count, their record counts
                // differ by fewer than 20, and every downloaded record has the first one's field
                // count. For example, 1200 local and 1215 downloaded records pass, while 1200 and
                // 1220 do not.
                if (onlineSixBankenstamm != null &&
                    originalSixBankenstamm != null &&
                    originalSixBankenstamm.Any() &&
                    onlineSixBankenstamm.Any() &&
                    originalSixBankenstamm[0].Count() == onlineSixBankenstamm[0].Count() &&
                    Math.Abs(onlineSixBankenstamm.Count() - originalSixBankenstamm.Count()) < 20 &&
                    onlineSixBankenstamm.All(r => (r.Count() == onlineSixBankenstamm[0].Count)))
                {
                    SixBankenstammPathFilename = fileName;
                    ReplaceOriginalSixBankenstammByFile(fileName);
                    return onlineSixBankenstamm;
                }
                // Without local data, the download is used as it is, even if parsing it gave null.
                if (originalSixBankenstamm == null || !originalSixBankenstamm.Any())
                {
                    SixBankenstammPathFilename = fileName;
                    return onlineSixBankenstamm;
                }
            }

            // Reached when no download is available, or when it failed the checks while local data
            // exists; this is null when neither source yields records.
            return originalSixBankenstamm;
        }

        private static void ReplaceOriginalSixBankenstammByFile(string fileName)
        {
            // The backup copy must succeed before the local file is overwritten, so a failed
            // backup leaves the local file unchanged. A reused earlier download, where
            // FileDownloaded is false, is never copied over the local file.
            if (FileDownloaded && TryBackupFile(OriginalSixBankenstammPathFile, BackupFileName))
            {
                TryBackupFile(fileName, OriginalSixBankenstammPathFile);
            }
        }

        private static bool RestoreFromBackupIfMissing()
        {
            bool fileExists = File.Exists(OriginalSixBankenstammPathFile);
            if (!fileExists)
            {
                // Returns true only if the backup existed and was copied into place.
                return TryBackupFile(BackupFileName, OriginalSixBankenstammPathFile);
            }

            return fileExists;
        }

        /// <summary>
        /// Copies with overwrite. Returns false when the source is missing or the copy throws, and
        /// never lets an exception escape.
        /// </summary>
        private static bool TryBackupFile(string originalFileName, string backupFileName)
        {
            try
            {
                if (File.Exists(originalFileName))
                {
                    File.Copy(originalFileName, backupFileName, true);
                    return true;
                }
            }
            catch
            {
                // skip exception
            }

            return false;
        }

        private static bool IsValid(List<SixRecordFieldType> sixRecord, string today, int gueltigAbColumnIndex)
        {
            // A record is valid when all of these hold: its valid-from field exists at an index
            // above 0, is non-empty, sorts strictly before today's yyyyMMdd string, and contains
            // eight digits. For eight-digit values the string order equals the date order, so a
            // record dated today is still rejected.
            return sixRecord != null && gueltigAbColumnIndex > 0 && sixRecord.Count() > gueltigAbColumnIndex &&
                   sixRecord[gueltigAbColumnIndex] != null && !string.IsNullOrEmpty(sixRecord[gueltigAbColumnIndex].FieldValue) &&
                   sixRecord[gueltigAbColumnIndex].FieldValue.CompareTo(today) < 0 && Regex.IsMatch(sixRecord[gueltigAbColumnIndex].FieldValue, @"\d{8}");
        }

        private static List<List<SixRecordFieldType>> GetSixBankenstamm(string sixBankenstammFilename)
        {
            //Es wird versucht den Bankenstamm einzulesen
            var sixBankenStamm = new List<List<SixRecordFieldType>>();
            if (File.Exists(sixBankenstammFilename))
            {
                var sixBankenstammText = File.ReadAllText(sixBankenstammFilename, EncodingBankenstamm);
                if (!string.IsNullOrEmpty(sixBankenstammText))
                {
                    // Line endings are unified to \n before splitting, so files using CRLF, LFCR
                    // or lone CR all split the same way.
                    StringEx.NormalizeLineBreaks(ref sixBankenstammText);
                    var sixBankenstamRecords = sixBankenstammText.Split('\n');

                    var lineNo = 1;
                    int recordGueltigAbColumnIndex = SixRecord.RecordGueltigAbColumnIndex;
                    var now = DateTime.Now;
                    // Builds today as yyyyMMdd so it can be compared with the record's valid-from
                    // field as text.
                    var today = string.Format("{0:0000}{1:00}{2:00}", now.Year, now.Month, now.Day);

                    foreach (var sixBankenstammRecord in sixBankenstamRecords)
                    {
                        // Lets GetBankInfo skip the empty last line that a trailing line break
                        // produces, without logging it.
                        var isLastRecord = lineNo == sixBankenstamRecords.Length;

                        //Den einzelnen record einlesen
                        var sixRecord = SixRecord.GetBankInfo(sixBankenstammRecord, sixBankenstammFilename, lineNo, isLastRecord);
                        if (IsValid(sixRecord, today, recordGueltigAbColumnIndex))
                        {
                            sixBankenStamm.Add(sixRecord);
                        }
                        else if (!string.IsNullOrWhiteSpace(sixBankenstammRecord))
                        {
                            // The valid-from value is pulled out for the log message only when
                            // that field exists; otherwise the line is logged with an empty date.
                            var recordGueltigAb = (sixRecord != null && recordGueltigAbColumnIndex > 0 && sixRecord.Count() > recordGueltigAbColumnIndex &&
                                                   sixRecord[recordGueltigAbColumnIndex] != null ? sixRecord[recordGueltigAbColumnIndex].FieldValue : string.Empty);
                            var text = "SIX Bankenstamm-Record ist erst gueltig ab " + recordGueltigAb;
                            var info = sixBankenstammRecord;
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.Technical, text, info);
                        }

                        lineNo++;
                    }
                }

                // A file that exists but yields no valid records is logged and then treated like a
                // missing file, returning null.
                if (sixBankenStamm == null || sixBankenStamm.Count <= 0)
                {
                    var text = @"Fehler beim SIX Bankenstamm einlesen";
                    var info = string.Format(@"SIX Banken-Clearing-Stamm konnte nicht korrekt eingelesen werden von der Datei ""{0}""", sixBankenstammFilename);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.Technical, text, info);
                }
                else
                {
                    return sixBankenStamm;
                }

            }
            else
            {
                var text = @"Fehler beim SIX Bankenstamm einlesen";
                var info = string.Format(@"Input Datei SIX Bankenstamm ""{0}"" nicht gefunden", sixBankenstammFilename);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.Technical, text, info);
            }

            return null;
        }

        private static async Task<string> PrepareSixBankenstamm()
        {
            FileDownloaded = false;
            try
            {
                // Without the data folder, no download is attempted and an empty string is
                // returned.
                if (Directory.Exists(UserContext.Instance.BaseDataPath))
                {
                    string onlineDateiName = Path.Combine(UserContext.Instance.BaseDataPath, FileNameSixBankenstamm);
                    if (!File.Exists(onlineDateiName))
                    {
                        if (await DownloadAndSaveSixBankenstamm(onlineDateiName).ConfigureAwait(false))
                        {
                            FileDownloaded = true;
                            return onlineDateiName;
                        }
                    }
                    else
                    {
                        var fileInfo = new FileInfo(onlineDateiName);
                        DateTime fileCreationTimeUtc = fileInfo.LastWriteTimeUtc;
                        // The cutoff is seven days before now, converted to UTC so it can be
                        // compared with LastWriteTimeUtc.
                        var maxFileAge = DateTime.Now.AddDays(-MAX_DOWNLOADED_FILE_AGE_IN_DAYS).ToUniversalTime();
                        if (fileCreationTimeUtc < maxFileAge)
                        {
                            // If a stale file cannot be refreshed, the empty string is returned
                            // rather than the stale file.
                            if (await DownloadAndSaveSixBankenstamm(onlineDateiName).ConfigureAwait(false))
                            {
                                FileDownloaded = true;
                                return onlineDateiName;
                            }
                        }
                        else
                        {
                            // A recent download is reused without network access, and
                            // FileDownloaded stays false.
                            return onlineDateiName;
                        }
                    }
                }
            }
            catch
            {
                // skip exception
            }

            return string.Empty;
        }

        private static async Task<bool> DownloadAndSaveSixBankenstamm(string sixBankenstammFilename)
        {
            // An earlier timeout or failure returns false at once without touching the network.
            if (_timeoutOrException)
            {
                return false;
            }

            try
            {
                using (var client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Add("User-Agent", "Other");
                    Task<Stream> getStreamTask = client.GetStreamAsync(BankingStammUrl);
                    Task[] tasks = { getStreamTask, Task.Delay(DOWNLOAD_FILE_TIMEOUT_IN_MS) };
                    // Races the request against the 3000 ms delay, and the stream is used only
                    // when the request finishes first. A faulted stream task rethrows when its
                    // Result is read, and the catch below handles it.
                    if (await Task.WhenAny(tasks).ConfigureAwait(false) == getStreamTask)
                    {
                        using (Stream stream = getStreamTask.Result)
                        {
                            if (stream != null)
                            {
                                try
                                {
                                    using (var zIn = new ZipInputStream(stream))
                                    {
                                        // Only the first entry of the archive is extracted; an
                                        // archive with no entries writes nothing.
                                        if (zIn.GetNextEntry() != null)
                                        {
                                            using (FileStream outStrm = File.Create(sixBankenstammFilename))
                                            {
                                                var size = 2048;
                                                var data = new byte[2048];
                                                do
                                                {
                                                    // Copies in 2048-byte chunks until Read returns 0 at
                                                    // the end of the entry.
                                                    size = zIn.Read(data, 0, data.Length);
                                                    if (size > 0)
                                                    {
                                                        outStrm.Write(data, 0, size);
                                                    }
                                                } while (size > 0);

                                                outStrm.Flush();
                                            }
                                        }
                                    }
                                }
                                finally
                                {
                                    stream.Dispose();
                                }
                                // Reports whether the target file exists afterwards, not whether
                                // bytes were written by this call.
                                return File.Exists(sixBankenstammFilename);
                            }
                        }
                    }
                    else
                    {
                        // A timeout disables further downloads in the same way an exception does.
                        _timeoutOrException = true;
                        var text = @"Timeout beim herunterladen von SIX Bankenstamm";
                        var info = string.Format(@"Datei konnte nicht innerhalb von ""{0}"" ms von ""{1}"" nicht heruntergeladen werden.", DOWNLOAD_FILE_TIMEOUT_IN_MS, BankingStammUrl);
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.Technical, text, info);
                    }
                }
            }
            catch (Exception ex)
            {
                _timeoutOrException = true;
                var text = @"Fehler beim herunterladen von SIX Bankenstamm";
                var info = string.Format(@"Datei konnte von ""{0}"" nicht heruntergeladen werden. Error: {1}", BankingStammUrl, ex);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.Technical, text, info);
            }

            return false;
        }

        #endregion Private Methoden
    }
}
