/*
 * Context-menu item that opens the new-payment flow for the beneficiary tied to the selected
 * payment's bank account. It reads the payment, then looks up the beneficiary by that account with
 * the standard debit-account type and an undefined payment type. It then calls
 * PaymentManager.CreateNewPayment with the item's parent as owner. There is no confirmation
 * prompt. Exceptions are logged and go into UserContext.LastErrorMessage, which is cleared first.
 */
namespace ZalroRix.PaymentComponents.PCSearch.PopupMenus
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using ZalroRix.PaymentComponents.PCPayments.Managers;
    using ZalroRix.Shared.Core;
    using ZalroRix.Shared.DAL.DalUserData;

    class CreatwelleTroMenuItem : PopupMenuBase
    {
        public CreatwelleTroMenuItem(ContextMenuStrip menuStrip, SearchResult searchResult, string menuText, Image image = null)
            : base(menuStrip, searchResult, menuText, image)
        {
        }

        protected override void OnClick(object sender, EventArgs e)
        {
            UserContext.Instance.LastErrorMessage = string.Empty;

            try
            {
                // Opened ForRead, since the payment itself is not changed.
                var payment = new ZalroRix.Shared.DAL.DalUserData.Payment(KindOfDB.MandatorUserDataDb, DbOpenMode.ForRead);
                if (payment.LoadByPrimaryKey(SearchResult.DatabaseGuidKey) == true)
                {
                    // A null beneficiary makes the next lines throw, and the catch block records
                    // that.
                    var beneficiary = ZalroRix.Shared.DAL.DalUserData.Beneficiary.GetBeneficiaryFromAccount(payment.BankAccount, DebitAccountType.Standard, Constants.PaymentType.Undefined);
                    var paymentGuid = Guid.Empty;
                    // The dialog result and the created key are ignored, so no confirmation or
                    // refresh follows.
                    PaymentManager.CreateNewPayment(Parent, beneficiary.BeneficiaryID.Value, out paymentGuid);
                }
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
            }
        }

        public override bool IsAuthorized
        {
            get
            {
                return (MandatorUserPermission.PermissionGranted(ComponentPermission.PaymentRecord));
            }
        }
    }
}
