/*
 * Flat picklist entry for a financial institution group, holding its id, group number, name and
 * active flag as plain serialized auto-properties without change notification.
 */
using Sellaza.Welletro.Common.DataContracts;
using System;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.MasterData.Service.DataContracts
{
    [DataContract]
    public class FinancialInstitutionGroupPicklistDTO : DataContractBase
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public int GroupNumber { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public bool IsActive { get; set; }

    }
}
