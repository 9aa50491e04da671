/*
 * Context-menu item that deletes the selected beneficiary through DeleteBeneficiaryManager,
 * passing its key as a one-element array. On success it runs a callback supplied by the caller.
 * The constructor accepts only Beneficiary results.
 */
namespace ZalroRix.PaymentComponents.PCSearch.PopupMenus
{
    using PCPayments.Managers;
    using Shared.Core;
    using Shared.DAL.DalUserData;
    using System;

    class DeleteBeneficiaryMenuItem : PopupMenuBase
    {
        public DeleteBeneficiaryMenuItem(System. Windows.Forms.ContextMenuStrip menuStrip, SearchResult searchResult, Action postDeletionAction)
            : base(menuStrip, searchResult, Strings.Delete, Images.page_del)
        {
            if (searchResult.TableName != "Beneficiary")
            {
                throw new ArgumentException("This command is only valid for a beneficiary");
            }

            SearchResult = searchResult;
            // Set after the base constructor. That works because the base reads only IsAuthorized,
            // never this callback.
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
            if (DeleteBeneficiaryManager.DeleteBeneficiaries(new Guid[] { SearchResult.DatabaseGuidKey }) == true)
            {
                // The callback may be null. A false result from the manager skips it entirely.
                if (PostDeletionAction != null)
                {
                    PostDeletionAction();
                }
            }
        }
        private Action PostDeletionAction
        {
            get;
            set;
        }
    }
}
