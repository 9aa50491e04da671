/*
 * Records one change to a tracked object for later synchronization. It holds the object id,
 * mandator, user, table name, service type, operation, a field description and five free
 * additional fields. It derives from EntityBase, not AccessDbEntityBase like the customer tables.
 * SynchronizationDate stays null until some caller sets it.
 */
using ZalroRix.NovaCloud.NAXDatabase.Enums;
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using System;
using System.ComponentModel.DataAnnotations;

namespace ZalroRix.NovaCloud.NAXDatabase.Entities
{
    public class NovaCloudChangeTracking : EntityBase<NovaCloudChangeTracking>
    {
        /// <summary>
        /// Each new record gets the local time of construction as CreationDate and NAXLoyalty as
        /// ServiceType. Callers must overwrite ServiceType for other services.
        /// </summary>
        public NovaCloudChangeTracking()
        {
            CreationDate = DateTime.Now;
            ServiceType = ServiceType.NAXLoyalty;
        }

        [Required]
        public DateTime CreationDate { get; set; }

        [Required]
        public Guid ObjectId { get; set; }

        [Required]
        public Int32 MandatorId { get; set; }

        [Required]
        public Int32 UserId { get; set; }

        [Required]
        [MaxLength(100)]
        public string TableName { get; set; }

        [Required]
        public ServiceType ServiceType { get; set; }

        [MaxLength(200)]
        public string FieldDescriptions { get; set; }

        [MaxLength(200)]
        public string AdditionalField1 { get; set; }

        [MaxLength(200)]
        public string AdditionalField2 { get; set; }

        [MaxLength(200)]
        public string AdditionalField3 { get; set; }

        [MaxLength(200)]
        public string AdditionalField4 { get; set; }

        [MaxLength(100)]
        public string AdditionalField5 { get; set; }

        /// <summary>
        /// Not marked Required. Because Deleted is the enum's first member (value 0), a record
        /// whose operation is never set reads as Deleted.
        /// </summary>
        public DatabaseOperations DatabaseOperation { get; set; }

        /// <summary>
        /// Nullable, so a record can exist without any sync date. Nothing in this class sets it.
        /// </summary>
        public DateTime? SynchronizationDate { get; set; }
    }
}
