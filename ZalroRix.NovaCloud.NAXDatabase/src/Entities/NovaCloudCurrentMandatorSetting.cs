/*
 * Stores, per mandator and user, five flags that mark which change-tracking data sets are
 * required, along with a creation date.
 */
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using System;
using System.ComponentModel.DataAnnotations;

namespace ZalroRix.NovaCloud.NAXDatabase.Entities
{
    public class NovaCloudCurrentMandatorSetting : EntityBase<NovaCloudCurrentMandatorSetting>
    {
        /// <summary>
        /// CreationDate defaults to the local time of construction.
        /// </summary>
        public NovaCloudCurrentMandatorSetting()
        {
            CreationDate = DateTime.Now;
        }

        [Required]
        public DateTime CreationDate { get; set; }

        [Required]
        public int MandatorId { get; set; }

        [Required]
        public int UserId { get; set; }

        /// <summary>
        /// All five flags are non-nullable bools, so Required never fails for them and each reads
        /// as false until set.
        /// </summary>
        [Required]
        public bool RequiresChangeTrackingData1 { get; set; }

        [Required]
        public bool RequiresChangeTrackingData2 { get; set; }

        [Required]
        public bool RequiresChangeTrackingData3 { get; set; }

        [Required]
        public bool RequiresChangeTrackingData4 { get; set; }

        [Required]
        public bool RequiresChangeTrackingData5 { get; set; }
    }
}
