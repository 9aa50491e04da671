/*
 * Shows a tree of household report nodes, a header picture and a checked list of cost centers, and
 * drives a HouseholdView from the tree selection. Selecting a known node sets the picture, calls
 * the matching Show method on ViewPanel and then fires the menu and toolbar reload event. The
 * cost-center list is shown only for the two cost-center nodes. It is filled lazily when it is
 * visible, not yet initialized and the permission check passes. listInitialized is cleared by the
 * CostCentersModified event and by ReloadComponent. The constructor subscribes to static
 * EventCenter events and Dispose removes those handlers.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Init;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentComponents.PCHousehold
{
	[ToolboxItem(false)]
	public class HouseholdNavigation : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Assigned by the owner after construction; treeView1_AfterSelect dereferences it
		/// unchecked.
		/// </summary>
		private HouseholdView pView;

		/// <summary>
		/// Set to true after a fill, so a stale list is refilled only on the next
		/// InitCostCenterList call.
		/// </summary>
		private bool listInitialized; // to reload the list if settings have been changed

		private TreeView treeView1;
		/// <summary>
		/// True while the list is being filled, so ItemCheck events raised by the fill are ignored.
		/// </summary>
		private bool vetoCheckChanged;
		/// <summary>
		/// Guards ItemCheck against re-entry, because SetItemCheckState inside the handler raises
		/// ItemCheck again.
		/// </summary>
		private bool checkingCategory;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private Label lblCostCenter;
		private CheckedListBox lbCostCenter;

		public HouseholdNavigation()
		{
			InitializeComponent();

			// Static events keep this control reachable until Dispose removes the handlers.
			EventCenter.CostCentersModified +=
				new EventCenter.CostCentersModifiedHandler(EventCenter_CostCentersModified);
			EventCenter.FocusOnBalances +=
				new EventCenter.FocusOnBalancesHandler(EventCenter_FocusOnBalances);
			EventCenter.FocusOnFinanceManagement +=
				new EventCenter.FocusOnFinanceManagementHandler(EventCenter_FocusOnFinanceManagement);
		}

		internal void EventCenter_FocusOnFinanceManagement()
		{
			// Nodes[key] searches only top-level nodes and returns null if the name is missing,
			// which clears the selection.
			this.treeView1.SelectedNode = this.treeView1.Nodes["NodeLiquidity"];
		}

		internal void EventCenter_FocusOnBalances(Guid[] accountIds)
		{
			this.treeView1.SelectedNode = this.treeView1.Nodes["NodeBalAnal"];
		}

		internal void EventCenter_FocusOnPlanning()
		{
			this.treeView1.SelectedNode = this.treeView1.Nodes["NodePlanning"];
		}

		private void EventCenter_CostCentersModified()
		{
			// Only marks the list as stale; the refill waits until InitCostCenterList runs.
			listInitialized = false;
		}

		public HouseholdView ViewPanel
		{
			get {return pView;}
			set {pView = value;}
		}

		public TreeView NavigationTree
		{
			get {
				return treeView1;
			}
		} // Navigation

		public CheckedListBox CheckedCostCenters
		{
			get {return lbCostCenter;}
		}

		private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Changing visibility can raise VisibleChanged, which refills a stale list before the
			// cost-center view is shown.
			lbCostCenter.Visible = 
				e.Node.Name == "NodeEinCostCenter" || e.Node.Name == "NodeAusCostCenter";
			lblCostCenter.Visible = lbCostCenter.Visible;

			Image pic = InitEnvironment.GetProductResource(
				InitEnvironment.ProductImage.Header40x40PictureSecondaryCC);

			if(e.Node.Name == "NodeEinKat")
			{
				pictureBox1.Image = pic;
				ViewPanel.ShowCompareCategoryEinnahmen();
			}
			else if(e.Node.Name == "NodeAusKat")
			{
				pictureBox1.Image = pic;
				ViewPanel.ShowCompareCategoryAusgaben();
			}
			else if(e.Node.Name == "NodeEinCostCenter")
			{
				pictureBox1.Image = pic;
				ViewPanel.ShowCompareCostCenterEinnahmen();
			}
			else if(e.Node.Name == "NodeAusCostCenter")
			{
				pictureBox1.Image = pic;
				ViewPanel.ShowCompareCostCenterAusgaben();
			}
			else if(e.Node.Name == "NodePlanning")
			{
				pictureBox1.Image = pic;
				ViewPanel.ShowPlannedTransactions();
			}
			else if(e.Node.Name == "NodeBalAnal")
			{
				pictureBox1.Image = pic;
				ViewPanel.ShowBalanceAnalysis();
			}
			else if (e.Node.Name == "NodeLiquidity")
			{
				pictureBox1.Image = pic;
				ViewPanel.ShowLiquidity();
			}
			else
				return;

			EventCenter.FireReloadMenuAndToolbar();
		}

		private void HouseholdNavigation_Load(object sender, System.EventArgs e)
		{
			treeView1.ExpandAll();
			// Selecting a node here calls into ViewPanel, so ViewPanel must already be set.
			treeView1.SelectedNode = treeView1.Nodes["NodeBalAnal"];
		}

		public void ReloadComponent()
		{
			listInitialized = false;
			// If the list is hidden, the refill is deferred until it becomes visible.
			InitCostCenterList();
		}

		private void lbCostCenter_VisibleChanged(object sender, System.EventArgs e)
		{
			InitCostCenterList();
		}

		private void InitCostCenterList()
		{
			if (!Utilities.DesignMode() &&
				lbCostCenter.Visible && !listInitialized &&
				MandatorUserPermission.PermissionGranted(
				ComponentPermission.COST_CENTER_VIEW_EXECUTE, null))
			{
				// The fill runs under the veto, and then the selection-changed event is raised
				// once instead of once per item.
				vetoCheckChanged = true;
				CostCenter.FillCheckedListBox(lbCostCenter);
				vetoCheckChanged = false;
				listInitialized = true;

				if(CostCentersSelectionChanged != null)
					CostCentersSelectionChanged();
			}
		}

		public event CostCentersSelectionChangedHandler CostCentersSelectionChanged;

		private void lbCostCenter_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if(vetoCheckChanged || checkingCategory)
				return;

			// ItemCheck fires before the check state changes, so the new value is applied first
			// and subscribers reading the checked items see it.
			checkingCategory = true;
			lbCostCenter.SetItemCheckState(e.Index, e.NewValue);
			if(CostCentersSelectionChanged != null)
				CostCentersSelectionChanged();
			checkingCategory = false;
		}

		private void HouseholdNavigation_SizeChanged(object sender, System.EventArgs e)
		{
			// Keeps the picture square: for example, a width of 120 gives a height of 120.
			pictureBox1.Size = new Size(pictureBox1.Size.Width, pictureBox1.Size.Width);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}

				// Removing a newly created delegate with the same target and method detaches the
				// handler added in the constructor.
				EventCenter.CostCentersModified -=
					new EventCenter.CostCentersModifiedHandler(EventCenter_CostCentersModified);
				EventCenter.FocusOnBalances -=
					new EventCenter.FocusOnBalancesHandler(EventCenter_FocusOnBalances);
				EventCenter.FocusOnFinanceManagement -=
					new EventCenter.FocusOnFinanceManagementHandler(EventCenter_FocusOnFinanceManagement);
			}

			base.Dispose( disposing );
		}

		#region Vom Windows Form Designer generierter Code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HouseholdNavigation));
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.lblCostCenter = new System.Windows.Forms.Label();
			this.lbCostCenter = new System.Windows.Forms.CheckedListBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// treeView1
			// 
			resources.ApplyResources(this.treeView1, "treeView1");
			this.treeView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.treeView1.HideSelection = false;
			this.treeView1.ImageList = this.imageList1;
			this.treeView1.ItemHeight = 20;
			this.treeView1.Name = "treeView1";
			this.treeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
																				  ((System.Windows.Forms.TreeNode)(resources.GetObject("treeView1.Nodes"))),
																				  ((System.Windows.Forms.TreeNode)(resources.GetObject("treeView1.Nodes1"))),
																				  ((System.Windows.Forms.TreeNode)(resources.GetObject("treeView1.Nodes2"))),
																				  ((System.Windows.Forms.TreeNode)(resources.GetObject("treeView1.Nodes3"))),
																				  ((System.Windows.Forms.TreeNode)(resources.GetObject("treeView1.Nodes4"))),
																				  ((System.Windows.Forms.TreeNode)(resources.GetObject("treeView1.Nodes5"))),
																				  ((System.Windows.Forms.TreeNode)(resources.GetObject("treeView1.Nodes6"))),
																				  ((System.Windows.Forms.TreeNode)(resources.GetObject("treeView1.Nodes7")))});
			this.treeView1.Scrollable = false;
			this.treeView1.ShowNodeToolTips = true;
			this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "familienmitglieder.png");
			this.imageList1.Images.SetKeyName(1, "saldoverlauf.png");
			this.imageList1.Images.SetKeyName(2, "ausgaben_vergleich.png");
			this.imageList1.Images.SetKeyName(3, "einnahmen_vergleich.png");
			this.imageList1.Images.SetKeyName(4, "Perioden.png");
			this.imageList1.Images.SetKeyName(5, "kategorie.png");
			this.imageList1.Images.SetKeyName(6, "Liqu.png");
			// 
			// lblCostCenter
			// 
			resources.ApplyResources(this.lblCostCenter, "lblCostCenter");
			this.lblCostCenter.BackColor = System.Drawing.Color.Transparent;
			this.lblCostCenter.Name = "lblCostCenter";
			// 
			// lbCostCenter
			// 
			resources.ApplyResources(this.lbCostCenter, "lbCostCenter");
			this.lbCostCenter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lbCostCenter.FormattingEnabled = true;
			this.lbCostCenter.Name = "lbCostCenter";
			this.lbCostCenter.Sorted = true;
			this.lbCostCenter.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lbCostCenter_ItemCheck);
			this.lbCostCenter.VisibleChanged += new System.EventHandler(this.lbCostCenter_VisibleChanged);
			// 
			// pictureBox1
			// 
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// HouseholdNavigation
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.lbCostCenter);
			this.Controls.Add(this.lblCostCenter);
			this.Controls.Add(this.treeView1);
			this.Controls.Add(this.pictureBox1);
			this.Name = "HouseholdNavigation";
			this.Load += new System.EventHandler(this.HouseholdNavigation_Load);
			this.SizeChanged += new System.EventHandler(this.HouseholdNavigation_SizeChanged);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
