/*
 * A cost center picker whose list can start with two extra rows, chosen by the SelectionType
 * flags: a no-assignment row with a null id and an edit row with an empty Guid. FillCombo rebuilds
 * the list, so SelectionType must be set before it is called, and it leaves the no-assignment row
 * selected when that row exists. Picking the edit row opens the cost center dialog, reloads the
 * list and selects what the dialog returns. Both extra rows are drawn in italics in the drop-down,
 * and the edit row has a line under it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.Shared.GUI.Controls.ComboBoxes
{
    public class CBCostCenters : UserControl
	{
		/// <summary>
		/// The values are bit flags tested with &amp;: All (3) adds both extra rows, Assigned (0)
		/// adds neither, 1 adds only the edit row and 2 only the no-assignment row.
		/// </summary>
		public enum SelectType
		{
			EditCostCenter = 0x01,
			NoAssignment = 0x02,
			All = 0x03,
			// The names PCAccounts uses: the transaction and rule editors offer the no-assignment and edit
			// entries; the statement filter offers only the cost centers themselves.
			AllAndNone = All, Involved = All, Assigned = 0x00,
		}

        /// <summary>
        /// Starts true so that selection changes made while the list is first filled are ignored;
        /// FillCombo clears it only at its very end.
        /// </summary>
        private bool vetoSelectedIndexChanged = true;
		private SelectType selectionType = SelectType.All;

        public ComboBox ComboBox
        {
            get
            {
                return comboBox1;
            }
        }

        /// <summary>
        /// Returns the selected row's id as it is, so the edit row yields Guid.Empty rather than
        /// null; with nothing selected it returns null.
        /// </summary>
        public Guid? SelectedCostCenterID
        {
            get
            {
                CostCenter costCenter = (CostCenter)comboBox1.SelectedItem;
                if (costCenter != null)
                {
                    if (costCenter.CostCenterId != null)
                        return costCenter.CostCenterId;
                    else
                        return null;
                }
                else
                    return null;
            }
            // Walks the rows in list order and selects the first match; a value that matches no
            // row leaves the current selection as it was.
            set
            {
                foreach (CostCenter item in comboBox1.Items)
                {
                    if (item.CostCenterId == null)
                    {
                        if (value != null)
                            continue;

                        comboBox1.SelectedItem = item;
                        return;
                    }

                    // Rows with a non-null id are compared with the nullable value, so a null value
                    // never matches them.
                    if (item.CostCenterId == value)
                    {
                        comboBox1.SelectedItem = item;
                        return;
                    }
                }
            }
        }

        public string SelectedCostCenterName
        {
            get
            {
                CostCenter costCenter = (CostCenter)comboBox1.SelectedItem;
                if (costCenter != null)
                {
                    return costCenter.Name;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

		public SelectType SelectionType
		{
			get
			{
				return selectionType;
			}
			set
			{
				selectionType = value;
			}
		}

		public CBCostCenters()
		{
			InitializeComponent();	
		}

        public void FillCombo()
        {
            // Blocks comboBox1_SelectedIndexChanged while the list is rebuilt and the default row
            // is selected, so the rebuild cannot open the dialog.
            vetoSelectedIndexChanged = true;
            comboBox1.Items.Clear();
			CostCenter costCenter;
			// The no-assignment row goes in first and the edit row second, both ahead of the rows
			// that CostCenter.FillCombo adds.
			if ((selectionType & SelectType.NoAssignment) == SelectType.NoAssignment)
			{
				costCenter = new CostCenter();
				costCenter.CostCenterId = null;
				costCenter.Name = Strings.String115;
				comboBox1.Items.Add(costCenter);
            }
            if ((selectionType & SelectType.EditCostCenter) == SelectType.EditCostCenter)
            {
                costCenter = new CostCenter();
                costCenter.CostCenterId = Guid.Empty;
                costCenter.Name = Strings.String27;
                comboBox1.Items.Add(costCenter);
            }
            CostCenter.FillCombo(comboBox1);
            // Selects the no-assignment row when SelectionType added it; otherwise no row has a
            // null id, so nothing in the setter matches.
            SelectedCostCenterID = null;
            vetoSelectedIndexChanged = false;
        }

        private void comboBox1_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Index is -1 when there is no item to draw, for example when the list is empty.
            if (e.Index < 0)
                return;
            CostCenter costCenter = (CostCenter)comboBox1.Items[e.Index];
            e.DrawBackground();
            e.DrawFocusRectangle();
            using (Brush textBrush = new SolidBrush(e.ForeColor))
            {
                Rectangle newBounds = e.Bounds;
                using (StringFormat strFmt = new StringFormat())
                {
                    strFmt.LineAlignment = StringAlignment.Center;
                    strFmt.Alignment = StringAlignment.Near;
                    Font itemFont = comboBox1.Font;
                    // Italics and the separator line apply only to the rows in the open list, not
                    // to the closed box's edit area.
                    if ((e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit)
                    {
                        if (costCenter.CostCenterId == null || (costCenter.CostCenterId != null && costCenter.CostCenterId.Value == Guid.Empty))
                            itemFont = new Font(comboBox1.Font, FontStyle.Italic);
                        if (costCenter.CostCenterId != null)
                        {
                            if (costCenter.CostCenterId.Value == Guid.Empty)
                                e.Graphics.DrawLine(new Pen(Color.Black, 1), new Point(newBounds.Left, newBounds.Bottom - 1), new Point(newBounds.Right, newBounds.Bottom - 1));
                        }
                    }
                    e.Graphics.DrawString(costCenter.Name, itemFont, textBrush, newBounds);
                }
            }
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (vetoSelectedIndexChanged)
                return;
            CostCenter costCenter = (CostCenter)comboBox1.SelectedItem;
            if (costCenter != null)
            {
                // Only the edit row has Guid.Empty as its id; the no-assignment row's null id does
                // not equal it.
                if (costCenter.CostCenterId == Guid.Empty)
                {
                    DlgCostCenters dlgCostCenters = new DlgCostCenters();
                    dlgCostCenters.ShowDialog();
                    // Reloads after the modal dialog closes so that changes made there show up;
                    // the dialog's SelectedGuid then replaces FillCombo's default selection, and a
                    // value that matches no row leaves that default.
                    FillCombo();
                    SelectedCostCenterID = dlgCostCenters.SelectedGuid;
                }
            }
        }

        private IContainer components;
        private ComboBox comboBox1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// OwnerDrawFixed is what makes comboBox1_DrawItem paint every row, and DropDownList limits
        /// the user to the listed rows.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CBCostCenters));
            comboBox1 = new ComboBox();
            SuspendLayout();
            resources.ApplyResources(comboBox1, "comboBox1");
            comboBox1.DrawMode = DrawMode.OwnerDrawFixed;
            comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox1.DropDownWidth = 260;
            comboBox1.FormattingEnabled = true;
            comboBox1.Name = "comboBox1";
            comboBox1.DrawItem += new DrawItemEventHandler(comboBox1_DrawItem);
            comboBox1.SelectedIndexChanged += new EventHandler(comboBox1_SelectedIndexChanged);
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Controls.Add(comboBox1);
            Name = "CBCostCenters";
            ResumeLayout(false);
        }
    }
}
