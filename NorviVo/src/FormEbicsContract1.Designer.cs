namespace NorviVo
{
    partial class FormEbicsContract1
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEbicsContract1));
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.comboBoxProtocol = new System.Windows.Forms.ComboBox();
            this.textBoxPath = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxPort = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxDns = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.textBoxUserId = new System.Windows.Forms.TextBox();
            this.textBoxPartnerID = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.textBoxHostId = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.buttonSendHiaMsg = new System.Windows.Forms.Button();
            this.buttonSendIniMsg = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonSendH3kMsg = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.pictureBoxAcceptKeys = new System.Windows.Forms.PictureBox();
            this.pictureBoxHpb = new System.Windows.Forms.PictureBox();
            this.pictureBoxKeyLetter = new System.Windows.Forms.PictureBox();
            this.pictureBoxHia = new System.Windows.Forms.PictureBox();
            this.pictureBoxIni = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.buttonCreateKeyFileLetter = new System.Windows.Forms.Button();
            this.buttonShowBankkeys = new System.Windows.Forms.Button();
            this.buttonSendHpb = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonAccept = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.comboBoxBank = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.comboBoxSignaturVersion = new System.Windows.Forms.ComboBox();
            this.labelSignatur = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.comboBoxEbicsVersion = new System.Windows.Forms.ComboBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveQuitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vertragToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sperrenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hCSKundenschlüsselErneuernToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.iNIBriefToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveIniLetterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showIniLetterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.teilnehmerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.infoAbholenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dwonloadsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vEUUnterschriftenmappeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.signaturenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lokaleSignaturErstellenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.datenbankToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eBICSInstituteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAcceptKeys)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHpb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxKeyLetter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHia)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIni)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.comboBoxProtocol);
            this.groupBox3.Controls.Add(this.textBoxPath);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.textBoxPort);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.textBoxDns);
            this.groupBox3.Controls.Add(this.label8);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // comboBoxProtocol
            // 
            this.comboBoxProtocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxProtocol.FormattingEnabled = true;
            this.comboBoxProtocol.Items.AddRange(new object[] {
            resources.GetString("comboBoxProtocol.Items"),
            resources.GetString("comboBoxProtocol.Items1")});
            resources.ApplyResources(this.comboBoxProtocol, "comboBoxProtocol");
            this.comboBoxProtocol.Name = "comboBoxProtocol";
            // 
            // textBoxPath
            // 
            resources.ApplyResources(this.textBoxPath, "textBoxPath");
            this.textBoxPath.Name = "textBoxPath";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // textBoxPort
            // 
            resources.ApplyResources(this.textBoxPort, "textBoxPort");
            this.textBoxPort.Name = "textBoxPort";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // textBoxDns
            // 
            resources.ApplyResources(this.textBoxDns, "textBoxDns");
            this.textBoxDns.Name = "textBoxDns";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.textBoxUserId);
            this.groupBox4.Controls.Add(this.textBoxPartnerID);
            this.groupBox4.Controls.Add(this.label13);
            this.groupBox4.Controls.Add(this.label10);
            this.groupBox4.Controls.Add(this.textBoxHostId);
            this.groupBox4.Controls.Add(this.label12);
            this.groupBox4.Controls.Add(this.label7);
            this.groupBox4.Controls.Add(this.label6);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // textBoxUserId
            // 
            resources.ApplyResources(this.textBoxUserId, "textBoxUserId");
            this.textBoxUserId.Name = "textBoxUserId";
            // 
            // textBoxPartnerID
            // 
            resources.ApplyResources(this.textBoxPartnerID, "textBoxPartnerID");
            this.textBoxPartnerID.Name = "textBoxPartnerID";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // textBoxHostId
            // 
            resources.ApplyResources(this.textBoxHostId, "textBoxHostId");
            this.textBoxHostId.Name = "textBoxHostId";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // buttonSendHiaMsg
            // 
            resources.ApplyResources(this.buttonSendHiaMsg, "buttonSendHiaMsg");
            this.buttonSendHiaMsg.Name = "buttonSendHiaMsg";
            this.buttonSendHiaMsg.UseVisualStyleBackColor = true;
            this.buttonSendHiaMsg.Click += new System.EventHandler(this.ButtonSendHiaMsgClick);
            // 
            // buttonSendIniMsg
            // 
            resources.ApplyResources(this.buttonSendIniMsg, "buttonSendIniMsg");
            this.buttonSendIniMsg.Name = "buttonSendIniMsg";
            this.buttonSendIniMsg.UseVisualStyleBackColor = true;
            this.buttonSendIniMsg.Click += new System.EventHandler(this.ButtonSendIniMsgClick);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buttonSendH3kMsg);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.pictureBox4);
            this.groupBox1.Controls.Add(this.pictureBoxAcceptKeys);
            this.groupBox1.Controls.Add(this.pictureBoxHpb);
            this.groupBox1.Controls.Add(this.pictureBoxKeyLetter);
            this.groupBox1.Controls.Add(this.pictureBoxHia);
            this.groupBox1.Controls.Add(this.pictureBoxIni);
            this.groupBox1.Controls.Add(this.pictureBox3);
            this.groupBox1.Controls.Add(this.buttonCreateKeyFileLetter);
            this.groupBox1.Controls.Add(this.buttonSendHiaMsg);
            this.groupBox1.Controls.Add(this.buttonShowBankkeys);
            this.groupBox1.Controls.Add(this.buttonSendIniMsg);
            this.groupBox1.Controls.Add(this.buttonSendHpb);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // buttonSendH3kMsg
            // 
            resources.ApplyResources(this.buttonSendH3kMsg, "buttonSendH3kMsg");
            this.buttonSendH3kMsg.Name = "buttonSendH3kMsg";
            this.buttonSendH3kMsg.UseVisualStyleBackColor = true;
            this.buttonSendH3kMsg.Click += new System.EventHandler(this.ButtonSendH3KMsgClick);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // pictureBox4
            // 
            this.pictureBox4.ErrorImage = Vorlagen.next;
            this.pictureBox4.Image = Vorlagen.next;
            this.pictureBox4.InitialImage = Vorlagen.next;
            resources.ApplyResources(this.pictureBox4, "pictureBox4");
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.TabStop = false;
            // 
            // pictureBoxAcceptKeys
            // 
            this.pictureBoxAcceptKeys.ErrorImage = Vorlagen.next;
            this.pictureBoxAcceptKeys.Image = Vorlagen.next;
            this.pictureBoxAcceptKeys.InitialImage = Vorlagen.next;
            resources.ApplyResources(this.pictureBoxAcceptKeys, "pictureBoxAcceptKeys");
            this.pictureBoxAcceptKeys.Name = "pictureBoxAcceptKeys";
            this.pictureBoxAcceptKeys.TabStop = false;
            // 
            // pictureBoxHpb
            // 
            this.pictureBoxHpb.ErrorImage = Vorlagen.next;
            this.pictureBoxHpb.Image = Vorlagen.next;
            this.pictureBoxHpb.InitialImage = Vorlagen.next;
            resources.ApplyResources(this.pictureBoxHpb, "pictureBoxHpb");
            this.pictureBoxHpb.Name = "pictureBoxHpb";
            this.pictureBoxHpb.TabStop = false;
            // 
            // pictureBoxKeyLetter
            // 
            this.pictureBoxKeyLetter.ErrorImage = Vorlagen.next;
            this.pictureBoxKeyLetter.Image = Vorlagen.next;
            this.pictureBoxKeyLetter.InitialImage = Vorlagen.next;
            resources.ApplyResources(this.pictureBoxKeyLetter, "pictureBoxKeyLetter");
            this.pictureBoxKeyLetter.Name = "pictureBoxKeyLetter";
            this.pictureBoxKeyLetter.TabStop = false;
            // 
            // pictureBoxHia
            // 
            this.pictureBoxHia.ErrorImage = Vorlagen.next;
            this.pictureBoxHia.Image = Vorlagen.next;
            this.pictureBoxHia.InitialImage = Vorlagen.next;
            resources.ApplyResources(this.pictureBoxHia, "pictureBoxHia");
            this.pictureBoxHia.Name = "pictureBoxHia";
            this.pictureBoxHia.TabStop = false;
            // 
            // pictureBoxIni
            // 
            this.pictureBoxIni.ErrorImage = Vorlagen.next;
            this.pictureBoxIni.Image = Vorlagen.next;
            this.pictureBoxIni.InitialImage = Vorlagen.next;
            resources.ApplyResources(this.pictureBoxIni, "pictureBoxIni");
            this.pictureBoxIni.Name = "pictureBoxIni";
            this.pictureBoxIni.TabStop = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.ErrorImage = Vorlagen.done;
            this.pictureBox3.Image = Vorlagen.done;
            this.pictureBox3.InitialImage = Vorlagen.done;
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
            // 
            // buttonCreateKeyFileLetter
            // 
            resources.ApplyResources(this.buttonCreateKeyFileLetter, "buttonCreateKeyFileLetter");
            this.buttonCreateKeyFileLetter.Name = "buttonCreateKeyFileLetter";
            this.buttonCreateKeyFileLetter.UseVisualStyleBackColor = true;
            this.buttonCreateKeyFileLetter.Click += new System.EventHandler(this.ButtonCreateKeyFileLetterClick);
            // 
            // buttonShowBankkeys
            // 
            resources.ApplyResources(this.buttonShowBankkeys, "buttonShowBankkeys");
            this.buttonShowBankkeys.Name = "buttonShowBankkeys";
            this.buttonShowBankkeys.UseVisualStyleBackColor = true;
            this.buttonShowBankkeys.Click += new System.EventHandler(this.ButtonShowBankkeysClick);
            // 
            // buttonSendHpb
            // 
            resources.ApplyResources(this.buttonSendHpb, "buttonSendHpb");
            this.buttonSendHpb.Name = "buttonSendHpb";
            this.buttonSendHpb.UseVisualStyleBackColor = true;
            this.buttonSendHpb.Click += new System.EventHandler(this.ButtonSendHpbClick);
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.ButtonOKClick);
            // 
            // buttonAccept
            // 
            resources.ApplyResources(this.buttonAccept, "buttonAccept");
            this.buttonAccept.Name = "buttonAccept";
            this.buttonAccept.UseVisualStyleBackColor = true;
            this.buttonAccept.Click += new System.EventHandler(this.ButtonAcceptClick);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancelClick);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // comboBoxBank
            // 
            this.comboBoxBank.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBank.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxBank, "comboBoxBank");
            this.comboBoxBank.Name = "comboBoxBank";
            this.comboBoxBank.SelectedIndexChanged += new System.EventHandler(this.ComboBoxBankSelectedIndexChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.comboBoxSignaturVersion);
            this.groupBox2.Controls.Add(this.labelSignatur);
            this.groupBox2.Controls.Add(this.labelVersion);
            this.groupBox2.Controls.Add(this.comboBoxEbicsVersion);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // comboBoxSignaturVersion
            // 
            this.comboBoxSignaturVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxSignaturVersion, "comboBoxSignaturVersion");
            this.comboBoxSignaturVersion.FormattingEnabled = true;
            this.comboBoxSignaturVersion.Items.AddRange(new object[] {
            resources.GetString("comboBoxSignaturVersion.Items"),
            resources.GetString("comboBoxSignaturVersion.Items1")});
            this.comboBoxSignaturVersion.Name = "comboBoxSignaturVersion";
            // 
            // labelSignatur
            // 
            resources.ApplyResources(this.labelSignatur, "labelSignatur");
            this.labelSignatur.Name = "labelSignatur";
            // 
            // labelVersion
            // 
            resources.ApplyResources(this.labelVersion, "labelVersion");
            this.labelVersion.Name = "labelVersion";
            // 
            // comboBoxEbicsVersion
            // 
            this.comboBoxEbicsVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxEbicsVersion, "comboBoxEbicsVersion");
            this.comboBoxEbicsVersion.FormattingEnabled = true;
            this.comboBoxEbicsVersion.Items.AddRange(new object[] {
            resources.GetString("comboBoxEbicsVersion.Items"),
            resources.GetString("comboBoxEbicsVersion.Items1")});
            this.comboBoxEbicsVersion.Name = "comboBoxEbicsVersion";
            this.comboBoxEbicsVersion.SelectedIndexChanged += new System.EventHandler(this.ComboBoxEbicsVersionSelectedIndexChanged);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.vertragToolStripMenuItem,
            this.teilnehmerToolStripMenuItem,
            this.testToolStripMenuItem,
            this.aboutToolStripMenuItem});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.saveQuitToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            resources.ApplyResources(this.saveToolStripMenuItem, "saveToolStripMenuItem");
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.SaveToolStripMenuItemClick);
            // 
            // saveQuitToolStripMenuItem
            // 
            this.saveQuitToolStripMenuItem.Name = "saveQuitToolStripMenuItem";
            resources.ApplyResources(this.saveQuitToolStripMenuItem, "saveQuitToolStripMenuItem");
            this.saveQuitToolStripMenuItem.Click += new System.EventHandler(this.saveQuitToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // vertragToolStripMenuItem
            // 
            this.vertragToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sperrenToolStripMenuItem,
            this.hCSKundenschlüsselErneuernToolStripMenuItem,
            this.toolStripSeparator1,
            this.iNIBriefToolStripMenuItem});
            this.vertragToolStripMenuItem.Name = "vertragToolStripMenuItem";
            resources.ApplyResources(this.vertragToolStripMenuItem, "vertragToolStripMenuItem");
            // 
            // sperrenToolStripMenuItem
            // 
            this.sperrenToolStripMenuItem.Name = "sperrenToolStripMenuItem";
            resources.ApplyResources(this.sperrenToolStripMenuItem, "sperrenToolStripMenuItem");
            this.sperrenToolStripMenuItem.Click += new System.EventHandler(this.SperrenToolStripMenuItemClick);
            // 
            // hCSKundenschlüsselErneuernToolStripMenuItem
            // 
            this.hCSKundenschlüsselErneuernToolStripMenuItem.Name = "hCSKundenschlüsselErneuernToolStripMenuItem";
            resources.ApplyResources(this.hCSKundenschlüsselErneuernToolStripMenuItem, "hCSKundenschlüsselErneuernToolStripMenuItem");
            this.hCSKundenschlüsselErneuernToolStripMenuItem.Click += new System.EventHandler(this.HCSKundenschlüsselErneuernToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // iNIBriefToolStripMenuItem
            // 
            this.iNIBriefToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveIniLetterToolStripMenuItem,
            this.showIniLetterToolStripMenuItem});
            this.iNIBriefToolStripMenuItem.Name = "iNIBriefToolStripMenuItem";
            resources.ApplyResources(this.iNIBriefToolStripMenuItem, "iNIBriefToolStripMenuItem");
            // 
            // saveIniLetterToolStripMenuItem
            // 
            this.saveIniLetterToolStripMenuItem.Name = "saveIniLetterToolStripMenuItem";
            resources.ApplyResources(this.saveIniLetterToolStripMenuItem, "saveIniLetterToolStripMenuItem");
            this.saveIniLetterToolStripMenuItem.Click += new System.EventHandler(this.SaveIniLetterToolStripMenuItem_Click);
            // 
            // showIniLetterToolStripMenuItem
            // 
            this.showIniLetterToolStripMenuItem.Name = "showIniLetterToolStripMenuItem";
            resources.ApplyResources(this.showIniLetterToolStripMenuItem, "showIniLetterToolStripMenuItem");
            // 
            // teilnehmerToolStripMenuItem
            // 
            this.teilnehmerToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.infoAbholenToolStripMenuItem});
            this.teilnehmerToolStripMenuItem.Name = "teilnehmerToolStripMenuItem";
            resources.ApplyResources(this.teilnehmerToolStripMenuItem, "teilnehmerToolStripMenuItem");
            // 
            // infoAbholenToolStripMenuItem
            // 
            this.infoAbholenToolStripMenuItem.Name = "infoAbholenToolStripMenuItem";
            resources.ApplyResources(this.infoAbholenToolStripMenuItem, "infoAbholenToolStripMenuItem");
            this.infoAbholenToolStripMenuItem.Click += new System.EventHandler(this.InfoAbholenToolStripMenuItemClick);
            // 
            // testToolStripMenuItem
            // 
            this.testToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dwonloadsToolStripMenuItem,
            this.vEUUnterschriftenmappeToolStripMenuItem,
            this.signaturenToolStripMenuItem,
            this.datenbankToolStripMenuItem});
            this.testToolStripMenuItem.Name = "testToolStripMenuItem";
            resources.ApplyResources(this.testToolStripMenuItem, "testToolStripMenuItem");
            // 
            // dwonloadsToolStripMenuItem
            // 
            this.dwonloadsToolStripMenuItem.Name = "dwonloadsToolStripMenuItem";
            resources.ApplyResources(this.dwonloadsToolStripMenuItem, "dwonloadsToolStripMenuItem");
            this.dwonloadsToolStripMenuItem.Click += new System.EventHandler(this.TestDownloadsToolStripMenuItemClick);
            // 
            // vEUUnterschriftenmappeToolStripMenuItem
            // 
            this.vEUUnterschriftenmappeToolStripMenuItem.Name = "vEUUnterschriftenmappeToolStripMenuItem";
            resources.ApplyResources(this.vEUUnterschriftenmappeToolStripMenuItem, "vEUUnterschriftenmappeToolStripMenuItem");
            this.vEUUnterschriftenmappeToolStripMenuItem.Click += new System.EventHandler(this.TestVEUUnterschriftenmappeToolStripMenuItemClick);
            // 
            // signaturenToolStripMenuItem
            // 
            this.signaturenToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lokaleSignaturErstellenToolStripMenuItem});
            this.signaturenToolStripMenuItem.Name = "signaturenToolStripMenuItem";
            resources.ApplyResources(this.signaturenToolStripMenuItem, "signaturenToolStripMenuItem");
            // 
            // lokaleSignaturErstellenToolStripMenuItem
            // 
            this.lokaleSignaturErstellenToolStripMenuItem.Name = "lokaleSignaturErstellenToolStripMenuItem";
            resources.ApplyResources(this.lokaleSignaturErstellenToolStripMenuItem, "lokaleSignaturErstellenToolStripMenuItem");
            this.lokaleSignaturErstellenToolStripMenuItem.Click += new System.EventHandler(this.lokaleSignaturErstellenToolStripMenuItem_Click);
            // 
            // datenbankToolStripMenuItem
            // 
            this.datenbankToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.eBICSInstituteToolStripMenuItem});
            this.datenbankToolStripMenuItem.Name = "datenbankToolStripMenuItem";
            resources.ApplyResources(this.datenbankToolStripMenuItem, "datenbankToolStripMenuItem");
            // 
            // eBICSInstituteToolStripMenuItem
            // 
            this.eBICSInstituteToolStripMenuItem.Name = "eBICSInstituteToolStripMenuItem";
            resources.ApplyResources(this.eBICSInstituteToolStripMenuItem, "eBICSInstituteToolStripMenuItem");
            this.eBICSInstituteToolStripMenuItem.Click += new System.EventHandler(this.EbicsInstitutesToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // FormEbicsContract1
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.comboBoxBank);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonAccept);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormEbicsContract1";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FormEbicsContract1_Load);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAcceptKeys)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHpb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxKeyLetter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHia)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIni)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox textBoxPath;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxPort;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBoxDns;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.TextBox textBoxPartnerID;
        private System.Windows.Forms.TextBox textBoxHostId;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button buttonSendHiaMsg;
        private System.Windows.Forms.Button buttonSendIniMsg;
        private System.Windows.Forms.ComboBox comboBoxProtocol;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button buttonCreateKeyFileLetter;
        private System.Windows.Forms.Button buttonShowBankkeys;
        private System.Windows.Forms.Button buttonSendHpb;
        private System.Windows.Forms.PictureBox pictureBoxHia;
        private System.Windows.Forms.PictureBox pictureBoxIni;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.PictureBox pictureBoxAcceptKeys;
        private System.Windows.Forms.PictureBox pictureBoxHpb;
        private System.Windows.Forms.PictureBox pictureBoxKeyLetter;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonAccept;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox comboBoxBank;
        private System.Windows.Forms.TextBox textBoxUserId;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox comboBoxEbicsVersion;
        private System.Windows.Forms.Button buttonSendH3kMsg;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox comboBoxSignaturVersion;
        private System.Windows.Forms.Label labelSignatur;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveQuitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem vertragToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sperrenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem teilnehmerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem infoAbholenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dwonloadsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem vEUUnterschriftenmappeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem signaturenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lokaleSignaturErstellenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hCSKundenschlüsselErneuernToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem datenbankToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem eBICSInstituteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem iNIBriefToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveIniLetterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showIniLetterToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
    }
}
