/*
 * Declares club registration: reading club lists, optionally by mandator id, loading registration
 * data by club id, fetching packages and modules, and saving a RegistrationDTO.
 */
using Applications.DTO.ErrorHandlers;
using Applications.DTO.Registration;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Applications.Services.Registration
{
    public interface IRegistrationSevice
    {
        List<ClubIDDTO> GetClubIDDataDTO();
        List<ClubIDDTO> GetLinkedClubIDDataDTO(int mandatorId);
        RegistrationDTO GetRegistrationData(int cmClubId);
        RegistrationDTO GetRegistrationLinkedData(int cmClubId);
        /// <summary>
        /// This save is async, takes appVersion and returns an ErrorHandlerDTO, while
        /// SaveRegistrationDetailsToDB is synchronous and returns nothing.
        /// </summary>
        Task<ErrorHandlerDTO> SaveRegistrationDetails(RegistrationDTO registrationDTO, string appVersion);
        PackagesAndModulesDTO GetPackagesAndModules(string appVersion, string Language);
        void SaveRegistrationDetailsToDB(RegistrationDTO registrationDTO);
    }
}
