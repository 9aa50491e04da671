/*
 * Favorite-menu shortcut that switches only the mandator, always listed and always enabled.
 */
using System;

using System.Drawing;
using System.Windows.Forms;

namespace ZalroRix.PaymentStudio.Favorit
{
	internal class FavoriteMenuItemSwithMandator : FavoriteMenuItemBase
	{
		#region Properties

		protected override string TranslatedText
		{
			get { return Strings.SwitchMandator; }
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
			get { return Images.mandant_wechseln; }
		}

		#endregion

		#region Methods

		protected override void ClickHandler(object sender, EventArgs e)
		{
			// Does nothing when ParentForm is not an IMandatorSelector; no exception is raised.
			var mandatorSwitcher = ParentForm as IMandatorSelector;
			if (mandatorSwitcher != null)
			{
				mandatorSwitcher.SwitchMandator();
			}
		}

		#endregion
	}
}
