/*
 * Favorite-menu shortcut that downloads the DTA protocol from the payments view. It is listed when
 * the payments feature is on and has no further enablement condition. A click switches views and
 * verifies the chain down to the pendent list panel. It then activates the archive on the
 * navigation panel and requests the protocol download from the pendent list panel.
 */
using System;

using System.Drawing;
using ZalroRix.PaymentComponents.PCPayments;
using ZalroRix.PaymentComponents.PCSearch.Managers;
using ZalroRix.Shared.Core;
using System.Diagnostics.CodeAnalysis;

namespace ZalroRix.PaymentStudio.Favorit
{
	internal class FavoriteMenuItemDownloadPaymentProtocol : FavoriteMenuItemBase
	{
		#region Properties

		protected override string TranslatedText
		{
			get { return FMI.DownloadPaymentProtocol; }
		}

		public override bool IsAvailable
		{
			get { return UserContext.Instance.IsEnabled(Feature.Payments); }
		}

		protected override bool IsEnabled
		{
			get { return true; }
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
				// Guard-clause form: any missing link throws before either UI call runs, so the
				// archive is never activated when the download cannot follow.
				if (paymentButton == null || paymentButton.PaymentView == null ||
					paymentButton.PaymentView.PendentContainer == null ||
					paymentButton.PaymentView.PendentContainer.PendentListPanel == null)
				{
					// ReSharper disable once LocalizableElement
					throw new Exception("Could not find PendentContainer");
				}

				paymentButton.PaymentView.NavigatePanel.ActivateArchive();
				paymentButton.PaymentView.PendentContainer.PendentListPanel.DownloadDtaProtocol();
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
