namespace ZalroRix.PaymentComponents.PCSearch
{
    #region <using directives>
    using Shared.Core.Extensions;
    using System.Windows.Forms;
    #endregion

    /// <summary>
    /// Provides methods to configure the search toolstrip.
    /// </summary>
    public class FulltextSearchToolStripManager
    {
        #region <fields>

        private static FulltextSearchToolStrip.ExtendedToolStripControlHost _search;
        #endregion </fields>

        #region <properties>

        /// <summary>
        /// Lazily rebuilds the host whenever the cached one has been disposed, so callers never get
        /// a disposed host back; each rebuild creates a new text box and drops the previous text.
        /// </summary>
        private static FulltextSearchToolStrip.ExtendedToolStripControlHost Search
        {
            get
            {
                if (_search == null || _search.IsDisposed)
                {
                    _search = FulltextSearchToolStrip.Search;
                }
                return _search;
            }
        }
        #endregion </properties>

        #region <methods>

        /// <summary>
        /// Configures the search toolstrip.
        /// </summary>
        /// <param name="toolStripPanel">The toolstrip panel.</param>
        public static void ConfigureSearchToolStrip(ToolStripPanel toolStripPanel)
        {
            if (toolStripPanel == null)
            {
                return;
            }
            // A panel that is disposed or has no controls is left untouched apart from the repaint
            // below.
            if ((!toolStripPanel.IsDisposed) && toolStripPanel.Controls != null && toolStripPanel.Controls.Count > 0)
            {
                if (Search != null)
                {
                    if (toolStripPanel.Controls[0] is ToolStrip toolStrip)
                    {
                        // An item can belong to only one ToolStrip, so the host is detached from
                        // its previous owner before it is added again; this allows the method to
                        // be called repeatedly without duplicates.
                        if (Search.Owner != null)
                        {
                            Search.Owner.Items.Remove(Search);
                        }

                        if (toolStrip != null && Search.Owner == null)
                        {
                            // The host takes the width its strip has left, so the strip spans its row as every pane's
                            // own does: Mono's ToolStripPanelRow gives a strip that does not stretch its preferred width
                            // and lays the row out again at once when that width changes, so the strip grew with the
                            // host until the stack overflowed.
                            toolStrip.Stretch = true;
                            toolStrip.Items.Add(Search);
                        }
                    }
                }

            }
            // Always repaints the panel, even when nothing was added.
            toolStripPanel.Invalidate();
        }
        #endregion </methods>
    }
}
