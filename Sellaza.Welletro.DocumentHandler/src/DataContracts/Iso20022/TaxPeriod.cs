/*
 * Describes a tax period by year, type and an optional date range; Clone copies the four members
 * into a new instance.
 */
using System;
using Sellaza.Welletro.DotNetExtensions;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022 {

    #region TaxPeriod

    [Serializable]
    public class TaxPeriod
    {
        /// <summary>
        /// Year is kept as a whole DateTime?, not as an integer; a null year stays null in the
        /// copy.
        /// </summary>
        public DateTime? Year { get; set; }

        public string Type { get; set; }

        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        
        public TaxPeriod Clone()
        {
            return new TaxPeriod
                       {
                           Year = Year,
                           Type = Type,
                           FromDate = FromDate,
                           ToDate = ToDate
                       };
        }

    }



    #endregion 

}
