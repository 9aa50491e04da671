using System;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    /// <summary>
    /// Adds a postal code with its town and canton, or edits an existing one (by its id).
    /// </summary>
    public class DlgPlzOrt : DlgParent
    {
        private readonly int modifiedID;
        private Label lbPlz;
        private TextBox tbPlz;
        private Label lbOrt;
        private TextBox tbOrt;
        private Label lbKanton;
        private TextBox tbKanton;
        private GlassButton btnOK;
        private GlassButton btnCancel;

        /// <summary>The id of the added entry; null until an insert succeeded.</summary>
        public int? AddedID { get; private set; }

        public DlgPlzOrt() : this(0)
        {
        }

        public DlgPlzOrt(int id)
        {
            modifiedID = id;
            InitializeComponent();
            Text = id > 0 ? "PLZ/Ort bearbeiten" : "PLZ/Ort hinzufügen";
            if (id > 0)
            {
                PlzOrt plzOrt = PlzOrt.Load(id, DbOpenMode.ReadOnly);
                if (plzOrt != null)
                {
                    tbPlz.Text = plzOrt.Plz;
                    tbOrt.Text = plzOrt.Ort;
                    tbKanton.Text = plzOrt.Kanton;
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            ClearErrors();
            if (tbPlz.Text.Trim().Length == 0)
                SetError("Bitte geben Sie die Postleitzahl ein.", tbPlz);
            else if (tbOrt.Text.Trim().Length == 0)
                SetError("Bitte geben Sie den Ort ein.", tbOrt);
            if (!FormIsValid)
                return;

            bool saved;
            if (modifiedID > 0)
            {
                saved = PlzOrt.Update(modifiedID, tbPlz.Text.Trim(), tbOrt.Text.Trim(), tbKanton.Text.Trim());
            }
            else
            {
                AddedID = PlzOrt.Insert(tbPlz.Text.Trim(), tbOrt.Text.Trim(), tbKanton.Text.Trim());
                saved = AddedID.HasValue;
            }
            if (!saved)
            {
                MessageBox.Show(this, string.Format("{0}\n{1}", Strings.String5, UserContext.Instance.LastErrorMessage), null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            lbPlz = new Label { Location = new Point(12, 16), Size = new Size(90, 20), Name = "lbPlz", Text = "PLZ:" };
            tbPlz = new TextBox { Location = new Point(110, 14), Size = new Size(80, 20), Name = "tbPlz", MaxLength = 16 };
            lbOrt = new Label { Location = new Point(12, 44), Size = new Size(90, 20), Name = "lbOrt", Text = "Ort:" };
            tbOrt = new TextBox { Location = new Point(110, 42), Size = new Size(220, 20), Name = "tbOrt", MaxLength = 50 };
            lbKanton = new Label { Location = new Point(12, 72), Size = new Size(90, 20), Name = "lbKanton", Text = "Kanton:" };
            tbKanton = new TextBox { Location = new Point(110, 70), Size = new Size(60, 20), Name = "tbKanton", MaxLength = 10 };
            btnOK = new GlassButton { Location = new Point(174, 116), Size = new Size(75, 23), Name = "btnOK", Text = "OK" };
            btnCancel = new GlassButton { Location = new Point(255, 116), Size = new Size(75, 23), Name = "btnCancel", Text = "Abbrechen", DialogResult = DialogResult.Cancel };
            btnOK.Click += btnOK_Click;

            customPanel.SuspendLayout();
            SuspendLayout();
            customPanel.Location = new Point(0, 0);
            customPanel.Size = new Size(342, 104);
            customPanel.Controls.AddRange(new Control[] { lbPlz, tbPlz, lbOrt, tbOrt, lbKanton, tbKanton });
            ClientSize = new Size(342, 150);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "DlgPlzOrt";
            customPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
