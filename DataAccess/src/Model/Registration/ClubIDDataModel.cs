/*
 * Per-club status row: title, CMClubId and cm_mandate_id, plus migration and cddf status fields.
 */
namespace DataAccess.Model.Registration
{
    public class ClubIDDataModel
    {
        public int Id { get; set; }
        public string Clubtitle { get; set; }
        public string CMClubId { get; set; }
        public string status { get; set; }
        public string migration_uploadedat { get; set; }
        public string migration_type { get; set; }
        /// <summary>
        /// workflow_status is the only integer besides Id; the status ids and the timestamp-like
        /// fields are strings.
        /// </summary>
        public int workflow_status { get; set; }
        public string cddf_status { get; set; }
        public string cddf_link { get; set; }
        public string cddf_customer_filledon { get; set; }
        public string cddf_admin_filledon { get; set; }
        public string contactmigration_status_id { get; set; }
        public string financemigration_status_id { get; set; }
        public string cm_mandate_id { get; set; }
    }
}
