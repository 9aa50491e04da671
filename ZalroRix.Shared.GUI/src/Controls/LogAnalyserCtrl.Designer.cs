namespace ZalroRix.Shared.GUI.Controls
{
    partial class LogAnalyserCtrl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.ListView lvLogFiles;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Panel panelMessages;
        private System.Windows.Forms.ListView lvMessages;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.GroupBox gbFilter;
        private GlassButton pbUpdate;
        private System.Windows.Forms.NumericUpDown tbMaxRows;
        private System.Windows.Forms.Label lbMax;
        private System.Windows.Forms.Label lbLogLevel;
        private System.Windows.Forms.ComboBox cbLogLevel;
        private System.Windows.Forms.Label lbDateFrom;
        private System.Windows.Forms.Label lbDateTo;
        private System.Windows.Forms.DateTimePicker dateTo;
        private System.Windows.Forms.DateTimePicker dateFrom;
        private GlassButton pbSendLogFile;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbLogType;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.TextBox tbStackTrace;
        private System.Windows.Forms.Label lbStackTrace;
        private System.Windows.Forms.ColumnHeader columnHeader7;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogAnalyserCtrl));
            this.panelTop = new System.Windows.Forms.Panel();
            this.lvLogFiles = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.panelMessages = new System.Windows.Forms.Panel();
            this.pbSendLogFile = new GlassButton();
            this.lvMessages = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.gbFilter = new System.Windows.Forms.GroupBox();
            this.tbStackTrace = new System.Windows.Forms.TextBox();
            this.tbMaxRows = new System.Windows.Forms.NumericUpDown();
            this.pbUpdate = new GlassButton();
            this.lbStackTrace = new System.Windows.Forms.Label();
            this.lbMax = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lbLogLevel = new System.Windows.Forms.Label();
            this.cbLogType = new System.Windows.Forms.ComboBox();
            this.cbLogLevel = new System.Windows.Forms.ComboBox();
            this.lbDateFrom = new System.Windows.Forms.Label();
            this.lbDateTo = new System.Windows.Forms.Label();
            this.dateTo = new System.Windows.Forms.DateTimePicker();
            this.dateFrom = new System.Windows.Forms.DateTimePicker();
            this.panelTop.SuspendLayout();
            this.panelMessages.SuspendLayout();
            this.gbFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbMaxRows)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.lvLogFiles);
            resources.ApplyResources(this.panelTop, "panelTop");
            this.panelTop.Name = "panelTop";
            // 
            // lvLogFiles
            // 
            this.lvLogFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader5});
            resources.ApplyResources(this.lvLogFiles, "lvLogFiles");
            this.lvLogFiles.FullRowSelect = true;
            this.lvLogFiles.HideSelection = false;
            this.lvLogFiles.MultiSelect = false;
            this.lvLogFiles.Name = "lvLogFiles";
            this.lvLogFiles.UseCompatibleStateImageBehavior = false;
            this.lvLogFiles.View = System.Windows.Forms.View.Details;
            this.lvLogFiles.SelectedIndexChanged += new System.EventHandler(this.OnLogFilesSelectedIndexChanged);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader5
            // 
            resources.ApplyResources(this.columnHeader5, "columnHeader5");
            // 
            // panelMessages
            // 
            this.panelMessages.Controls.Add(this.pbSendLogFile);
            this.panelMessages.Controls.Add(this.lvMessages);
            this.panelMessages.Controls.Add(this.gbFilter);
            resources.ApplyResources(this.panelMessages, "panelMessages");
            this.panelMessages.Name = "panelMessages";
            // 
            // pbSendLogFile
            // 
            resources.ApplyResources(this.pbSendLogFile, "pbSendLogFile");
            this.pbSendLogFile.Name = "pbSendLogFile";
            this.pbSendLogFile.Click += new System.EventHandler(this.OnSendLogFileClick);
            // 
            // lvMessages
            // 
            resources.ApplyResources(this.lvMessages, "lvMessages");
            this.lvMessages.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader6,
            this.columnHeader4,
            this.columnHeader7});
            this.lvMessages.FullRowSelect = true;
            this.lvMessages.HideSelection = false;
            this.lvMessages.Name = "lvMessages";
            this.lvMessages.ShowItemToolTips = true;
            this.lvMessages.UseCompatibleStateImageBehavior = false;
            this.lvMessages.View = System.Windows.Forms.View.Details;
            this.lvMessages.DoubleClick += new System.EventHandler(this.OnMessagesDoubleClick);
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // columnHeader6
            // 
            resources.ApplyResources(this.columnHeader6, "columnHeader6");
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // columnHeader7
            // 
            resources.ApplyResources(this.columnHeader7, "columnHeader7");
            // 
            // gbFilter
            // 
            resources.ApplyResources(this.gbFilter, "gbFilter");
            this.gbFilter.Controls.Add(this.tbStackTrace);
            this.gbFilter.Controls.Add(this.tbMaxRows);
            this.gbFilter.Controls.Add(this.pbUpdate);
            this.gbFilter.Controls.Add(this.lbStackTrace);
            this.gbFilter.Controls.Add(this.lbMax);
            this.gbFilter.Controls.Add(this.label1);
            this.gbFilter.Controls.Add(this.lbLogLevel);
            this.gbFilter.Controls.Add(this.cbLogType);
            this.gbFilter.Controls.Add(this.cbLogLevel);
            this.gbFilter.Controls.Add(this.lbDateFrom);
            this.gbFilter.Controls.Add(this.lbDateTo);
            this.gbFilter.Controls.Add(this.dateTo);
            this.gbFilter.Controls.Add(this.dateFrom);
            this.gbFilter.Name = "gbFilter";
            this.gbFilter.TabStop = false;
            // 
            // tbStackTrace
            // 
            resources.ApplyResources(this.tbStackTrace, "tbStackTrace");
            this.tbStackTrace.Name = "tbStackTrace";
            // 
            // tbMaxRows
            // 
            resources.ApplyResources(this.tbMaxRows, "tbMaxRows");
            this.tbMaxRows.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.tbMaxRows.Name = "tbMaxRows";
            // 
            // pbUpdate
            // 
            resources.ApplyResources(this.pbUpdate, "pbUpdate");
            this.pbUpdate.Name = "pbUpdate";
            this.pbUpdate.Click += new System.EventHandler(this.OnUpdateClick);
            // 
            // lbStackTrace
            // 
            resources.ApplyResources(this.lbStackTrace, "lbStackTrace");
            this.lbStackTrace.Name = "lbStackTrace";
            // 
            // lbMax
            // 
            resources.ApplyResources(this.lbMax, "lbMax");
            this.lbMax.Name = "lbMax";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lbLogLevel
            // 
            resources.ApplyResources(this.lbLogLevel, "lbLogLevel");
            this.lbLogLevel.Name = "lbLogLevel";
            // 
            // cbLogType
            // 
            this.cbLogType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLogType.FormattingEnabled = true;
            resources.ApplyResources(this.cbLogType, "cbLogType");
            this.cbLogType.Name = "cbLogType";
            // 
            // cbLogLevel
            // 
            this.cbLogLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLogLevel.FormattingEnabled = true;
            resources.ApplyResources(this.cbLogLevel, "cbLogLevel");
            this.cbLogLevel.Name = "cbLogLevel";
            // 
            // lbDateFrom
            // 
            resources.ApplyResources(this.lbDateFrom, "lbDateFrom");
            this.lbDateFrom.Name = "lbDateFrom";
            // 
            // lbDateTo
            // 
            resources.ApplyResources(this.lbDateTo, "lbDateTo");
            this.lbDateTo.Name = "lbDateTo";
            // 
            // dateTo
            // 
            this.dateTo.Checked = false;
            this.dateTo.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            resources.ApplyResources(this.dateTo, "dateTo");
            this.dateTo.Name = "dateTo";
            this.dateTo.ShowCheckBox = true;
            this.dateTo.ShowUpDown = true;
            // 
            // dateFrom
            // 
            this.dateFrom.Checked = false;
            this.dateFrom.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            resources.ApplyResources(this.dateFrom, "dateFrom");
            this.dateFrom.Name = "dateFrom";
            this.dateFrom.ShowCheckBox = true;
            this.dateFrom.ShowUpDown = true;
            // 
            // LogAnalyserCtrl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelMessages);
            this.Controls.Add(this.panelTop);
            this.Name = "LogAnalyserCtrl";
            this.Load += new System.EventHandler(this.OnLoad);
            this.panelTop.ResumeLayout(false);
            this.panelMessages.ResumeLayout(false);
            this.gbFilter.ResumeLayout(false);
            this.gbFilter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbMaxRows)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
