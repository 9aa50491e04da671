/*
 * Context-menu item that starts a new payment for the selected beneficiary through
 * PaymentManager.CreateNewPayment, owned by the payment components window. On an OK result it
 * confirms to the user and has the components manager refresh its pending-payment list.
 */
namespace ZalroRix.PaymentComponents.PCSearch.PopupMenus
{
    using Shared.Core;
    using PCSearch.Managers;
    using Shared.DAL.DalUserData;
    using System;
    using System.Windows.Forms;
    using PCPayments.Managers;

    class CreateNewPaymentFromBeneficiaryMenuItem : PopupMenuBase
    {
        public CreateNewPaymentFromBeneficiaryMenuItem(ContextMenuStrip menuStrip, SearchResult searchResult)
            : base(menuStrip, searchResult, Strings.NewPayment, Images.page_add)
        {
            // The base constructor has already run, including the permission check that adds or
            // disposes the item, before this check throws for a non-beneficiary result.
            if (searchResult.TableName != "Beneficiary")
            {
                throw new ArgumentException("This command is only valid for a beneficiary");
            }

            // Repeats the assignment the base constructor already made.
            SearchResult = searchResult;
        }
        public override bool IsAuthorized
        {
            get
            {
                return MandatorUserPermission.PermissionGranted(ComponentPermission.PaymentRecord);
            }
        }

        protected override void OnClick(object sender, EventArgs e)
        {
            // The new payment's key comes back through the out parameter but is not used
            // afterwards.
            var paymentGuid = Guid.Empty;

            // beneficiary has found so we create a new payment
            var result = PaymentManager.CreateNewPayment(PaymentComponentsManager.Instance.Window, SearchResult.DatabaseGuidKey, out paymentGuid);

            // Any other dialog result, such as a cancel, shows nothing and leaves the list as it
            // is.
            if (result == DialogResult.OK)
            {
                MessageBox.Show(Strings.PaymentCreated);

                if (PaymentComponentsManager.Instance != null)
                {
                    PaymentComponentsManager.Instance.RefreshPendentPaymentList();
                }
            }
        }
    }
}
