/*
 * Links an account to one mandator by MandatorId, with Active telling whether that link is in
 * force; instances ride in AccountDTO.Mandators.
 */
using System;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public class AccountMandatorDTO
    {        
            [DataMember]
            public Guid MandatorId { get; set; }

            [DataMember]
            public bool Active { get; set; }            
    }
}
