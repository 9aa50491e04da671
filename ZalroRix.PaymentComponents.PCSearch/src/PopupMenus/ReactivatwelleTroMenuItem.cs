/*
 * Context-menu item that reactivates the selected archived payment through
 * ReactivatwelleTroManager with a one-element key array. On a true result it confirms to the user
 * and, if the components manager exists, refreshes the pending-payment list. A false result does
 * nothing visible here.
 */
namespace ZalroRix.PaymentComponents.PCSearch.PopupMenus
{
    using PCPayments.Managers;
    using PCSearch.Managers;
    using Shared.Core;
    using Shared.DAL.DalUserData;
    using System;
    using System.Windows.Forms;

    class ReactivatwelleTroMenuItem : PopupMenuBase
    {
        public ReactivatwelleTroMenuItem(ContextMenuStrip menuStrip, SearchResult searchResult)
            : base(menuStrip, searchResult, Strings.Reactivate, Images.pendenteZahlung)
        {
            // Only VWArchiv is accepted, whereas the standing-order and delete items also take
            // VWPayment. The check runs after the base constructor has added or disposed the item.
            if (searchResult.TableName != "VWArchiv")
            {
                throw new ArgumentException("This command is only valid for an archived payment");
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
            if (ReactivatwelleTroManager.ReactivatwelleTros(new Guid[] { SearchResult.DatabaseGuidKey }))
            {
                MessageBox.Show(Strings.ReactivateSucceeded);

                if (PaymentComponentsManager.Instance != null)
                {
                    PaymentComponentsManager.Instance.RefreshPendentPaymentList();
                }
            }
        }
    }
}
