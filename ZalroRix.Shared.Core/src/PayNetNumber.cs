namespace ZalroRix.Shared.Core
{
    /// <summary>
    /// Manual parser for PayNet RTS Numbers
    /// </summary>
    public class PayNetNumber
    {
        private PayNetNumberStatus payNetNumberStatus;
        private string part1 = string.Empty;
        private string part2 = string.Empty;
        private string part3 = string.Empty;
        private string part4 = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="PayNetNumber"/> class.
        /// </summary>
        /// <param name="payNetNumber">The pay net number.</param>
        public PayNetNumber(string payNetNumber)
        {
            // Null and empty both give Empty. With Empty or LengthNot17, all four parts stay empty
            // strings.
            if (string.IsNullOrEmpty(payNetNumber))
            {
                payNetNumberStatus = PayNetNumberStatus.Empty;
                return;
            }

            // Only the length is checked, not the characters.
            if (payNetNumber.Length != 17)
            {
                payNetNumberStatus = PayNetNumberStatus.LengthNot17;
                return;
            }

            // Fixed split of 2 + 5 + 5 + 5 characters at offsets 0, 2, 7 and 12. For example,
            // "12345678901234567" gives 12, 34567, 89012 and 34567.
            part1 = payNetNumber.Substring(0, 2);
            part2 = payNetNumber.Substring(2, 5);
            part3 = payNetNumber.Substring(7, 5);
            part4 = payNetNumber.Substring(12, 5);

            payNetNumberStatus = PayNetNumberStatus.OK;
        }

        /// <summary>
        /// Gets the status.
        /// </summary>
        /// <value>The status.</value>
        public PayNetNumberStatus Status
        {
            get
            {
                return payNetNumberStatus;
            }
        }

        /// <summary>
        /// Gets part1.
        /// </summary>
        /// <value>Part1.</value>
        public string Part1
        {
            get
            {
                return part1;
            }
        }

        /// <summary>
        /// Gets part2.
        /// </summary>
        /// <value>Part2.</value>
        public string Part2
        {
            get
            {
                return part2;
            }
        }

        /// <summary>
        /// Gets part3.
        /// </summary>
        /// <value>Part3.</value>
        public string Part3
        {
            get
            {
                return part3;
            }
        }

        /// <summary>
        /// Gets part4.
        /// </summary>
        /// <value>Part4.</value>
        public string Part4
        {
            get
            {
                return part4;
            }
        }
    }
}
