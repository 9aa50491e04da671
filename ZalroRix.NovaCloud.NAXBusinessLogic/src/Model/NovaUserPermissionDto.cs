/*
 * Describes one permission a user holds for a registered service; each new instance gets a fresh
 * Id and its creation time. Its service name and permission values come from extension methods on
 * ServiceType, and NovaUserDialogDto combines GetServiceName with MandatorName to identify the
 * permission.
 */
#region Usings

using ZalroRix.NovaCloud.NAXDatabase.Extensions;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using System;

#endregion

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Model
{
    public class NovaUserPermissionDto
    {
        public NovaUserPermissionDto()
        {
            this.Id = Guid.NewGuid();
            // DateTime.Now gives local time, not UTC.
            this.CreationDate = DateTime.Now;
        }

        #region Properties

        public Guid Id { get; set; }
        public DateTime CreationDate { get; set; }
        public string Description { get; set; }
        public Permissions Permission { get; set; }
        public Guid PayMakerCustomerId { get; set; }
        public Guid ServiceRegistrationId { get; set; }
        public Guid NovaUserId { get; set; }
        public string MandatorName { get; set; }
        public ServiceType ServiceType { get; set; }

        #endregion

        #region Public

        /// <summary>
        /// Changing this name changes which permission FindPermssionByServiceName in
        /// NovaUserDialogDto finds.
        /// </summary>
        public string GetServiceName()
        {
            return this.ServiceType.GetTranslation();
        }

        public Permissions GetServicePermissions()
        {
            return this.ServiceType.GetServicePermissions();
        }

        public Permissions GetDefaultServicePermissions()
        {
            return this.ServiceType.GetDefaultPermissions();
        }

        #endregion

    }
}
