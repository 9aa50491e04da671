/*
 * Deletes payments after a Yes/No confirmation, either a given set of ids or the unarchived
 * payments generated by one standing order. When the FIBU integration feature is enabled and the
 * mandator's FIBU type is 1, it first walks the payments and may remove their linked bookings
 * through WinFibu, asking the user once up front and again after each failed booking delete. The
 * payments themselves are then removed in one DeleteCollection call, and its error is shown on
 * failure.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.PayMaker32Interface;


namespace ZalroRix.PaymentComponents.PCPayments.Managers
{
    public class DeletwelleTroManager
    {
        /// <summary>
        /// Returns false without any prompt for an empty id, when no linked payments exist or when
        /// all of them are archived; otherwise it returns the result of DeletwelleTros.
        /// </summary>
        public static bool DeletePendentPaymentsOfStandingOrder(Guid standingOrderId)
        {
            if (standingOrderId != Guid.Empty)
            {
               StandingOrderPaymentCollection _standingOrderPayments = StandingOrderPaymentCollection.LoadByStandingOrderId(standingOrderId);
               
               if (_standingOrderPayments != null)
               {
                   // Standing order entries without a PaymentId are ignored; only the ids that
                   // have one are loaded as payments.
                   if (_standingOrderPayments.Any(s => s.PaymentId.HasValue))
                   {
                       var _payments = PaymentCollection.GetPayments(_standingOrderPayments.Where(s => s.PaymentId.HasValue)
                                                                       .Select(s => s.PaymentId.Value)
                                                                       .ToList()
                                                                       .ToArray()
                                                                       );

                        if (_payments != null)
                        {
                            // Payments with an Archived value are left out, so only pending ones
                            // reach the delete prompt.
                            if (_payments.Any(p => p.PaymentId.HasValue && !p.Archived.HasValue))
                            {
                                var _paymentIds = _payments.Where(s => s.PaymentId.HasValue && !s.Archived.HasValue)
                                                                .Select(s => s.PaymentId.Value)
                                                                .ToList();

                               if (_paymentIds.Any())
                               {
                                   return DeletwelleTros(Strings.DeleteGeneratwelleTros, _paymentIds.ToArray());
                               }
                            }
                        }
                   }
               }
            }

            return false;
        }

        /// <summary>
        /// Returns false when no ids are given, the user answers No or DeleteCollection fails.
        /// Returns true when the payments were deleted, and also when the user cancels a booking
        /// question, in which case no payment is deleted.
        /// </summary>
        public static bool DeletwelleTros(string questionMsg, params Guid[] paymentIds)
        {
            if (paymentIds != null && paymentIds.Length > 0)
            {
                // An empty or whitespace question falls back to the generic confirmation text.
                if (MessageBox.Show(String.IsNullOrWhiteSpace(questionMsg) ? Strings.String11 : questionMsg, Strings.String10, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    if (UserContext.Instance.IsEnabled(Feature.FIBU_INTEGRATION)
                        && UserContext.Instance.CurrentMandatorFibuType == 1)
                    {
                        // If WFVerifyFIBU returns false, the booking question is never shown,
                        // deleteBookings stays false and no booking is touched; the payments are
                        // still deleted.
                        bool deleteFirstTime = WinFibu.WFVerifyFIBU();
                        bool deleteBookings = false;
                        var payments = PaymentCollection.GetPayments(paymentIds);

                        foreach (var payment in payments)
                        {
                            // A missing booking or period id becomes 0, and only payments with a
                            // positive booking id are handled below.
                            int cashmanBookingId = payment.CMBookingId.HasValue ? payment.CMBookingId.Value : 0;
                            int cashmanPeriodNo = payment.CMPeriodeId.HasValue ? payment.CMPeriodeId.Value : 0;
                            string fibuTrait = !string.IsNullOrEmpty(payment.CMFibuName) ? payment.CMFibuName : string.Empty;

                            if (cashmanBookingId > 0)
                            {
                                //bei FIBU Buchungen nachfragen
                                if (deleteFirstTime)
                                {
                                    // Clearing the flag means this question is shown at most once,
                                    // at the first payment that has a booking, and the answer
                                    // applies to all later payments.
                                    deleteFirstTime = false;
                                    var dlgResult = MessageBox.Show(Strings.String320, Strings.String10, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                                    switch (dlgResult)
                                    {
                                        case DialogResult.Yes:
                                            deleteBookings = true;
                                            break;
                                        case DialogResult.No:
                                            deleteBookings = false;
                                            break;
                                        default:
                                            // Cancel or closing the box returns at once, before
                                            // Payment.DeleteCollection, so nothing is deleted.
                                            return true;
                                    }
                                }

                                if (deleteBookings)
                                {
                                    if (!WinFibu.WFDeleteBooking(cashmanBookingId, fibuTrait, cashmanPeriodNo))
                                    {
                                        // After a failed booking delete, Yes keeps deleting
                                        // bookings for the remaining payments. No stops deleting
                                        // bookings but still deletes the payments. Cancel returns
                                        // true without deleting any payment.
                                        var dlgResult = MessageBox.Show(Strings.String321, Strings.String10, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                                        switch (dlgResult)
                                        {
                                            case DialogResult.Yes:
                                                deleteBookings = true;
                                                break;
                                            case DialogResult.No:
                                                deleteBookings = false;
                                                break;
                                            default:
                                                return true;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Runs whether or not bookings were handled above; LastErrorMessage is
                    // formatted into the warning text.
                    if (!Payment.DeleteCollection(paymentIds))
                    {
                        MessageBox.Show(string.Format(Strings.String236, UserContext.Instance.LastErrorMessage), Strings.String124, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                    return true;
                }
            }
            return false;
        }
    }
}
