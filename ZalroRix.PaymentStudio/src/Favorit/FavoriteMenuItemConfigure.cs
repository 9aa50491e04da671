/*
 * Menu entry, always shown and enabled and without an icon, that opens the favorites configuration
 * dialog and saves the chosen command class names only when the dialog returns OK.
 */
using System;
using System.Windows.Forms;

namespace ZalroRix.PaymentStudio.Favorit
{
    class FavoriteMenuItemConfigure : FavoriteMenuItemBase
    {
        protected override string TranslatedText { get { return FMI.FavoritenVerwalten; } }

        protected override System.Drawing.Image Icon
        {
            get { return null; }
        }

        public override bool IsAvailable
        {
            get { return true; }
        }

        protected override bool IsEnabled
        {
            get { return true; }
        }

        protected override void ClickHandler(object sender, EventArgs e)
        {
            // The manager has to outlive the dialog because Save runs after the dialog closes;
            // both objects are disposed when the click ends, even if it throws.
            using(var fmiMgr = new FavoriteMenuItemManager())
            {
                using (var dlg = new FavoriteMenuConfigurationDialog(fmiMgr))
                {
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        fmiMgr.Save(dlg.FavoriteCommandClassNams);
                    }
                }
            }
        }
    }
}
