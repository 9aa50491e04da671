/*
 * Menu entry, always offered and enabled, that opens the save-data dialog modally over the form
 * that owns the favorites menu.
 */
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.PaymentStudio.Favorit
{
    class FavoriteMenuItemBackupDatabase : FavoriteMenuItemBase
    {
        protected override string TranslatedText { get { return Strings.BackupDatabase; } }

        public override bool IsAvailable
        {
            get { return true; }
        }

        protected override bool IsEnabled
        {
            get { return true; }
        }

        protected override System.Drawing.Image Icon
        {
            get { return Images.datenbestand_sichern; }
        }

        protected override void ClickHandler(object sender, System.EventArgs e)
        {
            // ParentForm serves as both the constructor argument and the dialog owner; it is null
            // when no enclosing form is found.
            var dlgSaveData = new DlgSaveData(false, ParentForm);
			dlgSaveData.ShowDialog(ParentForm);
        }
    }
}
