/*
 * Adds a nullable int Dsn to the Guid Id from BaseDto for the member DTOs that derive from this
 * class.
 */
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization
{
    [DataContract(Namespace = "Sellaza.Welletro.Nax")]
    public abstract class MemberBaseDto : BaseDto
    {
        [DataMember]
        public int? Dsn { get; set; }
    }
}
