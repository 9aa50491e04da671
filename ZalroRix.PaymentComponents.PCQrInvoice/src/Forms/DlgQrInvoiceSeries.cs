/*
 * Edits a QrInvoiceSeries in a modal dialog. The constructor takes the series, and the Load
 * handler copies its values into the controls. The Save, Print and Export buttons copy the control
 * values back into the series and, for the QRR and SCOR reference types, build the References
 * list. Option records which button closed the dialog with DialogResult.OK. The two checkboxes
 * enable the reference and message panels and decide whether Print and Export are usable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZalroRix.PaymentComponents.PCPayments.Classes;
using ZalroRix.PaymentComponents.PCQrInvoice.Classes;
using ZalroRix.Shared.GUI.Controls;

namespace ZalroRix.PaymentComponents.PCQrInvoice.Forms;

public partial class DlgQrInvoiceSeries : Form
{
    /// <summary>
    /// Records the action that closed the dialog; Option stays None, the first value, until a
    /// button succeeds.
    /// </summary>
    public enum Options
    {
        None,
        Save,
        Export,
        Print
    }

    private QrInvoiceSeries invSeries = new();

    private readonly int msgSize;

    /// <summary>
    /// Mirrors tbFilePath; set from the series on load or by the folder browser, and written back
    /// in SaveInvoiceData.
    /// </summary>
    private string savePath = string.Empty;

    public Options Option;

    public string ReferenceType { get; set; }

    public QrInvoiceSeries QrInvoiceSerie
    {
        get => invSeries;
        set => invSeries = value;
    }

    public List<string> References { get; set; }

    /// <summary>
    /// Setting Checked raises CheckedChanged only when the value changes, so the handlers are also
    /// called directly to bring the panels and buttons in line with the series in every case; the
    /// remaining fields are filled on Load.
    /// </summary>
    public DlgQrInvoiceSeries(QrInvoiceSeries ser, int msgSize = 0)
    {
        InitializeComponent();
        invSeries = ser;
        if (msgSize > 0) this.msgSize = msgSize;
        cbMsg.Checked = ser.EnableMessage;
        cbRef.Checked = ser.EnableReference;
        cbMsg_CheckedChanged(cbMsg, null);
        cbRef_CheckedChanged(cbRef, null);
        Load += DlgQrInvoiceSeries_Load;
    }

    private void PopulateFields()
    {
        ReferenceType = invSeries.ReferenceType;
        tbFilePath.Text = savePath = string.IsNullOrEmpty(invSeries.SavePath) ? string.Empty : invSeries.SavePath;
        // Clamped to 1 because the NumericUpDown minimum is 1 and a lower value would throw.
        numQty.Value = invSeries.Quantity < 1 ? 1 : invSeries.Quantity;
        nmIncValue.Value = invSeries.IncrementValue < 1 ? 1 : invSeries.IncrementValue;
        tbReferenz.Text = string.IsNullOrEmpty(invSeries.IncrementReference) ? string.Empty : invSeries.IncrementReference;
        tbMessage.Text = string.IsNullOrEmpty(invSeries.IncrementMessage) ? string.Empty : invSeries.IncrementMessage;
        cbRef.Checked = invSeries.EnableReference;
        cbMsg.Checked = invSeries.EnableMessage;
        // For the NON type the reference group is hidden, and unchecking cbRef runs
        // cbRef_CheckedChanged, which disables the panel and updates the buttons.
        if (ReferenceType == "NON")
        {
            groupBoxRef.Visible = false;
            cbRef.Checked = false;
        }
    }

    private void SaveInvoiceData()
    {
        invSeries.SavePath = savePath;
        invSeries.Quantity = (int)numQty.Value;
        invSeries.IncrementValue = (int)nmIncValue.Value;
        invSeries.IncrementReference = tbReferenz.Text;
        invSeries.IncrementMessage = tbMessage.Text;
        invSeries.EnableMessage = cbMsg.Checked;
        invSeries.EnableReference = cbRef.Checked;
        // References is only reassigned for QRR or SCOR; for any other type it keeps its previous
        // value.
        if (ReferenceType == "QRR")
            References = CalculateQrReferences();
        if (ReferenceType == "SCOR")
            References = CalculateCreditorReferences();
    }

    private void DlgQrInvoiceSeries_Load(object sender, EventArgs e)
    {
        PopulateFields();
    }

    private void btnBrowse_Click(object sender, EventArgs e)
    {
        if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
        {
            tbFilePath.Text = folderBrowserDialog1.SelectedPath;
            savePath = tbFilePath.Text;
        }
    }

    /// <summary>
    /// Validation is skipped when neither a visible, checked reference nor a message is enabled;
    /// otherwise a failed ValidateSeries leaves the dialog open with Option unchanged.
    /// </summary>
    private void btnSave_Click(object sender, EventArgs e)
    {
        if (!groupBoxRef.Visible || !cbRef.Checked)
            if (!cbMsg.Checked)
            {
                Option = Options.Save;
                DialogResult = DialogResult.OK;
                SaveInvoiceData();
                return;
            }

        if (ValidateSeries())
        {
            Option = Options.Save;
            DialogResult = DialogResult.OK;
            SaveInvoiceData();
        }
    }

    private void buttonPrint_Click(object sender, EventArgs e)
    {
        if (!groupBoxRef.Visible || !cbRef.Checked)
            if (!cbMsg.Checked)
            {
                Option = Options.Print;
                DialogResult = DialogResult.OK;
                SaveInvoiceData();
                return;
            }

        if (ValidateSeries())
        {
            Option = Options.Print;
            DialogResult = DialogResult.OK;
            SaveInvoiceData();
        }
    }

    private void btnExport_Click(object sender, EventArgs e)
    {
        if (!groupBoxRef.Visible || !cbRef.Checked)
            if (!cbMsg.Checked)
            {
                Option = Options.Export;
                DialogResult = DialogResult.OK;
                SaveInvoiceData();
                return;
            }

        if (ValidateSeries())
        {
            Option = Options.Export;
            DialogResult = DialogResult.OK;
            SaveInvoiceData();
        }
    }

    /// <summary>
    /// The first six-digit counter is taken from the end of an all-digit reference of at least six
    /// characters; for example, "1234567890" gives the prefix "1234" and the counter 567890.
    /// Candidates "1234567891", "1234567892" and so on are built, and each is kept only if
    /// IsQrReference accepts it. The input itself is added unchecked. The loop ends at the
    /// requested quantity or after 999,999 candidates. Input that fails the checks yields an empty
    /// list.
    /// </summary>
    private List<string> CalculateQrReferences()
    {
        var references = new List<string>();
        var quantity = (int)numQty.Value;
        var refer = tbReferenz.Text?.Trim()?.Replace(" ", "");
        if (!string.IsNullOrEmpty(refer) && refer.Length >= 6 && refer.All(char.IsDigit))
        {
            refer = refer?.Replace(" ", "");
            var pref = refer.Substring(0, refer.Length - 6);
            var strCount = refer.Substring(refer.Length - 6, 6);
            var count = -1;
            if (int.TryParse(strCount, out count))
            {
                var istart = 1;
                var max = 1000000;
                references.Add(refer);
                while (references.Count < quantity && istart != max)
                {
                    var newcount = count + istart;
                    var strNewCount = newcount.ToString().PadLeft(6, '0');
                    var newRef = pref + strNewCount;
                    if (QrHelperClass.IsQrReference(newRef)) references.Add(newRef);
                    istart++;
                }
            }
        }

        return references;
    }

    /// <summary>
    /// The first four characters are dropped, and each candidate is the remainder plus a counter;
    /// for example, "RF18ABC" gives "ABC1", "ABC2" and so on. Each candidate is passed through
    /// GenerateCreditorReference and kept only if IsCreditorReference accepts the result. The loop
    /// runs until the requested quantity is collected.
    /// </summary>
    private List<string> CalculateCreditorReferences()
    {
        var references = new List<string>();
        var quantity = (int)numQty.Value;
        var refer = tbReferenz.Text?.Trim()?.Replace(" ", "");
        if (!string.IsNullOrEmpty(refer) && refer.Length >= 4 && refer.All(char.IsLetterOrDigit))
        {
            refer = refer?.Replace(" ", "");
            var pref = refer.Substring(4);
            references.Add(refer);
            var i = 1;
            while (references.Count < quantity)
            {
                var newRef = pref + i;
                // A candidate over 21 characters has the prefix shortened by the counter's digit
                // count; with a 21-character prefix and i = 5, the first 20 characters plus "5"
                // give 21.
                if (newRef.Length > 21)
                {
                    newRef = pref.Substring(0, pref.Length - i.ToString().Length);
                    newRef += i;
                }
                var testRef = QrHelperClass.GenerateCreditorReference(newRef);
                if (QrHelperClass.IsCreditorReference(testRef))
                    references.Add(testRef);
                i++;
            }
        }

        return references;
    }

    /// <summary>
    /// Checks run in order, and the first failure shows a balloon at the offending control and
    /// returns false. The folder must be set and exist, the message must pass the special-character
    /// rule, and QRR references must pass the reference check.
    /// </summary>
    private bool ValidateSeries()
    {
        if (string.IsNullOrEmpty(tbFilePath.Text))
        {
            Balloon.Instance.ShowBalloonMessage(this, Strings.ErrorQRInvoiceSeriesPath, tbFilePath, true);
            return false;
        }
        if (!System.IO.Directory.Exists(tbFilePath.Text))
        {
            Balloon.Instance.ShowBalloonMessage(this, Strings.ErrorQRInvoiceSeriesPathDoesNotExist, tbFilePath, true);
            return false;
        }
        if (!ValidationRules.ValidateSpecialCharacters(tbMessage.Text))
        {
            Balloon.Instance.ShowBalloonMessage(this, Strings.ErrorQRGeneralSpecialChars, tbMessage, true);
            return false;
        }

        if (ReferenceType == "QRR" && !ValidationRules.ValidateQRReferenceNumber(tbReferenz.Text))
        {
            Balloon.Instance.ShowBalloonMessage(this, PCPayments.Strings.ErrorQRReferenceNumber,
        tbReferenz, true);
            return false;
        }

        // The additional-info error is raised only when the rule fails and the message is also
        // longer than 140 characters.
        if (!ValidationRules.ValidateAdditionalInfo(tbMessage.Text))
            if (tbMessage.Text.Length > 140)
            {
                Balloon.Instance.ShowBalloonMessage(this, PCPayments.Strings.ErrorQRAdditionalInfo,
                tbMessage, true);
                return false;
            }
        return true;
    }

    private void cbRef_CheckedChanged(object sender, EventArgs e)
    {
        panelRef.Enabled = cbRef.Checked;
        SetButtons();
    }

    private void cbMsg_CheckedChanged(object sender, EventArgs e)
    {
        panelMsg.Enabled = cbMsg.Checked;
        SetButtons();
    }

    /// <summary>
    /// Print and Export need the reference or the message enabled; Save stays available either way.
    /// </summary>
    private void SetButtons()
    {
        if (!cbRef.Checked && !cbMsg.Checked)
        {
            buttonPrint.Enabled = false;
            btnExport.Enabled = false;
        }
        else
        {
            buttonPrint.Enabled = true;
            btnExport.Enabled = true;
        }
    }
}
