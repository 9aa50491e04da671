/*
 * Wraps one text box and its label in a user control whose RegistrationCode property reads and
 * writes the box text. InitializeComponent takes the layout and captions from the control's
 * resources, and the constructor calls it before any property can be used.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalroRix.NovaCloud.NAXGUI.UserControls
{
    public class RegistrationCodeControl :  UserControl
    {
        #region Fields
        private IContainer components;
        private TextBox textBoxRegistrationCode;
        private Label labelRegistrationCode;
        #endregion

        #region CTOR
        public RegistrationCodeControl()
        {
            InitializeComponent();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Registration code from user Input
        /// </summary>
        public string RegistrationCode
        {
            get
            {
                // Returns string.Empty rather than null when the box is empty.
                return !string.IsNullOrEmpty(textBoxRegistrationCode.Text) ? textBoxRegistrationCode.Text : string.Empty;
            }
            set
            {
                // A null value is stored as an empty string, so the getter also never returns
                // null.
                textBoxRegistrationCode.Text = string.IsNullOrEmpty(value) ? string.Empty : value;
            }
        }
        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RegistrationCodeControl));
            textBoxRegistrationCode = new TextBox();
            labelRegistrationCode = new Label();
            SuspendLayout();
            // 
            // textBoxRegistrationCode
            // 
            resources.ApplyResources(textBoxRegistrationCode, "textBoxRegistrationCode");
            textBoxRegistrationCode.Name = "textBoxRegistrationCode";
            // 
            // labelRegistrationCode
            // 
            resources.ApplyResources(labelRegistrationCode, "labelRegistrationCode");
            labelRegistrationCode.Name = "labelRegistrationCode";
            // 
            // RegistrationCodeControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(textBoxRegistrationCode);
            Controls.Add(labelRegistrationCode);
            Name = "RegistrationCodeControl";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
