/*
 * Shows five check boxes, one per document group, set from a preset's group list in the
 * constructor. OK turns the boxes back into that list, saves one flag per group and builds the
 * public filter from the list. The list is shared state: when the preset had a list, the dialog
 * reuses it, so edits made on OK reach the preset's list as well. FilterSet reads the boxes
 * directly, so it reflects unsaved clicks even before OK.
 */
namespace ZalroRix.PaymentComponents.PCEDocCenter.Forms
{
    using ZalroRix.Shared.Core;
    using ZalroRix.Shared.DAL.DalUserData;
    using ZalroRix.Shared.GUI.Forms;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Dialog for choosing which notice groups are shown; on OK the choice is written to the
    /// "EDocFilter" profile section and exposed through the public filter field.
    /// </summary>
    public class DlgEDocFilter : DlgParent
    {
        private Button buttonCancel;
        private CheckBox checkBoxAllOtherDocuments;
        private CheckBox checkBoxDebitorenAvisierung;
        private CheckBox checkBoxDepotAvisierung;
        private CheckBox checkBoxKontoAvisierung;
        private CheckBox checkBoxKreditorenAvisierung;
        private IContainer components;
        /// <summary>
        /// Stays null unless OK was clicked, so callers read it only after the dialog returns
        /// DialogResult.OK.
        /// </summary>
        public FilterDocumentGroup filter;
        private Label label1;
        private List<FilterDocumentGroup.DocumentGroupType> listDocumentGroupTypeToShow;
        private Button okButton;
        private PictureBox pictureBox1;

        /// <summary>
        /// The preset's list is used by reference, not copied, so OK clears and refills the same
        /// list the preset holds.
        /// </summary>
        public DlgEDocFilter(FilterDocumentGroup preset)
        {
            this.InitializeComponent();
            // The preset itself is dereferenced with no check, so a null preset throws here before
            // any box is set.
            if (preset.ListDocumentGroupTypeToShow != null)
            {
                this.listDocumentGroupTypeToShow = preset.ListDocumentGroupTypeToShow;
            }
            else
            {
                // A preset without a list has no filter, so every group starts checked.
                this.listDocumentGroupTypeToShow = new List<FilterDocumentGroup.DocumentGroupType>((FilterDocumentGroup.DocumentGroupType[])Enum.GetValues(typeof(FilterDocumentGroup.DocumentGroupType)));
            }
            // The designer checks four boxes by default; they are cleared so only the groups in
            // the preset end up checked.
            this.checkBoxDepotAvisierung.Checked = false;
            this.checkBoxDebitorenAvisierung.Checked = false;
            this.checkBoxKreditorenAvisierung.Checked = false;
            this.checkBoxKontoAvisierung.Checked = false;
            this.checkBoxAllOtherDocuments.Checked = false;
            // Duplicate types just set the same box again; a type with no case below leaves every
            // box as it is.
            foreach (FilterDocumentGroup.DocumentGroupType type in this.listDocumentGroupTypeToShow)
            {
                switch (type)
                {
                    // AlleAnderenDokumente is shown by the "all other documents" box, not by a box of its
                    // own.
                    case FilterDocumentGroup.DocumentGroupType.AlleAnderenDokumente:
                        this.checkBoxAllOtherDocuments.Checked = true;
                        break;

                    case FilterDocumentGroup.DocumentGroupType.Depotmeldung:
                        this.checkBoxDepotAvisierung.Checked = true;
                        break;

                    case FilterDocumentGroup.DocumentGroupType.Debitormeldung:
                        this.checkBoxDebitorenAvisierung.Checked = true;
                        break;

                    case FilterDocumentGroup.DocumentGroupType.Kreditormeldung:
                        this.checkBoxKreditorenAvisierung.Checked = true;
                        break;

                    case FilterDocumentGroup.DocumentGroupType.Kontoauszug:
                        this.checkBoxKontoAvisierung.Checked = true;
                        break;
                }
            }
            this.Invalidate();
        }

        /// <summary>
        /// The list is rebuilt in a fixed order (Depot, Debitoren, Kreditoren, Konto,
        /// AlleAnderenDokumente), whatever the order of the preset.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            // Example: with Depot and Konto checked, the list becomes Depotmeldung then
            // Kontoauszug. With no box checked it ends up empty, which FilterSet reports as false.
            this.listDocumentGroupTypeToShow.Clear();
            if (this.checkBoxDepotAvisierung.Checked)
            {
                this.listDocumentGroupTypeToShow.Add(FilterDocumentGroup.DocumentGroupType.Depotmeldung);
            }
            if (this.checkBoxDebitorenAvisierung.Checked)
            {
                this.listDocumentGroupTypeToShow.Add(FilterDocumentGroup.DocumentGroupType.Debitormeldung);
            }
            if (this.checkBoxKreditorenAvisierung.Checked)
            {
                this.listDocumentGroupTypeToShow.Add(FilterDocumentGroup.DocumentGroupType.Kreditormeldung);
            }
            if (this.checkBoxKontoAvisierung.Checked)
            {
                this.listDocumentGroupTypeToShow.Add(FilterDocumentGroup.DocumentGroupType.Kontoauszug);
            }
            if (this.checkBoxAllOtherDocuments.Checked)
            {
                this.listDocumentGroupTypeToShow.Add(FilterDocumentGroup.DocumentGroupType.AlleAnderenDokumente);
            }
            // One bool per group is saved, keyed by the enum name, so renaming an enum member
            // loses the saved value for that group.
            Settings.WriteProfileBool("EDocFilter", FilterDocumentGroup.DocumentGroupType.AlleAnderenDokumente.ToString(), this.checkBoxAllOtherDocuments.Checked);
            Settings.WriteProfileBool("EDocFilter", FilterDocumentGroup.DocumentGroupType.Depotmeldung.ToString(), this.checkBoxDepotAvisierung.Checked);
            Settings.WriteProfileBool("EDocFilter", FilterDocumentGroup.DocumentGroupType.Debitormeldung.ToString(), this.checkBoxDebitorenAvisierung.Checked);
            Settings.WriteProfileBool("EDocFilter", FilterDocumentGroup.DocumentGroupType.Kreditormeldung.ToString(), this.checkBoxKreditorenAvisierung.Checked);
            Settings.WriteProfileBool("EDocFilter", FilterDocumentGroup.DocumentGroupType.Kontoauszug.ToString(), this.checkBoxKontoAvisierung.Checked);
            // The new filter wraps the same list instance that was just refilled.
            this.filter = new FilterDocumentGroup(this.listDocumentGroupTypeToShow);
            // Setting DialogResult closes the modal dialog. The designer also gives okButton
            // DialogResult.OK, so the result is OK either way.
            base.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The designer container is disposed only when present; base.Dispose still runs in every
        /// case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Text, positions and sizes come from the form's resources. AcceptButton and CancelButton
        /// map Enter to OK and Escape to Cancel. The boxes start checked here except the "all other
        /// documents" box, which the constructor overrides.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgEDocFilter));
            this.checkBoxDepotAvisierung = new CheckBox();
            this.buttonCancel = new Button();
            this.okButton = new Button();
            this.checkBoxDebitorenAvisierung = new CheckBox();
            this.checkBoxKreditorenAvisierung = new CheckBox();
            this.checkBoxKontoAvisierung = new CheckBox();
            this.label1 = new Label();
            this.pictureBox1 = new PictureBox();
            this.checkBoxAllOtherDocuments = new CheckBox();
            this.customPanel.SuspendLayout();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            base.SuspendLayout();
            this.customPanel.BackColor = SystemColors.Control;
            this.customPanel.Controls.Add(this.checkBoxAllOtherDocuments);
            this.customPanel.Controls.Add(this.pictureBox1);
            this.customPanel.Controls.Add(this.checkBoxKontoAvisierung);
            this.customPanel.Controls.Add(this.label1);
            this.customPanel.Controls.Add(this.checkBoxKreditorenAvisierung);
            this.customPanel.Controls.Add(this.checkBoxDebitorenAvisierung);
            this.customPanel.Controls.Add(this.checkBoxDepotAvisierung);
            resources.ApplyResources(this.customPanel, "customPanel");
            resources.ApplyResources(this.checkBoxDepotAvisierung, "checkBoxDepotAvisierung");
            this.checkBoxDepotAvisierung.Checked = true;
            this.checkBoxDepotAvisierung.CheckState = CheckState.Checked;
            this.checkBoxDepotAvisierung.Name = "checkBoxDepotAvisierung";
            this.checkBoxDepotAvisierung.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.Click += new EventHandler(this.okButton_Click);
            resources.ApplyResources(this.checkBoxDebitorenAvisierung, "checkBoxDebitorenAvisierung");
            this.checkBoxDebitorenAvisierung.Checked = true;
            this.checkBoxDebitorenAvisierung.CheckState = CheckState.Checked;
            this.checkBoxDebitorenAvisierung.Name = "checkBoxDebitorenAvisierung";
            this.checkBoxDebitorenAvisierung.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.checkBoxKreditorenAvisierung, "checkBoxKreditorenAvisierung");
            this.checkBoxKreditorenAvisierung.Checked = true;
            this.checkBoxKreditorenAvisierung.CheckState = CheckState.Checked;
            this.checkBoxKreditorenAvisierung.Name = "checkBoxKreditorenAvisierung";
            this.checkBoxKreditorenAvisierung.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.checkBoxKontoAvisierung, "checkBoxKontoAvisierung");
            this.checkBoxKontoAvisierung.Checked = true;
            this.checkBoxKontoAvisierung.CheckState = CheckState.Checked;
            this.checkBoxKontoAvisierung.Name = "checkBoxKontoAvisierung";
            this.checkBoxKontoAvisierung.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.pictureBox1.Image = Images.filter48;
            this.pictureBox1.InitialImage = null;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            resources.ApplyResources(this.checkBoxAllOtherDocuments, "checkBoxAllOtherDocuments");
            this.checkBoxAllOtherDocuments.Checked = false;
            this.checkBoxAllOtherDocuments.CheckState = CheckState.Unchecked;
            this.checkBoxAllOtherDocuments.Name = "checkBoxAllOtherDocuments";
            this.checkBoxAllOtherDocuments.UseVisualStyleBackColor = true;
            base.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            base.CancelButton = this.buttonCancel;
            base.Controls.Add(this.buttonCancel);
            base.Controls.Add(this.okButton);
            base.Name = "DlgEDocFilter";
            base.ShowIcon = false;
            base.SizeGripStyle = SizeGripStyle.Hide;
            base.Controls.SetChildIndex(this.okButton, 0);
            base.Controls.SetChildIndex(this.customPanel, 0);
            base.Controls.SetChildIndex(this.buttonCancel, 0);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            ((ISupportInitialize)this.pictureBox1).EndInit();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// True when at least one group is checked; with none checked the rebuilt list is empty.
        /// </summary>
        public bool FilterSet =>
            (this.checkBoxAllOtherDocuments.Checked || this.checkBoxDepotAvisierung.Checked || this.checkBoxDebitorenAvisierung.Checked || this.checkBoxKreditorenAvisierung.Checked || this.checkBoxKontoAvisierung.Checked);
    }
}
