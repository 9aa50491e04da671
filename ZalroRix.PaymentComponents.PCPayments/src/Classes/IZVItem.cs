/*
 * Holds two small immutable value types. IZVItem carries the choices returned by the IZV dialog:
 * account kind, country, product, currency, charges and urgency. CountryCodeName pairs a country
 * code with a country name for display in lists.
 */
using System;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
    /// <summary>
    /// This class is used by the standard IZV dialog to return the result.
    /// </summary>
    public class IZVItem
    {
        /// <summary>
        /// Values:  
        /// 1... EUR
        /// 2... Other Currencies
        /// </summary>
        private int konto;
        private string land;
        private string produkt;
        private string waehrung;
        private bool ourCost;
        private bool urgent;

        /// <summary>
        /// All six values are set only here; the read-only properties expose them unchanged.
        /// </summary>
        public IZVItem(int nKonto, string strLand, string strProdukt, string strWaehrung, bool bOurCost, bool bUrgent)
        {
            konto = nKonto;
            land = strLand;
            produkt = strProdukt;
            waehrung = strWaehrung;
            ourCost = bOurCost;
            urgent = bUrgent;
        }

        public int Konto
        {
            get { return konto; }
        }
        public string Land
        {
            get { return land; }
        }
        public string Produkt
        {
            get { return produkt; }
        }
        public string Waehrung
        {
            get { return waehrung; }
        }
        public bool OurCost
        {
            get { return ourCost; }
        }
        public bool Urgent
        {
            get { return urgent; }
        }

        public override string ToString()
        {
            // Country is used for both placeholders, so country "X" shows as "X (X)".
            return string.Format("{0} ({1})", land, land);
        }


    }


    public class CountryCodeName
    {
        private string kennz;
        private string land;

        public CountryCodeName(string kennz, string land)
        {
            this.kennz = kennz;
            this.land = land;
        }

        public string Kennz
        {
            get { return kennz; }
        }
        public string Land
        {
            get { return land; }
        }

        public override string ToString()
        {
            // With an empty code, only the country name is shown; otherwise "Name (Code)". A null
            // code throws NullReferenceException here.
            if (kennz.Length > 0)
            {
                return String.Format("{0} ({1})", land, kennz);
            }
            else
            {
                return land;
            }
        }


    }

}
