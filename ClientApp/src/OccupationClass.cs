/*
 * Describes one occupation by id, name and group name; validation checks only that OccupationName
 * is set on the selected item.
 */
namespace ClientApp
{
    public class OccupationClass
    {
        int _occupationid;
        public int OccupationId { get { return _occupationid; } set { _occupationid = value; } }
        string _occupationname;
        public string OccupationName { get { return _occupationname; } set { _occupationname = value; } }
        string _occupatiogroup;
        public string OccupationGroup { get { return _occupatiogroup; } set { _occupatiogroup = value; } }
    }
}
