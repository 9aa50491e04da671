using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Controls.TextBoxes
{
    public delegate void CtrlEnterPressedHandler();

    /// <summary>
    /// Text box that completes the input from a dictionary of earlier entries (the
    /// AutoCompleteCustomSource its owner fills) and reports Ctrl+Enter, which callers use to open
    /// a search.
    /// </summary>
    public class TBDictionary : TextBoxBase
    {
        public event CtrlEnterPressedHandler CtrlEnterPressed;

        public TBDictionary()
        {
            AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            AutoCompleteSource = AutoCompleteSource.CustomSource;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && e.Control && CtrlEnterPressed != null)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                CtrlEnterPressed();
                return;
            }
            base.OnKeyDown(e);
        }
    }

    /// <summary>Text box that lets only the keys of AcceptedKeys through.</summary>
    public class TBNumber : TBDictionary
    {
        public enum AcceptedKeysEnum
        {
            /// <summary>Every key.</summary>
            None,
            Numbers,
            NumbersLetters,
            NumbersDash,
            /// <summary>Digits and a leading minus.</summary>
            PositiveAndNegtiveInteger,
            /// <summary>Letters, digits and blanks.</summary>
            AlphaNumeric,
            /// <summary>Letters, digits, blanks and punctuation.</summary>
            ANP
        }

        public AcceptedKeysEnum AcceptedKeys { get; set; } = AcceptedKeysEnum.Numbers;

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || char.IsControl(e.KeyChar))
            {
                return;
            }
            e.Handled = !IsAccepted(e.KeyChar);
        }

        public bool IsAccepted(char c)
        {
            switch (AcceptedKeys)
            {
                case AcceptedKeysEnum.None:
                    return true;
                case AcceptedKeysEnum.Numbers:
                    return char.IsDigit(c);
                case AcceptedKeysEnum.NumbersLetters:
                    return char.IsLetterOrDigit(c);
                case AcceptedKeysEnum.NumbersDash:
                    return char.IsDigit(c) || c == '-';
                case AcceptedKeysEnum.PositiveAndNegtiveInteger:
                    return char.IsDigit(c) || (c == '-' && SelectionStart == 0 && !Text.Contains("-"));
                case AcceptedKeysEnum.AlphaNumeric:
                    return char.IsLetterOrDigit(c) || c == ' ';
                case AcceptedKeysEnum.ANP:
                    return char.IsLetterOrDigit(c) || c == ' ' || char.IsPunctuation(c);
                default:
                    return false;
            }
        }
    }
}
