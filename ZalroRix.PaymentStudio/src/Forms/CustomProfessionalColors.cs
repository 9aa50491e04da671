/*
 * Color table that makes tool strips, menus and status strips follow the colors of a navigation
 * bar. Each getter reads the bar's NavigateBarColorTable on every call, so the renderer picks up
 * changes to that table at its next paint instead of keeping colors from construction time.
 */
using ZalroRix.Shared.GUI.Controls.NavigationPane;
using System.Drawing;
using System.Windows.Forms;

namespace ZalroRix.PaymentStudio.Forms
{
    class CustomProfessionalColors : ProfessionalColorTable
    {
        /// <summary>
        /// Source of every color here; it must be non-null, since every getter dereferences it.
        /// </summary>
        NavigateBar naviBar;

        public CustomProfessionalColors(NavigateBar navi)
        {
            this.naviBar = navi;
        }

        public override Color ToolStripGradientBegin
        {
            get { return naviBar.NavigateBarColorTable.ButtonNormalBegin; }
        }

        public override Color ToolStripGradientMiddle
        {
            get { return naviBar.NavigateBarColorTable.ButtonNormalMiddleBegin; }
        }

        public override Color ToolStripGradientEnd
        {
            get { return naviBar.NavigateBarColorTable.ButtonNormalEnd; }
        }

        /// <summary>
        /// The border takes the same color as the gradient end, so it matches the strip's
        /// background instead of standing out.
        /// </summary>
        public override Color ToolStripBorder
        {
            get { return naviBar.NavigateBarColorTable.ButtonNormalEnd; }
        }

        /// <summary>
        /// Checked buttons use the bar's selected-button gradient.
        /// </summary>
        public override Color ButtonCheckedGradientBegin
        {
            get { return naviBar.NavigateBarColorTable.ButtonSelectedBegin; }
        }

        public override Color ButtonCheckedGradientMiddle
        {
            get { return naviBar.NavigateBarColorTable.ButtonSelectedMiddleBegin; }
        }

        public override Color ButtonCheckedGradientEnd
        {
            get { return naviBar.NavigateBarColorTable.ButtonSelectedEnd; }
        }

        public override Color ToolStripPanelGradientBegin
        {
            get { return naviBar.NavigateBarColorTable.ButtonNormalBegin; }
        }

        public override Color ToolStripPanelGradientEnd
        {
            get { return naviBar.NavigateBarColorTable.ButtonNormalEnd; }
        }

        /// <summary>
        /// Begin and end are swapped relative to the caption description colors, so the strip runs
        /// from CaptionDescEnd to CaptionDescBegin; status strips below do the same.
        /// </summary>
        public override Color MenuStripGradientBegin
        {
            get { return naviBar.NavigateBarColorTable.CaptionDescEnd; }
        }

        public override Color MenuStripGradientEnd
        {
            get { return naviBar.NavigateBarColorTable.CaptionDescBegin; }
        }

        /// <summary>
        /// The image margin beside menu items reuses the normal button gradient, so it matches the
        /// tool strip background.
        /// </summary>
        public override Color ImageMarginGradientBegin
        {
            get { return naviBar.NavigateBarColorTable.ButtonNormalBegin; }
        }

        public override Color ImageMarginGradientMiddle
        {
            get { return naviBar.NavigateBarColorTable.ButtonNormalMiddleBegin; }
        }

        public override Color ImageMarginGradientEnd
        {
            get { return naviBar.NavigateBarColorTable.ButtonNormalEnd; }
        }

        /// <summary>
        /// Pressed menu items use the mouse-over gradient, not the selected one.
        /// </summary>
        public override Color MenuItemPressedGradientBegin
        {
            get { return naviBar.NavigateBarColorTable.ButtonMouseOverBegin; }
        }

        public override Color MenuItemPressedGradientMiddle
        {
            get { return naviBar.NavigateBarColorTable.ButtonMouseOverMiddleBegin; }
        }

        public override Color MenuItemPressedGradientEnd
        {
            get { return naviBar.NavigateBarColorTable.ButtonMouseOverEnd; }
        }

        /// <summary>
        /// The two highlights take the mouse-over begin and end colors respectively.
        /// </summary>
        public override Color ButtonCheckedHighlight
        {
            get { return naviBar.NavigateBarColorTable.ButtonMouseOverBegin; }
        }

        public override Color ButtonSelectedHighlight
        {
            get { return naviBar.NavigateBarColorTable.ButtonMouseOverEnd; }
        }

        /// <summary>
        /// Same reversed caption description gradient as the menu strip.
        /// </summary>
        public override Color StatusStripGradientBegin
        {
            get { return naviBar.NavigateBarColorTable.CaptionDescEnd; }
        }

        public override Color StatusStripGradientEnd
        {
            get { return naviBar.NavigateBarColorTable.CaptionDescBegin; }
        }
    }
}
