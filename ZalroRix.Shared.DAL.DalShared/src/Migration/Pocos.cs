using System;

namespace ZalroRix.Shared.DAL.DalShared.Migration
{
    /// <summary>
    /// A currency rate read from the previous shared database, kept while the file is replaced.
    /// </summary>
    internal class CurrencyPoco
    {
        internal CurrencyPoco(int id, string isoCode, string name, decimal rate, DateTime lastUpdate)
        {
            Id = id;
            IsoCode = isoCode;
            Name = name;
            Rate = rate;
            LastUpdate = lastUpdate;
        }

        internal int Id { get; private set; }
        internal string IsoCode { get; private set; }
        internal string Name { get; private set; }
        internal decimal Rate { get; private set; }
        internal DateTime LastUpdate { get; private set; }
    }

    /// <summary>
    /// A postal code and its city read from the previous shared database.
    /// </summary>
    internal class PostalCodeAndCityPoco
    {
        internal PostalCodeAndCityPoco(int id, string plz, string ort, string kanton)
        {
            Id = id;
            Plz = plz;
            Ort = ort;
            Kanton = kanton;
        }

        internal int Id { get; private set; }
        internal string Plz { get; private set; }
        internal string Ort { get; private set; }
        internal string Kanton { get; private set; }
    }
}
