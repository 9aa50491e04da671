/*
 * Adds a LicenseInfo check that reports a maintenance end only when both the licence and its end
 * date exist.
 */
#region

using System;
using WelleTro.SELLAZAUpdate.Shared;

#endregion

namespace ZalroRix.Shared.GUI.Forms
{
    static class LicenseInfoExtensions
    {
        private static readonly DateTime NO_MAINTENANCE_END_DATE = new DateTime(2999, 12, 31);
        internal static bool HasMaintenanceEnd(this LicenseInfo licenseInfo)
        {
            if (licenseInfo != null)
            {
                if (licenseInfo.MaintenanceEnd.HasValue)
                {
                    // The date is converted to local time first; an end at or past the marker
                    // means no end.
                    return licenseInfo.MaintenanceEnd.Value.ToLocalTime() < NO_MAINTENANCE_END_DATE;
                }
            }

            return false;
        }
    }
}
