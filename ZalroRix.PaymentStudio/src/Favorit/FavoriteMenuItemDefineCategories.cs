/*
 * Favorite-menu shortcut that opens category definition on the account statement panel. The
 * manager keeps an instance only when IsAvailable is true, so the item is listed only when the
 * accounts feature is on. A click switches to the accounts view through the shared components
 * manager, walks from the account button down to the statement panel and triggers its categories
 * action. It throws when either step fails.
 */
using System;

using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using ZalroRix.PaymentComponents.PCAccounts.Classes;
using ZalroRix.PaymentComponents.PCAccounts;
using ZalroRix.PaymentComponents.PCSearch.Managers;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentStudio.Favorit
{
	internal class FavoriteMenuItemDefineCategories : FavoriteMenuItemBase
	{
		#region Properties

		protected override string TranslatedText
		{
			get
			{
				return FMI.DefineCategories;
			}
		}

		public override bool IsAvailable
		{
			get
			{
				return UserContext.Instance.IsEnabled(Feature.Accounts);
			}
		}

		protected override bool IsEnabled
		{
			get
			{
				// Both A007 and A009 must be granted. The manager filters only on IsAvailable, so
				// this check does not decide whether the item is listed.
				return MandatorUserPermission.PermissionGranted(ComponentPermission.A007, null) &&
					   MandatorUserPermission.PermissionGranted(ComponentPermission.A009, null);
			}
		}

		protected override Image Icon
		{
			get { return ZalroRix.Shared.Core.Images.kategorie; }
		}

		#endregion

		#region Methods

		protected override void ClickHandler(object sender, EventArgs e)
		{
			if (PaymentComponentsManager.Instance.SwitchToAccountsView())
			{
				var accountButton = PaymentComponentsManager.Instance.AccountButton;
				// The ESR panel is tested too, so a missing ESR panel makes the click throw even
				// when the statement panel exists.
				if (accountButton != null &&
					accountButton.AccountListPanel != null &&
					accountButton.AccountListPanel.DetailsPanel != null &&
					accountButton.AccountListPanel.DetailsPanel.AccountESRPanel != null &&
					accountButton.AccountListPanel.DetailsPanel.AccountStatementPanel != null)
				{
					accountButton.AccountListPanel.DetailsPanel.AccountStatementPanel.CategoriesClicked();
				}
				else
				{
					// ReSharper disable once LocalizableElement
					throw new Exception("Could not find AccountListPanel.DetailsPanel.AccountStatementPanel");
				}
			}
			else
			{
				// ReSharper disable once LocalizableElement
				throw new Exception("Could not switch to Accounts View");
			}
		}

		#endregion
	}
}
