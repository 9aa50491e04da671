using System;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.GUI.Controls;

namespace ZalroRix.Shared.GUI.Forms
{
    /// <summary>
    /// Asks, when one row of a longer list is selected, whether a command works on all rows of the
    /// list or only on the selected one. The type names the command.
    /// </summary>
    public class DlgAllOrOne : DlgParent
    {
        public enum DlgAllOrOneType
        {
            payment,
            standingOrder,
            PrintingInsteadOfSelecting,
            Prepare,
            Signer,
            Transfer,
            Print,
            Statements,
            AllSelectedRows
        }

        private Label lbQuestion;
        private RadioButton rbAll;
        private RadioButton rbOne;
        private GlassButton btnOK;
        private GlassButton btnCancel;

        public DlgAllOrOne(DlgAllOrOneType type)
        {
            InitializeComponent();
            switch (type)
            {
                case DlgAllOrOneType.payment:
                case DlgAllOrOneType.Signer:
                    Text = "Zahlungen visieren";
                    lbQuestion.Text = "Welche Zahlungen möchten Sie visieren?";
                    break;
                case DlgAllOrOneType.Transfer:
                    Text = "Zahlungen übermitteln";
                    lbQuestion.Text = "Welche Zahlungen möchten Sie übermitteln?";
                    break;
                case DlgAllOrOneType.Prepare:
                    Text = "Zahlungen vorbereiten";
                    lbQuestion.Text = "Welche Zahlungen der Liste möchten Sie vorbereiten?";
                    break;
                case DlgAllOrOneType.standingOrder:
                    Text = "Daueraufträge drucken";
                    lbQuestion.Text = "Welche Daueraufträge möchten Sie drucken?";
                    break;
                case DlgAllOrOneType.Statements:
                case DlgAllOrOneType.AllSelectedRows:
                    Text = "Drucken";
                    lbQuestion.Text = "Welche Buchungen möchten Sie drucken?";
                    break;
                default:
                    Text = "Drucken";
                    lbQuestion.Text = "Welche Zahlungen möchten Sie drucken?";
                    break;
            }
        }

        /// <summary>True when the user chose all rows of the list.</summary>
        public bool AllSelected
        {
            get { return rbAll.Checked; }
        }

        private void InitializeComponent()
        {
            lbQuestion = new Label { Location = new Point(12, 12), Size = new Size(300, 20), Name = "lbQuestion" };
            rbAll = new RadioButton { Location = new Point(24, 40), Size = new Size(288, 20), Name = "rbAll", Text = "Alle Einträge der Liste", Checked = true };
            rbOne = new RadioButton { Location = new Point(24, 64), Size = new Size(288, 20), Name = "rbOne", Text = "Nur den ausgewählten Eintrag" };
            btnOK = new GlassButton { Location = new Point(156, 108), Size = new Size(75, 23), Name = "btnOK", Text = Strings.Ok, DialogResult = DialogResult.OK };
            btnCancel = new GlassButton { Location = new Point(237, 108), Size = new Size(75, 23), Name = "btnCancel", Text = Strings.Cancel, DialogResult = DialogResult.Cancel };

            customPanel.SuspendLayout();
            SuspendLayout();
            customPanel.Location = new Point(0, 0);
            customPanel.Size = new Size(324, 96);
            customPanel.Controls.AddRange(new Control[] { lbQuestion, rbAll, rbOne });
            ClientSize = new Size(324, 142);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "DlgAllOrOne";
            customPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
