/*
 * Process-wide caches shared by every BankClearing instance: bank names keyed by clearing number
 * plus flag, and clearing entries keyed by number, with misses stored as null or as the
 * placeholder.
 */
using System.Collections.Concurrent;
using ZalroRix.Shared.Core.Log;

namespace ZalroRix.Shared.Core
{
    public class Hashdata
    {
        public static ConcurrentDictionary<string, string> ValnerelClearingHashTable = new ConcurrentDictionary<string, string>();

        public static ConcurrentDictionary<string, BankClearingEntry> SixClearingNumbers = new ConcurrentDictionary<string, BankClearingEntry>();
     }
}
