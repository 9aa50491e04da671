/*
 * Declares operations on club contact data: saving lists of ClubContactDetailsDto, reading
 * country, region and occupation lists, and reading or sending a CMDTO configuration. Only members
 * that take appVersion return ErrorHandlerDTO, and UpdateServerdata, which also takes appVersion,
 * returns nothing.
 */
using Applications.DTO;
using Applications.DTO.ErrorHandlers;
using DataAccess.Model;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Applications.Services
{
    public interface IBasicDataService
    {
        string SaveBasicDetailsToDB(List<ClubContactDetailsDto> basicDataDTO);
        ErrorHandlerDTO SaveBasicDetailsList(List<ClubContactDetailsDto> basicDataDTOlist, string appVersion);
        List<ClubContactDetailsDto> GetBasicDataDTOList();
        List<CountryDTO> GetCountryListWithLanguage();
        List<OccupationClassDTO> GetOccupations();
        /// <summary>
        /// Regions are looked up per country id, unlike the country list, which takes no argument.
        /// </summary>
        List<CountryDTO> GetRegionListWithLanguage(int CountryId);
        string SetHasehdID();
        void UpdateServerdata(string appVersion);
        CMDTO GetClubmakerConfig();
        bool ISInitRowAvailableInCientApp();
        Task<ErrorHandlerDTO> SendBasciCMDetails(string appVersion, CMDTO CMBasics);
        void CreateFinanceDB();
    }
}
