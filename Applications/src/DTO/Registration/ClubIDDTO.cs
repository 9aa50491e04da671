/*
 * Holds one club row for club lists. Id and workflow_status are ints, while the club id, migration
 * status ids and all dates are strings.
 */
namespace Applications.DTO.Registration
{
    public class ClubIDDTO
    {
        public int Id { get; set; }
        public string CMClubID { get; set; }
        public string Clubtitle { get; set; }
        public string status { get; set; }
        public string migration_uploadedat { get; set; }
        /// <summary>
        /// CustomerCount is an int, so an unset count reads as 0.
        /// </summary>
        public int CustomerCount { get; set; }
        public int workflow_status { get; set; }
        public string cddf_status { get; set; }
        public string cddf_link { get; set; }
        public string cddf_customer_filledon { get; set; }
        public string cddf_admin_filledon { get; set; }
        public string migration_type { get; set; }
        public string contactmigration_status_id { get; set; }
        public string financemigration_status_id { get; set; }
        public string cm_mandate_id { get; set; }
    }
}
