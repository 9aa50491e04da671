using System.ComponentModel;
using System.Windows.Forms;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.TextBoxes;

namespace ZalroRix.PaymentComponents.PCQrInvoice.Forms;

partial class DlgQrInvoiceSeries
{
    private IContainer components;
    public GlassButton buttonCancel;
    public GlassButton buttonPrint;
    public GlassButton btnSave;
    private Panel panel1;
    private GroupBox groupBoxMsg;
    private CheckBox cbMsg;
    private GroupBox groupBoxRef;
    private CheckBox cbRef;
    private NumericUpDown numQty;
    private Label label1;
    public GlassButton btnBrowse;
    private TextBox tbFilePath;
    private Label label2;
    private NumericUpDown nmIncValue;
    private Label label3;
    private Label label5;
    private TextBox tbMessage;
    private Label label4;
    private TBReferenz tbReferenz;
    private FolderBrowserDialog folderBrowserDialog1;
    private Panel panelMsg;
    private Panel panelRef;
    public GlassButton btnExport;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        var resources = new ComponentResourceManager(typeof(DlgQrInvoiceSeries));
        buttonCancel = new GlassButton();
        buttonPrint = new GlassButton();
        btnSave = new GlassButton();
        panel1 = new Panel();
        btnBrowse = new GlassButton();
        tbFilePath = new TextBox();
        label2 = new Label();
        groupBoxMsg = new GroupBox();
        panelMsg = new Panel();
        label3 = new Label();
        nmIncValue = new NumericUpDown();
        label5 = new Label();
        tbMessage = new TextBox();
        cbMsg = new CheckBox();
        groupBoxRef = new GroupBox();
        panelRef = new Panel();
        tbReferenz = new TBReferenz();
        label4 = new Label();
        cbRef = new CheckBox();
        numQty = new NumericUpDown();
        label1 = new Label();
        folderBrowserDialog1 = new FolderBrowserDialog();
        btnExport = new GlassButton();
        panel1.SuspendLayout();
        groupBoxMsg.SuspendLayout();
        panelMsg.SuspendLayout();
        ((ISupportInitialize)nmIncValue).BeginInit();
        groupBoxRef.SuspendLayout();
        panelRef.SuspendLayout();
        ((ISupportInitialize)numQty).BeginInit();
        SuspendLayout();
        // 
        // buttonCancel
        // 
        buttonCancel.DialogResult = DialogResult.Cancel;
        resources.ApplyResources(buttonCancel, "buttonCancel");
        buttonCancel.Name = "buttonCancel";
        // 
        // buttonPrint
        // 
        resources.ApplyResources(buttonPrint, "buttonPrint");
        buttonPrint.Name = "buttonPrint";
        buttonPrint.Click += buttonPrint_Click;
        // 
        // btnSave
        // 
        resources.ApplyResources(btnSave, "btnSave");
        btnSave.Name = "btnSave";
        btnSave.Click += btnSave_Click;
        // 
        // panel1
        // 
        resources.ApplyResources(panel1, "panel1");
        panel1.Controls.Add(btnExport);
        panel1.Controls.Add(btnBrowse);
        panel1.Controls.Add(tbFilePath);
        panel1.Controls.Add(label2);
        panel1.Controls.Add(groupBoxMsg);
        panel1.Controls.Add(groupBoxRef);
        panel1.Controls.Add(numQty);
        panel1.Controls.Add(label1);
        panel1.Controls.Add(btnSave);
        panel1.Controls.Add(buttonPrint);
        panel1.Controls.Add(buttonCancel);
        panel1.Name = "panel1";
        // 
        // btnBrowse
        // 
        resources.ApplyResources(btnBrowse, "btnBrowse");
        btnBrowse.Name = "btnBrowse";
        btnBrowse.Click += btnBrowse_Click;
        // 
        // tbFilePath
        // 
        resources.ApplyResources(tbFilePath, "tbFilePath");
        tbFilePath.Name = "tbFilePath";
        tbFilePath.ReadOnly = true;
        // 
        // label2
        // 
        resources.ApplyResources(label2, "label2");
        label2.Name = "label2";
        // 
        // groupBoxMsg
        // 
        groupBoxMsg.Controls.Add(panelMsg);
        groupBoxMsg.Controls.Add(cbMsg);
        resources.ApplyResources(groupBoxMsg, "groupBoxMsg");
        groupBoxMsg.Name = "groupBoxMsg";
        groupBoxMsg.TabStop = false;
        // 
        // panelMsg
        // 
        panelMsg.Controls.Add(label3);
        panelMsg.Controls.Add(nmIncValue);
        panelMsg.Controls.Add(label5);
        panelMsg.Controls.Add(tbMessage);
        resources.ApplyResources(panelMsg, "panelMsg");
        panelMsg.Name = "panelMsg";
        // 
        // label3
        // 
        resources.ApplyResources(label3, "label3");
        label3.Name = "label3";
        // 
        // nmIncValue
        // 
        resources.ApplyResources(nmIncValue, "nmIncValue");
        nmIncValue.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
        nmIncValue.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        nmIncValue.Name = "nmIncValue";
        nmIncValue.Value = new decimal(new int[] { 1, 0, 0, 0 });
        // 
        // label5
        // 
        resources.ApplyResources(label5, "label5");
        label5.Name = "label5";
        // 
        // tbMessage
        // 
        resources.ApplyResources(tbMessage, "tbMessage");
        tbMessage.Name = "tbMessage";
        // 
        // cbMsg
        // 
        resources.ApplyResources(cbMsg, "cbMsg");
        cbMsg.Name = "cbMsg";
        cbMsg.UseVisualStyleBackColor = true;
        cbMsg.CheckedChanged += cbMsg_CheckedChanged;
        // 
        // groupBoxRef
        // 
        groupBoxRef.Controls.Add(panelRef);
        groupBoxRef.Controls.Add(cbRef);
        resources.ApplyResources(groupBoxRef, "groupBoxRef");
        groupBoxRef.Name = "groupBoxRef";
        groupBoxRef.TabStop = false;
        // 
        // panelRef
        // 
        panelRef.Controls.Add(tbReferenz);
        panelRef.Controls.Add(label4);
        resources.ApplyResources(panelRef, "panelRef");
        panelRef.Name = "panelRef";
        // 
        // tbReferenz
        // 
        resources.ApplyResources(tbReferenz, "tbReferenz");
        tbReferenz.Name = "tbReferenz";
        tbReferenz.ReadOnly = true;
        tbReferenz.UseAlphaNumeric = false;
        // 
        // label4
        // 
        resources.ApplyResources(label4, "label4");
        label4.Name = "label4";
        // 
        // cbRef
        // 
        resources.ApplyResources(cbRef, "cbRef");
        cbRef.Name = "cbRef";
        cbRef.UseVisualStyleBackColor = true;
        cbRef.CheckedChanged += cbRef_CheckedChanged;
        // 
        // numQty
        // 
        resources.ApplyResources(numQty, "numQty");
        numQty.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
        numQty.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        numQty.Name = "numQty";
        numQty.Value = new decimal(new int[] { 1, 0, 0, 0 });
        // 
        // label1
        // 
        resources.ApplyResources(label1, "label1");
        label1.Name = "label1";
        // 
        // btnExport
        // 
        resources.ApplyResources(btnExport, "btnExport");
        btnExport.Name = "btnExport";
        btnExport.Click += btnExport_Click;
        // 
        // DlgQrInvoiceSeries
        // 
        resources.ApplyResources(this, "$this");
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(panel1);
        HelpButton = true;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "DlgQrInvoiceSeries";
        ShowIcon = false;
        ShowInTaskbar = false;
        SizeGripStyle = SizeGripStyle.Hide;
        panel1.ResumeLayout(false);
        panel1.PerformLayout();
        groupBoxMsg.ResumeLayout(false);
        groupBoxMsg.PerformLayout();
        panelMsg.ResumeLayout(false);
        panelMsg.PerformLayout();
        ((ISupportInitialize)nmIncValue).EndInit();
        groupBoxRef.ResumeLayout(false);
        groupBoxRef.PerformLayout();
        panelRef.ResumeLayout(false);
        panelRef.PerformLayout();
        ((ISupportInitialize)numQty).EndInit();
        ResumeLayout(false);
    }
}
