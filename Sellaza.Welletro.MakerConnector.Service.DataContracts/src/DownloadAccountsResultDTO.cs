/*
 * Returns one batch of accounts in Accounts, which stays null until filled; ReturnCode starts as
 * Success from the base constructor.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public class DownloadAccountsResultDTO : DownloadResultBaseDTO
    {
        public DownloadAccountsResultDTO()
            : base(ObjectType.Account)
        {
        }

        [DataMember]
        public List<AccountDTO> Accounts { get; set; }
    }
}
