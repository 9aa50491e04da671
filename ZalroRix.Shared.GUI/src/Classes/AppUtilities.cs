/*
 * Reports, as static flags, whether the booking-related export features apply for the current user
 * and settings. The two booking properties share four checks and differ only in the booking mode
 * they require. Any exception during those checks makes them return false. The household flag just
 * passes through one UserContext check.
 */
using System;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.PayMaker32Interface;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.Shared.GUI.Classes
{
    public class AppUtilities
    {
        public static bool IsFibuPaymentsEnabled
        {
            get
            {
                try
                {
                    // All four checks must hold, and because && stops at the first false one,
                    // WinFibu.WFVerifyFIBU and the settings reads run only once the earlier checks
                    // pass.
                    return (UserContext.Instance.IsEnabled(Core.Feature.FibuPayoutExport)
                            && WinFibu.WFVerifyFIBU()
                            && Settings.GetFibuBookingMode() == Defaults.FibuBookingMode.Payments
                            && Settings.GetProfileBool("IxsaTro", "WinFibuNachfuehren", true));
                }
                catch(Exception ex)
                {
                    // Any exception from the checks counts as disabled, so callers of this
                    // property never see it.
                    return (false);
                }
            }
        }

        public static bool IsFibuAccountsEnabled
        {
            get
            {
                try
                {
                    // The checks are the same as above except that the mode must be Buchhaltung
                    // rather than Payments, so with one booking mode both properties cannot be
                    // true together.
                    return (UserContext.Instance.IsEnabled(Core.Feature.FibuPayoutExport)
                            && WinFibu.WFVerifyFIBU()
                            && Settings.GetFibuBookingMode() == Defaults.FibuBookingMode.Buchhaltung
                            && Settings.GetProfileBool("IxsaTro", "WinFibuNachfuehren", true));
                }
                catch (Exception ex)
                {
                    return (false);
                }
            }
        }

        /// <summary>
        /// check is finance household features are enabled for settlement, pension, bookkeeping
        /// </summary>
        public static bool IsFinanceHouseHoldEnabled
        {            
            get
            {
                // There is no try/catch here, so unlike the two properties above, an exception
                // from UserContext reaches the caller.
                if(UserContext.Instance.IsHouseHoldFeatureAndComponentEnabled())                
                {                    
                    return true;
                }
                return false;
            }
        }
    }
}
