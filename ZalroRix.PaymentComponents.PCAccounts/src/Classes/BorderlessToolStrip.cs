/*
 * Tool strip renderer that draws everything the system renderer does except the border.
 */
using System.Windows.Forms;

namespace ZalroRix.PaymentComponents.PCAccounts.Classes
{
    /// <summary>
    /// make the toostrip borderless
    /// </summary>
    public class BorderlessToolStrip : ToolStripSystemRenderer
    {
        public BorderlessToolStrip()
        {
        }
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
        }
    }
}
