/*
 * Favorite-menu shortcut that imports account statements. It switches to the accounts view,
 * requires the account button and its list panel, then delegates to the button's import. Failures
 * throw.
 */
using System;

using ZalroRix.PaymentComponents.PCSearch.Managers;
using ZalroRix.Shared.Core;
using System.Drawing;
using ZalroRix.PaymentComponents.PCAccounts;
using System.Diagnostics.CodeAnalysis;

namespace ZalroRix.PaymentStudio.Favorit
{
	internal class FavoriteMenuItemImportAccountStatement : FavoriteMenuItemBase
	{
		#region Properties

		protected override string TranslatedText
		{
			get { return FMI.ImportAccountStatement; }
		}

		public override bool IsAvailable
		{
			// Always true, so the manager lists this item even without the accounts feature. The
			// feature is checked in IsEnabled instead, the reverse of the other account shortcuts.
			get { return true; }
		}

		protected override bool IsEnabled
		{
			get { return UserContext.Instance.IsEnabled(Feature.Accounts); }
		}

		protected override Image Icon
		{
			get { return ZalroRix.Shared.Core.Images.page_add; }
		}

		#endregion

		#region Methods

		protected override void ClickHandler(object sender, EventArgs e)
		{
			if (PaymentComponentsManager.Instance.SwitchToAccountsView())
			{
				var accountButton = PaymentComponentsManager.Instance.AccountButton;
				if (accountButton != null && accountButton.AccountListPanel != null)
				{
					accountButton.ImportAccountStatements();
				}
				else
				{
					// ReSharper disable once LocalizableElement
					throw new Exception("Could not find AccountListPanel");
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
