namespace ZalroRix.PaymentComponents.PCConfig.Controls
{
	public partial class UserListPanel
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ImageList imageList2;
		private ZalroRix.Shared.GUI.Controls.OLVColumn olvUser;
		private ZalroRix.Shared.GUI.Controls.OLVColumn olvDescription;
		private ZalroRix.Shared.GUI.Controls.OLVColumn olvContracts;
		private ZalroRix.Shared.GUI.Controls.OLVColumn olvMandators;
		private ZalroRix.Shared.GUI.Controls.OLVColumn olvAdmin;
		private ZalroRix.Shared.GUI.Controls.OLVColumn olvCloud;
		private ZalroRix.Shared.GUI.Controls.OLVColumn olvGoogleAuthenticator;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserListPanel));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.imageList2 = new System.Windows.Forms.ImageList(this.components);
			this.olvUser = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvDescription = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvContracts = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvMandators = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvAdmin = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvCloud = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvGoogleAuthenticator = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).BeginInit();
			this.SuspendLayout();
			// 
			// panelTitle1
			// 
			resources.ApplyResources(this.panelTitle1, "panelTitle1");
			// 
			// listViewDataSet
			// 
			this.listViewDataSet.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvUser,
            this.olvDescription,
            this.olvContracts,
            this.olvMandators,
            this.olvAdmin,
            this.olvGoogleAuthenticator,
            this.olvCloud});
			this.listViewDataSet.OwnerDraw = true;
			resources.ApplyResources(this.listViewDataSet, "listViewDataSet");
			this.listViewDataSet.Tag = "UserListView";
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "user.png");
			// 
			// imageList2
			// 
			this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
			this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList2.Images.SetKeyName(0, "user_32.png");
			// 
			// olvUser
			// 
			this.olvUser.AspectName = "User";
			this.olvUser.Tag = "User";
			resources.ApplyResources(this.olvUser, "olvUser");
			// 
			// olvDescription
			// 
			this.olvDescription.AspectName = "Description";
			this.olvDescription.Tag = "Description";
			resources.ApplyResources(this.olvDescription, "olvDescription");
			// 
			// olvContracts
			// 
			this.olvContracts.AspectName = "Contracts";
			this.olvContracts.Tag = "Contracts";
			resources.ApplyResources(this.olvContracts, "olvContracts");
			// 
			// olvMandators
			// 
			this.olvMandators.AspectName = "Mandators";
			this.olvMandators.Tag = "Mandators";
			resources.ApplyResources(this.olvMandators, "olvMandators");
			// 
			// olvAdmin
			// 
			this.olvAdmin.AspectName = "Admin";
			this.olvAdmin.Tag = "Admin";
			resources.ApplyResources(this.olvAdmin, "olvAdmin");
			// 
			// olvCloud
			// 
			this.olvCloud.AspectName = "Cloud";
			this.olvCloud.Tag = "Cloud";
			resources.ApplyResources(this.olvCloud, "olvCloud");
			// 
			// olvGoogleAuthenticator
			// 
			this.olvGoogleAuthenticator.AspectName = "GoogleAuthenticator";
			this.olvGoogleAuthenticator.Tag = "GoogleAuthenticator";
			resources.ApplyResources(this.olvGoogleAuthenticator, "olvGoogleAuthenticator");
			// 
			// UserListPanel
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "UserListPanel";
			this.Controls.SetChildIndex(this.panelTitle1, 0);
			this.Controls.SetChildIndex(this.listViewDataSet, 0);
			((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
