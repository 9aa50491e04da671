using System;
using System.Collections.Generic;

namespace ZalroRix.Shared.Core
{
    /// <summary>
    /// Provides extensions to easily manipulate one time password options.
    /// </summary>
    public static class OnetimePasswordOptionsExtensions
    {
        /// <summary>
        /// Splits bitwise flags (i.e. flags with Powers Of 2) in a given <see cref="OnetimePasswordOptions"/> instance into a <see cref="List{Enum}"/> of the constituent bitwise flags.
        /// </summary>
        /// <param name="options">The <see cref="OnetimePasswordOptions"/> instance to split into its constituent bitwise flags, if <see cref="OnetimePasswordOptions.None"/> is passed, the method returns a <see cref="List{T}"/> containing a <see cref="OnetimePasswordOptions.None"/> element.</param>
        /// <returns>The <see cref="List{Enum}"/> containing the bitwise flags constituent to <paramref name="options"/>, if <paramref name="options"/> is <see cref="OnetimePasswordOptions.None"/>, the <see cref="List{Enum}"/> contains a <see cref="OnetimePasswordOptions.None"/> element.</returns>
        public static List<OnetimePasswordOptions> Split(this OnetimePasswordOptions options)
        {
            List<OnetimePasswordOptions> list = new List<OnetimePasswordOptions>();

            // None has no bits of its own, so the loop below would return an empty list. A list
            // holding just None is returned instead.
            if (options == OnetimePasswordOptions.None)
            {
                list.Add(OnetimePasswordOptions.None);
                return list;
            }

            // Enum.GetValues yields members in ascending order, so the list is sorted by value.
            // Bits that no member names are dropped. A member spanning several bits is listed only
            // when all of its bits are set.
            foreach (OnetimePasswordOptions value in Enum.GetValues(typeof(OnetimePasswordOptions)))
            {
                if (value > OnetimePasswordOptions.None && (value & options) == value)
                {
                    list.Add(value);
                }
            }

            return list;
        }

        /// <summary>
        /// Sets the given options on a <see cref="OnetimePasswordOptions"/> instance by running XOR on <paramref name="newOption"/> and the bitmask of <paramref name="thisOption"/>
        /// </summary>
        /// <param name="thisOption">The <see cref="OnetimePasswordOptions"/> instance to set the options on.</param>
        /// <param name="newOption">The options to set</param>
        /// <returns>An <see cref="OnetimePasswordOptions"/> instance which the given options on.</returns>
        public static OnetimePasswordOptions Set(this OnetimePasswordOptions thisOption, OnetimePasswordOptions newOption)
        {
            // XOR runs only when none of the flag's bits are present yet, so it acts as a set and
            // never toggles an option off. Setting None returns the value unchanged.
            foreach (OnetimePasswordOptions value in Split(newOption))
            {
                if (value > OnetimePasswordOptions.None && (thisOption & value) == OnetimePasswordOptions.None)
                {
                    thisOption ^= value;
                }
            }

            return thisOption;
        }

        /// <summary>
        /// Clears the given options on a <see cref="OnetimePasswordOptions"/> instance by running XOR on <paramref name="newOption"/> and the bitmask of <paramref name="thisOption"/>
        /// </summary>
        /// <param name="thisOption">The <see cref="OnetimePasswordOptions"/> instance to clear the options on.</param>
        /// <param name="newOption">The options to clear</param>
        /// <returns>An <see cref="OnetimePasswordOptions"/> instance without the given options.</returns>
        public static OnetimePasswordOptions Clear(this OnetimePasswordOptions thisOption, OnetimePasswordOptions newOption)
        {
            foreach (OnetimePasswordOptions value in Split(newOption))
            {
                // XOR runs only when every bit of the flag is present, so it clears the flag and
                // never turns an absent one on. Clearing None changes nothing.
                if (value > OnetimePasswordOptions.None && (thisOption & value) == value)
                {
                    thisOption ^= value;
                }
            }

            return thisOption;
        }

        /// <summary>
        /// Determines whether the specified flag is set.
        /// </summary>
        /// <param name="thisOption">The <see cref="OnetimePasswordOptions"/> instance the check in.</param>
        /// <param name="newOption">The <see cref="OnetimePasswordOptions"/> to check for.</param>
        /// <returns>
        ///   <c>true</c> if the specified option is set to the specified <paramref name="thisOption"/>; otherwise, <c>false</c>.
        /// </returns>
        public static bool Has(this OnetimePasswordOptions thisOption, OnetimePasswordOptions newOption)
        {
            // None matches only an exactly empty value, so Has(x, None) is false for any x with an
            // option set.
            if (newOption == OnetimePasswordOptions.None)
            {
                return thisOption.Equals(newOption);
            }

            // For a combined argument every constituent flag must be present, not just one of
            // them.
            foreach (OnetimePasswordOptions value in Split(newOption))
            {
                if (value > OnetimePasswordOptions.None && (thisOption & value) != value)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Translates the specified value.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <returns>Translated value. If the value is not in the mapping, the original value is returned.</returns>
        public static string Translate(this OnetimePasswordOptions options)
        {
            switch (options)
            {
                case OnetimePasswordOptions.Login:
                    return Strings.OnetimePasswordOptionsLogin;
                case OnetimePasswordOptions.SignPayment:
                    return Strings.OnetimePasswordOptionsSignPayment;
                case OnetimePasswordOptions.SubmitPaymentViaDirectContract:
                    return Strings.OnetimePasswordOptionsSubmitPaymentViaDirectContract;
                // Combined or unmapped values fall back to the enum's own text, which is not
                // localized.
                default:
                    return options.ToString();
            }
        }
    }
}
