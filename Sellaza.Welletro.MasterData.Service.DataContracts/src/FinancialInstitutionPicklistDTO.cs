/*
 * Flat picklist entry for a financial institution. It carries the id, long name, PLZ, place,
 * BCNumber and BIC, and names its group with a plain string rather than a nested group object.
 */
using Sellaza.Welletro.Common.DataContracts;
using System;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.MasterData.Service.DataContracts
{
    [DataContract]
    public class FinancialInstitutionPicklistDTO : DataContractBase
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string LongName { get; set; }

        [DataMember]
        public string PLZ { get; set; }

        [DataMember]
        public string Place { get; set; }

        [DataMember]
        public string BCNumber { get; set; }

        [DataMember]
        public string BIC { get; set; }

        [DataMember]
        public string FinancialInstitutionGroupName { get; set; }

    }
}
