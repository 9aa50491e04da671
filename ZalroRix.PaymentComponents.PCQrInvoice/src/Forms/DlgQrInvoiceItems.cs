/*
 * Shows a modal dialog for editing a list of invoice items. The constructor can fill the item list
 * and the series from JSON strings, and Load binds the items to a list view. The Add and Delete
 * buttons change the list in place and then rebuild the view. Save and Print both close the dialog
 * with OK, and Print also sets SendToPrintOnly. The caller reads QrItems and QrInvoiceSerie after
 * ShowDialog returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZalroRix.Shared.GUI.Controls;
using Newtonsoft.Json;

namespace ZalroRix.PaymentComponents.PCQrInvoice.Forms
{
    public class DlgQrInvoiceItems : Form
    {
        /// <summary>
        /// Replacing the list does not update the view; call RefreshList afterwards.
        /// </summary>
        public List<Classes.QrInvoiceItem> QrItems
        {
            get { return allItems; }
            set { allItems = value; }
        }
        /// <summary>
        /// This one list instance is shared by the QrItems property, the list view's DataSource and
        /// the Add and Delete handlers, so edits made here reach the caller through the same
        /// object.
        /// </summary>
        private List<Classes.QrInvoiceItem> allItems = new List<Classes.QrInvoiceItem>();
        
        public Classes.QrInvoiceSeries QrInvoiceSerie
        {
            get { return invSeries; }
            set { invSeries = value; }
        }
        /// <summary>
        /// Holds the series passed to the constructor as JSON. The dialog only carries it and hands
        /// it back through QrInvoiceSerie.
        /// </summary>
        private Classes.QrInvoiceSeries invSeries = new Classes.QrInvoiceSeries();

        /// <summary>
        /// Stays false unless Print was clicked.
        /// </summary>
        public Boolean SendToPrintOnly;

        private IContainer components;
        private Panel panel1;
        private DataListView listViewDataSet;
        private OLVColumn olvNr;
        private OLVColumn olvDesc;
        private OLVColumn olvQty;
        private OLVColumn olvPrice;
        private OLVColumn olvAmt;
        public GlassButton btnSave;
        public GlassButton buttonPrint;
        public GlassButton buttonCancel;
        private Button btnDel;
        private Button btnAdd;

        /// <summary>
        /// Deserialization runs outside any try block, so malformed JSON in either argument throws
        /// out of the constructor before the dialog is shown.
        /// </summary>
        public DlgQrInvoiceItems(string qrItems = null, string invSerie = null)
        {
            InitializeComponent();
            // With a null or empty string the default empty list is kept, so QrItems is never null
            // here.
            if (!string.IsNullOrEmpty(qrItems))
            {
                List<Classes.QrInvoiceItem> allQrItems = JsonConvert.DeserializeObject<List<Classes.QrInvoiceItem>>(qrItems);
                this.allItems = allQrItems;
            }
            // With a null or empty string the default new QrInvoiceSeries is kept.
            if (!string.IsNullOrEmpty(invSerie))
            {
                Classes.QrInvoiceSeries allQrItems = JsonConvert.DeserializeObject<Classes.QrInvoiceSeries>(invSerie);
                this.invSeries = allQrItems;
            }
            // Filling is deferred to Load so it happens after InitializeComponent has created the
            // list columns.
            this.Load += new EventHandler(DlgQrInvoiceItems_Load);
        }
        /// <summary>
        /// Rebuilds the whole view from QrItems. Both Load and RefreshList end up here, so every
        /// view update goes through this one path.
        /// </summary>
        private void PoplateListView()
        {
            // The view is cleared and unbound first, so an empty QrItems leaves an empty list
            // rather than stale rows.
            this.listViewDataSet.Items.Clear();
            this.listViewDataSet.SelectedIndices.Clear();
            this.listViewDataSet.DataSource = null;
            // The aspect getters and data source are set only when there is at least one item.
            if (this.QrItems.Count > 0)
            {
                // Each getter casts the row object to QrInvoiceItem, so every element of the bound
                // list must be that type.
                this.olvNr.AspectGetter = delegate (object row)
                {
                    return ((Classes.QrInvoiceItem)row).Nr;
                };
                this.olvDesc.AspectGetter = delegate (object row)
                {
                    return ((Classes.QrInvoiceItem)row).Desc;
                };
                this.olvQty.AspectGetter = delegate (object row)
                {
                    return ((Classes.QrInvoiceItem)row).Qty;
                };
                this.olvPrice.AspectGetter = delegate (object row)
                {
                    return ((Classes.QrInvoiceItem)row).Price;
                };
                this.olvAmt.AspectGetter = delegate (object row)
                {
                    return ((Classes.QrInvoiceItem)row).Amount;
                };
                // The view is bound to the QrItems list itself, not a copy, so later rebuilds show
                // any changes made to that list.
                this.listViewDataSet.DataSource = this.QrItems;
                // Passing true to BuildList asks ObjectListView to keep the current view state
                // while it rebuilds the rows.
                this.listViewDataSet.BuildList(true);
            }
        }

        #region ====== Form & Button ==========

        private void DlgQrInvoiceItems_Load(object sender, EventArgs e)
        {
            this.PoplateListView();
        }
        public void RefreshList()
        {
            this.PoplateListView();
        }
        private void btnAdd_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                // The create dialog is disposed when the using block ends, after its QrItem has
                // been taken into the list.
                using (DlgQrInvoiceCreateItem dlgItem = new DlgQrInvoiceCreateItem())
                {
                    if (dlgItem.ShowDialog() == DialogResult.OK)
                    {
                        // The new item is numbered one past the highest existing Nr, so it never
                        // repeats a number held by another item. Existing items are not renumbered.
                        dlgItem.QrItem.Nr = this.QrItems.Count == 0 ? 1 : this.QrItems.Max(x => x.Nr) + 1;
                        // With items numbered 1, 2 and 5, the added item gets Nr 6. With an empty
                        // list it gets Nr 1.
                        this.QrItems.Add(dlgItem.QrItem);
                    }
                }
            }
            catch (Exception)
            {
                // Any exception from the create dialog or the add is swallowed. The finally block
                // still refreshes the view after this return.
                return;
            }
            finally
            {
                // Runs on success, on cancel and after a swallowed exception, so the list always
                // shows the current contents of QrItems.
                this.RefreshList();
            }
        }
        private void btnDel_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                if (this.listViewDataSet.SelectedItems.Count > 0)
                {
                    // The selection count is read once, before any item is removed from QrItems.
                    int bb = this.listViewDataSet.SelectedItems.Count;
                    for (int i = 0; i < bb; i++)
                    {
                        // RowObject is the element the view was built from, so Remove looks for
                        // that same item in QrItems. List.Remove returns false without throwing
                        // when nothing matches.
                        ZalroRix.PaymentComponents.PCQrInvoice.Classes.QrInvoiceItem selectedItem = (ZalroRix.PaymentComponents.PCQrInvoice.Classes.QrInvoiceItem)((OLVListItem)this.listViewDataSet.SelectedItems[i]).RowObject;
                        this.QrItems.Remove(selectedItem);
                    }
                }
            }
            catch (Exception)
            {
                // Errors during removal are swallowed, so items already removed before the failure
                // stay removed.
                return;
            }
            finally
            {
                // Rebuilds the view after removal so deleted rows disappear; this also runs if the
                // removal loop throws.
                this.RefreshList();
            }
        }
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal dialog. The edited list is then read back
            // through QrItems.
            this.DialogResult = DialogResult.OK;
        }

        private void buttonPrint_Click(object sender, EventArgs e)
        {
            this.SendToPrintOnly = true;
            // Print also returns OK, so callers must check SendToPrintOnly to tell it apart from
            // Save.
            this.DialogResult = DialogResult.OK;
        }
        #endregion

        /// <summary>
        /// Releases the designer's component container before the base form disposes its controls.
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
        /// The columns get no AspectName, so their cell values come only from the aspect getters
        /// set in PoplateListView. Cancel closes the dialog through the DialogResult on its button,
        /// with no click handler.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgQrInvoiceItems));
            this.panel1 = new Panel();
            this.btnDel = new Button();
            this.btnAdd = new Button();
            this.btnSave = new GlassButton();
            this.buttonPrint = new GlassButton();
            this.buttonCancel = new GlassButton();
            this.listViewDataSet = new DataListView();
            this.olvNr = new OLVColumn();
            this.olvDesc = new OLVColumn();
            this.olvQty = new OLVColumn();
            this.olvPrice = new OLVColumn();
            this.olvAmt = new OLVColumn();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)this.listViewDataSet).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel1.Controls.Add(this.btnDel);
            this.panel1.Controls.Add(this.btnAdd);
            this.panel1.Controls.Add(this.btnSave);
            this.panel1.Controls.Add(this.buttonPrint);
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Controls.Add(this.listViewDataSet);
            this.panel1.Location = new Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(685, 427);
            this.panel1.TabIndex = 0;
            // 
            // btnDel
            // 
            this.btnDel.Image = (Image)resources.GetObject("btnDel.Image");
            this.btnDel.Location = new Point(356, 19);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new Size(109, 30);
            this.btnDel.TabIndex = 104;
            this.btnDel.Text = "Delete Item";
            this.btnDel.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnDel.UseVisualStyleBackColor = true;
            this.btnDel.Click += new EventHandler(this.btnDel_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Image = (Image)resources.GetObject("btnAdd.Image");
            this.btnAdd.Location = new Point(206, 19);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(125, 30);
            this.btnAdd.TabIndex = 103;
            this.btnAdd.Text = "Create Item";
            this.btnAdd.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // 
            // btnSave
            // 
            this.btnSave.ImeMode = ImeMode.NoControl;
            this.btnSave.Location = new Point(508, 401);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(93, 23);
            this.btnSave.TabIndex = 102;
            this.btnSave.Text = "Speichern";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // buttonPrint
            // 
            this.buttonPrint.ImeMode = ImeMode.NoControl;
            this.buttonPrint.Location = new Point(380, 401);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new Size(97, 23);
            this.buttonPrint.TabIndex = 100;
            this.buttonPrint.Text = "Drucken";
            this.buttonPrint.Click += new EventHandler(this.buttonPrint_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.ImeMode = ImeMode.NoControl;
            this.buttonCancel.Location = new Point(607, 401);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 101;
            this.buttonCancel.Text = "Abbrechen";
            // 
            // listViewDataSet
            // 
            this.listViewDataSet.AlternateRowBackColor = Color.Empty;
            this.listViewDataSet.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listViewDataSet.Columns.AddRange(new ColumnHeader[] {
            this.olvNr,
            this.olvDesc,
            this.olvQty,
            this.olvPrice,
            this.olvAmt});
            this.listViewDataSet.DataSource = null;
            this.listViewDataSet.FullRowSelect = true;
            this.listViewDataSet.Location = new Point(0, 73);
            this.listViewDataSet.Name = "listViewDataSet";
            this.listViewDataSet.ShowGroups = false;
            this.listViewDataSet.Size = new Size(685, 293);
            this.listViewDataSet.TabIndex = 0;
            this.listViewDataSet.Tag = "QrItemsListView";
            this.listViewDataSet.UseCompatibleStateImageBehavior = false;
            this.listViewDataSet.View = View.Details;
            // 
            // olvNr
            // 
            this.olvNr.AspectName = null;
            this.olvNr.Tag = "NR";
            this.olvNr.Text = "Nr";
            // 
            // olvDesc
            // 
            this.olvDesc.AspectName = null;
            this.olvDesc.Tag = "DESC";
            this.olvDesc.Text = "Description";
            this.olvDesc.Width = 350;
            // 
            // olvQty
            // 
            this.olvQty.AspectName = null;
            this.olvQty.Tag = "QTY";
            this.olvQty.Text = "Quantity";
            this.olvQty.Width = 100;
            // 
            // olvPrice
            // 
            this.olvPrice.AspectName = null;
            this.olvPrice.Tag = "PRICE";
            this.olvPrice.Text = "Price";
            this.olvPrice.Width = 80;
            // 
            // olvAmt
            // 
            this.olvAmt.AspectName = null;
            this.olvAmt.Tag = "AMOUNT";
            this.olvAmt.Text = "Amount";
            this.olvAmt.Width = 80;
            // 
            // DlgQrInvoiceItems
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(709, 451);
            this.Controls.Add(this.panel1);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgQrInvoiceItems";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Invoice Items";
            this.panel1.ResumeLayout(false);
            ((ISupportInitialize)this.listViewDataSet).EndInit();
            this.ResumeLayout(false);
        }
    }
}
