/*
 * Static helpers that check whether the current user has more than one mandator and format posting
 * account numbers for display.
 */
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.Core;
using SELLAZA.CoreLib;

namespace ZalroRix.PaymentComponents.PCAccounts.Classes
{
    public class MandatorManagement
    {
        #region public methods
        /// <summary>
        /// Returns true unless more than one mandator is found for the current user ID; a null or
        /// empty collection also yields true.
        /// </summary>
        public static bool UserHasOnlyOneMandator()
        {
            bool result = true;

            VWUserMandatorCollection coll = VWUserMandator.GetMandatorsForUserId(UserContext.Instance.UserId);
            if (coll != null && coll.Count > 0)
            {
                if (coll.Count > 1)
                {
                    result = false;
                }
            }

            return result;
        }
        #endregion public methods

        /// <summary>
        /// Numbers not recognised as a normal IBAN get the postal account format when the VALNEREL
        /// clearing number is "1" or the bank clearing number is "9000". Normal IBANs and all other
        /// cases return the input unchanged, and so does any exception during formatting.
        /// </summary>
        public static string DisplayFormat(string accountNumber, string bankClearingNo, string valnerelClearingNo)
        {
            string postingAccount = accountNumber;
            try
            {
                if (IBANFunc.IsIBAN(postingAccount, false) != IBANType.Normal)
                {
                    if (valnerelClearingNo == "1" || bankClearingNo == "9000" )
                    {
                        postingAccount = ESRFunc.DisplayFormatPK(postingAccount);
                    }
                }
            }
            catch
            {
                postingAccount = accountNumber;
            }
            return postingAccount;
        }
    }
}
