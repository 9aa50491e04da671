/*
 * Keeps decimal amounts parsed from invariant-culture text and formats them as the MT940 lines
 * need: absolute value, two decimals and a comma, with the sign given separately as D or C. Add,
 * Sub and Clear change the running total. The debit and credit totals and counts are filled only
 * by AddUmsatzBetrag4VM, and Clear leaves them untouched.
 */
using System;
using System.Globalization;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.SessionTypes.MT94X
{
    public class TransactionCalculator
    {
        private const Int32 _DECIMAL_PLACES = 2;
        private decimal _total;
        private decimal _dTotal;
        private decimal _cTotal;
        private Int32 _anzahlDUmsaetze;
        private Int32 _anzahlCUmsaetze;


        public TransactionCalculator()
        {
            _total = decimal.Zero;
            _dTotal = decimal.Zero;
            _cTotal = decimal.Zero;
        }

        /// <summary>
        /// Resets only the running total; debit and credit totals and counts keep accumulating.
        /// </summary>
        public void Clear()
        {
            _total = decimal.Zero;
        }

        /// <summary>
        /// NumberStyles.Any with the invariant culture reads a dot as the decimal point and a comma
        /// as a group separator, so "12,50" parses as 1250. Null, empty or unparsable text throws
        /// FormatException.
        /// </summary>
        public void Add(string input)
        {
            decimal inputDecimal = decimal.Zero;
            if (!decimal.TryParse(input, NumberStyles.Any, CultureInfo.InvariantCulture, out inputDecimal))
            {
                throw new FormatException(string.Format("Not possible to parse {0} into decimal number", input));
            }
            _total += inputDecimal;
        }

        public void Add(decimal input)
        {
            _total += input;
        }

        public void Sub(string input)
        {
            decimal inputDecimal = decimal.Zero;
            if (!decimal.TryParse(input, NumberStyles.Any, CultureInfo.InvariantCulture, out inputDecimal))
            {
                throw new FormatException(string.Format("Not possible to parse {0} into decimal number", input));
            }
            _total -= inputDecimal;
        }

        public decimal GetTotal()
        {
            return _total;
        }

        public string SignAbbreviation
        {
            // Zero counts as credit.
            get { return (_total < decimal.Zero) ? "D" : "C"; }
        }

        /// <summary>
        /// Example: -1234.5 becomes "1234,50"; the sign is carried by SignAbbreviation.
        /// </summary>
        public string TotalToString()
        {
            String format = "{0:F" + _DECIMAL_PLACES.ToString() + "}";
            decimal value = Math.Abs(_total);
            return string.Format(format, value).Replace(".", ",");
        }

        public static string GetStringRepresentation(decimal amount)
        {
            String format = "{0:F" + _DECIMAL_PLACES.ToString() + "}";
            decimal value = Math.Abs(amount);
            return string.Format(format, value).Replace(".", ",");

        }

        public string DebitTotalToString()
        {
            String format = "{0:F" + _DECIMAL_PLACES.ToString() + "}";
            decimal value = Math.Abs(_dTotal);
            return string.Format(format, value).Replace(".", ",");
        }

        public string CreditTotalToString()
        {
            String format = "{0:F" + _DECIMAL_PLACES.ToString() + "}";
            decimal value = Math.Abs(_cTotal);
            return string.Format(format, value).Replace(".", ",");
        }

        public Int32 AnzahlDUmsaetze
        {
            get
            {
                return _anzahlDUmsaetze;
            }
        }

        public Int32 AnzahlCUmsaetze
        {
            get
            {
                return _anzahlCUmsaetze;
            }
        }

        /// <summary>
        /// An amount with sign 'D' goes to the debit total and count, and any other character goes
        /// to credit. The parsed value is added as it is, so a negative debit lowers the debit
        /// total, while the string methods print absolute values.
        /// </summary>
        public void AddUmsatzBetrag4VM(char sign, string input)
        {
            decimal inputDecimal = decimal.Zero;
            if (!decimal.TryParse(input, NumberStyles.Any, CultureInfo.InvariantCulture, out inputDecimal))
            {
                throw new FormatException(string.Format("Not possible to parse {0} into decimal number", input));
            }

            if (sign == 'D')
            {
                _anzahlDUmsaetze++;
                _dTotal += inputDecimal;
            }
            else
            {
                _anzahlCUmsaetze++;
                _cTotal += inputDecimal;
            }
        }

    }
}
