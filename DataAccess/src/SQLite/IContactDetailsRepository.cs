/*
 * Declares the club contact-data operations: reading the club's contact record or records, listing
 * countries, per-country regions and occupations (in plain and language variants), writing contact
 * inputs back with a string result, and reading the club configuration.
 */
namespace DataAccess.SQLite
{
    using DataAccess.External.LanrelorIntermediateServer.Model;
    using DataAccess.Model;
    using System.Collections.Generic;
    /// <summary>
    /// Defines the contract to retrive contact details such as countries and regions
    /// </summary>
    public interface IContactDetailsRepository
    {
        List<ClubContactDetailsDataModel> GetClubContactDetailsList();

        ClubContactDetailsDataModel GetClubContactDetails();

        List<CountriesDataModel> GetCountries();

        List<CountriesDataModel> GetCountriesWithLanguage();

        /// <summary>
        /// countryID selects the country whose regions are listed. Regions come back in the same
        /// CountriesDataModel type as countries.
        /// </summary>
        List<CountriesDataModel> GetRegions(int countryID);

        List<CountriesDataModel> GetRegionsWithLanguage(int countryID);

        List<OccupationDataModel> GetOccupations();

        string UpdateClubContactDetails(ContactDetailsInput contactDetailsInput);

        string UpdateClubContactDetailsList(List<ContactDetailsInput> contactDetailsInput);

        CMDTO GetClubmakerConfig();

        bool ISInitRowAvailableInCientApp();
        void CreateFinanceDB();
    }
}
