/*
 * Context-menu item that opens the selected pending payment in PaymentManager.Show, owned by the
 * payment components window. Only VWPayment results are accepted, so archived payments cannot be
 * opened through it.
 */
namespace ZalroRix.PaymentComponents.PCSearch.PopupMenus
{
    using System;
    using System.Windows.Forms;

    using ZalroRix.PaymentComponents.PCPayments.Managers;
    using ZalroRix.Shared.Core;

    using Shared.DAL.DalUserData;
    using ZalroRix.PaymentComponents.PCSearch.Managers;

    class EditPaymentMenuItem : PopupMenuBase
    {
        public EditPaymentMenuItem(ContextMenuStrip menuStrip, SearchResult searchResult)
            : base(menuStrip, searchResult, Strings.Edit, Images.page_white_database)
        {
            if (searchResult.TableName != "VWPayment")
            {
                throw new ArgumentException("This command is only valid for a pending payment");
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
            // ObjectType is cast straight to Constants.PaymentType, so it must hold a value of
            // that enum. The three booleans are passed as false, false and true.
            PaymentManager.Show(PaymentComponentsManager.Instance.Window, (Constants.PaymentType)SearchResult.ObjectType, SearchResult.DatabaseGuidKey, false, false, true);
        }
    }
}
