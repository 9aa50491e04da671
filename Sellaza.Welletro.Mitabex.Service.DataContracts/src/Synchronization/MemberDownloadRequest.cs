/*
 * Describes a member download query by mandator, a UTC modification cutoff and a Skip/Take window.
 * The constructor sets defaults for requests built in code.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization
{
    [DataContract(Namespace = "Sellaza.Welletro.Nax")]
    public class MemberDownloadRequest
    {
        public static readonly int DEFAULT_TAKE = 100;

        /// <summary>
        /// DataContractSerializer does not run constructors, so a deserialized request without
        /// these elements gets DateTime.MinValue and 0 instead of the current time and 100.
        /// </summary>
        public MemberDownloadRequest()
        {
            this.ModifiedUntilUtc = System.DateTime.Now.ToUniversalTime();
            this.Skip = 0;
            this.Take = DEFAULT_TAKE;
        }

        [DataMember]
        [Required]
        public Guid MandatorId { get; set; }

        [DataMember]
        [Required]
        public DateTime ModifiedUntilUtc { get; set; }

        [DataMember]
        [Required]
        [Range(0, int.MaxValue)]
        public int Skip { get; set; }

        /// <summary>
        /// Range(0, int.MaxValue) lets Take 0 pass validation, while -1 fails.
        /// </summary>
        [DataMember]
        [Required]
        [Range(0, int.MaxValue)]
        public int Take { get; set; }

        [DataMember]
        public bool IsAll { get; set; }
    }
}
