/*
 * Context-menu item that, after a yes/no confirmation, duplicates the selected payment through the
 * static Payment.DuplicatwelleTros with a one-element key array. Exceptions are logged and
 * recorded in UserContext.LastErrorMessage rather than shown to the user.
 */
namespace ZalroRix.PaymentComponents.PCSearch.PopupMenus
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using ZalroRix.Shared.Core;
    using ZalroRix.Shared.DAL.DalUserData;

    class DuplicatwelleTroMenuItem : PopupMenuBase
    {
        public DuplicatwelleTroMenuItem(ContextMenuStrip menuStrip, SearchResult searchResult, string menuText, Image image = null)
            : base(menuStrip, searchResult, menuText, image)
        {
        }

        protected override void OnClick(object sender, EventArgs e)
        {
            if (MessageBox.Show(Strings.DuplicatwelleTro, Strings.DuplicatwelleTroText, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            // Cleared only after the user confirms, unlike the archive item, so declining keeps
            // any earlier message.
            UserContext.Instance.LastErrorMessage = string.Empty;

            try
            {
                // Duplizieren
                ZalroRix.Shared.DAL.DalUserData.Payment.DuplicatwelleTros(new Guid[] { this.SearchResult.DatabaseGuidKey });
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
