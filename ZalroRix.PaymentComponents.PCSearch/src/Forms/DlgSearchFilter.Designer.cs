namespace ZalroRix.PaymentComponents.PCSearch.Forms {
    using ZalroRix.Shared.GUI;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    partial class DlgSearchFilter
    {
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgSearchFilter));
            this.pictureBoxFilter = new PictureBox();
            this.buttonCancel = new Button();
            this.okButton = new Button();
            this.clearButton = new Button();
            this.labelDescription = new Label();
            this.checkBoxPendingPayments = new CheckBox();
            this.checkBoxArchivedPayments = new CheckBox();
            this.checkBoxBeneficiaries = new CheckBox();
            this.checkBoxAccounts = new CheckBox();
            this.checkBoxAccountMovements = new CheckBox();
            this.checkBoxESRPayments = new CheckBox();
            this.customPanel.SuspendLayout();
            ((ISupportInitialize)(this.pictureBoxFilter)).BeginInit();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            this.customPanel.BackColor = SystemColors.Control;
            this.customPanel.Controls.Add(this.checkBoxESRPayments);
            this.customPanel.Controls.Add(this.checkBoxAccountMovements);
            this.customPanel.Controls.Add(this.checkBoxAccounts);
            this.customPanel.Controls.Add(this.checkBoxBeneficiaries);
            this.customPanel.Controls.Add(this.checkBoxArchivedPayments);
            this.customPanel.Controls.Add(this.checkBoxPendingPayments);
            this.customPanel.Controls.Add(this.labelDescription);
            this.customPanel.Controls.Add(this.pictureBoxFilter);
            this.customPanel.Size = new Size(333, 199);
            // 
            // pictureBoxFilter
            // 
            this.pictureBoxFilter.Image = ((Image)(resources.GetObject("pictureBoxFilter.Image")));
            this.pictureBoxFilter.ImeMode = ImeMode.NoControl;
            this.pictureBoxFilter.InitialImage = null;
            this.pictureBoxFilter.Location = new Point(15, 14);
            this.pictureBoxFilter.Name = "pictureBoxFilter";
            this.helpProvider.SetShowHelp(this.pictureBoxFilter, true);
            this.pictureBoxFilter.Size = new Size(48, 48);
            this.pictureBoxFilter.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBoxFilter.TabIndex = 33;
            this.pictureBoxFilter.TabStop = false;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.ImeMode = ImeMode.NoControl;
            this.buttonCancel.Location = new Point(269, 222);
            this.buttonCancel.Name = "buttonCancel";
            this.helpProvider.SetShowHelp(this.buttonCancel, true);
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "&Abbrechen";
            // 
            // okButton
            // 
            this.okButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.ImeMode = ImeMode.NoControl;
            this.okButton.Location = new Point(188, 222);
            this.okButton.Name = "okButton";
            this.helpProvider.SetShowHelp(this.okButton, true);
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 6;
            this.okButton.Text = "&OK";
            // 
            // clearButton
            // 
            this.clearButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.clearButton.ImeMode = ImeMode.NoControl;
            this.clearButton.Location = new Point(32, 222);
            this.clearButton.Name = "clearButton";
            this.helpProvider.SetShowHelp(this.clearButton, true);
            this.clearButton.Size = new Size(150, 23);
            this.clearButton.TabIndex = 7;
            this.clearButton.Text = "Alle Kriterien löschen";
            this.clearButton.Click += ClearButton_Click;
            // 
            // labelDescription
            // 
            this.labelDescription.ImeMode = ImeMode.NoControl;
            this.labelDescription.Location = new Point(79, 14);
            this.labelDescription.Name = "labelDescription";
            this.helpProvider.SetShowHelp(this.labelDescription, true);
            this.labelDescription.Size = new Size(242, 33);
            this.labelDescription.TabIndex = 34;
            this.labelDescription.Text = "Nur folgende Objekttypen bei der Suche berücksichtigen";
            // 
            // checkBoxPendingPayments
            // 
            this.checkBoxPendingPayments.AutoSize = true;
            this.checkBoxPendingPayments.Checked = true;
            this.checkBoxPendingPayments.CheckState = CheckState.Checked;
            this.checkBoxPendingPayments.ImeMode = ImeMode.NoControl;
            this.checkBoxPendingPayments.Location = new Point(79, 52);
            this.checkBoxPendingPayments.Name = "checkBoxPendingPayments";
            this.helpProvider.SetShowHelp(this.checkBoxPendingPayments, true);
            this.checkBoxPendingPayments.Size = new Size(126, 17);
            this.checkBoxPendingPayments.TabIndex = 35;
            this.checkBoxPendingPayments.Text = "Pendente Zahlungen";
            this.checkBoxPendingPayments.UseVisualStyleBackColor = true;
            // 
            // checkBoxArchivedPayments
            // 
            this.checkBoxArchivedPayments.AutoSize = true;
            this.checkBoxArchivedPayments.Checked = true;
            this.checkBoxArchivedPayments.CheckState = CheckState.Checked;
            this.checkBoxArchivedPayments.ImeMode = ImeMode.NoControl;
            this.checkBoxArchivedPayments.Location = new Point(79, 74);
            this.checkBoxArchivedPayments.Name = "checkBoxArchivedPayments";
            this.helpProvider.SetShowHelp(this.checkBoxArchivedPayments, true);
            this.checkBoxArchivedPayments.Size = new Size(130, 17);
            this.checkBoxArchivedPayments.TabIndex = 36;
            this.checkBoxArchivedPayments.Text = "Archivierte Zahlungen";
            this.checkBoxArchivedPayments.UseVisualStyleBackColor = true;
            // 
            // checkBoxBeneficiaries
            // 
            this.checkBoxBeneficiaries.AutoSize = true;
            this.checkBoxBeneficiaries.Checked = true;
            this.checkBoxBeneficiaries.CheckState = CheckState.Checked;
            this.checkBoxBeneficiaries.ImeMode = ImeMode.NoControl;
            this.checkBoxBeneficiaries.Location = new Point(79, 96);
            this.checkBoxBeneficiaries.Name = "checkBoxBeneficiaries";
            this.helpProvider.SetShowHelp(this.checkBoxBeneficiaries, true);
            this.checkBoxBeneficiaries.Size = new Size(82, 17);
            this.checkBoxBeneficiaries.TabIndex = 37;
            this.checkBoxBeneficiaries.Text = "Begünstigte";
            this.checkBoxBeneficiaries.UseVisualStyleBackColor = true;
            // 
            // checkBoxAccounts
            // 
            this.checkBoxAccounts.AutoSize = true;
            this.checkBoxAccounts.Checked = true;
            this.checkBoxAccounts.CheckState = CheckState.Checked;
            this.checkBoxAccounts.ImeMode = ImeMode.NoControl;
            this.checkBoxAccounts.Location = new Point(79, 118);
            this.checkBoxAccounts.Name = "checkBoxAccounts";
            this.helpProvider.SetShowHelp(this.checkBoxAccounts, true);
            this.checkBoxAccounts.Size = new Size(60, 17);
            this.checkBoxAccounts.TabIndex = 38;
            this.checkBoxAccounts.Text = "Konten";
            this.checkBoxAccounts.UseVisualStyleBackColor = true;
            // 
            // checkBoxAccountMovements
            // 
            this.checkBoxAccountMovements.AutoSize = true;
            this.checkBoxAccountMovements.Checked = true;
            this.checkBoxAccountMovements.CheckState = CheckState.Checked;
            this.checkBoxAccountMovements.ImeMode = ImeMode.NoControl;
            this.checkBoxAccountMovements.Location = new Point(79, 140);
            this.checkBoxAccountMovements.Name = "checkBoxAccountMovements";
            this.helpProvider.SetShowHelp(this.checkBoxAccountMovements, true);
            this.checkBoxAccountMovements.Size = new Size(116, 17);
            this.checkBoxAccountMovements.TabIndex = 39;
            this.checkBoxAccountMovements.Text = "Kontobewegungen";
            this.checkBoxAccountMovements.UseVisualStyleBackColor = true;
            // 
            // checkBoxESRPayments
            // 
            this.checkBoxESRPayments.AutoSize = true;
            this.checkBoxESRPayments.Checked = true;
            this.checkBoxESRPayments.CheckState = CheckState.Checked;
            this.checkBoxESRPayments.ImeMode = ImeMode.NoControl;
            this.checkBoxESRPayments.Location = new Point(79, 162);
            this.checkBoxESRPayments.Name = "checkBoxESRPayments";
            this.helpProvider.SetShowHelp(this.checkBoxESRPayments, true);
            this.checkBoxESRPayments.Size = new Size(139, 17);
            this.checkBoxESRPayments.TabIndex = 40;
            this.checkBoxESRPayments.Text = "ESR-Zahlungseingänge";
            this.checkBoxESRPayments.UseVisualStyleBackColor = true;
            // 
            // DlgSearchFilter
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(357, 250);
            this.ControlBox = false;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.clearButton);
            this.HelpButton = true;
            this.MaximumSize = new Size(373, 289);
            this.MinimumSize = new Size(373, 289);
            this.Name = "DlgSearchFilter";
            this.Text = "Search Filter";
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.Controls.SetChildIndex(this.okButton, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            ((ISupportInitialize)(this.pictureBoxFilter)).EndInit();
            this.ResumeLayout(false);

        }

        private PictureBox pictureBoxFilter;
        private Button buttonCancel;
        private Button okButton;
        private Button clearButton;
        private Label labelDescription;
        private CheckBox checkBoxPendingPayments;
        private CheckBox checkBoxESRPayments;
        private CheckBox checkBoxAccountMovements;
        private CheckBox checkBoxAccounts;
        private CheckBox checkBoxBeneficiaries;
        private CheckBox checkBoxArchivedPayments;
    }
}
