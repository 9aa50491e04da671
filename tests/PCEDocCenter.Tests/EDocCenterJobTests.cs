using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZalroRix.PaymentComponents.PCEDocCenter.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.FinancialBusinessFunctions;
using ZalroRix.Shared.GUI.Controls.NavigationPane;
using TypeOfDocument = ZalroRix.Shared.DAL.DalUserData.EDocDocument.TypeOfDocument;

namespace ZalroRix.PaymentComponents.PCEDocCenter.Tests
{
    public class EDocCenterJobTests
    {
        /// <summary>The view and its navigation as the pane's entry (EDocCenterButton) joins them, shown side by side as
        /// the main window shows a pane; the entry itself checks that the host program carries the product's key, which
        /// the test runner does not. The pane's background work reports back through the window's message loop. The main
        /// window hides the view of a pane not selected.</summary>
        private static EDocCenterNavigation Pane(bool selected = true)
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var view = new EDocCenterView { Dock = DockStyle.Fill, Visible = selected };
            var nav = new EDocCenterNavigation(view) { Dock = DockStyle.Left };
            var window = new Form { ClientSize = new System.Drawing.Size(1000, 600) };
            window.Controls.Add(view);
            window.Controls.Add(nav);
            window.Show();
            nav.Disposed += (s, e) => window.Dispose();
            return nav;
        }

        private static EDocCenterView View(EDocCenterNavigation nav) => (EDocCenterView)typeof(EDocCenterNavigation)
            .GetField("view", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(nav);

        /// <summary>What the bank's e-document download hands back for PostFinance (clearing number 1).</summary>
        private static CommonResponseBag Download(params FileInfoDownloadFile[] files)
        {
            var bag = new CommonResponseBag(null) { BankGatewayResponse = BankGatewayResponse.OK, ListEDocumentInfos = new FileInfoDownloadFileList("ListEDocumentInfos") };
            foreach (var file in files)
                bag.ListEDocumentInfos.Add(file);
            return bag;
        }

        [Fact]
        public void Files_in_the_import_folder_are_filed_by_format_and_account_when_the_pane_is_opened()
        {
            using (var data = new EDocData())
            using (var nav = Pane())
            {
                EDocCenterView view = View(nav);
                // The folder name as the pane builds it (with a Windows separator, which Mono without MONO_IOMAP keeps in the name).
                string importFolder = UserContext.Instance.ExportPath + "\\EDocs";
                Directory.CreateDirectory(importFolder);
                File.WriteAllBytes(Path.Combine(importFolder, EDocData.StatementArchiveName), EDocData.StatementArchive());
                File.WriteAllBytes(Path.Combine(importFolder, EDocData.PdfName("deb")), EDocData.Pdf());
                File.WriteAllBytes(Path.Combine(importFolder, EDocData.PdfName("cre")), EDocData.Pdf());
                File.WriteAllBytes(Path.Combine(importFolder, "camt054.xml"), EDocData.Camt054());
                File.WriteAllText(Path.Combine(importFolder, "notiz.txt"), "keine E-Dokument-Datei");

                nav.ReloadComponent();
                EventCenter.FirePCComponentSwitched("EDOCCENTER");
                EDocData.PumpUntil(() => EDocData.Documents().Count >= 4 && view.Enabled);

                var documents = EDocData.Documents();
                Assert.Equal(4, documents.Count);
                var statement = documents.Single(d => d.Item1.DocumentType == (short)TypeOfDocument.Kontoauszug);
                Assert.Equal("80-2-2", statement.Item2);
                Assert.Equal(data.PfAccount, statement.Item1.AccountId);
                Assert.Equal(EDocData.LastMonth, statement.Item1.StartDate);
                Assert.Equal("PDF", documents.Single(d => d.Item1.DocumentType == (short)TypeOfDocument.Kreditormeldung).Item2);
                Assert.Equal("PDF", documents.Single(d => d.Item1.DocumentType == (short)TypeOfDocument.Debitormeldung).Item2);
                var notification = documents.Single(d => d.Item1.DocumentType == (short)TypeOfDocument.DebitormeldungCamt054EsEsr);
                Assert.Equal(EDocData.Iban, notification.Item2);
                Assert.Equal(data.BankAccount, notification.Item1.AccountId);
                // The import folder was taken over (renamed) so the same files are not imported twice.
                Assert.False(Directory.Exists(importFolder));
            }
        }

        [Fact]
        public void Without_the_e_document_licence_files_in_the_import_folder_leave_the_pane_usable()
        {
            using (var data = new EDocData())
            using (var nav = Pane())
            {
                UserContext.Instance.SetEnabled(Feature.EDocumentCenter, false);
                string importFolder = UserContext.Instance.ExportPath + "\\EDocs";
                Directory.CreateDirectory(importFolder);
                File.WriteAllBytes(Path.Combine(importFolder, EDocData.PdfName("deb")), EDocData.Pdf());

                EventCenter.FirePCComponentSwitched("EDOCCENTER");

                Assert.True(View(nav).Enabled);
                Assert.Empty(EDocData.Documents());
            }
        }

        [Fact]
        public void Downloaded_documents_are_filed_under_their_bank_and_copied_into_the_storage_folder()
        {
            using (var data = new EDocData())
            {
                string storage = Path.Combine(data.Folder, "Ablage");
                Directory.CreateDirectory(storage);
                Settings.WriteProfileInt("CCEDocCenter", "SaveSpaceType", 1);
                Settings.WriteProfileString("CCEDocCenter", "SaveDir", storage);

                EDocDownload.ImportEDocuments(Download(new FileInfoDownloadFile(EDocData.Pdf(), EDocData.PdfName("dpo")), new FileInfoDownloadFile(EDocData.Camt054(), "camt054.xml")),
                    "1", null, false, new SaveSpaceInfoDownload(), null);

                var documents = EDocData.Documents();
                Assert.True(documents.Count == 2 && documents.Any(d => d.Item1.DocumentType == (short)TypeOfDocument.DebitormeldungCamt054EsEsr), string.Join(", ", documents.Select(d => d.Item1.DocumentType + " in " + d.Item2)));
                var depot = documents.Single(d => d.Item1.DocumentType == (short)TypeOfDocument.Depotmeldung);
                var bankNode = EDocNode.GetNodeByValnerelClearingNo("1");
                Assert.Equal(bankNode.NodeId, EDocNode.Load(depot.Item1.NodeId.Value).ParentId);
                var notification = documents.Single(d => d.Item1.DocumentType == (short)TypeOfDocument.DebitormeldungCamt054EsEsr);
                Assert.Equal(data.BankAccount, notification.Item1.AccountId);
                Assert.Equal(notification.Item1.NodeId, EDocNode.GetNodeByAccountId("1", data.BankAccount).NodeId);
                string bank = EDocCenterUtilities.GetSaveEDocNodeName(bankNode);
                Assert.True(File.Exists(Path.Combine(storage, "Heruntergeladene E-Dokumente", bank, "PDF", EDocData.PdfName("dpo"))));
                Assert.True(File.Exists(Path.Combine(storage, "Heruntergeladene E-Dokumente", bank, "XML", "camt054.xml")));
            }
        }

        [Fact]
        public void Tree_shows_unread_counts_and_a_folder_lists_its_documents_until_they_are_read()
        {
            using (var data = new EDocData())
            using (var nav = Pane())
            {
                EDocDownload.ImportEDocuments(Download(new FileInfoDownloadFile(EDocData.Pdf(), EDocData.PdfName("deb")), new FileInfoDownloadFile(EDocData.Pdf(), EDocData.PdfName("cre"))),
                    "1", null, false, new SaveSpaceInfoDownload(), null);
                nav.ReloadComponent();
                TreeNode pdf = nav.tvDocs.Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text.StartsWith("PDF"));
                Assert.Equal("PDF" + " (2)", pdf.Text);

                nav.tvDocs.SelectedNode = pdf;
                EDocData.PumpUntil(() => View(nav).DocumentListView.Rows.Count == 2);
                Assert.Equal(2, View(nav).DocumentListView.Rows.Count);

                var ids = EDocData.Documents().Select(d => d.Item1.DocumentId.Value).ToArray();
                EDocDocument.SetReadState(ids, true);
                ((TreeNodeInfo)pdf.Tag).UpdateReadItem();
                Assert.Equal("PDF", pdf.Text);
            }
        }

        [Fact]
        public void New_folders_of_the_own_structure_get_a_name_not_yet_used_there()
        {
            using (var data = new EDocData())
            using (var nav = Pane())
            {
                nav.ReloadComponent();
                TreeNode own = nav.tvDocs.Nodes.Cast<TreeNode>().Single(n => n.Text == "Eigene Ordner");

                nav.tvDocs.SelectedNode = own;
                nav.OnNewFolderClick(null, EventArgs.Empty);
                nav.tvDocs.SelectedNode = own;
                nav.OnNewFolderClick(null, EventArgs.Empty);

                var folders = EDocNode.GetSubNodes(((TreeNodeInfo)own.Tag).EDocNode.NodeId.Value).Cast<EDocNode>().Select(n => n.Name).OrderBy(n => n);
                Assert.Equal(new[] { "Neuer Ordner", "Neuer Ordner" + " (2)" }, folders);
                // The download structure takes no own folders.
                nav.tvDocs.SelectedNode = nav.tvDocs.Nodes.Cast<TreeNode>().Single(n => n.Text == "Heruntergeladene E-Dokumente");
                nav.OnNewFolderClick(null, EventArgs.Empty);
                Assert.Null(EDocNode.GetSubNodes(((TreeNodeInfo)nav.tvDocs.SelectedNode.Tag).EDocNode.NodeId.Value));
            }
        }

        [Fact]
        public void A_dialog_can_open_while_the_pane_is_hidden_after_another_browser_was_disposed()
        {
            using (var data = new EDocData())
            using (var nav = Pane(false))
            {
                // The main window disposes the panes not licensed (the browser pane) once all are made; a message box
                // then disables the other open windows, and Mono has every control of them refreshed.
                new WebBrowser().Dispose();
                Form window = nav.FindForm();
                window.Enabled = false;
                window.Enabled = true;
            }
        }

        [Fact]
        public void The_document_type_filter_is_kept_for_the_next_start()
        {
            using (var data = new EDocData())
            using (var dlg = new DlgEDocFilter(new FilterDocumentGroup()))
            {
                dlg.Show();
                ((CheckBox)dlg.Controls.Find("checkBoxKreditorenAvisierung", true).Single()).Checked = false;
                ((Button)dlg.Controls.Find("okButton", true).Single()).PerformClick();

                Assert.True(dlg.FilterSet);
                var shown = new FilterDocumentGroup().ListDocumentGroupTypeToShow;
                Assert.DoesNotContain(FilterDocumentGroup.DocumentGroupType.Kreditormeldung, shown);
                Assert.Contains(FilterDocumentGroup.DocumentGroupType.Kontoauszug, shown);
                Assert.Contains(FilterDocumentGroup.DocumentGroupType.AlleAnderenDokumente, shown);
            }
        }

        [Fact]
        public void A_payment_slip_notification_with_a_batch_booking_without_transactions_is_shown_as_a_page()
        {
            // The ESR credit and a second booking whose details name only the batch, not its transactions.
            string day = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
            byte[] file = Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(EDocData.Camt054()).Replace("</Ntry></Ntfctn>", @"</Ntry>
    <Ntry><Amt Ccy=""CHF"">20.00</Amt><CdtDbtInd>CRDT</CdtDbtInd><Sts>BOOK</Sts><BookgDt><Dt>" + day + @"</Dt></BookgDt><ValDt><Dt>" + day + @"</Dt></ValDt><NtryRef>010001628</NtryRef><AcctSvcrRef>202612120002</AcctSvcrRef><BkTxCd><Domn><Cd>PMNT</Cd><Fmly><Cd>RCDT</Cd><SubFmlyCd>VCOM</SubFmlyCd></Fmly></Domn></BkTxCd>
      <NtryDtls><Btch><NbOfTxs>2</NbOfTxs></Btch></NtryDtls></Ntry></Ntfctn>"));

            using (var data = new EDocData())
            {
                // The renderer the document view uses for a camt.054 (internal to the pane).
                Type rendererType = typeof(EDocCenterView).Assembly.GetType("ZalroRix.PaymentComponents.PCEDocCenter.Camt054Renderer", true);
                object renderer = Activator.CreateInstance(rendererType, "camt054.xml", "PostFinance");
                string page = Encoding.UTF8.GetString((byte[])rendererType.GetMethod("Rendering").Invoke(renderer, new object[] { file }));

                Assert.StartsWith("<!DOCTYPE html>", page);
            }
        }
    }
}
