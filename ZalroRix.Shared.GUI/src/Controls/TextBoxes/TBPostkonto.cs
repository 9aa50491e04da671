/*
 * Text box for post account numbers built on TBDictionary and capped by the designer at 11
 * characters, the length of the 01-xxxxxx-Y form. Keystrokes are limited to control characters,
 * digits and hyphens. Leaving the box rewrites the text via ESRFunc.DisplayFormatPK when that
 * succeeds. The static checks normalize with ESRFunc.TransferFormatPK before testing length,
 * prefix and ESRFunc.Modulo10.
 */
using ZalroRix.Shared.Core;
using SELLAZA.CoreLib;
using System;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Controls.TextBoxes
{
    public class TBPostkonto : TBDictionary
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
            // TBPostkonto
            // 
            this.MaxLength = 11;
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

        public TBPostkonto()
        {
            // Dieser Aufruf ist für den Designer erforderlich.
            InitializeComponent();
        }

        public string TransferFormat()
        {
            return ESRFunc.TransferFormatPK(this.Text);
        }

        public static bool CheckForPostAccount(string strAccount, bool askQuestion, out bool bCancel)
        {
            bCancel = false;
            int iCount = 0;

            string strTr;

            foreach (char c in strAccount)
            {
                if (c == '-')
                {
                    iCount++;
                }
            }
            // Exactly two hyphens are required, so "12-345678-9" goes on, while "123456789" or
            // "1-2-3-4" return false at once.
            if (iCount != 2)
            {
                return false;
            }

            strTr = ESRFunc.TransferFormatPK(strAccount);

            // Nine integer characters are required, and the "01" and "03" prefixes are rejected,
            // the reverse of CheckForESRAccount.
            if (strTr.Length != 9 || strTr.StartsWith("01") || strTr.StartsWith("03") || !Utilities.IsInteger(strTr))
            {
                return false;
            }

            // Same question as in CheckForESRAccount: declining it, which is the default button,
            // sets bCancel and returns true; accepting it, or not being asked, returns false. Two
            // hyphens were already required, so the hyphen test here holds whenever askQuestion is
            // set.
            if (!ESRFunc.Modulo10(strTr))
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

        public bool Validate(out string strMessage)
        {
            return TBPostkonto.Validate(this.Text, out strMessage);
        }

        public static bool Validate(string strAccount, out string strMessage)
        {
            string strTr = ESRFunc.TransferFormatPK(strAccount);

            strMessage = "";

            // Any result that is not 9 integer characters fails here with String39, so the length
            // test below always sees 9.
            if (strTr.Length != 9 || !Utilities.IsInteger(strTr))
            {
                strMessage = Strings.String39;
                return false;
            }

            //01 und 03 sind ESR Konti
            if (strTr.Length == 9)
            {
                if (strTr.StartsWith("01") || strTr.StartsWith("03"))
                {
                    strMessage = Strings.String90;
                    return false;
                }
            }
            
            if (!ESRFunc.Modulo10(strTr))
            {
                strMessage = Strings.String40;
                return false;
            }

            return true;
        }

        protected override void OnLeave(EventArgs e)
        {
            // 01-xxxxxx-Y

            string strAccount = this.Text;

            // The display form is written back only when DisplayFormatPK reports success.
            if (ESRFunc.DisplayFormatPK(ref strAccount))
            {
                this.Text = strAccount;
            }

            base.OnLeave(e);
        }
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled)
            {
                return;
            }

            // Char.IsControl lets backspace, Enter and Ctrl-key codes through. Char.IsDigit also
            // accepts non-ASCII decimal digits, unlike the '0'–'9' range in TBESRTeilnehmer.
            if (Char.IsControl(e.KeyChar))
            {
                return;
            }

            if (Char.IsDigit(e.KeyChar))
            {
                return;
            }

            if (e.KeyChar == '-')
            {
                return;
            }

            e.Handled = true;
        }

    }
}
