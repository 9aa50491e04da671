/*
 * Lets the user choose which columns of a list view are shown, and in what order, using a
 * CheckedListBox whose items are the OLVColumnConfiguration objects passed in. Each row's check
 * state decides the column's fate: Checked shows it, Unchecked hides it, and Indeterminate marks a
 * column whose visibility the user may not change. The list starts from the live header collection
 * sorted by display index, followed by configured columns not currently in it. The Up/Down
 * buttons, drag and drop, and the Show/Hide buttons edit only the list. Only the OK click writes
 * the result back into the header collection, so Cancel leaves the columns untouched.
 */
using System;
using System.Windows.Forms;
using System.IO;
using ZalroRix.Shared.GUI.Controls;
using System.Collections.Generic;
using System.Drawing;

namespace ZalroRix.Shared.GUI.Forms
{
    /// <summary>
    /// Dialog, der die Spaltenauswahl einer OLV darstellt
    /// </summary>
    public class DlgSelectColumns : DlgParent
    {
        /// <summary>
        /// Every column in the collection must have an entry here, matched by reference, or
        /// FindConfiguration throws while the list is filled.
        /// </summary>
        private readonly List<OLVColumnConfiguration> initialConfigurations;
        /// <summary>
        /// Live header collection of the list view; it is read while filling and rebuilt in place
        /// by AdaptColumns on OK.
        /// </summary>
        private readonly ListView.ColumnHeaderCollection columns;
        /// <summary>
        /// Nesting counter rather than a flag: while it is above zero, chkColumnList_ItemCheck lets
        /// any check state through, so Swap and drag-drop can move Indeterminate rows without the
        /// lock reverting their state.
        /// </summary>
        private int suspendItemCheckEvent;
        /// <summary>
        /// Set by any check change, reorder or reset to defaults; it stays true even if the user
        /// later undoes the edit.
        /// </summary>
        private bool isChanged;
        private System.ComponentModel.IContainer components;
        private Button btnHide;
        private Button btnShow;
        private Button btnDown;
        private Button btnUp;
        private CheckedListBox chkColumnList;
        private GlassButton btnOK;
        private GlassButton btnCancel;
        private Label label1;
        private Button btnShowAll;
        private Button btnHideAll;
        private Button btnDefault;

        /// <summary>
        /// Erzeugt eine neue Instanz der Klasse
        /// </summary>
        /// <param name="initialConfiguration">Initialkonfiguration</param>
        /// <param name="columns">aktuelle Spaltenauswahl</param>
        public DlgSelectColumns(List<OLVColumnConfiguration> initialConfiguration, ListView.ColumnHeaderCollection columns)
        {
            InitializeComponent();

            this.initialConfigurations = initialConfiguration;
            this.columns = columns;

            // The fill runs before the handlers below are attached, so check states set while
            // filling do not reach chkColumnList_ItemCheck or mark the dialog as changed.
            FillItemsWithCurrentConfig();
            SetButtonStates();

            chkColumnList.ItemCheck += chkColumnList_ItemCheck;
            chkColumnList.SelectedValueChanged += chkColumnList_SelectedValueChanged;
            // Needed for the list to receive the DragOver and DragDrop events that its reorder
            // handlers rely on.
            chkColumnList.AllowDrop = true;
        }

        /// <summary>
        /// Erfragt, ob die Konfiguration in diesem Dialog geändert wurde
        /// </summary>
        public bool IsChanged
        {
            get
            {
                return isChanged;
            }
        }

        /// <summary>
        /// Used by the Default button: rebuilds the list in the order of initialConfigurations,
        /// taking visibility from each configuration's IsVisible rather than from the column
        /// itself.
        /// </summary>
        private void FillItemsWithInitialConfig()
        {
            chkColumnList.BeginUpdate();
            chkColumnList.Items.Clear();
            foreach (OLVColumnConfiguration configuration in initialConfigurations)
            {
                CheckState state;

                if (configuration.Column.UserCanChangeVisibility)
                {
                    if (configuration.IsVisible)
                        state = CheckState.Checked;
                    else
                        state = CheckState.Unchecked;
                }
                else
                {
                    state = CheckState.Indeterminate;
                }

                chkColumnList.Items.Add(configuration, state);
            }
            chkColumnList.EndUpdate();
        }

        /// <summary>
        /// First lists the columns in the collection by display order, then appends configured
        /// columns missing from it, whose state comes from the column's own IsVisible.
        /// </summary>
        private void FillItemsWithCurrentConfig()
        {
            chkColumnList.BeginUpdate();
            chkColumnList.Items.Clear();
            foreach (OLVColumn column in GetOrderedColumns(columns))
            {
                CheckState state;

                if (column.UserCanChangeVisibility)
                {
                    if (column.IsVisible)
                        state = CheckState.Checked;
                    else
                        state = CheckState.Unchecked;
                }
                else
                {
                    state = CheckState.Indeterminate;
                }

                chkColumnList.Items.Add(FindConfiguration(column), state);
            }

            // Columns absent from the collection have no display position, so they go after all
            // present columns, in configuration order.
            foreach (OLVColumnConfiguration configuration in initialConfigurations)
            {
                if (!columns.Contains(configuration.Column))
                {
                    CheckState state;

                    if (configuration.Column.UserCanChangeVisibility)
                    {
                        if (configuration.Column.IsVisible)
                            state = CheckState.Checked;
                        else
                            state = CheckState.Unchecked;
                    }
                    else
                    {
                        state = CheckState.Indeterminate;
                    }

                    chkColumnList.Items.Add(configuration, state);
                }
            }
            chkColumnList.EndUpdate();
        }

        /// <summary>
        /// Each header in the collection is cast to OLVColumn; the copy is sorted so that the
        /// collection itself keeps its order.
        /// </summary>
        private List<OLVColumn> GetOrderedColumns(ListView.ColumnHeaderCollection collection)
        {
            List<OLVColumn> definedSorting = new List<OLVColumn>();
            foreach (OLVColumn column in collection)
            {
                definedSorting.Add(column);
            }
            definedSorting.Sort(CompareColumnsByDisplayIndex);
            return definedSorting;
        }

        private static int CompareColumnsByDisplayIndex(OLVColumn left, OLVColumn right)
        {
            // Negative, zero or positive as left's DisplayIndex is below, equal to or above
            // right's; for example 1 and 3 give -2, so left sorts first.
            return left.DisplayIndex - right.DisplayIndex;
        }

        /// <summary>
        /// Linear search by reference identity, not equality; throws InvalidDataException when no
        /// configuration wraps the column.
        /// </summary>
        private OLVColumnConfiguration FindConfiguration(OLVColumn column)
        {
            foreach (OLVColumnConfiguration configuration in initialConfigurations)
            {
                if (ReferenceEquals(configuration.Column, column))
                    return configuration;
            }
            throw new InvalidDataException();
        }

        /// <summary>
        /// ItemCheck fires before the new state is stored, so SetButtonStates is queued with
        /// BeginInvoke to run after the change and read the updated state.
        /// </summary>
        private void chkColumnList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (suspendItemCheckEvent == 0)
            {
                // Indeterminate rows are locked: forcing NewValue back keeps user clicks and
                // ShowAll/HideAll from changing them.
                if (e.CurrentValue == CheckState.Indeterminate)
                {
                    e.NewValue = CheckState.Indeterminate;
                    return;
                }

                BeginInvoke(new Action(SetButtonStates));
                this.isChanged = true;
            }
            else
            {
                // While suspended the lock is skipped, letting Swap and DragDrop copy any state,
                // Indeterminate included, onto a row.
                BeginInvoke(new Action(SetButtonStates));
                this.isChanged = true;
            }
        }

        /// <summary>
        /// Rebuilds the header collection in list order. Checked rows become visible with
        /// consecutive display indices, Unchecked rows are hidden with DisplayIndex -1 and left
        /// out, and Indeterminate rows keep their current visibility. Example: rows A Checked, B
        /// Unchecked, C Checked give A index 0, C index 1 and B -1, and the collection holds A then
        /// C.
        /// </summary>
        private void AdaptColumns()
        {
            columns.Clear();
            int displayIndex = 0;
            for (int i = 0; i < chkColumnList.Items.Count; i++)
            {
                OLVColumnConfiguration configuration = (OLVColumnConfiguration)chkColumnList.Items[i];

                switch (chkColumnList.GetItemCheckState(i))
                {
                    case CheckState.Checked:
                        configuration.Column.IsVisible = true;
                        configuration.Column.DisplayIndex = displayIndex;
                        displayIndex++;
                        columns.Add(configuration.Column);
                        break;
                    case CheckState.Indeterminate:
                        // A locked column keeps its visibility; only its position is updated, or
                        // it gets -1 if hidden.
                        if (configuration.Column.IsVisible)
                        {
                            configuration.Column.DisplayIndex = displayIndex;
                            displayIndex++;
                            columns.Add(configuration.Column);
                        }
                        else
                        {
                            configuration.Column.DisplayIndex = -1;
                        }
                        break;
                    case CheckState.Unchecked:
                        configuration.Column.IsVisible = false;
                        configuration.Column.DisplayIndex = -1;
                        break;
                }
            }
        }

        private void chkColumnList_SelectedValueChanged(object sender, EventArgs e)
        {
            SetButtonStates();
        }

        /// <summary>
        /// Called directly on selection change and after the Show/Hide buttons, and queued through
        /// BeginInvoke after check changes.
        /// </summary>
        private void SetButtonStates()
        {
            int selected = chkColumnList.SelectedIndex;

            btnUp.Enabled = selected > 0;
            btnDown.Enabled = selected != -1 && selected < chkColumnList.Items.Count - 1;

            if (selected != -1)
            {
                CheckState state = chkColumnList.GetItemCheckState(selected);
                // Locked Indeterminate rows enable neither Show nor Hide.
                btnShow.Enabled = state == CheckState.Unchecked;
                btnHide.Enabled = state == CheckState.Checked;
            }
            else
            {
                btnShow.Enabled = false;
                btnHide.Enabled = false;
            }

            // OK is disabled when the current rows would leave no visible column.
            btnOK.Enabled = CountVisibleColumns() > 0;
        }

        /// <summary>
        /// Applies the same visibility rules as AdaptColumns without changing anything, so the
        /// count matches what OK would produce.
        /// </summary>
        private int CountVisibleColumns()
        {
            int result = 0;
            for (int i = 0; i < chkColumnList.Items.Count; i++)
            {
                OLVColumnConfiguration configuration = (OLVColumnConfiguration)chkColumnList.Items[i];

                switch (chkColumnList.GetItemCheckState(i))
                {
                    case CheckState.Checked:
                        result++;
                        break;
                    case CheckState.Indeterminate:
                        if (configuration.Column.IsVisible)
                        {
                            result++;
                        }
                        break;
                }
            }
            return result;
        }

        private void buttonUp_Click(object sender, EventArgs e)
        {
            int selected = chkColumnList.SelectedIndex;
            if (selected > 0)
            {
                // Swap keeps each row's check state with its item; the selection then follows the
                // moved row.
                Swap(selected - 1, selected);
                chkColumnList.SelectedIndex = selected - 1;

                this.isChanged = true;
            }
        }

        private void buttonDown_Click(object sender, EventArgs e)
        {
            int selected = chkColumnList.SelectedIndex;
            if (selected != -1 && selected < chkColumnList.Items.Count - 1)
            {
                Swap(selected, selected + 1);
                chkColumnList.SelectedIndex = selected + 1;

                this.isChanged = true;
            }
        }

        /// <summary>
        /// Items and check states are exchanged separately: the first row's item and state are
        /// saved, overwritten with the second's, then written into the second row; the counter
        /// stops the Indeterminate lock from blocking the state writes.
        /// </summary>
        private void Swap(int first, int second)
        {
            suspendItemCheckEvent++;

            object temp = chkColumnList.Items[first];
            CheckState state = chkColumnList.GetItemCheckState(first);

            chkColumnList.Items[first] = chkColumnList.Items[second];
            chkColumnList.SetItemCheckState(first, chkColumnList.GetItemCheckState(second));

            chkColumnList.Items[second] = temp;
            chkColumnList.SetItemCheckState(second, state);

            suspendItemCheckEvent--;
        }

        private void buttonShow_Click(object sender, EventArgs e)
        {
            int selected = chkColumnList.SelectedIndex;
            // The Show button is enabled only for an Unchecked selected row, so this goes through
            // ItemCheck and marks the dialog as changed.
            chkColumnList.SetItemCheckState(selected, CheckState.Checked);

            SetButtonStates();
        }

        private void buttonHide_Click(object sender, EventArgs e)
        {
            int selected = chkColumnList.SelectedIndex;
            chkColumnList.SetItemCheckState(selected, CheckState.Unchecked);

            SetButtonStates();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The only place the header collection is modified; Cancel skips it.
            AdaptColumns();

            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Dient als Click-EventHandler des ButtonShowAll
        /// </summary>
        public void buttonShowAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < chkColumnList.Items.Count; i++)
            {
                // Indeterminate rows are reset by the lock in chkColumnList_ItemCheck, so only
                // changeable columns become checked.
                chkColumnList.SetItemCheckState(i, CheckState.Checked);
            }

            SetButtonStates();
        }

        /// <summary>
        /// Dient als Click-EventHandler des ButtonHideAll
        /// </summary>
        public void buttonHideAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < chkColumnList.Items.Count; i++)
            {
                chkColumnList.SetItemCheckState(i, CheckState.Unchecked);
            }

            SetButtonStates();
        }

        private void buttonDefault_Click(object sender, EventArgs e)
        {
            // Replaces every row, discarding reorders and check changes made so far.
            FillItemsWithInitialConfig();
            this.isChanged = true;
        }

        /// <summary>
        /// Press position and pressed row used to start a drag; -1 means no left-button press is
        /// pending.
        /// </summary>
        private int mouseDownX = -1;
        private int mouseDownY = -1;
        private int mouseDownIndex = -1;

        private void chkColumnList_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                CheckedListBox box = sender as CheckedListBox;
                mouseDownX = e.X;
                mouseDownY = e.Y;
                // IndexFromPoint returns -1 for a press below the last row, which MouseMove then
                // ignores.
                mouseDownIndex = box.IndexFromPoint(e.X, e.Y);
            }
        }

        private void chkColumnList_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                mouseDownX = -1;
                mouseDownY = -1;
                mouseDownIndex = -1;
            }
        }

        private void chkColumnList_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && mouseDownIndex != -1)
            {
                CheckedListBox box = sender as CheckedListBox;

                int mouse_dX = Math.Abs(e.X - mouseDownX);
                int mouse_dY = Math.Abs(e.Y - mouseDownY);
                // A drag starts only after the mouse moves more than 5 pixels on either axis from
                // the press; for example a press at (10, 10) and a move to (10, 17) gives 7 on Y
                // and starts it.
                if (mouse_dX > 5 || mouse_dY > 5)
                    box.DoDragDrop(box.Items[mouseDownIndex], DragDropEffects.Move);
            }
        }

        private void chkColumnList_DragOver(object sender, DragEventArgs e)
        {
            // A drop is refused unless the data is a configuration dragged over the list itself;
            // the form's own DragOver is wired here too, and there the sender check fails.
            e.Effect = DragDropEffects.None;
            if (sender as CheckedListBox == chkColumnList)
            {
                if (e.Data.GetDataPresent(typeof(OLVColumnConfiguration)))
                {
                    int targetIndex = LocateItem(e.X, e.Y);

                    if (targetIndex == -1)
                        targetIndex = chkColumnList.Items.Count;

                    // Dropping at the dragged row's own index or the one after it would leave the
                    // order unchanged, so only other targets allow Move; for example dragging row
                    // 2 refuses targets 2 and 3.
                    if (targetIndex < mouseDownIndex || targetIndex > mouseDownIndex + 1)
                    {
                        e.Effect = DragDropEffects.Move;
                    }
                }
            }
        }

        /// <summary>
        /// DragEventArgs coordinates are in screen space, hence PointToClient; a point past the
        /// last row maps to Count, meaning insert at the end.
        /// </summary>
        private int LocateItem(int boxX, int boxY)
        {
            int index = chkColumnList.IndexFromPoint(chkColumnList.PointToClient(new Point(boxX, boxY)));
            if (index == -1)
                index = chkColumnList.Items.Count;
            return index;
        }

        private void chkColumnList_DragDrop(object sender, DragEventArgs e)
        {
            if ((sender as CheckedListBox) == chkColumnList)
            {
                // Suspended so that the moved row's Indeterminate state can be restored at its new
                // position.
                suspendItemCheckEvent++;

                OLVColumnConfiguration configuration = (OLVColumnConfiguration)chkColumnList.Items[mouseDownIndex];
                CheckState checkState = chkColumnList.GetItemCheckState(mouseDownIndex);
                int targetIndex = LocateItem(e.X, e.Y);

                chkColumnList.Items.RemoveAt(mouseDownIndex);
                // Removing the source row shifts later rows up by one, so a target below it moves
                // too; for example moving row 1 to before row 4 inserts at index 3.
                if (mouseDownIndex < targetIndex)
                    targetIndex--;
                chkColumnList.Items.Insert(targetIndex, configuration);
                chkColumnList.SetItemCheckState(targetIndex, checkState);
                chkColumnList.SelectedIndex = targetIndex;

                suspendItemCheckEvent--;

                this.isChanged = true;
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgSelectColumns));
            this.btnHide = new System.Windows.Forms.Button();
            this.btnShow = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.chkColumnList = new System.Windows.Forms.CheckedListBox();
            this.btnOK = new GlassButton();
            this.btnCancel = new GlassButton();
            this.label1 = new System.Windows.Forms.Label();
            this.btnShowAll = new System.Windows.Forms.Button();
            this.btnHideAll = new System.Windows.Forms.Button();
            this.btnDefault = new System.Windows.Forms.Button();
            this.customPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = System.Drawing.SystemColors.Control;
            this.customPanel.Controls.Add(this.btnDefault);
            this.customPanel.Controls.Add(this.label1);
            this.customPanel.Controls.Add(this.chkColumnList);
            this.customPanel.Controls.Add(this.btnHideAll);
            this.customPanel.Controls.Add(this.btnUp);
            this.customPanel.Controls.Add(this.btnShowAll);
            this.customPanel.Controls.Add(this.btnDown);
            this.customPanel.Controls.Add(this.btnShow);
            this.customPanel.Controls.Add(this.btnHide);
            this.helpProvider.SetShowHelp(this.customPanel, ((bool)(resources.GetObject("customPanel.ShowHelp"))));
            // 
            // helpProvider
            // 
            resources.ApplyResources(this.helpProvider, "helpProvider");
            // 
            // btnHide
            // 
            resources.ApplyResources(this.btnHide, "btnHide");
            this.btnHide.Name = "btnHide";
            this.btnHide.UseVisualStyleBackColor = true;
            this.btnHide.Click += new System.EventHandler(this.buttonHide_Click);
            // 
            // btnShow
            // 
            resources.ApplyResources(this.btnShow, "btnShow");
            this.btnShow.Name = "btnShow";
            this.btnShow.UseVisualStyleBackColor = true;
            this.btnShow.Click += new System.EventHandler(this.buttonShow_Click);
            // 
            // btnDown
            // 
            resources.ApplyResources(this.btnDown, "btnDown");
            this.btnDown.Name = "btnDown";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.buttonDown_Click);
            // 
            // btnUp
            // 
            resources.ApplyResources(this.btnUp, "btnUp");
            this.btnUp.Name = "btnUp";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // chkColumnList
            // 
            resources.ApplyResources(this.chkColumnList, "chkColumnList");
            this.chkColumnList.FormattingEnabled = true;
            this.chkColumnList.Name = "chkColumnList";
            this.chkColumnList.DragDrop += new System.Windows.Forms.DragEventHandler(this.chkColumnList_DragDrop);
            this.chkColumnList.DragOver += new System.Windows.Forms.DragEventHandler(this.chkColumnList_DragOver);
            this.chkColumnList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.chkColumnList_MouseDown);
            this.chkColumnList.MouseMove += new System.Windows.Forms.MouseEventHandler(this.chkColumnList_MouseMove);
            this.chkColumnList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.chkColumnList_MouseUp);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.helpProvider.SetShowHelp(this.btnOK, ((bool)(resources.GetObject("btnOK.ShowHelp"))));
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.helpProvider.SetShowHelp(this.btnCancel, ((bool)(resources.GetObject("btnCancel.ShowHelp"))));
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // btnShowAll
            // 
            resources.ApplyResources(this.btnShowAll, "btnShowAll");
            this.btnShowAll.Name = "btnShowAll";
            this.helpProvider.SetShowHelp(this.btnShowAll, ((bool)(resources.GetObject("btnShowAll.ShowHelp"))));
            this.btnShowAll.UseVisualStyleBackColor = true;
            this.btnShowAll.Click += new System.EventHandler(this.buttonShowAll_Click);
            // 
            // btnHideAll
            // 
            resources.ApplyResources(this.btnHideAll, "btnHideAll");
            this.btnHideAll.Name = "btnHideAll";
            this.helpProvider.SetShowHelp(this.btnHideAll, ((bool)(resources.GetObject("btnHideAll.ShowHelp"))));
            this.btnHideAll.UseVisualStyleBackColor = true;
            this.btnHideAll.Click += new System.EventHandler(this.buttonHideAll_Click);
            // 
            // btnDefault
            // 
            resources.ApplyResources(this.btnDefault, "btnDefault");
            this.btnDefault.Name = "btnDefault";
            this.helpProvider.SetShowHelp(this.btnDefault, ((bool)(resources.GetObject("btnDefault.ShowHelp"))));
            this.btnDefault.UseVisualStyleBackColor = true;
            this.btnDefault.Click += new System.EventHandler(this.buttonDefault_Click);
            // 
            // DlgSelectColumns
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "DlgSelectColumns";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ShowIcon = false;
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.chkColumnList_DragOver);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.customPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Parameterless delegate used to hand SetButtonStates to BeginInvoke.
        /// </summary>
        private delegate void Action();
    }
}
