/*
 * Lets the user pick a payment file, checks its format and reads its ISR records into an in-memory
 * collector. The public Import shows the file dialog, passes the chosen path to the private
 * Import, and only when that reports success runs the two reload commands on the command proxy.
 * The private Import opens one read-only stream and hands it to GetFileType, IsSupportedFileType
 * and ImportIsr in that order. GetFileType and ImportIsr rewind the stream before reading, and
 * IsSupportedFileType rewinds it for the Camt054 check. IsrImporter takes the reader's callbacks
 * and keeps only the non-null records.
 */
using ZalroRix.InkassoApp.Commands;
using ZalroRix.InkassoApp.Properties;
using ZalroRix.InkassoDatabase.Interfaces.Sqlite;
using Sellaza.Welletro.DocumentHandler;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.DocReaderImpl;
using Sellaza.Welletro.DocumentHandler.Statements;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace ZalroRix.InkassoApp.Services
{
    public class PaymentFileImportService : IPaymentFileImportService
    {
        private ILsvOrderRepository _lsvOrderRepo;

        public PaymentFileImportService(ILsvOrderRepository lsvOrderRepo)
        {
            _lsvOrderRepo = lsvOrderRepo;
        }

        /// <summary>
        /// Creates a Import payment file dialog.
        /// </summary>
        public async Task<bool> Import(ICommandProxy commandProxy)
        {
            // A null proxy returns false at once, before any dialog is shown.
            if (commandProxy == null)
            {
                return false;
            }

            OpenFileDialog o = new OpenFileDialog();
            // The first filter entry matches both .v11 and .xml files; the second matches every
            // file. Both labels come from resources.
            o.Filter = $"{Resources.CreditFiles} (*.v11, *.xml)|*.v11;*.xml|{Resources.AllFiles} (*.*)|*.*";

            // ShowDialog returns a nullable bool and is true only when the user confirms. On
            // cancel this block is skipped and the method returns true.
            if (o.ShowDialog() == true && !string.IsNullOrEmpty(o.FileName))
            {
                if (await Import(o.FileName))
                {
                    // Each reload command is checked for null and CanExecute on its own, so one
                    // can run even when the other is unset. PendingLsvOrderListViewModel's
                    // constructor assigns ReloadPendingOrderListViewCommand.
                    if (commandProxy.ReloadPendingOrderListViewCommand != null && commandProxy.ReloadPendingOrderListViewCommand.CanExecute(null))
                    {
                        commandProxy.ReloadPendingOrderListViewCommand.Execute(null);
                    }

                    if (commandProxy.ReloadCreatedLsvOrderListViewCommand != null && commandProxy.ReloadCreatedLsvOrderListViewCommand.CanExecute(null))
                    {
                        commandProxy.ReloadCreatedLsvOrderListViewCommand.Execute(null);
                    }

                    return true;
                }

                return false;
            }

            // Results: cancel gives true, a failed or empty read gives false, and a successful
            // read gives true after the reloads.
            return true;
        }

        /// <summary>
        /// Reads the ISR records of the given payment file.
        /// </summary>
        private async Task<bool> Import(string fileName)
        {
            // Ends with false unless ISR records were read, so the caller reloads only after a read.
            if (!string.IsNullOrWhiteSpace(fileName))
            {
                // FileMode.Open throws if the file does not exist, and nothing here catches it, so
                // the exception reaches the caller.
                using (Stream isrFileConverted = GetFileStream(fileName))
                {
                    FileChecker.FileType fileType = GetFileType(isrFileConverted);
                    // Isr5 files pass directly. Camt054 files pass only if they also carry ISR
                    // data, and every other format fails.
                    if (IsSupportedFileType(fileType, isrFileConverted))
                    {
                        Stream isrFile = isrFileConverted;

                        // A Camt054 file that passed the check still gets only a message and
                        // false, so the caller does not reload.
                        if (fileType.Format == Sellaza.Welletro.Common.Constants.FileFormat.Camt054)
                        {
                            MessageBox.Show("1. First convert Camt054 to Isr. 2. Import the converted Isr");
                            return false;
                        }

                        // ImportIsr closes the stream itself after reading.
                        IsrImporter isr = ImportIsr(isrFile);

                        // Only a non-empty record list counts as success; a readable file with no
                        // records falls through to false.
                        if (isr != null && isr.Records.Any())
                        {
                            MessageBox.Show($"Please process Isr records!");
                            return true;
                        }
                    }

                    isrFileConverted.Close();
                }
            }

            // The method has no other await, so it finishes synchronously and this simply yields
            // false.
            return await Task.FromResult(false);
        }

        /// <summary>
        /// Returns null for a null, non-seekable or unreadable stream. The reader is always asked
        /// for the Isr5 format. The finally block closes the stream even when reading throws, and
        /// the exception still propagates.
        /// </summary>
        private IsrImporter ImportIsr(Stream streamReader)
        {
            if (streamReader != null && streamReader.CanSeek && streamReader.CanRead)
            {
                try
                {
                    // The stream position is left after file type detection, so reading must start
                    // again from the beginning.
                    streamReader.Seek(0, SeekOrigin.Begin);
                    var importer = new IsrImporter();
                    ReaderFactory.GetReaderIsr(Sellaza.Welletro.Common.Constants.FileFormat.Isr5, importer)
                        .ReadStream(streamReader, false);
                    return importer;
                }
                finally
                {
                    streamReader.Close();
                }
            }

            return null;
        }

        /// <summary>
        /// A null file type gives false. For Camt054, a null stream also gives false.
        /// </summary>
        private bool IsSupportedFileType(FileChecker.FileType fileType, Stream streamReader)
        {
            if (fileType != null)
            {
                if (fileType.Format == Sellaza.Welletro.Common.Constants.FileFormat.Isr5)
                {
                    return true;
                }

                if (fileType.Format == Sellaza.Welletro.Common.Constants.FileFormat.Camt054 && streamReader != null)
                {
                    // GetFileType has already read from the stream, so HasIsrData needs the start
                    // again.
                    streamReader.Seek(0, SeekOrigin.Begin);
                    return FileChecker.HasIsrData(streamReader);
                }
            }

            return false;
        }
        private Stream GetFileStream(string fileName)
        {
            return new FileStream(fileName, FileMode.Open, FileAccess.Read);
        }

        /// <summary>
        /// Returns null for a null stream, and IsSupportedFileType rejects a null file type.
        /// </summary>
        private FileChecker.FileType GetFileType(Stream streamReader)
        {
            if (streamReader != null)
            {
                streamReader.Seek(0, SeekOrigin.Begin);
                return ReaderFactory.GetFileType(streamReader);
            }

            return null;
        }
    }

    /// <summary>
    /// Receives the reader's callbacks; only Record stores anything, and the document, total record
    /// and end-of-file callbacks are ignored.
    /// </summary>
    public class IsrImporter : IIsrCallbacks
    {

        /// <summary>
        /// Created once per importer and grows by one for each non-null record reported.
        /// </summary>
        public List<IsrRecord> Records { get; } = new List<IsrRecord>();

        public void Document(Document d, byte[] data)
        {
        }

        public void EndOfFile(List<Error> errorList = null)
        {
        }

        public void Record(IsrRecord r, byte[] data)
        {
            // Null records are dropped, so Records.Any() in Import counts only real records.
            if (r != null)
            {
                Records.Add(r);
            }
        }

        public void TotalRecord(IsrTotalRecord rTot, byte[] data)
        {
        }
    }
}
