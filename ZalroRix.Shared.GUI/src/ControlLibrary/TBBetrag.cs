using System;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Controls.TextBoxes
{
    /// <summary>Lets the owner round an amount (e.g. to 5 Rappen); returns the amount to show.</summary>
    public delegate double TBBetragRoundAmountHandler(double amount);

    /// <summary>
    /// Amount box. Takes digits, one decimal separator ('.' or ','), thousands separators and a
    /// leading minus when AllowNegative. On leaving, the amount is rounded to
    /// AnzahlNachkommaStellen decimals, handed to TBBetragRoundAmount and shown as e.g. 1234.50.
    /// </summary>
    public class TBBetrag : TextBoxBase
    {
        public event TBBetragRoundAmountHandler TBBetragRoundAmount;

        private int anzahlNachkommaStellen = 2;

        public TBBetrag()
        {
            TextAlign = HorizontalAlignment.Right;
        }

        [DefaultValue(false)]
        public bool AllowNegative { get; set; }

        [DefaultValue(2)]
        public int AnzahlNachkommaStellen
        {
            get { return anzahlNachkommaStellen; }
            set { anzahlNachkommaStellen = Math.Max(0, Math.Min(10, value)); }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double Betrag
        {
            get { return (double)BetragDecimal; }
            set { BetragDecimal = (decimal)value; }
        }

        public decimal BetragDecimal
        {
            get
            {
                decimal value;
                return TryParse(Text, out value) ? Round(value) : 0m;
            }
            set
            {
                Text = Format(Round(value));
            }
        }

        public decimal Round(decimal value)
        {
            return Math.Round(value, anzahlNachkommaStellen, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// The amount as shown: AnzahlNachkommaStellen decimals after a '.', no thousands separators,
        /// since callers read Text back as a number (and hand it on as the QR amount).
        /// </summary>
        public string Format(decimal value)
        {
            return value.ToString("F" + anzahlNachkommaStellen, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads an amount written with ' or blanks (or the culture's separator) between thousands
        /// and '.' or ',' before the decimals; where both '.' and ',' occur, the last one is the
        /// decimal separator. An empty text is 0.
        /// </summary>
        public static bool TryParse(string text, out decimal value)
        {
            value = 0m;
            if (string.IsNullOrWhiteSpace(text))
            {
                return true;
            }
            StringBuilder sb = new StringBuilder();
            foreach (char c in text.Trim())
            {
                if (c == '\'' || c == '\u2019' || c == ' ' || c == '\u00A0' || c == '\u202F')
                {
                    continue;
                }
                sb.Append(c);
            }
            string s = sb.ToString();
            int lastDot = s.LastIndexOf('.');
            int lastComma = s.LastIndexOf(',');
            int decimalPos = Math.Max(lastDot, lastComma);
            if (lastDot >= 0 && lastComma >= 0)
            {
                char group = lastDot > lastComma ? ',' : '.';
                s = s.Replace(group.ToString(), string.Empty);
                decimalPos = s.LastIndexOf(lastDot > lastComma ? '.' : ',');
            }
            else if (decimalPos >= 0 && s.IndexOf(s[decimalPos]) != decimalPos)
            {
                // the same separator several times: thousands, e.g. 1.234.567
                s = s.Replace(s[decimalPos].ToString(), string.Empty);
                decimalPos = -1;
            }
            if (decimalPos >= 0)
            {
                s = s.Substring(0, decimalPos).Replace(",", string.Empty).Replace(".", string.Empty) + "." + s.Substring(decimalPos + 1);
            }
            return decimal.TryParse(s, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out value);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar))
            {
                return;
            }
            char c = e.KeyChar;
            if (c == '-')
            {
                e.Handled = !AllowNegative || SelectionStart != 0 || (Text.Contains("-") && SelectionLength == 0);
                return;
            }
            if (c == '.' || c == ',')
            {
                e.Handled = anzahlNachkommaStellen == 0;
                return;
            }
            e.Handled = c != '\'' && c != '\u2019';
        }

        protected override void OnLeave(EventArgs e)
        {
            ApplyAmount();
            base.OnLeave(e);
        }

        /// <summary>Rounds the typed amount, lets the owner adjust it and shows it formatted.</summary>
        public void ApplyAmount()
        {
            decimal value;
            if (!TryParse(Text, out value))
            {
                return;
            }
            if (!AllowNegative && value < 0)
            {
                value = -value;
            }
            value = Round(value);
            if (TBBetragRoundAmount != null)
            {
                value = Round((decimal)TBBetragRoundAmount((double)value));
            }
            string formatted = Format(value);
            if (formatted != Text)
            {
                Text = formatted;
                Modified = true;
            }
        }
    }
}
