/*
 * Basic club fields: name, member count and website as strings, plus an integer ClubID.
 */
namespace DataAccess.Model
{
    public class BasicClubDetailDataModel
    {
        public string ClubName { get; set; }
        public string Numberofmembers { get; set; }
        public string Website { get; set; }
        public int ClubID { get; set; }
    }
}
