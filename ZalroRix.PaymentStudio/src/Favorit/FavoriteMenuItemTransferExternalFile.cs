/*
 * Favorite-menu shortcut that transfers an external payment file. It is listed when the payments
 * feature is on and gated by both P006 and M004. A click switches to the payments view, verifies
 * the chain from the payment button down to the pendent list panel and triggers its
 * external-transfer action. A failed switch or a missing link throws.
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
	internal class FavoriteMenuItemTransferExternalFile : FavoriteMenuItemBase
	{
		#region Properties

		protected override string TranslatedText
		{
			get { return FMI.TransferExternalPaymentFile; }
		}

		public override bool IsAvailable
		{
			get { return UserContext.Instance.IsEnabled(Feature.Payments); }
		}

		protected override bool IsEnabled
		{
			// The manager filters only on IsAvailable, so this check does not remove the item from
			// the list.
			get { return MandatorUserPermission.PermissionGranted(ComponentPermission.P006, null) &&
						 MandatorUserPermission.PermissionGranted(ComponentPermission.M004, null); }
		}

		protected override Image Icon
		{
			get { return ZalroRix.Shared.Core.Images.folder_upload; }
		}

		#endregion

		#region Methods

		protected override void ClickHandler(object sender, EventArgs e)
		{
			if (PaymentComponentsManager.Instance.SwitchToPaymentsView())
			{
				var paymentButton = PaymentComponentsManager.Instance.PaymentButton;
				// Each link is tested in order, and short-circuit evaluation stops at the first
				// null before the next one is dereferenced.
				if (paymentButton != null &&
					paymentButton.PaymentView != null &&
					paymentButton.PaymentView.PendentContainer != null &&
					paymentButton.PaymentView.PendentContainer.PendentListPanel != null)
				{
					paymentButton.PaymentView.PendentContainer.PendentListPanel.ExternTransferClicked();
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
