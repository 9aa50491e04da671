/*
 * Occupation with its integer id, its name and its group.
 */
namespace DataAccess.Model
{
    public class OccupationDataModel
    {
        public int OccupationId { get; set; }
        public string OccupationNmae { get; set; }
        public string OccupationGroup { get; set; }
    }
}
