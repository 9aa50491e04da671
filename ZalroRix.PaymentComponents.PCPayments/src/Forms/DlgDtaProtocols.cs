/*
 * Lists the raw protocol files held in a CommonResponseBag and opens the one the user picks. Load
 * clears every file's DataEvaluated flag, then binds the bag's ListRawFileInfo to the list view,
 * whose read column shows a green check for files opened in this session. Double-click or the Open
 * button marks the selected file as evaluated and opens it. HTML content is written to the
 * prepared temp folder and started with Process.Start; other content is parsed by DtaLsvResponse
 * and shown in DlgDtaFeedback. Closing asks for confirmation and is cancelled unless the user
 * answers Yes.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ZalroRix.Shared.FinancialBusinessFunctions;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Classes;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    public partial class DlgDtaProtocols : DlgParent
    {
        /// <summary>
        /// The bag is kept by reference, so the DataEvaluated flags changed here are also changed
        /// on the caller's RawFileInfo objects.
        /// </summary>
        public DlgDtaProtocols(CommonResponseBag responseBag)
        {
            InitializeComponent();
            this.responseBag = responseBag;
        }

        private void DlgDtaProtocols_Load(object sender, EventArgs e)
        {
            // A null or empty list skips the loop, and PopulateDataListView then leaves the list
            // view empty.
            if (responseBag.ListRawFileInfo != null && responseBag.ListRawFileInfo.Count > 0)
            { // Sometimes the bag contains raw files that were evaluated previously! clear flag
                foreach (RawFileInfo rawFile in responseBag.ListRawFileInfo)
                {
                    rawFile.DataEvaluated = false;
                }
            }

            PopulateDataListView();
        }

        private void PopulateDataListView()
        {
            // Clearing items, selection and binding first lets a repeated call start from an empty
            // list.
            listViewDataSet.Items.Clear();
            listViewDataSet.SelectedIndices.Clear();
            listViewDataSet.DataSource = null;

            if (responseBag.ListRawFileInfo != null && responseBag.ListRawFileInfo.Count > 0)
            {
                // The array is read in pairs of value and image: true maps to the green check and
                // false to no image.
                olvRead.Renderer = new MappedImageRenderer(
                    new object[] { true, Images.check_green, false, null } // boolean represents RawFileInfo.DataEvaluated flag
                );

                olvRead.AspectGetter = delegate(object row) {
                    return (((RawFileInfo)row).DataEvaluated) ? true : false;
                };

                olvName.AspectGetter = delegate(object row)
                {
                    return ((RawFileInfo)row).FileName;
                };

                // Binding comes after the aspect getters are set, so the rows are drawn with them.
                listViewDataSet.DataSource = responseBag.ListRawFileInfo;
                listViewDataSet.SelectedItems.Clear();
                listViewDataSet.Select();
                // Preselecting the first row lets Open or Enter act on it without a click.
                if (listViewDataSet.Items.Count > 0)
                {
                    listViewDataSet.Items[0].Selected = true;
                    listViewDataSet.Items[0].Focused = true;
                }
            }
        }

        private void listViewDataSet_DoubleClick(object sender, EventArgs e)
        {
            // With no selection nothing is opened, which also covers an Open click on an empty
            // list.
            if (listViewDataSet.SelectedItem != null)
            {
                RawFileInfo info = (RawFileInfo)listViewDataSet.SelectedItem.RowObject;
                try
                {
                    // The flag is set before opening and stays set even if opening throws;
                    // Invalidate repaints the check column.
                    info.DataEvaluated = true;
                    listViewDataSet.Invalidate();
                    if (FileFormat.IsHtmlFile(info.FileContent))
                    { // in all cases where some input records are wrongly recorded into passing bank, the protocols are in HTML format.                        
                        OpenHTML(info);
                    }
                    else
                    { // warnings and errors are stored in TXT format
                        OpenText(info);
                    }
                }
                catch (Exception ex)
                {
                    // Base64 turns the binary file content into text that can be written to the
                    // log.
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Medium, LogManager.LogType.ToFileIfEnabled,
                        "Unexpected VALNEREL response (in Base64)", Convert.ToBase64String(info.FileContent));

                    GuiUtilities.LogAndShowException(ex, Strings.ReadProtocolFailed, LogManager.LogLevel.Medium);
                }
            }
        }

        private void OpenHTML(RawFileInfo info)
        {
            // GetFileName drops any directory part of the stored name so the file lands in the
            // temp folder, and ".html" lets Process.Start open it with the HTML handler; an
            // existing file of the same name is overwritten. Example: "prot01" becomes
            // "prot01.html" in the temp folder.
            string fileName = System.IO.Path.Combine(UserContext.Instance.GetPreparedTempDataPath(), System.IO.Path.GetFileName(info.FileName));
            fileName += ".html";
            File.WriteAllBytes(fileName, info.FileContent);
            System.Diagnostics.Process.Start(fileName);
        }

        private void OpenText(RawFileInfo info)
        {
            DtaLsvResponse response = new DtaLsvResponse();
            // Inside the callback, responseBag is the parsed result, while this.responseBag is the
            // dialog's own bag.
            response.DtaProtocolOpenText(info, delegate(CommonResponseBag responseBag)
            {
                responseBag.ContractId = this.responseBag.ContractId; // neede as lookup into account table inside OpenMessage()
                int? contractId = responseBag.ContractId;
                string mandatorNo = null;
                // The clearing number stays null when there is no contract id or no contract is
                // found, and DlgDtaFeedback then receives null.
                if (contractId != null)
                {
                    Contract contract = Contract.GetContract((int)contractId, DbOpenMode.ReadOnly);
                    if (contract != null)
                    {
                        mandatorNo = contract.ValnerelClearingNo;
                    }
                }

                // The using block disposes the feedback dialog after its modal run over this
                // dialog ends.
                using (DlgDtaFeedback dialog = new DlgDtaFeedback(mandatorNo, responseBag))
                {
                    dialog.ShowDialog(this);
                }
            });
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void DlgDtaProtocols_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every way of closing, including the Close button and Escape through
            // CancelButton; any answer other than Yes keeps the dialog open.
            if (MessageBox.Show(Strings.String316, this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
            {
                e.Cancel = true;
            }
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            // The double-click handler ignores its sender and arguments, so null is passed for
            // both.
            listViewDataSet_DoubleClick(null, null);
        }
    }
}
