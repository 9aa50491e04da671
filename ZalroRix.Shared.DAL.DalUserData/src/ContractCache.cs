/*
 * Memoizes Contract objects by contract id in one process-wide instance, loading misses through
 * Contract.GetContractLoginEntries and emptying the whole map whenever
 * Core.EventCenter.ContractChanged fires. Lookups, loads and the clearing all take the same lock.
 */
using System.Collections.Generic;

namespace ZalroRix.Shared.DAL.DalUserData
{
    public sealed class ContractCache
    {
        private Dictionary<int, Contract> cache = new Dictionary<int, Contract>();
        private readonly object cacheLock = new object();

        private ContractCache()
        {
            Core.EventCenter.ContractChanged += OnContractChanged;
        }

        private void OnContractChanged()
        {
            lock (cacheLock)
            {
                this.cache.Clear();
            }
        }

        private class Nested
        {
            internal static readonly ContractCache instance = new ContractCache();
        }
        public static ContractCache Instance
        {
            get
            {
                return Nested.instance;
            }
        }

        public Contract Get(int contractId)
        {
            lock (cacheLock)
            {
                if (cache.ContainsKey(contractId))
                {
                    return cache[contractId];
                }
                // The load runs inside the lock, so other callers wait for it, and its result,
                // null included, is kept until the next change event.
                Contract contract = Contract.GetContractLoginEntries(contractId);
                cache.Add(contractId, contract);
                return contract;
            }
        }
    }
}
