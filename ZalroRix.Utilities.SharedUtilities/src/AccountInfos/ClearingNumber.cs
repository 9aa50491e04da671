using SELLAZA.CoreLib;
using System;

namespace ZalroRix.Utilities.SharedUtilities.Data.AccountInfos
{
    /// <summary>
    /// Holds a clearing number with its leading zeros removed, so "0123" and "123" compare equal.
    /// </summary>
    public class ClearingNumber
    {
        /// <summary>
        /// The stored value is never null or empty, because Create returns null instead of building
        /// an object for such input.
        /// </summary>
        public readonly string clearingNumber = null;

        /// <summary>
        /// The constructor is private so that every instance passes through the normalization in
        /// Create.
        /// </summary>
        private ClearingNumber(string clearingNumber)
        {
            this.clearingNumber = clearingNumber;
        }

        public static ClearingNumber Create(string clearingNumber)
        {
            ClearingNumber accountInfoClearingNumber = null;
            if (!string.IsNullOrEmpty(clearingNumber))
            {
                // The leading "0" is checked before trimming, so an input made only of zeros can
                // still be told apart once trimming has emptied it.
                bool initWithZero = clearingNumber.StartsWith("0");
                clearingNumber = clearingNumber.TrimStart(new Char[] { '0' });
                // For example, "000" trims to "" and is restored to "0", so a clearing number of
                // zero is kept rather than dropped. The non-short-circuit & has no side effect
                // here.
                if (clearingNumber == "" & initWithZero)
                    clearingNumber = "0";
                // An input of one or more zeros has already become "0" above, so this check does
                // not turn it into null.
                if (!string.IsNullOrEmpty(clearingNumber))
                    accountInfoClearingNumber = new ClearingNumber(clearingNumber);
            }
            return accountInfoClearingNumber;
        }

        public override string ToString()
        {
            return clearingNumber;
        }

        // Implements Equals() using the Equals(object o) of .NET
        public override bool Equals(object obj)
        {
            // If parameter is null, return false
            if (obj == null)
            {
                return false;
            }

            // If parameter is not a ClearingNumber, return false
            ClearingNumber accountInfoClearingNumber = obj as ClearingNumber;
            if ((object)accountInfoClearingNumber == null)
            {
                return false;
            }

            // Return true if the fields match
            return Equals(accountInfoClearingNumber);
        }

        // Implements Equals() using the Equals(ClearingNumber clearingNumber) of this class.
        public bool Equals(ClearingNumber clearingNumber)
        {
            // If parameter is null, return false.
            if (ReferenceEquals(clearingNumber, null))
            {
                return false;
            }

            // Return true if the fields match
            return this.clearingNumber == clearingNumber.clearingNumber;

        }

        // Returns the hash code of the clearing number
        public override int GetHashCode()
        {
            // This cannot be null, because every instance is built by Create from a non-empty
            // string.
            return clearingNumber.GetHashCode();
        }

        // Implements == operator
        public static bool operator ==(ClearingNumber clearingNumber1, ClearingNumber clearingNumber2)
        {
            // If both are null, or both are same instance, return true
            if (ReferenceEquals(clearingNumber1, clearingNumber2))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)clearingNumber1 == null) || ((object)clearingNumber2 == null))
            {
                return false;
            }

            // Return true if the fields match:
            return clearingNumber1.Equals(clearingNumber2);
        }

        // Implements != operator
        public static bool operator !=(ClearingNumber clearingNumber1, ClearingNumber clearingNumber2)
        {
            return !(clearingNumber1 == clearingNumber2);
        }
    }
}
