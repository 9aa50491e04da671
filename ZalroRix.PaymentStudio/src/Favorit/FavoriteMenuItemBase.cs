/*
 * Base for favorites menu entries: subclasses supply text, icon, availability, enabled state and a
 * click action, and the base wires them into the menu item. Exceptions from the action are caught,
 * logged to file and shown in an error box, so subclasses signal failure by throwing.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using System;
using System.Windows.Forms;

namespace ZalroRix.PaymentStudio.Favorit
{
    abstract class FavoriteMenuItemBase : ToolStripMenuItem
    {
        protected abstract string TranslatedText { get; }
        protected abstract System.Drawing.Image Icon { get; }

        public abstract bool IsAvailable
        {
            get;
        }
        protected abstract bool IsEnabled
        {
            get;
        }

        /// <summary>
        /// The overrides are read once here, before any derived constructor body runs, so they must
        /// not rely on derived fields, and Text, Image and Enabled are not refreshed later.
        /// </summary>
        public FavoriteMenuItemBase()
        {
            this.Click += TryHandleClick;
            this.Text = TranslatedText;
            this.Image = Icon;
            this.Enabled = IsEnabled;
        }

        protected abstract void ClickHandler(object sender, EventArgs e);

        private void TryHandleClick(object sender, EventArgs e)
        {
            try
            {
                ClickHandler(sender, e);
            }
            catch (Exception ex)
            {
                string errorMsg = String.Format(FMI.ExecuteFailed, Text, ex.Message);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, errorMsg);
                MessageBox.Show(errorMsg, Strings.IDS_STRING_5, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Walks from the drop-down's owning item up the parent chain to the first Form, or returns
        /// null if the chain ends elsewhere.
        /// </summary>
        protected Form ParentForm
        {
            get
            {
                Control control = ((ToolStripDropDown)Owner)?.OwnerItem?.Owner;
                while (control != null && !(control is Form) && control.Parent != null)
                {
                    control = control.Parent;
                }
                return control as Form;
            }
        }
    }
}
