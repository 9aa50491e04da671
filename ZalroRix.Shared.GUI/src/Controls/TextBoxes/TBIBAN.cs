/*
 * Text box for IBAN entry whose designer sets upper-case character casing. Keystrokes are limited
 * to letters, digits, space, backspace and Enter, and leaving the box always rewrites Text through
 * IBANFunc.DisplayFormat. Validate checks the IBANFunc.TransferFormat form with IBANFunc.IsIBAN
 * and turns the result into a German message.
 */
using SELLAZA.CoreLib;
using System;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Controls.TextBoxes
{

    public class TBIBAN : TBDictionary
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
            // TBIBAN
            // 
            this.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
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




        private bool bibanSwiss;
        private bool bibanBRIRITOR;

        public TBIBAN()
        {
            // Dieser Aufruf ist für den Designer erforderlich.
            InitializeComponent();
        }

        /// <summary>
        /// Passed as the second argument of IBANFunc.IsIBAN in Validate.
        /// </summary>
        public bool IBAN_Swiss
        {
            get { return this.bibanSwiss; }
            set { this.bibanSwiss = value; }
        }

        public bool IBAN_BRIRITOR
        {
            get { return this.bibanBRIRITOR; }
            set { this.bibanBRIRITOR = value; }
        }

        public string DisplayFormat
        {
            get
            {
                return IBANFunc.DisplayFormat(this.Text);
            }
        }

        public string TransferFormat
        {
            get
            {
                return IBANFunc.TransferFormat(this.Text);
            }
        }

        public bool Validate(out string strMessage)
        {
            string strIBAN = IBANFunc.TransferFormat(this.Text);

            strMessage = "";

            IBANType ibanType = IBANFunc.IsIBAN(strIBAN, this.IBAN_Swiss);
            // A missing IBAN and an unknown country code share one prompt. Any IBANType other than
            // the three tested counts as valid.
            if (ibanType == IBANType.NoIBAN || ibanType == IBANType.InvalidCountryCode)
            {
                strMessage = "Bitte geben Sie hier die IBAN des Konto's ein.";
                return false;
            }
            else if (ibanType == IBANType.InvalidIBAN)
            {
                strMessage = "Die Prüfziffer der Kontonummer (IBAN) ist falsch. Bitte überprüfen Sie Ihre Eingabe.";
                return false;
            }

            return true;
        }

        protected override void OnLeave(EventArgs e)
        {
            // Unlike the participant and post-account boxes, the result is written back without
            // any success check.
            this.Text = IBANFunc.DisplayFormat(this.Text);
            base.OnLeave(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled)
            {
                return;
            }

            // Letters are compared upper-cased, so a typed "a" passes the A–Z test and
            // CharacterCasing then stores it as "A".
            char c = Char.ToUpper(e.KeyChar);

            if (c >= '0' && c <= '9')
            {
                return;
            }

            if (c >= 'A' && c <= 'Z')
            {
                return;
            }

            // Backspace (8) and Enter (13) pass through; 32 below is the space.
            if (c == 8 || c == 13)
            {
                return;
            }

            if (c == 32)
            {
                return;
            }

            e.Handled = true;
        }
    }
}
