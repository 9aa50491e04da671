/*
 * Base for the search-result context-menu items. Each constructor validates its arguments, stores
 * the search result, then checks the virtual IsAuthorized. If authorized, the item adds itself to
 * the menu and wires Click to OnClick; otherwise it disposes itself. Because this happens inside
 * the base constructor, any IsAuthorized override runs before the derived constructor body.
 */
namespace ZalroRix.PaymentComponents.PCSearch.PopupMenus
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using ZalroRix.Shared.Core;
    using ZalroRix.Shared.DAL.DalUserData;

    abstract class PopupMenuBase : ToolStripMenuItem
    {
        protected SearchResult SearchResult
        {
            get;
            set;
        }

        protected PopupMenuBase(ContextMenuStrip menuStrip, SearchResult searchResult, string menuText, Image image = null)
            : base(menuText, image)
        {
            if (menuStrip == null)
            {
                throw new ArgumentNullException("menuStrip");
            }

            if (searchResult == null)
            {
                throw new ArgumentNullException("searchResult");
            }

            SearchResult = searchResult;

            if (IsAuthorized)
            {
                menuStrip.Items.Add(this);
                Click += OnClick;
            }
            else
            {
                // An unauthorized item is disposed without being added, so it never appears in the
                // menu.
                Dispose();
            }
        }

        public virtual bool IsAuthorized
        {
            get
            {
                // The default denies, so a subclass that does not override this is never shown.
                return false;
            }
        }

        protected abstract void OnClick(object sender, EventArgs e);
    }
}
