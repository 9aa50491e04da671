namespace ZalroRix.PaymentComponents.PCAccounts.Forms
{
    partial class DlgAssignCategorySummary
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgAssignCategorySummary));
            this.label1 = new System.Windows.Forms.Label();
            this.listViewDataSet = new ZalroRix.Shared.GUI.Controls.DataListView();
            this.olvBookingDate = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvBookingText = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvAmount = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvType = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvCategory = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvCategoryAmount = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvComment = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.label2 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.label5 = new System.Windows.Forms.Label();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.label6 = new System.Windows.Forms.Label();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.label7 = new System.Windows.Forms.Label();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.btnAttach = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnDetach = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnRoule = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.chbFilter = new System.Windows.Forms.CheckBox();
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnOk = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.bgwExecute = new System.ComponentModel.BackgroundWorker();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.customPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.customPanel.Controls.Add(this.vScrollBar1);
            this.customPanel.Controls.Add(this.btnRoule);
            this.customPanel.Controls.Add(this.chbFilter);
            this.customPanel.Controls.Add(this.btnDetach);
            this.customPanel.Controls.Add(this.label7);
            this.customPanel.Controls.Add(this.btnAttach);
            this.customPanel.Controls.Add(this.pictureBox5);
            this.customPanel.Controls.Add(this.label6);
            this.customPanel.Controls.Add(this.pictureBox4);
            this.customPanel.Controls.Add(this.label5);
            this.customPanel.Controls.Add(this.pictureBox3);
            this.customPanel.Controls.Add(this.label4);
            this.customPanel.Controls.Add(this.pictureBox2);
            this.customPanel.Controls.Add(this.label3);
            this.customPanel.Controls.Add(this.pictureBox1);
            this.customPanel.Controls.Add(this.label2);
            this.customPanel.Controls.Add(this.listViewDataSet);
            this.customPanel.Controls.Add(this.label1);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // listViewDataSet
            // 
            this.listViewDataSet.AlternateRowBackColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.listViewDataSet, "listViewDataSet");
            this.listViewDataSet.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvBookingDate,
            this.olvBookingText,
            this.olvAmount,
            this.olvType,
            this.olvCategory,
            this.olvCategoryAmount,
            this.olvComment});
            this.listViewDataSet.DataSource = null;
            this.listViewDataSet.EmptyListMsgFont = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listViewDataSet.EnableQuickSearch = false;
            this.listViewDataSet.FullRowSelect = true;
            this.listViewDataSet.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewDataSet.HideSelection = false;
            this.listViewDataSet.Name = "listViewDataSet";
            this.listViewDataSet.OwnerDraw = true;
            this.listViewDataSet.ShowGroups = false;
            this.listViewDataSet.Tag = "";
            this.listViewDataSet.UseAlternatingBackColors = true;
            this.listViewDataSet.UseCompatibleStateImageBehavior = false;
            this.listViewDataSet.View = System.Windows.Forms.View.Details;
            this.listViewDataSet.SelectionChanged += new System.EventHandler(this.listViewDataSet_SelectionChanged);
            this.listViewDataSet.DoubleClick += new System.EventHandler(this.listViewDataSet_DoubleClick);
            // 
            // olvBookingDate
            // 
            this.olvBookingDate.AspectName = "BookingDate";
            this.olvBookingDate.AspectToStringFormat = "{0:d}";
            this.olvBookingDate.Tag = "BookingDate";
            resources.ApplyResources(this.olvBookingDate, "olvBookingDate");
            // 
            // olvBookingText
            // 
            this.olvBookingText.AspectName = "BookingText";
            this.olvBookingText.Tag = "BookingText";
            resources.ApplyResources(this.olvBookingText, "olvBookingText");
            // 
            // olvAmount
            // 
            this.olvAmount.AspectName = "Amount";
            this.olvAmount.Tag = "Amount";
            resources.ApplyResources(this.olvAmount, "olvAmount");
            // 
            // olvType
            // 
            this.olvType.AspectName = null;
            this.olvType.Tag = "Type";
            resources.ApplyResources(this.olvType, "olvType");
            // 
            // olvCategory
            // 
            this.olvCategory.AspectName = null;
            this.olvCategory.Tag = "Category";
            resources.ApplyResources(this.olvCategory, "olvCategory");
            // 
            // olvCategoryAmount
            // 
            this.olvCategoryAmount.AspectName = null;
            this.olvCategoryAmount.Tag = "CategoryAmount";
            resources.ApplyResources(this.olvCategoryAmount, "olvCategoryAmount");
            // 
            // olvComment
            // 
            this.olvComment.AspectName = null;
            this.olvComment.Tag = "Comm";
            resources.ApplyResources(this.olvComment, "olvComment");
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // pictureBox3
            // 
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // pictureBox4
            // 
            resources.ApplyResources(this.pictureBox4, "pictureBox4");
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.TabStop = false;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // pictureBox5
            // 
            resources.ApplyResources(this.pictureBox5, "pictureBox5");
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.TabStop = false;
            // 
            // btnAttach
            // 
            resources.ApplyResources(this.btnAttach, "btnAttach");
            this.btnAttach.Name = "btnAttach";
            this.btnAttach.Click += new System.EventHandler(this.btnAttach_Click);
            // 
            // btnDetach
            // 
            resources.ApplyResources(this.btnDetach, "btnDetach");
            this.btnDetach.Name = "btnDetach";
            this.btnDetach.Click += new System.EventHandler(this.btnDetach_Click);
            // 
            // btnRoule
            // 
            resources.ApplyResources(this.btnRoule, "btnRoule");
            this.btnRoule.Name = "btnRoule";
            this.btnRoule.Click += new System.EventHandler(this.btnRoule_Click);
            // 
            // chbFilter
            // 
            resources.ApplyResources(this.chbFilter, "chbFilter");
            this.chbFilter.Name = "chbFilter";
            this.chbFilter.UseVisualStyleBackColor = true;
            this.chbFilter.CheckedChanged += new System.EventHandler(this.chbFilter_CheckedChanged);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // bgwExecute
            // 
            this.bgwExecute.WorkerReportsProgress = true;
            this.bgwExecute.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwExecute_DoWork);
            this.bgwExecute.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwExecute_ProgressChanged);
            this.bgwExecute.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwExecute_RunWorkerCompleted);
            // 
            // vScrollBar1
            // 
            resources.ApplyResources(this.vScrollBar1, "vScrollBar1");
            this.vScrollBar1.Name = "vScrollBar1";
            // 
            // DlgAssignCategorySummary
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ControlBox = false;
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.HelpButton = true;
            this.MaximizeBox = true;
            this.Name = "DlgAssignCategorySummary";
            this.Load += new System.EventHandler(this.DlgAttachCategorySummary_Load);
            this.Shown += new System.EventHandler(this.DlgAssignCategoriySummary_Shown);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private ZalroRix.Shared.GUI.Controls.DataListView listViewDataSet;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvBookingDate;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvBookingText;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvAmount;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvCategory;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvComment;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvCategoryAmount;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvType;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.PictureBox pictureBox5;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnAttach;
        private System.Windows.Forms.CheckBox chbFilter;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnRoule;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnDetach;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnOk;
        private System.ComponentModel.BackgroundWorker bgwExecute;
        private System.Windows.Forms.VScrollBar vScrollBar1;
    }
}
