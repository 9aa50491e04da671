using System;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;

namespace ZalroRix.Shared.GUI.Forms
{
    /// <summary>
    /// Edits the cost centres of the current mandator: add, rename, delete. The cost centre
    /// selected when the dialog closes is handed back in SelectedGuid.
    /// </summary>
    public class DlgCostCenters : DlgParent
    {
        private Guid? selectedGuid;
        private ListBox listBox1;
        private TextBox tbName;
        private GlassButton btnNew;
        private GlassButton btnSave;
        private GlassButton btnDelete;
        private GlassButton btnClose;

        public DlgCostCenters()
        {
            InitializeComponent();
            Text = "Kostenstellen";
        }

        public Guid? SelectedGuid { get { return selectedGuid; } }

        private CostCenter SelectedCostCenter
        {
            get { return listBox1.SelectedItem as CostCenter; }
        }

        private void DlgCostCenters_Load(object sender, EventArgs e)
        {
            CostCenter.FillListBox(listBox1, 0);
            UpdateButtons();
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            tbName.Text = SelectedCostCenter?.Name ?? string.Empty;
            UpdateButtons();
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            listBox1.ClearSelected();
            tbName.Text = string.Empty;
            tbName.Focus();
        }

        /// <summary>
        /// Renames the selected cost centre, or adds one when none is selected. The name must be
        /// unique within the mandator.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            ClearErrors();
            string name = tbName.Text.Trim();
            Guid guid = SelectedCostCenter?.CostCenterId ?? Guid.Empty;
            if (name.Length == 0)
            {
                SetError(Strings.NameIsARequiredField, tbName);
                return;
            }
            if (!CostCenter.Validate(guid, name))
            {
                SetError("Eine Kostenstelle mit diesem Namen ist bereits vorhanden.", tbName);
                return;
            }
            guid = guid == Guid.Empty ? CostCenter.Insert(name) : CostCenter.Update(guid, name);
            CostCenter.FillListBox(listBox1, guid);
            EventCenter.FireCostCentersModified();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            CostCenter costCenter = SelectedCostCenter;
            if (costCenter == null || costCenter.CostCenterId == null)
                return;
            if (MessageBox.Show(this, string.Format("Kostenstelle \"{0}\" löschen?", costCenter.Name), Text,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            int index = listBox1.SelectedIndex;
            if (!CostCenter.Delete(costCenter.CostCenterId.Value))
            {
                MessageBox.Show(this, UserContext.Instance.LastErrorMessage, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            CostCenter.FillListBox(listBox1, index);
            EventCenter.FireCostCentersModified();
        }

        private void UpdateButtons()
        {
            btnDelete.Enabled = SelectedCostCenter != null;
        }

        private void DlgCostCenters_FormClosing(object sender, FormClosingEventArgs e)
        {
            selectedGuid = SelectedCostCenter?.CostCenterId;
        }

        private void InitializeComponent()
        {
            listBox1 = new ListBox { Location = new Point(12, 12), Size = new Size(240, 200), Name = "listBox1", IntegralHeight = false };
            listBox1.SelectedIndexChanged += listBox1_SelectedIndexChanged;
            tbName = new TextBox { Location = new Point(12, 220), Size = new Size(240, 20), Name = "tbName", MaxLength = 50 };
            btnNew = new GlassButton { Location = new Point(262, 12), Size = new Size(80, 23), Name = "btnNew", Text = "Neu" };
            btnNew.Click += btnNew_Click;
            btnDelete = new GlassButton { Location = new Point(262, 41), Size = new Size(80, 23), Name = "btnDelete", Text = "Löschen" };
            btnDelete.Click += btnDelete_Click;
            btnSave = new GlassButton { Location = new Point(262, 218), Size = new Size(80, 23), Name = "btnSave", Text = "Speichern" };
            btnSave.Click += btnSave_Click;
            btnClose = new GlassButton { Location = new Point(267, 264), Size = new Size(75, 23), Name = "btnClose", Text = Strings.Ok, DialogResult = DialogResult.OK };
            SuspendLayout();
            customPanel.Location = new Point(0, 0);
            customPanel.Size = new Size(354, 252);
            customPanel.Controls.AddRange(new Control[] { listBox1, tbName, btnNew, btnDelete, btnSave });
            ClientSize = new Size(354, 298);
            Controls.Add(btnClose);
            CancelButton = btnClose;
            StartPosition = FormStartPosition.CenterParent;
            Name = "DlgCostCenters";
            Load += DlgCostCenters_Load;
            FormClosing += DlgCostCenters_FormClosing;
            ResumeLayout(false);
        }
    }
}
