/*
 * Favorite-menu shortcut listed only when the payments feature is on. A click switches to the
 * payments view, checks the chain down to the pendent list panel and then calls the payment
 * button's own NewAccountTransfer rather than a method on the checked panels. Any failed step
 * throws.
 */
using System;

using System.Drawing;
using ZalroRix.PaymentComponents.PCPayments;
using ZalroRix.PaymentComponents.PCSearch.Managers;
using ZalroRix.Shared.Core;
using System.Diagnostics.CodeAnalysis;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentStudio.Favorit
{
	/// <summary>
	/// Favourite shortcut for a new account transfer. It switches to the payments view and uses the
	/// payment button's pending container.
	/// </summary>
	internal class FavoriteMenuItemNewAccountTransfer : FavoriteMenuItemBase
	{
		#region Properties

		protected override string TranslatedText
		{
			get { return FMI.NewAccountTransfer; }
		}

		public override bool IsAvailable
		{
			get { return UserContext.Instance.IsEnabled(Feature.Payments); }
		}

		protected override bool IsEnabled
		{
			// Requires M005, P004 and M004 together, the same set as the new-payment shortcut. The
			// manager does not use this when choosing which items exist.
			get { return MandatorUserPermission.PermissionGranted(ComponentPermission.M005, null) &&
						 MandatorUserPermission.PermissionGranted(ComponentPermission.P004, null) &&
						 MandatorUserPermission.PermissionGranted(ComponentPermission.M004, null); }
		}

		protected override Image Icon
		{
			get { return ZalroRix.Shared.Core.Images.page_add; }
		}

		#endregion

		#region Methods

		protected override void ClickHandler(object sender, EventArgs e)
		{
			if (PaymentComponentsManager.Instance.SwitchToPaymentsView())
			{
				var paymentButton = PaymentComponentsManager.Instance.PaymentButton;
				// A missing list panel makes the click throw, even though the final call goes
				// through the button.
				if (paymentButton != null && paymentButton.PaymentView != null &&
					paymentButton.PaymentView.PendentContainer != null &&
					paymentButton.PaymentView.PendentContainer.PendentListPanel != null)
				{
					paymentButton.NewAccountTransfer();
				}
				else
				{
					// ReSharper disable once LocalizableElement
					throw new Exception("Could not find PaymentView.PendentContainer");
				}
			}
			else
			{
				// ReSharper disable once LocalizableElement
				throw new Exception("Could not switch to Payment View");
			}
		}

		#endregion
	}
}
