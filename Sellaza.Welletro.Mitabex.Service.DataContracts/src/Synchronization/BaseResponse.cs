/*
 * Base for response contracts: each derived response carries a StatusDto Status that is serialized
 * alongside its own members.
 */
using System.Runtime.Serialization;
using Sellaza.Welletro.Mitabex.Service.DataContracts.Common;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization
{
    [DataContract(Namespace = "Sellaza.Welletro.Nax")]
    public class BaseResponse
    {
        [DataMember]
        public StatusDto Status { get; set; }
    }
}
