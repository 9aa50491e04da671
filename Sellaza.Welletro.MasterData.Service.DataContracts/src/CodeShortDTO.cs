/*
 * Abstract contract layer that adds a short text on top of GenericCodeDTO.
 */
using System.Runtime.Serialization;

namespace Sellaza.Welletro.MasterData.Service.DataContracts
{
    [DataContract]
    public abstract class CodeShortDTO : GenericCodeDTO
    {
        [DataMember]
        public string ShortString { get; set; }

    }
}
