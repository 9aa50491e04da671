/*
 * Country row holding CountryName with its _en and _fr variants, plus the RegionId it belongs to.
 */
namespace DataAccess.Model
{
    public class CountriesDataModel
    {
        public int Id { get; set; }
        public string CountryName { get; set; }
        public string CountryName_en { get; set; }
        public string CountryName_fr { get; set; }
        public int RegionId { get; set; }
    }
}
