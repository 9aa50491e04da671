/*
 * A contact person linked to a club by ClubID, with name, salutation, gender, email, mobile and a
 * free-text Message.
 */
namespace DataAccess.Model.BasicData
{
    public class BasicClubContactDetailDataModel
    {
        public int ClubID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Salutation { get; set; }
        public string Gender { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public string Message { get; set; }
    }
}
