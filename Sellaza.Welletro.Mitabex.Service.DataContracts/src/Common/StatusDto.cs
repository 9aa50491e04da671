/*
 * Pairs a StatusCode with an explanatory Message. Both are serialized members, and Message may be
 * left null.
 */
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Common {
    [DataContract(Namespace = "Sellaza.Welletro.Mitabex")]
    public class StatusDto {
        [DataMember]
        public StatusCode StatusCode { get; set; }

        [DataMember]
        public string Message { get; set; }
    }
}
