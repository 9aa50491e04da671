/*
 * Context-menu item that opens the beneficiary dialog modally for the selected record. It passes
 * true as the second argument, where the edit item passes false. It is offered only with the
 * PaymentRecordChange permission.
 */
namespace ZalroRix.PaymentComponents.PCSearch.PopupMenus.Beneficiary
{
    using Shared.Core;
    using Shared.DAL.DalUserData;
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using PCPayments.Forms;

    class ViewBeneficiaryMenuItem : PopupMenuBase
    {
        public ViewBeneficiaryMenuItem(ContextMenuStrip menuStrip, SearchResult searchResult, string menuText, Image image = null)
            : base(menuStrip, searchResult, menuText, image)
        {
        }

        protected override void OnClick(object sender, EventArgs e)
        {
            // The using block disposes the dialog once ShowDialog returns, whatever the result.
            using (var form = new DlgBeneficiary(SearchResult.DatabaseGuidKey, true))
            {
                form.ShowDialog();
            }
        }

        public override bool IsAuthorized
        {
            get
            {
                // Passes null explicitly as the second argument, unlike the other items here.
                return (MandatorUserPermission.PermissionGranted(ComponentPermission.PaymentRecordChange, null));
            }
        }
    }
}
