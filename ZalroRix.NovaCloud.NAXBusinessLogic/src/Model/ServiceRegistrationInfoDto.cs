/*
 * Holds the choices for registering a service: the PayMaker mandators on offer, the selected one,
 * the Nova user and mandator names and a password pair, plus lookups from mandator name to user
 * name and to ServiceRegistration.
 */
#region Usings

using ZalroRix.NovaCloud.NAXDatabase.Entities;
using System;
using System.Collections.Generic;

#endregion

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Model
{
    public class ServiceRegistrationInfoDto
    {
        /// <summary>
        /// Delegates with an empty list, so the selection starts empty.
        /// </summary>
        public ServiceRegistrationInfoDto()
            : this(new List<string>())
        {
        }

        public ServiceRegistrationInfoDto(List<string> payMakerMandators)
        {
            if(payMakerMandators == null)
            {
                throw new ArgumentNullException(nameof(payMakerMandators));
            }
            // Sorts the caller's list in place before copying it, so the argument is reordered
            // too; e.g. ["b", "a"] becomes ["a", "b"] and "a" is selected.
            payMakerMandators.Sort();
            this.PayMakerMandators = new List<string>(payMakerMandators);
            // An empty list leaves SelectedPayMakerMandator as an empty string.
            this.SelectedPayMakerMandator = this.PayMakerMandators.Count > 0 ? payMakerMandators[0] : string.Empty;
            this.NovaUserName = string.Empty;
            this.NovaMandatorName = string.Empty;
            this.Password = string.Empty;
            this.RepeatPassword = string.Empty;
            this.NovaUserNameByPayMakerMandatorName = new Dictionary<string, string>();
            this.ServiceRegistrationByPayMakerMandatorName = new Dictionary<string, ServiceRegistration>();
            this.NovaUserNameIsReadOnly = false;
        }

        #region Properties

        public List<string> PayMakerMandators { get; set; }
        public string SelectedPayMakerMandator { get; set; }
        public string NovaUserName { get; set; }
        public string NovaMandatorName { get; set; }
        public string Password { get; set; }
        public string RepeatPassword { get; set; }
        public Dictionary<string, string> NovaUserNameByPayMakerMandatorName { get; set; }
        public Dictionary<string, ServiceRegistration> ServiceRegistrationByPayMakerMandatorName { get; set; }
        public bool NovaUserNameIsReadOnly { get; set; }

        #endregion

    }
}
