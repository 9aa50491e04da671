namespace ZalroRix.Shared.GUI.Controls
{
    partial class ClientListPanel
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClientListPanel));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.olvClientName = new BrightIdeasSoftware.OLVColumn();
            this.olvLastAccessTime = new BrightIdeasSoftware.OLVColumn();
            this.olvUserName = new BrightIdeasSoftware.OLVColumn();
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
            this.olvClientName,
            this.olvLastAccessTime,
            this.olvUserName});
            this.listViewDataSet.OwnerDraw = true;
            resources.ApplyResources(this.listViewDataSet, "listViewDataSet");
            this.listViewDataSet.Tag = "UserListView";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Display032.png");
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "Display032.png");
            // 
            // olvClientName
            // 
            this.olvClientName.AspectName = "Client";
            this.olvClientName.Tag = "Client";
            resources.ApplyResources(this.olvClientName, "olvClientName");
            // 
            // olvLastAccessTime
            // 
            this.olvLastAccessTime.AspectName = "AccessTime";
            this.olvLastAccessTime.Tag = "AccessTime";
            resources.ApplyResources(this.olvLastAccessTime, "olvLastAccessTime");
            // 
            // olvUserName
            // 
            this.olvUserName.AspectName = "UserName";
            this.olvUserName.Tag = "UserName";
            resources.ApplyResources(this.olvUserName, "olvUserName");
            // 
            // ClientListPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ClientListPanel";
            this.Controls.SetChildIndex(this.panelTitle1, 0);
            this.Controls.SetChildIndex(this.listViewDataSet, 0);
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ImageList imageList2;
        private BrightIdeasSoftware.OLVColumn olvClientName;
        private BrightIdeasSoftware.OLVColumn olvLastAccessTime;
        private BrightIdeasSoftware.OLVColumn olvUserName;
    }
}
