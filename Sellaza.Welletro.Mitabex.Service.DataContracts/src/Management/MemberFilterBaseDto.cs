/*
 * Abstract root type without members, from which the concrete member filter classes derive.
 */
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Management {
    [DataContract(Namespace = "Sellaza.Welletro.Mitabex")]
    public abstract class MemberFilterBaseDto {
        protected MemberFilterBaseDto() {
        }
    }
}
