/*
 * Context-menu item that, after a yes/no confirmation, loads the selected payment for update,
 * stamps its Archived field with today's date and saves it. Errors are not shown to the user. The
 * exception message goes into the shared UserContext.LastErrorMessage and the exception is logged.
 * The item appears only when the PaymentRecord permission is granted.
 */
namespace ZalroRix.PaymentComponents.PCSearch.PopupMenus
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using ZalroRix.Shared.Core;
    using ZalroRix.Shared.DAL.DalUserData;

    class ArchivwelleTroMenuItem : PopupMenuBase
    {
        public ArchivwelleTroMenuItem(ContextMenuStrip menuStrip, SearchResult searchResult, string menuText, Image image = null)
            : base(menuStrip, searchResult, menuText, image)
        {
        }

        protected override void OnClick(object sender, EventArgs e)
        {
            // The message is cleared before the dialog, so declining also wipes any earlier
            // message.
            UserContext.Instance.LastErrorMessage = string.Empty;

            if (MessageBox.Show(Strings.ArchivwelleTro, Strings.ArchivwelleTroText, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            try
            {
                var payment = new ZalroRix.Shared.DAL.DalUserData.Payment(KindOfDB.MandatorUserDataDb, DbOpenMode.ForUpdate);
                // When no record matches the key, nothing is saved and no error is recorded.
                if (payment.LoadByPrimaryKey(SearchResult.DatabaseGuidKey) == true)
                {
                    // DateTime.Today has no time part, so archiving twice on one day stores the
                    // same value.
                    payment.Archived = DateTime.Today;
                    payment.Save();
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
