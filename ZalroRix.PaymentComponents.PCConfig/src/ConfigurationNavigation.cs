/*
 * Provides the tree panel for the configuration area. The fixed nodes come from resources.
 * ReloadCCItems adds one child tagged "DynamicNode" under nodeSettings for each loaded component
 * the user may see, after first removing the ones from the previous run. Selecting a node calls
 * the matching Show method on the ConfigurationView and raises an event, which ConfigurationButton
 * turns into a host signal. BeforeSelect and Activate restrict the nodeUsers branch by permission
 * and by admin status.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.Core.Init;

namespace ZalroRix.PaymentComponents.PCConfig
{
	/// <summary>
	/// Configuration navigation
	/// </summary>
	[ToolboxItem(false)]
	public class ConfigurationNavigation : UserControl
	{
		private ConfigurationView pView;
		/// <summary>
		/// Holds the same list object as ConfigurationButton.CCItems, so changes made there are
		/// visible here.
		/// </summary>
		private ArrayList ccItems;

        /// <summary>
        /// Set after the first Load. ConfigurationButton.ReloadComponent checks it so that a reload
        /// on the UI thread is skipped until the tree has been filled.
        /// </summary>
        private bool navigationIsLoaded;
        public bool NavigationIsLoaded
        {
            get { return navigationIsLoaded; }
            set { navigationIsLoaded = value; }
        }

		private System.ComponentModel.IContainer components;
		private ImageList imageList1;
		public TreeView treeView1;
		private PictureBox pictureBox1;
		private Panel panel1;
		private HelpProvider helpProvider;

		public event UserEventHandler UserClicked;
		public event ContractEventHandler ContractClicked;
		public event MandatorEventHandler MandatorClicked;
		public event AccountMandatorEventHandler AccountMandatorClicked;
		public event CommonPropertiesEventHandler CommonPropertiesClicked;
		public event ClientEventHandler ClientClicked;
		public event ConfigurationComponentEventHandler ConfigurationComponentClicked;

		/// <summary>
		/// 
		/// </summary>
		/// <param name="myButton"></param>
		/// <param name="myView"></param>
		public ConfigurationNavigation(ConfigurationButton myButton, ConfigurationView myView) {
			this.pView = myView;
			// required for Windows Form Designer support	
			InitializeComponent();
			// get cc items
			ccItems = myButton.CCItems;
		}

		#region EventHandler


		private void ConfigurationNavigation_Load(object sender, EventArgs e) {
			ReloadCCItems();	
            navigationIsLoaded = true;
		}

		/// <summary>
		/// Reload sub-controls
		/// </summary>
		public void ReloadCCItems() {

			TreeNode node;

			// Permissions
			bool userHasAccountsPermission = MandatorUserPermission.PermissionGranted(ComponentPermission.ReadAccountDownloads);
			bool userHasPaymentsPermission = MandatorUserPermission.PermissionGranted(ComponentPermission.ReadPayments);
			bool userHasEDocCenterPermission = MandatorUserPermission.PermissionGranted(ComponentPermission.OpenEdoccenter);


			// delete old
			TreeNode settingsNode = this.treeView1.Nodes["nodeSettings"];
			List<TreeNode> removeNodes = new List<TreeNode>();
			foreach (TreeNode settingsSubNode in settingsNode.Nodes) {
				if ("DynamicNode".Equals(settingsSubNode.Tag)) {
					removeNodes.Add(settingsSubNode);
				}
			}
			foreach (TreeNode removeNode in removeNodes) {
				removeNode.Remove();
			}

            // remove wingman menu when not enabled
            TreeNode nodeManageClients = this.treeView1.Nodes["nodeUsers"].Nodes["nodeManageClients"];
            if ( !(UserContext.Instance.IsEnabled(Feature.WingmanMenu)) && nodeManageClients != null)
            {
                nodeManageClients.Remove();
            }

			// add ccitems
			foreach ( IConfigurationComponent item in ccItems ) {
				if (item.GetComponentName() == "PAYMENTS" && !userHasPaymentsPermission)
				{
					continue;
				}
				if (item.GetComponentName() == "ACCOUNTS" && !userHasAccountsPermission)
				{
					continue;
				}
				if (item.GetComponentName() == "EDOCCENTER" && !userHasEDocCenterPermission)
				{
					continue;
				}

                node = new TreeNode(item.GetTreeLeafText());
                // Images.Add returns the index of the newly appended icon, and both the normal and
                // selected image indexes use it.
                node.ImageIndex = this.treeView1.ImageList.Images.Add(item.GetTreeLeafIcon(), Color.Transparent);
                node.SelectedImageIndex = node.ImageIndex;
				// AfterSelect finds the component for a clicked node by comparing this name with
				// GetComponentName.
				node.Name = item.GetComponentName();
				node.Tag = "DynamicNode";
				settingsNode.Nodes.Add(node);
			}

			treeView1.ExpandAll();

			// Setting SelectedNode fires AfterSelect, so after each reload the view shows the
			// common properties.
			treeView1.SelectedNode = treeView1.Nodes["nodeSettings"].Nodes["nodeCommon"];
			
		}

        /// <summary>
		/// selects a named node in the ConfigMenu
		/// </summary>
		/// <param name="nodeName"></param>
		public TreeNode SelectNode(string nodeName)
        {
            // Searches all levels and selects the first match, which goes through BeforeSelect and
            // AfterSelect. It returns SelectedNode rather than the match, so if BeforeSelect
            // cancels, the node that was already selected is returned.
            TreeNode[] foundTreeNodes = this.treeView1.Nodes.Find(nodeName, true);

            if (foundTreeNodes.Length > 0)
            {
                this.treeView1.SelectedNode = foundTreeNodes[0];
                return this.treeView1.SelectedNode;
            }
            else
            {
                return null;
            }

		}


		/// <summary>
		/// node after select
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void treeView1_AfterSelect(object sender, TreeViewEventArgs e) {

            System.Drawing.Image zalroRixImage = InitEnvironment.GetProductResource(InitEnvironment.ProductImage.ZalroRixStartImage);

            if (e.Node.Name == "nodeContract") {
                pictureBox1.Image = zalroRixImage;
                pView.ShowContracts();

                if (ContractClicked != null) {
					ContractClicked();
				}
			} else if (e.Node.Name == "nodeUser") {
                pictureBox1.Image = zalroRixImage;
                pView.ShowUsers();

				if (UserClicked != null) {
					UserClicked();
				}

			} else if (e.Node.Name == "nodeMandant") {
                pictureBox1.Image = zalroRixImage;
				pView.ShowMandators();

				if (MandatorClicked != null) {
					MandatorClicked();
				}

			} else if (e.Node.Name == "nodeAccountMandator") {
                pictureBox1.Image = zalroRixImage;
				pView.ShowAccountMandators();

				if (AccountMandatorClicked != null) {
					AccountMandatorClicked();
				}

			} else if (e.Node.Name == "nodeCommon") {
                pictureBox1.Image = zalroRixImage;
				pView.ShowCommonProperties();

				if (CommonPropertiesClicked != null) {
					CommonPropertiesClicked();
				}

			} else if (e.Node.Name == "nodeManageClients") {

                pictureBox1.Image = zalroRixImage;
				pView.ShowClients();

				if (ClientClicked != null) {
					ClientClicked();
				}
			} else {

				// Any other name is matched against the components, and the view picks its page by
				// the Name of the component's properties panel. A node that matches nothing, such
				// as a group node, only resets the picture.
				foreach (IConfigurationComponent item in ccItems) {
					if ( e.Node.Name == item.GetComponentName() ) {
						pictureBox1.Image = item.GetNavigationImage();
						pView.ShowConfigurationComponent(item.GetPropertiesPanel().Name);
						if (ConfigurationComponentClicked != null) {
							ConfigurationComponentClicked(item.GetComponentName());
						}
						return;
					}
				}
                pictureBox1.Image = zalroRixImage;
			}

		}

		/// <summary>
		/// node before select
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void treeView1_BeforeSelect(object sender, TreeViewCancelEventArgs e) {
			// Only nodeUsers and its direct children are checked. Without the permission, the
			// selection is cancelled and the old node stays selected.
			e.Cancel = false;
			if (e.Node == treeView1.Nodes["nodeUsers"] || e.Node.Parent == treeView1.Nodes["nodeUsers"]) {
				if (!MandatorUserPermission.PermissionGranted(ComponentPermission.ChangeContractssData, Strings.String63)) {
					e.Cancel = true;
				}
			}
		}

		#endregion

		/// <summary>
		/// For non-admins, selection moves to nodeCommon and the users branch is collapsed and
		/// greyed, though BeforeSelect alone decides whether those nodes can be selected. For
		/// admins, the branch takes nodeSettings' colour. Either way, focus then moves to the tree.
		/// </summary>
		public void Activate() {
			// forbid when not admin
			if ( !UserContext.Instance.UserIsAdmin ) {
				this.treeView1.SelectedNode = this.treeView1.Nodes["nodeSettings"].Nodes["nodeCommon"];
				this.treeView1.Nodes["nodeUsers"].Collapse();
				this.treeView1.Nodes["nodeUsers"].ForeColor = Color.LightGray;
				foreach (TreeNode node in this.treeView1.Nodes["nodeUsers"].Nodes) {
					node.ForeColor = Color.LightGray;
				}
			} else {
				this.treeView1.Nodes["nodeUsers"].ForeColor = this.treeView1.Nodes["nodeSettings"].ForeColor;
				foreach (TreeNode node in this.treeView1.Nodes["nodeUsers"].Nodes) {
					node.ForeColor = this.treeView1.Nodes["nodeSettings"].ForeColor;
				}
			}

			treeView1.Select();
		}

		private void panel1_SizeChanged(object sender, EventArgs e) {
			// Keeps the picture square by setting its height to its width.
			pictureBox1.Size = new Size(pictureBox1.Size.Width, pictureBox1.Size.Width);
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigurationNavigation));
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// treeView1
			// 
			this.treeView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.treeView1, "treeView1");
			this.treeView1.HideSelection = false;
			this.treeView1.ImageList = this.imageList1;
			this.treeView1.ItemHeight = 20;
			this.treeView1.Name = "treeView1";
			this.treeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("treeView1.Nodes"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("treeView1.Nodes1")))});
			this.treeView1.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView1_BeforeSelect);
			this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "ebanking_vertraege.png");
			this.imageList1.Images.SetKeyName(1, "user.png");
			this.imageList1.Images.SetKeyName(2, "mand16.png");
			this.imageList1.Images.SetKeyName(3, "konfiguration_16x16.png");
			this.imageList1.Images.SetKeyName(4, "config1.png");
			this.imageList1.Images.SetKeyName(5, "zugriffsrechte.png");
			this.imageList1.Images.SetKeyName(6, "konten_24x24.png");
			this.imageList1.Images.SetKeyName(7, "Display032.png");
			// 
			// pictureBox1
			// 
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Image = global::ZalroRix.Shared.Core.Images.mandant;
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.pictureBox1);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			this.panel1.SizeChanged += new System.EventHandler(this.panel1_SizeChanged);
			// 
			// ConfigurationNavigation
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.BackgroundImage = global::ZalroRix.Shared.Core.Images.mandant;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.treeView1);
			this.Name = "ConfigurationNavigation";
			this.Load += new System.EventHandler(this.ConfigurationNavigation_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

	}
}
