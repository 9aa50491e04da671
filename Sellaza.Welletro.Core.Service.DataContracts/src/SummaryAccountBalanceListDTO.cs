/*
 * Pairs a flat BalanceDTO list with a Guid-keyed map of BalanceDTO lists; both members are
 * required, so deserializing data without either fails.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
    [DataContract]
    public class SummaryAccountBalanceListDTO : DataContractBase
    {
        [DataMember(IsRequired = true)]
        public List<BalanceDTO> BalanceList { get; set; }

        [DataMember(IsRequired = true)]
        public Dictionary<Guid, List<BalanceDTO>> AccountsWithBalanceList { get; set; }
    }
}
