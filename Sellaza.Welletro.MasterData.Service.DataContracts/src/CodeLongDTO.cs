/*
 * Abstract contract layer that adds a long text to the members of CodeShortDTO.
 */
using System.Runtime.Serialization;

namespace Sellaza.Welletro.MasterData.Service.DataContracts
{
    [DataContract]
    public abstract class CodeLongDTO : CodeShortDTO
    {
        [DataMember]
        public string LongString { get; set; }

    }
}
