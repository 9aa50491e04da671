namespace ClientApp.ViewModel
{
    /// <summary>
    /// A club or mandator as listed in the registration combo boxes and the migration grids.
    /// Status holds the migration progress shown by the grid's progress bar.
    /// </summary>
    public class ClubIDClass
    {
        int _id;
        public int Id { get { return _id; } set { _id = value; } }
        string _clubtitle;
        public string Clubtitle { get { return _clubtitle; } set { _clubtitle = value; } }
        string _status;
        public string Status { get { return _status; } set { _status = value; } }
        string _cmclubid;
        public string CMClubID { get { return _cmclubid; } set { _cmclubid = value; } }
        int _customercount;
        public int CustomerCount { get { return _customercount; } set { _customercount = value; } }
        string _migrationuploadedat;
        public string migrationUploadedAt { get { return _migrationuploadedat; } set { _migrationuploadedat = value; } }
    }
}
