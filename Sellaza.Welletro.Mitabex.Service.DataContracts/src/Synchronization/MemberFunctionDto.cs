/*
 * Describes one function entry with a non-nullable short Type, a nullable Active flag and a
 * Function name capped at 40 characters.
 */
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization
{
    [DataContract(Namespace = "Sellaza.Welletro.Nax")]
    public class MemberFunctionDto : MemberBaseDto
    {
        [DataMember]
        public bool? Active { get; set; }

        [DataMember]
        public short Type { get; set; }

        [DataMember]
        [MaxLength(40)]
        public string Function { get; set; }
    }
}
