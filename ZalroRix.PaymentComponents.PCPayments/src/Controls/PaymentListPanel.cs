/*
 * Shows the payment lists in a bound list view with name, count, amount and description columns,
 * and sends toolbar, context-menu, Delete-key and double-click actions through HandleCommand. The
 * list loads lazily. PopulateDataListView first runs when the view becomes visible, and
 * RefreshList reloads it only while it is visible; otherwise it clears listInitialized so the next
 * visibility change reloads it. Selection changes update the container's toolbar enables and the
 * details panel, but only once PaymentContainer is set. A static payment-list-changed subscription
 * reloads the list and reselects the changed id, and Dispose removes it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.Panels;
using ZalroRix.PaymentComponents.PCPayments.Forms;
using ZalroRix.PaymentComponents.PCPayments.Classes;
using ZalroRix.Shared.Printing;
using ZalroRix.Shared.Printing.Forms;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentComponents.PCPayments.Controls
{
	/// <summary>
	/// Panel to display the list of payment lists.
	/// </summary>
	public class PaymentListPanel : System.Windows.Forms.UserControl
	{
		#region Fields

		/// <summary>
		/// Stays false until the first load on becoming visible. RefreshList resets it while the
		/// view is hidden, and SelectedCount reports 0 while it is false.
		/// </summary>
		private bool listInitialized = false;
		/// <summary>
		/// Supplies the toolbar whose items HandleEnables updates on every selection change.
		/// </summary>
		private PaymentListContainer container;
		/// <summary>
		/// Gets the selected list's id and name on selection changes and handles the forwarded
		/// PREPARE command.
		/// </summary>
		private PaymentListItemPanel detailsPanel;

		// for the LL printer
		private System.ComponentModel.IContainer components;

		private ZalroRix.Shared.GUI.Controls.Panels.PanelTitle panelTitle1;
		private ZalroRix.Shared.GUI.Controls.DataListView listViewDataSet;
		public ZalroRix.Shared.GUI.Controls.DataListView ListViewDataSet { get { return listViewDataSet; } }

		private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnName;
		private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnCount;
		private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnAmount;
		private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnDescription;

		private System.Windows.Forms.ImageList imageList2;
		private System.Windows.Forms.ImageList imageList1;

		// the following is defined like this to be accessable from derived custom classes
		protected System.Windows.Forms.ContextMenuStrip contextMenuStrip1;

		/// <summary>
		/// The Tag of each menu item, not its name, picks the action: contextMenuStrip1_ItemClicked
		/// passes NEW, EDIT, DELETE or PREPARE to HandleCommand.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem CADD;
		private System.Windows.Forms.ToolStripMenuItem CEDIT;
		private System.Windows.Forms.ToolStripMenuItem CDELETE;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;

		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;

		/// <summary>
		/// Print and Design share this report component, and each builds an LLPaymentLists engine
		/// over the list view with it.
		/// </summary>
		private combit.Reporting.ListLabel listLabel1;

		#endregion

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public PaymentListPanel()
		{
			// Must run first, because the lines below use panelTitle1 and listViewDataSet, which
			// are created there.
			InitializeComponent();

			panelTitle1.Caption = Strings.String184;
			panelTitle1.MainTitle = true;

			listViewDataSet.InitializeColumns();
			listViewDataSet.PopulateListView += new ObjectListView.PopulateListViewHandler(listViewDataSet_PopulateListView);
			// The event is static, so it holds a reference to this panel until Dispose
			// unsubscribes.
			ZalroRix.Shared.Core.EventCenter.PaymentListChanged += new EventCenter.PaymentListChangedHandler(OnPaymentListChanged);
		}

#endregion

		#region Properties

		public PaymentListContainer PaymentContainer
		{
			get { return container; }
			set { container = value; }
		}

		public PaymentListItemPanel DetailsPanel
		{
			get { return detailsPanel; }
			set { detailsPanel = value; }
		}

		public int SelectedCount
		{
			get
			{
				if (listInitialized)
					return listViewDataSet.SelectedItems.Count;
				else
					return 0;
			}
		}
		
		#endregion

		private void listViewDataSet_PopulateListView(object sender, EventArgs e)
		{
			PopulateDataListView(Guid.Empty);
		}

		#region Methods

		/// <summary>
		/// Refreshes the data list.
		/// </summary>
		public void RefreshList()
		{
			// Keeps the first selected row's id so the reload can reselect it. With nothing
			// selected, Guid.Empty is passed and the first row gets selected instead.
			Guid selectedID;
			
			if (this.listViewDataSet.SelectedItems.Count > 0)
				selectedID = ((VWPaymentList)(this.listViewDataSet.SelectedItems[0] as OLVListItem).RowObject).PaymentListId.Value;
			else
				selectedID = Guid.Empty;

			RefreshList(selectedID);
		}

		/// <summary>
		/// Refreshes the data list.
		/// </summary>
		/// <param name="affectedId">The id of the payment list to select after refresh.</param>
		public void RefreshList(Guid affectedId)
		{
			// While hidden, nothing loads and the requested id is not kept, so the later load on
			// becoming visible selects the first row.
			if (this.listViewDataSet.Visible)
			{
				PopulateDataListView(affectedId);
			}
			else
			{
				listInitialized = false;
			}
		}

		protected void PopulateDataListView(Guid affectedID)
		{
			// Clearing and unbinding happen before the permission check, so a user without
			// MAINT_PAYMENTLIST ends up with an empty list.
			this.listViewDataSet.Items.Clear();
			this.listViewDataSet.SelectedIndices.Clear();
			this.listViewDataSet.DataSource = null;

			if (!MandatorUserPermission.PermissionGranted(ComponentPermission.MAINT_PAYMENTLIST, null))
				return;

			VWPaymentListCollection paymLists = VWPaymentList.GetCollection();
			// With no collection, the selection handler is called directly so the toolbar and
			// details panel match the now-empty list.
			if (paymLists == null)
			{
				listViewDataSet_SelectionChanged(null, null);
				return;
			}

			// The getters are set again on every load. Every row shows image index 0, and a
			// description's CRLF breaks become spaces so multi-line text stays on one row; a null
			// description shows as empty.
			olvColumnName.ImageGetter = delegate(Object row) { return 0; };
			olvColumnName.AspectGetter = delegate(Object row) { return ((VWPaymentList)row).Name; };
			olvColumnDescription.AspectGetter = delegate(Object row) { return ((VWPaymentList)row).Description == null ? string.Empty : ((VWPaymentList)row).Description.Replace("\r\n", " "); };
			olvColumnCount.AspectGetter = delegate(Object row) { return ((VWPaymentList)row).Count; };
			olvColumnAmount.AspectGetter = delegate(Object row) { return ((VWPaymentList)row).Amount; };
			// Each item's Tag holds the list id, for code that reads items rather than row
			// objects.
			listViewDataSet.RowFormatter = delegate(OLVListItem olvi) {
				olvi.Tag = ((VWPaymentList)olvi.RowObject).PaymentListId;
			};

			// ListView can't do a column autosizing
			this.olvColumnDescription.Width = -2;

			listViewDataSet.RefreshColumns();

			this.listViewDataSet.DataSource = paymLists;

			// A linear search selects, focuses and scrolls to the first row with the target id. If
			// no row matches, nothing is selected.
			if (affectedID != Guid.Empty)
			{
				foreach (ListViewItem item in this.listViewDataSet.Items)
				{
					Guid? itemID = ((VWPaymentList)(item as OLVListItem).RowObject).PaymentListId;
					if (itemID!=null && itemID==affectedID)
					{
						item.Selected = item.Focused = true;
						item.EnsureVisible();
						break;
					}
				}
			}
			else if (this.listViewDataSet.Items.Count > 0)
			{
				// Reached with no target id; with an empty collection bound nothing is selected.
				this.listViewDataSet.Items[0].Selected = this.listViewDataSet.Items[0].Focused = true;
			}
		}

		/// <summary>
		/// Edit the selected payment list.
		/// </summary>
		public void EditClicked()
		{
			// there must be a selected item
			if (this.listViewDataSet.SelectedItems.Count > 0)
			{
				// extract the ID and open an "edit" dialog with it
				Guid paymentListId = ((VWPaymentList)(this.listViewDataSet.SelectedItems[0] as OLVListItem).RowObject).PaymentListId.Value;
				// Rows with an empty id do not open the dialog.
				if (paymentListId != Guid.Empty)
				{
					DlgPaymentList d = new DlgPaymentList(paymentListId);
					d.ShowDialog();
					// The dialog result is not checked, so the list reloads and reselects the
					// dialog's PaymentListId even after a cancel.
					RefreshList(d.PaymentListId);
				}
			}
			else
			{
				MessageBox.Show(Strings.String3,
					Strings.String4,
					MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// Open an "edit" dialog to enter a new payment list.
		/// </summary>
		public void InsertClicked()
		{
			// Guid.Empty opens the dialog for a new list, and its PaymentListId afterwards picks
			// the row to select.
			DlgPaymentList d = new DlgPaymentList(Guid.Empty);
			d.ShowDialog();
			RefreshList(d.PaymentListId);
		}

		/// <summary>
		/// Deletes the selected payment list.
		/// </summary>
		public void DeleteClicked()
		{
			if (this.listViewDataSet.SelectedItems.Count > 0)
			{
				// confirm the deletion
				if (MessageBox.Show(Strings.String11,
					Strings.String10,
					MessageBoxButtons.YesNo, 
					MessageBoxIcon.Exclamation) == DialogResult.Yes)
				{
					// Selected rows are deleted in order, and the first failure shows
					// UserContext's last error and stops the loop. For example, with three
					// selected and the second failing, the first stays deleted and the third is
					// untouched.
					foreach (ListViewItem item in this.listViewDataSet.SelectedItems)
					{
						if (!PaymentList.Delete(((VWPaymentList)(item as OLVListItem).RowObject).PaymentListId.Value))
						{
							MessageBox.Show(UserContext.Instance.LastErrorMessage);
							break;
						}
					}
				}

				// refresh anyway because the zero list is not affected
				RefreshList(Guid.Empty);
			}
		}

		/// <summary>
		/// Updates the currently selected item with the current data.
		/// </summary>
		public void UpdateSelectedItem()
		{
			// Only the bound row object's Count and Amount change. If GetListTotals returns false,
			// the row keeps its old values.
			VWPaymentList row = listViewDataSet.SelectedItem.RowObject as VWPaymentList;
			if (row != null)
			{
				int count = 0;
				decimal amount;
				if (VWPaymentList.GetListTotals(row.PaymentListId.Value, out count, out amount))
				{
					row.Count = count;
					row.Amount = amount;
				}
			}
		}

		#endregion

		#region Events

		private void listViewDataSet_VisibleChanged(object sender, EventArgs e)
		{
			// Skips loading inside the forms designer, where no data access should run.
			if (!Utilities.DesignMode())
			{
                if (this.listViewDataSet.Visible && !listInitialized)
				{
					// initialize at the first time the list is visible
					PopulateDataListView(Guid.Empty);
					listInitialized = true;
				}
			}
		}

		/// <summary>
		/// A width of -2 makes a ListView column size to its header; for the last column, which
		/// Description is, it fills the remaining width.
		/// </summary>
		private void listViewDataSet_SizeChanged(object sender, EventArgs e)
		{
			// ListView can't do a column autosizing
			this.olvColumnDescription.Width = -2;
		}

		private void contextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			// Items without a Tag, such as the separator, do nothing.
			if (e.ClickedItem.Tag != null)
			{
				HandleCommand(e.ClickedItem.Tag.ToString());
			}
		}

		private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
		{
			ContextMenuStrip menuStrip = (sender as ContextMenuStrip);
			// Enables are worked out each time the menu opens, from the selection at that moment.
			HandleEnables(menuStrip.Items);
		}
		
		#endregion

		/// <summary>
		/// Executes the given command.
		/// </summary>
		/// <param name="command"></param>
		public void HandleCommand(string command)
		{
			// Unknown commands do nothing. PREPARE goes to DetailsPanel, and VIEW_REFRESH reloads
			// the list, keeping the current selection.
			switch (command)
			{
				case "NEW":
					InsertClicked();
					break;
				case "EDIT":
					EditClicked();
					break;
				case "DELETE":
					DeleteClicked();
					break;
				case "PRINTER":
					Print(PrinterOutput.Printer);
					break;
				case "PREVIEW":
					Print(PrinterOutput.Preview);
					break;
				case "PDF":
					Print(PrinterOutput.PDF);
					break;
				case "HTML":
					Print(PrinterOutput.HTML);
					break;
				case "LLDESIGNEROPTION":
					Design();
					break;
				case "PREPARE":
					DetailsPanel.HandleCommand(command);
					break;
				case "VIEW_SMALL":
					listViewDataSet.View = System.Windows.Forms.View.SmallIcon;
					break;
				case "VIEW_LARGE":
					listViewDataSet.View = System.Windows.Forms.View.LargeIcon;
					break;
				case "VIEW_LIST":
					listViewDataSet.View = System.Windows.Forms.View.List;
					break;
				case "VIEW_DETAILS":
					listViewDataSet.View = System.Windows.Forms.View.Details;
					break;
				case "VIEW_REFRESH":
					RefreshList();
					break;
				case "SORT_NAME":
					listViewDataSet.Sort(this.olvColumnName);
					break;
				case "SORT_COUNT":
					listViewDataSet.Sort(this.olvColumnCount);
					break;
				case "SORT_AMOUNT":
					listViewDataSet.Sort(this.olvColumnAmount);
					break;
				case "SORT_DESCRIPTION":
					listViewDataSet.Sort(this.olvColumnDescription);
					break;
			}
		}

		/// <summary>
		/// Check or uncheck the menu items.
		/// </summary>
		/// <param name="items"></param>
		public void HandleChecks(ToolStripItemCollection items)
		{
			// GetType equality matches only plain ToolStripMenuItem instances, not subclasses. A
			// sort item is hidden when its column is hidden and checked when its column is the
			// current sort column.
			foreach (ToolStripItem item in items)
			{
				// for all menu items
				if (item.GetType() == typeof(ToolStripMenuItem))
				{
					// tagged items only
					if (item.Tag != null)
					{
						switch (item.Tag.ToString())
						{
							case "VIEW_SMALL":
								(item as ToolStripMenuItem).Checked = (listViewDataSet.View == System.Windows.Forms.View.SmallIcon);
								break;
							case "VIEW_LARGE":
								(item as ToolStripMenuItem).Checked = (listViewDataSet.View == System.Windows.Forms.View.LargeIcon);
								break;
							case "VIEW_LIST":
								(item as ToolStripMenuItem).Checked = (listViewDataSet.View == System.Windows.Forms.View.List);
								break;
							case "VIEW_DETAILS":
								(item as ToolStripMenuItem).Checked = (listViewDataSet.View == System.Windows.Forms.View.Details);
								break;
							case "VIEW_REFRESH":
								RefreshList();
								break;
							case "SORT_NAME":
								item.Visible = this.olvColumnName.IsVisible;
								(item as ToolStripMenuItem).Checked = (listViewDataSet.SortColumnIndex == this.olvColumnName.Index);
								break;
							case "SORT_COUNT":
								item.Visible = this.olvColumnCount.IsVisible;
								(item as ToolStripMenuItem).Checked = (listViewDataSet.SortColumnIndex == this.olvColumnCount.Index);
								break;
							case "SORT_AMOUNT":
								item.Visible = this.olvColumnAmount.IsVisible;
								(item as ToolStripMenuItem).Checked = (listViewDataSet.SortColumnIndex == this.olvColumnAmount.Index);
								break;
							case "SORT_DESCRIPTION":
								item.Visible = this.olvColumnDescription.IsVisible;
								(item as ToolStripMenuItem).Checked = (listViewDataSet.SortColumnIndex == this.olvColumnDescription.Index);
								break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Enable or disable the buttons or menu items.
		/// </summary>
		/// <param name="items"></param>
		public void HandleEnables(ToolStripItemCollection items)
		{
			// EDIT needs exactly one selected row, DELETE at least one, and PREPARE the
			// MANUEL_WELLETRO permission plus exactly one row. For example, with two rows selected
			// only DELETE is enabled.
			foreach (ToolStripItem item in items)
			{
				// for all menu items and buttons
				if ((item.GetType() == typeof(ToolStripMenuItem)) || (item.GetType() == typeof(ToolStripButton)))
				{
					// tagged items only
					if (item.Tag != null)
					{
						switch (item.Tag.ToString())
						{
							case "EDIT":
								item.Enabled = this.listViewDataSet.SelectedItems.Count == 1;
								break;
							case "DELETE":
								item.Enabled = this.listViewDataSet.SelectedItems.Count > 0;
								break;
							case "PREPARE":
								item.Enabled = (MandatorUserPermission.PermissionGranted(ComponentPermission.MANUEL_WELLETRO,null) && this.listViewDataSet.SelectedItems.Count == 1);
								break;
						}
					}
				}
			}
		}

		private void listViewDataSet_SelectionChanged(object sender, EventArgs e)
		{
			// Without a container the toolbar and details panel are not updated. With no
			// selection, the details panel gets Guid.Empty and an empty name.
			if (container != null)
			{
				HandleEnables(container.Toolbar.Items);
				if (listViewDataSet.SelectedItem != null)
				{
					VWPaymentList row = listViewDataSet.SelectedItem.RowObject as VWPaymentList;
					detailsPanel.RefreshItems(Utilities.GetSafeGuid(row.PaymentListId), row.Name);
				}
				else
				{
					detailsPanel.RefreshItems(Guid.Empty, string.Empty);
				}
			}
		}

		/// <summary>
		/// Raised through EventCenter; the list reloads and selects the changed id if it is
		/// present.
		/// </summary>
		private void OnPaymentListChanged(Guid paymentListId)
		{
			PopulateDataListView(paymentListId);
		}

		protected void Print(PrinterOutput output)
		{
			// A new engine is built for every print, over the current list view with a blank
			// VWPaymentList.
			LLPaymentLists reportEngine = new LLPaymentLists(this.listViewDataSet, new VWPaymentList(), listLabel1, imageList1);
			reportEngine.Print(output);
		}

		private void listViewDataSet_DoubleClick(object sender, EventArgs e)
		{
			EditClicked();
		}

		private void listViewDataSet_DeletePressed(object sender, KeyEventArgs e)
		{
			// BeginInvoke queues the delete to run after this key handler returns, so the
			// confirmation box opens outside the key event.
			BeginInvoke(new HandleCommandDelegate(HandleCommand), new Object[] { "DELETE" });
		}

		/// <summary>
		/// Starts the Designer
		/// </summary>
		private void Design()
		{
			// The engine and the dialog are both disposed once the designer dialog closes.
			using (DlgDesignTemplate dlg = new DlgDesignTemplate())
			{
				using (LLPaymentLists reportEngine = new LLPaymentLists(this.listViewDataSet, new VWPaymentList(), listLabel1, imageList1))
				{
					dlg.SetTemplateClass(reportEngine);
					dlg.ShowDialog();
				}
			}
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();

			// Removing the static handler lets the event center drop its reference to this panel.
			if (disposing)
			{
				EventCenter.PaymentListChanged -= OnPaymentListChanged;
			}

			base.Dispose(disposing);
		}


		/// <summary>
		/// Builds the designer layout and wires the list and menu events. Columns appear in the
		/// order Name, Count, Amount, Description. Count formats 1234 as "1,234" and Amount formats
		/// 1234.5 as "1,234.50", with separators taken from the current culture.
		/// </summary>
		private void InitializeComponent()
		{
            components = new Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PaymentListPanel));
			this.listViewDataSet = new ZalroRix.Shared.GUI.Controls.DataListView();
			this.olvColumnName = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvColumnCount = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvColumnAmount = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvColumnDescription = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.CADD = new System.Windows.Forms.ToolStripMenuItem();
			this.CEDIT = new System.Windows.Forms.ToolStripMenuItem();
			this.CDELETE = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.imageList2 = new System.Windows.Forms.ImageList(this.components);
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.panelTitle1 = new ZalroRix.Shared.GUI.Controls.Panels.PanelTitle();
			this.listLabel1 = new combit.Reporting.ListLabel(this.components);
			((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).BeginInit();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// listViewDataSet
			// 
			this.listViewDataSet.AlternateRowBackColor = System.Drawing.Color.Empty;
			this.listViewDataSet.AllowColumnReorder = true;
			this.listViewDataSet.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumnName,
            this.olvColumnCount,
            this.olvColumnAmount,
            this.olvColumnDescription});
			this.listViewDataSet.ContextMenuStrip = this.contextMenuStrip1;
			this.listViewDataSet.DataSource = null;
			resources.ApplyResources(this.listViewDataSet, "listViewDataSet");
			this.listViewDataSet.EmptyListMsgFont = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.listViewDataSet.FullRowSelect = true;
			this.listViewDataSet.HideSelection = false;
			this.listViewDataSet.LargeImageList = this.imageList2;
			this.listViewDataSet.Name = "listViewDataSet";
			this.listViewDataSet.ShowGroups = false;
			this.listViewDataSet.ShowImagesOnSubItems = true;
			this.listViewDataSet.ShowItemCountOnGroups = true;
			this.listViewDataSet.ShowItemToolTips = true;
			this.listViewDataSet.SmallImageList = this.imageList1;
			this.listViewDataSet.SortGroupItemsByPrimaryColumn = false;
			this.listViewDataSet.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.listViewDataSet.Tag = "PaymentListView";
			this.listViewDataSet.UseCompatibleStateImageBehavior = false;
			this.listViewDataSet.View = System.Windows.Forms.View.Details;
			this.listViewDataSet.DoubleClick += new System.EventHandler(this.listViewDataSet_DoubleClick);
			this.listViewDataSet.SizeChanged += new System.EventHandler(this.listViewDataSet_SizeChanged);
			this.listViewDataSet.DeletePressed += new ZalroRix.Shared.GUI.Controls.ObjectListView.DeletePressedHandler(this.listViewDataSet_DeletePressed);
			this.listViewDataSet.VisibleChanged += new System.EventHandler(this.listViewDataSet_VisibleChanged);
			this.listViewDataSet.SelectionChanged += new System.EventHandler(this.listViewDataSet_SelectionChanged);
			// 
			// olvColumnName
			// 
			this.olvColumnName.AspectName = "Name";
			this.olvColumnName.IsEditable = false;
			this.olvColumnName.IsTileViewColumn = true;
			this.olvColumnName.Tag = "Name";
			this.olvColumnName.Text = Strings.String186;
			resources.ApplyResources(this.olvColumnName, "olvColumnName");
			// 
			// olvColumnCount
			// 
			this.olvColumnCount.AspectName = "Count";
			this.olvColumnCount.AspectToStringFormat = "{0:#,##0}";
			resources.ApplyResources(this.olvColumnCount, "olvColumnCount");
			this.olvColumnCount.IsEditable = false;
			this.olvColumnCount.Tag = "Count";
			this.olvColumnCount.Text = Strings.String187;
			// 
			// olvColumnAmount
			// 
			this.olvColumnAmount.AspectName = "Amount";
			this.olvColumnAmount.AspectToStringFormat = "{0:#,##0.00}";
			resources.ApplyResources(this.olvColumnAmount, "olvColumnAmount");
			this.olvColumnAmount.IsEditable = false;
			this.olvColumnAmount.Tag = "Amount";
			this.olvColumnAmount.Text = Strings.String188;
			// 
			// olvColumnDescription
			// 
			this.olvColumnDescription.AspectName = "Description";
			resources.ApplyResources(this.olvColumnDescription, "olvColumnDescription");
			this.olvColumnDescription.IsEditable = false;
			this.olvColumnDescription.Tag = "Description";
			this.olvColumnDescription.Text = Strings.String189;
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CADD,
            this.CEDIT,
            this.CDELETE,
            this.toolStripSeparator1,
            this.toolStripMenuItem1});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
			this.contextMenuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);
			this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
			// 
			// CADD
			// 
			this.CADD.Image = global::ZalroRix.Shared.Core.Images.page_add;
			this.CADD.Name = "CADD";
			resources.ApplyResources(this.CADD, "CADD");
			this.CADD.Tag = "NEW";
			// 
			// CEDIT
			// 
			this.CEDIT.Image = global::ZalroRix.Shared.Core.Images.page_edit;
			this.CEDIT.Name = "CEDIT";
			resources.ApplyResources(this.CEDIT, "CEDIT");
			this.CEDIT.Tag = "EDIT";
			// 
			// CDELETE
			// 
			this.CDELETE.Image = global::ZalroRix.Shared.Core.Images.page_del;
			this.CDELETE.Name = "CDELETE";
			resources.ApplyResources(this.CDELETE, "CDELETE");
			this.CDELETE.Tag = "DELETE";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Image = global::ZalroRix.Shared.Core.Images.zahlungen_bereitstellen;
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
			this.toolStripMenuItem1.Tag = "PREPARE";
			// 
			// imageList2
			// 
			this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
			this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList2.Images.SetKeyName(0, "zahlungsliste_32x32.png");
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "zahlungsliste_16x16.png");
			// 
			// panelTitle1
			// 
			this.panelTitle1.Caption = "";
			resources.ApplyResources(this.panelTitle1, "panelTitle1");
			this.panelTitle1.DrawBorder = true;
			this.panelTitle1.LeftMargin = 8;
			this.panelTitle1.MainTitle = false;
			this.panelTitle1.Name = "panelTitle1";
			this.panelTitle1.TabStop = false;
			// 
			// listLabel1
			// 
			this.listLabel1.ConvertCRLF = true;
			this.listLabel1.LicensingInfo = "IuClGg";
			this.listLabel1.MaxRTFVersion = ((uint)(65280u));
			this.listLabel1.PreviewControl = null;
			this.listLabel1.Unit = combit.Reporting.LlUnits.Millimeter_1_1000;
			// 
			// PaymentListPanel
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.listViewDataSet);
			this.Controls.Add(this.panelTitle1);
			this.Name = "PaymentListPanel";
			((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).EndInit();
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Used with BeginInvoke so that a queued command string reaches HandleCommand.
		/// </summary>
		public delegate void HandleCommandDelegate(string strCommand);
  }
}
