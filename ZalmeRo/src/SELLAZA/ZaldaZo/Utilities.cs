/*
 * Answers two questions for the migration code: whether the running product's title passes the
 * IsClubMaker check, and whether base data is already stored for the current user. The stored flag
 * lives in the profile settings under a key containing the user id, and every write also copies it
 * into the user context.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalWelletro;
using ZalroRix.Shared.DAL.DalUserData;
using System;

namespace SELLAZA.ZaldaZo
{
    /// <summary>
    /// Class for app utilities
    /// </summary>
    public class Utilities
    {
        private static Utilities util;
        
        public static Utilities Instance
        {
            get
            {
                if (util == null)
                {
                    util = new Utilities();
                }

                return util;
            }
        }

        /// <summary>
        /// Check if user has ClubMaker license
        /// </summary>
        public bool IsClubMaker
        {
            get
            {
                string mName = ProductInformation.GetProductTitle();
                // The match is a case-insensitive substring test on the product title; a null or
                // empty title gives false.
                if (!String.IsNullOrEmpty(mName) && mName.ToUpper().Contains("CLUBMAKER"))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Get/Set base data stored
        /// </summary>
        public bool IsBaseDataStored
        {
            get
            {
                // The key is "LanrelorDataStored_" plus the user id, so each user has a separate
                // flag; a missing value reads as false.
                var expressKey = string.Format("{0}_{1}", "LanrelorDataStored", UserContext.Instance.UserId);
                var retrievedBaseDataFromFG = GlobalSettings.GetProfileBool("DlgWelcomeV5", expressKey, false, null, false);
                if (retrievedBaseDataFromFG == null)
                {
                    return false;
                }
                else
                {
                    return retrievedBaseDataFromFG.Value;
                }
            }
            set
            {
                var profileKey = string.Format("{0}_{1}", "LanrelorDataStored", UserContext.Instance.UserId);
                var profileVal = value;
                // The user context copy is updated before the profile write, so it changes even if
                // the write fails.
                UserContext.Instance.LanrelorBaseDataStored = profileVal;
                GlobalSettings.WriteProfileBool("DlgWelcomeV5", profileKey, (profileVal));
            }
        }
    }
}
