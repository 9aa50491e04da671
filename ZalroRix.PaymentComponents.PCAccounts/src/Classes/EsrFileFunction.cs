using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Sellaza.Welletro.DocumentHandler.DocReaderImpl;
using Sellaza.Welletro.DocumentHandler.DocWriterImpl;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using FileFormat = Sellaza.Welletro.Common.Constants.FileFormat;

namespace ZalroRix.PaymentComponents.PCAccounts.Classes
{
    /// <summary>
    /// Writes one stored ISR file as V11 into a folder: as one file (split 0), or split into one
    /// file per participant number (1) or per part of the reference number (2, the positions
    /// splitStart to splitEnd, 1-based). '*' in the mask stands for the file number, the participant
    /// number or the reference part. A camt file is converted to V11 first. Files that are split
    /// are listed in the files the caller hands in; a single file is the ResultFile.
    /// </summary>
    public class EsrFileFunction : IDisposable
    {
        private readonly Guid fileId;
        private readonly int splitFile;
        private readonly int splitStart;
        private readonly int splitEnd;
        private readonly bool overwriteFile;
        private readonly string savePath;
        private readonly string mask;

        public EsrFileFunction(Guid fileId, string esrInfo, DebitAccountType accountType, int splitFile, int splitStart, int splitEnd,
            bool overwriteFile, string savePath, string mask)
        {
            this.fileId = fileId;
            this.splitFile = splitFile;
            this.splitStart = splitStart;
            this.splitEnd = splitEnd;
            this.overwriteFile = overwriteFile;
            this.savePath = savePath;
            this.mask = mask;
        }

        public string ResultFile { get; private set; }

        /// <summary>
        /// False when the file is missing, holds no ISR records, or the user keeps an existing
        /// single file.
        /// </summary>
        public bool SaveFiles(KindOfDB kindOfDB, ref List<SaveEsrFileItem> files)
        {
            EsrFile entry = EsrFile.GetEsrFile(kindOfDB, fileId);
            if (entry == null)
                return false;

            List<string> records = GetRecords(GetV11Data(entry.FileData));
            if (records.Count == 0)
                throw new Exception(string.Format(Strings.String178, entry.FileNumber));

            if (splitFile != 1 && splitFile != 2)
            {
                string path = Path.Combine(savePath, FileName(Utilities.GetSafeInt(entry.FileNumber).ToString()));
                if (!Write(path, records))
                    return false;
                ResultFile = path;
                return true;
            }

            bool written = false;
            foreach (var group in records.Where(r => splitFile == 1 || !IsTotal(r)).GroupBy(Key))
            {
                string fileName = FileName(group.Key);
                if (Write(Path.Combine(savePath, fileName), group.ToList()))
                {
                    files.Add(new SaveEsrFileItem(group.Key, fileName));
                    written = true;
                }
            }
            return written;
        }

        /// <summary>
        /// The V11 bytes of a stored file: a V11 file as it is, a camt notification converted.
        /// </summary>
        private static byte[] GetV11Data(byte[] fileData)
        {
            var fileType = ReaderFactory.GetFileType(new MemoryStream(fileData), null);
            if (fileType.Format == FileFormat.V11)
                return fileData;

            using (var output = new MemoryStream())
            {
                var writer = new IsrWriter(output, null);
                var reader = ReaderFactory.GetReader(fileType, writer);
                if (reader == null)
                    return new byte[0];
                reader.ReadStream(new MemoryStream(fileData), true, null, "de", "99");
                return output.ToArray();
            }
        }

        /// <summary>
        /// The records of a V11 file, by line or, without line breaks, as records of 100 characters
        /// (type 3).
        /// </summary>
        internal static List<string> GetRecords(byte[] data)
        {
            string text = ZalroRix.Shared.Core.FileFormat.DefaultFileEncoding.GetString(data);
            var records = text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries).Where(r => r.Trim().Length > 0).ToList();
            if (records.Count == 1 && records[0].Length > 200)
            {
                string all = records[0];
                records = Enumerable.Range(0, (all.Length + 99) / 100).Select(i => all.Substring(i * 100, Math.Min(100, all.Length - i * 100))).ToList();
            }
            return records;
        }

        private static bool IsType4(string record)
        {
            return record.TrimEnd().Length > 128;
        }

        private static bool IsTotal(string record)
        {
            return record.StartsWith("99");
        }

        private string Key(string record)
        {
            int participant = IsType4(record) ? 6 : 3;
            if (splitFile == 1)
                return Part(record, participant, 9);
            return Part(record, participant + 9 + splitStart - 1, splitEnd - splitStart + 1);
        }

        private static string Part(string record, int start, int length)
        {
            if (start >= record.Length)
                return string.Empty;
            return record.Substring(start, Math.Min(length, record.Length - start)).Trim();
        }

        private string FileName(string key)
        {
            return mask.Contains("*") ? mask.Replace("*", key) : mask;
        }

        private bool Write(string path, List<string> records)
        {
            if (File.Exists(path) && !overwriteFile &&
                MessageBox.Show(string.Format(Strings.String179, path), Strings.String40, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return false;
            File.WriteAllText(path, string.Join("\r\n", records) + "\r\n", ZalroRix.Shared.Core.FileFormat.DefaultFileEncoding);
            return true;
        }

        public void Dispose()
        {
        }
    }
}
