/*
 * Immutable record of the five values read from one Clearing element by
 * BankClearing.GetBankFromBCUncached, cached in Hashdata.SixClearingNumbers and marked
 * serializable for runtime serialization.
 */
using System;

namespace ZalroRix.Shared.Core
{
    [Serializable]
    public class BankClearingEntry
    {
        public readonly string BcNummer;
        public readonly string BCNummerNeu;
        public readonly string Bankinstitut;
        public readonly string Plz;
        public readonly string Ort;

        public BankClearingEntry(string bcNummer, string bCNummerNeu, string bankinstitut, string plz, string ort)
        {
            this.BcNummer = bcNummer;
            this.BCNummerNeu = bCNummerNeu;
            this.Bankinstitut = bankinstitut;
            this.Plz = plz;
            this.Ort = ort;
        }
    }
}
