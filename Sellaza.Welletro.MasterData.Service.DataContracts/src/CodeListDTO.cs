/*
 * List row that adds active and system flags to the strings inherited from CodeLongDTO, without
 * change notification.
 */
using System.Runtime.Serialization;

namespace Sellaza.Welletro.MasterData.Service.DataContracts
{
    [DataContract]
    public class CodeListDTO : CodeLongDTO
    {
        [DataMember]
        public bool IsActive { get; set; }

        [DataMember]
        public bool IsSystemCode { get; set; }

    }
}
