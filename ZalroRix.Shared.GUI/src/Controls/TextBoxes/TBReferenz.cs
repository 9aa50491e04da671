/*
 * Text box for payment references built directly on TextBoxBase, so Enter is swallowed while
 * IgnoreEnterKey is true. Keystrokes are limited to digits and spaces, plus letters when
 * UseAlphaNumeric is set. Leaving the box picks ESRFunc.DisplayFormatCR or DisplayFormatRN by
 * content. Validate and ValidateWIR both strip spaces, normalize against the participant number
 * with ESRFunc.TransferFormatRN and demand a numeric result. They differ in which length and
 * check-digit rules apply.
 */
using SELLAZA.CoreLib;
using System;
using System.Linq;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Controls.TextBoxes
{
    public class TBReferenz : TextBoxBase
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
            // TBReferenz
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

        public TBReferenz()
        {
            // Dieser Aufruf ist für den Designer erforderlich.
            InitializeComponent();
        }

        public string DisplayFormat
        {
            get
            {
                return ESRFunc.DisplayFormatRN(this.Text);
            }
        }

        public string TransferFormat(string strTN)
        {
            return TransferFormat(strTN, this.Text);
        }

        public bool Validate(string teilnehmer, out string strMessage)
        {
            return Validate(teilnehmer, this.Text, out strMessage);
        }

        public bool ValidateWIR(string teilnehmer, out string strMessage)
        {
            return ValidateWIR(teilnehmer, this.Text, out strMessage);
        }

        /// <summary>
        /// Only affects keystroke filtering; both validation methods still demand a numeric
        /// transfer form.
        /// </summary>
        public bool UseAlphaNumeric { get; set; }

        public static string TransferFormat(string strTN, string reference)
        {
            return ESRFunc.TransferFormatRN(strTN, reference);
        }

        public static bool Validate(string teilnehmer, string reference, out string strMessage)
        {
            string strRN = reference.Replace(" ", "");

            strMessage = "";

            // Checked on the space-stripped input, so "1 " counts as one character and fails with
            // String58. A null reference throws at Replace.
            if (strRN.Length < 2)
            {
                strMessage = Strings.String58;
                return false;
            }

            string strRefe = TransferFormat(teilnehmer, reference);

            if (!Utility.IsNumericString(strRefe))
            {
                strMessage = Strings.String59;
                return false;
            }
            // The zero-trimmed transfer form of the participant number picks the rule. With 8
            // digits, the reference is capped at 27 characters and must pass Modulo10. With 5
            // digits, the stripped input must be exactly 15 characters. Any other length adds no
            // further check.
            if (ESRFunc.TransferFormatTN(teilnehmer).TrimStart(new char[] { '0' }).Length == 8)
            {
                if (strRefe.Length > 27)
                {
                    strMessage = Strings.String61;
                    return false;
                }
                if (!ESRFunc.Modulo10(strRefe))
                {
                    strMessage = Strings.String62;
                    return false;
                }
            }
            else if (ESRFunc.TransferFormatTN(teilnehmer).TrimStart(new char[] { '0' }).Length == 5)
            {
                if (strRN.Length != 15)
                {
                    strMessage = Strings.String60;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Same steps as Validate, except that the 27-character cap and Modulo10 apply whatever the
        /// participant number looks like.
        /// </summary>
        public static bool ValidateWIR(string teilnehmer, string reference, out string strMessage)
        {
            string strRN = reference.Replace(" ", "");

            strMessage = "";

            if (strRN.Length < 2)
            {
                strMessage = Strings.String58;
                return false;
            }

            string strRefe = TransferFormat(teilnehmer, reference);

            if (!Utility.IsNumericString(strRefe))
            {
                strMessage = Strings.String59;
                return false;
            }

            if (strRefe.Length > 27)
            {
                strMessage = Strings.String61;
                return false;
            }
            if (!ESRFunc.Modulo10(strRefe))
            {
                strMessage = Strings.String62;
                return false;
            }

            return true;
        }

        protected override void OnLeave(EventArgs e)
        {
            if (!String.IsNullOrEmpty(Text))
            {
                // Example: "12 34" strips to "1234", which is all digits, and its Text length of 5
                // is under 27, so DisplayFormatCR applies. A 27-character entry, or one holding a
                // hyphen, goes to DisplayFormatRN. The length test counts spaces.
                if (this.Text.Replace(" ", "").All(Char.IsLetterOrDigit) && this.Text.Length < 27)
                {
                    this.Text = ESRFunc.DisplayFormatCR(this.Text);
                }
                else
                {
                    this.Text = ESRFunc.DisplayFormatRN(this.Text);
                }
            }
            base.OnLeave(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // TextBoxBase marks Enter handled here while IgnoreEnterKey is set, so the checks
            // below do not see it.
            base.OnKeyPress(e);
            if (e.Handled)
            {
                return;
            }

            if (Char.IsControl(e.KeyChar))
            {
                return;
            }

            if (e.KeyChar == ' ')
            {
                return;
            }

            // With UseAlphaNumeric set, letters and digits pass; otherwise only digits do. Control
            // characters and spaces were already let through above.
            if (UseAlphaNumeric)
            {
                if (!Char.IsLetterOrDigit(e.KeyChar))
                {
                    e.Handled = true;
                }
            }      
            else if (!Char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }
    }
}
