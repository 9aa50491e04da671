using SELLAZA.CoreLib;
using System;

namespace ZalroRix.Utilities.SharedUtilities.Data.AccountInfos
{
    /// <summary>
    /// An IBAN stored with its spaces removed, so "SE45 5000 ..." and "SE455000..." compare equal.
    /// </summary>
    public class Iban
    {
        public readonly string iban = null;

        private Iban(string iban)
        {
            this.iban = iban;
        }

        /// <summary>
        /// Besides building the Iban, this can fill in the caller's clearing number through the ref
        /// parameter, but only when that number is still missing.
        /// </summary>
        public static Iban Create(string iban, ref ClearingNumber clearingNumber)
        {
            Iban ibanObject = null;
            if (!string.IsNullOrEmpty(iban))
            {
                // After the spaces are removed, an input that held only spaces becomes empty and
                // yields null.
                iban = iban.Replace(" ", string.Empty);
                if (!string.IsNullOrEmpty(iban))
                {
                    ibanObject = new Iban(iban);
                    // A clearing number supplied by the caller is never overwritten with one taken
                    // from the IBAN.
                    if (clearingNumber == null || string.IsNullOrEmpty(clearingNumber.clearingNumber))
                    {
                        // The IBAN check digits are not verified here, so an IBAN with bad check
                        // digits can still supply a clearing number.
                        bool SkipControlCheckSum = true;
                        if (IBANFunc.IsIBAN(iban, true, SkipControlCheckSum) == IBANType.Swedish)
                        {
                            // ClearingNumber.Create can return null, in which case the caller's
                            // reference is set to null.
                            clearingNumber = ClearingNumber.Create(IBANFunc.ExtractClearing(iban));
                        }
                    }
                }
            }
            return ibanObject;
        }

        public override string ToString()
        {
            return iban;
        }

        // Implements Equals() using the Equals(object o) of .NET
        public override bool Equals(object obj)
        {
            // If parameter is null, return false
            if (obj == null)
            {
                return false;
            }

            // If parameter is not an Iban, return false
            Iban iban = obj as Iban;
            if ((object)iban == null)
            {
                return false;
            }

            // Return true if the fields match
            return Equals(iban);
        }

        // Implements Equals() using the Equals(Iban iban) of this class.
        public bool Equals(Iban iban)
        {
            // If parameter is null, return false.
            if (ReferenceEquals(iban, null))
            {
                return false;
            }

            // Return true if the fields match
            return this.iban == iban.iban;

        }

        // Returns the hash code of the IBAN
        public override int GetHashCode()
        {
            return iban.GetHashCode();
        }

        // Implements == operator
        public static bool operator ==(Iban iban1, Iban iban2)
        {
            // If both are null, or both are same instance, return true
            if (ReferenceEquals(iban1, iban2))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)iban1 == null) || ((object)iban2 == null))
            {
                return false;
            }

            // Return true if the fields match:
            return iban1.Equals(iban2);
        }

        // Implements != operator
        public static bool operator !=(Iban iban1, Iban iban2)
        {
            return !(iban1 == iban2);
        }
    }
}
