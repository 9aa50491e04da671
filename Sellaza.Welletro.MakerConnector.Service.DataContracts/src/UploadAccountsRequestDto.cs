/*
 * Upload request carrying AccountDTO items. The constructor fixes ObjectType to Account through
 * the base class, and Accounts stays null until assigned.
 */
namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public class UploadAccountsRequestDTO : UploadRequestBaseDTO
    {
        public UploadAccountsRequestDTO(Guid mandatorId) : base(ObjectType.Account, mandatorId) 
        {
        }

        [DataMember]
        public List<AccountDTO> Accounts { get; set; }
    }
}
