/*
 * Context-menu item that builds a standing order from the selected payment and accepts results
 * from both the VWPayment and VWArchiv tables. The public constructor supplies the default menu
 * text, and the protected one lets a subclass change only that text. If the manager reports
 * failure, a generic could-not-be-executed message is shown.
 */
namespace ZalroRix.PaymentComponents.PCSearch.PopupMenus
{
    using PCSearch.Managers;
    using Shared.Core;
    using Shared.DAL.DalUserData;
    using System;
    using System.Windows.Forms;
    using PCPayments.Managers;

    class CreateStandingOrderFromPaymentMenuItem : PopupMenuBase
    {
        public CreateStandingOrderFromPaymentMenuItem(ContextMenuStrip menuStrip, SearchResult searchResult)
            : this(menuStrip, searchResult, Strings.CreateStandingOrderFromPayment)
        {
        }

        protected CreateStandingOrderFromPaymentMenuItem(ContextMenuStrip menuStrip, SearchResult searchResult, string menuText)
            : base(menuStrip, searchResult, menuText, Images.AktiveDA)
        {
            // Example: a TableName of "Beneficiary" fails both comparisons and throws. This check
            // runs only after the base constructor has already added or disposed the item.
            if (searchResult.TableName != "VWArchiv" && searchResult.TableName != "VWPayment")
            {
                throw new ArgumentException("This command is only valid for a payment");
            }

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
            // Null is passed as the second argument, and only the boolean result is used.
            if (!GenerateStandingOrderManager.GenerateStandingOrderFromPayment(SearchResult.DatabaseGuidKey, null))
            {
                MessageBox.Show(Strings.CommandCouldNotBeExecuted);
            }
        }
    }
}
