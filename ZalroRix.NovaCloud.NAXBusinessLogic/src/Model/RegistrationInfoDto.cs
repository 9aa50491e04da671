/*
 * Carries the license key, registration code, password pair and installation name for a
 * registration; with no constructor, every string starts null.
 */
#region Usings

using System;

#endregion

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Model
{
    public class RegistrationInfoDto
    {
        #region Properties

        public Guid Id { get; set; }
        public string LicenseKey { get; set; }
        public string RegistrationCode { get; set; }
        public string Password { get; set; }
        public string RepeatPassword { get; set; }
        public string InstallationName { get; set; }

        #endregion
    }
}
