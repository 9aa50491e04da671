/*
 * Favorite-menu shortcut that shows the balance history, listed when the overview feature is on. A
 * click switches to the household view and asks the household button to show the history. It
 * throws if the switch fails or the button is missing.
 */
using System;

using System.Drawing;
using ZalroRix.PaymentComponents.PCSearch.Managers;
using System.Diagnostics.CodeAnalysis;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentStudio.Favorit
{
	internal class FavoriteMenuItemShowBalanceHistory : FavoriteMenuItemBase
	{
		#region Properties

		protected override string TranslatedText
		{
			get { return FMI.ShowBalanceHistory; }
		}

		public override bool IsAvailable
		{
			get { return UserContext.Instance.IsEnabled(Feature.Overview); }
		}

		protected override bool IsEnabled
		{
			// Only H001 is needed; the finance-management and scheduled-movements shortcuts use
			// the same permission.
			get { return MandatorUserPermission.PermissionGranted(ComponentPermission.H001, null); }
		}

		protected override Image Icon
		{
			get { return ZalroRix.Shared.Core.Images.saldoverlauf; }
		}

		#endregion

		#region Methods

		protected override void ClickHandler(object sender, EventArgs e)
		{
			if (PaymentComponentsManager.Instance.SwitchToHouseholdView())
			{
				var householdButton = PaymentComponentsManager.Instance.HouseholdButton;
				// Only the button is checked here; the finance-management shortcut also checks the
				// view panel.
				if (householdButton != null)
				{
					householdButton.ShowBalanceHistory();
				}
				else
				{
					// ReSharper disable once LocalizableElement
					throw new Exception("Could not find Household button");
				}
			}
			else
			{
				// ReSharper disable once LocalizableElement
				throw new Exception("Could not switch to Household view");
			}
		}

		#endregion
	}
}
