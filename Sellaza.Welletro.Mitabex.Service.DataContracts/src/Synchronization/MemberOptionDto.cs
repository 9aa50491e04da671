/*
 * Describes one option entry: a non-nullable short Type, a nullable short Index and a Text capped
 * at 30 characters.
 */
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization
{
    [DataContract(Namespace = "Sellaza.Welletro.Nax")]
    public class MemberOptionDto : MemberBaseDto
    {
        [DataMember]
        public short Type { get; set; }

        [DataMember]
        public short? Index { get; set; }

        [DataMember]
        [MaxLength(30)]
        public string Text { get; set; }
    }
}
