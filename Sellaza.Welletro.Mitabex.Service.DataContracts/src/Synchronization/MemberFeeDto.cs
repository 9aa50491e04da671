/*
 * Describes one fee entry: a non-nullable double Fee, an Account of up to 11 characters, a KstCode
 * of up to 6 and a Text of up to 40.
 */
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization
{
    [DataContract(Namespace = "Sellaza.Welletro.Nax")]
    public class MemberFeeDto : MemberBaseDto
    {
        [DataMember]
        public double Fee { get; set; }

        [DataMember]
        [MaxLength(11)]
        public string Account { get; set; }

        [DataMember]
        [MaxLength(6)]
        public string KstCode { get; set; }

        [DataMember]
        [MaxLength(40)]
        public string Text { get; set; }
    }
}
