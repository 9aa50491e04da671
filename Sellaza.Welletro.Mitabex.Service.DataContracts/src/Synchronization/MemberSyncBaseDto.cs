/*
 * Base for the sync wrappers: pairs an optional MemberSyncOperation with an abstract GetDto that
 * returns the wrapped DTO as object.
 */
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization
{
    [DataContract(Namespace = "Sellaza.Welletro.Nax")]
    public abstract class MemberSyncBaseDto
    {
        [DataMember]
        public MemberSyncOperation? MemberSyncOperation { get; set; }

        public abstract object GetDto();
    }
}
