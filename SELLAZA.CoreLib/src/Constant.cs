using System.Collections.Generic;

namespace SELLAZA.CoreLib
{
    /// <summary>
    /// Constants of the banks (ZalroRix.Shared.Core.Constants builds on it).
    /// </summary>
    public class Constant
    {
        /// <summary>
        /// Clearing numbers under which the same bank's contracts may also be kept. No pair is known in this
        /// tree; an entry here makes the contract lookups try the other number.
        /// </summary>
        protected static readonly Dictionary<string, string> AlternativeConstants = new Dictionary<string, string>();

        /// <summary>
        /// The other clearing number of the bank, null when it has none.
        /// </summary>
        public static string GetAlternativeConstant(string clearingNo)
        {
            string alternative;
            return clearingNo != null && AlternativeConstants.TryGetValue(clearingNo, out alternative) ? alternative : null;
        }
    }
}
