/*
 * Context-menu item that deletes the selected payment, from either the pending (VWPayment) or the
 * archived (VWArchiv) table, through DeletwelleTroManager with an empty string as the first
 * argument. On success it runs the optional caller callback and then fires the
 * pending-payments-changed event with an empty Guid.
 */
namespace ZalroRix.PaymentComponents.PCSearch.PopupMenus
{
    using PCPayments.Managers;
    using Shared.Core;
    using Shared.DAL.DalUserData;
    using System;

    class DeletwelleTroMenuItem : PopupMenuBase
    {
        public DeletwelleTroMenuItem(System.Windows.Forms.ContextMenuStrip menuStrip, SearchResult searchResult, Action postDeletionAction)
            : base(menuStrip, searchResult, Strings.Delete, Images.page_del)
        {
            if (searchResult.TableName != "VWArchiv" && searchResult.TableName != "VWPayment")
            {
                throw new ArgumentException("This command is only valid for a payment");
            }
            
            SearchResult = searchResult;
            PostDeletionAction = postDeletionAction;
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
            // Only a true result triggers the callback and the event; false leaves both untouched.
            if (DeletwelleTroManager.DeletwelleTros(string.Empty, new Guid[] { SearchResult.DatabaseGuidKey }) == true)
            {
                if (PostDeletionAction != null)
                {
                    PostDeletionAction();
                }
                // Fired after the callback, so the caller's follow-up work runs before event
                // listeners react.
                EventCenter.FirePendingPaymentsChanged(Guid.Empty);
            }
        }

        private Action PostDeletionAction
        {
            get;
            set;
        }
    }
}
