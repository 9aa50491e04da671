/*
 * Favorite-menu shortcut that downloads e-documents, listed only when the e-document center
 * feature is on. A click switches to the e-document view, then builds a new download manager
 * around that view and runs it, so each click uses a fresh manager. A failed switch, a missing
 * button or a missing view throws.
 */
using System;

using ZalroRix.PaymentComponents.PCEDocCenter;
using ZalroRix.PaymentComponents.PCEDocCenter.Classes;
using ZalroRix.PaymentComponents.PCSearch.Managers;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentStudio.Favorit
{
	internal class FavoriteMenuItemDownloadEDocuments : FavoriteMenuItemBase
	{
		#region Properties

		protected override string TranslatedText
		{
			get { return FMI.DownloadEDocuments; }
		}

		public override bool IsAvailable
		{
			get { return UserContext.Instance.IsEnabled(Feature.EDocumentCenter); }
		}

		protected override bool IsEnabled
		{
			// Both A013 and A012 must be granted. The manager does not consult this when deciding
			// which items exist.
			get { return MandatorUserPermission.PermissionGranted(ComponentPermission.A013, null) &&
						 MandatorUserPermission.PermissionGranted(ComponentPermission.A012, null);}
		}

		protected override Image Icon
		{
			get { return ZalroRix.Shared.Core.Images.page_white_get; }
		}

		#endregion

		#region Methods

		protected override void ClickHandler(object sender, EventArgs e)
		{
			if (PaymentComponentsManager.Instance.SwitchToEDocView())
			{
				var eDocCenterButton = PaymentComponentsManager.Instance.EDocCenterButton;

				// Only the button and its view are checked; the download manager receives the view
				// directly.
				if (eDocCenterButton != null && eDocCenterButton.EDocCenterView != null)
				{
					new DownloadEDocumentsManager(eDocCenterButton.EDocCenterView).Download();
				}
				else
				{
					// ReSharper disable once LocalizableElement
					throw new Exception("Could not find EDocCenterView");
				}
			}
			else
			{
				// ReSharper disable once LocalizableElement
				throw new Exception("Could not switch to E-Document View");
			}

		}

		#endregion
	}
}
