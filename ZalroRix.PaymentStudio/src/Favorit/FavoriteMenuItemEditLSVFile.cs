/*
 * Favorite-menu shortcut that starts the pendent container's OnStartInkasso workflow. It is listed
 * only when the direct-debit feature is on and has no further enablement condition. A click
 * switches to the payments view and calls the handler directly, throwing if the switch or the
 * lookup fails.
 */
using System;

using ZalroRix.PaymentComponents.PCSearch.Managers;
using ZalroRix.Shared.Core;
using System.Drawing;
using ZalroRix.PaymentComponents.PCPayments;
using System.Diagnostics.CodeAnalysis;

namespace ZalroRix.PaymentStudio.Favorit
{
	internal class FavoriteMenuItemEditLSVFile : FavoriteMenuItemBase
	{
		#region Properties

		protected override string TranslatedText
		{
			get { return FMI.EditLSVFile; }
		}

		public override bool IsAvailable
		{
			get { return UserContext.Instance.IsEnabled(Feature.DirectDebit); }
		}

		protected override bool IsEnabled
		{
			get { return true; }
		}

		protected override Image Icon
		{
			get { return ZalroRix.Shared.Core.Images.pendenteZahlung; }
		}

		#endregion

		#region Methods

		protected override void ClickHandler(object sender, EventArgs e)
		{
			if (PaymentComponentsManager.Instance.SwitchToPaymentsView())
			{
				var paymentButton = PaymentComponentsManager.Instance.PaymentButton;
				// Only the container is required here, not its list panel.
				if (paymentButton != null && paymentButton.PaymentView != null &&
					paymentButton.PaymentView.PendentContainer != null)
				{
					// The handler is invoked as if from an event, with a null sender and null
					// arguments.
					paymentButton.PaymentView.PendentContainer.OnStartInkasso(null, null);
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
