/*
 * Favorite-menu shortcut that shows finance management in the household view. It is listed when
 * the overview feature is on and gated by H001, and its icon comes from ImageListManager rather
 * than the shared image resources. A click switches to the household view, requires the button and
 * its view panel, then shows finance management. Failures throw.
 */
using System;
using ZalroRix.PaymentComponents.PCHouseHold;
using ZalroRix.PaymentComponents.PCHousehold;
using ZalroRix.PaymentComponents.PCSearch.Managers;

using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentStudio.Favorit
{
	internal class FavoriteMenuItemShowFinanceManagement : FavoriteMenuItemBase
	{
		#region Properties

		protected override string TranslatedText
		{
			get { return FMI.ShowFinanceManagement; }
		}

		public override bool IsAvailable
		{
			get { return UserContext.Instance.IsEnabled(Feature.Overview); }
		}

		protected override bool IsEnabled
		{
			get { return MandatorUserPermission.PermissionGranted(ComponentPermission.H001, null); }
		}

		protected override Image Icon
		{
			get { return ImageListManager.FinanceManagement; }
		}

		#endregion

		#region Methods

		protected override void ClickHandler(object sender, EventArgs e)
		{
			if (PaymentComponentsManager.Instance.SwitchToHouseholdView())
			{
				var householdButton = PaymentComponentsManager.Instance.HouseholdButton;
				// GetViewPanel is called only as a check. When it returns null, the click throws
				// with the same message as a missing button.
				if (householdButton != null && householdButton.GetViewPanel() != null)
				{
					householdButton.ShowFinanceManagement();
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
