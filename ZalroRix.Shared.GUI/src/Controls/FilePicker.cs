/*
 * A text box paired with a button that opens a single-file open dialog owned by the parent form.
 * Choosing OK copies the chosen path into the box, and FileName reads back whatever the box holds,
 * whether it was picked or typed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Controls
{
    public class FilePicker : UserControl
    {
        private IContainer components;
        private TextBox tbTextBox;
        private GlassButton pbPicker;

        public FilePicker()
        {
            InitializeComponent();
        }

        private void OnPickerClick(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Multiselect = false;
            // If the dialog is cancelled, the text already in the box is left unchanged.
            if (openFileDialog.ShowDialog(ParentForm) == DialogResult.OK)
            {
                tbTextBox.Text = openFileDialog.FileName;
            }
        }

        /// <summary>
        /// This returns the raw box text, so it can be empty or a typed path that was never
        /// checked.
        /// </summary>
        public string FileName
        {
            get { return tbTextBox.Text; }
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FilePicker));
            this.tbTextBox = new System.Windows.Forms.TextBox();
            this.pbPicker = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.SuspendLayout();
            // 
            // tbTextBox
            // 
            resources.ApplyResources(this.tbTextBox, "tbTextBox");
            this.tbTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.tbTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.AllSystemSources;
            this.tbTextBox.Name = "tbTextBox";
            // 
            // pbPicker
            // 
            resources.ApplyResources(this.pbPicker, "pbPicker");
            this.pbPicker.Name = "pbPicker";
            this.pbPicker.Click += new System.EventHandler(this.OnPickerClick);
            // 
            // FilePicker
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pbPicker);
            this.Controls.Add(this.tbTextBox);
            this.Name = "FilePicker";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
