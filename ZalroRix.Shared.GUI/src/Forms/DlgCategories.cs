/*
 * A Windows Forms dialog that lists main categories and categories, and lets the user create, edit
 * and delete them. The list box holds VWCategory rows, and their Type decides how each row is
 * treated: -4 is a type heading, -3 is a main category, and other values are categories whose Type
 * is the 1-based index into cbTyp. The dialog has three modes, and SetDialogMode shows, hides and
 * resizes controls for each one. OK validates the input, writes it through MainCategory and
 * Category, refills the list and raises EventCenter.FireCategoriesModified. VetoClosing keeps OK
 * and Cancel from ending the dialog while editing, and FormClosing captures the selected row's
 * CategoryId for SelectedGuid.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Forms
{
    public class DlgCategories : DlgParent
    {
        #region private vars
        /// <summary>
        /// Always equals dialogMode != Select. SetDialogMode keeps the two in step, and
        /// btnCancel_Click reads only this flag.
        /// </summary>
        private bool dialogInEditMode = false;
        private DialogMode dialogMode;
        string originalName;
        string originalMainName;
        /// <summary>
        /// Guid.Empty while creating a category (btnNew_Click) and the edited category's id while
        /// editing. It is passed to Category.Validate and Category.WriteCategory.
        /// </summary>
        Guid originalGuid;
        /// <summary>
        /// Id of the main category being edited, or the one the edited category belonged to. After
        /// a category is saved, this main category is deleted if it has no categories left.
        /// </summary>
        Guid originalMainGuid;
        /// <summary>
        /// Filled only in DlgCategories_FormClosing, so it is meaningful only after the dialog has
        /// closed.
        /// </summary>
        private Guid? selectedGuid;
        #endregion

        #region constructor
        public DlgCategories()
        {
            InitializeComponent();
        }
        #endregion

        #region public properties
        /// <summary>
        /// Null when no row was selected at closing. Otherwise it is the selected row's CategoryId,
        /// which is itself nullable.
        /// </summary>
        public Guid? SelectedGuid { get { return selectedGuid; } }
        #endregion

        #region events
        /// <summary>
        /// The rest of the dialog converts combo index i into MainCategoryType i + 1, so these four
        /// items must stay in this order. For example, index 2 (Einnahmen) becomes type 3.
        /// </summary>
        private void DlgCategories_Load(object sender, System.EventArgs e)
        {
            cbTyp.Items.Add(MainCategory.GetNameFromType(MainCategory.MainCategoryType.Einzahlungen));
            cbTyp.Items.Add(MainCategory.GetNameFromType(MainCategory.MainCategoryType.Auszahlungen));
            cbTyp.Items.Add(MainCategory.GetNameFromType(MainCategory.MainCategoryType.Einnahmen));
            cbTyp.Items.Add(MainCategory.GetNameFromType(MainCategory.MainCategoryType.Ausgaben));
            VWCategory.FillListBox(listBox1, Guid.Empty, 0);
            SetDialogMode(DialogMode.Select);
            // Selecting the first row raises listBox1_SelectedIndexChanged, which sets the Edit
            // and Delete buttons for that row.
            if (listBox1.Items.Count > 0)
            {
                listBox1.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Prefills type and main category from the selected row so a new category lands under it.
        /// For example, a category row with Type 2 selects cbTyp index 1 and then that row's main
        /// category.
        /// </summary>
        private void btnNew_Click(object sender, System.EventArgs e)
        {
            if (listBox1.SelectedItem != null)
            {
                VWCategory oldCat = (VWCategory)listBox1.SelectedItem;
                // A heading row carries the type name in Category, and that name matches one of
                // the cbTyp items.
                if (oldCat.Type == -4)
                    cbTyp.SelectedItem = oldCat.Category;
                else if (oldCat.Type == -3)
                {
                    // For main-category rows the type is in SubType, not Type. Changing cbTyp
                    // reloads cbMainCategory through cbTyp_SelectedIndexChanged, so the loop below
                    // searches that type's main categories.
                    cbTyp.SelectedIndex = oldCat.SubType.Value - 1;
                    Application.DoEvents();
                    foreach (MainCategory cat in cbMainCategory.Items)
                    {
                        if (cat.MainCategoryId == oldCat.MainCategoryId)
                        {
                            cbMainCategory.SelectedItem = cat;
                            break;
                        }
                    }
                }
                else
                {
                    cbTyp.SelectedIndex = oldCat.Type.Value - 1;
                    Application.DoEvents();
                    foreach (MainCategory cat in cbMainCategory.Items)
                    {
                        if (cat.MainCategoryId == oldCat.MainCategoryId)
                        {
                            cbMainCategory.SelectedItem = cat;
                            break;
                        }
                    }
                }
                // Empty name and originalGuid mark the edit as a new category for ValidateEdit and
                // the write in btnOK_Click.
                originalName = tbCategory.Text = string.Empty;
                originalGuid = Guid.Empty;
                SetDialogMode(DialogMode.EditCategory);
            }
        }

        /// <summary>
        /// btnCancel is the form's CancelButton and has DialogResult.Cancel. In Select mode it
        /// simply lets the dialog close.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            if (dialogInEditMode == true)
            {
                SetDialogMode(DialogMode.Select);
                // Set after SetDialogMode, because SetDialogMode clears VetoClosing at its end.
                this.VetoClosing = true;
            }
        }

        /// <summary>
        /// Runs in two passes: validate for the current mode, and stop with VetoClosing set if
        /// validation fails; then write the data. The resulting id is used to reselect the row when
        /// the list is refilled. In Select mode neither switch matches, and only the list refresh
        /// and event run.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            Guid categoryId = Guid.Empty;

            //Validierung:
            switch (dialogMode)
            {
                case DialogMode.EditMainCategory:
                    if (ValidateEditMain() == false)
                    {
                        this.VetoClosing = true;
                        return;
                    }
                    break;
                case DialogMode.EditCategory:
                    if (ValidateEdit() == false)
                    {
                        this.VetoClosing = true;
                        return;
                    }
                    break;
            }

            bool isNew = true;

            //Änderungen vornehmen:
            switch (dialogMode)
            {
                case DialogMode.EditMainCategory:
                    // Type comes from the cbTyp index + 1. originalMainGuid identifies the main
                    // category being renamed.
                    categoryId = MainCategory.WriteCategory((int)cbTyp.SelectedIndex + 1, originalMainGuid, tbMainCategory.Text.Trim(), false, ref isNew, UserContext.Instance.CurrentMandatorId);
                    LoadMainCategoriesToCombo();
                    break;
                case DialogMode.EditCategory:
                    // The main category comes either from the combo's selected item or from the
                    // text typed into the editable combo, looked up by name for the chosen type
                    // and the current mandator.
                    Guid mainId = Guid.Empty;
                    int mandatorId = UserContext.Instance.CurrentMandatorId;
                    //Prüfen, ob es Hauptkategorie bereits gibt:
                    if (cbMainCategory.SelectedItem != null)
                    {
                        mainId = ((MainCategory)cbMainCategory.SelectedItem).MainCategoryId.Value;
                    }
                    else
                    {
                        //Die Auswahl wird auf Existenz geprüft, wenn nicht vorhanden ==> mit den Werten erstellen.
                        //Wenn bereits vorhanden ==> holen
                        mainId = MainCategory.GetIdFromName(cbMainCategory.Text.Trim(), (MainCategory.MainCategoryType)(cbTyp.SelectedIndex + 1), UserContext.Instance.CurrentMandatorId);
                    }

                    // The main category is written first, and the id returned is fed to
                    // Category.WriteCategory. From there on categoryId holds the category's id,
                    // not the main category's.
                    categoryId = MainCategory.WriteCategory((int)cbTyp.SelectedIndex + 1, mainId, cbMainCategory.Text.Trim(), false, ref isNew, mandatorId);
                    categoryId = Category.WriteCategory(categoryId, originalGuid, tbCategory.Text.Trim(), null, null, null, mandatorId);
                    // When a category moves to another main category, the old main category is
                    // removed once its collection comes back null.
                    if (Category.GetCollectionForMainCategory(originalMainGuid) == null)
                    {
                        MainCategory.DeleteCategory(originalMainGuid);
                    }
                    LoadMainCategoriesToCombo();
                    break;
            }
            // Refills the list and selects the row with the written id, so the user sees the saved
            // entry.
            VWCategory.FillListBox(listBox1, categoryId, 0);
            EventCenter.FireCategoriesModified();
            SetDialogMode(DialogMode.Select);
        }

        /// <summary>
        /// Loads the selected row into the edit controls. Heading rows are ignored, main-category
        /// rows open EditMainCategory, and everything else opens EditCategory.
        /// </summary>
        private void btnEdit_Click(object sender, System.EventArgs e)
        {
            if (listBox1.SelectedItem != null)
            {
                VWCategory catData = (VWCategory)listBox1.SelectedItem;

                switch (catData.Type)
                {
                    case -4:
                        return;
                    case -3:
                        // Setting cbTyp first reloads cbMainCategory for that type. tbCategory is
                        // cleared because only the main-category name is edited in this mode.
                        cbTyp.SelectedIndex = catData.SubType.Value - 1;
                        Application.DoEvents();
                        originalName = string.Empty;
                        tbMainCategory.Text = originalMainName = catData.Category;
                        tbCategory.Text = string.Empty;
                        originalMainGuid = catData.MainCategoryId.Value;
                        SetDialogMode(DialogMode.EditMainCategory);
                        return;
                    default:
                        cbTyp.SelectedIndex = catData.Type.Value - 1;
                        Application.DoEvents();

                        // Reselects the row's main category in the list that the type change just
                        // reloaded. If no item has that id, the first item chosen by
                        // LoadMainCategoriesToCombo stays selected.
                        foreach (MainCategory mainCat in cbMainCategory.Items)
                        {
                            if (mainCat.MainCategoryId == catData.MainCategoryId)
                            {
                                cbMainCategory.SelectedItem = mainCat;
                                break;
                            }
                        }
                        originalMainName = catData.MainCategory;
                        tbCategory.Text = originalName = catData.Category;
                        originalMainGuid = catData.MainCategoryId.Value;
                        originalGuid = catData.CategoryId.Value;
                        SetDialogMode(DialogMode.EditCategory);
                        break;
                }
            }
        }

        /// <summary>
        /// An edit in progress is cancelled first. btnEdit is only visible in Select mode, so the
        /// edit would otherwise not start on the double-clicked row.
        /// </summary>
        private void listBox1_DoubleClick(object sender, System.EventArgs e)
        {
            if (this.dialogMode != DialogMode.Select)
            {
                btnCancel.PerformClick();
            }
            btnEdit.PerformClick();
        }

        /// <summary>
        /// Which id ends up non-empty decides the target: mainGuid for main-category rows, guid for
        /// category rows. Heading rows cannot be deleted.
        /// </summary>
        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            if (listBox1.SelectedItem == null)
            {
                return;
            }

            VWCategory cat = (VWCategory)listBox1.SelectedItem;
            Guid mainGuid = Guid.Empty;
            Guid guid = Guid.Empty;
            string question = string.Empty;

            switch (cat.Type)
            {
                case -4:
                    return;
                case -3:
                    mainGuid = cat.MainCategoryId.Value;
                    question = Strings.String158;
                    break;
                default:
                    guid = cat.CategoryId.Value;
                    question = Strings.String159;
                    break;
            }

            // The question text is a format string that receives the row's display name.
            if (MessageBox.Show(string.Format(question, cat.Category), Strings.String152, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                bool ok;
                // Remembered so FillListBox can put the selection back at the same position after
                // the row is gone.
                int index = listBox1.SelectedIndex;
                if (guid == Guid.Empty)
                {
                    ok = MainCategory.DeleteCategory(mainGuid);
                }
                else
                {
                    ok = Category.DeleteCategory(guid);
                }
                if (ok == false)
                {
                    // The reason shown is UserContext.Instance.LastErrorMessage.
                    MessageBox.Show(string.Format(Strings.String160, UserContext.Instance.LastErrorMessage), Strings.String152, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    LoadMainCategoriesToCombo();
                    VWCategory.FillListBox(listBox1, Guid.Empty, index);
                }
            }

            // Raised on every path past the heading check, including when the user answered No or
            // the delete failed.
            EventCenter.FireCategoriesModified();
        }
        #endregion

        #region DialogEvents

        private void DlgCategories_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (listBox1.SelectedItem != null)
            {
                selectedGuid = ((VWCategory)listBox1.SelectedItem).CategoryId;
            }
            else
            {
                selectedGuid = null;
            }
        }

        #endregion

        #region DlgMethods


        /// <summary>
        /// Edit and Delete are disabled on heading rows. With no selected item the buttons keep
        /// their previous state.
        /// </summary>
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBox1.SelectedItem != null)
            {
                VWCategory cat = (VWCategory)listBox1.SelectedItem;

                btnEdit.Enabled = !(cat.Type == -4);
                btnDelete.Enabled = !(cat.Type == -4);
            }
        }

        /// <summary>
        /// Owner draw for the list box (DrawMode.OwnerDrawFixed). e.Index is negative when there is
        /// no item to draw, for example in an empty list.
        /// </summary>
        private void listBox1_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0)
            {
                return;
            }
            VWCategory currentCategory = (VWCategory)listBox1.Items[e.Index];
            e.DrawBackground();
            e.DrawFocusRectangle();

            using (Brush b = new SolidBrush((listBox1.Enabled ? e.ForeColor : SystemColors.GrayText)))
            using (StringFormat f = new StringFormat())
            {
                f.LineAlignment = StringAlignment.Center;
                f.Alignment = StringAlignment.Near;

                Font fnt = listBox1.Font;
                // Main categories are drawn bold and headings bold and underlined. Other rows use
                // the list font unchanged.
                if (currentCategory.Type == -3)
                {
                    fnt = new System.Drawing.Font(listBox1.Font, FontStyle.Bold);
                }
                else if (currentCategory.Type == -4)
                {
                    fnt = new System.Drawing.Font(listBox1.Font, FontStyle.Bold | FontStyle.Underline);
                }

                // Indents show the hierarchy: headings at the left edge, main categories 10 px in,
                // categories (Type > 0) 20 px in. With bounds Left 0 and Width 200, a category is
                // drawn at x 20 and 170 px wide.
                Rectangle rect = e.Bounds;
                if (currentCategory.Type == -3)
                {
                    rect = new Rectangle(e.Bounds.Left + 10, e.Bounds.Top, e.Bounds.Width - 30, e.Bounds.Height);
                }
                else if (currentCategory.Type > 0)
                {
                    rect = new Rectangle(e.Bounds.Left + 20, e.Bounds.Top, e.Bounds.Width - 30, e.Bounds.Height);
                }
                e.Graphics.DrawString(currentCategory.Category, fnt, b, rect, f);
            }
        }


        /// <summary>
        /// Keeps cbMainCategory showing only the main categories of the selected type, for the
        /// current mandator.
        /// </summary>
        private void cbTyp_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadMainCategoriesToCombo();
        }

        #endregion

        #region helper methods
        /// <summary>
        /// The single place that switches modes. Select shows New/Edit/Delete and a tall list. Both
        /// edit modes show the type combo and shorten the list to end 10 px above lblTyp. For
        /// example, with the list at Y 10 and lblTyp at Y 200, the list is 180 px high.
        /// </summary>
        private void SetDialogMode(DialogMode mode)
        {
            dialogInEditMode = (mode != DialogMode.Select);
            dialogMode = mode;

            btnNew.Visible = (mode == DialogMode.Select);
            btnEdit.Visible = (mode == DialogMode.Select);
            btnDelete.Visible = (mode == DialogMode.Select);

            lblTyp.Visible = (mode != DialogMode.Select);
            lblMainCategory.Visible = (mode != DialogMode.Select);
            lblCategory.Visible = (mode != DialogMode.Select);

            // In EditMainCategory the category label and text box stay visible but disabled, so
            // only the main-category name can be typed.
            lblCategory.Enabled = (mode == DialogMode.EditCategory);

            tbMainCategory.Visible = (mode == DialogMode.EditMainCategory);
            tbCategory.Visible = (mode != DialogMode.Select);
            tbCategory.Enabled = (mode == DialogMode.EditCategory);

            cbTyp.Visible = (mode != DialogMode.Select);
            cbMainCategory.Visible = (mode == DialogMode.EditCategory);

            btnOK.Visible = (mode != DialogMode.Select);
            btnCancel.Text = (mode == DialogMode.Select ? Strings.String148 : Strings.String147);

            if (mode == DialogMode.Select)
            {
                // In Select mode the list stretches down to the bottom edge of the hidden
                // tbCategory.
                listBox1.Size = new Size(listBox1.Size.Width, tbCategory.Location.Y + tbCategory.Size.Height - listBox1.Location.Y);
                listBox1.Select();
                // Returning to Select resets the remembered ids and names, so the next edit starts
                // from a clean state.
                originalMainGuid = Guid.Empty;
                originalGuid = Guid.Empty;
                originalMainName = string.Empty;
                originalName = string.Empty;
            }
            else if (mode == DialogMode.EditMainCategory)
            {
                listBox1.Size = new Size(listBox1.Size.Width, lblTyp.Location.Y - listBox1.Location.Y - 10);
                tbMainCategory.Select();
            }
            else
            {
                listBox1.Size = new Size(listBox1.Size.Width, lblTyp.Location.Y - listBox1.Location.Y - 10);
                tbCategory.Select();
            }

            this.VetoClosing = false;
        }

        /// <summary>
        /// Rejects an empty name. It then asks MainCategory.Validate, with the type, the edited id
        /// and the mandator. The balloon message names the selected type.
        /// </summary>
        private bool ValidateEditMain()
        {
            if (tbMainCategory.Text.Trim() == string.Empty)
            {
                ShowBalloonMessage(Strings.String154, tbMainCategory);
                this.VetoClosing = true;
                return false;
            }

            if (MainCategory.Validate((int)cbTyp.SelectedIndex + 1, originalMainGuid, tbMainCategory.Text.Trim(), UserContext.Instance.CurrentMandatorId) == false)
            {
                ShowBalloonMessage(string.Format(Strings.String155, cbTyp.SelectedItem.ToString()), tbMainCategory);
                this.VetoClosing = true;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Resolves the target main category the same way btnOK_Click does, then checks the
        /// category name. Category.Validate receives that main id, originalGuid and the trimmed
        /// name.
        /// </summary>
        private bool ValidateEdit()
        {
            Guid mainId;

            //Die Auswahl/Eintrag wird auf Existenz geprüft, wenn nicht vorhanden ==> mit den Werten erstellen.
            if (cbMainCategory.SelectedItem == null)
            {
                // With nothing selected, the editable combo's text is the main-category name.
                // Blank text gets the same message as an empty main-category name.
                if (cbMainCategory.Text.Trim() == string.Empty)
                {
                    ShowBalloonMessage(Strings.String154, cbMainCategory);
                    this.VetoClosing = true;
                    return false;
                }
                mainId = MainCategory.GetIdFromName(cbMainCategory.Text.Trim(), (MainCategory.MainCategoryType)cbTyp.SelectedIndex + 1, UserContext.Instance.CurrentMandatorId);
            }
            else
            {
                mainId = ((MainCategory)cbMainCategory.SelectedItem).MainCategoryId.Value;
            }

            if (tbCategory.Text.Trim() == string.Empty)
            {
                ShowBalloonMessage(Strings.String156, tbCategory);
                this.VetoClosing = true;
                return false;
            }

            if (Category.Validate(mainId, originalGuid, tbCategory.Text.Trim()) == false)
            {
                ShowBalloonMessage(string.Format(Strings.String157, cbMainCategory.Text.Trim()), tbCategory);
                this.VetoClosing = true;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Clears and refills cbMainCategory for the type implied by the cbTyp index + 1, then
        /// selects the first entry. If the collection is null, the combo stays empty.
        /// </summary>
        private void LoadMainCategoriesToCombo()
        {
            MainCategoryCollection coll = MainCategory.GetCollection((MainCategory.MainCategoryType)cbTyp.SelectedIndex + 1, UserContext.Instance.CurrentMandatorId);
            cbMainCategory.Items.Clear();
            if (coll != null)
            {
                foreach (MainCategory cat in coll)
                {
                    cbMainCategory.Items.Add(cat);
                }
                if (cbMainCategory.Items.Count > 0)
                {
                    cbMainCategory.SelectedIndex = 0;
                }
            }
        }
        #endregion

        #region private formcode
        /// <summary>
        /// Select only browses. EditMainCategory edits a main category's name through
        /// tbMainCategory. EditCategory edits a category and picks its main category in
        /// cbMainCategory.
        /// </summary>
        enum DialogMode
        {
            Select = 0,
            EditMainCategory = 1,
            EditCategory = 2
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes designer components, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designercode

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgCategories));
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.btnNew = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnEdit = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnDelete = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.tbCategory = new System.Windows.Forms.TextBox();
            this.lblCategory = new System.Windows.Forms.Label();
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.lblTyp = new System.Windows.Forms.Label();
            this.cbTyp = new System.Windows.Forms.ComboBox();
            this.lblMainCategory = new System.Windows.Forms.Label();
            this.cbMainCategory = new System.Windows.Forms.ComboBox();
            this.tbMainCategory = new System.Windows.Forms.TextBox();
            this.customPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // DlgCategories.customPanel
            // 
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = System.Drawing.SystemColors.Control;
            this.customPanel.Controls.Add(this.tbMainCategory);
            this.customPanel.Controls.Add(this.cbMainCategory);
            this.customPanel.Controls.Add(this.lblMainCategory);
            this.customPanel.Controls.Add(this.cbTyp);
            this.customPanel.Controls.Add(this.lblTyp);
            this.customPanel.Controls.Add(this.btnCancel);
            this.customPanel.Controls.Add(this.btnOK);
            this.customPanel.Controls.Add(this.lblCategory);
            this.customPanel.Controls.Add(this.btnDelete);
            this.customPanel.Controls.Add(this.tbCategory);
            this.customPanel.Controls.Add(this.listBox1);
            this.customPanel.Controls.Add(this.btnEdit);
            this.customPanel.Controls.Add(this.btnNew);
            // 
            // listBox1
            // 
            resources.ApplyResources(this.listBox1, "listBox1");
            this.listBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Name = "listBox1";
            this.listBox1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBox1_DrawItem);
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            this.listBox1.DoubleClick += new System.EventHandler(this.listBox1_DoubleClick);
            // 
            // btnNew
            // 
            resources.ApplyResources(this.btnNew, "btnNew");
            this.btnNew.Name = "btnNew";
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnEdit
            // 
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // tbCategory
            // 
            resources.ApplyResources(this.tbCategory, "tbCategory");
            this.tbCategory.Name = "tbCategory";
            // 
            // lblCategory
            // 
            resources.ApplyResources(this.lblCategory, "lblCategory");
            this.lblCategory.Name = "lblCategory";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lblTyp
            // 
            resources.ApplyResources(this.lblTyp, "lblTyp");
            this.lblTyp.Name = "lblTyp";
            // 
            // cbTyp
            // 
            resources.ApplyResources(this.cbTyp, "cbTyp");
            this.cbTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTyp.FormattingEnabled = true;
            this.cbTyp.Name = "cbTyp";
            this.cbTyp.SelectedIndexChanged += new System.EventHandler(this.cbTyp_SelectedIndexChanged);
            // 
            // lblMainCategory
            // 
            resources.ApplyResources(this.lblMainCategory, "lblMainCategory");
            this.lblMainCategory.Name = "lblMainCategory";
            // 
            // cbMainCategory
            // 
            resources.ApplyResources(this.cbMainCategory, "cbMainCategory");
            this.cbMainCategory.FormattingEnabled = true;
            this.cbMainCategory.Name = "cbMainCategory";
            // 
            // tbMainCategory
            // 
            resources.ApplyResources(this.tbMainCategory, "tbMainCategory");
            this.tbMainCategory.Name = "tbMainCategory";
            // 
            // DlgCategories
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "DlgCategories";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.DlgCategories_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgCategories_FormClosing);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
        private GlassButton btnDelete;
        /// <summary>
        /// Items are VWCategory objects, and their Type drives drawing, button states and the edit
        /// flow.
        /// </summary>
        private System.Windows.Forms.ListBox listBox1;
        private GlassButton btnEdit;
        private GlassButton btnNew;
        private System.Windows.Forms.Label lblCategory;
        private System.Windows.Forms.TextBox tbCategory;
        private GlassButton btnCancel;
        private GlassButton btnOK;
        /// <summary>
        /// DropDownStyle is left at the ComboBox default, so the user can type a main-category name
        /// that is not in the list.
        /// </summary>
        private System.Windows.Forms.ComboBox cbMainCategory;
        private System.Windows.Forms.Label lblMainCategory;
        /// <summary>
        /// DropDownList, so only the four types added in DlgCategories_Load can be chosen.
        /// </summary>
        private System.Windows.Forms.ComboBox cbTyp;
        private System.Windows.Forms.Label lblTyp;
        private System.Windows.Forms.TextBox tbMainCategory;

        #endregion

    }
}
