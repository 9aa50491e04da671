/*
 * Wraps the document handler library's writers so callers can export bank statements as a camt.053
 * file and payments as DTA or pain.001 data. Each handler gets its writer from WriterFactory in
 * its constructor and then passes the callbacks through to it, often dropping the raw byte
 * arguments. The statement handler opens its own file stream and closes it in EndOfFile, so
 * EndOfFile must be the last call. The payment handlers write into a MemoryStream that the caller
 * supplies and keeps. The DTA handler also passes itself to the factory as payment info, so the
 * writer can ask it for five-character sender and DTA ids read from profile settings.
 */
using ZalroRix.Shared.DAL.DalShared;
using Sellaza.Welletro.DocumentHandler;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using Sellaza.Welletro.DocumentHandler.DocWriterImpl;
using Sellaza.Welletro.DocumentHandler.Payments;
using Sellaza.Welletro.DocumentHandler.Statements;
using Sellaza.Welletro.Common.Constants;
using System;
using System.Collections.Generic;
using System.IO;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.Core.Log;

namespace ZalroRix.Shared.FinancialBusinessFunctions.ImportExport
{
    public static class Export
    {
        #region Public Methods
       
        public static void PaymentsToPain001(object list, out byte[] data)
        {
            data = new byte[0];
        }
        #endregion     
    }
    
    /// <summary>
    /// Receives statement callbacks and passes the document, statement, movement and detail parts
    /// to a camt.053 writer bound to a file.
    /// </summary>
    public class ExportCamt053Handler : IStatementCallbacks
    {
        /// <summary>
        /// Opened by the constructor and disposed only in EndOfFile; no other member closes it.
        /// </summary>
        private Stream fs;
        private IStatementCallbacks writer;
        /// <summary>
        /// Stays true until a Document call has been forwarded. Callers can use it to tell whether
        /// any statement document reached the writer.
        /// </summary>
        public bool accountEmpty;

        public ExportCamt053Handler(string filePath)
        {
            accountEmpty = true;
            // FileMode.Create truncates an existing file at filePath. The stream is opened at
            // construction and stays open for the writer to use until EndOfFile.
            fs = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite);
            // If creating the writer fails, the stream that was just opened is disposed before the
            // exception is rethrown. A failed construction therefore leaves no file handle open.
            try
            {
                writer = WriterFactory.GetWriterStatement("CAMT053", fs, null, null) as IStatementCallbacks;
            }
            catch
            {
                fs.Dispose();
                throw;
            }
        }

        public void AccountReport(AccountStatement rpt, byte[] data)
        {
            throw new NotImplementedException();
        }

        public int BcNrFromSwift(string swift)
        {
            throw new NotImplementedException();
        }

        public void CreditDebitNotification(AccountStatement n, byte[] data)
        {
            throw new NotImplementedException();
        }

        public void Document(StatementDocument d, byte[] header, byte[] trailer)
        {
            // The header and trailer bytes are not passed on; the writer receives null for both.
            // The flag is cleared only after the call, so it stays true if writer.Document throws.
            writer.Document(d, null, null);
            accountEmpty = false;
        }
        
        public void Movement(Movement mov, byte[] data)
        {
            // The raw data bytes are dropped here, as in MovementDetails and Statement; only the
            // parsed objects reach the writer.
            writer.Movement(mov, null);
        }

        public void MovementDetails(MovementDetails det, byte[] data)
        {
            writer.MovementDetails(det, null);
        }

        public void Statement(AccountStatement sta, byte[] data)
        {
            writer.Statement(sta, null);
        }

        /// <summary>
        /// The finally block closes the file even when the writer fails while finishing, and the
        /// writer's exception still propagates to the caller.
        /// </summary>
        public void EndOfFile()
        {
            try
            {
                writer.EndOfFile();
            }
            finally
            {
                fs.Dispose();
            }
        }

        public Attachment FindPictureByReference(string reference, string[] extensions)
        {
            return null;
        }

        /// <summary>
        /// Finishes the same way as the parameterless overload; errorList is not used.
        /// </summary>
        public void EndOfFile(List<Error> errorList = null)
        {
            try
            {
                writer.EndOfFile();
            }
            finally
            {
                fs.Dispose();
            }
        }
    }

    /// <summary>
    /// Forwards payment callbacks to a DTA writer. It also acts as that writer's IPaymentInfo
    /// source, because the constructor passes this to the factory.
    /// </summary>
    public class ExportDTAHandler : IPaymentCallbacks, IPaymentInfo
    {
        private IPaymentCallbacks writer;      
        public bool accountEmpty;

        /// <summary>
        /// outputStream belongs to the caller; this handler never disposes it.
        /// </summary>
        public ExportDTAHandler(MemoryStream outputStream)
        {
            accountEmpty = true;
            //Payments
            writer = WriterFactory.
                        GetWriterPayment(
                                            "DTA", 
                                            outputStream,
                                            null,
                                            this       
                                        ) as IPaymentCallbacks;
				// WritwelleTroRoute is a static member of WriterFactory. Setting it here, after
				// the writer is created, changes factory state for all code that uses the factory,
				// not only this handler.
				WriterFactory.WritwelleTroRoute = false;

        }

        #region IPaymentCallbacks Members
        public void Document(PaymentDocument h, byte[] data)
        {
            writer.Document(h, data);
        }

        public void Batch(PaymentBatchInformation b, byte[] data)
        {
            writer.Batch(b, data);
        }

        public void EsrPayment(
            Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Transaction t, 
            byte[] data)
        {
            writer.EsrPayment(t, data);
        }

        public void PcPayment(
            Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Transaction t, 
            byte[] data)
        {
            writer.PcPayment(t, data);
        }

        public void ChIntPayment(
            Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Transaction t, 
            PaymentCountry c, 
            byte[] data)
        {
            writer.ChIntPayment(t, c, data);
        }

        public void IntPaymentSepa(Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Transaction t, byte[] data)
        {
            writer.IntPaymentSepa(t, data);
        }

        public void MoneyOrder(Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Transaction t, byte[] data)
        {
            writer.MoneyOrder(t, data);
        }

        public void ChequeOrder(Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Transaction t, byte[] data)
        {
            writer.ChequeOrder(t, data);
        }

        public void Payment(Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Transaction t, byte[] data)
        {
            writer.Payment(t, data);
        }

        public void Total(Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Total t, byte[] data)
        {
            writer.Total(t, data);
        }
        #endregion
       
        #region IPaymentInfo Members
        /// <summary>
        /// Trims the configured value, pads it on the right with 'X' to five characters, then cuts
        /// it to five. For example, "AB" becomes "ABXXX", "ABCDEFG" becomes "ABCDE", and the
        /// default gives "CLXPM". Any non-null setting therefore yields exactly five characters.
        /// The document argument is not used.
        /// </summary>
        public string SenderId(PaymentDocument d)
        {
            string senderId = Settings.GetProfileString("IxsaTro", "AbsenderID", "CLXPM");
            senderId = senderId.Trim();
            senderId = senderId.PadRight(5, 'X');
            if (senderId.Length > 5)
            {
                senderId = senderId.Substring(0, 5);
            }
            return senderId;
        }

        /// <summary>
        /// Builds its id the same way as SenderId but from the AuftraggeberID setting; the
        /// transaction argument is not used, so every transaction gets the same id.
        /// </summary>
        public string DtaId(Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Transaction t)
        {
            string dtaId = Settings.GetProfileString("IxsaTro", "AuftraggeberID", "CLXPM");
            dtaId = dtaId.Trim();
            dtaId = dtaId.PadRight(5, 'X');
            if (dtaId.Length > 5)
            {
                dtaId = dtaId.Substring(0, 5);
            }
            return dtaId;
        }

        /// <summary>
        /// The identifier callbacks do nothing, and the message id, clearing number and BIC lookups
        /// return empty strings.
        /// </summary>
        public void WriteIdentifierDocument(string value) { }

        public void WriteIdentifierTransaction(string value) { }

        public string MsgId(PaymentDocument d) { return String.Empty; }

        public string ClearingNumber(string bic, bool headQuarter) { return String.Empty; }

        public string Bic(string clearingnumber, bool headQuarter) { return String.Empty; }

        /// <summary>
        /// isSepa is ignored; the call reaches the same writer.Payment as the two-argument
        /// overload.
        /// </summary>
        public void Payment(Transaction t, byte[] data, bool? isSepa = new bool?())
        {
            writer.Payment(t, data);
        }
        #endregion

        /// <summary>
        /// Nothing is forwarded to the writer here and errorList is unused; the caller keeps its
        /// MemoryStream and reads the output from it.
        /// </summary>
        public void EndOfFile(List<Error> errorList = null) { }
    }

    /// <summary>
    /// Forwards payment callbacks to a pain.001 writer the same way as ExportDTAHandler. Unlike
    /// that class, it passes null to the factory where a payment-info object would go.
    /// </summary>
    public class ExportPain001Handler : IPaymentCallbacks
    {
        private IPaymentCallbacks writer;  
     
        /// <summary>
        /// The caller owns outputStream, and this handler keeps no reference to it apart from the
        /// writer.
        /// </summary>
        public ExportPain001Handler(MemoryStream outputStream)
        {
            //Payments
            writer = WriterFactory.
                        GetWriterPayment(
                                            "PAIN001", 
                                            outputStream,
                                            null,
                                            null       
                                        ) as IPaymentCallbacks;
        }

        public void Document(PaymentDocument h, byte[] data)
        {
            writer.Document(h, data);
        }

        public void Batch(PaymentBatchInformation b, byte[] data)
        {
            writer.Batch(b, data);
        }

        public void EsrPayment(Transaction t, byte[] data)
        {
            writer.EsrPayment(t, data);
        }

        public void PcPayment(Transaction t, byte[] data)
        {
            writer.PcPayment(t, data);
        }

        public void ChIntPayment(Transaction t, PaymentCountry c, byte[] data)
        {
            writer.ChIntPayment(t, c, data);
        }

        public void IntPaymentSepa(Transaction t, byte[] data)
        {
            writer.IntPaymentSepa(t, data);
        }

        public void MoneyOrder(Transaction t, byte[] data)
        {
            writer.MoneyOrder(t, data);
        }

        public void ChequeOrder(Transaction t, byte[] data)
        {
            writer.ChequeOrder(t, data);
        }

        public void Payment(Transaction t, byte[] data)
        {
            writer.Payment(t, data);
        }

        public void Total(Total t, byte[] data)
        {
            writer.Total(t, data);
        }

        /// <summary>
        /// isSepa is ignored here as well, and the call goes to the two-argument writer.Payment.
        /// </summary>
        public void Payment(Transaction t, byte[] data, bool? isSepa = new bool?())
        {
            writer.Payment(t, data);
        }

        /// <summary>
        /// Ends without calling the writer, and errorList is not used.
        /// </summary>
        public void EndOfFile(List<Error> errorList = null) { }
    }
}
