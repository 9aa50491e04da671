/*
 * Declares reads of club IDs, optionally filtered by mandator ID, and reads of a club's
 * registration details, plus one write that takes the server's RegistrationDetailsInput model.
 */
using DataAccess.Model.Registration;
using System.Collections.Generic;

using RegistrationDetailsInput = DataAccess.External.LanrelorIntermediateServer.Model.RegistrationDetailsInput;
using AuthTokenInput = DataAccess.External.LanrelorIntermediateServer.Model.AuthTokenInput;

namespace DataAccess.SQLite.RegistrationDataAccess
{
    public interface IRegistrationRepository
    {
        List<ClubIDDataModel> GetClubIDsfromDB();
        List<ClubIDDataModel> GetMandateLinkedClubIDsfromDB(int mandatorId);

        /// <summary>
        /// Club IDs are int here, whereas the migration contract takes cmClubId as a string.
        /// </summary>
        RegistrationDetailDataModel GetClubContactDetails(int cmClubId);
        RegistrationDetailDataModel GetLinkedClubContactDetails(int cmClubId);

        /// <summary>
        /// The parameter is named like the data model, but its type is the server input model.
        /// </summary>
        void UpdateRegistrationDetails(DataAccess.External.LanrelorIntermediateServer.Model.RegistrationDetailsInput registrationDetailDataModel);
    }
}
