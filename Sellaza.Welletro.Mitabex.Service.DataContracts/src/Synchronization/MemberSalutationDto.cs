/*
 * Describes one salutation entry: a code, the salutation text, an optional language, an address
 * form and a short Addition.
 */
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization
{
    [DataContract(Namespace = "Sellaza.Welletro.Nax")]
    public class MemberSalutationDto : MemberBaseDto
    {
        /// <summary>
        /// [Required] already rejects null, empty and whitespace-only strings, so together with
        /// MaxLength(30) a Code of 1 to 30 characters passes. Salutation follows the same rule with
        /// a cap of 50.
        /// </summary>
        [DataMember]
        [Required]
        [MaxLength(30)]
        [MinLength(1)]
        public string Code { get; set; }

        [DataMember]
        [Required]
        [MaxLength(50)]
        [MinLength(1)]
        public string Salutation { get; set; }

        [DataMember]
        public short? Language { get; set; }

        [DataMember]
        [MaxLength(30)]
        public string AddressSalutation { get; set; }

        [DataMember]
        public short Addition { get; set; }
    }
}
