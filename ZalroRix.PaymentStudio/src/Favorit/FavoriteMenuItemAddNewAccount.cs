/*
 * Menu entry that jumps to the accounts view and starts adding a new account there. It is always
 * offered, enabled only when the user context enables the AddNewAccount feature, and reports every
 * failure by throwing so the base class can log and show it.
 */
using ZalroRix.Shared.Core;
using ZalroRix.PaymentComponents.PCSearch.Managers;
using System.Drawing;

namespace ZalroRix.PaymentStudio.Favorit
{
    class FavoriteMenuItemAddNewAccount : FavoriteMenuItemBase
    {
        protected override string TranslatedText { get { return FMI.AddNewAccount; } }

        public override bool IsAvailable
        {
            get { return true; }
        }

        protected override bool IsEnabled
        {
            get
            {
                return UserContext.Instance.IsEnabled(Feature.AddNewAccount);
            }
        }

        protected override Image Icon
        {
            get { return Shared.Core.Images.page_add; }
        }

        protected override void ClickHandler(object sender, System.EventArgs e)
        {
            if (PaymentComponentsManager.Instance.SwitchToAccountsView())
            {
                var ab = PaymentComponentsManager.Instance.AccountButton;
                // Both the account button and its list panel must exist; only the button is
                // called, but a missing panel also counts as failure.
                if (ab != null && ab.AccountListPanel != null)
                {
                    ab.AddNewAccount();
                }
                else
                {
                    throw new System.Exception("Could not find AccountListPanel");
                }
            }

            else
            {
                throw new System.Exception("Could not switch to Accounts View");
            }
        }
    }
}
