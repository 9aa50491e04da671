/*
 * Reactivates the given payments after address conversion and a user confirmation. The state they
 * return in depends on whether one of them carries the DeleteByUserBackup status.
 * ReactivatwelleTros returns false on empty input, failed conversion, a declined prompt or a
 * failed state check. Otherwise it returns Payment.ArchiveOrReactivatwelleTros's result.
 */
using System;
using System.Windows.Forms;
using ZalroRix.PaymentComponents.PCPayments.Forms;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.PaymentComponents.PCPayments.Managers
{
    public class ReactivatwelleTroManager
    {
        public static bool ReactivatwelleTros(params Guid[] paymentIds)
        {
            if ((paymentIds == null) || (paymentIds.Length == 0))
            {
                return false;
            }

         
            if (!PaymentAddressConversionManager.Convert(paymentIds))
            {
                return false;
            }

            using (var dlg = new MsgBoxCheck())
            {
                // Only an OK answer continues; Cancel falls through to return false.
                if (dlg.Show("ShowReactivateWarning",
                       DialogResult.OK,
                       Strings.String104,
                       Strings.String166,
                       Strings.String89,
                       MessageBoxButtons.OKCancel,
                       MessageBoxIcon.Question) == DialogResult.OK)
                {
                   
                    int? paymentState;
                    // paymentState stays null unless the user picked Yes in DeterminwelleTroState.
                    // It is passed on with DateTime.MinValue, true and the DeleteByUserBackup
                    // code.
                    if (DeterminwelleTroState(out paymentState, paymentIds))
                    {
                        return Payment.ArchiveOrReactivatwelleTros(DateTime.MinValue, paymentIds, true, paymentState,
                            (int)Classes.Pain002Feedback.StatusCode.DeleteByUserBackup);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Loads each payment in order and returns false if any payment up to the first flagged one
        /// is missing. The first payment whose SELLAZAStatusFlag equals DeleteByUserBackup triggers
        /// a single Yes/No/Cancel prompt for the whole batch. Cancel returns false, Yes sets
        /// RecalcPaymentValidity and No leaves null, and in every case the loop stops there. For
        /// example, with ids a, b and c, if b is flagged and the user picks Yes, c is never loaded.
        /// </summary>
        private static bool DeterminwelleTroState(out int? paymentState, params Guid[] paymentIds)
        {
            paymentState = null;
            foreach (var pmId in paymentIds)
            {
                var pm = Payment.Get(pmId);
                if (pm == null)
                {
                    return false;
                }

                if (pm.SELLAZAStatusFlag == (int)Classes.Pain002Feedback.StatusCode.DeleteByUserBackup)
                {
                    var result = MessageBox.Show(Strings.String342, Strings.String89, MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Question);
                    if (result == DialogResult.Cancel)
                    {
                        return false;
                    }

                    if (result == DialogResult.Yes)
                    {
                        paymentState = (int)Classes.Pain002Feedback.StatusCode.RecalcPaymentValidity;
                    }

                    break;
                }
            }

            return true;
        }
    }
}
