/*
 * Favorite-menu shortcut that refreshes account information. It is listed when the accounts
 * feature is on and gated by A009 plus A007, the same pair as the category shortcut. A click
 * switches to the accounts view, then wraps the account list panel in a new update manager and
 * runs the update. Failures throw.
 */
using System;

using ZalroRix.PaymentComponents.PCAccounts;
using ZalroRix.PaymentComponents.PCSearch.Managers;
using ZalroRix.PaymentComponents.PCAccounts.Classes;
using System.Drawing;
using ZalroRix.Shared.Core;
using System.Diagnostics.CodeAnalysis;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentStudio.Favorit
{
	internal class FavoriteMenuItemUpdateAccountInfo : FavoriteMenuItemBase
	{
		#region Properties

		protected override string TranslatedText
		{
			get { return FMI.KontenAktualisieren; }
		}

		public override bool IsAvailable
		{
			get { return UserContext.Instance.IsEnabled(Feature.Accounts); }
		}

		protected override bool IsEnabled
		{
			get { return MandatorUserPermission.PermissionGranted(ComponentPermission.A009, null) &&
						 MandatorUserPermission.PermissionGranted(ComponentPermission.A007, null); }
		}

		protected override Image Icon
		{
			get { return ZalroRix.Shared.Core.Images.page_white_get; }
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
					// A new manager is built on each click, holding the list panel that was just
					// checked for null.
					new UpdateAccountInfoManager(accountButton.AccountListPanel).UpdateAccountInfo();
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
