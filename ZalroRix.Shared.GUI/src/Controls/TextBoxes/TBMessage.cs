/*
 * Multiline message box limited to 120 characters. Enter starts new lines until four exist or all
 * text is selected, and then moves focus instead. Leaving the box trims trailing line breaks.
 */
using System;
using System.Windows.Forms;

using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.Shared.GUI.Controls.TextBoxes
{
    public class TBMessage : System.Windows.Forms.TextBox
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
            // TBMessage
            // 
            this.AcceptsReturn = true;
            this.MaxLength = 120;
            this.Multiline = true;
            this.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.Size = new System.Drawing.Size(192, 62);
            this.ResumeLayout(false);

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

        public TBMessage()
            :base()
        {
            // Dieser Aufruf ist für den Designer erforderlich.
            InitializeComponent();
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled)
            {
                return;
            }

            if (e.KeyChar == '\r')                  //multiline textbox
            {
                // Enter moves to the next tab stop once four or more lines exist, or when the
                // whole text is selected. An empty box also meets the second test, since 0 equals
                // 0. Marking the key handled keeps the newline out.
                if (this.Lines.Length >= 4 || this.Text.Length == this.SelectedText.Length)
                {
                    var dlg = DlgParent.FindParentForm(this);
                    dlg.SelectNextControl(this, true, true, true, false);
                    e.Handled = true;
                }
            }            
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave (e);
            // Runs after base.OnLeave; for example, "Hi\r\n\r\n" becomes "Hi".
            this.Text = this.Text.TrimEnd(new char[] {'\r', '\n'});
        }
    }
}
