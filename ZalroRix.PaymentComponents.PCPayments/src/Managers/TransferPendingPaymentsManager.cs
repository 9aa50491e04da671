/*
 * Sends a set of pending payments, or an externally prepared payment file, to a bank through a
 * background upload, and can then archive the payments, store Pain001 details and print a journal.
 * TransferPayments loads the payments and runs Transfer. Transfer validates and trims the list in
 * Check, copies each payment into the PayPayment table and a Pain001 data set, takes a combined
 * lock and lets PrepareThreadbag build the content from the submit wizard's choices. It then hands
 * a PaymentThreadBag to a BackgroundWorker, and UploadPaymentCompleted evaluates the bank response
 * on the UI thread and releases the lock in its finally. The static LastUsedInstance points at the
 * instance that started the latest upload, so the next entry point can release that instance's
 * lock first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZalroRix.PaymentComponents.PCPayments.Classes;
using ZalroRix.PaymentComponents.PCPayments.Controls;
using ZalroRix.PaymentComponents.PCPayments.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Extensions;
using ZalroRix.Shared.Core.Locking;
using ZalroRix.Shared.Core.LockAreas;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalUserData.Extensions;
using ZalroRix.Shared.DAL.Database.PmUserData;
using ZalroRix.Shared.FinancialBusinessFunctions;
using ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.Printing;

namespace ZalroRix.PaymentComponents.PCPayments.Managers
{
    /// <summary>
    /// Instances are created only through the two static entry points. Each instance owns its own
    /// BackgroundWorker, lock field and payment list for a single transfer.
    /// </summary>
    public class TransferPendingPaymentsManager
    {
        #region private static fields
        /// <summary>
        /// Set in UploadThreadBag just before the worker starts and cleared by ReleaseUploadLock.
        /// ReleaseUploadLockOfTheLastUsedInstance reads it, so a new transfer first releases the
        /// lock this instance still holds.
        /// </summary>
        private static TransferPendingPaymentsManager LastUsedInstance { get; set; }
        #endregion
        #region private fields
        /// <summary>
        /// Written only through the Payments setter, so every assigned list is sorted first. Items
        /// that Check removes later go through the getter and leave the order as it is.
        /// </summary>
        private List<VWPayment> _payments;
        #endregion
        #region private auto properties
        /// <summary>
        /// Cleared and refilled by each PaymentsContainDuedateEarlierThan call, then read by
        /// CorrectExecutionDateOfPaymentsWithExecutionDateMoreThan10DaysInThePast. It holds the
        /// same VWPayment instances that are in Payments, so changing a due date here also changes
        /// it in Payments.
        /// </summary>
        public List<VWPayment> PaymentsViolatesEarlierstAllowedDueDate { get; private set; } = new List<VWPayment>();
        /// <summary>
        /// Passed into the submit wizard's constructor and set back to false once the wizard has
        /// been confirmed.
        /// </summary>
        private bool disableAutoPayment = false;
        private List<VWPayment> Payments
        {
            get => _payments;
            // TrySort uses the static SortBy and SortOrder, which all instances share. The
            // constructors assign an empty list first and then the loaded payments, and each
            // assignment is sorted.
            set => _payments = value.TrySort(SortBy, SortOrder);
        }
        /// <summary>
        /// Owner for every dialog shown during a transfer. Its parent's handle, or its own handle
        /// when it has no parent, is stored in the request bag so the message boxes in the
        /// completion handler get an owner window. The control is disabled while payments are being
        /// inserted.
        /// </summary>
        private Control WindowOwner { get; set; }
        /// <summary>
        /// Invoked in UploadPaymentCompleted only when the bank reports AllOk. It is null for
        /// external-file transfers.
        /// </summary>
        private Action PostTransferAction { get; set; }
        /// <summary>
        /// Created in InitializeImageListAndListLabel and passed with ListLabel to the journal
        /// printer in PrintJournal.
        /// </summary>
        private ImageList ImageList { get; set;
        }
        private combit.Reporting.ListLabel ListLabel { get; set; }
        /// <summary>
        /// One worker per instance. UploadPayment runs as its DoWork handler and
        /// UploadPaymentCompleted handles its completion.
        /// </summary>
        private BackgroundWorker BackgroundWorker { get; set; }
        /// <summary>
        /// Null whenever no lock is held. ReleaseUploadLock disposes the lock and sets this back to
        /// null, so releasing twice does nothing the second time.
        /// </summary>
        private Lock UploadLock { get; set; }
        /// <summary>
        /// Static and shared by every instance. Together with SortOrder it orders the Payments list
        /// on assignment and the journal rows in PrintJournal.
        /// </summary>
        public static string SortBy { get; set; }
        public static SortOrder SortOrder { get; set; }
        #endregion
        #region public static methods
        /// <summary>
        /// Does nothing when windowOwner is null, when PaymentAddressConversionManager.Convert
        /// returns false, or when no payments load for the given ids. Only then is the previous
        /// instance's lock released and a new manager created for these payments.
        /// </summary>
        public static void TransferPayments(Control windowOwner, Action postTransferAction, params Guid[] paymentIds)
        {
            if (windowOwner != null)
            {
                if (!PaymentAddressConversionManager.Convert(paymentIds))
                {
                    return;
                }
                // Payments are loaded after the conversion, so the list reflects the converted
                // data.
                var payments = VWPaymentCollection.GetPayments(paymentIds);

                if (payments != null && payments.Any())
                {
                    // Releasing here, before the new instance runs GetLock, lets a lock still held
                    // by the instance recorded in LastUsedInstance be freed before the same areas
                    // are requested again.
                    TransferPendingPaymentsManager.ReleaseUploadLockOfTheLastUsedInstance();
                    var transferPendingPaymentsManager = new TransferPendingPaymentsManager(windowOwner, postTransferAction, payments);
                    transferPendingPaymentsManager.Transfer();
                }
            }
        }

        /// <summary>
        /// Entry point for uploading a file the user picks in the wizard rather than pending
        /// payments. It uses the one-argument constructor, so Payments stays empty and no
        /// PostTransferAction exists.
        /// </summary>
        internal static void TransferExternalFile(Control windowOwner)
        {
            if (windowOwner != null)
            {
                ReleaseUploadLockOfTheLastUsedInstance();
                var transferPendingPaymentsManager = new TransferPendingPaymentsManager(windowOwner);
                transferPendingPaymentsManager.TransferExternalFile();
            }
        }

        #endregion
        #region Constructors

        /// <summary>
        /// Chains to the base constructor first, so the worker and resources exist before the
        /// payment list is assigned and sorted.
        /// </summary>
        private TransferPendingPaymentsManager(Control windowOwner, Action postTransferAction, List<VWPayment> payments)
            : this(windowOwner)
        {
            PostTransferAction = postTransferAction;
            Payments = payments;
        }

        /// <summary>
        /// The worker's completion event is raised on the thread that called RunWorkerAsync when
        /// that thread has a Windows Forms synchronization context. This is what lets
        /// UploadPaymentCompleted show dialogs directly.
        /// </summary>
        private TransferPendingPaymentsManager(Control windowOwner)
        {
            UploadLock = null;
            WindowOwner = windowOwner;
            Payments = new List<VWPayment>();
            InitializeImageListAndListLabel();

            BackgroundWorker = new BackgroundWorker();
            BackgroundWorker.DoWork += UploadPayment;
            BackgroundWorker.RunWorkerCompleted += UploadPaymentCompleted;
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Steps run in a fixed order: Check may shrink Payments, the insert step copies what
        /// remains, and only then are the lock, the wizard and the upload attempted. After a
        /// successful PrepareThreadbag the lock stays held, and UploadPaymentCompleted releases it.
        /// Every other path that took the lock releases it here.
        /// </summary>
        private void Transfer()
        {
            if (Check())
            {
                // Returns null only when the PayPayment table cannot be truncated. An exception in
                // the insert loop propagates out of Transfer instead.
                var threadBag = InsertSelectedItemsToPayPaymentDatabaseTableAndPain001DataSet();
                if (threadBag == null)
                {
                    return;
                }
                // A null lock means the VALNEREL and pending-list areas could not be locked, so nothing
                // is uploaded and there is nothing to release.
                UploadLock = GetLock();
                if (UploadLock != null)
                {
                    // PrepareThreadbag also returns false after writing the content to a local
                    // file. That file-only path therefore ends here with the lock released and no
                    // upload.
                    if (PrepareThreadbag(threadBag))
                    {
                        UploadThreadBag(threadBag);
                        return;
                    }
                    ReleaseUploadLock();
                }
            }
        }

        /// <summary>
        /// Uses the wizard in its external-file mode and builds the bag from the file the user
        /// selected. No lock is taken on this path, and there are no payments to check or insert.
        /// </summary>
        private void TransferExternalFile()
        {
            using (var d = new DlgPaymentSubmitWizard(true, true))
            {
                if (d.ShowDialog(WindowOwner) != DialogResult.OK)
                {
                    return;
                }
                // The two-factor check runs before FireTransferStarted, so a refused check raises
                // neither the start event nor the stop event.
                if (!TwoFactorAuthentificationCheck(d.ValnerelContractId))
                {
                    return;
                }

                EventCenter.FireTransferStarted();
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.Global, Strings.String62, string.Empty);
                var paymentThreadBag = new PaymentThreadBag();
                paymentThreadBag.ValnerelClearingNo = d.ValnerelClearingNo;
                // With both follow-up flags false, UploadPaymentCompleted archives nothing and
                // prints nothing. If the result is Ask, it returns without asking.
                paymentThreadBag.ArchivwelleTros = false;
                paymentThreadBag.PrintJournal = false;
                paymentThreadBag.TotalAmount = d.TotalAmount;
                paymentThreadBag.NumberOfPayments = d.NumberOfPayments;
                paymentThreadBag.BankName = d.NameOfBank;
                paymentThreadBag.PaymentFormat = d.PaymentFormat;
                // Falls back to the owner's own handle when the owner has no parent control.
                paymentThreadBag.TransferBag.ParentForm = WindowOwner.Parent?.Handle ?? WindowOwner.Handle;
                paymentThreadBag.TransferBag.ContractId = d.ContractId;
                paymentThreadBag.TransferBag.ValnerelContractId = d.ValnerelContractId;
                paymentThreadBag.TransferBag.ValnerelClearingNo = d.ValnerelClearingNo;
                paymentThreadBag.TransferBag.ContractNumber = d.ContractNumber;
                // A Pain001 file travels as raw bytes with UsePain set. Any other format is read
                // as text into Data.
                if (d.PaymentFormat == PaymentFormat.Pain001)
                {
                    paymentThreadBag.TransferBag.ByteData = File.ReadAllBytes(d.PaymentImportFileName);
                    paymentThreadBag.TransferBag.UsePain = true;
                }
                else
                {
                    // StreamReader detects a byte order mark and otherwise reads the file as
                    // UTF-8.
                    using (TextReader sr = new StreamReader(File.Open(d.PaymentImportFileName, FileMode.Open, FileAccess.Read)))
                    {
                        paymentThreadBag.TransferBag.Data = sr.ReadToEnd();
                    }
                }
                // A fresh feedback table is used instead of a linked-partner table. In the
                // non-Pain completion path, PaymentTable is therefore not null.
                paymentThreadBag.TransferBag.PaymentTable = PaymentRequestBag.CreateDTAFeedbackTable();
                paymentThreadBag.TransferBag.PostFinanceExpress = d.PostFinanceExpress;
                paymentThreadBag.TransferBag.PostFinanceSalary = d.PostFinanceSalary;
                paymentThreadBag.TransferBag.Logout = true;
                UploadThreadBag(paymentThreadBag);
            }
        }

        /// <summary>
        /// Records this instance as LastUsedInstance before starting, so a later entry point can
        /// release its lock. If RunWorkerAsync throws, the lock is released here and the bag is
        /// dropped without any completion handling.
        /// </summary>
        private void UploadThreadBag(PaymentThreadBag threadBag)
        {
            TransferPendingPaymentsManager.LastUsedInstance = this;
            try
            {
                BackgroundWorker.RunWorkerAsync(threadBag);
            }
            catch
            {
                ReleaseUploadLock();
            }
        }

        /// <summary>
        /// Prompts for a one-time code only when all four of these hold: the user has an OTPW
        /// secret, the user has an initial password, TransactionSigning is among the user's
        /// options, and the contract is a direct-banking contract. Otherwise it returns true
        /// without a prompt. It returns false when the user record cannot be loaded, or when the
        /// authenticator dialog reports failure after the error box.
        /// </summary>
        private bool TwoFactorAuthentificationCheck(string valnerelContractId)
        {
            var user = User.Load(UserContext.Instance.UserId);
            if (user != null)
            {
                if (string.IsNullOrWhiteSpace(user.OTPWSecret)) // keine GoogleAuthetificator benutzt
                {
                    return true;
                }
                if (string.IsNullOrWhiteSpace(user.OTPWInitialPassword)) // GoogleAuthetificator PIN nicht erfasst
                {
                    return true;
                }
                if (!user.OTPWOptions.Has(OnetimePasswordOptions.TransactionSigning)) // Vorgang verlangt GoogleAuthetificator Freigabe für Signaturerstellung
                {
                    return true;
                }
                // Checked last, because it is the only step here that constructs a
                // business-function object and queries the contract.
                var financialBusiness = new ValnerelFinancialBusinessFunctions();
                if (!financialBusiness.IsDirectBankingContract(valnerelContractId)) //GoogleAuthetificator hat nur Einfluss auf Verträge mit aktivem Signatur
                {
                    return true;
                }
                if (!DlgLoginAuthenticator.ShowDialogIfRequired(WindowOwner, user.UserId.Value, OnetimePasswordOptions.TransactionSigning)) //Benutzer filen falschen Code eingegeben und hat Anmeldedialog abgebrochen.
                {
                    MessageBox.Show(Strings.WrongGoogleAuthenticatorCode, Strings.String43, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Drives the submit wizard for the Pain001 data set and copies every needed value into the
        /// bag before the wizard is disposed at the end of the using block. It returns true only
        /// when the bag is complete for an upload. It returns false on cancel, a declined due-date
        /// warning, a failed two-factor check, a build error or a missing holder address, and also
        /// after a local file has been written.
        /// </summary>
        private bool PrepareThreadbag(PaymentThreadBag threadBag)
        {
            using (var submitWizard = new DlgPaymentSubmitWizard(threadBag.Pain001DataSet, disableAutoPayment))
            {
                if (submitWizard.ShowDialog(WindowOwner) != DialogResult.OK)
                {
                    return false;
                }

                // Cleared only after the user confirms the wizard. After a cancel the field keeps
                // its value.
                disableAutoPayment = false;

                string bankTechnicalName = submitWizard.BankTechnicalName;
                int contractId = submitWizard.ContractId;
                string valnerelContractId = submitWizard.ValnerelContractId;

                threadBag.ValnerelClearingNo = submitWizard.ValnerelClearingNo;
                threadBag.PaymentFormat = submitWizard.PaymentFormat;

                string contractNumber = submitWizard.ContractNumber;
                string
                    paymentFileName = submitWizard.PaymentFileName;

                // Short-circuit evaluation means the Yes/No warning appears only when the clearing
                // number does not support Pain001 and ValidateDueDates fails. Answering Yes
                // continues the transfer.
                if (!BankFeature.Pain001SupportedByBankClearingNumber(threadBag.ValnerelClearingNo) &&
                    !DTAFunction.ValidateDueDates(threadBag.ValnerelClearingNo) &&
                            MessageBox.Show(Strings.String301, Strings.String43, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                {
                    return false;
                }
                if (!TwoFactorAuthentificationCheck(submitWizard.ValnerelContractId))
                {
                    return false;
                }

                // From this point every failure path calls FireTransferStopped, matching this
                // start event. On the upload path the stop event comes from UploadPaymentCompleted
                // instead.
                EventCenter.FireTransferStarted();
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.Global, Strings.String62, string.Empty);

                // Filled by reference by the Pain001 and DTA builders. The Sepa branch produces
                // its content only as a string.
                var stream = new MemoryStream();
                var linkedPartner = new DataTable();

                string contentAsDtaString = string.Empty;
                // Stays null except in the Pain001 branch, which sets 102. The value is passed on
                // to SendPaymentsToArchive.
                int? archiveStatus = null;

                switch (threadBag.PaymentFormat)
                {
                    // Produces only text content. ByteData stays null, so both the file writer and
                    // the upload bag use the text path.
                    case PaymentFormat.Sepa:
                        try
                        {
                            EZAGFunction.BuildEZAGStream(threadBag.ValnerelClearingNo, out contentAsDtaString, out linkedPartner);
                        }
                        catch (Exception e)
                        {
                            GuiUtilities.LogAndShowException(e.Message, e);
                            EventCenter.FireTransferStopped();
                            return false;
                        }
                        break;
                    case PaymentFormat.Pain001:
                        try
                        {
                            Iso20022Function.BuildPainByDocumentHandler(
                                threadBag.ValnerelClearingNo,
                                submitWizard.SepaPriority,
                                submitWizard.SepaAos,
                                submitWizard.SepaNotification,
                                threadBag.Pain001DataSet,
                                ref stream,
                                out linkedPartner);
                        }
                        catch (Exception e)
                        {
                            GuiUtilities.LogAndShowException(e.Message, e);
                            EventCenter.FireTransferStopped();
                            return false;
                        }
                        // The same byte array is kept twice. PaymentDatabaseBytes later feeds
                        // SavePainInfoToDatabase, and ByteData is what gets uploaded or written to
                        // the file.
                        var content = stream.ToArray();
                        threadBag.PaymentDatabaseBytes = content;
                        threadBag.TransferBag.ByteData = content;
                        threadBag.TransferBag.UsePain = true;
                        archiveStatus = 102;
                        break;
                    default:
                        // Build the DTA String
                        try
                        {
                            // Scans all of this bank's PayPayment rows without stopping early. A
                            // single row with an empty first address line blocks the whole DTA
                            // build. Example: three payments, one with a blank AddressLine1, gives
                            // found = true, so FillDebitAccountHolder is shown and nothing is
                            // built.
                            var payments = VWPayPayment.GetPaymentsForBank(threadBag.ValnerelClearingNo);
                            var found = false;
                            foreach (var payment in payments)
                            {
                                if (string.IsNullOrEmpty(payment.GetHolderAddress().ToUnstructuredAddress().AddressLine1))
                                {
                                    found = true;
                                }
                            }
                            if (!found)
                            {
                                DTAFunction.BuildDTAStreamByDocumentHandler(threadBag.ValnerelClearingNo, out contentAsDtaString, ref stream, out linkedPartner);

                                // The text form is taken from the stream's bytes decoded as UTF-8,
                                // replacing the string the builder returned through its out
                                // parameter.
                                contentAsDtaString = Encoding.UTF8.GetString(stream.ToArray());
                            }
                            else
                            {
                                MessageBox.Show(this.WindowOwner, Strings.FillDebitAccountHolder);
                                EventCenter.FireTransferStopped();
                                return false;
                            }
                        }
                        catch (Exception e)
                        {
                            GuiUtilities.LogAndShowException(e.Message, e);
                            EventCenter.FireTransferStopped();
                            return false;
                        }
                        break;
                }
                // A non-empty file name means the content is saved locally instead of uploaded.
                // The method writes the file, optionally archives and prints, and returns false in
                // every case. The finally raises FireTransferStopped whether or not an exception
                // occurred.
                if (paymentFileName.Length > 0)
                {
                    try
                    {
                        // ByteData is set only by the Pain001 branch, so Pain001 content is
                        // written as raw bytes. Sepa and DTA content is written as text in
                        // Encoding.Default, whose code page depends on the runtime and the system.
                        if (threadBag.TransferBag.ByteData != null)
                        {
                            string filePath = Path.GetDirectoryName(paymentFileName);
                            if (!Directory.Exists(filePath))
                            {
                                Directory.CreateDirectory(filePath);
                            }
                            // FileMode.Create replaces an existing file of the same name.
                            using (var file = new BinaryWriter(File.Open(paymentFileName, FileMode.Create)))
                            {
                                file.Write(threadBag.TransferBag.ByteData);
                                file.Close();
                            }
                        }
                        else
                        {
                            using (var file = new StreamWriter(paymentFileName, false, Encoding.Default))
                            {
                                file.Write(contentAsDtaString);
                                file.Close();
                            }
                        }
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.FileHandler,
                                                        Strings.String68, paymentFileName);

                        MessageBox.Show(string.Format(Strings.String64, paymentFileName), Strings.String65,
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                        bool showMessageAgain = true;
                        // Set only when archiving succeeds. The finally then raises
                        // FireArchivedPaymentsChanged even if printing the journal throws.
                        bool refreshArchivedPayments = false;
                        try
                        {
                            if (showMessageAgain)
                            {
                                if (submitWizard.ArchivwelleTros)
                                {
                                    refreshArchivedPayments = ArchivwelleTros(threadBag.ValnerelClearingNo, archiveStatus);
                                }
                                if (submitWizard.PrintJournal)
                                {
                                    PrintJournal(threadBag.ValnerelClearingNo, submitWizard.NameOfBank, submitWizard.NumberOfPayments, submitWizard.TotalAmount, paymentFileName);
                                }
                            }
                        }
                        finally
                        {
                            if (refreshArchivedPayments)
                            {
                                EventCenter.FireArchivedPaymentsChanged(Guid.Empty);
                            }
                        }
                        return false;
                    }
                    catch (Exception e)
                    {
                        GuiUtilities.LogAndShowException(Strings.String69, e);
                        return false;
                    }
                    finally
                    {
                        EventCenter.FireTransferStopped();
                    }
                }
                // Reached only on the upload path. The wizard's follow-up choices are stored so
                // UploadPaymentCompleted can act on them after the wizard is gone.
                threadBag.ArchivwelleTros = submitWizard.ArchivwelleTros;
                threadBag.PrintJournal = submitWizard.PrintJournal;
                threadBag.TotalAmount = submitWizard.TotalAmount;
                threadBag.NumberOfPayments = submitWizard.NumberOfPayments;
                threadBag.BankName = submitWizard.NameOfBank;
                threadBag.TechBankName = bankTechnicalName;
                threadBag.ArchiveStatus = archiveStatus;
                // The handle is captured here on the UI thread and used as the owner of the
                // message boxes in the completion handler.
                threadBag.TransferBag.ParentForm = WindowOwner.Parent?.Handle ?? WindowOwner.Handle;
                threadBag.TransferBag.ContractId = contractId;
                threadBag.TransferBag.ValnerelContractId = valnerelContractId;
                threadBag.TransferBag.ValnerelClearingNo = threadBag.ValnerelClearingNo;
                threadBag.TransferBag.ContractNumber = contractNumber;
                // Pain001 uploads carry bytes and every other format carries text, so only one of
                // the two is filled.
                if (threadBag.TransferBag.ByteData == null)
                {
                    threadBag.TransferBag.Data = contentAsDtaString;
                }
                // The table returned by the builder. In the non-Pain completion path a null table
                // leads to DoNothing unless the bank reports partial acceptance.
                threadBag.TransferBag.PaymentTable = linkedPartner;
                threadBag.TransferBag.PostFinanceExpress = submitWizard.PostFinanceExpress;
                threadBag.TransferBag.PostFinanceSalary = submitWizard.PostFinanceSalary;
                threadBag.TransferBag.ValnerelNotificationSType = submitWizard.ValnerelNotificationSType;
                threadBag.TransferBag.Logout = true;
                return true;
            }
        }

        /// <summary>
        /// Runs on a worker thread and shows no UI. It applies the user's UI culture to this
        /// thread, lets PaymentUpload fill a new response bag for the contract, and returns the
        /// same PaymentThreadBag as its result. If PaymentUpload throws, the worker records the
        /// exception, reading e.Result in UploadPaymentCompleted rethrows it, and that handler's
        /// outer finally still releases the lock.
        /// </summary>
        private void UploadPayment(object sender, DoWorkEventArgs e)
        {
            Debug.WriteLine(
                $"TransferPendentPaymentsManager.UploadPayment: Thread={Thread.CurrentThread.Name}: Called");
            UserContext.Instance.SetCurrentThreadUICulture();
            var threadBag = (PaymentThreadBag)e.Argument;

            PaymentRequestBag requestBag = threadBag.TransferBag;
            threadBag.ResponseBag = new CommonResponseBag(requestBag.ContractId);

            var valnerelBusiness = new ValnerelFinancialBusinessFunctions();
            valnerelBusiness.PaymentUpload(requestBag, threadBag.ResponseBag);
            e.Result = e.Argument;

            Debug.WriteLine(
                $"TransferPendentPaymentsManager.UploadPayment: Thread={Thread.CurrentThread.Name}: Completed");
        }

        /// <summary>
        /// Runs on the UI thread. It first chooses FinalActions from the format and the bank
        /// response, then acts on it. OK archives, prints and saves without asking. Ask asks first.
        /// DoNothing stops. The outer finally releases the upload lock on every exit, including the
        /// early returns.
        /// </summary>
        private void UploadPaymentCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Debug.WriteLine(
                $"TransferPendentPaymentsManager.UploadPaymentCompleted: Thread={Thread.CurrentThread.Name}: Called");
            try
            {
                // Pairs with the FireTransferStarted raised in PrepareThreadbag or
                // TransferExternalFile.
                EventCenter.FireTransferStopped();
                var threadBag = (PaymentThreadBag)e.Result;
                PaymentRequestBag requestBag = threadBag.TransferBag;
                CommonResponseBag response = threadBag.ResponseBag;
                var bankResponse = response.BankGatewayResponse;
                // Format template for the Ask question, filled below with one of three texts
                // depending on the follow-up actions chosen.
                var msg = Strings.String118;
                // Created for every response but shown only in some branches: Pain001 responses
                // with ShowResponseDetails, and every non-Pain AllOk or
                // AddressFileDownloadRequired response.
                var paymentResponseShow = new DlgDtaFeedback(requestBag.ValnerelClearingNo, response);


                if (requestBag.UsePain)
                {
                    if (bankResponse == BankGatewayResponse.AllOk)
                    {
                        var message = Pain.Pain001Transfered;
                        // Additional bank information replaces the default success text rather
                        // than being added to it.
                        if (!string.IsNullOrEmpty(response.AdditionalInfo))
                        {
                            message = response.AdditionalInfo;
                        }
                        if (requestBag.ValnerelClearingNo == "1" && //Bei Mitteilungen von der 301 werden diese Hinweise nicht benötigt
                            !GlobalSettings.GetProfileBoolean("MsgBoxCheck", "DisableMissingPain002Message", false))
                        {
                            message += "\r\n\r\n" + Pain.Pain002Hint;
                        }

                        if (response.ShowResponseDetails)
                        {
                            paymentResponseShow.ShowDialog(WindowOwner);
                        }
                        else
                        {
                            MessageBox.Show(new WindowWrapper(requestBag.ParentForm), message, Pain.Pain001Transfer, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        // Status 1 replaces the 102 stored in PrepareThreadbag, so a successful
                        // Pain001 upload archives with status 1.
                        threadBag.FinalActions = PaymentThreadBag.DtaTransferFinalActions.OK;
                        threadBag.ArchiveStatus = 1;

                        if (PostTransferAction != null)
                        {
                            PostTransferAction();
                        }
                    }
                    else if (bankResponse == BankGatewayResponse.CancelledByUser) // AndAfterPreview:
                    {
                        threadBag.FinalActions = PaymentThreadBag.DtaTransferFinalActions.DoNothing;
                    }
                    else //not OK:
                    {
                        // The detail dialog takes precedence over the plain error box. The plain
                        // box is skipped when the response reports that an error message was
                        // already shown.
                        if (response.ShowResponseDetails)
                        {
                            paymentResponseShow.ShowDialog(WindowOwner);
                        }
                        else
                        {
                            if (!response.ErrorMessageShown)
                            {
                                var strBuilder = new StringBuilder();
                                strBuilder.AppendLine(Pain.Pain001NotTransfered);
                                strBuilder.AppendLine();
                                strBuilder.Append(response.ErrorMessage);
                                MessageBox.Show(new WindowWrapper(requestBag.ParentForm), strBuilder.ToString(), Pain.Pain001Transfer,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        // Set no matter which of the branches above ran.
                        response.ErrorMessageShown = true;
                        threadBag.FinalActions = PaymentThreadBag.DtaTransferFinalActions.Ask;
                        // A failed Pain001 upload asks the user before archiving, and archives
                        // with status 102.
                        threadBag.ArchiveStatus = 102;
                    }
                }
                else
                {
                    //AllOk
                    if (bankResponse == BankGatewayResponse.AllOk || bankResponse == BankGatewayResponse.AddressFileDownloadRequired)
                    {
                        paymentResponseShow.ShowDialog(WindowOwner);

                        if (requestBag.PaymentTable == null)
                        {
                            threadBag.FinalActions = PaymentThreadBag.DtaTransferFinalActions.DoNothing;
                        }
                        else
                        {
                            // Example: PaymentTable present and ErrorPaymentsCount 0 gives OK.
                            // ErrorPaymentsCount 2 gives Ask.
                            if (response.ErrorPaymentsCount > 0 || bankResponse == BankGatewayResponse.AddressFileDownloadRequired)
                            {
                                threadBag.FinalActions = PaymentThreadBag.DtaTransferFinalActions.Ask;
                            }
                            else
                            {
                                threadBag.FinalActions = PaymentThreadBag.DtaTransferFinalActions.OK;
                            }
                        }

                        // Partial acceptance forces Ask even when PaymentTable is null and
                        // DoNothing was chosen above.
                        if (response.PaymentsPartiallyAccepted == true)
                        {
                            threadBag.FinalActions = PaymentThreadBag.DtaTransferFinalActions.Ask;
                        }
                        if (bankResponse == BankGatewayResponse.AllOk)
                        {
                            if (PostTransferAction != null)
                            {
                                PostTransferAction();
                            }
                        }
                    }
                    else if (bankResponse == BankGatewayResponse.CancelledByUser) // AndAfterPreview:
                    {
                        threadBag.FinalActions = PaymentThreadBag.DtaTransferFinalActions.DoNothing;
                    }
                    else //not OK:
                    {
                        var ErrorMessage = string.Format(Strings.String116, response.ErrorMessage,
                        response.PaymentsExtInformation);
                        // The bank-specific template String116 is used only when the error comes
                        // from the bank and at least one of the two texts is non-empty. Otherwise
                        // both texts are joined with a line break and wrapped in String96. Trim
                        // removes the blank edges left when either text is empty.
                        if (!response.ErrorMessageIsFromBank || (string.IsNullOrEmpty(response.ErrorMessage) &&
                                                                 string.IsNullOrEmpty(response.PaymentsExtInformation)))
                        {
                            ErrorMessage = string.Format("{0}\r\n{1}", response.ErrorMessage, response.PaymentsExtInformation);
                            ErrorMessage = string.Format(Strings.String96, ErrorMessage);
                        }
                        ErrorMessage = ErrorMessage.Trim();
                        MessageBox.Show(new WindowWrapper(requestBag.ParentForm), ErrorMessage, Strings.String117, MessageBoxButtons.OK,
                         MessageBoxIcon.Warning);
                        threadBag.FinalActions = PaymentThreadBag.DtaTransferFinalActions.DoNothing;
                    }
                }

                // Runs before the switch below can return, so order ids are stored whatever the
                // user answers and whichever final action applies.
                if (response.ListDtaOrderId != null && response.ListDtaOrderId.Count > 0)
                {
                    ContractDtaOrder.AddDtaOrderIdList(response.ContractId.GetSafeInt(), response.ListDtaOrderId);
                }

                string quest;

                //Nen message box acknowledgement to user
                switch (threadBag.FinalActions)
                {
                    case PaymentThreadBag.DtaTransferFinalActions.Ask:
                        if (threadBag.ArchivwelleTros && threadBag.PrintJournal)
                        {
                            quest =
                                string.Format(msg, Strings.String119);
                        }
                        else if (threadBag.ArchivwelleTros)
                        {
                            quest =
                                string.Format(msg, Strings.String120);
                        }
                        else if (threadBag.PrintJournal)
                        {
                            quest =
                                string.Format(msg, Strings.String121);
                        }
                        else
                        {
                            return;
                        }
#pragma warning disable IDISP001 // Dispose created.
                        if (MessageBox.Show(new WindowWrapper(threadBag.TransferBag.ParentForm), quest,
                                string.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
#pragma warning restore IDISP001 // Dispose created.
                        {
                            return;
                        }
                        break;
                    case PaymentThreadBag.DtaTransferFinalActions.DoNothing:
                        return;
                    default:
                        break;
                }

                // Flags that are evaluated in the finally below, so the list-refresh events still
                // fire when a later step throws.
                bool refreshArchivedPayments = false;
                bool activatwelleTroListArchiv = false;
                try
                {
                    if (threadBag.ArchivwelleTros)
                    {
                        // Uses the clearing number from the transfer bag and the status chosen
                        // above: 1 for a successful Pain001 upload, 102 for a failed one, or the
                        // value set in PrepareThreadbag otherwise.
                        refreshArchivedPayments = ArchivwelleTros(threadBag.TransferBag.ValnerelClearingNo, threadBag.ArchiveStatus);

                        // Runs whenever archiving was selected, whether or not archiving
                        // succeeded. External-file uploads never set PaymentDatabaseBytes, so they
                        // are skipped here.
                        if (threadBag.PaymentFormat == PaymentFormat.Pain001 && threadBag.PaymentDatabaseBytes != null)
                        {
                            SavePainInfoToDatabase(threadBag.ValnerelClearingNo, threadBag.PaymentDatabaseBytes, threadBag.Pain001DataSet);
                        }
                    }
                    if (threadBag.PrintJournal)
                    {
                        // Uses the file name from the bank response rather than a local path.
                        PrintJournal(threadBag.TransferBag.ValnerelClearingNo, threadBag.BankName, threadBag.NumberOfPayments, threadBag.TotalAmount, response.NameOfFile);
                    }

                    //Wenn Pain002 Datei vom Dpale verarbeitet wurde, diese in die Datenbank schreiben und anzeigen
                    if (requestBag.UsePain && response.ListRawFileInfo != null && response.ListRawFileInfo.Any())
                    {
                        // Only the first entry's session type decides whether the whole list is
                        // treated as Pain002.
                        uint? valnerelSessionType = response.ListRawFileInfo[0].ValnerelSessionType;
                        if (valnerelSessionType == ValnerelFinancialBusinessFunctions.GetValnerelSessionTypePain002())
                        {
                            var list = response.ListRawFileInfo;
                            // The list is passed by reference. Any inserted row triggers both the
                            // archive refresh and the archive-list event below.
                            DtaProtocol.SavePain002(ref list, out var numberOfInserts);
                            if (numberOfInserts > 0)
                            {
                                refreshArchivedPayments = true;
                                activatwelleTroListArchiv = true;
                            }
                        }
                    }
                }
                finally
                {
                    if (refreshArchivedPayments)
                    {
                        EventCenter.FireArchivedPaymentsChanged(Guid.Empty);
                        if (activatwelleTroListArchiv)
                        {
                            EventCenter.FireActivatwelleTroListArchiv();
                        }
                    }
                }
            }
            finally
            {
                // Runs on every exit from the handler, so the lock taken in Transfer never
                // outlives the completion of its upload.
                ReleaseUploadLock();
                Debug.WriteLine(
                    $"TransferPendentPaymentsManager.UploadPaymentCompleted: Thread={Thread.CurrentThread.Name}: Completed");
            }
        }

        /// <summary>
        /// Does nothing when no lock is held. An exception from Dispose is swallowed so that the
        /// field and LastUsedInstance are still cleared. LastUsedInstance is set to null whichever
        /// instance it refers to.
        /// </summary>
        private void ReleaseUploadLock()
        {
            if (UploadLock != null)
            {
                try
                {
                    UploadLock.Dispose();
                }
                catch
                {
                }
                UploadLock = null;
                TransferPendingPaymentsManager.LastUsedInstance = null;
            }
        }

        /// <summary>
        /// Stores the uploaded Pain001 file and its B-level and C-level rows. It returns without
        /// writing anything when the data set is null or has no ALevel rows. The file header comes
        /// from the first ALevel row only. B levels are saved before C levels, and each C-level row
        /// looks up its B-level id by file id and PmtInfId. The start and finish log lines are
        /// written whatever happens.
        /// </summary>
        private void SavePainInfoToDatabase(string valnerelClearingNo, byte[] paymentStream, DataSet dataSet)
        {
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.FileHandler, "Start savinging pain info", string.Empty);
            try
            {
                if (dataSet == null || dataSet.Tables == null)
                {
                    return;
                }

                var aLevelTable = dataSet.Tables.Contains("ALevel") ? dataSet.Tables["ALevel"] : null;
                if (aLevelTable == null || aLevelTable.Rows == null || aLevelTable.Rows.Count == 0)
                {
                    return;
                }

                var bLevelTable = dataSet.Tables.Contains("BLevel") ? dataSet.Tables["BLevel"] : null;
                var cLevelTable = dataSet.Tables.Contains("CLevel") ? dataSet.Tables["CLevel"] : null;
                PaymentRecord record = PaymentRecord.ALevelRecordFromRow(aLevelTable.Rows[0]);

                var pain001FileId = Pain001File.AddFile(record.ALevelMsgId, record.ALevelCreDtTm, record.ALevelNbOfTxs, record.ALevelCtrlSum,
                                                        valnerelClearingNo, paymentStream);

                var resiultMsgIs = record.ALevelMsgId;
                // Starts at DateTime.MinValue, so without B-level rows the clamp below yields
                // today.
                var resultDate = DateTime.MinValue;

                if (bLevelTable != null && bLevelTable.Rows != null && bLevelTable.Rows.Count > 0)
                {
                    var bLevelCollection = new Pain001BLevelCollection();
                    foreach (DataRow bRow in bLevelTable.Rows)
                    {
                        record = PaymentRecord.BLevelRecordFromRow(bRow);
                        bLevelCollection.AddBLevel(pain001FileId, record.BLevelPmtInfId, record.BLevelPmtMtd, record.BLevelBtchBookg,
                                                   record.BLevelInstrPrty, record.BLevelReqdExctnDt, record.BLevelDebitAccount,
                                                   record.BLevelDebitBc);
                        // Tracks the latest requested execution date. Example: B levels dated
                        // three days ago and tomorrow give tomorrow, and if all are in the past
                        // the clamp below turns the result into today.
                        if (record.BLevelReqdExctnDt > resultDate)
                        {
                            resultDate = record.BLevelReqdExctnDt;
                        }
                    }
                    // ReSharper disable once RedundantTypeArgumentsOfMethod
                    if (bLevelCollection.Any<Pain001BLevel>())
                    {
                        // Saved here, before the C-level loop performs its B-level id lookups.
                        bLevelCollection.Save();
                    }
                }
                if (resultDate < DateTime.Today)
                {
                    resultDate = DateTime.Today;
                }
                // Recorded with the A-level message id, the current mandator and the latest
                // execution date, which is never earlier than today.
                PainPerMandator.AddFile(resiultMsgIs, UserContext.Instance.CurrentMandatorId, resultDate);

                if (cLevelTable != null && cLevelTable.Rows != null && cLevelTable.Rows.Count > 0)
                {
                    var cLevelCollection = new Pain001CLevelCollection();
                    foreach (DataRow cRow in cLevelTable.Rows)
                    {
                        // A new PaymentRecord is built from each CLevel row and disposed after
                        // that row has been handled.
                        using (var rec = new PaymentRecord(cRow))
                        {
                            var bLevelId = Pain001BLevel.GetIdFromPmtInfId(pain001FileId, rec.BLevelPmtInfId);
                            // C-level rows whose B-level id is not found are skipped without any
                            // message.
                            if (bLevelId.HasValue)
                            {
                                cLevelCollection.AddCLevel(bLevelId.GetSafeGuid(), rec.PaymentId, rec.CLevelInstrId, rec.CLevelEndToEndId, rec.CLevelLclInstrm, rec.Currency,
                                                           rec.Amount, rec.ComReference);
                            }
                        }
                    }
                    // ReSharper disable once RedundantTypeArgumentsOfMethod
                    if (cLevelCollection.Any<Pain001CLevel>())
                    {
                        cLevelCollection.Save();
                    }
                }
            }
            finally
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.FileHandler, "Finish savinging pain info", string.Empty);
            }
        }

        /// <summary>
        /// A chain of gates. Each gate may show a message and return false, and several of them
        /// remove payments from the list in place. The order matters: the 60-day filter runs before
        /// the past-date check, and the signature and FW-only filters run before the summary
        /// dialog, so that dialog shows the count that will actually be transferred.
        /// </summary>
        private bool Check()
        {
            // Both rights missing blocks the transfer. Either EsrUploadDebitCredit or
            // SepaUploadCredit is enough to continue.
            if (!MandatorUserPermission.PermissionGranted(ComponentPermission.EsrUploadDebitCredit, null)
                && !MandatorUserPermission.PermissionGranted(ComponentPermission.SepaUploadCredit, null))
            {
                MandatorUserPermission.ShowErrorMessage(ComponentPermission.EsrUploadDebitCredit, Strings.String50);
                return false;
            }

            if (!CheckOnlineUpdate.OnlineTransactionsAllowed())
            {
                return false;
            }
            if (Payments.Count == 0)
            {
                MessageBox.Show(Strings.String129, Strings.String43, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // The check removes the affected payments. Example: of four payments, two with a
            // 60-day-limited Bc and due dates on or after the limit are removed, the warning is
            // shown, and two continue. If all four are removed, the transfer stops.
            if (PaymentsContainsDateCheckAndHaveDuedateLaterThan(PaymentFileAnalyzer.LatestAllowedExecutionDateOfPayments))
            {
                if (Payments.Count == 0)
                {
                    MessageBox.Show(
                        Strings.AllPaymentsWithExecutionDate60DaysOrLater,
                        Strings.Ausfuehrungsdatum,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    return false;
                }
                MessageBox.Show(
                    Strings.AtLeastOnwelleTroWithExecutionDate60DaysOrLater,
                    Strings.Ausfuehrungsdatum,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
            }

            // The affected payments are only collected here, not removed. Yes moves them to the
            // next working day. No aborts the transfer.
            if (PaymentsContainDuedateEarlierThan(PaymentFileAnalyzer.EearliestAllowedExecutionDateOfPayments))
            {
                if (MessageBox.Show(Strings.AtLeastOnwelleTroWithExecutionDateMoreThan10DaysInThePastCorrectThem,
                    Strings.Ausfuehrungsdatum,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    CorrectExecutionDateOfPaymentsWithExecutionDateMoreThan10DaysInThePast();
                }
                else
                {
                    MessageBox.Show(
                        string.Format(Strings.String96, string.Empty),
                        Strings.String43,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    return false;
                }
            }

            if (UserContext.Instance.IsEnabled(ZalroRix.Shared.Core.Feature.Feature4Eyes)
                && UserContext.Instance.CurrentMandator4Eyes)

            {
                //check visumpayment
                if (!Payments.Where(p => p.VisumUser1.GetValueOrDefault(0) != 0 && p.VisumUser2.GetValueOrDefault(0) != 0).ToList().Any())
                {
                    MessageBox.Show(Strings.PendentPaymentNoSigned, Strings.String43, MessageBoxButtons.OK);
                    return false;
                }
                var lstNotSigned = Payments.Where(p => p.VisumUser1.GetValueOrDefault(0) == 0 || p.VisumUser2.GetValueOrDefault(0) == 0).ToList();

                if (lstNotSigned.Any())
                {
                    if (MessageBox.Show(Strings.PendentPaymentNotAllSigned, Strings.String43, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        return false;
                    }
                    // Removes the unsigned payments through the getter, so the remaining order is
                    // kept.
                    lstNotSigned.ForEach(up => Payments.Remove(up));
                }
            }
            // Applies to users who lack EsrUploadCredit but have SepaUploadCredit. Only FW
            // payments may be transferred, and the rest are removed once the user confirms.
            if (!MandatorUserPermission.PermissionGranted(ComponentPermission.EsrUploadCredit, null)
                && MandatorUserPermission.PermissionGranted(ComponentPermission.SepaUploadCredit, null))
            {
                if (!Payments.Where(p => p.PaymentType == (short)Constants.PaymentType.FW).ToList().Any())
                {
                    MessageBox.Show(Strings.PendentPaymentNoIUavail, Strings.String43, MessageBoxButtons.OK);
                    return false;
                }
                var lstNotIuRight = Payments.Where(p => p.PaymentType != (short)Constants.PaymentType.FW).ToList();
                if (lstNotIuRight.Any())
                {
                    if (MessageBox.Show(Strings.PendentPaymentOnlyIURight, Strings.String43, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        return false;
                    }
                    lstNotIuRight.ForEach(x => Payments.Remove(x));
                }
            }
            // Shown without an owner window, with the count left after all the filters above.
            var droppingForm = new DlgTransferSummary(Payments.Count);
            if (droppingForm.ShowDialog() != DialogResult.OK)
            {
                Utilities.LogDebug("Exiting TransferClicked: DlgTransferSummary abgebrochen durch Benutzer", string.Empty);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Moves every collected payment's due date to the next working day. It updates both the
        /// in-memory VWPayment instances, which are the ones later copied into PayPayment, and the
        /// stored records loaded by id through a unit of work that saves once.
        /// </summary>
        private void CorrectExecutionDateOfPaymentsWithExecutionDateMoreThan10DaysInThePast()
        {
            if (PaymentsViolatesEarlierstAllowedDueDate.Any())
            {
                var newDueDateForPaymentsWithExecutionDateMoreThan10DaysInThePast = BankHolidaysExtensions.NextWorkingDay;

                var paymentIdList = new List<Guid>();
                foreach (var payment in PaymentsViolatesEarlierstAllowedDueDate)
                {
                    payment.DueDate = newDueDateForPaymentsWithExecutionDateMoreThan10DaysInThePast;
                    paymentIdList.Add(payment.PaymentId.Value);
                }
                using (var uw = PmUserDatabase.UnitOfWork)
                {
                    foreach (var payment in uw.Payments.Get(paymentIdList))
                    {
                        payment.DueDate = newDueDateForPaymentsWithExecutionDateMoreThan10DaysInThePast;
                    }
                    uw.Save();
                }
            }
        }

        /// <summary>
        /// Rebuilds the PayPayment table from the current Payments list and adds one CLevel row per
        /// payment to the new bag's Pain001 data set. Each payment is handled in a task that is
        /// waited on at once, so rows are written one at a time in list order. An exception from a
        /// task surfaces from Wait as an AggregateException and leaves through the finally, which
        /// re-enables the owner.
        /// </summary>
        private PaymentThreadBag InsertSelectedItemsToPayPaymentDatabaseTableAndPain001DataSet()
        {
            // Tabelle füllen
            if (!PayPayment.TruncateTable())
            {
                MessageBox.Show(Strings.String331, Strings.String43, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return null;
            }
            try
            {
                var threadBag = new PaymentThreadBag();
                var pain001Dataset = threadBag.Pain001DataSet;
                var totalpayments = Payments.Count;

                // The owner is disabled while the wait window is shown, and the finally re-enables
                // it.
                WindowOwner.Enabled = false;
                using (var simpleWaitDialog = new DlgWaitWindow(Strings.String322, true, false))
                {
                    simpleWaitDialog.Show(WindowOwner);
                    var skip = 0;
                    foreach (var payment in Payments)
                    {
                        var task = Task.Factory.StartNew(() =>
                        {
                            var payPayment = new PayPayment(KindOfDB.User, DbOpenMode.ReadWrite);
                            payPayment.AddNew();
                            payPayment.PaymentId = payment.PaymentId;
                            payPayment.PayDueDate = payment.DueDate;
                            payPayment.PayTechBankName = string.Empty;
                            payPayment.PayBankDescription = BankClearing.Instance.GetBankName(payment.Bc);
                            payPayment.PayValnerelClearingNo = BankClearing.Instance.GetValnerelClearingNo(payment.Bc);
                            payPayment.Save();

                            var record = new PaymentRecord(payment);
                            record.AddRowToCLevelTable(pain001Dataset.Tables["CLevel"]);
                        });
                        // Progress is set before the current payment finishes. With four payments
                        // the values shown are 0, 25, 50 and 75, so the bar never reaches 100
                        // inside the loop.
                        simpleWaitDialog.SetProgress((int)(100.0 * (skip++ * 1.0 / totalpayments)));
                        task.Wait();
                    }
                }
                return threadBag;
            }
            finally
            {
                WindowOwner.Enabled = true;
            }
        }

        private Lock GetLock()
        {
            var valnerelLockArea = new VALNERELLockArea();
            var pendentLockArea = new PendentListLockArea();
            // Both the VALNEREL area and the pending list are locked together, with retries one second
            // apart.
            return UserContext.Instance.LockManager.LockWithRetry(WindowOwner, new TimeSpan(0, 0, 1), valnerelLockArea, pendentLockArea);
        }

        /// <summary>
        /// Walks backwards so that RemoveAt never shifts an index still to be visited. Example: for
        /// [A, B, C] with B qualifying, C is kept at i = 2, B is removed at i = 1, and A is checked
        /// at i = 0. It skips only payments whose id equals Guid.Empty. It removes those whose Bc
        /// is limited to 60 days and whose non-null due date is on or after the limit, and returns
        /// true if anything was removed.
        /// </summary>
        private bool PaymentsContainsDateCheckAndHaveDuedateLaterThan(DateTime dueDate)
        {
            bool changed = false;
            for (var i = Payments.Count - 1; i >= 0; i--)
            {
                var payment = Payments[i];
                if (payment.PaymentId == null || payment.PaymentId != Guid.Empty)
                {
                    if (Constants.IsFinancialInstitutionOnlyAllow60DaysPayment(payment.Bc))
                    {
                        if (payment.DueDate != null)
                        {
                            if (payment.DueDate >= dueDate)
                            {
                                Payments.RemoveAt(i);
                                changed = true;
                            }
                        }
                    }
                }
            }
            return changed;
        }

        /// <summary>
        /// Collects, without removing, the payments for Pain001-capable Bc values whose non-null
        /// due date lies strictly before the limit. Payments whose id equals Guid.Empty are
        /// skipped. Returns true when at least one was collected.
        /// </summary>
        private bool PaymentsContainDuedateEarlierThan(DateTime earlierstAllowedDate)
        {
            PaymentsViolatesEarlierstAllowedDueDate.Clear();

            bool changed = false;

            if (Payments.Any())
            {
                foreach (var payment in Payments)
                {
                    if (payment.PaymentId == null || payment.PaymentId != Guid.Empty)
                    {
                        if (BankFeature.Pain001SupportedByBankClearingNumber(payment.Bc))
                        {
                            if (payment.DueDate != null)
                            {
                                if (payment.DueDate < earlierstAllowedDate)
                                {
                                    PaymentsViolatesEarlierstAllowedDueDate.Add(payment);
                                    changed = true;
                                }
                            }
                        }
                    }
                }
            }
            return changed;
        }

        private void InitializeImageListAndListLabel()
        {
            // The image stream and ListLabel settings come from the resources of
            // PendentAndArchivListParent, so the resource names used below must exist there.
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(PendentAndArchivListParent));

            ListLabel = new combit.Reporting.ListLabel();
            ImageList = new ImageList();


            // ImageList
            this.ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.ImageList.TransparentColor = System.Drawing.Color.Transparent;
            // Keys are assigned by index, so their order has to match the order of the images in
            // the loaded stream.
            this.ImageList.Images.SetKeyName(0, "idi_orange.png");
            this.ImageList.Images.SetKeyName(1, "idi_red.png");
            this.ImageList.Images.SetKeyName(2, "idi_ipi.ico");
            this.ImageList.Images.SetKeyName(3, "idi_utrag.ico");
            this.ImageList.Images.SetKeyName(4, "earth.png");
            this.ImageList.Images.SetKeyName(5, "schweiz.png");
            this.ImageList.Images.SetKeyName(6, "post16.png");
            this.ImageList.Images.SetKeyName(7, "GIP.png");
            this.ImageList.Images.SetKeyName(8, "BGI.png");
            this.ImageList.Images.SetKeyName(9, "PCA.png");
            this.ImageList.Images.SetKeyName(10, "ZA.png");
            this.ImageList.Images.SetKeyName(11, "wir.png");
            this.ImageList.Images.SetKeyName(12, "wird.png");
            this.ImageList.Images.SetKeyName(13, "Icon_QR_Code_16x16.png");
            // listLabel1
            this.ListLabel.AutoPrinterSettingsStream = null;
            this.ListLabel.AutoProjectStream = null;
            this.ListLabel.DrilldownAvailable = true;
            this.ListLabel.EMFResolution = 100;
            resources.ApplyResources(ListLabel, "listLabel1");
            this.ListLabel.LicensingInfo = "<LISTLABEL_LICENSING_INFO>";
            this.ListLabel.LockNextChar = '\u2060';
            this.ListLabel.MaxRTFVersion = 65280;
            this.ListLabel.NewDataBindingMode = true;
            this.ListLabel.PhantomSpace = '\u200B';
            this.ListLabel.PreviewControl = null;
            this.ListLabel.Unit = combit.Reporting.LlUnits.SysDefault;
            this.ListLabel.UseHardwareCopiesForLabels = false;
            this.ListLabel.UseTableSchemaForDesignMode = false;
        }

        /// <summary>
        /// Archives this clearing number's payments with the given status. On success it raises
        /// FirePendingPaymentsChanged and returns true. On failure it shows the last error and
        /// returns false, and callers use the result to decide whether to raise
        /// FireArchivedPaymentsChanged. The finish log line is written even if archiving throws.
        /// </summary>
        private bool ArchivwelleTros(string valnerelClearingNo, int? status)
        {
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.FileHandler, "Start archiving payments", string.Empty);
            try
            {
                if (Payment.SendPaymentsToArchive(valnerelClearingNo, status))
                {
                    EventCenter.FirePendingPaymentsChanged(Guid.Empty);
                    return true;
                }
                MessageBox.Show(WindowOwner,
                    string.Format(Strings.String67, UserContext.Instance.LastErrorMessage),
                    string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            finally
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.FileHandler, "Finish archiving payments", string.Empty);
            }
        }

        /// <summary>
        /// Prints the journal rows for the clearing number, sorted with the shared sort settings,
        /// directly to the printer. It prints nothing when no journal is returned.
        /// </summary>
        private void PrintJournal(string valnerelClearingNo, string bankName, int numberOfPayments, decimal totalAmount, string fileName)
        {
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.FileHandler, "Start printing journal", string.Empty);
            try
            {
                var journal = VWPayPayment.GetJournalForBank(valnerelClearingNo);
                if (journal != null)
                {
                    var paymentJournal = new LLPaymentJournal(journal.TrySort(SortBy, SortOrder), new VWPayPayment(), ListLabel, ImageList, numberOfPayments,
                                    totalAmount, bankName, fileName);
                    paymentJournal.Print(PrinterOutput.Printer);
                }
            }
            finally
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.FileHandler, "Finish printing journal", string.Empty);
            }
        }

        /// <summary>
        /// Static helper used by both entry points. It does nothing when no instance is recorded.
        /// </summary>
        private static void ReleaseUploadLockOfTheLastUsedInstance()
        {
            if (TransferPendingPaymentsManager.LastUsedInstance != null)
            {
                TransferPendingPaymentsManager.LastUsedInstance.ReleaseUploadLock();
            }
        }
        #endregion
    }
}
