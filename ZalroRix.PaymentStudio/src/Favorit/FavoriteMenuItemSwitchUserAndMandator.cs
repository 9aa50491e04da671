/*
 * Favorite-menu shortcut that switches user and mandator, always listed and always enabled.
 */
using System;

using System.Drawing;
using System.Windows.Forms;

namespace ZalroRix.PaymentStudio.Favorit
{
	internal class FavoriteMenuItemSwitchUserAndMandator : FavoriteMenuItemBase
	{
		#region Properties

		protected override string TranslatedText
		{
			get { return Strings.SwitchUserMandator; }
		}

		public override bool IsAvailable
		{
			get { return true; }
		}

		protected override bool IsEnabled
		{
			get { return true; }
		}

		protected override Image Icon
		{
			get { return Images.benutzer_wechseln; }
		}

		#endregion

		#region Methods

		protected override void ClickHandler(object sender, EventArgs e)
		{
			// Works only when ParentForm implements IMandatorSelector. Otherwise the click does
			// nothing and, unlike the view shortcuts, raises no exception.
			var mandatorSelector = ParentForm as IMandatorSelector;
			if (mandatorSelector != null)
			{
				mandatorSelector.SwitchUserAndMandator(false, true);
			}
		}

		#endregion
	}
}
