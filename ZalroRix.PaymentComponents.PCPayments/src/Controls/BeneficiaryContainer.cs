/*
 * Shows the current mandator's beneficiaries in an object list view and lets the user edit them,
 * delete them, print them, or start a payment or standing order from them. The constructor must
 * run InitializeComponent first, because the context-menu item moved into the base list menu is
 * created there. It then builds four columns whose getters are only attached when the list is
 * populated. PopulateDataListView reloads the filtered collection and restores the selection.
 * Edits, context-menu clicks and the manual-entry button hand control to the host through the
 * AddNewPayment and SwitchToPending events. The static EventCenter.BeneficiaryAdded subscription
 * taken in the constructor is released in Dispose.
 */
namespace ZalroRix.PaymentComponents.PCPayments.Controls {

  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Windows.Forms;
  using ZalroRix.Shared.Core;
  using ZalroRix.Shared.DAL.DalUserData;
  using ZalroRix.Shared.GUI.Controls;
  using ZalroRix.Shared.Core.Log;
  using ZalroRix.PaymentComponents.PCPayments.Classes;
  using ZalroRix.PaymentComponents.PCPayments.Forms;
  using ZalroRix.Shared.Printing.Forms;
  using ZalroRix.Shared.Core.StructuredAddress;
  using ZalroRix.Shared.Printing;
  using ZalroRix.PaymentComponents.PCPayments.Managers;

  /// <summary>
  /// Container listing the beneficiaries of the current mandator.
  /// </summary>
  public class BeneficiaryContainer : BaseDataContainer {

    /// <summary>
    /// Created in the constructor rather than in InitializeComponent, and given their aspect
    /// getters only in PopulateDataListView.
    /// </summary>
    private OLVColumn olvColumnType;
    private OLVColumn olvColumnBeneficiary;
    private OLVColumn olvColumnAccount;
    private OLVColumn olvColumnLastDate;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ImageList imageList1;
    private System.Windows.Forms.ImageList imageList2;
    private System.Windows.Forms.ContextMenuStrip contextMenuBeneficiary;
    private System.Windows.Forms.ToolStripMenuItem CNEWPAY;
    private System.Windows.Forms.ToolStripMenuItem NewStandingOrder;

    /// <summary>
    /// SwitchToPending is raised without arguments after the user confirms manual entry;
    /// AddNewPayment receives the beneficiary GUID.
    /// </summary>
    public event SwitchToPendingHandler SwitchToPending;
    public event AddNewPaymentHandler AddNewPayment;

    public BeneficiaryContainer() : base("BeneficiaryPrintTool") {

      // This call is required by the Windows.Forms Designer.
      InitializeComponent();

      // Internal initialization which cannot be done by forms designer
      this.PanelTitle.Caption = Strings.String77;
      this.MenuStrip.Items[0].Text = Strings.String77;
      this.MenuStrip.Tag = "Beneficiary";
      this.MenuStrip.Items[0].Tag = "Beneficiary";
      this.MenuStrip.Items[1].Tag = "Beneficiary";
      this.ToolStrip.Items[0].Text = Strings.String78; // Manual entry
      this.ToolStrip.Items[0].ToolTipText = Strings.String193;
      this.listViewDataSet.EmptyListMsg = Strings.String16; // Nothing to display
      this.listViewDataSet.LargeImageList = this.imageList2;
      this.listViewDataSet.SmallImageList = this.imageList1;
      this.listViewDataSet.Tag = "BeneficiariesView";

      // Add "Add New Payment" menu to listview context menu
      ToolStripItem item = this.contextMenuBeneficiary.Items[0];
      // CNEWPAY is moved into the base list's context menu at position 3; a ToolStripItem has one
      // owner, so it leaves contextMenuBeneficiary.
      this.contextMenuStrip1.Items.Insert(3, item);

      // Inserts at position 4, so it lands directly after the payment item inserted just above;
      // the two inserts must stay in this order.
      this.AddNewStandingOrderMenuItem();

      this.olvColumnType = new OLVColumn();
      this.olvColumnBeneficiary = new OLVColumn();
      this.olvColumnAccount = new OLVColumn();
      this.olvColumnLastDate = new OLVColumn();

      //
      // olvColumnType
      //
      this.olvColumnType.AspectName = "Type";
      this.olvColumnType.IsEditable = false;
      this.olvColumnType.IsTileViewColumn = false;
      this.olvColumnType.Text = Strings.String79; // Type
      this.olvColumnType.Width = 120;
      this.olvColumnType.Tag = "TYPE";

      //
      // olvColumnBeneficiary
      //
      this.olvColumnBeneficiary.AspectName = "Beneficiary";
      this.olvColumnBeneficiary.GroupTitlePrefix = "";
      this.olvColumnBeneficiary.IsEditable = false;
      olvColumnType.IsTileViewColumn = true;
      this.olvColumnBeneficiary.Text = Strings.String80; // Beneficiary, Description
      this.olvColumnBeneficiary.Width = 300;
      this.olvColumnBeneficiary.Tag = "BEN";

      //
      // olvColumnAccount
      //
      this.olvColumnAccount.AspectName = "Account";
      this.olvColumnAccount.GroupTitlePrefix = "";
      this.olvColumnAccount.IsEditable = false;
      this.olvColumnAccount.Text = Strings.String81; // Account
      this.olvColumnAccount.Width = 200;
      this.olvColumnAccount.Tag = "ACC";

      //
      // olvColumnLastDate
      //
      this.olvColumnLastDate.AspectName = "LastDate";
      // Composite format "d" renders LastDate as the current culture's short date, without the
      // time.
      this.olvColumnLastDate.AspectToStringFormat = "{0:d}";
      this.olvColumnLastDate.GroupTitlePrefix = "";
      this.olvColumnLastDate.IsEditable = false;
      this.olvColumnLastDate.Text = Strings.String87; // Last update
      this.olvColumnLastDate.Width = 100;
      this.olvColumnLastDate.Tag = "DATE";

      //
      // listViewDataSet
      //
      this.listViewDataSet.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.olvColumnType,
        this.olvColumnBeneficiary,
        this.olvColumnAccount,
        this.olvColumnLastDate});
      // Runs after AddRange so the view registers all four columns.
      this.listViewDataSet.InitializeColumns();

      this.listViewDataSet.PopulateListView += new ObjectListView.PopulateListViewHandler(listViewDataSet_PopulateListView);
      // EventCenter's event is static, so this subscription keeps the control reachable until
      // Dispose removes it.
      EventCenter.BeneficiaryAdded += new EventCenter.BeneficiaryAddedHandler(EventCenter_BeneficiaryAdded);

    }

    /// <summary>
    /// Clears the items, selection and data source before anything else, so a denied permission or
    /// a failed load leaves an empty list showing EmptyListMsg instead of stale rows.
    /// </summary>
    protected override void PopulateDataListView(List<object> idsToSelect, Boolean selectFirst) {
      this.listViewDataSet.Items.Clear();
      this.listViewDataSet.SelectedIndices.Clear();
      this.listViewDataSet.DataSource = null;

      if (!MandatorUserPermission.PermissionGranted(ComponentPermission.Payments, null)) {
        return;
      }

      // Only beneficiaries whose MandatorId equals the current mandator are loaded; if LoadAll
      // returns false nothing is bound.
      BeneficiaryCollection coll = new BeneficiaryCollection(KindOfDB.PCUserData);
      coll.Query.Where(coll.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));
      if (coll.LoadAll()) {

        // Image Getter given to primary column is only used during sorting
        olvColumnType.ImageGetter = delegate(Object row) {
          Beneficiary rb = (Beneficiary)row;
          return Beneficiary.GetTypeIconIndex(rb);
        };
        this.olvColumnType.AspectGetter = delegate(Object row) {
          Beneficiary rb = (Beneficiary)row;
          // In Details view the first column shows the type text, but in any other view it is the
          // only label, so it shows the comma-joined address instead.
          return this.listViewDataSet.View == View.Details ? Beneficiary.GetTypeText(rb) : rb.GetBeneficiaryAddress().ToDisplayText(", ");
        };

        this.olvColumnBeneficiary.AspectGetter = delegate(Object row) {
          Beneficiary rb = (Beneficiary)row;
          return rb.GetBeneficiaryAddress().ToDisplayText(", ");
        };

        this.olvColumnAccount.AspectGetter = delegate(Object row) {
          Beneficiary rb = (Beneficiary)row;
          return Beneficiary.GetBenAccount(rb);
        };

        this.olvColumnLastDate.AspectGetter = delegate(Object row) {
          Beneficiary rb = (Beneficiary)row;
          return rb.LastDate;
        };

        // Each row's Tag carries its BeneficiaryID.
        this.listViewDataSet.RowFormatter = delegate(OLVListItem olvi) {
          olvi.Tag = ((Beneficiary)olvi.RowObject).BeneficiaryID;
        };
        // Getters are assigned before the data source is bound, so the first virtual population
        // already uses them.
        this.listViewDataSet.RefreshColumns();

        // Set the datasource to the listview (this will result in populating the listview "virtually" using the columns above)
        this.listViewDataSet.DataSource = coll;

        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.V, LogManager.LogType.Gui, 
          String.Format(LogMsg.String3, coll.Count));

        // Try to select still existing IDs, otherwise select the first row
        if (idsToSelect != null) {
          foreach (ListViewItem lvi in this.listViewDataSet.Items) {
            Beneficiary ben = (Beneficiary)((OLVListItem)lvi).RowObject;
            if (idsToSelect.Contains(ben.BeneficiaryID)) {
              lvi.Selected = lvi.Focused = true;
              lvi.EnsureVisible();
              continue;
            }
          }
        } else if (selectFirst && this.listViewDataSet.Items.Count > 0) {
          this.listViewDataSet.Items[0].Selected = this.listViewDataSet.Items[0].Focused = true;
        }
      }
    }

    /// <summary>
    /// Works on the first selected item only; a Guid.Empty ID opens no dialog, and a result other
    /// than OK or Abort, such as Cancel, leaves the list unrefreshed.
    /// </summary>
    protected override void EditClicked() {
      if (this.listViewDataSet.SelectedItems.Count <= 0) {
        MessageBox.Show(Strings.String3, Strings.String4, MessageBoxButtons.OK, MessageBoxIcon.Exclamation); // Please select an entry first
        return;
      }

      Guid beneficiaryId = ((Beneficiary)((OLVListItem)this.listViewDataSet.SelectedItems[0]).RowObject).BeneficiaryID.GetSafeGuid();
      if (beneficiaryId != Guid.Empty) {
        using (DlgBeneficiary dlg = new DlgBeneficiary(beneficiaryId, false)) {
          switch (dlg.ShowDialog()) {
            case DialogResult.OK:
              this.RefreshList(beneficiaryId);
              return;
            // The list is refreshed before the event is raised, so changes saved in the dialog are
            // visible when the host starts the payment.
            case DialogResult.Abort: // "Add new payment" was clicked
              this.RefreshList(beneficiaryId);
              if (this.AddNewPayment != null) {
                this.AddNewPayment(beneficiaryId);
              }
              return;
          }
        }
      }
    }

    /// <summary>
    /// Opens no entry dialog here; after a Yes answer it only raises SwitchToPending for the host
    /// to handle.
    /// </summary>
    protected override void InsertClicked() {
      if (MessageBox.Show(Strings.String88,
            Strings.String78, MessageBoxButtons.YesNo, MessageBoxIcon.Question)
          == DialogResult.Yes) {
        if (SwitchToPending != null) {
          SwitchToPending();
        }
      }
    }

    /// <summary>
    /// Returns false without calling the manager when nothing is selected; otherwise returns the
    /// manager's result for the selected rows.
    /// </summary>
    protected override Boolean DeleteRows() {
      if (this.listViewDataSet.SelectedItems.Count > 0) {
        return DeleteBeneficiaryManager.DeleteBeneficiaries(this.listViewDataSet.SelectedDSNs);
      }
      return false;
    }

    protected override void Print(PrinterOutput output) {
      // The report is built from the list view and imageList1 together with a new Beneficiary
      // instance.
      new LLBeneficiaries(this.listViewDataSet, new Beneficiary(), this.listLabel1, this.imageList1).Print(output);
    }

    protected override void DesignTemplate() {
      // Both the dialog and the report object are disposed when the designer dialog closes.
      using (DlgDesignTemplate dlg = new DlgDesignTemplate()) {
        using (LLBeneficiaries ll = new LLBeneficiaries(this.listViewDataSet, new Beneficiary(), this.listLabel1, this.imageList1)) {
          dlg.SetTemplateClass(ll);
          dlg.ShowDialog();
        }
      }
    }

    private void AddNewStandingOrderMenuItem() {
      this.NewStandingOrder = new ToolStripMenuItem();
      this.NewStandingOrder.Image = Images.AktiveDA;
      this.NewStandingOrder.Tag = "NewStandingOrder";
      this.NewStandingOrder.Name = "NewStandingOrder";
      // Text and other localized properties come from this control's resources under the key
      // "NewStandingOrder".
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BeneficiaryContainer));
      resources.ApplyResources(this.NewStandingOrder, "NewStandingOrder");
      this.contextMenuStrip1.Items.Insert(4, this.NewStandingOrder);
      this.NewStandingOrder.Click += new EventHandler(NewStandingOrder_Click);
    }

    private void NewStandingOrder_Click(object sender, EventArgs e) {
      // Requires exactly one selected row; with several selected rows the click does nothing.
      if (this.listViewDataSet.SelectedItem != null && this.listViewDataSet.SelectedItems.Count == 1) {
        Beneficiary row = (Beneficiary)this.listViewDataSet.SelectedItem.RowObject;
        StandingOrderManager.CreateFromBeneficiary(this, row.BeneficiaryID.Value);
      }
    }

    private void CNEWPAY_Click(object sender, EventArgs e) {
      // The event is raised only when a row is selected and a handler is attached.
      if (this.listViewDataSet.SelectedItem != null) {
        Beneficiary ben = (Beneficiary)this.listViewDataSet.SelectedItem.RowObject;
        if (this.AddNewPayment != null) {
          this.AddNewPayment(ben.BeneficiaryID.GetSafeGuid());
        }
      }
    }

    /// <summary>
    /// Reloads the list and tries to select the beneficiary that was just added.
    /// </summary>
    private void EventCenter_BeneficiaryAdded(Int32 beneficiaryId) {
      this.RefreshList(beneficiaryId);
    }

    protected override void contextMenuStrip1_Opening(object sender, CancelEventArgs e) {
      // The base class prepares its own items first; CNEWPAY then depends only on whether
      // SelectedItem is set, while the standing-order item checks its selection on click instead.
      base.contextMenuStrip1_Opening(sender, e);

      this.CNEWPAY.Enabled = this.listViewDataSet.SelectedItem != null;
    }

    protected override void Dispose(Boolean disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }

      if (disposing) {
        // A new delegate instance removes the earlier subscription because delegate equality
        // compares target and method; without this the static event would keep calling RefreshList
        // on a disposed control.
        EventCenter.BeneficiaryAdded -= new EventCenter.BeneficiaryAddedHandler(EventCenter_BeneficiaryAdded);
      }

      base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BeneficiaryContainer));
      this.imageList1 = new System.Windows.Forms.ImageList(this.components);
      this.imageList2 = new System.Windows.Forms.ImageList(this.components);
      this.contextMenuBeneficiary = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.CNEWPAY = new System.Windows.Forms.ToolStripMenuItem();
      this.contextMenuBeneficiary.SuspendLayout();
      this.SuspendLayout();
      // 
      // imageList1
      // 
      this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
      this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
      this.imageList1.Images.SetKeyName(0, "schweiz.png");
      this.imageList1.Images.SetKeyName(1, "idi_red.png");
      this.imageList1.Images.SetKeyName(2, "idi_orange.png");
      this.imageList1.Images.SetKeyName(3, "earth.png");
      this.imageList1.Images.SetKeyName(4, "ZA.png");
      this.imageList1.Images.SetKeyName(5, "post16.png");
      this.imageList1.Images.SetKeyName(6, "PCA.png");
      this.imageList1.Images.SetKeyName(7, "BGI.png");
      this.imageList1.Images.SetKeyName(8, "GIP.png");
      this.imageList1.Images.SetKeyName(9, "wir.png");
      this.imageList1.Images.SetKeyName(10, "Icon_QR_Code_16x16.png");
      // 
      // imageList2
      // 
      this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
      this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
      this.imageList2.Images.SetKeyName(0, "schweiz_32x32.png");
      this.imageList2.Images.SetKeyName(1, "idi_red_32x32.png");
      this.imageList2.Images.SetKeyName(2, "idi_orange_32x32.png");
      this.imageList2.Images.SetKeyName(3, "earth_32x32.png");
      this.imageList2.Images.SetKeyName(4, "ZA32.png");
      this.imageList2.Images.SetKeyName(5, "PGI_32x32.png");
      this.imageList2.Images.SetKeyName(6, "PCA_32x32.png");
      this.imageList2.Images.SetKeyName(7, "BGI_32x32.png");
      this.imageList2.Images.SetKeyName(8, "GIP_32x32.png");
      this.imageList2.Images.SetKeyName(9, "wir32.ico");
      this.imageList2.Images.SetKeyName(10, "Icon_QR_Code_32x32.png");
      // 
      // contextMenuBeneficiary
      // 
      this.contextMenuBeneficiary.ImageScalingSize = new System.Drawing.Size(20, 20);
      this.contextMenuBeneficiary.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CNEWPAY});
      this.contextMenuBeneficiary.Name = "CNEWPAY";
      resources.ApplyResources(this.contextMenuBeneficiary, "contextMenuBeneficiary");
      // 
      // CNEWPAY
      // 
      resources.ApplyResources(this.CNEWPAY, "CNEWPAY");
      this.CNEWPAY.Name = "CNEWPAY";
      this.CNEWPAY.Click += new System.EventHandler(this.CNEWPAY_Click);
      // 
      // BeneficiaryContainer
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Name = "BeneficiaryContainer";
      this.contextMenuBeneficiary.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
  
  }
}
