using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ZalroRix.PaymentComponents.PCSearch.Tests
{
    /// <summary>The full-text search box in the main window's top tool strip panel, put there as the program does.</summary>
    [Collection("Search box")]
    public class SearchToolStripTests
    {
        [Fact]
        public void Search_box_sits_at_the_right_of_a_pane_strip_that_changes_after_it_was_added()
        {
            using (var form = new Form { ClientSize = new Size(1008, 300) })
            {
                var container = new ToolStripContainer { Dock = DockStyle.Fill };
                form.Controls.Add(container);
                var paneStrip = new ToolStrip(new ToolStripButton("Neu"), new ToolStripButton("Aktualisieren"));
                // The form is shown before the search box is configured, so layout runs on a
                // visible window.
                form.Show();
                container.TopToolStripPanel.Controls.Add(paneStrip);

                FulltextSearchToolStripManager.ConfigureSearchToolStrip(container.TopToolStripPanel);
                // An item inserted after configuration must not push the search box away from the
                // right edge.
                paneStrip.Items.Insert(0, new ToolStripButton("Drucken"));
                // Pending layout messages run before the bounds are read.
                Application.DoEvents();

                var search = paneStrip.Items.OfType<FulltextSearchToolStrip.ExtendedToolStripControlHost>().Single();
                Assert.Equal(ToolStripItemPlacement.Main, search.Placement);
                // The right edge must lie within 18 pixels of the 1008-pixel client width.
                Assert.InRange(paneStrip.Left + search.Bounds.Right, 990, 1008);
            }
        }
    }
}
