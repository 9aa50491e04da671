/*
 * Lets the user choose and order favourite commands by moving display texts between an
 * available-commands list and a favourites list. The constructor fills both lists from the
 * FavoriteMenuItemManager, leaving out already configured commands from the available side. Move
 * buttons and double-clicks transfer items between the lists, and up and down buttons reorder a
 * single selected favourite. After OK, the caller reads FavoriteCommandClassNams, which maps each
 * favourite text back to a class name through the same manager. Hide on OK keeps the form, and so
 * its lists, readable until the caller disposes it.
 */
using ZalroRix.Shared.GUI.Classes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace ZalroRix.PaymentStudio.Favorit
{
    /// <summary>
    /// Two-list dialog: available commands on one side, the ordered favourites on the other. Only
    /// the favourites list can be reordered.
    /// </summary>
    public class FavoriteMenuConfigurationDialog : Form
    {
        /// <summary>
        /// Ordered favourites; drag and drop is switched on for it in InitializeComponent.
        /// </summary>
        private ListViewWithInsertionGuide listViewFavoriteMenu;
        private Label labelFavoriteMenu;
        private Label labelExistingCommands;
        private Button buttonMoveAllToFavorite;
        private Button buttonMoveAllToExistingCommands;
        private Button buttonCancel;
        private Button buttonOK;
        private ListView listViewAvailableCommands;
        private Button buttonMoveSelectedToFavorite;
        private Button buttonbuttonMoveSelectedToExistingCommands;
        private Button buttonMoveSelectedUp;
        private Button buttonMoveSelectedDown;
        /// <summary>
        /// Each move button has its own ToolTip: titles are set in InitializeComponent, texts in
        /// the constructor from FMI members.
        /// </summary>
        private ToolTip toolTipMoveUp;
        private ToolTip toolTipMoveDown;
        private ToolTip toolTipSelectedToLeft;
        private ToolTip toolTipAllToLeft;
        private ToolTip toolTipSelectedToRight;
        private ToolTip toolTipAllToRight;
        private TextBox textBoxInstructionText;

        /// <summary>
        /// Held so the result property can turn list texts back into class names after the dialog
        /// closes.
        /// </summary>
        private FavoriteMenuItemManager FavoriteMenuItemManager { get; set; }

        public FavoriteMenuConfigurationDialog(FavoriteMenuItemManager fmiMgr)
        {
            // Must run first: the list views, buttons and tooltips are null until it has created
            // them.
            InitializeComponent();
            this.FavoriteMenuItemManager = fmiMgr;

            // Both lists hold display texts only; class names are looked up from the text again
            // when the result is read.
            listViewFavoriteMenu.Items.AddRange(fmiMgr.ConfiguredFavoriteMenuTexts.Select(r => new ListViewItem(r)).ToArray());
            // Commands already configured are passed in so they are left out of the available
            // list.
            listViewAvailableCommands.Items.AddRange(fmiMgr.GetAvailabeFavoriteMenuItemTexts(fmiMgr.ConfiguredFavoriteClassNames).Select(r => new ListViewItem(r)).ToArray());

            // Double-click handlers are attached here, unlike the button handlers, which are
            // attached in InitializeComponent.
            listViewFavoriteMenu.DoubleClick += ListViewFavoriteMenu_DoubleClick;
            listViewAvailableCommands.DoubleClick += ListViewAvailableCommands_DoubleClick;

            toolTipMoveUp.SetToolTip(buttonMoveSelectedUp, FMI.MoveUp);
            toolTipMoveDown.SetToolTip(buttonMoveSelectedDown, FMI.MoveDown);
            toolTipSelectedToLeft.SetToolTip(buttonbuttonMoveSelectedToExistingCommands, FMI.SelectedToLeft);
            toolTipSelectedToRight.SetToolTip(buttonMoveSelectedToFavorite, FMI.SelectedToRight);
            toolTipAllToLeft.SetToolTip(buttonMoveAllToExistingCommands, FMI.AllToLeft);
            toolTipAllToRight.SetToolTip(buttonMoveAllToFavorite, FMI.AllToRight);

            // Up and down only make sense for exactly one selected item; with none or several
            // selected both buttons are disabled.
            listViewFavoriteMenu.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler((object sender, ListViewItemSelectionChangedEventArgs e) => {
                // Runs on every item selection change, so the count reflects the current
                // selection; e.g. Ctrl-clicking a second item turns it to 2 and disables both
                // buttons.
                var oneSelected = listViewFavoriteMenu.SelectedItems != null && listViewFavoriteMenu.SelectedItems.Count == 1;
                buttonMoveSelectedDown.Enabled = oneSelected;
                buttonMoveSelectedUp.Enabled = oneSelected;
            });
        }

        /// <summary>
        /// Double-click moves only a single selected item; with several selected it does nothing,
        /// and the move buttons must be used.
        /// </summary>
        private void ListViewAvailableCommands_DoubleClick(object sender, EventArgs e)
        {
            if (listViewAvailableCommands.SelectedItems != null && listViewAvailableCommands.SelectedItems.Count == 1)
            {
                // Passes null sender and args; the click handler ignores both.
                ButtonMoveSelectedToFavorite_Click(null, null);
            }
        }

        /// <summary>
        /// Mirror of the available-list double-click: one selected favourite goes back to the
        /// available commands.
        /// </summary>
        private void ListViewFavoriteMenu_DoubleClick(object sender, EventArgs e)
        {
            if (listViewFavoriteMenu.SelectedItems != null && listViewFavoriteMenu.SelectedItems.Count == 1)
            {
                ButtonbuttonMoveSelectedToExistingCommands_Click(null, null);
            }
        }

        /// <summary>
        /// Order of the favourites list is lost here because a HashSet is returned. Two items with
        /// the same text collapse into one class name.
        /// </summary>
        public HashSet<string> FavoriteCommandClassNams
        {
            // Rebuilt from the current favourites on every read, so each call reflects later list
            // changes; an empty list gives an empty set.
            get
            {
                var classNames = new HashSet<string>();

                if (listViewFavoriteMenu.Items != null)
                {
                    foreach (var iter in listViewFavoriteMenu.Items)
                    {
                        // The cast is needed because ListViewItemCollection enumerates as object.
                        classNames.Add(FavoriteMenuItemManager.GetFavoriteMenuClassName(((ListViewItem)iter).Text));
                    }
                }

                return classNames;
            }
        }

        /// <summary>
        /// buttonOK has no DialogResult set in InitializeComponent, unlike buttonCancel, so it is
        /// assigned here.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Hide instead of Close keeps the form alive so the caller can still read the result
            // property before disposing it.
            DialogResult = DialogResult.OK;
            Hide();
        }

        /// <summary>
        /// Selected items are appended to the end of the favourites, in the order SelectedItems
        /// returns them.
        /// </summary>
        private void ButtonMoveSelectedToFavorite_Click(object sender, EventArgs e)
        {
            if (listViewAvailableCommands.SelectedItems != null && listViewAvailableCommands.SelectedItems.Count > 0)
            {
                var listViewItemsToMove = new List<ListViewItem>();
                // Selected items are copied first because removing from Items while enumerating
                // SelectedItems would change the collection being walked.
                foreach (ListViewItem lvi in listViewAvailableCommands.SelectedItems)
                {
                    listViewItemsToMove.Add(lvi);
                }

                // Clearing the selection empties SelectedItems, but the copied list still holds
                // the items to move.
                listViewAvailableCommands.SelectedItems.Clear();

                if (listViewItemsToMove.Any())
                {
                    foreach (var lvi in listViewItemsToMove)
                    {
                        // A new ListViewItem is created because an item cannot belong to two
                        // ListViews at once.
                        listViewFavoriteMenu.Items.Add(new ListViewItem(lvi.Text));
                        listViewAvailableCommands.Items.Remove(lvi);
                    }
                }
            }
        }

        /// <summary>
        /// Every available command is appended after the existing favourites in its current order;
        /// e.g. favourites [A] plus available [B, C] gives [A, B, C].
        /// </summary>
        private void ButtonMoveAllToFavorite_Click(object sender, EventArgs e)
        {
            if (listViewAvailableCommands.Items != null && listViewAvailableCommands.Items.Count > 0)
            {
                var listViewItemsToMove = new List<ListViewItem>();
                foreach (ListViewItem lvi in listViewAvailableCommands.Items)
                {
                    listViewItemsToMove.Add(lvi);
                }

                if (listViewItemsToMove.Any())
                {
                    foreach (var lvi in listViewItemsToMove)
                    {
                        listViewFavoriteMenu.Items.Add(new ListViewItem(lvi.Text));
                        listViewAvailableCommands.Items.Remove(lvi);
                    }
                }

                // Items have already been removed one by one, so this Clear only empties the list
                // if something was left.
                listViewAvailableCommands.Items.Clear();
            }
        }

        /// <summary>
        /// Moved items are appended to the end of the available list, so that list keeps the order
        /// in which items arrive rather than the order it was first filled in.
        /// </summary>
        private void ButtonMoveAllToExistingCommands_Click(object sender, EventArgs e)
        {
            if (listViewFavoriteMenu.Items != null && listViewFavoriteMenu.Items.Count > 0)
            {
                var listViewItemsToMove = new List<ListViewItem>();
                foreach (ListViewItem lvi in listViewFavoriteMenu.Items)
                {
                    listViewItemsToMove.Add(lvi);
                }

                if (listViewItemsToMove.Any())
                {
                    foreach (var lvi in listViewItemsToMove)
                    {
                        listViewAvailableCommands.Items.Add(new ListViewItem(lvi.Text));
                        listViewFavoriteMenu.Items.Remove(lvi);
                    }
                }

                listViewFavoriteMenu.Items.Clear();
            }
        }

        /// <summary>
        /// Each removed favourite is recreated as a new item at the end of the available list.
        /// </summary>
        private void ButtonbuttonMoveSelectedToExistingCommands_Click(object sender, EventArgs e)
        {
            if (listViewFavoriteMenu.SelectedItems != null && listViewFavoriteMenu.SelectedItems.Count > 0)
            {
                var listViewItemsToMove = new List<ListViewItem>();
                foreach (ListViewItem lvi in listViewFavoriteMenu.SelectedItems)
                {
                    listViewItemsToMove.Add(lvi);
                }

                // Clearing the selection before removing keeps the selection from shifting as
                // items are removed.
                listViewFavoriteMenu.SelectedItems.Clear();

                if (listViewItemsToMove.Any())
                {
                    foreach (var lvi in listViewItemsToMove)
                    {
                        listViewAvailableCommands.Items.Add(new ListViewItem(lvi.Text));
                        listViewFavoriteMenu.Items.Remove(lvi);
                    }
                }
            }
        }

        /// <summary>
        /// Moves one item up by one place; e.g. with [A, B, C] and C selected, index 2 is removed
        /// and reinserted at 1, giving [A, C, B].
        /// </summary>
        private void ButtonMoveSelectedUp_Click(object sender, EventArgs e)
        {
            if (listViewFavoriteMenu.SelectedItems != null && listViewFavoriteMenu.SelectedItems.Count == 1)
            {
                ListViewItem lvi = listViewFavoriteMenu.SelectedItems[0];
                var index = listViewFavoriteMenu.Items.IndexOf(lvi);
                // Index 0 is already first; the item stays put but is still reselected and
                // focused.
                if (index > 0)
                {
                    listViewFavoriteMenu.Items.RemoveAt(index);
                    listViewFavoriteMenu.Items.Insert(index - 1, lvi);
                }

                // Removing and reinserting drops the selection, so it is set again and focus
                // returned so the buttons stay enabled.
                lvi.Selected = true;
                listViewFavoriteMenu.Select();
            }
        }

        /// <summary>
        /// Moves one item down by one place; e.g. with [A, B, C] and A selected, index 0 is removed
        /// and reinserted at 1, giving [B, A, C].
        /// </summary>
        private void ButtonMoveSelectedDown_Click(object sender, EventArgs e)
        {
            if (listViewFavoriteMenu.SelectedItems != null && listViewFavoriteMenu.SelectedItems.Count == 1)
            {
                ListViewItem lvi = listViewFavoriteMenu.SelectedItems[0];
                var index = listViewFavoriteMenu.Items.IndexOf(lvi);
                // The last item cannot move down; e.g. with 3 items only indexes 0 and 1 move.
                if (index < listViewFavoriteMenu.Items.Count - 1)
                {
                    listViewFavoriteMenu.Items.RemoveAt(index);
                    listViewFavoriteMenu.Items.Insert(index + 1, lvi);
                }

                lvi.Selected = true;
                listViewFavoriteMenu.Select();
            }
        }

        /// <summary>
        /// Container created in InitializeComponent; all six ToolTips are registered in it and
        /// released with it in Dispose.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Disposes the component container only when disposing is true, then lets the base Form
        /// dispose its controls.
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
        /// Positions, sizes and texts come from the form's resources through ApplyResources; only
        /// names, behaviour flags and handlers are set in code. Enter triggers buttonOK as
        /// AcceptButton and Escape triggers buttonCancel as CancelButton. With ControlBox false
        /// there is no title-bar close button, so the dialog ends through these buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FavoriteMenuConfigurationDialog));
            this.labelFavoriteMenu = new System.Windows.Forms.Label();
            this.labelExistingCommands = new System.Windows.Forms.Label();
            this.buttonMoveAllToFavorite = new System.Windows.Forms.Button();
            this.buttonMoveAllToExistingCommands = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.listViewAvailableCommands = new System.Windows.Forms.ListView();
            this.buttonMoveSelectedToFavorite = new System.Windows.Forms.Button();
            this.buttonbuttonMoveSelectedToExistingCommands = new System.Windows.Forms.Button();
            this.buttonMoveSelectedUp = new System.Windows.Forms.Button();
            this.buttonMoveSelectedDown = new System.Windows.Forms.Button();
            this.toolTipMoveUp = new System.Windows.Forms.ToolTip(this.components);
            this.listViewFavoriteMenu = new ZalroRix.Shared.GUI.Classes.ListViewWithInsertionGuide();
            this.textBoxInstructionText = new System.Windows.Forms.TextBox();
            this.toolTipMoveDown = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipSelectedToLeft = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipAllToLeft = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipSelectedToRight = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipAllToRight = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // labelFavoriteMenu
            // 
            resources.ApplyResources(this.labelFavoriteMenu, "labelFavoriteMenu");
            this.labelFavoriteMenu.Name = "labelFavoriteMenu";
            // 
            // labelExistingCommands
            // 
            resources.ApplyResources(this.labelExistingCommands, "labelExistingCommands");
            this.labelExistingCommands.Name = "labelExistingCommands";
            // 
            // buttonMoveAllToFavorite
            // 
            resources.ApplyResources(this.buttonMoveAllToFavorite, "buttonMoveAllToFavorite");
            this.buttonMoveAllToFavorite.Name = "buttonMoveAllToFavorite";
            this.buttonMoveAllToFavorite.UseVisualStyleBackColor = true;
            this.buttonMoveAllToFavorite.Click += new System.EventHandler(this.ButtonMoveAllToFavorite_Click);
            // 
            // buttonMoveAllToExistingCommands
            // 
            resources.ApplyResources(this.buttonMoveAllToExistingCommands, "buttonMoveAllToExistingCommands");
            this.buttonMoveAllToExistingCommands.Name = "buttonMoveAllToExistingCommands";
            this.buttonMoveAllToExistingCommands.UseVisualStyleBackColor = true;
            this.buttonMoveAllToExistingCommands.Click += new System.EventHandler(this.ButtonMoveAllToExistingCommands_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // listViewAvailableCommands
            // 
            resources.ApplyResources(this.listViewAvailableCommands, "listViewAvailableCommands");
            this.listViewAvailableCommands.Name = "listViewAvailableCommands";
            this.listViewAvailableCommands.UseCompatibleStateImageBehavior = false;
            this.listViewAvailableCommands.View = System.Windows.Forms.View.List;
            // 
            // buttonMoveSelectedToFavorite
            // 
            resources.ApplyResources(this.buttonMoveSelectedToFavorite, "buttonMoveSelectedToFavorite");
            this.buttonMoveSelectedToFavorite.Name = "buttonMoveSelectedToFavorite";
            this.buttonMoveSelectedToFavorite.UseVisualStyleBackColor = true;
            this.buttonMoveSelectedToFavorite.Click += new System.EventHandler(this.ButtonMoveSelectedToFavorite_Click);
            // 
            // buttonbuttonMoveSelectedToExistingCommands
            // 
            resources.ApplyResources(this.buttonbuttonMoveSelectedToExistingCommands, "buttonbuttonMoveSelectedToExistingCommands");
            this.buttonbuttonMoveSelectedToExistingCommands.Name = "buttonbuttonMoveSelectedToExistingCommands";
            this.buttonbuttonMoveSelectedToExistingCommands.UseVisualStyleBackColor = true;
            this.buttonbuttonMoveSelectedToExistingCommands.Click += new System.EventHandler(this.ButtonbuttonMoveSelectedToExistingCommands_Click);
            // 
            // buttonMoveSelectedUp
            // 
            resources.ApplyResources(this.buttonMoveSelectedUp, "buttonMoveSelectedUp");
            this.buttonMoveSelectedUp.Name = "buttonMoveSelectedUp";
            this.buttonMoveSelectedUp.UseVisualStyleBackColor = true;
            this.buttonMoveSelectedUp.Click += new System.EventHandler(this.ButtonMoveSelectedUp_Click);
            // 
            // buttonMoveSelectedDown
            // 
            resources.ApplyResources(this.buttonMoveSelectedDown, "buttonMoveSelectedDown");
            this.buttonMoveSelectedDown.Name = "buttonMoveSelectedDown";
            this.buttonMoveSelectedDown.UseVisualStyleBackColor = true;
            this.buttonMoveSelectedDown.Click += new System.EventHandler(this.ButtonMoveSelectedDown_Click);
            // 
            // toolTipMoveUp
            // 
            this.toolTipMoveUp.ToolTipTitle = " ↑";
            // 
            // listViewFavoriteMenu
            // 
            this.listViewFavoriteMenu.AllowDrop = true;
            this.listViewFavoriteMenu.AllowItemDrag = true;
            resources.ApplyResources(this.listViewFavoriteMenu, "listViewFavoriteMenu");
            this.listViewFavoriteMenu.Name = "listViewFavoriteMenu";
            this.listViewFavoriteMenu.UseCompatibleStateImageBehavior = false;
            this.listViewFavoriteMenu.View = System.Windows.Forms.View.List;
            // 
            // textBoxInstructionText
            // 
            this.textBoxInstructionText.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxInstructionText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.textBoxInstructionText, "textBoxInstructionText");
            this.textBoxInstructionText.Name = "textBoxInstructionText";
            this.textBoxInstructionText.ReadOnly = true;
            // 
            // toolTipMoveDown
            // 
            this.toolTipMoveDown.ToolTipTitle = " ↓";
            // 
            // toolTipSelectedToLeft
            // 
            this.toolTipSelectedToLeft.ToolTipTitle = " <";
            // 
            // toolTipAllToLeft
            // 
            this.toolTipAllToLeft.ToolTipTitle = "<<";
            // 
            // toolTipSelectedToRight
            // 
            this.toolTipSelectedToRight.ToolTipTitle = ">";
            // 
            // toolTipAllToRight
            // 
            this.toolTipAllToRight.ToolTipTitle = ">>";
            // 
            // FavoriteMenuConfigurationDialog
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ControlBox = false;
            this.Controls.Add(this.textBoxInstructionText);
            this.Controls.Add(this.buttonMoveSelectedDown);
            this.Controls.Add(this.buttonMoveSelectedUp);
            this.Controls.Add(this.buttonbuttonMoveSelectedToExistingCommands);
            this.Controls.Add(this.buttonMoveSelectedToFavorite);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonMoveAllToExistingCommands);
            this.Controls.Add(this.buttonMoveAllToFavorite);
            this.Controls.Add(this.labelExistingCommands);
            this.Controls.Add(this.labelFavoriteMenu);
            this.Controls.Add(this.listViewAvailableCommands);
            this.Controls.Add(this.listViewFavoriteMenu);
            this.DoubleBuffered = true;
            this.Name = "FavoriteMenuConfigurationDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
