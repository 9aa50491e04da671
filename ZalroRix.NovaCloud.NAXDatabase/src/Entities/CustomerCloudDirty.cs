/*
 * Holds one dirty-row record for a customer: a member number, a change-type code, a display text
 * and an object id. The time is stored as the 14-character DATUMZEIT string, and TimeStamp
 * converts it to and from DateTime through the base class helpers Parse and ToString.
 */
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using System;
using System.ComponentModel.DataAnnotations;

namespace ZalroRix.NovaCloud.NAXDatabase.Entities
{
    public class CustomerCloudDirty : AccessDbEntityBase<CustomerCloudDirty>
    {
        public Int32? MEMBERNUMMER { get; set; }    //Memebernumber

        public Int16? DIRTY_TYPE { get; set; } // 0 = Create, 1 = Update, 2 = Delete

        [MaxLength(14)]
        public String DATUMZEIT { get; set; }
        [MaxLength(250)]
        public String DisplayText { get; set; }
        public Guid ObjectId { get; set; }


        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public DateTime TimeStamp
        {
            get { return Parse(DATUMZEIT); }
            // The length passed here, 14, matches the MaxLength(14) on DATUMZEIT.
            set { DATUMZEIT = ToString(value, 14); }
        }
    }
}
