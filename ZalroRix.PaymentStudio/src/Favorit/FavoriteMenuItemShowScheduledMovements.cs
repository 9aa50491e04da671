/*
 * Favorite-menu shortcut that shows scheduled movements, listed when the overview feature is on
 * and gated by H001. A click switches to the household view and tells the household button to show
 * scheduled movements.
 */
using System;

using System.Drawing;
using ZalroRix.PaymentComponents.PCHousehold;
using ZalroRix.PaymentComponents.PCSearch.Managers;
using ZalroRix.PaymentComponents.PCHouseHold;
using System.Diagnostics.CodeAnalysis;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentStudio.Favorit
{
	internal class FavoriteMenuItemShowScheduledMovements : FavoriteMenuItemBase
	{
		#region Properties

		protected override string TranslatedText
		{
			get { return FMI.ShowScheduledMovements; }
		}

		public override bool IsAvailable
		{
			get { return UserContext.Instance.IsEnabled(Feature.Overview); }
		}

		protected override bool IsEnabled
		{
			get {return MandatorUserPermission.PermissionGranted(ComponentPermission.H001, null); } 

		}

		protected override Image Icon
		{
			get { return ImageListManager.ScheduledMovement; }
		}

		#endregion

		#region Methods

		protected override void ClickHandler(object sender, EventArgs e)
		{
			// Unlike the finance-management shortcut, only the button is checked. A failed switch
			// or a missing button throws, so the caller sees an exception rather than a silent
			// no-op.
			if (PaymentComponentsManager.Instance.SwitchToHouseholdView())
			{
				var householdButton = PaymentComponentsManager.Instance.HouseholdButton;
				if (householdButton != null)
				{
					householdButton.ShowScheduledMovements();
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
