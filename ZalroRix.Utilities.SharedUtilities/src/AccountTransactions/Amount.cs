using ZalroRix.Shared.Core;

namespace ZalroRix.Utilities.SharedUtilities.Data.AccountTransactions
{
    /// <summary>
    /// Nullable amount where null means no value was given, kept distinct from zero.
    /// </summary>
    public class Amount
    {
        public readonly double? value = null;
        private const int PrecisionFractionalDigits = 5;

        #region Constructors

        public Amount()
        {
            this.value = null;
        }

        public Amount(Amount amount)
        {
            this.value = amount.value;
        }

        public Amount(double? amount)
        {
            this.value = amount;
        }


        /// <summary>
        /// Null or empty text gives a null value. A comma is treated as the decimal point, so
        /// "12,50" parses as 12.5. Text that is not a number throws from double.Parse.
        /// </summary>
        public Amount(string amountText)
        {
            if (amountText is null || amountText == string.Empty)
            {
                this.value = null;
                return;
            }

            amountText = amountText.Replace(',', '.');
            this.value = double.Parse(amountText, Constants.GetNumberFormatDecimalPoint());
        }
        #endregion // Constructors

        /// <summary>
        /// Rounds to 5 decimal places before formatting, to smooth out binary double noise.
        /// </summary>
        public double? GetRoundedValue()
        {
            double? returnValue = null;
            if (value is object)
            {
                returnValue = System.Math.Round((double)value, PrecisionFractionalDigits);
            }
            return returnValue;
        }

        /// <summary>
        /// Always two decimals with a point separator, so 12.5 prints as "12.50". A null value
        /// prints as an empty string.
        /// </summary>
        public override string ToString()
        {
            var text = string.Empty;

            if (value is object)
            {
                text = string.Format(Constants.GetNumberFormatDecimalPoint(),
                    "{0:F2}", GetRoundedValue());
            }


            return text;
        }

        /// <summary>
        /// A null value is returned as 0, so callers cannot tell a missing amount from zero here.
        /// </summary>
        public double ToDouble()
        {
            double returnValue = 0;
            if (value is object)
            {
                returnValue = (double)value;
            }
            return returnValue;
        }


        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            var amount = obj as Amount;
            if (amount is null)
            {
                return false;
            }

            return Equals(amount);
        }

        public bool Equals(Amount amount)
        {
            if (amount is null)
            {
                return false;
            }

            return this.value == amount.value;
        }

        public override int GetHashCode()
        {
            return (int)this.value;
        }

        /// <summary>
        /// The casts to object compare references, which avoids calling this operator again
        /// recursively.
        /// </summary>
        public static bool operator ==(Amount amount1, Amount amount2)
        {
            // If both are null, or both are same instance, return true.
            if ((object)amount1 == (object)amount2)
            {
                return true;
            }

            // Return true if the fields match:
            if ((object)amount1 == null || (object)amount2 == null)
            {
                return false;
            }

            return amount1.Equals(amount2);
        }

        public static bool operator !=(Amount amount1, Amount amount2)
        {
            return !(amount1 == amount2);
        }


    }
}
