/*
 * Converts club registration data between repository models, application DTOs and the intermediate
 * server's request and response models. Reads go from the registration repository through a
 * private mapper, and a null repository result becomes an empty list or a default DTO rather than
 * null. Every server call first builds an authentication token from the app version, then passes
 * it with that version to the server client and maps the reply. Mapping failures on replies are
 * caught and turned into a mostly empty fallback DTO. One request shape, built by MapDto, is used
 * both for sending a registration to the server and for updating the local record.
 */
using Applications.DTO.ErrorHandlers;
using Applications.DTO.Registration;
using Applications.Services.AuthTokenGeneration;
using DataAccess.External;
using DataAccess.External.Contract;
using DataAccess.External.LanrelorIntermediateServer.Model;
using DataAccess.SQLite;
using DataAccess.SQLite.RegistrationDataAccess;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Applications.Services.Registration
{
    /// <summary>
    /// Holds no mutable state beyond the injected collaborators, so each call depends only on its
    /// arguments and what the repositories and client return.
    /// </summary>
    public class RegistrationSevice : IRegistrationSevice
    {
        private readonly ITokenGeneratorService _tokenGeneratorService;
        private readonly ILanrelorIntermediateServerClient _lanrelorIntermediateServerClient;
        private readonly IRegistrationRepository _registrationRepository;
        private readonly IContactDetailsRepository _contactDetailsRepository;

        /// <summary>
        /// Only stores the four dependencies; none of them is checked here, so a null argument
        /// shows up only when a method uses it.
        /// </summary>
        public RegistrationSevice(IRegistrationRepository registrationRepository, ILanrelorIntermediateServerClient lanrelorIntermediateServerClient, ITokenGeneratorService tokenGeneratorService, IContactDetailsRepository contactDetailsRepository)
        {
            _registrationRepository = registrationRepository;
            _tokenGeneratorService = tokenGeneratorService;
            _lanrelorIntermediateServerClient = lanrelorIntermediateServerClient;
            _contactDetailsRepository = contactDetailsRepository;
        }

        /// <summary>
        /// Returns every club ID row the repository yields, mapped to DTOs; a null result from the
        /// repository gives an empty list.
        /// </summary>
        public List<DTO.Registration.ClubIDDTO> GetClubIDDataDTO()
        {
            List<DataAccess.Model.Registration.ClubIDDataModel> clubIDDetailsList = _registrationRepository.GetClubIDsfromDB();
            return MapClubID(clubIDDetailsList);
        }

        /// <summary>
        /// Same mapping as GetClubIDDataDTO, but limited to the rows the repository links to the
        /// given mandator id.
        /// </summary>
        public List<DTO.Registration.ClubIDDTO> GetLinkedClubIDDataDTO(int mandatorId)
        {
            List<DataAccess.Model.Registration.ClubIDDataModel> clubIDDetailsList = _registrationRepository.GetMandateLinkedClubIDsfromDB(mandatorId);
            return MapClubID(clubIDDetailsList);
        }

        /// <summary>
        /// Copies only Id, Clubtitle and status per row and keeps the input order. A null list maps
        /// to an empty list, so callers never need a null check, but a null element inside the list
        /// would throw in the projection.
        /// </summary>
        private List<Applications.DTO.Registration.ClubIDDTO> MapClubID(List<DataAccess.Model.Registration.ClubIDDataModel> clubIDDetailsList)
        {
            if (clubIDDetailsList != null)
            {
                var clubID = clubIDDetailsList.Select(x => new Applications.DTO.Registration.ClubIDDTO
                {
                    Id = x.Id,
                    Clubtitle = x.Clubtitle,
                    status = x.status
                }).ToList();
                return clubID;
            }
            return new List<Applications.DTO.Registration.ClubIDDTO>();
        }

        /// <summary>
        /// Sends a new registration to the intermediate server and reports the outcome. The token
        /// is generated fresh on every call from appVersion, and the same appVersion is also passed
        /// with the request. ConfigureAwait(false) means the mapping after the await does not
        /// resume on the caller's synchronization context.
        /// </summary>
        public async Task<ErrorHandlerDTO> SaveRegistrationDetails(RegistrationDTO registrationDTO, string appVersion)
        {
            var token = _tokenGeneratorService.GenerateAuthenticationToken(appVersion);

            var status = await _lanrelorIntermediateServerClient.SendRegistrationDetails(MapDto(registrationDTO), token, appVersion)
                .ConfigureAwait(false);
            return MapStatus(status);
        }

        /// <summary>
        /// A non-empty Status is read as success and yields a DTO carrying only that Status. A null
        /// or empty Status is read as an error, and the error code, message and each
        /// club_identifier from ErrorDetails.data are copied. If the reply, its ErrorDetails or its
        /// data list is null, the dereference throws, the catch absorbs it, and control falls to
        /// the last line. There the null-conditional chain yields a DTO whose message is either
        /// ErrorDetails.message or null. For example, a null reply returns a DTO with all fields
        /// unset.
        /// </summary>
        private ErrorHandlerDTO MapStatus(DataAccess.External.LanrelorIntermediateServer.Model.RegistrationDetailsOutput contactDetailsOutput)
        {
            try
            {
                if (!string.IsNullOrEmpty(contactDetailsOutput.Status))
                {
                    return new ErrorHandlerDTO
                    {
                        Status = contactDetailsOutput.Status
                    };
                }
                else
                {

                    return new ErrorHandlerDTO
                    {
                        Status = contactDetailsOutput.Status,
                        ErrorCode = contactDetailsOutput.ErrorCode,
                        message = contactDetailsOutput.ErrorDetails.message,
                        ErrorDetails = new ErrorDetailDTO
                        {
                            status = contactDetailsOutput.ErrorDetails.status,
                            errorCode = contactDetailsOutput.ErrorDetails.errorCode,
                            data = contactDetailsOutput.ErrorDetails.data.Select(x => new ErrorResponseDTO { club_identifier = x.club_identifier }).ToList()
                        }
                    };
                }
            }
            catch (Exception e)
            {

            }
            // Reached only after an exception in the try block, since both branches above return.
            return new ErrorHandlerDTO { message = contactDetailsOutput?.ErrorDetails?.message };
        }

        /// <summary>
        /// Builds the server request from the flat DTO by splitting it into club, contact and
        /// address parts. Field names change along the way: FGClubId becomes clubId, Iidentifier
        /// becomes club_identifier and MandateId becomes mandator. CorrespondenceLanguage fills
        /// both correspondance_language and systemlanguage. The password is carried in the contact
        /// part, so the resulting object holds it in whatever form the DTO has it.
        /// </summary>
        private RegistrationDetailsInput MapDto(RegistrationDTO registrationDTO)
        {
            return new RegistrationDetailsInput
            {
                mandator = registrationDTO.MandateId,
                club = new ClubRegistration
                {
                    clubId = registrationDTO.FGClubId,
                    club_title = registrationDTO.ClubName,
                    number_contacts = registrationDTO.Numberofmembers,
                    vouchercode = registrationDTO.VoucherCode,
                    website = registrationDTO.Website,
                    correspondance_language = registrationDTO.CorrespondenceLanguage,
                    founding_year = registrationDTO.ClubFoundingYear,
                    occupation = registrationDTO.OccupationId,
                    booked_modules = registrationDTO.BookedModules,
                    booked_package = registrationDTO.BookedPackage,
                    club_identifier = registrationDTO.Iidentifier,
                    systemlanguage = registrationDTO.CorrespondenceLanguage
                },
                contact = new ContactRegistration
                {
                    first_name = registrationDTO.FirstName,
                    last_name = registrationDTO.LastName,
                    details = registrationDTO.Message,
                    email = registrationDTO.Email,
                    gender = registrationDTO.Gender,
                    mobile_number = registrationDTO.Mobile,
                    salutation = registrationDTO.Salutation,
                    password = registrationDTO.Password

                },
                club_address = new ClubAddressRegistration
                {
                    corr_co = registrationDTO.CareOf,
                    corr_country = registrationDTO.CountryId,
                    corr_city = registrationDTO.Location,
                    corr_postbox = registrationDTO.POBox,
                    corr_region = registrationDTO.Region,
                    corr_street = registrationDTO.Street,
                    corr_postalcode = registrationDTO.ZipCode,
                    inv_city = registrationDTO.InvoiceLocation,
                    inv_co = registrationDTO.InvoiceCareOf,
                    inv_country = registrationDTO.InvoiceCountryId,
                    inv_postalcode = registrationDTO.InvoiceZipCode,
                    inv_postbox = registrationDTO.InvoicePOBox,
                    inv_region = registrationDTO.InvoiceRegion,
                    inv_street = registrationDTO.InvoiceStreet
                }
            };
        }


        /// <summary>
        /// Loads one club's registration record by cmClubId; when the repository finds nothing and
        /// returns null, the caller receives a default RegistrationDTO instead.
        /// </summary>
        public RegistrationDTO GetRegistrationData(int cmClubId)
        {
            var registrationDetailsList = _registrationRepository.GetClubContactDetails(cmClubId);
            return MapRegistration(registrationDetailsList);
        }

        /// <summary>
        /// Same as GetRegistrationData, but reads through the repository's linked-club query.
        /// </summary>
        public RegistrationDTO GetRegistrationLinkedData(int cmClubId)
        {
            var registrationDetailsList = _registrationRepository.GetLinkedClubContactDetails(cmClubId);
            return MapRegistration(registrationDetailsList);
        }

        /// <summary>
        /// Copies the repository row field by field. The source's ClubIdentifier goes to
        /// Iidentifier, and booked_package and booked_modules go to BookedPackage and
        /// BookedModules. A null row gives a new RegistrationDTO with every property at its
        /// default, so callers cannot tell "not found" from a blank record by null alone.
        /// </summary>
        private RegistrationDTO MapRegistration(DataAccess.Model.Registration.RegistrationDetailDataModel registrationDetailsList)
        {
            if (registrationDetailsList != null)
            {
                return new RegistrationDTO
                {
                    Id = registrationDetailsList.Id,
                    AddressID = registrationDetailsList.AddressID,
                    FirstName = registrationDetailsList.FirstName,
                    LastName = registrationDetailsList.LastName,
                    Gender = registrationDetailsList.Gender,
                    CareOf = registrationDetailsList.CareOf,
                    ClubFoundingYear = registrationDetailsList.ClubFoundingYear,
                    ClubId = registrationDetailsList.ClubId,
                    ClubName = registrationDetailsList.ClubName,
                    ContactID = registrationDetailsList.ContactID,
                    CorrespondenceLanguage = registrationDetailsList.CorrespondenceLanguage,
                    CountryId = registrationDetailsList.CountryId,
                    Email = registrationDetailsList.Email,
                    HashedID = registrationDetailsList.HashedID,
                    Location = registrationDetailsList.Location,
                    OccupationId = registrationDetailsList.OccupationId,
                    POBox = registrationDetailsList.POBox,
                    Region = registrationDetailsList.Region,
                    Street = registrationDetailsList.Street,
                    ZipCode = registrationDetailsList.ZipCode,
                    InvoiceStreet = registrationDetailsList.InvoiceStreet,
                    InvoiceCareOf = registrationDetailsList.InvoiceCareOf,
                    InvoicePOBox = registrationDetailsList.InvoicePOBox,
                    InvoiceZipCode = registrationDetailsList.InvoiceZipCode,
                    InvoiceLocation = registrationDetailsList.InvoiceLocation,
                    InvoiceRegion = registrationDetailsList.InvoiceRegion,
                    InvoiceCountryId = registrationDetailsList.InvoiceCountryId,
                    WorkflowStatusId = registrationDetailsList.WorkflowStatusId,
                    Website = registrationDetailsList.Website,
                    Message = registrationDetailsList.Message,
                    Mobile = registrationDetailsList.Mobile,
                    Numberofmembers = registrationDetailsList.Numberofmembers,
                    Salutation = registrationDetailsList.Salutation,
                    LinkedClubId = registrationDetailsList.LinkedClubId,
                    Iidentifier = registrationDetailsList.ClubIdentifier,
                    BookedPackage = registrationDetailsList.booked_package,
                    BookedModules = registrationDetailsList.booked_modules,
                    FGClubId = registrationDetailsList.FGClubId,
                    MandateId = registrationDetailsList.MandateId,
                };
            }
            return new RegistrationDTO();
        }

        /// <summary>
        /// Generates a token, starts the client's asynchronous fetch for the given language, and
        /// hands the unawaited Task to the mapper. The mapper blocks on it, so this method returns
        /// only after the server reply arrives or the task fails.
        /// </summary>
        public PackagesAndModulesDTO GetPackagesAndModules(string appVersion,string Language)
        {
            string token = _tokenGeneratorService.GenerateAuthenticationToken(appVersion);
            var packagesAndModules = _lanrelorIntermediateServerClient.GetPackagesAndModules(token, appVersion, Language);

            return MapPackagesAndModules(packagesAndModules);
        }

        /// <summary>
        /// Reading Result waits for the task; if it faulted, the exception is raised wrapped in an
        /// AggregateException and caught below. The Modules list decides the branch. When Modules
        /// is non-null, both lists are mapped and a null Packages list becomes empty. When Modules
        /// is null, both lists come back empty even if packages were sent.
        /// </summary>
        private PackagesAndModulesDTO MapPackagesAndModules(Task<DataAccess.External.LanrelorIntermediateServer.Model.PackagesAndModules> packagesAndModulesTask)
        {
            try
            {
                var packagesAndModules = packagesAndModulesTask.Result;
                if (packagesAndModules.Modules != null)
                {
                    // The source names differ between the two kinds: modules supply Setup_Price
                    // and packages supply Setup_Fee, and both map to SetupPrice.
                    return new PackagesAndModulesDTO
                    {
                        message = packagesAndModules.message,

                        Modules = packagesAndModules.Modules.Select(x => new ModuleDTO {
                            Id = x.Id,
                            Name = x.Name,
                            Price = x.Price,
                            SetupPrice = x.Setup_Price
                        }).ToList(),

                        Packages = packagesAndModules.Packages?.Select(x => new PackageDTO {
                            Id = x.Id,
                            Name = x.Name,
                            Price = x.Price,
                            SetupPrice = x.Setup_Fee
                        }).ToList() ?? new List<PackageDTO>()
                    };
                }
                else
                {
                    // Keeps the server's message so a caller can still show it when no modules
                    // were returned.
                    return new PackagesAndModulesDTO
                    {
                        message = packagesAndModules.message,
                        Modules = new List<ModuleDTO>(),
                        Packages = new List<PackageDTO>()
                    };
                }
            }
            catch (Exception e)
            {
            }
            // Reached only when the task failed or mapping threw; unlike the branches above, this
            // DTO leaves message and both lists unset.
            return new PackagesAndModulesDTO();
        }

        /// <summary>
        /// Passes the same request object that SaveRegistrationDetails sends to the server to the
        /// repository's update. The stored and sent data therefore stay in one shape, and any
        /// change to MapDto affects both paths.
        /// </summary>
        public void SaveRegistrationDetailsToDB(RegistrationDTO registrationDTO)

        {
            _registrationRepository.UpdateRegistrationDetails(MapDto(registrationDTO));
        }

        /// <summary>
        /// Builds the contact-details model: the record ids (Id, AddressId, ContactId) and
        /// MandateId at the top, then club, contact and correspondence and invoice address parts.
        /// Unlike MapDto, it carries WorkflowStatusId and the record ids. It omits the password,
        /// voucher code, booked modules and package, club identifier and FGClubId. ClubName becomes
        /// ClientTitle and Message becomes Comments.
        /// </summary>
        private ContactDetailsInput MapToDataRepository(RegistrationDTO registrationDTO)
        {
            return new DataAccess.External.LanrelorIntermediateServer.Model.ContactDetailsInput()
            {
                Id = registrationDTO.Id,
                AddressId = registrationDTO.AddressID,
                ContactId = registrationDTO.ContactID,
                MandateId = registrationDTO.MandateId,
                ClubData = new DataAccess.External.LanrelorIntermediateServer.Model.ClubData
                {
                    ClientTitle = registrationDTO.ClubName,
                    NumberofContact = registrationDTO.Numberofmembers,
                    Website = registrationDTO.Website,
                    CorrespondenceLanguage = registrationDTO.CorrespondenceLanguage,
                    ClubFoundingYear = registrationDTO.ClubFoundingYear,
                    OccupationId = registrationDTO.OccupationId,
                    WorkflowStatusId = registrationDTO.WorkflowStatusId
                },
                ContactData = new DataAccess.External.LanrelorIntermediateServer.Model.ContactData
                {
                    FirstName = registrationDTO.FirstName,
                    LastName = registrationDTO.LastName,
                    Comments = registrationDTO.Message,
                    Email = registrationDTO.Email,
                    Gender = registrationDTO.Gender,
                    MobileNumber = registrationDTO.Mobile,
                    Salutation = registrationDTO.Salutation
                },
                ClubContactData = new DataAccess.External.LanrelorIntermediateServer.Model.ClubContactData
                {
                    CareOf = registrationDTO.CareOf,
                    CountryId = registrationDTO.CountryId,
                    Location = registrationDTO.Location,
                    POBox = registrationDTO.POBox,
                    Region = registrationDTO.Region,
                    Street = registrationDTO.Street,
                    ZipCode = registrationDTO.ZipCode,
                    InvCareOf = registrationDTO.InvoiceCareOf,
                    InvCountryId = registrationDTO.InvoiceCountryId,
                    InvLocation = registrationDTO.InvoiceLocation,
                    InvPOBox = registrationDTO.InvoicePOBox,
                    InvRegion = registrationDTO.InvoiceRegion,
                    InvStreet = registrationDTO.InvoiceStreet,
                    InvZipCode = registrationDTO.InvoiceZipCode
                }
            };
        }
    }
}
