/*
 * Lets the user pick a bank from the bank clearing table and returns its clearing number and
 * address. Load fills a list view from BankClearing.Instance and preselects the first row whose
 * BCNummer begins with the number passed to the constructor, or else the first row. OK or a
 * double-click copy the selected row into EntryBC and BankAddress and close with DialogResult.OK.
 * Cancel closes without touching them, so EntryBC then still holds the passed value.
 */
using System;
using System.Data;
using System.Windows.Forms;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.GUI.Controls;

namespace ZalroRix.Shared.GUI.Forms
{
    /// <summary>
    /// Dialog that will show bank information according the BCNumber or name provided
    /// </summary>
    public class DlgSelectBC : DlgParent
    {
        private System.ComponentModel.IContainer components;
        private DataListView listViewDataSet;
        private OLVColumn olvColumnBC;
        private OLVColumn olvColumnOrt;
        private OLVColumn olvColumnPLZ;
        private OLVColumn olvColumnBCNeu;
        private GlassButton btnOK;
        private GlassButton btnCancel;
        private OLVColumn olvColumnName;

        /// <summary>
        /// Get the bank address elected
        /// </summary>
        public StructuredAddress BankAddress { get; private set; }

        /// <summary>
        /// The corresponding BCNumber or empty string if none
        /// </summary>
        public string EntryBC { get; private set; } = string.Empty;

        /// <summary>
        /// Constructor
        /// </summary>
        public DlgSelectBC(string paramBC)
        {
            InitializeComponent();
            // Serves as the search prefix on Load and is overwritten on OK.
            EntryBC = paramBC;
            // Starts empty and is filled only by btnOK_Click from the chosen row.
            BankAddress = new StructuredAddress();
        }


        /// <summary>
        /// Dialog is loaded -> do the rest of appropriate setting
        /// </summary>
        private void DlgSelectBC_Load(object sender, EventArgs e)
        {
            // Skips the data query when the form is open in the designer.
            if (!DesignMode)
            {
                PopulateDataListView();
                olvColumnOrt.Width = -2; // resize to content
            }
        }

        /// <summary>
        /// Data list view double clicked -> the item selected will be returned.
        /// </summary>
        private void listViewDataSet_DoubleClick(object sender, EventArgs e)
        {
            // btnOK_Click ignores its arguments, so passing nulls reuses the same selection
            // handling.
            btnOK_Click(null, null); // just simulate klick on OK button
        }

        /// <summary>
        /// OK has been pressed -> set the final BCNummer as well the structured address of the bank
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // PopulateDataListView selects the first row when nothing matches, so a non-empty list
            // normally has a selection; an empty list or a cleared selection leaves the dialog open.
            if (listViewDataSet.SelectedItems.Count == 0)
            {
                return;
            }
            // RowObject is the DataRowView bound from the clearing table in PopulateDataListView.
            var row = (DataRowView)((OLVListItem)listViewDataSet.SelectedItems[0]).RowObject;

            if (row != null)
            {
                // BCNumber
                var nr = (string)row["BCNummer"];
                var nrNew = (string)row["BCNummerNeu"];

                // A non-empty BCNummerNeu wins over BCNummer, so a bank listed with a replacement
                // number returns the replacement.
                if (!string.IsNullOrEmpty(nrNew))
                {
                    EntryBC = nrNew;
                }
                else
                {
                    EntryBC = nr;
                }

                // Landcode
                var countryCode = row["Landcode"] as string;
                // CH or a blank code leaves CountryCode as the new StructuredAddress set it; any
                // other code is copied.
                if (!string.IsNullOrWhiteSpace(countryCode) && countryCode != "CH")
                {
                    BankAddress.CountryCode = countryCode;
                }

                // Bank name, post code, location
                var name = row["Bankinstitut"] as string;
                var plz = row["Plz"] as string;
                var ort = row["Ort"] as string;

                // Blank or whitespace values become empty strings, never null.
                BankAddress.PostCode = !string.IsNullOrWhiteSpace(plz) ? plz : string.Empty;
                BankAddress.TownName = !string.IsNullOrWhiteSpace(ort) ? ort : string.Empty;
                BankAddress.Name = !string.IsNullOrWhiteSpace(name) ? name : string.Empty;

                var structuredAddress = BankAddress;
                // The parser reads the Postadresse text and fills street name and building number
                // on the address passed to it, which is then stored back.
                StructuredAddressParser.SetStreetNameAndBuildingNumber(row["Postadresse"] as string, structuredAddress);
                BankAddress = structuredAddress;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Method will populate the data list view, with possible BC according the given BCNummer or name provided
        /// </summary>
        private void PopulateDataListView()
        {
            // Old items, selection and binding are cleared before rebinding; if the table comes
            // back null the list stays empty with nothing to select.
            listViewDataSet.Items.Clear();
            listViewDataSet.SelectedIndices.Clear();
            listViewDataSet.DataSource = null;

            DataTable dt = BankClearing.Instance.GetDataTableBankClearing();
            if (dt != null)
            {
                // Each column reads its value straight from the bound DataRowView by field name.
                olvColumnBC.AspectGetter = (row => { return ((DataRowView)row)["BCNummer"]; });
                olvColumnBCNeu.AspectGetter = (row => { return ((DataRowView)row)["BCNummerNeu"]; });
                olvColumnName.AspectGetter = (row => { return ((DataRowView)row)["Bankinstitut"]; });
                olvColumnPLZ.AspectGetter = (row => { return ((DataRowView)row)["Plz"]; });
                olvColumnOrt.AspectGetter = (row => { return ((DataRowView)row)["Ort"]; });

                listViewDataSet.DataSource = dt;


                // first look for exact match (for example BCNummer = 750 matches 00750-9)
                bool bFound = false;
                if (EntryBC.Length > 0)
                {
                    foreach (ListViewItem item in listViewDataSet.Items)
                    {
                        var nr = (string)((DataRowView)((OLVListItem)item).RowObject)["BCNummer"];
                        // Compares the first EntryBC.Length characters ignoring case, so this is a
                        // prefix match: entry "00750" matches "00750-9". The first matching item
                        // in list order wins.
                        if (string.Compare(EntryBC, 0, nr, 0, EntryBC.Length, true) == 0)
                        {
                            // Focus and EnsureVisible scroll the match into view; the fallback
                            // below only selects.
                            item.Selected = item.Focused = true;
                            item.EnsureVisible();
                            bFound = true;
                            break;
                        }
                    }
                }

                // Could not find exact match, so in order to have at least one bank selected, select the first one
                if (!bFound && listViewDataSet.Items.Count > 0)
                {
                    listViewDataSet.Items[0].Selected = true;
                }
            }
        }

        /// <summary>
        /// Dispose 
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Column values are bound in code by PopulateDataListView; Cancel closes through its
        /// DialogResult with no handler, while OK goes through btnOK_Click.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgSelectBC));
            this.listViewDataSet = new ZalroRix.Shared.GUI.Controls.DataListView();
            this.olvColumnBC = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnBCNeu = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnName = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnPLZ = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnOrt = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.customPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).BeginInit();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            this.customPanel.BackColor = System.Drawing.SystemColors.Control;
            this.customPanel.Controls.Add(this.listViewDataSet);
            resources.ApplyResources(this.customPanel, "customPanel");
            // 
            // listViewDataSet
            // 
            this.listViewDataSet.AllowColumnReorder = true;
            this.listViewDataSet.AlternateRowBackColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.listViewDataSet, "listViewDataSet");
            this.listViewDataSet.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumnBC,
            this.olvColumnBCNeu,
            this.olvColumnName,
            this.olvColumnPLZ,
            this.olvColumnOrt});
            this.listViewDataSet.DataSource = null;
            this.listViewDataSet.EmptyListMsgFont = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listViewDataSet.FullRowSelect = true;
            this.listViewDataSet.GridLines = true;
            this.listViewDataSet.HideSelection = false;
            this.listViewDataSet.Name = "listViewDataSet";
            this.listViewDataSet.ShowGroups = false;
            this.listViewDataSet.ShowImagesOnSubItems = true;
            this.listViewDataSet.ShowItemCountOnGroups = true;
            this.listViewDataSet.ShowItemToolTips = true;
            this.listViewDataSet.SortGroupItemsByPrimaryColumn = false;
            this.listViewDataSet.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listViewDataSet.UseCompatibleStateImageBehavior = false;
            this.listViewDataSet.View = System.Windows.Forms.View.Details;
            this.listViewDataSet.DoubleClick += new System.EventHandler(this.listViewDataSet_DoubleClick);
            // 
            // olvColumnBC
            // 
            this.olvColumnBC.AspectName = "Bc";
            this.olvColumnBC.IsEditable = false;
            this.olvColumnBC.IsTileViewColumn = true;
            resources.ApplyResources(this.olvColumnBC, "olvColumnBC");
            // 
            // olvColumnBCNeu
            // 
            this.olvColumnBCNeu.AspectName = "Bcneu";
            resources.ApplyResources(this.olvColumnBCNeu, "olvColumnBCNeu");
            this.olvColumnBCNeu.IsEditable = false;
            // 
            // olvColumnName
            // 
            this.olvColumnName.AspectName = "Name";
            resources.ApplyResources(this.olvColumnName, "olvColumnName");
            this.olvColumnName.IsEditable = false;
            // 
            // olvColumnPLZ
            // 
            this.olvColumnPLZ.AspectName = "Plz";
            resources.ApplyResources(this.olvColumnPLZ, "olvColumnPLZ");
            this.olvColumnPLZ.IsEditable = false;
            // 
            // olvColumnOrt
            // 
            this.olvColumnOrt.AspectName = "Ort";
            resources.ApplyResources(this.olvColumnOrt, "olvColumnOrt");
            this.olvColumnOrt.IsEditable = false;
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // DlgSelectBC
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.HandleEnterKey = false;
            this.Name = "DlgSelectBC";
            this.Load += new System.EventHandler(this.DlgSelectBC_Load);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.customPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).EndInit();
            this.ResumeLayout(false);
        }

    }
}
