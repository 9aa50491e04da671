using System.Windows.Forms;

namespace ZalroRix.PaymentComponents.PCPayments.Controls
{
    /// <summary>
    /// One advice option of a non-SEPA payment: a drop-down list that PanelNonSEPA fills with the
    /// choices of the bank's notification file.
    /// </summary>
    public class CBOrderNotification : UserControl
    {
        public ComboBox comboBox1;

        public CBOrderNotification()
        {
            comboBox1 = new ComboBox();
            SuspendLayout();
            comboBox1.Dock = DockStyle.Fill;
            comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox1.Name = "comboBox1";
            Controls.Add(comboBox1);
            Name = "CBOrderNotification";
            Size = new System.Drawing.Size(200, comboBox1.PreferredHeight);
            ResumeLayout(false);
        }
    }
}
