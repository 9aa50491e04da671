namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    partial class DlgPaymentSubmitWizard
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgPaymentSubmitWizard));
            this.wizardPages1 = new ZalroRix.Shared.GUI.Controls.Wizard.WizardPages();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.lblTotal = new System.Windows.Forms.Label();
            this.lblAnzahl = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.glassButton1 = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.label7 = new System.Windows.Forms.Label();
            this.tbImportFilename = new System.Windows.Forms.TextBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.cbIsoFile = new System.Windows.Forms.CheckBox();
            this.btnSearch = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.tbFilename = new System.Windows.Forms.TextBox();
            this.lblTransfer = new System.Windows.Forms.Label();
            this.cbTransfer = new System.Windows.Forms.CheckBox();
            this.lblFinanz = new System.Windows.Forms.Label();
            this.listBox2 = new System.Windows.Forms.ListBox();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.panelExpressIsoBank = new System.Windows.Forms.Panel();
            this.cbExpressIsoBank = new System.Windows.Forms.CheckBox();
            this.labelExpressHintIsoBank = new System.Windows.Forms.Label();
            this.panelSEPA = new System.Windows.Forms.Panel();
            this.panelSepaMehrfach = new System.Windows.Forms.Panel();
            this.rbYes = new System.Windows.Forms.RadioButton();
            this.label6 = new System.Windows.Forms.Label();
            this.rbNo = new System.Windows.Forms.RadioButton();
            this.panelSepaAusfuehrung = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.btnInfoPrio = new System.Windows.Forms.Button();
            this.rbNormal = new System.Windows.Forms.RadioButton();
            this.rbExpress = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.rbPrio = new System.Windows.Forms.RadioButton();
            this.lblAvis = new System.Windows.Forms.Label();
            this.cbAvis = new System.Windows.Forms.ComboBox();
            this.cbPain = new System.Windows.Forms.CheckBox();
            this.btnInfoIso = new System.Windows.Forms.Button();
            this.cbJournal = new System.Windows.Forms.CheckBox();
            this.cbArchive = new System.Windows.Forms.CheckBox();
            this.lblStartTotal = new System.Windows.Forms.Label();
            this.lblStartAnzahl = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.lblStartContract = new System.Windows.Forms.Label();
            this.lblContractTitle = new System.Windows.Forms.Label();
            this.lblStartBank = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.panelNonSEPA1 = new ZalroRix.PaymentComponents.PCPayments.Controls.PanelNonSEPA();
            this.btnBack = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnNext = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblSubTitle = new System.Windows.Forms.Label();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.customPanel.SuspendLayout();
            this.wizardPages1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.panelExpressIsoBank.SuspendLayout();
            this.panelSEPA.SuspendLayout();
            this.panelSepaMehrfach.SuspendLayout();
            this.panelSepaAusfuehrung.SuspendLayout();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = System.Drawing.SystemColors.ControlLight;
            this.customPanel.Controls.Add(this.lblSubTitle);
            this.customPanel.Controls.Add(this.lblTitle);
            this.helpProvider.SetShowHelp(this.customPanel, ((bool)(resources.GetObject("customPanel.ShowHelp"))));
            // 
            // helpProvider
            // 
            resources.ApplyResources(this.helpProvider, "helpProvider");
            // 
            // wizardPages1
            // 
            resources.ApplyResources(this.wizardPages1, "wizardPages1");
            this.wizardPages1.Controls.Add(this.tabPage1);
            this.wizardPages1.Controls.Add(this.tabPage3);
            this.wizardPages1.Controls.Add(this.tabPage2);
            this.wizardPages1.Controls.Add(this.tabPage4);
            this.wizardPages1.CurrentPageIndex = 3;
            this.wizardPages1.Name = "wizardPages1";
            this.wizardPages1.SelectedIndex = 0;
            this.helpProvider.SetShowHelp(this.wizardPages1, ((bool)(resources.GetObject("wizardPages1.ShowHelp"))));
            this.wizardPages1.NextPageRequested += new ZalroRix.Shared.GUI.Controls.Wizard.WizardPages.NextPageRequestedHandler(this.wizardPages1_NextPageRequested);
            this.wizardPages1.PreviousPageRequested += new ZalroRix.Shared.GUI.Controls.Wizard.WizardPages.PreviousPageRequestedHandler(this.wizardPages1_PreviousPageRequested);
            this.wizardPages1.FinishRequested += new ZalroRix.Shared.GUI.Controls.Wizard.WizardPages.FinishRequestedHandler(this.wizardPages1_FinishRequested);
            this.wizardPages1.BeforeShowPage += new ZalroRix.Shared.GUI.Controls.Wizard.WizardPages.BeforeShowPageHandler(this.wizardPages1_BeforeShowPage);
            this.wizardPages1.SelectedIndexChanged += new System.EventHandler(this.wizardPages1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.SystemColors.Window;
            this.tabPage1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tabPage1.Controls.Add(this.lblTotal);
            this.tabPage1.Controls.Add(this.lblAnzahl);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.listBox1);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.helpProvider.SetShowHelp(this.tabPage1, ((bool)(resources.GetObject("tabPage1.ShowHelp"))));
            this.tabPage1.Tag = "TagPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // lblTotal
            // 
            resources.ApplyResources(this.lblTotal, "lblTotal");
            this.lblTotal.Name = "lblTotal";
            this.helpProvider.SetShowHelp(this.lblTotal, ((bool)(resources.GetObject("lblTotal.ShowHelp"))));
            // 
            // lblAnzahl
            // 
            resources.ApplyResources(this.lblAnzahl, "lblAnzahl");
            this.lblAnzahl.Name = "lblAnzahl";
            this.helpProvider.SetShowHelp(this.lblAnzahl, ((bool)(resources.GetObject("lblAnzahl.ShowHelp"))));
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            this.helpProvider.SetShowHelp(this.label5, ((bool)(resources.GetObject("label5.ShowHelp"))));
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.helpProvider.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            // 
            // listBox1
            // 
            resources.ApplyResources(this.listBox1, "listBox1");
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Name = "listBox1";
            this.helpProvider.SetShowHelp(this.listBox1, ((bool)(resources.GetObject("listBox1.ShowHelp"))));
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            this.listBox1.DoubleClick += new System.EventHandler(this.listBox1_DoubleClick);
            // 
            // tabPage3
            // 
            this.tabPage3.BackColor = System.Drawing.SystemColors.Window;
            this.tabPage3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tabPage3.Controls.Add(this.glassButton1);
            this.tabPage3.Controls.Add(this.label7);
            this.tabPage3.Controls.Add(this.tbImportFilename);
            resources.ApplyResources(this.tabPage3, "tabPage3");
            this.tabPage3.Name = "tabPage3";
            this.helpProvider.SetShowHelp(this.tabPage3, ((bool)(resources.GetObject("tabPage3.ShowHelp"))));
            this.tabPage3.Tag = "TagPage2";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // glassButton1
            // 
            resources.ApplyResources(this.glassButton1, "glassButton1");
            this.glassButton1.Name = "glassButton1";
            this.helpProvider.SetShowHelp(this.glassButton1, ((bool)(resources.GetObject("glassButton1.ShowHelp"))));
            this.glassButton1.Click += new System.EventHandler(this.glassButton1_Click);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            this.helpProvider.SetShowHelp(this.label7, ((bool)(resources.GetObject("label7.ShowHelp"))));
            // 
            // tbImportFilename
            // 
            resources.ApplyResources(this.tbImportFilename, "tbImportFilename");
            this.tbImportFilename.Name = "tbImportFilename";
            this.helpProvider.SetShowHelp(this.tbImportFilename, ((bool)(resources.GetObject("tbImportFilename.ShowHelp"))));
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.SystemColors.Window;
            this.tabPage2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tabPage2.Controls.Add(this.cbIsoFile);
            this.tabPage2.Controls.Add(this.btnSearch);
            this.tabPage2.Controls.Add(this.tbFilename);
            this.tabPage2.Controls.Add(this.lblTransfer);
            this.tabPage2.Controls.Add(this.cbTransfer);
            this.tabPage2.Controls.Add(this.lblFinanz);
            this.tabPage2.Controls.Add(this.listBox2);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.helpProvider.SetShowHelp(this.tabPage2, ((bool)(resources.GetObject("tabPage2.ShowHelp"))));
            this.tabPage2.Tag = "TagPage3";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // cbIsoFile
            // 
            resources.ApplyResources(this.cbIsoFile, "cbIsoFile");
            this.cbIsoFile.Name = "cbIsoFile";
            this.helpProvider.SetShowHelp(this.cbIsoFile, ((bool)(resources.GetObject("cbIsoFile.ShowHelp"))));
            this.cbIsoFile.UseVisualStyleBackColor = true;
            // 
            // btnSearch
            // 
            resources.ApplyResources(this.btnSearch, "btnSearch");
            this.btnSearch.Name = "btnSearch";
            this.helpProvider.SetShowHelp(this.btnSearch, ((bool)(resources.GetObject("btnSearch.ShowHelp"))));
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // tbFilename
            // 
            resources.ApplyResources(this.tbFilename, "tbFilename");
            this.tbFilename.Name = "tbFilename";
            this.helpProvider.SetShowHelp(this.tbFilename, ((bool)(resources.GetObject("tbFilename.ShowHelp"))));
            // 
            // lblTransfer
            // 
            resources.ApplyResources(this.lblTransfer, "lblTransfer");
            this.lblTransfer.Name = "lblTransfer";
            this.helpProvider.SetShowHelp(this.lblTransfer, ((bool)(resources.GetObject("lblTransfer.ShowHelp"))));
            // 
            // cbTransfer
            // 
            resources.ApplyResources(this.cbTransfer, "cbTransfer");
            this.cbTransfer.Name = "cbTransfer";
            this.helpProvider.SetShowHelp(this.cbTransfer, ((bool)(resources.GetObject("cbTransfer.ShowHelp"))));
            this.cbTransfer.UseVisualStyleBackColor = true;
            this.cbTransfer.CheckedChanged += new System.EventHandler(this.cbTransfer_CheckedChanged);
            // 
            // lblFinanz
            // 
            resources.ApplyResources(this.lblFinanz, "lblFinanz");
            this.lblFinanz.Name = "lblFinanz";
            this.helpProvider.SetShowHelp(this.lblFinanz, ((bool)(resources.GetObject("lblFinanz.ShowHelp"))));
            // 
            // listBox2
            // 
            resources.ApplyResources(this.listBox2, "listBox2");
            this.listBox2.FormattingEnabled = true;
            this.listBox2.Name = "listBox2";
            this.helpProvider.SetShowHelp(this.listBox2, ((bool)(resources.GetObject("listBox2.ShowHelp"))));
            this.listBox2.DoubleClick += new System.EventHandler(this.listBox2_DoubleClick);
            // 
            // tabPage4
            // 
            this.tabPage4.BackColor = System.Drawing.SystemColors.Window;
            this.tabPage4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tabPage4.Controls.Add(this.panelExpressIsoBank);
            this.tabPage4.Controls.Add(this.panelSEPA);
            this.tabPage4.Controls.Add(this.cbPain);
            this.tabPage4.Controls.Add(this.btnInfoIso);
            this.tabPage4.Controls.Add(this.cbJournal);
            this.tabPage4.Controls.Add(this.cbArchive);
            this.tabPage4.Controls.Add(this.lblStartTotal);
            this.tabPage4.Controls.Add(this.lblStartAnzahl);
            this.tabPage4.Controls.Add(this.label2);
            this.tabPage4.Controls.Add(this.label12);
            this.tabPage4.Controls.Add(this.lblStartContract);
            this.tabPage4.Controls.Add(this.lblContractTitle);
            this.tabPage4.Controls.Add(this.lblStartBank);
            this.tabPage4.Controls.Add(this.label8);
            this.tabPage4.Controls.Add(this.panelNonSEPA1);
            resources.ApplyResources(this.tabPage4, "tabPage4");
            this.tabPage4.Name = "tabPage4";
            this.helpProvider.SetShowHelp(this.tabPage4, ((bool)(resources.GetObject("tabPage4.ShowHelp"))));
            this.tabPage4.Tag = "TagPage4";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // panelExpressIsoBank
            // 
            resources.ApplyResources(this.panelExpressIsoBank, "panelExpressIsoBank");
            this.panelExpressIsoBank.Controls.Add(this.cbExpressIsoBank);
            this.panelExpressIsoBank.Controls.Add(this.labelExpressHintIsoBank);
            this.panelExpressIsoBank.Name = "panelExpressIsoBank";
            this.helpProvider.SetShowHelp(this.panelExpressIsoBank, ((bool)(resources.GetObject("panelExpressIsoBank.ShowHelp"))));
            // 
            // cbExpressIsoBank
            // 
            resources.ApplyResources(this.cbExpressIsoBank, "cbExpressIsoBank");
            this.cbExpressIsoBank.Name = "cbExpressIsoBank";
            this.helpProvider.SetShowHelp(this.cbExpressIsoBank, ((bool)(resources.GetObject("cbExpressIsoBank.ShowHelp"))));
            this.cbExpressIsoBank.UseVisualStyleBackColor = true;
            this.cbExpressIsoBank.CheckedChanged += new System.EventHandler(this.cbExpressIsoBank_CheckedChanged);
            // 
            // labelExpressHintIsoBank
            // 
            resources.ApplyResources(this.labelExpressHintIsoBank, "labelExpressHintIsoBank");
            this.labelExpressHintIsoBank.Name = "labelExpressHintIsoBank";
            this.helpProvider.SetShowHelp(this.labelExpressHintIsoBank, ((bool)(resources.GetObject("labelExpressHintIsoBank.ShowHelp"))));
            // 
            // panelSEPA
            // 
            resources.ApplyResources(this.panelSEPA, "panelSEPA");
            this.panelSEPA.Controls.Add(this.panelSepaMehrfach);
            this.panelSEPA.Controls.Add(this.panelSepaAusfuehrung);
            this.panelSEPA.Controls.Add(this.lblAvis);
            this.panelSEPA.Controls.Add(this.cbAvis);
            this.panelSEPA.Name = "panelSEPA";
            this.helpProvider.SetShowHelp(this.panelSEPA, ((bool)(resources.GetObject("panelSEPA.ShowHelp"))));
            // 
            // panelSepaMehrfach
            // 
            resources.ApplyResources(this.panelSepaMehrfach, "panelSepaMehrfach");
            this.panelSepaMehrfach.Controls.Add(this.rbYes);
            this.panelSepaMehrfach.Controls.Add(this.label6);
            this.panelSepaMehrfach.Controls.Add(this.rbNo);
            this.panelSepaMehrfach.Name = "panelSepaMehrfach";
            this.helpProvider.SetShowHelp(this.panelSepaMehrfach, ((bool)(resources.GetObject("panelSepaMehrfach.ShowHelp"))));
            // 
            // rbYes
            // 
            resources.ApplyResources(this.rbYes, "rbYes");
            this.rbYes.Checked = true;
            this.rbYes.Name = "rbYes";
            this.helpProvider.SetShowHelp(this.rbYes, ((bool)(resources.GetObject("rbYes.ShowHelp"))));
            this.rbYes.TabStop = true;
            this.rbYes.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            this.helpProvider.SetShowHelp(this.label6, ((bool)(resources.GetObject("label6.ShowHelp"))));
            // 
            // rbNo
            // 
            resources.ApplyResources(this.rbNo, "rbNo");
            this.rbNo.Name = "rbNo";
            this.helpProvider.SetShowHelp(this.rbNo, ((bool)(resources.GetObject("rbNo.ShowHelp"))));
            this.rbNo.UseVisualStyleBackColor = true;
            // 
            // panelSepaAusfuehrung
            // 
            resources.ApplyResources(this.panelSepaAusfuehrung, "panelSepaAusfuehrung");
            this.panelSepaAusfuehrung.Controls.Add(this.label4);
            this.panelSepaAusfuehrung.Controls.Add(this.btnInfoPrio);
            this.panelSepaAusfuehrung.Controls.Add(this.rbNormal);
            this.panelSepaAusfuehrung.Controls.Add(this.rbExpress);
            this.panelSepaAusfuehrung.Controls.Add(this.label3);
            this.panelSepaAusfuehrung.Controls.Add(this.rbPrio);
            this.panelSepaAusfuehrung.Name = "panelSepaAusfuehrung";
            this.helpProvider.SetShowHelp(this.panelSepaAusfuehrung, ((bool)(resources.GetObject("panelSepaAusfuehrung.ShowHelp"))));
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            this.helpProvider.SetShowHelp(this.label4, ((bool)(resources.GetObject("label4.ShowHelp"))));
            // 
            // btnInfoPrio
            // 
            this.btnInfoPrio.BackColor = System.Drawing.Color.Transparent;
            this.btnInfoPrio.FlatAppearance.BorderSize = 0;
            this.btnInfoPrio.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnInfoPrio.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnInfoPrio, "btnInfoPrio");
            this.btnInfoPrio.Image = ZalroRix.Shared.Core.Images.info;
            this.btnInfoPrio.Name = "btnInfoPrio";
            this.helpProvider.SetShowHelp(this.btnInfoPrio, ((bool)(resources.GetObject("btnInfoPrio.ShowHelp"))));
            this.btnInfoPrio.TabStop = false;
            this.btnInfoPrio.UseVisualStyleBackColor = false;
            this.btnInfoPrio.Click += new System.EventHandler(this.btnInfoPrio_Click);
            this.btnInfoPrio.MouseEnter += new System.EventHandler(this.OnMouseEnterInfo);
            this.btnInfoPrio.MouseLeave += new System.EventHandler(this.OnMouseLeaveInfo);
            // 
            // rbNormal
            // 
            resources.ApplyResources(this.rbNormal, "rbNormal");
            this.rbNormal.Checked = true;
            this.rbNormal.Name = "rbNormal";
            this.helpProvider.SetShowHelp(this.rbNormal, ((bool)(resources.GetObject("rbNormal.ShowHelp"))));
            this.rbNormal.TabStop = true;
            this.rbNormal.UseVisualStyleBackColor = true;
            // 
            // rbExpress
            // 
            resources.ApplyResources(this.rbExpress, "rbExpress");
            this.rbExpress.Name = "rbExpress";
            this.helpProvider.SetShowHelp(this.rbExpress, ((bool)(resources.GetObject("rbExpress.ShowHelp"))));
            this.rbExpress.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.helpProvider.SetShowHelp(this.label3, ((bool)(resources.GetObject("label3.ShowHelp"))));
            // 
            // rbPrio
            // 
            resources.ApplyResources(this.rbPrio, "rbPrio");
            this.rbPrio.Name = "rbPrio";
            this.helpProvider.SetShowHelp(this.rbPrio, ((bool)(resources.GetObject("rbPrio.ShowHelp"))));
            this.rbPrio.UseVisualStyleBackColor = true;
            // 
            // lblAvis
            // 
            resources.ApplyResources(this.lblAvis, "lblAvis");
            this.lblAvis.Name = "lblAvis";
            this.helpProvider.SetShowHelp(this.lblAvis, ((bool)(resources.GetObject("lblAvis.ShowHelp"))));
            // 
            // cbAvis
            // 
            resources.ApplyResources(this.cbAvis, "cbAvis");
            this.cbAvis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAvis.FormattingEnabled = true;
            this.cbAvis.Name = "cbAvis";
            this.helpProvider.SetShowHelp(this.cbAvis, ((bool)(resources.GetObject("cbAvis.ShowHelp"))));
            // 
            // cbPain
            // 
            resources.ApplyResources(this.cbPain, "cbPain");
            this.cbPain.Name = "cbPain";
            this.helpProvider.SetShowHelp(this.cbPain, ((bool)(resources.GetObject("cbPain.ShowHelp"))));
            this.cbPain.UseVisualStyleBackColor = true;
            this.cbPain.CheckedChanged += new System.EventHandler(this.cbPain_CheckedChanged);
            // 
            // btnInfoIso
            // 
            this.btnInfoIso.BackColor = System.Drawing.Color.Transparent;
            this.btnInfoIso.FlatAppearance.BorderSize = 0;
            this.btnInfoIso.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnInfoIso.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnInfoIso, "btnInfoIso");
            this.btnInfoIso.Image = ZalroRix.Shared.Core.Images.info;
            this.btnInfoIso.Name = "btnInfoIso";
            this.helpProvider.SetShowHelp(this.btnInfoIso, ((bool)(resources.GetObject("btnInfoIso.ShowHelp"))));
            this.btnInfoIso.TabStop = false;
            this.btnInfoIso.UseVisualStyleBackColor = false;
            this.btnInfoIso.Click += new System.EventHandler(this.btnInfoIso_Click);
            this.btnInfoIso.MouseEnter += new System.EventHandler(this.OnMouseEnterInfo);
            this.btnInfoIso.MouseLeave += new System.EventHandler(this.OnMouseLeaveInfo);
            // 
            // cbJournal
            // 
            resources.ApplyResources(this.cbJournal, "cbJournal");
            this.cbJournal.Name = "cbJournal";
            this.helpProvider.SetShowHelp(this.cbJournal, ((bool)(resources.GetObject("cbJournal.ShowHelp"))));
            this.cbJournal.UseVisualStyleBackColor = true;
            // 
            // cbArchive
            // 
            resources.ApplyResources(this.cbArchive, "cbArchive");
            this.cbArchive.Checked = true;
            this.cbArchive.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbArchive.Name = "cbArchive";
            this.helpProvider.SetShowHelp(this.cbArchive, ((bool)(resources.GetObject("cbArchive.ShowHelp"))));
            this.cbArchive.UseVisualStyleBackColor = true;
            // 
            // lblStartTotal
            // 
            resources.ApplyResources(this.lblStartTotal, "lblStartTotal");
            this.lblStartTotal.Name = "lblStartTotal";
            this.helpProvider.SetShowHelp(this.lblStartTotal, ((bool)(resources.GetObject("lblStartTotal.ShowHelp"))));
            // 
            // lblStartAnzahl
            // 
            resources.ApplyResources(this.lblStartAnzahl, "lblStartAnzahl");
            this.lblStartAnzahl.Name = "lblStartAnzahl";
            this.helpProvider.SetShowHelp(this.lblStartAnzahl, ((bool)(resources.GetObject("lblStartAnzahl.ShowHelp"))));
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.helpProvider.SetShowHelp(this.label2, ((bool)(resources.GetObject("label2.ShowHelp"))));
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            this.helpProvider.SetShowHelp(this.label12, ((bool)(resources.GetObject("label12.ShowHelp"))));
            // 
            // lblStartContract
            // 
            resources.ApplyResources(this.lblStartContract, "lblStartContract");
            this.lblStartContract.Name = "lblStartContract";
            this.helpProvider.SetShowHelp(this.lblStartContract, ((bool)(resources.GetObject("lblStartContract.ShowHelp"))));
            // 
            // lblContractTitle
            // 
            resources.ApplyResources(this.lblContractTitle, "lblContractTitle");
            this.lblContractTitle.Name = "lblContractTitle";
            this.helpProvider.SetShowHelp(this.lblContractTitle, ((bool)(resources.GetObject("lblContractTitle.ShowHelp"))));
            // 
            // lblStartBank
            // 
            resources.ApplyResources(this.lblStartBank, "lblStartBank");
            this.lblStartBank.Name = "lblStartBank";
            this.helpProvider.SetShowHelp(this.lblStartBank, ((bool)(resources.GetObject("lblStartBank.ShowHelp"))));
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            this.helpProvider.SetShowHelp(this.label8, ((bool)(resources.GetObject("label8.ShowHelp"))));
            // 
            // panelNonSEPA1
            // 
            resources.ApplyResources(this.panelNonSEPA1, "panelNonSEPA1");
            this.panelNonSEPA1.Name = "panelNonSEPA1";
            this.helpProvider.SetShowHelp(this.panelNonSEPA1, ((bool)(resources.GetObject("panelNonSEPA1.ShowHelp"))));
            // 
            // btnBack
            // 
            resources.ApplyResources(this.btnBack, "btnBack");
            this.btnBack.Name = "btnBack";
            this.helpProvider.SetShowHelp(this.btnBack, ((bool)(resources.GetObject("btnBack.ShowHelp"))));
            // 
            // btnNext
            // 
            resources.ApplyResources(this.btnNext, "btnNext");
            this.btnNext.Name = "btnNext";
            this.helpProvider.SetShowHelp(this.btnNext, ((bool)(resources.GetObject("btnNext.ShowHelp"))));
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.helpProvider.SetShowHelp(this.btnCancel, ((bool)(resources.GetObject("btnCancel.ShowHelp"))));
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblTitle
            // 
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.Name = "lblTitle";
            this.helpProvider.SetShowHelp(this.lblTitle, ((bool)(resources.GetObject("lblTitle.ShowHelp"))));
            // 
            // lblSubTitle
            // 
            resources.ApplyResources(this.lblSubTitle, "lblSubTitle");
            this.lblSubTitle.Name = "lblSubTitle";
            this.helpProvider.SetShowHelp(this.lblSubTitle, ((bool)(resources.GetObject("lblSubTitle.ShowHelp"))));
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "dta";
            resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
            this.saveFileDialog1.RestoreDirectory = true;
            // 
            // toolTip1
            // 
            this.toolTip1.AutomaticDelay = 100;
            this.toolTip1.ToolTipTitle = "Prioritär";
            // 
            // toolTip2
            // 
            this.toolTip2.AutomaticDelay = 100;
            this.toolTip2.ToolTipTitle = "Express";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // DlgPaymentSubmitWizard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.wizardPages1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnNext);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "DlgPaymentSubmitWizard";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.DlgWizardTest_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DlgWizardTest_KeyPress);
            this.Controls.SetChildIndex(this.btnNext, 0);
            this.Controls.SetChildIndex(this.btnBack, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.wizardPages1, 0);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            this.wizardPages1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.panelExpressIsoBank.ResumeLayout(false);
            this.panelExpressIsoBank.PerformLayout();
            this.panelSEPA.ResumeLayout(false);
            this.panelSEPA.PerformLayout();
            this.panelSepaMehrfach.ResumeLayout(false);
            this.panelSepaMehrfach.PerformLayout();
            this.panelSepaAusfuehrung.ResumeLayout(false);
            this.panelSepaAusfuehrung.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private ZalroRix.Shared.GUI.Controls.Wizard.WizardPages wizardPages1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage4;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnBack;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnNext;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Label lblSubTitle;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblTotal;
        private System.Windows.Forms.Label lblAnzahl;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblFinanz;
        private System.Windows.Forms.ListBox listBox2;
        private System.Windows.Forms.Label lblStartBank;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox cbJournal;
        private System.Windows.Forms.CheckBox cbArchive;
        private System.Windows.Forms.Label lblStartTotal;
        private System.Windows.Forms.Label lblStartAnzahl;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label lblStartContract;
        private System.Windows.Forms.Label lblContractTitle;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnSearch;
        private System.Windows.Forms.TextBox tbFilename;
        private System.Windows.Forms.Label lblTransfer;
        private System.Windows.Forms.CheckBox cbTransfer;
        private System.Windows.Forms.CheckBox cbPain;
        private System.Windows.Forms.ComboBox cbAvis;
        private System.Windows.Forms.Label lblAvis;
        private System.Windows.Forms.Panel panelSEPA;
        private System.Windows.Forms.RadioButton rbExpress;
        private System.Windows.Forms.RadioButton rbPrio;
        private System.Windows.Forms.RadioButton rbNormal;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panelSepaAusfuehrung;
        private System.Windows.Forms.Panel panelSepaMehrfach;
        private System.Windows.Forms.RadioButton rbYes;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.RadioButton rbNo;
        private System.Windows.Forms.Button btnInfoPrio;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolTip toolTip2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnInfoIso;
        private ZalroRix.PaymentComponents.PCPayments.Controls.PanelNonSEPA panelNonSEPA1;
        private System.Windows.Forms.TabPage tabPage3;
        private ZalroRix.Shared.GUI.Controls.GlassButton glassButton1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox tbImportFilename;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.CheckBox cbIsoFile;
        private System.Windows.Forms.Panel panelExpressIsoBank;
        private System.Windows.Forms.CheckBox cbExpressIsoBank;
        private System.Windows.Forms.Label labelExpressHintIsoBank;
    }
}
