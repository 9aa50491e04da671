/*
 * Context-menu item that, after a yes/no confirmation, hands the selected payment's key to
 * TransferPendingPaymentsManager.TransferPayments. An owner control and a callback, both supplied
 * at construction, go with it. Unlike the other items, it checks the PaymentTransfer permission
 * and does no table-name check. Exceptions are logged and go to UserContext.LastErrorMessage.
 */
namespace ZalroRix.PaymentComponents.PCSearch.PopupMenus.Payment
{
    using System;
    using System.Windows.Forms;

    using ZalroRix.PaymentComponents.PCPayments.Managers;
    using ZalroRix.Shared.Core;
    using ZalroRix.Shared.DAL.DalUserData;

    using Image = System.Drawing.Image;

    class TransferPaymentMenuItem : PopupMenuBase
    {
        /// <summary>
        /// Passed to the manager as the window owner. It is stored here because the base class
        /// keeps only the search result.
        /// </summary>
        private Control WindowOwner
        {
            get;
            set;
        }

        private System.Action PostTransferAction
        {
            get;
            set;
        }

        /// <summary>
        /// WindowOwner and PostTransferAction are set after the base constructor has already
        /// evaluated IsAuthorized, so that check must not rely on them.
        /// </summary>
        public TransferPaymentMenuItem(ContextMenuStrip menuStrip, Control windowOwner, SearchResult searchResult, string menuText, Image image, System.Action postTransferAction)
            : base(menuStrip, searchResult, menuText, image)
        {
            WindowOwner = windowOwner;
            PostTransferAction = postTransferAction;
        }

        protected override void OnClick(object sender, EventArgs e)
        {
            if (MessageBox.Show(Strings.TransferPayment, Strings.TransferPaymentText, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            UserContext.Instance.LastErrorMessage = string.Empty;

            try
            {
                // The callback is handed to the manager rather than invoked here, so the manager
                // decides whether and when it runs.
                Action postTransferAction = PostTransferAction;
                TransferPendingPaymentsManager.TransferPayments(WindowOwner, postTransferAction, new Guid[] { SearchResult.DatabaseGuidKey });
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
                return MandatorUserPermission.PermissionGranted(ComponentPermission.PaymentTransfer);
            }
        }
    }
}
