/*
 * Describes one tax record by type, category, status, certificate and form codes, a period, an
 * amount and free text. Clone copies the strings and makes separate copies of the period and the
 * amount when they are present.
 */
using System;
using Sellaza.Welletro.DotNetExtensions;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022 {

    #region TaxRecord

    [Serializable]
    public class TaxRecord
    {
        
        public string Type { get; set; }
        
        public string Category { get; set; }

        
        public string CategoryDet { get; set; }

        public string DebitorStatus { get; set; }

        public string CertificateId { get; set; }

        public string FormsCode { get; set; }

        
        public TaxPeriod Period { get; set; }

        
        public TaxAmount TaxAmount { get; set; }

        public string AdditionalInfo { get; set; }

        public TaxRecord Clone()
        {
            var result = new TaxRecord {
                                        Type = Type,
                                        Category = Category,
                                        CategoryDet = CategoryDet,
                                        DebitorStatus = DebitorStatus,
                                        CertificateId = CertificateId,
                                        FormsCode = FormsCode
                                       };
            // Period and TaxAmount go through their own Clone methods only when set, so a null
            // member stays null in the copy instead of causing a null dereference.
            if (Period != null)
            {
                result.Period = Period.Clone();
            }
            if (TaxAmount != null)
            {
                result.TaxAmount = TaxAmount.Clone();
            }
            // AdditionalInfo is a string, so assigning it shares nothing mutable with the
            // original.
            result.AdditionalInfo = AdditionalInfo;
            
            return result;
        }
    }



    #endregion 

}
