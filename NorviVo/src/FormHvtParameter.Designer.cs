using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NorviVo
{
    public class FormHvtParameter : Form
    {
        private IContainer components;
        private TextBox textBoxPartnerId;
        private TextBox textBoxOrderType;
        private TextBox textBoxFileFormat;
        private TextBox textBoxFetchLimit;
        private TextBox textBoxFetchOffset;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private TextBox textBoxOrderId;
        private Label label5;
        private Button buttonOk;
        private CheckBox checkBoxCompleteOrderData;
        private Label label6;
        private TextBox textBox1;
        private Label label7;
        private Label label8;
        private int fetchLimit = 100;
        private GroupBox groupBoxBtfParameter;
        private Label label16;
        private Label label15;
        private Label label14;
        private Label label13;
        private Label label12;
        private Label label11;
        private Label label10;
        private Label label9;
        private TextBox textBoxMsgNameFormat;
        private TextBox textBoxMsgNameVersion;
        private TextBox textBoxMsgNameVariant;
        private TextBox textBoxMessageName;
        private TextBox textBoxServiceContainer;
        private TextBox textBoxServiceOption;
        private TextBox textBoxServiceScope;
        private TextBox textBoxServiceName;
        private TextBox textBoxEbicsVersion;
        private Label label17;
        private ToolTip ttFetchLimit;
        private ToolTip ttFetchOffSet;
        private Label label18;
        private Button buttonCancel;

        public FormHvtParameter()
        {
            this.InitializeComponent();
        }

        internal String partnerId;
        internal String orderType;
        internal String fileFormat;
        internal String orderId;
        internal String svcName;
        internal String svcScope;
        internal String svcOption;
        internal String svcContainer;
        internal String svcMsgName;
        internal String svcMsgNameVariant;
        internal String svcMsgNameVersion;
        internal String svcMsgNameFormat;
        internal String ebicsVersion;
        private int fetchOffSet = 0;
        private bool completeOrderData = false;

        private void FormHvtParameter_Load(
            Object sender,
            EventArgs e)
        {
            this.textBoxPartnerId.Text = this.partnerId;
            this.textBoxOrderType.Text = this.orderType;
            this.textBoxFileFormat.Text = this.fileFormat;
            this.textBoxOrderId.Text = this.orderId;
            this.checkBoxCompleteOrderData.Checked = this.completeOrderData;
            this.textBoxFetchLimit.Text = this.fetchLimit.ToString();
            this.textBoxFetchOffset.Text = this.fetchOffSet.ToString();
            this.textBoxServiceName.Text = this.svcName;
            this.textBoxServiceScope.Text = this.svcScope;
            this.textBoxServiceOption.Text = this.svcOption;
            this.textBoxServiceContainer.Text = this.svcContainer;
            this.textBoxMessageName.Text = this.svcMsgName;
            this.textBoxMsgNameVariant.Text = this.svcMsgNameVariant;
            this.textBoxMsgNameVersion.Text = this.svcMsgNameVersion;
            this.textBoxMsgNameFormat.Text = this.svcMsgNameFormat;
            this.textBoxEbicsVersion.Text = this.ebicsVersion;
            this.groupBoxBtfParameter.Enabled = (this.ebicsVersion.CompareTo("H005") >= 0);
        }

        private void ButtonCancel_Click(
            Object sender,
            EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void ButtonOk_Click(
            Object sender,
            EventArgs e)
        {
            this.fetchLimit = this.fetchOffSet = 0;
            this.completeOrderData = this.checkBoxCompleteOrderData.Checked;
            if (!this.completeOrderData)
            {
                try
                {
                    this.fetchLimit = Convert.ToInt32(this.textBoxFetchLimit.Text);
                }
                catch (Exception)
                {
                    this.fetchLimit = 0;
                }
                try
                {
                    this.fetchOffSet = Convert.ToInt32(this.textBoxFetchOffset.Text);
                }
                catch (Exception)
                {
                    this.fetchOffSet = 0;
                }
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void TextBoxFetchLimit_Enter(
            Object sender,
            EventArgs e)
        {
            if (this.ttFetchLimit != null)
                return;

            this.ttFetchLimit = new ToolTip();
            this.ttFetchLimit.InitialDelay = 0;
            this.ttFetchLimit.IsBalloon = false;
            this.ttFetchLimit.Show(
                "Limit für die zuliefernden Transaktionsdetails, bei completeOrderData=false maximale Anzahl " +
                "zu liefernder Einzelauftragsinfos, 0 für unbegrenzt (Vorschlag für Default=100).", this.textBoxFetchLimit, 0);
        }

        private void TextBoxFetchLimit_Leave(
            Object sender,
            EventArgs e)
        {
            this.ttFetchLimit.Dispose();
            this.ttFetchLimit = null;
        }

        private void TextBoxFetchLimit_MouseHover(
            Object sender,
            EventArgs e)
        {
            if (this.ttFetchLimit == null)
            {
                this.TextBoxFetchLimit_Enter(sender, e);
            }
        }

        private void TextBoxFetchOffset_MouseHover(
            Object sender,
            EventArgs e)
        {
            if (this.ttFetchOffSet == null)
            {
                this.TextBoxFetchOffset_Enter(sender, e);
            }
        }

        private void TextBoxFetchOffset_Enter(
            Object sender,
            EventArgs e)
        {
            if (this.ttFetchOffSet != null)
                return;
            this.ttFetchOffSet = new ToolTip();
            this.ttFetchOffSet.InitialDelay = 0;
            this.ttFetchOffSet.IsBalloon = false;
            this.ttFetchOffSet.Show(
                "Offset vom Anfang der Originalauftragsdatei für die zu liefernden Transaktionsdetails, bei completeOrderData=false " +
                "bezogen auf laufende Nummer des Einzelauftrags (Vorschlag für Default=0).", this.textBoxFetchOffset, 0);
        }

        private void TextBoxFetchOffset_Leave(
            Object sender,
            EventArgs e)
        {
            this.ttFetchOffSet.Dispose();
            this.ttFetchOffSet = null;
        }
        internal void IsCompleteOrderData(out bool completeOrderData, out int fetchLimit, out int fetchOffset)
        {
            completeOrderData = this.completeOrderData;
            if (completeOrderData)
            {
                fetchLimit = fetchOffset = 0;
                return;
            }
            fetchLimit = this.fetchLimit;
            fetchOffset = this.fetchOffSet;
        }
        protected override void Dispose(
            bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources
                = new ComponentResourceManager(typeof(FormHvtParameter));
            this.textBoxPartnerId = new TextBox();
            this.textBoxOrderType = new TextBox();
            this.textBoxFileFormat = new TextBox();
            this.textBoxFetchLimit = new TextBox();
            this.textBoxFetchOffset = new TextBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.textBoxOrderId = new TextBox();
            this.label5 = new Label();
            this.buttonOk = new Button();
            this.checkBoxCompleteOrderData = new CheckBox();
            this.label6 = new Label();
            this.textBox1 = new TextBox();
            this.label7 = new Label();
            this.label8 = new Label();
            this.groupBoxBtfParameter = new GroupBox();
            this.label16 = new Label();
            this.label15 = new Label();
            this.label14 = new Label();
            this.label13 = new Label();
            this.label12 = new Label();
            this.label11 = new Label();
            this.label10 = new Label();
            this.label9 = new Label();
            this.textBoxMsgNameFormat = new TextBox();
            this.textBoxMsgNameVersion = new TextBox();
            this.textBoxMsgNameVariant = new TextBox();
            this.textBoxMessageName = new TextBox();
            this.textBoxServiceContainer = new TextBox();
            this.textBoxServiceOption = new TextBox();
            this.textBoxServiceScope = new TextBox();
            this.textBoxServiceName = new TextBox();
            this.textBoxEbicsVersion = new TextBox();
            this.label17 = new Label();
            this.label18 = new Label();
            this.buttonCancel = new Button();
            this.groupBoxBtfParameter.SuspendLayout();
            this.SuspendLayout();

            this.textBoxPartnerId.Location = new Point(86, 46);
            this.textBoxPartnerId.Name = "textBoxPartnerId";
            this.textBoxPartnerId.ReadOnly = true;
            this.textBoxPartnerId.Size = new Size(100, 20);
            this.textBoxPartnerId.TabIndex = 2;

            this.textBoxOrderType.Location = new Point(86, 72);
            this.textBoxOrderType.Name = "textBoxOrderType";
            this.textBoxOrderType.ReadOnly = true;
            this.textBoxOrderType.Size = new Size(100, 20);
            this.textBoxOrderType.TabIndex = 4;

            this.textBoxFileFormat.Location = new Point(86, 98);
            this.textBoxFileFormat.Name = "textBoxFileFormat";
            this.textBoxFileFormat.ReadOnly = true;
            this.textBoxFileFormat.Size = new Size(100, 20);
            this.textBoxFileFormat.TabIndex = 6;

            this.textBoxFetchLimit.Location = new Point(86, 293);
            this.textBoxFetchLimit.Name = "textBoxFetchLimit";
            this.textBoxFetchLimit.Size = new Size(100, 20);
            this.textBoxFetchLimit.TabIndex = 13;
            this.textBoxFetchLimit.Text = "100";
            this.textBoxFetchLimit.Enter += new EventHandler(this.TextBoxFetchLimit_Enter);
            this.textBoxFetchLimit.Leave += new EventHandler(this.TextBoxFetchLimit_Leave);
            this.textBoxFetchLimit.MouseHover += new EventHandler(this.TextBoxFetchLimit_MouseHover);

            this.textBoxFetchOffset.Location = new Point(86, 319);
            this.textBoxFetchOffset.Name = "textBoxFetchOffset";
            this.textBoxFetchOffset.Size = new Size(100, 20);
            this.textBoxFetchOffset.TabIndex = 15;
            this.textBoxFetchOffset.Text = "0";
            this.textBoxFetchOffset.Enter += new EventHandler(this.TextBoxFetchOffset_Enter);
            this.textBoxFetchOffset.Leave += new EventHandler(this.TextBoxFetchOffset_Leave);
            this.textBoxFetchOffset.MouseHover += new EventHandler(this.TextBoxFetchOffset_MouseHover);

            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(190, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Auftragsparameter für Auftragsart HVT:";

            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 49);
            this.label2.Name = "label2";
            this.label2.Size = new Size(55, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "PartnerID:";

            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 75);
            this.label3.Name = "label3";
            this.label3.Size = new Size(60, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "OrderType:";

            this.label4.AutoSize = true;
            this.label4.Location = new Point(12, 101);
            this.label4.Name = "label4";
            this.label4.Size = new Size(58, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "FileFormat:";

            this.textBoxOrderId.Location = new Point(86, 124);
            this.textBoxOrderId.Name = "textBoxOrderId";
            this.textBoxOrderId.ReadOnly = true;
            this.textBoxOrderId.Size = new Size(100, 20);
            this.textBoxOrderId.TabIndex = 8;

            this.label5.AutoSize = true;
            this.label5.Location = new Point(12, 127);
            this.label5.Name = "label5";
            this.label5.Size = new Size(47, 13);
            this.label5.TabIndex = 7;
            this.label5.Text = "OrderID:";

            this.buttonOk.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.buttonOk.Location = new Point(465, 12);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(75, 23);
            this.buttonOk.TabIndex = 17;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(this.ButtonOk_Click);

            this.checkBoxCompleteOrderData.AutoSize = true;
            this.checkBoxCompleteOrderData.Location = new Point(163, 262);
            this.checkBoxCompleteOrderData.Name = "checkBoxCompleteOrderData";
            this.checkBoxCompleteOrderData.Size = new Size(15, 14);
            this.checkBoxCompleteOrderData.TabIndex = 11;
            this.checkBoxCompleteOrderData.UseVisualStyleBackColor = true;

            this.label6.AutoSize = true;
            this.label6.Location = new Point(12, 263);
            this.label6.Name = "label6";
            this.label6.Size = new Size(106, 13);
            this.label6.TabIndex = 10;
            this.label6.Text = "Complete OrderData:";

            this.textBox1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.textBox1.Font = new Font("Microsoft Sans Serif", 8.25F, ((FontStyle)((FontStyle.Italic))), GraphicsUnit.Point, ((byte)(0)));
            this.textBox1.Location = new Point(202, 259);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new Size(257, 80);
            this.textBox1.TabIndex = 16;
            this.textBox1.Text = "Sollen die Transaktionsdetails als Einzelauftragsinfos (completeOrderData=false) " +
                "oder als komplette Originaldaten (completeOrderData=true) übertragen werden? " +
                "(Vorschlag für Default=false)";

            this.label7.AutoSize = true;
            this.label7.Location = new Point(12, 296);
            this.label7.Name = "label7";
            this.label7.Size = new Size(61, 13);
            this.label7.TabIndex = 12;
            this.label7.Text = "Fetch Limit:";

            this.label8.AutoSize = true;
            this.label8.Location = new Point(12, 322);
            this.label8.Name = "label8";
            this.label8.Size = new Size(68, 13);
            this.label8.TabIndex = 14;
            this.label8.Text = "Fetch Offset:";

            this.groupBoxBtfParameter.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.groupBoxBtfParameter.Controls.Add(this.label16);
            this.groupBoxBtfParameter.Controls.Add(this.label15);
            this.groupBoxBtfParameter.Controls.Add(this.label14);
            this.groupBoxBtfParameter.Controls.Add(this.label13);
            this.groupBoxBtfParameter.Controls.Add(this.label12);
            this.groupBoxBtfParameter.Controls.Add(this.label11);
            this.groupBoxBtfParameter.Controls.Add(this.label10);
            this.groupBoxBtfParameter.Controls.Add(this.label9);
            this.groupBoxBtfParameter.Controls.Add(this.textBoxMsgNameFormat);
            this.groupBoxBtfParameter.Controls.Add(this.textBoxMsgNameVersion);
            this.groupBoxBtfParameter.Controls.Add(this.textBoxMsgNameVariant);
            this.groupBoxBtfParameter.Controls.Add(this.textBoxMessageName);
            this.groupBoxBtfParameter.Controls.Add(this.textBoxServiceContainer);
            this.groupBoxBtfParameter.Controls.Add(this.textBoxServiceOption);
            this.groupBoxBtfParameter.Controls.Add(this.textBoxServiceScope);
            this.groupBoxBtfParameter.Controls.Add(this.textBoxServiceName);
            this.groupBoxBtfParameter.Location = new Point(202, 25);
            this.groupBoxBtfParameter.Name = "groupBoxBtfParameter";
            this.groupBoxBtfParameter.Size = new Size(257, 230);
            this.groupBoxBtfParameter.TabIndex = 9;
            this.groupBoxBtfParameter.TabStop = false;
            this.groupBoxBtfParameter.Text = "EBICS BTF Parameter ( ab EBICS Version 3 ) :";

            this.label16.AutoSize = true;
            this.label16.Location = new Point(6, 201);
            this.label16.Name = "label16";
            this.label16.Size = new Size(96, 13);
            this.label16.TabIndex = 14;
            this.label16.Text = "Msg Name Format:";

            this.label15.AutoSize = true;
            this.label15.Location = new Point(6, 175);
            this.label15.Name = "label15";
            this.label15.Size = new Size(99, 13);
            this.label15.TabIndex = 12;
            this.label15.Text = "Msg Name Version:";

            this.label14.AutoSize = true;
            this.label14.Location = new Point(6, 149);
            this.label14.Name = "label14";
            this.label14.Size = new Size(97, 13);
            this.label14.TabIndex = 10;
            this.label14.Text = "Msg Name Variant:";

            this.label13.AutoSize = true;
            this.label13.Location = new Point(6, 123);
            this.label13.Name = "label13";
            this.label13.Size = new Size(61, 13);
            this.label13.TabIndex = 8;
            this.label13.Text = "Msg Name:";

            this.label12.AutoSize = true;
            this.label12.Location = new Point(6, 97);
            this.label12.Name = "label12";
            this.label12.Size = new Size(55, 13);
            this.label12.TabIndex = 6;
            this.label12.Text = "Container:";

            this.label11.AutoSize = true;
            this.label11.Location = new Point(6, 71);
            this.label11.Name = "label11";
            this.label11.Size = new Size(80, 13);
            this.label11.TabIndex = 4;
            this.label11.Text = "Service Option:";

            this.label10.AutoSize = true;
            this.label10.Location = new Point(6, 48);
            this.label10.Name = "label10";
            this.label10.Size = new Size(80, 13);
            this.label10.TabIndex = 2;
            this.label10.Text = "Service Scope:";

            this.label9.AutoSize = true;
            this.label9.Location = new Point(6, 22);
            this.label9.Name = "label9";
            this.label9.Size = new Size(77, 13);
            this.label9.TabIndex = 0;
            this.label9.Text = "Service Name:";

            this.textBoxMsgNameFormat.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.textBoxMsgNameFormat.Location = new Point(111, 198);
            this.textBoxMsgNameFormat.Name = "textBoxMsgNameFormat";
            this.textBoxMsgNameFormat.ReadOnly = true;
            this.textBoxMsgNameFormat.Size = new Size(140, 20);
            this.textBoxMsgNameFormat.TabIndex = 15;

            this.textBoxMsgNameVersion.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.textBoxMsgNameVersion.Location = new Point(111, 172);
            this.textBoxMsgNameVersion.Name = "textBoxMsgNameVersion";
            this.textBoxMsgNameVersion.ReadOnly = true;
            this.textBoxMsgNameVersion.Size = new Size(140, 20);
            this.textBoxMsgNameVersion.TabIndex = 13;

            this.textBoxMsgNameVariant.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.textBoxMsgNameVariant.Location = new Point(111, 146);
            this.textBoxMsgNameVariant.Name = "textBoxMsgNameVariant";
            this.textBoxMsgNameVariant.ReadOnly = true;
            this.textBoxMsgNameVariant.Size = new Size(140, 20);
            this.textBoxMsgNameVariant.TabIndex = 11;

            this.textBoxMessageName.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.textBoxMessageName.Location = new Point(87, 120);
            this.textBoxMessageName.Name = "textBoxMessageName";
            this.textBoxMessageName.ReadOnly = true;
            this.textBoxMessageName.Size = new Size(164, 20);
            this.textBoxMessageName.TabIndex = 9;

            this.textBoxServiceContainer.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.textBoxServiceContainer.Location = new Point(87, 94);
            this.textBoxServiceContainer.Name = "textBoxServiceContainer";
            this.textBoxServiceContainer.ReadOnly = true;
            this.textBoxServiceContainer.Size = new Size(164, 20);
            this.textBoxServiceContainer.TabIndex = 7;

            this.textBoxServiceOption.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.textBoxServiceOption.Location = new Point(87, 68);
            this.textBoxServiceOption.Name = "textBoxServiceOption";
            this.textBoxServiceOption.ReadOnly = true;
            this.textBoxServiceOption.Size = new Size(164, 20);
            this.textBoxServiceOption.TabIndex = 5;

            this.textBoxServiceScope.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.textBoxServiceScope.Location = new Point(87, 45);
            this.textBoxServiceScope.Name = "textBoxServiceScope";
            this.textBoxServiceScope.ReadOnly = true;
            this.textBoxServiceScope.Size = new Size(164, 20);
            this.textBoxServiceScope.TabIndex = 3;

            this.textBoxServiceName.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.textBoxServiceName.Location = new Point(87, 19);
            this.textBoxServiceName.Name = "textBoxServiceName";
            this.textBoxServiceName.ReadOnly = true;
            this.textBoxServiceName.Size = new Size(164, 20);
            this.textBoxServiceName.TabIndex = 1;

            this.textBoxEbicsVersion.Location = new Point(112, 223);
            this.textBoxEbicsVersion.Name = "textBoxEbicsVersion";
            this.textBoxEbicsVersion.ReadOnly = true;
            this.textBoxEbicsVersion.Size = new Size(74, 20);
            this.textBoxEbicsVersion.TabIndex = 8;

            this.label17.AutoSize = true;
            this.label17.Location = new Point(12, 226);
            this.label17.Name = "label17";
            this.label17.Size = new Size(79, 13);
            this.label17.TabIndex = 7;
            this.label17.Text = "EBICS Version:";

            this.label18.AutoSize = true;
            this.label18.Location = new Point(180, 261);
            this.label18.Name = "label18";
            this.label18.Size = new Size(19, 13);
            this.label18.TabIndex = 18;
            this.label18.Text = "-->";

            this.buttonCancel.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.buttonCancel.Location = new Point(465, 39);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 19;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.ButtonCancel_Click);

            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(548, 349);
            this.ControlBox = false;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.groupBoxBtfParameter);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.checkBoxCompleteOrderData);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxFetchOffset);
            this.Controls.Add(this.textBoxFetchLimit);
            this.Controls.Add(this.textBoxEbicsVersion);
            this.Controls.Add(this.textBoxOrderId);
            this.Controls.Add(this.textBoxFileFormat);
            this.Controls.Add(this.textBoxOrderType);
            this.Controls.Add(this.textBoxPartnerId);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormHvtParameter";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "FormHvtParameter";
            this.Load += new EventHandler(this.FormHvtParameter_Load);
            this.groupBoxBtfParameter.ResumeLayout(false);
            this.groupBoxBtfParameter.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
