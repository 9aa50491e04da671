/*
 * Adds a switch that, when off, intercepts the Ctrl+V key combination before the base masked text
 * box handles it.
 */
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Controls.TextBoxes
{
    public class MaskedTextBoxEx : MaskedTextBox
    {
        private bool cutAndPasteAllowed = true;

        public bool CutAndPasteAllowed
        {
            get { return cutAndPasteAllowed; }
            set { cutAndPasteAllowed = value; }
        }
        
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {

            if (!cutAndPasteAllowed)
            {
                if (keyData == (Keys.V | Keys.Control))
                {
                    // Returning true marks the key handled and skips base processing; the exact
                    // match lets Ctrl+Shift+V through.
                    return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
