/*
 * Grants one Permission to a NovaUser for one ServiceRegistration. The two Guid foreign keys are
 * linked to the virtual navigation properties by the ForeignKey attributes. GetExcludedProperties
 * adds both navigation properties to the base exclusion set.
 */
using ZalroRix.NovaCloud.NAXDatabase;
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZalroRix.NovaCloud.NAXDatabase.Entities
{
    public class NovaUserPermission : EntityBase<NovaUserPermission>
    {
        /// <summary>
        /// All three ids start as Guid.Empty. Description starts empty rather than null, and
        /// CreationDate starts as the local time of construction.
        /// </summary>
        public NovaUserPermission()
        {
            PayMakerCustomerId = Guid.Empty;
            ServiceRegistrationId = Guid.Empty;
            NovaUserId = Guid.Empty;
            CreationDate = DateTime.Now;
            Description = string.Empty;
        }

        public DateTime CreationDate { get; set; }

        [MaxLength(100)]
        public string Description { get; set; }

        [Required]
        public Permissions Permission { get; set; }

        public Guid PayMakerCustomerId { get; set; }


        /// <summary>
        /// The ForeignKey attribute names the ServiceRegistration navigation property below.
        /// Renaming either one breaks the link.
        /// </summary>
        [Required]
        [ForeignKey("ServiceRegistration")]
        public Guid ServiceRegistrationId { get; set; }

        [Required]
        [ForeignKey("NovaUser")]
        public Guid NovaUserId { get; set; }

        /// <summary>
        /// Virtual, so an Entity Framework proxy can load the related user lazily.
        /// </summary>
        public virtual NovaUser NovaUser { get; set; }

        public virtual ServiceRegistration ServiceRegistration { get; set; }

        /// <summary>
        /// Excludes both navigation properties, so the base handling works only on the scalar
        /// fields and keys.
        /// </summary>
        protected override HashSet<string> GetExcludedProperties(Boolean excludeProperties)
        {
            HashSet<string> hashSet = base.GetExcludedProperties(excludeProperties);
            hashSet.Add("NovaUser");
            hashSet.Add("ServiceRegistration");
            return hashSet;
        }
    }
}
