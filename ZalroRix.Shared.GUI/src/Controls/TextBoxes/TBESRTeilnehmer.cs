/*
 * Text box for participant numbers built on TBDictionary. Keystrokes are limited to digits, hyphen
 * and backspace, and leaving the box rewrites the text through ESRFunc.DisplayFormatTN when that
 * succeeds. The static checks work on any string, so callers can validate without a control. Each
 * first normalizes with ESRFunc.TransferFormatTN, then tests length and digits, and ends with
 * ESRFunc.Modulo10.
 */
using ZalroRix.Shared.Core;
using SELLAZA.CoreLib;
using System;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Controls.TextBoxes
{
    public class TBESRTeilnehmer : TBDictionary
    {
        #region Designer's code
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. Der Inhalt der Methode darf nicht
        /// mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TBESRTeilnehmer
            // 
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

        public TBESRTeilnehmer()
        {
            // Dieser Aufruf ist für den Designer erforderlich.
            InitializeComponent();
        }

        public string TransferFormat()
        {
            return ESRFunc.TransferFormatTN(this.Text);
        }

        public static bool CheckForESRAccount(string strAccount, bool askQuestion, out bool bCancel)
        {
            bCancel = false;

            // The entry test fails only when the text starts with neither "01" nor "03" and is not
            // exactly 5 characters long, so "12345" and "01-anything" both go on. A null
            // strAccount throws here.
            if (!strAccount.StartsWith("01") && !strAccount.StartsWith("03") && strAccount.Length != 5)
            {
                return false;
            }

            string strTNe = ESRFunc.TransferFormatTN(strAccount);

            if (strTNe.Length != 9 || !Utilities.IsInteger(strTNe))
            {
                return false;
            }

            // On a failed check digit, a question is shown only when askQuestion is set and the
            // input holds a hyphen. Answering No, which is also the default button, sets bCancel
            // and returns true. Answering Yes, or not being asked, returns false.
            if (!ESRFunc.Modulo10(strTNe))
            {
                //wenn Kontonummer eingegeben kann auch falsche Prüfziffer akzeptiert werden
                if (askQuestion && strAccount.IndexOf('-') > -1 && MessageBox.Show(String.Format(Strings.String37, strAccount), Strings.String38, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    bCancel = true;
                    return true;
                }

                return false;
            }

            return true;
        }

        public bool Validate(string currency, out string strMessage)
        {
            return TBESRTeilnehmer.Validate(this.Text, currency, out strMessage);
        }

        /// <summary>
        /// Example for CHF: "010123456" trims to "10123456", which is 8 digits starting with "01",
        /// so only Modulo10 remains. "001234567" trims to 7 digits and fails with String128.
        /// Currencies other than EUR and CHF skip the prefix rules.
        /// </summary>
        public static bool Validate(string strAccount, string currency, out string strMessage)
        {
            string strTNe = ESRFunc.TransferFormatTN(strAccount);

            strMessage = String.Empty;

            // Passes when the zero-trimmed form has 5 digits or the full form has 9, and all
            // characters are digits. A 9-character value therefore clears this step even with
            // fewer significant digits.
            if ((strTNe.TrimStart(new char[] { '0' }).Length != 5 && strTNe.Length != 9) || !Utilities.IsInteger(strTNe))
            {
                strMessage = Strings.String35;
                return false;
            }

            if (currency == "EUR")
            {
                // Length 9 is tested first, so the two-character Substring cannot run past the
                // end.
                if (strTNe.Length != 9 || strTNe.Substring(0, 2) != "03")
                {
                    strMessage = Strings.String127;
                    return false;
                }
            }
            else if (currency == "CHF")
            {
                if (strTNe.TrimStart(new char[] { '0' }).Length != 5 && strTNe.TrimStart(new char[] { '0' }).Length != 8)
                {
                    strMessage = Strings.String128;
                    return false;
                }
                else if (strTNe.TrimStart(new char[] { '0' }).Length == 8 && strTNe.Substring(0, 2) != "01")
                {
                    strMessage = Strings.String128;
                    return false;
                }
            }


            if (!ESRFunc.Modulo10(strTNe))
            {
                strMessage = Strings.String36;
                return false;
            }

            return true;
        }

        protected override void OnLeave(EventArgs e)
        {
            // 01-xxxxxx-Y

            string strAccountTN = this.Text;

            // DisplayFormatTN reports through its return value whether it produced a display form.
            // Only then is Text replaced, so unrecognised input stays as typed.
            if (ESRFunc.DisplayFormatTN(ref strAccountTN))
            {
                this.Text = strAccountTN;
            }
            base.OnLeave(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // The base handler runs first, and a key it already marked handled is left alone.
            base.OnKeyPress(e);
            if (e.Handled)
            {
                return;
            }

            if (e.KeyChar >= '0' && e.KeyChar <= '9')
            {
                return;
            }

            if (e.KeyChar == '-')
            {
                return;
            }

            if (e.KeyChar == 8)
            {
                return;
            }

            // Any other character, including other control characters such as Enter, is discarded.
            e.Handled = true;
        }
    }
}
