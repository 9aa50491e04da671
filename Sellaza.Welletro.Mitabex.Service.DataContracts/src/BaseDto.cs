/*
 * Supplies every derived DTO with a serialized Guid Id. Guid is a value type, so [Required] is
 * satisfied by any value, including Guid.Empty.
 */
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts
{
    [DataContract(Namespace = "Sellaza.Welletro.Nax")]
    public abstract class BaseDto
    {
        [DataMember]
        [Required]
        public System.Guid Id { get; set; }
    }
}
