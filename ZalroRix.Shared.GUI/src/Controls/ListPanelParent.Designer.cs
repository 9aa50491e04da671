using System.ComponentModel;
using System.Windows.Forms;
using ZalroRix.Shared.GUI.Controls.Panels;

namespace ZalroRix.Shared.GUI.Controls
{
    public partial class ListPanelParent
    {
        private IContainer components;
        protected PanelTitle panelTitle1;
        protected DataListView listViewDataSet;
        protected ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem CNEW;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem CEDIT;
        private ToolStripMenuItem CDELETE;

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ListPanelParent));
            this.panelTitle1 = new ZalroRix.Shared.GUI.Controls.Panels.PanelTitle();
            this.listViewDataSet = new DataListView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.CNEW = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.CEDIT = new System.Windows.Forms.ToolStripMenuItem();
            this.CDELETE = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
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
            // listViewDataSet
            // 
            this.listViewDataSet.AllowColumnReorder = true;
            this.listViewDataSet.AlternateRowBackColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.listViewDataSet, "listViewDataSet");
            this.listViewDataSet.ContextMenuStrip = this.contextMenuStrip1;
            this.listViewDataSet.DataSource = null;
            this.listViewDataSet.EmptyListMsgFont = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listViewDataSet.FullRowSelect = true;
            this.listViewDataSet.HideSelection = false;
            this.listViewDataSet.Name = "listViewDataSet";
            this.listViewDataSet.ShowGroups = false;
            this.listViewDataSet.ShowImagesOnSubItems = true;
            this.listViewDataSet.ShowItemCountOnGroups = true;
            this.listViewDataSet.ShowItemToolTips = true;
            this.listViewDataSet.UseCompatibleStateImageBehavior = false;
            this.listViewDataSet.View = System.Windows.Forms.View.Details;
            this.listViewDataSet.SelectionChanged += new System.EventHandler(this.listViewDataSet_SelectionChanged);
            this.listViewDataSet.DeletePressed += new ObjectListView.DeletePressedHandler(this.listViewDataSet_DeletePressed);
            this.listViewDataSet.DoubleClick += new System.EventHandler(this.listViewDataSet_DoubleClick);
            this.listViewDataSet.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewDataSet_KeyDown);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.CNEW, this.toolStripSeparator1, this.CEDIT, this.CDELETE });
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            this.contextMenuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);
            // 
            // CNEW
            // 
            this.CNEW.Image = Images.page_add;
            this.CNEW.Name = "CNEW";
            resources.ApplyResources(this.CNEW, "CNEW");
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // CEDIT
            // 
            this.CEDIT.Image = Images.page_white_edit;
            this.CEDIT.Name = "CEDIT";
            resources.ApplyResources(this.CEDIT, "CEDIT");
            // 
            // CDELETE
            // 
            this.CDELETE.Image = Images.page_del;
            this.CDELETE.Name = "CDELETE";
            resources.ApplyResources(this.CDELETE, "CDELETE");
            // 
            // ListPanelParent
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listViewDataSet);
            this.Controls.Add(this.panelTitle1);
            this.Name = "ListPanelParent";
            this.Load += new System.EventHandler(this.ListPanel_Load);
            this.VisibleChanged += new System.EventHandler(this.ListPanelParent_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
