using System.ComponentModel;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Controls;

namespace ZalroRix.PaymentComponents.PCConfig.Controls
{
    partial class ContractListPanel 
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private IContainer components = null;
        private ImageList imageList1;
        private ImageList imageList2;
        private OLVColumn olvContract;
        private OLVColumn olvBank;
        private OLVColumn olvUsers;
        private OLVColumn olvMandators;
        private ToolStripMenuItem CNEW;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem CEDIT;
        private ToolStripMenuItem CDELETE;
        private OLVColumn olvIsoFlag;
        
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContractListPanel));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.olvContract = new OLVColumn();
            this.olvBank = new OLVColumn();
            this.olvUsers = new OLVColumn();
            this.olvMandators = new OLVColumn();
            this.CNEW = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.CEDIT = new System.Windows.Forms.ToolStripMenuItem();
            this.CDELETE = new System.Windows.Forms.ToolStripMenuItem();
            this.olvIsoFlag = new OLVColumn();
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTitle1
            // 
            resources.ApplyResources(this.panelTitle1, "panelTitle1");
            // 
            // listViewDataSet
            // 
            this.listViewDataSet.CausesValidation = false;
            this.listViewDataSet.Columns.AddRange(new ColumnHeader[] {
            this.olvContract,
            this.olvBank,
            this.olvUsers,
            this.olvMandators,
            this.olvIsoFlag});
            this.listViewDataSet.MultiSelect = false;
            this.listViewDataSet.Tag = "ContractListView";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "ebanking_vertraege.png");
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "contract32.png");
            // 
            // olvContract
            // 
            this.olvContract.AspectName = "Contract";
            this.olvContract.Tag = "Contract";
            resources.ApplyResources(this.olvContract, "olvContract");
            // 
            // olvBank
            // 
            this.olvBank.AspectName = "Bank";
            this.olvBank.Tag = "Bank";
            resources.ApplyResources(this.olvBank, "olvBank");
            // 
            // olvUsers
            // 
            this.olvUsers.AspectName = "Users";
            this.olvUsers.Tag = "Users";
            resources.ApplyResources(this.olvUsers, "olvUsers");
            // 
            // olvMandators
            // 
            this.olvMandators.AspectName = "Mandators";
            this.olvMandators.Tag = "Mandators";
            resources.ApplyResources(this.olvMandators, "olvMandators");
            // 
            // CNEW
            // 
            this.CNEW.Image = ((System.Drawing.Image)(ZalroRix.Shared.Core.Images.page_add));
            this.CNEW.Name = "CNEW";
            resources.ApplyResources(this.CNEW, "CNEW");
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // CEDIT
            // 
            this.CEDIT.Image = ((System.Drawing.Image)(ZalroRix.Shared.Core.Images.page_white_edit));
            this.CEDIT.Name = "CEDIT";
            resources.ApplyResources(this.CEDIT, "CEDIT");
            // 
            // CDELETE
            // 
            this.CDELETE.Image = ((System.Drawing.Image)(ZalroRix.Shared.Core.Images.page_del));
            this.CDELETE.Name = "CDELETE";
            resources.ApplyResources(this.CDELETE, "CDELETE");
            // 
            // olvIsoFlag
            // 
            this.olvIsoFlag.AspectName = "IsoFlag";
            this.olvIsoFlag.Tag = "IsoFlag";
            resources.ApplyResources(this.olvIsoFlag, "olvIsoFlag");
            // 
            // ContractListPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ContractListPanel";
            this.Tag = "ContractListView";
            this.Controls.SetChildIndex(this.panelTitle1, 0);
            this.Controls.SetChildIndex(this.listViewDataSet, 0);
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
