/*
 * Member type record for synchronization, extending MemberBaseDto with Type, Fee, Account,
 * Description, KstCode and a Sammel flag. Type has the same 30-character limit that
 * MemberOverviewDto uses for MemberType. Fee and Sammel default to 0 and false.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Sellaza.Welletro.Mitabex.Service.DataContracts.Common;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization
{
    [DataContract(Namespace = "Sellaza.Welletro.Mitabex")]
    public class MemberTypeDto : MemberBaseDto
    {
        [DataMember]
        [MaxLength(30)]
        public string Type { get; set; }

        [DataMember]
        public double Fee { get; set; }

        [DataMember]
        [MaxLength(11)]
        public string Account { get; set; }

        [DataMember]
        [MaxLength(255)]
        public string Description { get; set; }

        [DataMember]
        [MaxLength(6)]
        public string KstCode { get; set; }

        [DataMember]
        public bool Sammel { get; set; }
    }
}
