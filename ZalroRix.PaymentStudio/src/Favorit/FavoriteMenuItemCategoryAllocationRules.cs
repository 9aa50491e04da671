/*
 * Menu entry that switches to the accounts view and opens the category allocation rules there. It
 * is offered only when the CategoryAllocationRules feature is on, and enabled only when both the
 * Category and PostingRules permissions are granted; failures are thrown so the base class can
 * report them.
 */
using ZalroRix.PaymentComponents.PCSearch.Managers;
using ZalroRix.Shared.DAL.DalUserData;
using System;
using ZalroRix.Shared.Core;
using System.Drawing;

namespace ZalroRix.PaymentStudio.Favorit
{
    class FavoriteMenuItemCategoryAllocationRules : FavoriteMenuItemBase
    {
        protected override string TranslatedText { get { return FMI.CategoryAllocationRules; } }

        public override bool IsAvailable
        {
            get { return UserContext.Instance.IsEnabled(Feature.CategoryAllocationRules); }
        }

        protected override bool IsEnabled
        {
            get
            {
                // If either permission is missing, the entry is still shown but cannot be clicked.
                return (MandatorUserPermission.PermissionGranted(ComponentPermission.Category, null) &&
                        MandatorUserPermission.PermissionGranted(ComponentPermission.PostingRules, null));
            }
        }

        protected override Image Icon
        {
            get { return Shared.Core.Images.kategorie; }
        }

        protected override void ClickHandler(object sender, EventArgs e)
        {
            if (PaymentComponentsManager.Instance.SwitchToAccountsView())
            {
                var ab = PaymentComponentsManager.Instance.AccountButton;
                // A missing list panel is reported with the same "could not find AccountButton"
                // message as a missing button.
                if (ab != null && ab.AccountListPanel != null)
                {
                    ab.CategoryAllocationRules();
                }
                else
                {
                    throw new Exception("Could not find AccountButton");
                }
            }

            else
            {
                throw new Exception("Could not switch to Accounts View");
            }
        }
    }
}
