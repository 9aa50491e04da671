using System.ComponentModel;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Controls.TextBoxes
{
    /// <summary>
    /// Swallows Enter while IgnoreEnterKey is true. Derived boxes call base first and see Handled
    /// set. base.OnKeyPress raises KeyPress first, so subscribers see every key and cannot let
    /// Enter through.
    /// </summary>
    public class TextBoxBase : TextBox
    {
        #region Designer's code
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TextBoxBase
            // 
            this.ResumeLayout(false);

        }

        [Category("Behavior")]
        [DefaultValue(true)]
        [Description("Indicate whether or not Enter key has to be ignored and Beep suppressed.")]
        public bool IgnoreEnterKey
        {
            get
            {
                return i_IgnoreEnterKey;
            }
            set
            {
                i_IgnoreEnterKey = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        public TextBoxBase()
            :base()
        {
            // Dieser Aufruf ist für den Designer erforderlich.
            InitializeComponent();
        }

        #region properties

        /// <summary>
        /// Must stay equal to the DefaultValue attribute, or the designer writes the value as a
        /// change.
        /// </summary>
        private bool i_IgnoreEnterKey = true;
        #endregion

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if      (i_IgnoreEnterKey && e.KeyChar == '\r')
            {
                e.Handled = true;
            }
        }
    }
}
