#region packages

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Forms;

#endregion packages

namespace ZalroRix.Shared.Printing
{
    #region delegates

    /// <summary>
    /// cancel button clicked handler
    /// </summary>
    public delegate void CancelClickedHandler();

    #endregion delegates

    #region classes

    /// <summary>
    /// custom printing dialog
    /// </summary>
    public class CustomPrintDialog : DlgParent
    {
        #region attributes

        /// <summary> designer components</summary>
        private IContainer components;

        /// <summary> label showing the printing state</summary>
        public Label lblText;

        /// <summary> cancel printing button</summary>
        private GlassButton glassButton1;

        #endregion attributes

        #region event

        /// <summary> event cancel button clicked</summary>
        public event CancelClickedHandler CancelClicked;

        #endregion event

        #region constructor

        /// <summary>
        /// constructor
        /// </summary>
        public CustomPrintDialog()
        {
            //
            // Required Windows Form Designer support
            //
            InitializeComponent();
        }

        #endregion constructor

        #region protected methods

        /// <summary>
        /// clean up any resources being used
        /// </summary>
        /// <param name="disposing"> true if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            // components stays null unless the designer created components that need a container,
            // so it is disposed only when present.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion protected methods

        #region private methods

        /// <summary>
        /// cancel printign button clicked
        /// </summary>
        /// <param name="sender"> event sender</param>
        /// <param name="e"> event arguments</param>
        private void glassButton1_Click(object sender,
            EventArgs e)
        {
            // With no subscriber the event is null, so it is raised only when a handler is
            // attached. The click arrives while the print controller pumps messages between pages.
            if (CancelClicked != null)
            {
                CancelClicked();
            }
        }

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CustomPrintDialog));
            lblText = new Label();
            glassButton1 = new GlassButton();
            customPanel.SuspendLayout();
            SuspendLayout();
            //
            // customPanel
            //
            customPanel.BackColor = SystemColors.ControlDark;
            customPanel.Controls.Add(lblText);
            resources.ApplyResources(customPanel, "customPanel");
            //
            // lblText
            //
            resources.ApplyResources(lblText, "lblText");
            lblText.Name = "lblText";
            //
            // glassButton1
            //
            resources.ApplyResources(glassButton1, "glassButton1");
            glassButton1.Name = "glassButton1";
            glassButton1.Click += glassButton1_Click;
            //
            // CustomPrintDialog
            //
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(glassButton1);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "CustomPrintDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            TopMost = true;
            Controls.SetChildIndex(customPanel, 0);
            Controls.SetChildIndex(glassButton1, 0);
            customPanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion private methods
    }

    #endregion classes
}
