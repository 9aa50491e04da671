/*
 * Context-menu item that opens the beneficiary dialog for the selected Beneficiary result, passing
 * false as the second argument where the view item passes true. The dialog is disposed after the
 * modal call. It needs the PaymentRecordChange permission, the same one the view item checks.
 */
namespace ZalroRix.PaymentComponents.PCSearch.PopupMenus
{
    using System;
    using System.Windows.Forms;

    using ZalroRix.PaymentComponents.PCPayments.Forms;
    using ZalroRix.Shared.Core;

    using Shared.DAL.DalUserData;

    class EditBeneficiaryMenuItem : PopupMenuBase
    {
        public EditBeneficiaryMenuItem(ContextMenuStrip menuStrip, SearchResult searchResult)
            : base(menuStrip, searchResult, Strings.Edit, Images.page_edit)
        {
            // Throws only after the base constructor has already added or disposed the item, so
            // callers should pass only Beneficiary results.
            if (searchResult.TableName != "Beneficiary")
            {
                throw new ArgumentException("This command is only valid for a beneficiary");
            }

            SearchResult = searchResult;
        }

        public override bool IsAuthorized
        {
            get
            {
                return MandatorUserPermission.PermissionGranted(ComponentPermission.PaymentRecordChange);
            }
        }

        protected override void OnClick(object sender, EventArgs e)
        {
            using (var form = new DlgBeneficiary(SearchResult.DatabaseGuidKey, false))
            {
                form.ShowDialog();
            }
        }
    }
}
