/*
 * List row that adds active and system flags to the CodeLongDTO strings, without change
 * notification.
 */
using System.Runtime.Serialization;

namespace Sellaza.Welletro.MasterData.Service.DataContracts
{
    [DataContract]
    public class CurrencyCodeListDTO : CodeLongDTO
    {

        [DataMember]
        public bool IsActive { get; set; }

        [DataMember]
        public bool IsSystemCode { get; set; }

    }
}
