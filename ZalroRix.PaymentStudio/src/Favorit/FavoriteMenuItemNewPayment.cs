/*
 * Favorite-menu shortcut that opens a new payment, listed only when the payments feature is on. A
 * click switches to the payments view and confirms that the payment view, pendent container and
 * list panel exist. It then calls the list panel's new-payment handler, throwing if the switch or
 * any lookup fails.
 */
using System;

using System.Drawing;
using ZalroRix.PaymentComponents.PCPayments;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.PaymentComponents.PCSearch.Managers;
using ZalroRix.Shared.Core;
using System.Diagnostics.CodeAnalysis;

namespace ZalroRix.PaymentStudio.Favorit
{
	internal class FavoriteMenuItemNewPayment : FavoriteMenuItemBase
	{
		#region Properties

		protected override string TranslatedText
		{
			get { return FMI.NeueZahlung; }
		}

		public override bool IsAvailable
		{
			get { return UserContext.Instance.IsEnabled(Feature.Payments); }
		}

		protected override bool IsEnabled
		{
			// True only when M005, P004 and M004 are all granted; the if/else returns exactly the
			// value of the combined condition.
			get { if (MandatorUserPermission.PermissionGranted(ComponentPermission.M005, null) &&
						 MandatorUserPermission.PermissionGranted(ComponentPermission.P004, null) &&
						 MandatorUserPermission.PermissionGranted(ComponentPermission.M004, null))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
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
				if (paymentButton != null && paymentButton.PaymentView != null &&
					paymentButton.PaymentView.PendentContainer != null &&
					paymentButton.PaymentView.PendentContainer.PendentListPanel != null)
				{
					// Unlike the account-transfer shortcut, the action runs on the list panel
					// itself.
					paymentButton.PaymentView.PendentContainer.PendentListPanel.OnNewPayment();
				}
				else
				{
					// ReSharper disable once LocalizableElement
					throw new Exception("Could not find PendentContainer");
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
