/*
 * Writes a stored ESR file entry to a folder as an XML file. SaveFiles loads the entry by id,
 * builds a name from its bank name, the current date and time, and its file number, and asks
 * before overwriting. It then parses the stored bytes as XML and saves the result, exposing the
 * written path through ResultFile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentComponents.PCAccounts.Classes
{
    public class CamtFileFunction
    {
        private readonly Guid fileId;
        private readonly string filePath;
        private List<SaveEsrFileItem> files;
        private EsrFile entry;
        private string resultFile;

        public CamtFileFunction(Guid fileId, string filePath)
        {
            this.fileId = fileId;
            this.filePath = filePath;
        }

        public string ResultFile { get { return resultFile; } }

        /// <summary>
        /// Returns false when no entry exists for the id or when the user declines to overwrite;
        /// ResultFile is set only on success.
        /// </summary>
        public bool SaveFiles(KindOfDB kindOfDB)
        {
            entry = EsrFile.GetEsrFile(kindOfDB, fileId);
            if (entry == null)
                return false;

            byte[] filedata = entry.FileData;
            // The name is the bank name, eight date digits, six time digits and the file number,
            // followed by ".xml".
            string filename = CreateFilename(string.Empty);
            if (string.IsNullOrEmpty(filename))
                throw new Exception(string.Format(Strings.String178, fileId));
            string path = Path.Combine(filePath, filename);
            // The overwrite question defaults to No.
            if (File.Exists(path) && MessageBox.Show(string.Format(Strings.String179, path),
                                   Strings.String40, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                   MessageBoxDefaultButton.Button2) !=
                               DialogResult.Yes)
                return false;
            
            var doc = new XmlDocument();
            var stream = new MemoryStream(filedata);
            // The bytes are parsed and serialised again, so invalid XML throws here, and the file
            // written is the XmlDocument output rather than a byte-for-byte copy.
            doc.Load(stream);
            doc.Save(path);
            resultFile = path;
            return true;
        }

        private string CreateFilename(string empty)
        {
            return entry.TechBankName + Utilities.GetSafeDateTime(DateTime.Now).ToString("yyyyMMdd") +
                   Utilities.GetSafeDateTime(DateTime.Now).ToString("HHmmss") +
                   entry.FileNumber + ".xml";
        }
    }
}
