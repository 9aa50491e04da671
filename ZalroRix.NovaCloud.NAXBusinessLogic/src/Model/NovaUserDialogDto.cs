/*
 * Extends the user list row with what an edit dialog needs: a password, the PayMaker user link,
 * the user's permissions and all services. The service lists come from comparing AllServices with
 * Permissions, and FindPermssionByServiceName maps a subscribed name back to its permission.
 * IsValid collects rule keys in a caller's builder and succeeds only if it stays empty.
 */
#region Usings

using ZalroRix.NovaCloud.NAXBusinessLogic.Languages;
using ZalroRix.NovaCloud.NAXDatabase;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

#endregion

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Model
{
    public class NovaUserDialogDto : NovaUserListDto
    {
        public NovaUserDialogDto()
            : base()
        {
            this.UserName = string.Empty;
            this.Permissions = new List<NovaUserPermissionDto>();
            this.AllServices = new Dictionary<string, AvailableServiceDto>();
            this.ForbiddenUserNames = new HashSet<string>();
            // The default password is an upper-case Guid text minus its first four characters: the
            // 36-character form leaves 32 characters of hex digits and hyphens.
            this.Password = Guid.NewGuid().ToString().ToUpper().Substring(4);
        }

        #region Properties

        public string Password { get; set; }
        public Guid PayMakerUserId { get; set; }
        public HashSet<string> ForbiddenUserNames { get; set; }
        public List<NovaUserPermissionDto> Permissions { get; set; }
        /// <summary>
        /// The constructor leaves this unset; IsValid looks up PayMakerUserName in it when both
        /// that name and a non-empty PayMakerUserId are present.
        /// </summary>
        public Dictionary<string, PayMakerUserAsNovaUserDto> PayMakerUserNames { get; set; }
        public Dictionary<string, AvailableServiceDto> AllServices { get; set; }

        #endregion

        #region Public

        /// <summary>
        /// A service is available when no permission carries its ServiceRegistrationId; the result
        /// follows the dictionary's order and is empty when AllServices is.
        /// </summary>
        public List<string> GetAvailableServices()
        {
            List<string> result = new List<string>();
            if (this.AllServices.Count > 0)
            {
                foreach (var availableService in this.AllServices.Values)
                {
                    if (!this.Permissions.Any(p => p.ServiceRegistrationId == availableService.ServiceRegistrationId))
                    {
                        result.Add(availableService.GetCombineName());
                    }
                }
            }
            return result;
        }

        public List<string> GetSubscribedServices()
        {
            List<string> result = new List<string>();
            foreach (var permission in this.Permissions)
            {
                // Adds one entry per permission, in list order, from the mandator name and
                // translated service name; duplicates are kept.
                result.Add(AvailableServiceDto.GetCombineName(permission.MandatorName, permission.GetServiceName()));
            }
            return result;
        }

        public NovaUserPermissionDto FindPermssionByServiceName(string serviceName)
        {
            // Matches the combined name GetSubscribedServices builds and returns the first hit;
            // null when there are no permissions, the name is null or empty, or nothing matches.
            if (this.Permissions.Any() && !string.IsNullOrEmpty(serviceName))
            {
                return this.Permissions.FirstOrDefault(p => AvailableServiceDto.GetCombineName(p.MandatorName, p.GetServiceName()) == serviceName);
            }
            return null;
        }

        /// <summary>
        /// Pass an empty builder, since any text already in it makes the result false. Only one
        /// user-name rule is reported, checked in the order empty, not an email address, forbidden.
        /// </summary>
        public bool IsValid(StringBuilder brokenRules)
        {
            if (string.IsNullOrEmpty(this.UserName))
            {
                brokenRules.AppendLine("EmptyUserName");
            }
            else if (!Regex.IsMatch(this.UserName, NAXDatabaseConstants.EmailAddressReg))
            {
                brokenRules.AppendLine("UserNameMustBeAnEmailAddress");
            }
            else if (this.ForbiddenUserNames != null && this.ForbiddenUserNames.Any() && this.ForbiddenUserNames.Contains(this.UserName))
            {
                brokenRules.AppendLine("DuplicatedUserName");
            }
            if (!string.IsNullOrEmpty(this.PayMakerUserName) && this.PayMakerUserId == Guid.Empty)
            {
                brokenRules.AppendLine("InvalidPayMakerUserId");
            }
            if (this.PayMakerUserId != Guid.Empty && string.IsNullOrEmpty(this.PayMakerUserName))
            {
                brokenRules.AppendLine("InvalidPaymakerUserName");
            }
            if (this.PayMakerUserId != Guid.Empty && !string.IsNullOrEmpty(this.PayMakerUserName) && this.PayMakerUserNames[this.PayMakerUserName].Id != this.PayMakerUserId)
            {
                brokenRules.AppendLine("InconsistentPayMakerUserNameAndId");
            }
            if (!this.Permissions.Any())
            {
                brokenRules.AppendLine("EmptyPermissions");
            }
            else if (this.Permissions.Any(p => p.Permission == Sellaza.Welletro.MakerConnector.Service.DataContracts.Permissions.None))
            {
                brokenRules.AppendLine("InvalidPermissions");
            }
            return brokenRules.Length == 0;
        }

        #endregion

    }
}
