/*
 * Shows downloaded electronic bills in a list and lets the user download new ones from the bank,
 * turn selected bills into payments, or delete them. PopulateDataListView rebuilds the list from
 * EbppPayment.GetCollection after every change, and the selection handler keeps the prepare and
 * delete buttons in step with the selection. A download locks the VALNEREL and account list areas,
 * runs the contract wizard, disables the form and hands an EBPPThreadBag to bgwEbpp. DoWork
 * fetches the files on a worker thread; RunWorkerCompleted, back on the UI thread, imports them,
 * reports the counts, releases the lock and re-enables the form. The downloadLock field carries
 * the lock between these steps, and preparedCount adds up prepared payments so the closing handler
 * can remind the user.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ZalroRix.PaymentComponents.PCAccounts;
using ZalroRix.PaymentComponents.PCAccounts.Forms;
using ZalroRix.PaymentComponents.PCPayments.Classes;

using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Locking;
using ZalroRix.Shared.Core.LockAreas;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.FinancialBusinessFunctions;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    public partial class DlgEbpp : DlgParent
    {
        /// <summary>
        /// Used by dataListView1_DeletePressed to queue DeleteClicked through BeginInvoke.
        /// </summary>
        public delegate void DeleteClickedDelegate();

        /// <summary>
        /// Number of prepared payments
        /// </summary>
        private int preparedCount = 0;
        /// <summary>
        /// ebill download lock
        /// </summary>
        private Lock downloadLock = null;

        /// <summary>
        /// constructor
        /// </summary>
        public DlgEbpp()
        {
            // Builds the controls and wires the handlers; the list itself is only filled in
            // DlgEbpp_Load.
            InitializeComponent();
        }

        /// <summary>
        /// Form Load
        /// </summary>
        private void DlgEbpp_Load(object sender, EventArgs e)
        {
            Icon = System.Drawing.Icon.FromHandle(global::ZalroRix.Shared.Core.Images.page_white_get.GetHicon());

            // Fills the list with no row selected; the same call refreshes the list after every
            // download, prepare and delete.
            PopulateDataListView(Guid.Empty);

            btnPayNetActivation.Visible = false;
            btnPayNetDeactivation.Visible = false;
        }

        /// <summary>
        /// populates the datalistview and selects the row defined with affectedDSN
        /// </summary>
        /// <param name="affectedDSN">the row with this key value will be selected. Use Guid.Empty if you do not wish to have a specific row selected.</param>
        private void PopulateDataListView(Guid affectedDSN)
        {
            // The key is wrapped in a one-element array, so Guid.Empty goes through the matching
            // loop and only selects a row whose id equals it.
            PopulateDataListView(new Guid[] { affectedDSN });
        }

        /// <summary>
        ///  populates the datalistview and selects the row defined with affectedDSN
        /// </summary>
        /// <param name="selectedItems">the rows with this key values will be selected. Use null if you do not wish to have a specific row selected.</param>
        private void PopulateDataListView(Guid[] selectedItems)
        {
            // Both items and selected indices are cleared first, so nothing from the previous
            // collection survives the rebind.
            dataListView1.Items.Clear();
            dataListView1.SelectedIndices.Clear();

            // When this is null the list stays cleared and only the selection handler at the end
            // runs, which disables prepare and delete.
            EbppPaymentCollection collection = EbppPayment.GetCollection();

            if (collection != null)
            {
                // Maps the payment type to a position in imageList1: types 0 to 5 keep their own
                // number, 8 gives 6, 10 gives 7, 9 gives 8, 7 gives 9 and 11 gives 10. Any other
                // type, such as 6 or 12, falls back to 0. A null type also gives 0, because
                // comparisons against a null int? are false.
                olvBiller.ImageGetter = delegate(object row)
                                            {
                                                int? paymentType = ((EbppPayment)row).PaymentType;

                                                if (paymentType >= 0 && paymentType <= 5)
                                                {
                                                    return paymentType;
                                                }

                                                if (paymentType == 8) { return 6; }
                                                if (paymentType == 10) { return 7; }
                                                if (paymentType == 9) { return 8; }
                                                if (paymentType == 7) { return 9; }
                                                if (paymentType == 11) { return 10; }

                                                return 0;
                                            };

                // Returns the document type as an int for the renderer below; DocType.Value throws
                // if the row has no document type.
                olvSource.AspectGetter = delegate(object row)
                                             {
                                                 return (int)((EbppPayment) row).DocType.Value;
                                             };

                // Key and image pairs: 1 and 2 show the two paynet images, 3 and 4 share the ebill
                // icon, and 0 shows no image. The keys are ints to match the value returned by the
                // AspectGetter above.
                olvSource.Renderer = new MappedImageRenderer(new object[]
                    {1, Images.paynet, 2, Images.paynet_gs, 3, Images.ebill_icon_g, 4, Images.ebill_icon_g, 0, null});

                // The biller cell shows the beneficiary address as one line, with its parts joined
                // by ", ".
                olvBiller.AspectGetter = delegate(object row)
                                             {
                                                 IBeneficiaryAddress payment = (EbppPayment) row;
                                                 return payment.GetBeneficiaryAddress().ToDisplayText(", ");
                                             };


                // Due date and amount are returned raw; the designer formats them with {0:d} and
                // {0:#,##0.00}.
                olvDueDate.AspectGetter = delegate(object row)
                                              {
                                                  return ((EbppPayment)row).DueDate;
                                              };

                olvCurrency.AspectGetter = delegate(object row)
                                               {
                                                   return ((EbppPayment)row).Currency;
                                               };

                olvAmount.AspectGetter = delegate(object row)
                                             {
                                                 return ((EbppPayment)row).Amount;
                                             };

                olvImported.AspectGetter = delegate(object row)
                                               {
                                                   return ((EbppPayment)row).InDate;
                                               };

                // Each row's Tag holds its payment id.
                dataListView1.RowFormatter = delegate(OLVListItem olvi)
                                                 {
                                                     olvi.Tag = ((EbppPayment) olvi.RowObject).EbppPaymentId;
                                                 };

                // Bound after all getters and the row formatter are set, so the rows are built
                // with them.
                dataListView1.DataSource = collection;

                // Drops any selection the rebind produced and focuses the list, so only rows
                // matched below end up selected.
                dataListView1.SelectedItems.Clear();
                dataListView1.Select();

                // A null or empty array skips selection entirely.
                if ((selectedItems != null) && selectedItems.Length != 0)
                {
                    bool firstSelected = false;

                    // Every row is compared with every key; a duplicated key only selects the same
                    // row again.
                    foreach (ListViewItem row in dataListView1.Items)
                    {
                        EbppPayment drv = (EbppPayment)((OLVListItem)row).RowObject;

                        foreach (Guid key in selectedItems)
                        {
                            if (drv.EbppPaymentId == key)
                            {
                                // select row
                                row.Selected = true;

                                // if this is the first selected row set the focus
                                if (!firstSelected)
                                {
                                    // Only the first matching row in list order takes focus; later
                                    // matches are just selected.
                                    row.Focused = firstSelected = true;
                                }
                            }
                        }
                    }
                }
            }

            // Called directly with null arguments so the prepare and delete buttons match the new
            // selection, including when the list is empty.
            dataListView1_SelectionChanged(null, null);
        }

        /// <summary>
        /// Close the dialog.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Goes through DlgEbpp_FormClosing, which refuses while a download runs; btnClose is
            // also the CancelButton, so Esc takes the same path.
            Close();
        }

        /// <summary>
        /// Download the electronic bills.
        /// </summary>
        private void btnDownload_Click(object sender, EventArgs e)
        {
            // Stops before any lock or wizard is taken when online transactions are not allowed.
            if (!CheckOnlineUpdate.OnlineTransactionsAllowed())
            {
                return;
            }

            // Both areas are locked together in a single call and released together by Unlock.
            VALNERELLockArea valnerelLockArea = new VALNERELLockArea();
            AccountListLockArea accountListLockArea = new AccountListLockArea();

            // The VALNEREL and account list areas are held for the whole download; the lock is released
            // only in bgwEbpp_RunWorkerCompleted or, if the worker never starts, in the finally
            // block below.
            downloadLock = UserContext.Instance.LockManager.LockWithRetry(this, new TimeSpan(0, 0, 1), valnerelLockArea, accountListLockArea);
            // A null lock ends the click with nothing disabled and nothing to release.
            if (downloadLock == null)
            {
                return;
            }

            // Set only after RunWorkerAsync has returned; a cancelled wizard or any exception
            // before that leaves it false.
            bool lockHasBeenTransferred = false;
            try
            {
                // Create the required list of password metrics for the contract wizard
                List<Feature> passwordMetrics = new List<Feature>();

                // The wizard receives only whichever of DepriveClear and DepriveSigned is enabled,
                // so the list may be empty.
                if (UserContext.Instance.IsEnabled(Feature.DepriveClear))
                {
                    passwordMetrics.Add(Feature.DepriveClear);
                }

                if (UserContext.Instance.IsEnabled(Feature.DepriveSigned))
                {
                    passwordMetrics.Add(Feature.DepriveSigned);
                }

                DlgAccountDownloadWizard wizard = new DlgAccountDownloadWizard(WorkCommand.EBillReceive, passwordMetrics);
                // Any result other than OK returns here, and the finally block releases the lock.
                if (wizard.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                int contractId = wizard.ContractId;
                string valnerelContractId = wizard.ValnerelContractId;
                string valnerelClearingNr = wizard.ValnerelClearingNo;
                string cntrNumber = wizard.ContractNumber;

                // Paired with FireTransferStopped in the finally block of
                // bgwEbpp_RunWorkerCompleted.
                EventCenter.FireTransferStarted();

                // The disabled list is what DlgEbpp_FormClosing checks to refuse closing; the
                // completion handler re-enables the same five controls.
                DataListView dlvBackup = dataListView1;

                GlassButton btnCloseBackup = btnClose;
                GlassButton btnDloadBackup = btnDownload;

                btnPrepare.Enabled = btnDelete.Enabled = btnDloadBackup.Enabled = btnCloseBackup.Enabled = dlvBackup.Enabled = false;

                EBPPThreadBag bag = new EBPPThreadBag();

                // The window handle is captured on the UI thread; the completion handler wraps it
                // in a WindowWrapper as the owner of its message boxes.
                bag.TransferBag.ParentForm = Handle;
                bag.TransferBag.ContractId = contractId;
                bag.TransferBag.ValnerelContractId = valnerelContractId;
                bag.TransferBag.ValnerelClearingNo = valnerelClearingNr;
                bag.TransferBag.ContractNumber = cntrNumber;
                bag.TransferBag.Logout = wizard.CloseSession;
                // Starts empty apart from the contract id; EBillDownload fills it on the worker
                // thread.
                bag.ResponseBag = new CommonResponseBag(contractId);
                bag.BankConnectionName = null;
                bag.SaveContract = wizard.SaveContract;

                // The bag is all the worker receives, and it comes back unchanged as e.Result.
                bgwEbpp.RunWorkerAsync(bag);

                // From here on the completion handler owns the lock.
                lockHasBeenTransferred = true;
            }
            finally
            {
                if (!lockHasBeenTransferred)
                {
                    Unlock();
                }
            }
        }

        /// <summary>
        /// Unlock if the lock is not null.
        /// </summary>
        private void Unlock()
        {
            // Clearing the field makes a second call do nothing, so both the finally block in
            // btnDownload_Click and the completion handler can call this.
            if (downloadLock != null)
            {
                downloadLock.Dispose();
                downloadLock = null;
            }
        }

        /// <summary>
        /// Do the asynchronous work.
        /// </summary>
        private void bgwEbpp_DoWork(object sender, DoWorkEventArgs e)
        {
            // Culture for this thread
            UserContext.Instance.SetCurrentThreadUICulture();

            // Runs on the worker thread, so it reads only the bag and touches no controls.
            EBPPThreadBag bag = (EBPPThreadBag)e.Argument;

            // Prepare the call to the VALNEREL
            EBillDownloadRequestBag ebillRequestBag = bag.TransferBag;
            // Filled in place by EBillDownload, so the completion handler sees the results through
            // the same object.
            CommonResponseBag ebillResponseBag = bag.ResponseBag;

            // Take VALNEREL as standard financial business functions
            AbstractFinancialBusinessFunctions FinancialBusinessFunctions = new ValnerelFinancialBusinessFunctions();

            // Get the electronic bills with the VALNEREL functions
            FinancialBusinessFunctions.EBillDownload(ebillRequestBag, ebillResponseBag);

            // If EBillDownload throws, reading e.Result in the completion handler rethrows that
            // error, but its finally block still releases the lock and re-enables the form.
            e.Result = bag;
        }

        /// <summary>
        /// Handle the work done event.
        /// </summary>
        private void bgwEbpp_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The finally block runs on success, on an error carried over from the worker, and on
            // any failure during import or reporting.
            try
            {
                EBPPThreadBag bag = (EBPPThreadBag)e.Result;

                EBillDownloadRequestBag requestBag = bag.TransferBag;
                CommonResponseBag responseBag = bag.ResponseBag;

                // Save the contract if the user desires to do so
                if (bag.SaveContract && !string.IsNullOrEmpty(responseBag.ContractNumber))
                {
                    // Saved only when the user asked for it and the bank returned a contract
                    // number.
                    GuiUtilities.AutoSaveContract(base.ParentForm, responseBag.ContractNumber, bag.TransferBag.ValnerelContractId, bag.TransferBag.ValnerelClearingNo);
                }

                // Tallies passed to the feedback dialog and the log message below.
                int importCounter = 0;
                int importedEvidence = 0;
                int ignoredEvidence = 0;
                int importedBill = 0;
                int ignoredBill = 0;

                // Store the electronic bills in the DB
                if (responseBag.FileInfoDownloadFileList != null)
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.High, LogManager.LogType.Banking, string.Format(LogMsg.String4, responseBag.FileInfoDownloadFileList.Count));

                    // Each file is written here first and removed only after a successful import,
                    // so failed files stay on disk; CreateDirectory does nothing if the folder
                    // exists.
                    string notimportableBillsDirectory = Path.Combine(UserContext.Instance.RootDataPath, "Support\\NotImportableBills");
                    Directory.CreateDirectory(notimportableBillsDirectory);

                    foreach (FileInfoDownloadFile fileInfoDownloadFile in responseBag.FileInfoDownloadFileList)
                    {
                        // Entries with no name or no content are skipped and not counted.
                        if (!string.IsNullOrEmpty(fileInfoDownloadFile.FileName) && fileInfoDownloadFile.FileContent != null && fileInfoDownloadFile.FileContent.Length != 0)
                        {
                            importCounter++;

                            // Path.GetFileName drops any folder part of the bank's file name
                            // before the clearing number prefix is added.
                            string fileName = "Bill_" + bag.TransferBag.ValnerelClearingNo + "_" + Path.GetFileName(fileInfoDownloadFile.FileName);
                            string saveFullName = Path.Combine(notimportableBillsDirectory, fileName);
                            string newSaveName = saveFullName;

                            // Existing files are never overwritten: if Bill_3_a.xml exists,
                            // Bill_3_a.xml_0 is tried, then Bill_3_a.xml_1, and so on until a free
                            // name is found.
                            for (int i = 0; File.Exists(newSaveName); i++)
                            {
                                newSaveName = saveFullName + "_" + i;
                            }

                            // Encode the data to prevent errors if the stored data is used in a BDT line
                            string fileContent = FileFormat.EncodeData(fileInfoDownloadFile.FileContent, int.MaxValue);

                            // Written before the import, so the copy exists even if the import
                            // throws.
                            File.WriteAllText(newSaveName, fileContent);

                            try
                            {
                                bool deleteFile = false;

                                // The clearing number picks the import route; any other value
                                // throws NotSupportedException, which the catch below counts as an
                                // ignored bill while keeping the file.
                                switch (bag.TransferBag.ValnerelClearingNo)
                                {
                                    case "3": // PAYNET
                                        // PDF entries are not imported on their own; their saved
                                        // copy is deleted, and their content reaches the import
                                        // through FindPdfData when the matching XML entry is
                                        // handled.
                                        if (fileInfoDownloadFile.FileType == "PDF")
                                        {
                                            deleteFile = true;
                                        }
                                        else
                                        {
                                            importCounter++;

                                            Assertions.Assert(fileInfoDownloadFile.FileType == "XML", "File extension is XML");

                                            // Passes the name without extension; the result is
                                            // null when no matching PDF is in the list.
                                            byte[] pdfData = FindPdfData(fileInfoDownloadFile.FileNameWithoutExtension, responseBag.FileInfoDownloadFileList);

                                            // Successful, ImportedAsEvidence and AlreadyExists all
                                            // delete the saved copy; any other result counts as an
                                            // ignored bill and keeps it.
                                            switch (EbppPayment.ImportPayNetPayment(fileInfoDownloadFile.FileContent, pdfData))
                                            {
                                                case EbppPayment.EbppImportResult.Successful:
                                                    importedBill++;
                                                    deleteFile = true;
                                                    break;
                                                case EbppPayment.EbppImportResult.ImportedAsEvidence:
                                                    importedEvidence++;
                                                    deleteFile = true;
                                                    break;
                                                case EbppPayment.EbppImportResult.AlreadyExists:
                                                    ignoredEvidence++;
                                                    deleteFile = true;
                                                    break;
                                                default:
                                                    ignoredBill++;
                                                    break;
                                            }
                                        }
                                        break;
                                    case "1":
                                        // The counters are passed by ref and updated inside; the
                                        // return value alone decides whether the saved copy is
                                        // deleted.
                                        deleteFile = EbppPayment.ImportListDownloadedYellowBills(fileInfoDownloadFile.FileContent, ref importCounter, ref importedEvidence, ref ignoredEvidence, ref ignoredBill, ref importedBill);
                                        break;
                                    default:
                                        throw new NotSupportedException();
                                }

                                if (deleteFile)
                                {
                                    // Reached only when the import route asked for it; otherwise
                                    // the file stays in the support folder.
                                    File.Delete(newSaveName);
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any exception while importing counts as an ignored bill, and the
                                // saved copy stays because the delete is skipped.
                                ignoredBill++;

                                // The bank's file name is attached to the exception before it is
                                // logged.
                                Exceptions.AddData(ex, "fileName", fileInfoDownloadFile.FileName);

                                Utilities.LogException("Import of bill failed", ex);
                            }
                        }
                    }
                }

                // Inform the user
                if (responseBag.BankGatewayResponse == BankGatewayResponse.Ok)
                {
                    // On Ok the counts are logged and then shown in the feedback dialog.
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.High, LogManager.LogType.Banking, string.Format(LogMsg.String5, importedBill, importedEvidence, ignoredBill, ignoredEvidence));

                    DlgEbppFeedback frmEbppFeedback = new DlgEbppFeedback(importCounter, importedBill, importedEvidence, ignoredEvidence, ignoredBill);
                    frmEbppFeedback.ShowDialog(this);
                }
                else if ((int)responseBag.BankGatewayResponse == (int)BankGatewayResponse.NoData)
                {
                    // NoData is compared as int; the box is owned by the window whose handle was
                    // stored in the bag.
                    MessageBox.Show(new WindowWrapper(requestBag.ParentForm), ZalroRix.PaymentComponents.PCPayments.Strings.NoEBills, ZalroRix.PaymentComponents.PCPayments.Strings.NoEBillsTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.High, LogManager.LogType.Banking, LogMsg.String7);

                    // The warning holds String249 when no XML data came back, then a blank line
                    // and the error text if there is one; it can be empty when XML data exists and
                    // there is no error message.
                    string messages = string.Empty;
                    if (responseBag.XmlData == null)
                    {
                        messages = Strings.String249;
                    }

                    if (!string.IsNullOrEmpty(responseBag.ErrorMessage))
                    {
                        if (!string.IsNullOrEmpty(messages))
                        {
                            messages += Environment.NewLine + Environment.NewLine;
                        }

                        if (responseBag.ErrorMessageIsFromBank)
                        {
                            // Text that came from the bank is wrapped in the MessageFromBank
                            // format.
                            messages += String.Format(Strings.MessageFromBank, responseBag.ErrorMessage);
                        }
                        else
                        {
                            messages += responseBag.ErrorMessage;
                        }
                    }

                    MessageBox.Show(new WindowWrapper(requestBag.ParentForm), messages, Strings.String250, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            finally
            {
                // Send event that the transfer is finished
                EventCenter.FireTransferStopped();

                // Unlock
                Unlock();

                // Enable the form
                DataListView dlvBackup = dataListView1;

                // Undoes the disabling done in btnDownload_Click; without it the form would stay
                // locked and could not be closed.
                GlassButton btnCloseBackup = btnClose;
                GlassButton btnDloadBackup = btnDownload;
                btnPrepare.Enabled = btnDelete.Enabled = btnDloadBackup.Enabled = btnCloseBackup.Enabled = dlvBackup.Enabled = true;

                // Reloads so newly imported bills show up.
                PopulateDataListView(Guid.Empty);
            }
        }

        /// <summary>
        /// Form closing
        /// </summary>
        private void DlgEbpp_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A disabled list means a download is still running.
            if (!dataListView1.Enabled)
            {
                // Not possible to close the dialog while other operations are requested
                e.Cancel = true;
                return;
            }

            // preparedCount is never reset here, so it counts every payment prepared while this
            // dialog is open; the reminder does not cancel closing.
            if (preparedCount > 0)
            {
                string msg;

                // One prepared payment gets its own text; more use the format with the count.
                if (preparedCount == 1)
                {
                    msg = Strings.String245;
                }
                else
                {
                    msg = String.Format(Strings.String244, preparedCount);
                }

                msg += "\n\n";
                msg += Strings.String246;

                MsgBoxCheck chk = new MsgBoxCheck();
                // The key string tells this message apart from the other MsgBoxCheck messages.
                chk.Show("ShowEbppMessage2", DialogResult.OK, Strings.String104, msg, Strings.String242, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (dataListView1.Items.Count > 0)
            {
                // Shown when bills remain in the list but none were prepared.
                MsgBoxCheck chk = new MsgBoxCheck();
                chk.Show("ShowEbppMessage3", DialogResult.OK, Strings.String104, Strings.String247, Strings.String242, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void dataListView1_SelectionChanged(object sender, EventArgs e)
        {
            // Both buttons are enabled exactly when at least one row is selected.
            btnPrepare.Enabled = dataListView1.SelectedItems.Count > 0;
            btnDelete.Enabled = dataListView1.SelectedItems.Count > 0;
        }

        private void dataListView1_DoubleClick(object sender, EventArgs e)
        {
            // A double click runs the same flow as the prepare button.
            PrepareClicked();
        }

        private void PrepareClicked()
        {
            if (dataListView1.SelectedItems.Count == 0)
            {
                MessageBox.Show(Strings.String241, Strings.String242, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Passed to FirePendingPaymentsChanged at the end; it stays Guid.Empty when nothing
            // was prepared.
            Guid firstPreparedPaymentId = Guid.Empty;

            Guid? paymentId = Guid.Empty;

            if (dataListView1.SelectedItems.Count > 0)
            {
                // With several rows selected an information message with the count comes before
                // the first dialog.
                if (dataListView1.SelectedItems.Count > 1)
                {
                    MsgBoxCheck mbc = new MsgBoxCheck();
                    mbc.Show("ShowEbppMessage1", DialogResult.OK, Strings.String104, String.Format(Strings.String243, dataListView1.SelectedItems.Count), Strings.String242, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                foreach (ListViewItem item in dataListView1.SelectedItems)
                {
                    EbppPayment drv = (EbppPayment)((OLVListItem)item).RowObject;

                    // Guid.Empty stops the loop, null (a credit document) moves on without
                    // counting, and any other id is counted.
                    paymentId = PreparwelleTro(drv);

                    // An unhandled payment type, or OK with an empty AffectedDSN, also lands here,
                    // and the remaining selected rows are skipped.
                    if (paymentId == Guid.Empty) // Cancel
                    {
                        break;
                    }

                    if (firstPreparedPaymentId == Guid.Empty && paymentId != null && paymentId != Guid.Empty)
                    {
                        firstPreparedPaymentId = paymentId.Value;
                    }

                    // With three rows selected where the first is prepared, the second is a credit
                    // document and the third is cancelled, preparedCount grows by 1 and the first
                    // row's id is reported.
                    if (paymentId != null && paymentId != Guid.Empty)
                    {
                        preparedCount++;
                    }
                }
            }

            // Reloads even when the user cancelled part way through.
            PopulateDataListView(Guid.Empty);

            EventCenter.FirePendingPaymentsChanged(firstPreparedPaymentId);
        }

        private Guid? PreparwelleTro(EbppPayment drv)
        {
            // PaymentType must have a value, since .Value is read before the document type is
            // checked.
            int paymentType = drv.PaymentType.Value;
            DialogResult dialogResult = DialogResult.Cancel;
            Guid paymentId = Guid.Empty;

            int? DocType = drv.DocType;
            // Document type 2 gets its own dialog and returns null whatever the user does, so
            // PrepareClicked neither counts it nor stops.
            if (DocType == 2)
            {
                DlgEbppGutschrift dialogeGutschrift = new DlgEbppGutschrift(drv);
                dialogeGutschrift.ShowDialog();
                return null;
            }

            // Each case opens its editor with the payment id in editable mode and reads
            // AffectedDSN after it closes; a type with no case (2, 3 or 6, for example) leaves the
            // result at Cancel.
            switch (paymentType)
            {
                case 0:  //ESR
                    {
                        DlgESR dlgESR = new DlgESR(drv.EbppPaymentId.Value);
                        dlgESR.ReadOnlyMode = false;
                        dialogResult = dlgESR.ShowDialog();
                        paymentId = dlgESR.AffectedDSN;
                        break;
                    }
                case 1:  //ES
                    {
                        DlgES dlgES = new DlgES(drv.EbppPaymentId.Value);
                        dlgES.ReadOnlyMode = false;
                        dialogResult = dlgES.ShowDialog();
                        paymentId = dlgES.AffectedDSN;
                        break;
                    }
                case 5:
                case 11:
                    {
                        DlgBankCH dlgBankCH = new DlgBankCH(drv.EbppPaymentId.Value);
                        dlgBankCH.ReadOnlyMode = false;
                        dialogResult = dlgBankCH.ShowDialog();
                        paymentId = dlgBankCH.AffectedDSN;
                        break;
                    }
                case 4:
                case 7:
                case 8:
                case 9:
                case 10:
                    {
                        DlgBankAusland dlgBank = new DlgBankAusland(drv.EbppPaymentId.Value);
                        dlgBank.ReadOnlyMode = false;
                        dialogResult = dlgBank.ShowDialog();
                        paymentId = dlgBank.AffectedDSN;
                        break;
                    }
                case 12:  //WIR
                    {
                        DlgWIR dlgWIR = new DlgWIR(drv.EbppPaymentId.Value);
                        dlgWIR.ReadOnlyMode = false;
                        dialogResult = dlgWIR.ShowDialog();
                        paymentId = dlgWIR.AffectedDSN;
                        break;
                    }
            }

            // Only OK returns the dialog's id, and that id may itself be Guid.Empty.
            if (dialogResult == DialogResult.OK)
            {
                return paymentId;
            }

            return Guid.Empty;
        }

        private void btnPrepare_Click(object sender, EventArgs e)
        {
            PrepareClicked();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            DeleteClicked();
        }

        private void DeleteClicked()
        {
            if (dataListView1.SelectedItems.Count <= 0)
            {
                MessageBox.Show(Strings.String9, Strings.String10, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Reloads only when rows were actually deleted.
            if (DeleteRows())
            {
                PopulateDataListView(Guid.Empty);
            }
        }

        private bool DeleteRows()
        {
            if (dataListView1.SelectedItems.Count > 0)
            {
                // Answering No returns false and leaves the list unchanged.
                if (MessageBox.Show(Strings.String11, Strings.String10, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    // All selected rows are deleted in one call through SelectedDSNs; on failure
                    // the last error is shown and the list is not reloaded.
                    if (!EbppPayment.DeleteCollection(dataListView1.SelectedDSNs))
                    {
                        MessageBox.Show(String.Format(Strings.String236, UserContext.Instance.LastErrorMessage), Strings.String124, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void dataListView1_DeletePressed(object sender, KeyEventArgs e)
        {
            // Queues DeleteClicked on the message loop so it runs after the key handler returns,
            // not inside it.
            BeginInvoke(new DeleteClickedDelegate(DeleteClicked));
        }

        private void btnPayNetActivation_Click(object sender, EventArgs e)
        {
        }

        private void btnPayNetDeactivation_Click(object sender, EventArgs e)
        {
        }

        #region Paynet

        /// <summary>
        /// finds one of the PDFs to the given XML file:
        /// XML name = fileName.Substring(0, fileName.Length - 4): PDF name = xmlFileName.Substring(0, xmlFileName.Length - 4).002.pdf
        /// check for file altered:
        /// XML name.fileName - 10: PDF name.fileName - 10 + 1
        /// </summary>
        /// <param name="xmlFileName">name of the bill XML file downloaded from the bank</param>
        /// <returns>the binary data of the PDF</returns>
        private byte[] FindPdfData(string xmlFileName, FileInfoDownloadFileList fileInfoDownloadFileList)
        {

            // Two naming schemes are tried: names ending in .001 are paired with a PDF ending in
            // .002, and any other name of 10 or more characters with a PDF whose 10-digit trailing
            // number is one higher.
            if (xmlFileName.EndsWith(".001"))
            {
                // For example, the XML name ABC.001 gives ABC and matches the PDF ABC.002; the
                // first matching PDF in the list wins.
                string szXmlName = xmlFileName.Substring(0, xmlFileName.Length - 4);
                string szPdfName = "";

                foreach (FileInfoDownloadFile fileInfoDownloadFile in fileInfoDownloadFileList)
                {
                    if (fileInfoDownloadFile.FileType == "PDF")
                    {
                        if (fileInfoDownloadFile.FileNameWithoutExtension.EndsWith(".002"))
                        {
                            szPdfName = fileInfoDownloadFile.FileNameWithoutExtension.Substring(0, fileInfoDownloadFile.FileNameWithoutExtension.Length - 4);
                            if (szXmlName == szPdfName)
                            {
                                return fileInfoDownloadFile.FileContent;
                            }
                        }
                    }
                }
            }

            else if (xmlFileName.Length >= 10)
            {
                long nLastDigits = 0;

                // If the last 10 characters are not a number, TryParse leaves 0, so the suffix
                // searched for is 0000000001.
                long.TryParse(xmlFileName.Substring(xmlFileName.Length - 10, 10), out nLastDigits);
                nLastDigits += 1; //increments the number

                // For example, INV0000000041 becomes INV0000000042, padded back to 10 digits.
                string szNewPdfName = string.Format("{0}{1:0000000000}", xmlFileName.Substring(0, xmlFileName.Length - 10), nLastDigits);

                foreach (FileInfoDownloadFile fileInfoDownloadFile in fileInfoDownloadFileList)
                {
                    if (fileInfoDownloadFile.FileType == "PDF")
                    {
                        if (fileInfoDownloadFile.FileNameWithoutExtension == szNewPdfName)
                        {
                            return fileInfoDownloadFile.FileContent;
                        }
                    }
                }
            }

            // Also reached for names shorter than 10 characters that do not end in .001.
            return null;
        }
        #endregion
    }
}
