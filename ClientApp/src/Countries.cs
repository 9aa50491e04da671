/*
 * Describes one country or region entry by id, display name and region id; the view model uses it
 * for both SelectedCountry and SelectedRegion.
 */
namespace ClientApp
{
    public class Countries
    {
        int _id;

        /// <summary>
        /// Validate requires a region when the selected country's Id is 4 or less.
        /// </summary>
        public int Id { get { return _id; } set { _id = value; } }

        string _countryname;

        public string CountryName { get { return _countryname; } set { _countryname = value; } }

        int _regionid;

        public int RegionId { get { return _regionid; } set { _regionid = value; } }
    }
}
