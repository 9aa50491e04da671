/*
 * Pairs a display text with any object, so a combo box shows the text via ToString while GetValue
 * returns the object.
 */
using System;

namespace ZalroRix.Shared.GUI.Controls.ComboBoxes
{
    public class CBComboBoxItem
    {
        public CBComboBoxItem(String displayText, Object obj)
        {
            this.displayText = displayText;
            this.obj = obj;
        }

        public Object GetValue()
        {
            return (this.obj);
        }

        public override String ToString()
        {
            return (this.displayText);
        }

        private Object obj;
        private String displayText = String.Empty;
    }
}
