namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    partial class DlgExecutwelleTroList
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgExecutwelleTroList));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.label1 = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Type = new System.Windows.Forms.DataGridViewImageColumn();
            this.Beneficiary = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Currency = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Amount = new ZalroRix.Shared.GUI.Controls.TNumEditDataGridViewColumn();
            this.DueDate = new ZalroRix.Shared.GUI.Controls.CalendarColumn();
            this.Reference = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnAmount = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnDueDate = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.label2 = new System.Windows.Forms.Label();
            this.tbCommonAmount = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBBetrag();
            this.label3 = new System.Windows.Forms.Label();
            this.dtCommonDueDate = new System.Windows.Forms.DateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.tbCommonBooktext = new System.Windows.Forms.TextBox();
            this.btnBooktext = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.tbCommonMessage = new System.Windows.Forms.TextBox();
            this.btnMessage = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.label6 = new System.Windows.Forms.Label();
            this.customPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = System.Drawing.Color.LightSalmon;
            this.customPanel.Controls.Add(this.label6);
            this.customPanel.Controls.Add(this.btnMessage);
            this.customPanel.Controls.Add(this.tbCommonMessage);
            this.customPanel.Controls.Add(this.btnBooktext);
            this.customPanel.Controls.Add(this.tbCommonBooktext);
            this.customPanel.Controls.Add(this.label5);
            this.customPanel.Controls.Add(this.label4);
            this.customPanel.Controls.Add(this.dtCommonDueDate);
            this.customPanel.Controls.Add(this.dataGridView1);
            this.customPanel.Controls.Add(this.tbCommonAmount);
            this.customPanel.Controls.Add(this.label1);
            this.customPanel.Controls.Add(this.label3);
            this.customPanel.Controls.Add(this.label2);
            this.customPanel.Controls.Add(this.btnAmount);
            this.customPanel.Controls.Add(this.btnDueDate);
            this.helpProvider.SetShowHelp(this.customPanel, ((bool)(resources.GetObject("customPanel.ShowHelp"))));
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.helpProvider.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dataGridView1, "dataGridView1");
            this.dataGridView1.BackgroundColor = System.Drawing.Color.White;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Type,
            this.Beneficiary,
            this.Currency,
            this.Amount,
            this.DueDate,
            this.Reference,
            this.Column1,
            this.Column2});
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.ShowCellToolTips = false;
            this.helpProvider.SetShowHelp(this.dataGridView1, ((bool)(resources.GetObject("dataGridView1.ShowHelp"))));
            // 
            // Type
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            dataGridViewCellStyle1.NullValue = null;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.Type.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.Type, "Type");
            this.Type.Name = "Type";
            this.Type.ReadOnly = true;
            // 
            // Beneficiary
            // 
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            this.Beneficiary.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.Beneficiary, "Beneficiary");
            this.Beneficiary.Name = "Beneficiary";
            this.Beneficiary.ReadOnly = true;
            this.Beneficiary.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // Currency
            // 
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            this.Currency.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.Currency, "Currency");
            this.Currency.Name = "Currency";
            this.Currency.ReadOnly = true;
            // 
            // Amount
            // 
            this.Amount.AllowNegative = false;
            this.Amount.DecimalLength = 2;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle4.Format = "F2";
            this.Amount.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.Amount, "Amount");
            this.Amount.Name = "Amount";
            // 
            // DueDate
            // 
            resources.ApplyResources(this.DueDate, "DueDate");
            this.DueDate.Name = "DueDate";
            this.DueDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // Reference
            // 
            resources.ApplyResources(this.Reference, "Reference");
            this.Reference.MaxInputLength = 32;
            this.Reference.Name = "Reference";
            this.Reference.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // Column1
            // 
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            // 
            // Column2
            // 
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "idi_orange.png");
            this.imageList1.Images.SetKeyName(1, "idi_red.png");
            this.imageList1.Images.SetKeyName(2, "idi_ipi.ico");
            this.imageList1.Images.SetKeyName(3, "idi_utrag.ico");
            this.imageList1.Images.SetKeyName(4, "earth.png");
            this.imageList1.Images.SetKeyName(5, "schweiz.png");
            this.imageList1.Images.SetKeyName(6, "post16.png");
            this.imageList1.Images.SetKeyName(7, "GIP.png");
            this.imageList1.Images.SetKeyName(8, "BGI.png");
            this.imageList1.Images.SetKeyName(9, "PCA.png");
            this.imageList1.Images.SetKeyName(10, "ZA.png");
            this.imageList1.Images.SetKeyName(11, "wir.png");
            this.imageList1.Images.SetKeyName(12, "wird.png");
            this.imageList1.Images.SetKeyName(13, "Icon_QR_Code_16x16.png");
            // 
            // btnAmount
            // 
            resources.ApplyResources(this.btnAmount, "btnAmount");
            this.btnAmount.Name = "btnAmount";
            this.helpProvider.SetShowHelp(this.btnAmount, ((bool)(resources.GetObject("btnAmount.ShowHelp"))));
            this.btnAmount.Click += new System.EventHandler(this.btnAmount_Click);
            // 
            // btnDueDate
            // 
            resources.ApplyResources(this.btnDueDate, "btnDueDate");
            this.btnDueDate.Name = "btnDueDate";
            this.helpProvider.SetShowHelp(this.btnDueDate, ((bool)(resources.GetObject("btnDueDate.ShowHelp"))));
            this.btnDueDate.Click += new System.EventHandler(this.btnDueDate_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.helpProvider.SetShowHelp(this.btnOK, ((bool)(resources.GetObject("btnOK.ShowHelp"))));
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.helpProvider.SetShowHelp(this.btnCancel, ((bool)(resources.GetObject("btnCancel.ShowHelp"))));
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.helpProvider.SetShowHelp(this.label2, ((bool)(resources.GetObject("label2.ShowHelp"))));
            // 
            // tbCommonAmount
            // 
            this.tbCommonAmount.AllowNegative = false;
            resources.ApplyResources(this.tbCommonAmount, "tbCommonAmount");
            this.tbCommonAmount.AnzahlNachkommaStellen = 2;
            this.tbCommonAmount.Betrag = 0D;
            this.tbCommonAmount.BetragDecimal = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.tbCommonAmount.Name = "tbCommonAmount";
            this.helpProvider.SetShowHelp(this.tbCommonAmount, ((bool)(resources.GetObject("tbCommonAmount.ShowHelp"))));
            this.tbCommonAmount.Tag = "0.00";
            this.tbCommonAmount.TextChanged += new System.EventHandler(this.tbCommonAmount_TextChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.helpProvider.SetShowHelp(this.label3, ((bool)(resources.GetObject("label3.ShowHelp"))));
            // 
            // dtCommonDueDate
            // 
            resources.ApplyResources(this.dtCommonDueDate, "dtCommonDueDate");
            this.dtCommonDueDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtCommonDueDate.Name = "dtCommonDueDate";
            this.helpProvider.SetShowHelp(this.dtCommonDueDate, ((bool)(resources.GetObject("dtCommonDueDate.ShowHelp"))));
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            this.helpProvider.SetShowHelp(this.label4, ((bool)(resources.GetObject("label4.ShowHelp"))));
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            this.helpProvider.SetShowHelp(this.label5, ((bool)(resources.GetObject("label5.ShowHelp"))));
            // 
            // tbCommonBooktext
            // 
            resources.ApplyResources(this.tbCommonBooktext, "tbCommonBooktext");
            this.tbCommonBooktext.Name = "tbCommonBooktext";
            this.helpProvider.SetShowHelp(this.tbCommonBooktext, ((bool)(resources.GetObject("tbCommonBooktext.ShowHelp"))));
            // 
            // btnBooktext
            // 
            resources.ApplyResources(this.btnBooktext, "btnBooktext");
            this.btnBooktext.Name = "btnBooktext";
            this.helpProvider.SetShowHelp(this.btnBooktext, ((bool)(resources.GetObject("btnBooktext.ShowHelp"))));
            this.btnBooktext.Click += new System.EventHandler(this.btnBooktext_Click);
            // 
            // tbCommonMessage
            // 
            resources.ApplyResources(this.tbCommonMessage, "tbCommonMessage");
            this.tbCommonMessage.Name = "tbCommonMessage";
            this.helpProvider.SetShowHelp(this.tbCommonMessage, ((bool)(resources.GetObject("tbCommonMessage.ShowHelp"))));
            // 
            // btnMessage
            // 
            resources.ApplyResources(this.btnMessage, "btnMessage");
            this.btnMessage.Name = "btnMessage";
            this.helpProvider.SetShowHelp(this.btnMessage, ((bool)(resources.GetObject("btnMessage.ShowHelp"))));
            this.btnMessage.Click += new System.EventHandler(this.btnMessage_Click);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label6.Name = "label6";
            this.helpProvider.SetShowHelp(this.label6, ((bool)(resources.GetObject("label6.ShowHelp"))));
            // 
            // DlgExecutwelleTroList
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.HelpButton = true;
            this.Name = "DlgExecutwelleTroList";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.DlgExecutwelleTroList_Load);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ImageList imageList1;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnAmount;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnDueDate;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnOK;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;
        private System.Windows.Forms.DateTimePicker dtCommonDueDate;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private ZalroRix.Shared.GUI.Controls.TextBoxes.TBBetrag tbCommonAmount;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnMessage;
        private System.Windows.Forms.TextBox tbCommonMessage;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnBooktext;
        private System.Windows.Forms.TextBox tbCommonBooktext;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.DataGridViewImageColumn Type;
        private System.Windows.Forms.DataGridViewTextBoxColumn Beneficiary;
        private System.Windows.Forms.DataGridViewTextBoxColumn Currency;
        private ZalroRix.Shared.GUI.Controls.TNumEditDataGridViewColumn Amount;
        private ZalroRix.Shared.GUI.Controls.CalendarColumn DueDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn Reference;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.Label label6;
    }
}
