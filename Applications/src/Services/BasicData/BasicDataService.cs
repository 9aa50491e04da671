/*
 * Connects callers to three services: a repository for local club, country, region, occupation and
 * config data, a client that talks to the intermediate server, and a token service that supplies
 * the auth token and stored ids. Read methods fetch data models from the repository and copy them
 * into DTOs, turning a null result into an empty list. Send methods first build a token from the
 * app version, then pass mapped data to the server client, and finally turn the returned status
 * into an ErrorHandlerDTO through MapStatus. The class keeps no state besides the four services
 * set once in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Applications.DTO;
using Applications.DTO.ErrorHandlers;
using Applications.Services.AuthTokenGeneration;
using Applications.Services.ServerData.Contract;
using DataAccess.External.Contract;
using DataAccess.External.LanrelorIntermediateServer.Model;
using DataAccess.Model;
using DataAccess.SQLite;

namespace Applications.Services.BasicData
{
    public class BasicDataService : IBasicDataService
    {
        private readonly ITokenGeneratorService _tokenGeneratorService;
        private readonly ILanrelorIntermediateServerClient _lanrelorIntermediateServerClient;
        private readonly IContactDetailsRepository _contactDetailsRepository;

        /// <summary>
        /// Only UpdateServerdata uses this service; the other members work through the repository,
        /// server client and token service.
        /// </summary>
        private readonly IServerDataService _serverDataService;

        public BasicDataService(
        ITokenGeneratorService tokenGeneratorService,
        ILanrelorIntermediateServerClient lanrelorIntermediateServerClient,
        IContactDetailsRepository contactDetailsRepository,
        IServerDataService serverDataService)
        {
            _tokenGeneratorService = tokenGeneratorService;
            _lanrelorIntermediateServerClient = lanrelorIntermediateServerClient;
            _contactDetailsRepository = contactDetailsRepository;
            _serverDataService = serverDataService;
        }
        /// <summary>
        /// Prefers the stored client id; otherwise it joins the license id and the MAC address
        /// without any separator. Nothing is persisted here.
        /// </summary>
        public string SetHasehdID()
        {
            // Both null and "" count as no stored id, so either case falls through to building an
            // id from the license and MAC address.
            var actHashedClientId = _tokenGeneratorService.GetCMClientIDFromDB();
            if (!String.IsNullOrEmpty(actHashedClientId))
                return actHashedClientId;
            else
            {
                AuthTokenInput LicenseKeyAndClubIDFromJsonFile = _tokenGeneratorService.GetLicenseKeyFromDB();
                string MACAddrStr = _lanrelorIntermediateServerClient.GetMACAddress();
                // C# string concatenation treats a null operand as empty. For example, license_id
                // "L1" with MAC "AA" gives "L1AA", and a null license_id gives the MAC string
                // alone.
                return LicenseKeyAndClubIDFromJsonFile.license_id + MACAddrStr;
            }
        }

        public void UpdateServerdata(string appVersion)
        {
            // Nothing from IsServerDataChanged is passed back, since UpdateServerdata returns
            // void.
            _serverDataService.IsServerDataChanged(appVersion);

        }

        public List<ClubContactDetailsDto> GetBasicDataDTOList()
        {
            var contactDetails = _contactDetailsRepository.GetClubContactDetailsList();
            // Through MapList, a null repository result comes back as an empty list, so callers
            // can iterate without a null check.
            return MapList(contactDetails);
        }

        public void CreateFinanceDB()
        {
            // Delegates directly to the repository and adds no handling of its own.
            _contactDetailsRepository.CreateFinanceDB();
        }

        public bool ISInitRowAvailableInCientApp()
        {
            // Passes the repository's answer through unchanged.
            return _contactDetailsRepository.ISInitRowAvailableInCientApp();
        }

        /// <summary>
        /// The send is awaited and the server status mapped as in SaveBasicDetailsList; a failed
        /// send faults the returned task.
        /// </summary>
        public async Task<ErrorHandlerDTO> SendBasciCMDetails(string appVersion, CMDTO CMConfig)
        {
            // A fresh token is built on every call, and the same appVersion is also sent to the
            // client along with it.
            string token = _tokenGeneratorService.GenerateAuthenticationToken(appVersion);
            var status = await _lanrelorIntermediateServerClient.SendBasciCMDetails(appVersion, CMConfig, token).ConfigureAwait(false);
            return MapStatus(status);
        }

        public List<CountryDTO> GetCountryListWithLanguage()
        {
            List<CountriesDataModel> countryList = _contactDetailsRepository.GetCountriesWithLanguage();
            return MapCountries(countryList);
        }

        public List<CountryDTO> GetRegionListWithLanguage(int countryID)
        {
            List<CountriesDataModel> countryList = _contactDetailsRepository.GetRegionsWithLanguage(countryID);
            return MapCountries(countryList);
        }

        /// <summary>
        /// Both the country and the region lookups use this mapping. It copies only Id and the
        /// three name variants, and a null input yields an empty list.
        /// </summary>
        private List<CountryDTO> MapCountries(List<CountriesDataModel> countryList)
        {
            if (countryList != null)
            {
                List<CountryDTO> countryListData = new List<CountryDTO>();
                countryListData = countryList.Select(x => new CountryDTO()
                {
                    CountryName = x.CountryName,
                    CountryName_fr = x.CountryName_fr,
                    CountryName_en = x.CountryName_en,
                    Id = x.Id
                }).ToList();
                return countryListData;
            }
            return new List<CountryDTO>();
        }

        public string SaveBasicDetailsToDB(List<ClubContactDetailsDto> basicDataDTO)
        {
            // The repository's string result goes back to the caller unchanged. Mapping happens
            // before the repository call, so a bad list fails before anything is written.
            return _contactDetailsRepository.UpdateClubContactDetailsList(MapListDto(basicDataDTO));
        }

        /// <summary>
        /// Blocks on .Result, so the call is synchronous, and a failed send surfaces as an
        /// AggregateException.
        /// </summary>
        public ErrorHandlerDTO SaveBasicDetailsList(List<ClubContactDetailsDto> basicDataDTOList, string appVersion)
        {
            // The token must exist before the send, because it is passed into
            // SendContactDetailsList as an argument.
            string token = _tokenGeneratorService.GenerateAuthenticationToken(appVersion);

            var TaskClubContactDetails = _lanrelorIntermediateServerClient.SendContactDetailsList(MapListDto(basicDataDTOList), token, appVersion);

            // Reading Result waits for the task to finish on the calling thread before the status
            // is mapped.
            return MapStatus(TaskClubContactDetails.Result);
        }

        /// <summary>
        /// A missing or empty status gives an empty DTO.
        /// </summary>
        private ErrorHandlerDTO MapStatus(ContactDetailsOutput contactDetailsOutput)
        {
            try
            {
                // Only Status is copied on this path, so error details from a non-null output are
                // not carried over. For example, Status "OK" gives a DTO with Status "OK", while
                // an empty Status gives a DTO with no fields set.
                if (!string.IsNullOrEmpty(contactDetailsOutput.Status))
                    return new ErrorHandlerDTO()
                    {
                        Status = contactDetailsOutput.Status
                    };
                return new ErrorHandlerDTO();
            }
            catch (Exception e) { }
            // Reached only when reading the output throws, that is when contactDetailsOutput is null.
            return new ErrorHandlerDTO()
            {
                message = contactDetailsOutput?.ErrorDetails?.message
            };
        }

        /// <summary>
        /// Most properties are copied under the same name, but a few are renamed on the way:
        /// OccupationID becomes OccupationId, AddressId becomes AddressID, ContactId becomes
        /// ContactID, and RegionId becomes Region. A null input gives an empty list.
        /// </summary>
        private List<ClubContactDetailsDto> MapList(List<ClubContactDetailsDataModel> clubContactDetailsDataModel)
        {
            if (clubContactDetailsDataModel != null)
            {
                List<ClubContactDetailsDto> clubContactDetailsDTO = new List<ClubContactDetailsDto>();
                clubContactDetailsDTO = clubContactDetailsDataModel.Select(x => new ClubContactDetailsDto()
                {
                    Id = x.Id,
                    ClubName = x.ClubName,
                    Salutation = x.Salutation,
                    Numberofmembers = x.Numberofmembers,
                    Email = x.Email,
                    Mobile = x.Mobile,
                    FirstName = x.FirstName,
                    LastName = x.LastName,
                    Gender = x.Gender,
                    Message = x.Message,
                    Website = x.Website,
                    ClubId = x.ClubId,
                    ClubFoundingYear = x.ClubFoundingYear,
                    Street = x.Street,
                    POBox = x.POBox,
                    CareOf = x.CareOf,
                    ZipCode = x.ZipCode,
                    Location = x.Location,
                    CountryId = x.CountryId,
                    OccupationId = x.OccupationID,
                    CorrespondenceLanguage = x.CorrespondenceLanguage,
                    AddressID = x.AddressId,
                    ContactID = x.ContactId,
                    Region = x.RegionId,
                    WorkflowStatusId = x.WorkflowStatusId,
                    cm_mandate_id = x.cm_mandate_id,
                    desired_date = x.desired_date,
                    desired_time = x.desired_time,

                }).ToList();
                return clubContactDetailsDTO;
            }
            else
                return new List<ClubContactDetailsDto>();
        }
        /// <summary>
        /// The input list must not be null, because Select is called on it directly. Each DTO is
        /// split into club, contact and address parts for the server.
        /// </summary>
        private List<ContactDetailsInput> MapListDto(List<ClubContactDetailsDto> basicDataDTOList)
        {
            // Besides splitting the data, the mapping renames several fields: ClubId goes to
            // ClientId, ClubName to ClientTitle, Numberofmembers to NumberofContact, Message to
            // Comments, and Mobile to MobileNumber. Region is copied into ClubContactData.Region.
            List<ContactDetailsInput> retListData = new List<ContactDetailsInput>();

            // MandateId and cm_mandate_id are copied separately, one onto the top-level object and
            // one into ClubData.
            retListData = basicDataDTOList.Select(x => new ContactDetailsInput()
            {
                Id = x.Id,
                AddressId = x.AddressID,
                ContactId = x.ContactID,
                MandateId = x.MandateId,
                ClubData = new ClubData()
                {
                    ClientId = x.ClubId,
                    ClientTitle = x.ClubName,
                    NumberofContact = x.Numberofmembers,
                    Website = x.Website,
                    CorrespondenceLanguage = x.CorrespondenceLanguage,
                    ClubFoundingYear = x.ClubFoundingYear,
                    OccupationId = x.OccupationId,
                    WorkflowStatusId = x.WorkflowStatusId,
                    cm_mandate_id = x.cm_mandate_id,
                    desired_date = x.desired_date,
                    desired_time = x.desired_time
                },
                ContactData = new ContactData()
                {
                    FirstName = x.FirstName,
                    LastName = x.LastName,
                    Comments = x.Message,
                    Email = x.Email,
                    Gender = x.Gender,
                    MobileNumber = x.Mobile,
                    Salutation = x.Salutation,
                },
                ClubContactData = new ClubContactData()
                {
                    CareOf = x.CareOf,
                    CountryId = x.CountryId,
                    Location = x.Location,
                    POBox = x.POBox,
                    Region = x.Region,
                    Street = x.Street,
                    ZipCode = x.ZipCode,
                }
            }).ToList();

            // The result has one input object for each DTO, in the same order as the source list.
            return retListData;
        }

        public CMDTO GetClubmakerConfig()
        {
            // The repository already returns a CMDTO, so no mapping step is needed here.
            return _contactDetailsRepository.GetClubmakerConfig();
        }

        public List<OccupationClassDTO> GetOccupations()
        {
            List<OccupationDataModel> occupationList = _contactDetailsRepository.GetOccupations();
            // A null occupation list from the repository becomes an empty list in MapOccupations.
            return MapOccupations(occupationList);
        }

        /// <summary>
        /// Copies OccupationId, OccupationNmae and OccupationGroup one to one into
        /// OccupationClassDTO, keeping the order of the source list.
        /// </summary>
        private List<OccupationClassDTO> MapOccupations(List<OccupationDataModel> occupationList)
        {
            if (occupationList != null)
            {
                List<OccupationClassDTO> occupationClassDTOList = new List<OccupationClassDTO>();
                occupationClassDTOList = occupationList.Select(x => new OccupationClassDTO()
                {
                    OccupationId = x.OccupationId,
                    OccupationNmae = x.OccupationNmae,
                    OccupationGroup = x.OccupationGroup,
                }).ToList();
                return occupationClassDTOList;
            }
            else
                return new List<OccupationClassDTO>();
        }
    }
}
