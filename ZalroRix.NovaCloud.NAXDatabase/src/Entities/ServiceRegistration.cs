/*
 * Holds the registration of one service for a mandator. It stores the service type, the user's
 * email and encrypted password, the user id, a state, and both the numeric old mandator id and the
 * Guid mandator id.
 */
using ZalroRix.NovaCloud.NAXDatabase.Enums;
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using System;
using System.ComponentModel.DataAnnotations;

namespace ZalroRix.NovaCloud.NAXDatabase.Entities
{
    public class ServiceRegistration : EntityBase<ServiceRegistration>
    {
        /// <summary>
        /// Both Guid ids start as Guid.Empty, the old mandator id as 0 and CreationDate as the
        /// local time of construction.
        /// </summary>
        public ServiceRegistration()
        {
            PayMakerMandatorId = Guid.Empty;
            PayMakerOldMandatorId = 0;
            NovaUserId = Guid.Empty;
            CreationDate = DateTime.Now;
        }

        [Required]
        public DateTime CreationDate { get; set; }

        [Required]
        public ServiceType ServiceType { get; set; }

        [MaxLength(200)]
        public string MandatorDescription { get; set; }

        [Required]
        [MaxLength(100)]
        public string NovaUserEmail { get; set; }

        [Required]
        [MaxLength(100)]
        public string EncryptedPassword { get; set; }

        public Guid NovaUserId { get; set; }

        /// <summary>
        /// The constructor does not set State, so a new registration reads as Initial, the enum
        /// value 0.
        /// </summary>
        [Required]
        public RegistrationStates State { get; set; }

        [Required]
        public Int32 PayMakerOldMandatorId { get; set; }

        public Guid PayMakerMandatorId { get; set; }
    }
}
