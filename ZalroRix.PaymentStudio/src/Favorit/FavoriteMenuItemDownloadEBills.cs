/*
 * Favorite-menu shortcut that starts the e-bill download from the payments view. It is listed when
 * the payments feature is on. A click switches to that view through the shared components manager,
 * checks that the payment view and its e-bills container exist, then hands off to the payment
 * button. Any failed step raises an exception instead of doing nothing.
 */
using System;

using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using ZalroRix.PaymentComponents.PCPayments;
using ZalroRix.PaymentComponents.PCSearch.Managers;
using ZalroRix.Shared.Core;

namespace ZalroRix.PaymentStudio.Favorit
{
	internal class FavoriteMenuItemDownloadEBills : FavoriteMenuItemBase
	{
		#region Properties

		protected override string TranslatedText
		{
			get { return FMI.DownloadEBills; }
		}

		public override bool IsAvailable
		{
			get { return UserContext.Instance.IsEnabled(Feature.Payments); }
		}

		protected override bool IsEnabled
		{
			// Either the ESR list feature or the DTA list feature is enough.
			get { return UserContext.Instance.IsEnabled(Feature.ESRList) ||
						 UserContext.Instance.IsEnabled(Feature.DTAList); }
		}

		protected override Image Icon
		{
			get { return ZalroRix.Shared.Core.Images.page_white_get; }
		}

		#endregion

		#region Methods

		protected override void ClickHandler(object sender, EventArgs e)
		{
			if (PaymentComponentsManager.Instance.SwitchToPaymentsView())
			{
				var paymentButton = PaymentComponentsManager.Instance.PaymentButton;
				if (paymentButton != null && paymentButton.PaymentView != null && paymentButton.PaymentView.EBillsContainer != null)
				{
					paymentButton.DownloadEbiils();
				}
				else
				{
					// ReSharper disable once LocalizableElement
					throw new Exception("Could not find EBillsContainer");
				}
			}
			else
			{
				// ReSharper disable once LocalizableElement
				throw new Exception("Could not switch to Payments View");
			}
		}

		#endregion
	}
}
