/*
 * Wraps a V11 amount field as a nullable double in currency units, computed from the parsed digits
 * divided by 100.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Utilities.SharedUtilities;
using ZalroRix.Utilities.EsrStatements.Data;
using ZalroRix.Utilities.EsrStatements.Common;

namespace ZalroRix.Utilities.EsrStatements.Input.V11
{
    public class EsrAmount : EsrField
    {
        private double? amount = null;
        
        /// <summary>
        /// A null field leaves the amount null. Empty text gives 0 only when
        /// emptyStringMeansZeroAmount is set; otherwise double.Parse throws. Example: "12345"
        /// becomes 123.45.
        /// </summary>
        public EsrAmount(EsrField esrField, bool emptyStringMeansZeroAmount) : base(esrField)
        {
            if (esrFieldValue != null)
            {
                if (string.IsNullOrEmpty(esrFieldValue.text) && emptyStringMeansZeroAmount)
                {
                    amount = 0d;
                    return;
                }

                amount = double.Parse(esrFieldValue.text, Constants.GetNumberFormatDecimalPoint())/100.0;
            }
        }

        public void ChangeSign()
        {
            this.amount = -this.amount;
        }

        public double? ToDouble()
        {
            return this.amount;
        }
    }
}
