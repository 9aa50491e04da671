/*
 * Asks once for confirmation, then deletes the given beneficiaries one by one, showing the last
 * error message and stopping at the first failed delete.
 */
using System;
using System.Windows.Forms;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentComponents.PCPayments.Managers
{
    public class DeleteBeneficiaryManager
    {
        public static bool DeleteBeneficiaries(params Guid[] beneficiaryIds)
        {
            if (beneficiaryIds == null || beneficiaryIds.Length == 0)
            {
                return false;
            }

            // The result reflects only the confirmation: true after Yes even if the loop stopped
            // early, false after No or when no ids were given.
            if (MessageBox.Show(Strings.String11, Strings.String10, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                foreach (var id in beneficiaryIds)
                {
                    if (!Beneficiary.Delete(id))
                    {
                        MessageBox.Show(UserContext.Instance.LastErrorMessage);
                        break;
                    }
                }

                return true;
            }

            return false;
        }
        
    }
}
