using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using ZalroRix.PaymentComponents.PCAccounts.Forms;
using ZalroRix.PaymentComponents.PCPayments.Classes;
using ZalroRix.PaymentComponents.PCPayments.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.Core.Locking;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.FinancialBusinessFunctions;
using ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Forms;
using LockAreas = ZalroRix.Shared.Core.LockAreas;

namespace ZalroRix.PaymentComponents.PCPayments.Controls
{
    public partial class EBillsListPanel : UserControl
    {
        #region fields

        /// <summary>
        /// Owning container, set through SetContainer. It may be null, so every use goes through ?.
        /// and nothing fails if it was never set.
        /// </summary>
        private EBillsContainer container;

        /// <summary>
        /// The one worker that runs bank downloads. It is created in the constructor rather than by
        /// the designer, and its two handlers are wired there.
        /// </summary>
        private readonly BackgroundWorker bgwEbpp;

        /// <summary>
        /// Lock on the VALNEREL and account-list areas. It is held from a successful
        /// btnDownload_Click until bgwEbpp_RunWorkerCompleted finishes, and is null at other times.
        /// </summary>
        private Lock downloadLock;
        /// <summary>
        /// Counts each bill that PrepareClicked prepared with a non-empty payment id. This class
        /// never resets it.
        /// </summary>
        private int preparedCount;

        public void SetContainer(EBillsContainer parent) { container = parent; }

        #endregion fields

        #region construction & destruction

        public EBillsListPanel()
        {
            // The columns must exist before InitializeColumns and before the caption is set below,
            // so InitializeComponent runs first.
            InitializeComponent();
#pragma warning disable CC0021 // Use nameof
            panelTitle1.Caption = Strings.EBillsTitle;
#pragma warning restore CC0021 // Use nameof
            panelTitle1.MainTitle = true;

            // Column setup comes before the PopulateListView handler is attached, so a repopulate
            // request never meets unprepared columns.
            dataListView1.InitializeColumns();
            dataListView1.PopulateListView += dataListView1_PopulateListView;

            // Both handlers are attached before any RunWorkerAsync call, because btnDownload_Click
            // hands its work to this worker.
            bgwEbpp = new BackgroundWorker();
            bgwEbpp.DoWork += bgwEbpp_DoWork;
            bgwEbpp.RunWorkerCompleted += bgwEbpp_RunWorkerCompleted;
        }

        /// <summary>
        /// A repopulate request from the list control rebuilds the rows and selects nothing.
        /// </summary>
        private void dataListView1_PopulateListView(object sender, EventArgs e) { PopulateDataListView(Guid.Empty); }

        #endregion construction & destruction

        #region public methods
        #region public methods

        /// <summary>
        ///     Is there anything selected in the list
        /// </summary>
        /// <returns>true if selected</returns>
        public bool IfSelected() { return dataListView1.SelectedIndices.Count > 0; }

        /// <summary>
        ///     Enable or disable toolbar buttons and memu items.
        /// </summary>
        public void ToggleItems()
        {
            // Both menu items follow the same rule: they are enabled exactly when at least one row
            // is selected.
            if (IfSelected())
            {
                rechnungenBereitstellenToolStripMenuItem.Enabled = true;
                löschenToolStripMenuItem.Enabled = true;
            }
            else
            {
                rechnungenBereitstellenToolStripMenuItem.Enabled = false;
                löschenToolStripMenuItem.Enabled = false;
            }
        }

        /// <summary>
        ///     Refresh the display, and select an item which has been affected by such operation.
        /// </summary>
        /// <param name="guid">The item to select</param>
        public void RefreshList(Guid guid)
        {
            // repopulate the contents of the list view.  if this panel is not visible, we are essentially giving up an effort to optimise performance
            // by dynamically taking advantage of lazy loading because perceived performance is of utmost importance now.
            if (dataListView1.Visible)
            {
                // Both branches rebuild the rows at once and select guid.
                PopulateDataListView(guid);
            }
            else
            {
                PopulateDataListView(guid);
            }
        }

        /// <summary>
        /// Used after downloads and imports. The container may show data that depends on the bills,
        /// so it is refreshed too.
        /// </summary>
        private void RefreshEntireList()
        {
            // Guid.Empty means no row is selected afterwards.
            PopulateDataListView(Guid.Empty);
            container?.Refresh();
        }

        /// <summary>
        ///     Refresh the display.
        /// </summary>
        /// <param name="affectedDSN">The item to select after the list is populated.</param>
        private void PopulateDataListView(Guid affectedDSN) { PopulateDataListView(new[] { affectedDSN }); }

        /// <summary>
        ///     Populates the data list view control.
        /// </summary>
        /// <param name="selectedItems">The items to select after the list is populated.</param>
        private void PopulateDataListView(Guid[] selectedItems)
        {
            // clear any list items
            dataListView1.Items.Clear();
            // Items and selection are cleared before the checks below, so an early return leaves
            // an empty list rather than stale rows.
            dataListView1.SelectedIndices.Clear();

            // are there any mandador records to display?

            if (!UserContext.Instance.CurrentMandatorAvailable)
            {
                // there are no records, so leave
                return;
            }

            // A user without the basic payment permission sees an empty list.
            if (!MandatorUserPermission.PermissionGranted(ComponentPermission.PayBasicFunctionality, null))
            {
                // user not licensed, so leave
                return;
            }

            // If this returns null, the list stays empty and no column getters are assigned.
            var records = EbppPayment.GetCollection();
            if (records != null)
            {
                // image getter can be used directly

                olvBiller.ImageGetter = row =>
                {
                    // The return value is an index into the list's image list. Types 0 to 5 keep
                    // their number, and the other known types are remapped so the images stay
                    // contiguous.
                    int? paymentType = ((EbppPayment)row).PaymentType;

                    // A null PaymentType fails both comparisons, so it falls through the checks
                    // below to image 0.
                    if (paymentType >= 0 && paymentType <= 5)
                    {
                        return paymentType;
                    }

                    // Example: payment type 8 shows image 6 and type 11 shows image 10. Any type
                    // not listed, such as 12, shows image 0.
                    if (paymentType == 8)
                        return 6;
                    if (paymentType == 10)
                        return 7;
                    if (paymentType == 9)
                        return 8;
                    if (paymentType == 7)
                        return 9;
                    if (paymentType == 11)
                        return 10;
                    return 0;
                };

                // aspect getter has to convert an enum to an int

                olvSource.AspectGetter = row => (int)((EbppPayment)row).DocType.Value;

                // use a delegate here to map the integer aspects to images

                olvSource.Renderer = new MappedImageRenderer(new object[]
                {
                    1, Images.paynet,
                    2, Images.paynet_gs,
                    3, Images.ebill_icon_g,
                    4, Images.ebill_icon_g,
                    0, null
                });

                // aspect getter has to convert an object to a string

                olvBiller.AspectGetter = row => ((EbppPayment)row).GetBeneficiaryAddress().ToDisplayText(", ");

                // due date is a DateTime column, can use directly

                olvDueDate.AspectGetter = row => ((EbppPayment)row).DueDate;

                // aspect getter has to convert an object to a string

                olvCurrency.AspectGetter = row => ((EbppPayment)row).Currency;

                // No conversion is needed here. The designer's AspectToStringFormat {0:#,##0.00}
                // formats the number, so 1234.5 shows as 1,234.50 in an invariant-style culture.
                olvAmount.AspectGetter = row => ((EbppPayment)row).Amount;

                // This column has no format string in the designer, so the DateTime uses its
                // default text.
                olvImported.AspectGetter = row => ((EbppPayment)row).InDate;

                // Each list item's Tag holds the payment id, so code that reads items can find the
                // record without casting RowObject.
                dataListView1.RowFormatter = olvi => { olvi.Tag = ((EbppPayment)olvi.RowObject).EbppPaymentId; };

                // pre populate the list here so the displays are up to date
                dataListView1.RefreshColumns();
                // Assigning the data source creates the rows. The selection loop below only works
                // after this line.
                dataListView1.DataSource = records;

                //Make shure that all unselected items are in a non selected state
                dataListView1.SelectedItems.Clear();

                // make the list view focussed
                dataListView1.Select();

                // always select the new item that was created
                if (selectedItems != null && selectedItems.Length > 0)
                {
                    // Becomes true once a matching row has been focused, so only the first match
                    // takes the focus while every match is still selected.
                    var selectFirst = false;
                    // Each row's payment id is compared with every requested id. With n rows and m
                    // ids this makes n·m comparisons, which is cheap for the single id most
                    // callers pass.
                    foreach (ListViewItem lvItem in dataListView1.Items)
                    {
                        // The rows were created from EbppPayment records, so the cast to the row
                        // object holds.
                        var selectedObject = (EbppPayment)((OLVListItem)lvItem).RowObject;
                        foreach (var item in selectedItems)
                        {
                            // Callers pass Guid.Empty when no row should be selected. It matches
                            // no row unless a row has an empty id.
                            if (selectedObject.EbppPaymentId == item)
                            {
                                // Several requested ids can each select a row, so more than one
                                // row may end up selected.
                                lvItem.Selected = true;

                                if (selectFirst == false)
                                {
                                    // Sets the item's Focused and the selectFirst flag to true in
                                    // one assignment.
                                    lvItem.Focused = selectFirst = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Used by dataListView1_DeletePressed to post DeleteClicked through BeginInvoke.
        /// </summary>
        public delegate void DeleteClickedDelegate();
        #endregion public methods
        #endregion public methods

        /// <summary>
        /// This attribute belongs to btnDownload_Click. The #region lines between them are
        /// preprocessor directives and do not end the declaration.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters")]
        #region methods

        #region EBPP

        public void btnDownload_Click(object sender, EventArgs e)
        {
            // If online transactions are not allowed, nothing is locked and no dialog is shown.
            if (!CheckOnlineUpdate.OnlineTransactionsAllowed())
            {
                return;
            }

            //VALNEREL has no priority and will abort if there is another operation in progress
            var valnerelLock = new LockAreas.VALNERELLockArea();
            // The account list is locked together with the VALNEREL area. Both are taken in a
            // single LockWithRetry call.
            var accountsLock = new LockAreas.AccountListLockArea();
            // Retries for one second. If either area stays busy, the result is null and the
            // download is dropped without a message.
            downloadLock = UserContext.Instance.LockManager
                .LockWithRetry(this, TimeSpan.FromSeconds(1), valnerelLock, accountsLock);
            if (downloadLock == null)
            {
                return;
            }

            // Becomes true only once the worker has started, and ownership of the lock passes to
            // the completion handler at that point. Any earlier return or exception leaves it
            // false, and the finally block releases the lock.
            var downloadLockCreated = false;
            try
            {
                var extraFeatures = new List<Feature>();
                // Only the optional features that are enabled for this user are passed on to the
                // wizard.
                if (UserContext.Instance.IsEnabled(Feature.FeatureAccountOwner))
                {
                    extraFeatures.Add(Feature.FeatureAccountOwner);
                }
                if (UserContext.Instance.IsEnabled(Feature.FeatureAccountMultiCurrency))
                {
                    extraFeatures.Add(Feature.FeatureAccountMultiCurrency);
                }
                var dlg = new DlgAccountDownloadWizard(WorkCommand.GetEBill, extraFeatures);
                // If the wizard is cancelled, the finally block releases the lock.
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                var contractId = dlg.ContractId;
                var valnerelContractId = dlg.ValnerelContractId;
                var valnerelClearingNo = dlg.ValnerelClearingNo;
                var contractNumber = dlg.ContractNumber;
                var logoutAfterRequest = dlg.CloseSession;
                var saveContract = dlg.SaveContract;

                // This event is matched by FireTransferStopped in the completion handler's finally
                // block.
                EventCenter.FireTransferStarted();

                // The list is disabled while the download runs, so rows cannot be prepared or
                // deleted against data that is about to change. The completion handler enables it
                // again.
                dataListView1.Enabled = false;

                var thread = new EBPPThreadBag();
                // The window handle is kept so that the completion handler can make message boxes
                // owned by this panel's window through WindowWrapper.
                thread.TransferBag.ParentForm = Handle;

                thread.TransferBag.ContractId = contractId;
                thread.TransferBag.ValnerelContractId = valnerelContractId;
                thread.TransferBag.ValnerelClearingNo = valnerelClearingNo;
                thread.TransferBag.ContractNumber = contractNumber;
                thread.TransferBag.Logout = logoutAfterRequest;

                // The response bag carries the results from the worker back to the completion
                // handler.
                thread.ResponseBag = new CommonResponseBag(contractId);
                thread.BankConnectionName = null;
                thread.SaveContract = saveContract;
                // Runs on a pool thread. The bag comes back through e.Result, and downloadLock
                // stays held until the completion handler's Unlock call.
                bgwEbpp.RunWorkerAsync(thread);

                downloadLockCreated = true;
            }
            finally
            {
                if (!downloadLockCreated)
                {
                    Unlock();
                }
            }
        }

        /// <summary>
        /// Can be called again safely, because a second call finds downloadLock already null.
        /// </summary>
        private void Unlock()
        {
            if (downloadLock != null)
            {
                downloadLock.Dispose();
                downloadLock = null;
            }
        }

        /// <summary>
        /// Runs on the worker thread. The UI culture is set first because that thread does not
        /// carry the user's culture.
        /// </summary>
        private void bgwEbpp_DoWork(object sender, DoWorkEventArgs e)
        {
            UserContext.Instance.SetCurrentThreadUICulture();

            var thread = (EBPPThreadBag)e.Argument;
            var transferBag = thread.TransferBag;
            var responseBag = thread.ResponseBag;

            var xmlRequestWaiter = new ValnerelFinancialBusinessFunctions();

            // Blocks this worker thread until the bank connection finishes, and fills responseBag.
            xmlRequestWaiter.EBillDownload(transferBag, responseBag); //async bank connection

            // The same bag is handed back so the completion handler can read the response. If
            // EBillDownload throws, reading e.Result there rethrows, but its finally block still
            // runs.
            e.Result = thread;
        }

        /// <summary>
        /// BackgroundWorker raises this event on the thread that started it, which here is the UI
        /// thread, so controls and dialogs may be used directly.
        /// </summary>
        private void bgwEbpp_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                var thread = (EBPPThreadBag)e.Result;
                var transferBag = thread.TransferBag;
                var responseBag = thread.ResponseBag;

                // The contract is saved only if the user asked for it in the wizard and the bank
                // returned a contract number.
                if ((thread.SaveContract) && !string.IsNullOrEmpty(responseBag.ContractNumber))
                {
                    GuiUtilities.AutoSaveContract(ParentForm, responseBag.ContractNumber, thread.TransferBag.ValnerelContractId, thread.TransferBag.ValnerelClearingNo);
                }

                var total = 0;
                var imported = 0;
                var credit = 0;
                var doublet = 0;
                var error = 0;

                // Files are imported before the gateway response is examined. Whatever was
                // delivered is imported even if the response is not Success, and the counters stay
                // at 0 when no list came back.
                if (responseBag.FileInfoDownloadFileList != null)
                {
                    ImportFileList(responseBag.FileInfoDownloadFileList, thread.TransferBag.ValnerelClearingNo, out total, out imported,
                        out credit, out doublet, out error);
                }

                if (responseBag.BankGatewayResponse == BankGatewayResponse.Success)
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ImportantDetailed,
                        LogManager.LogType.Ebill, string.Format(CultureInfo.CurrentCulture, LogMsg.String5, imported, credit, error, doublet));

                    var dlg2 = new DlgEbppFeedback(total, imported, credit, doublet, error);
                    dlg2.ShowDialog(this);
                }
                else if (responseBag.BankGatewayResponse == BankGatewayResponse.NoFilesOnServer)
                {
                    MessageBox.Show(new WindowWrapper(transferBag.ParentForm), Strings.NoEBills, Strings.NoEBillsTitle, MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }
                else if (responseBag.BankGatewayResponse == BankGatewayResponse.UserCanceled)
                {
                    // When the user cancelled, no message is shown, but the finally block still
                    // releases the lock and refreshes the list.
                    return;
                }
                else
                {
                    // Any other gateway response is reported as a warning. The message is put
                    // together from the parts below.
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ImportantDetailed,
                        LogManager.LogType.Ebill, LogMsg.String7);

                    string strMessage = String.Empty;

                    // A missing XML response starts the message with the generic text String249.
                    if (responseBag.XmlData == null)
                    {
                        strMessage = Strings.String249;
                    }

                    if (!String.IsNullOrEmpty(responseBag.ErrorMessage))
                    {
                        // A blank line separates the generic text from the error message when both
                        // are present.
                        if (strMessage != String.Empty)
                        {
                            strMessage += Environment.NewLine + Environment.NewLine;
                        }

                        if (responseBag.ErrorMessageIsFromBank)
                        {
                            strMessage += String.Format(Strings.MessageFromBank, responseBag.ErrorMessage);
                        }
                        else
                        {
                            strMessage += responseBag.ErrorMessage;
                        }
                    }

                    // Even with no XML problem and no error message, the user still gets String249
                    // rather than an empty box.
                    if (String.IsNullOrEmpty(strMessage))
                    {
                        strMessage = Strings.String249;
                    }

                    MessageBox.Show(new WindowWrapper(transferBag.ParentForm), strMessage, Strings.String250, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
            }
            finally
            {
                // This cleanup runs on every path, including the cancel return and exceptions. It
                // ends the transfer, frees the lock, enables the list again and reloads
                // everything.
                EventCenter.FireTransferStopped();
                Unlock();
                dataListView1.Enabled = true;
                RefreshEntireList();
            }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void ImportFileList(FileInfoDownloadFileList fileList, string valnerelClearingNo,
            out int total, out int imported, out int credit, out int doublet, out int error)
        {
            // All counters start at 0. Files skipped below add nothing, so total can be less than
            // the number of files in the list.
            total = error = doublet = imported = credit = 0;

            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ImportantDetailed,
                LogManager.LogType.Ebill, string.Format(CultureInfo.CurrentCulture, LogMsg.String4, fileList.Count));

            // Every usable downloaded file is first kept in this folder. The copy is deleted only
            // when its import succeeded, was a credit or was a duplicate, so failed bills stay on
            // disk.
            var notImportableBillsFolder = System.IO.Path.Combine(UserContext.Instance.RootDataPath, "Support", "NotImportableBills");
            Directory.CreateDirectory(notImportableBillsFolder);
            foreach (var downloadFile in fileList)
            {
                // Entries without a name or with empty content are skipped without being counted.
                if (!string.IsNullOrEmpty(downloadFile.FileName) && downloadFile.FileContent != null &&
                    downloadFile.FileContent.Length > 0)
                {
                    // Example: clearing number 3 and a file named a.xml give Bill_3_a.xml.
                    // ImportEBill later expects this Bill_<number>_ pattern.
                    var billFileName = "Bill_" + valnerelClearingNo + "_" + System.IO.Path.GetFileName(downloadFile.FileName);
                    var unimportedBillFileName = System.IO.Path.Combine(notImportableBillsFolder, billFileName);
                    var target = unimportedBillFileName;
                    var index = 0;
                    // The suffix never overwrites an existing copy. If Bill_3_a.xml exists, the
                    // copy becomes Bill_3_a.xml_0, then Bill_3_a.xml_1, and so on.
                    while (File.Exists(target))
                    {
                        target = unimportedBillFileName + "_" + index;
                        index++;
                    }
                    // The content is stored in encoded text form. ImportEBill takes such a copy
                    // back as text and decodes it unless it starts with an XML declaration.
                    var base64 = FileFormat.EncodeData(downloadFile.FileContent, int.MaxValue);
                    File.WriteAllText(target, base64);
                    // The copy is written before this try, so an exception thrown below always
                    // leaves the copy in place.
                    try
                    {
                        var deleteUnimportedBillFile = false;
                        switch (valnerelClearingNo)
                        {
                            case "3":
                                // With clearing number 3, a PDF is never imported by itself,
                                // because it is attached to its XML partner through FindPdfData.
                                // Its copy is therefore dropped at once, and it is not counted.
                                if (downloadFile.FileType == "PDF")
                                {
                                    deleteUnimportedBillFile = true;
                                    break;
                                }
                                total++;
                                Assertions.Assert(downloadFile.FileType == "XML", "File extension is XML");
                                // The PDF is looked up in the same download list. If none matches,
                                // pdfData is null.
                                var pdfData = FindPdfData(downloadFile.FileNameWithoutExtension, fileList);

                                switch (EbppPayment.ImportPayNetPayment(downloadFile.FileContent, pdfData))
                                {
                                    case EbppPayment.EbppImportResult.ok:
                                        imported++;
                                        deleteUnimportedBillFile = true;
                                        break;
                                    case EbppPayment.EbppImportResult.credit:
                                        credit++;
                                        deleteUnimportedBillFile = true;
                                        break;
                                    case EbppPayment.EbppImportResult.doublet:
                                        doublet++;
                                        deleteUnimportedBillFile = true;
                                        break;
                                    // Any result other than ok, credit or doublet counts as an
                                    // error and keeps the copy.
                                    default:
                                        error++;
                                        break;
                                }
                                break;
                            case "1":
                                // A file with clearing number 1 can hold several bills. The import
                                // method updates all five counters itself and returns whether the
                                // copy may be deleted.
                                deleteUnimportedBillFile = EbppPayment.ImportListDownloadedYellowBills(downloadFile.FileContent,
                                    ref total, ref credit, ref doublet, ref error, ref imported);
                                break;
                            default:
                                // This throw is inside the try, so an unknown clearing number is
                                // counted as an error for that file, logged, and the copy is kept.
                                throw new InvalidArgumentException("valnerelClearingNo", valnerelClearingNo);
                        }
                        if (deleteUnimportedBillFile)
                        {
                            File.Delete(target);
                        }
                    }
                    catch (Exception ex)
                    {
                        // An error is counted once per failing file, even when the exception comes
                        // after some counters were already raised.
                        error++;
                        ex.AddData("fileName", downloadFile.FileName);
                        Utilities.LogException("Import of bill failed", ex);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the content of the PDF that belongs to an XML file, or null if there is none.
        /// Two naming rules are supported.
        /// </summary>
        private byte[] FindPdfData(string xmlFileName, FileInfoDownloadFileList fileList)
        {
            // First rule, example: XML abc.001 matches PDF abc.002. The 4 characters removed are
            // the .001 or .002 suffix.
            if (xmlFileName.EndsWith(".001"))
            {
                var basisFileName = xmlFileName.Substring(0, xmlFileName.Length - 4);
                foreach (var downloadFile in fileList)
                {
                    if (downloadFile.FileType == "PDF" && downloadFile.FileNameWithoutExtension.EndsWith(".002"))
                    {
                        var basisFileNameFromPdf = downloadFile.FileNameWithoutExtension.Substring(0, downloadFile.FileNameWithoutExtension.Length - 4);
                        if (basisFileName == basisFileNameFromPdf)
                        {
                            return downloadFile.FileContent;
                        }
                    }
                }
            }
            else if (xmlFileName.Length >= 10)
            {
                // letzten 10 Ziffern der Basisdatei um +1 erhöht und den Dateiinhalt an die XML Datei anstatt .001 anhängen

                long suffix;
                // Second rule, example: XML X0000000041 gives PDF name X0000000042. If the last 10
                // characters are not a number, suffix stays 0 and the name sought ends in
                // 0000000001.
                long.TryParse(xmlFileName.Substring(xmlFileName.Length - 10, 10), out suffix);
                suffix++;
                // The 0000000010 format pads the number back to 10 digits, so 42 is written as
                // 0000000042.
                var pdfFileName = $"{xmlFileName.Substring(0, xmlFileName.Length - 10)}{suffix:0000000000}";

                foreach (var downloadFile in fileList)
                {
                    if (downloadFile.FileType == "PDF" && downloadFile.FileNameWithoutExtension == pdfFileName)
                    {
                        return downloadFile.FileContent;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Imports one bill file by hand, so that a copy kept by ImportFileList can be fed back in.
        /// The clearing number comes from the file name.
        /// </summary>
        private void ImportEBill()
        {
            // The file name has to be Bill_1_<xml-file-name>
            var dlg = new OpenFileDialog();
            dlg.Title = Strings.ImportFileWithBills;
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                var fileName = Path.GetFileName(dlg.FileName);
                var split = fileName.Split('_');
                // Example: Bill_3_a.xml splits into Bill, 3 and a.xml, which passes. A name with
                // fewer than three parts, or a non-integer second part, is rejected.
                if (split.Length >= 3 && split[0] == "Bill" && Utilities.IsInteger(split[1]))
                {
                    var logMsg = string.Format(CultureInfo.CurrentCulture, "Importing bill file \"{0}\"", dlg.FileName);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ImportantDetailed, LogManager.LogType.ImportHandler,
                        logMsg);
                    var tmpFilePath = Path.GetTempFileName();
                    // The extension of the chosen file is carried over, because AddFileToList and
                    // ImportFileList decide by file extension.
                    tmpFilePath = Path.ChangeExtension(tmpFilePath, Path.GetExtension(fileName));
                    var data = File.ReadAllText(dlg.FileName);
                    var valnerelClearingNo = split[1];
                    // Text is written back unchanged when it is XML or when the clearing number is
                    // 1. Otherwise it is taken as encoded text, as ImportFileList writes its kept
                    // copies, and decoded back to bytes.
                    if (data.StartsWith("<?xml version=") || valnerelClearingNo == "1")  //Yellow Bill is always text (Base64 is not accepted)
                    {
                        File.WriteAllText(tmpFilePath, data);
                    }
                    else //Postfinance
                    {
                        var bytes = FileFormat.DecodeData(data);
                        File.WriteAllBytes(tmpFilePath, bytes);
                    }

                    var fileList = new FileInfoDownloadFileList("ImportFileList");
                    AddFileToList(fileList, tmpFilePath, valnerelClearingNo);
                    // This passes through the same path as a download, so the file is again kept
                    // in NotImportableBills until its import succeeds.
                    ImportFileList(fileList, valnerelClearingNo, out int tot, out int imp, out int cre,
                        out int dou, out int err);
                    File.Delete(tmpFilePath);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ImportantDetailed,
                        LogManager.LogType.Ebill, string.Format(CultureInfo.CurrentCulture, LogMsg.String5, imp, cre, err, dou));

                    var dlg2 = new DlgEbppFeedback(tot, imp, cre, dou, err);
                    dlg2.ShowDialog(this);
                    RefreshEntireList();
                }
                else
                {
                    MessageBox.Show(this, Strings.InvalidNameForFileWithBills, Strings.ImportFileWithBills,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Builds the download entry that ImportFileList expects for a local file. For clearing
        /// number 1, XML is wrapped the way a downloaded file would be delivered.
        /// </summary>
        private void AddFileToList(FileInfoDownloadFileList fileList, string pathName, string valnerelClearingNo, Encoding encoding = null)
        {
            var content = File.ReadAllBytes(pathName);
            var extension = Path.GetExtension(pathName).TrimStart('.').ToUpper();

            switch (valnerelClearingNo)
            {
                case "1":
                    if (extension == "XML")
                    {
                        string xmlData;
                        var xmlDoc = XmlFunctions.TryLoadXml(content, true);
                        if (xmlDoc != null)
                        {
                            // When the XML parses, the encoding declared in the document is used,
                            // with UTF-8 as the fallback. This replaces any encoding the caller
                            // passed.
                            encoding = XmlFunctions.GetDocEncoding(xmlDoc, "UTF-8");
                            xmlData = xmlDoc.OuterXml;
                        }
                        else
                        {
                            // When the XML does not parse, the caller's encoding is used, or UTF-8
                            // if none was given.
                            if (encoding == null)
                            {
                                encoding = Encoding.UTF8;
                            }
                            xmlData = encoding.GetString(content);
                        }

                        // The XML and the path go into BEGIN_/END_ sections, and that text is then
                        // Base64-encoded into a pfdatastream_b64 element inside
                        // Documents/Document.
                        var newStr = string.Format("BEGIN_FILE\n{0}END_FILE\nBEGIN_FILENAME\n{1}END_FILENAME\nBEGIN_INFO_ONLY\n0END_INFO_ONLY\n", xmlData, pathName);
                        content = encoding.GetBytes(newStr);
                        var newStrBase64 = Convert.ToBase64String(content);
                        var xmlDoc2 = new XmlDocument();
                        xmlDoc2.InnerXml = $@"<Documents><Document><pfdatastream_b64>{newStrBase64}</pfdatastream_b64></Document></Documents>";
                        // The outer document is always UTF-8, whatever encoding the inner text
                        // used.
                        content = Encoding.UTF8.GetBytes(xmlDoc2.OuterXml);
                    }
                    break;
                case "3":
                    // Files with clearing number 3 are passed on as raw bytes.
                    break;
                default:
                    throw new InvalidArgumentException("valnerelClearingNo", valnerelClearingNo);
            }

            // The full path serves as the file name. ImportFileList takes only its last part when
            // it names the kept copy.
            var file = new FileInfoDownloadFile(content, pathName, null);
            fileList.Add(file);
        }
        #endregion EBPP

        #region list

        /// <summary>
        /// The container decides which toolbar items are enabled from the current selection.
        /// </summary>
        private void dataListView1_SelectionChanged(object sender, EventArgs e)
        {
            container?.ToggleItems();
        }

        /// <summary>
        /// A double-click prepares the selected bills in the same way as the toolbar and menu
        /// command.
        /// </summary>
        private void dataListView1_DoubleClick(object sender, EventArgs e) { PrepareClicked(); }

        private void PrepareClicked()
        {
            if (dataListView1.SelectedItems.Count == 0)
            {
                MessageBox.Show(Strings.String241, Strings.String242, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                // paymentDsn ends up as the first non-empty payment id produced in the loop, and
                // stays Guid.Empty if none was produced.
                var paymentDsn = Guid.Empty;
                var dsn = new Guid?(Guid.Empty);

                if (dataListView1.SelectedItems.Count > 0)
                {
                    if (dataListView1.SelectedItems.Count > 1)
                    {
                        var msg = new MsgBoxCheck();
                        // Shown only when more than one bill is selected, before any dialog opens.
                        // The message states how many bills were chosen.
                        msg.Show("ShowEbppMessage1", DialogResult.OK,
                            Strings.String104,
                            string.Format(CultureInfo.CurrentCulture, Strings.String243, dataListView1.SelectedItems.Count), Strings.String242,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    foreach (var lvItem in dataListView1.SelectedItems)
                    {
                        var olvi = (OLVListItem)lvItem;
                        var drv = (EbppPayment)olvi.RowObject;
                        // null means a credit note was shown, and the loop goes on. Guid.Empty
                        // means the dialog was not confirmed or no dialog fits the type, and the
                        // loop stops.
                        dsn = PreparwelleTro(drv);
                        // A null dsn does not equal the boxed Guid.Empty, so credit notes do not
                        // end the loop here.
                        if (dsn.Equals(Guid.Empty))
                        {
                            break;
                        }
                        //show the payment with the lowest selected index in the payment tab
                        if (paymentDsn == Guid.Empty && dsn.HasValue && (dsn.Value != Guid.Empty))
                        {
                            paymentDsn = dsn.Value;
                        }
                        // number of prepared payments
                        if (dsn.HasValue && (dsn.Value != Guid.Empty))
                        {
                            preparedCount++;
                        }
                    }
                }

                // regenerate the list as prepared items have had their status changed
                PopulateDataListView(Guid.Empty);

                // notify that item(s) has been changed
                EventCenter.FirePendingPaymentsChanged(paymentDsn);
            }
        }

        /// <summary>
        /// Opens the dialog that fits the bill and returns null for a credit note, the affected
        /// payment id when confirmed, or Guid.Empty otherwise.
        /// </summary>
        private Guid? PreparwelleTro(EbppPayment drv)
        {
            // Unlike the image mapping above, this requires a value. An empty PaymentType throws
            // here.
            var paymentType = drv.PaymentType.Value;
            var dialogResult = DialogResult.Cancel;
            var affectedDSN = Guid.Empty;

            switch (drv.DocType)
            {
                // Document type 2 only shows the bill in DlgEbppGutschrift. It returns null
                // whatever the user does, and nothing is prepared.
                case 2:
                    var dlgGutschrift = new DlgEbppGutschrift(drv);
                    dlgGutschrift.ShowDialog();
                    return null;

                default:
                    switch (paymentType)
                    {
                        //								// show ESR dialog
                        case 0:
                        {
                            var dlg = new DlgESR(drv.EbppPaymentId.Value)
                            {
                                ReadOnlyMode = false
                            };
                            dialogResult = dlg.ShowDialog();
                            affectedDSN = dlg.AffectedDSN;
                        }
                            break;

                        // show ES dialog
                        case 1:
                        {
                            var dlg = new DlgES(drv.EbppPaymentId.Value)
                            {
                                ReadOnlyMode = false
                            };
                            dialogResult = dlg.ShowDialog();
                            affectedDSN = dlg.AffectedDSN;
                        }
                            break;


                        // show BankCH dialog
                        case 5:
                        // Types 5 and 11 share the DlgBankCH dialog.
                        case 11:
                        {
                            var dlg = new DlgBankCH(drv.EbppPaymentId.Value)
                            {
                                ReadOnlyMode = false
                            };
                            dialogResult = dlg.ShowDialog();
                            affectedDSN = dlg.AffectedDSN;
                        }
                            break;

                        // show BankDiverses dialog
                        case 4:
                        case 7:
                        case 8:
                        case 9:
                        case 10:
                        // Six payment types share DlgBankAusland.
                        case 17:
                        {
                            var dlg = new DlgBankAusland(drv.EbppPaymentId.Value)
                            {
                                ReadOnlyMode = false
                            };
                            dialogResult = dlg.ShowDialog();
                            affectedDSN = dlg.AffectedDSN;
                        }
                            break;

                        // show WIR dialog
                        case 12:
                        {
                            var dlg = new DlgWIR(drv.EbppPaymentId.Value)
                            {
                                ReadOnlyMode = false
                            };
                            dialogResult = dlg.ShowDialog();
                            affectedDSN = dlg.AffectedDSN;
                        }
                            break;
                    }

                    break;

            }
            // A payment type with no case above, such as 2 or 3, opens no dialog. dialogResult
            // stays Cancel and the result is Guid.Empty.
            return dialogResult == DialogResult.OK ? new Guid?(affectedDSN) : new Guid?(Guid.Empty);
        }

        #endregion list
        #region toolbar
        /// <summary>
        /// Both this toolbar handler and the context menu item lead to PrepareClicked.
        /// </summary>
        public void btnPrepare_Click(object sender, EventArgs e) { PrepareClicked(); }

        public void btnDelete_Click(object sender, EventArgs e) { DeleteClicked(); }

        private void DeleteClicked()
        {
            // has anything been selected?
            if (dataListView1.SelectedItems.Count <= 0)
            {
                // Nothing is deleted. The message only tells the user that no row is selected.
                MessageBox.Show(Strings.String9, Strings.String10, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                // The list is reloaded only after a confirmed and successful delete. On failure or
                // refusal the rows stay as they were.
                if (DeleteRows(dataListView1))
                {
                    // reload the list
                    PopulateDataListView(Guid.Empty);
                }
            }
        }
        #endregion toolbar
        #region delegates
        /// <summary>
        /// The parameter has the same name as the field, so everything in this method refers to the
        /// list that is passed in.
        /// </summary>
        private bool DeleteRows(DataListView dataListView1)
        {
            // has anything been selected?
            if (dataListView1.SelectedItems.Count <= 0)
            {
                return false;
            }

            // confirm delete
            if (MessageBox.Show(Strings.String11,
                Strings.String10, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
                // delete
                if (!EbppPayment.DeleteCollection(dataListView1.SelectedDSNs))
                {
                    // The failure text includes UserContext's last error message. The method
                    // returns false, so the caller keeps the current rows.
                    MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Strings.String236, UserContext.Instance.LastErrorMessage),
                        Strings.String124, MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    return false;
                }
                return true;
            }
            return false;
        }

        private void dataListView1_DeletePressed(object sender, KeyEventArgs e)
        {
            // The delete is posted to the message loop so that its confirmation dialog opens after
            // the key event has finished.
            BeginInvoke(new DeleteClickedDelegate(DeleteClicked), null);
        }

        private void EBillsListPanel_Load(object sender, EventArgs e)
        {
        }
        #endregion delegates
        #endregion methods
        #region events
        #region events

        private void dataListView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Shift && e.Control)
            {
                if (e.KeyCode == Keys.I)
                {
                    ImportEBill();
                    e.Handled = true;
                }
            }
        }
        #endregion events
        #endregion events
    }
}
