using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Controls.NavigationPane
{
    /// <summary>
    /// One button of the NavigateBar: image and caption on the theme gradient of its state
    /// (normal, mouse over, selected). A click goes through the bar, which selects it.
    /// </summary>
    public class NavigateBarButton : Control
    {
        public delegate void OnNavigateBarButtonSelectedEventHandler(NavigateBarButtonEventArgs e);

        public event OnNavigateBarButtonSelectedEventHandler OnNavigateBarButtonSelected;

        private string caption;
        private bool isSelected;
        private bool mouseOver;
        private string toolTipText = string.Empty;
        private ToolTip toolTip;

        public NavigateBarButton() : this(string.Empty)
        {
        }

        public NavigateBarButton(string caption)
        {
            this.caption = caption ?? string.Empty;
            Text = this.caption;
            IsDisplayed = true;
            Cursor = Cursors.Hand;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        internal NavigateBar Bar { get; set; }

        public string Key { get; set; }

        public string Caption
        {
            get { return caption; }
            set { caption = value ?? string.Empty; Text = caption; Invalidate(); Bar?.Invalidate(); }
        }

        public string CaptionDescription { get; set; }

        public Image Image { get; set; }

        public Image MouseOverImage { get; set; }

        public Image SelectedImage { get; set; }

        public string ToolTipText
        {
            get { return toolTipText; }
            set
            {
                toolTipText = value ?? string.Empty;
                if (toolTip == null)
                {
                    toolTip = new ToolTip();
                }
                toolTip.SetToolTip(this, toolTipText);
            }
        }

        /// <summary>The panel shown in the bar while this button is selected.</summary>
        [Browsable(false)]
        public Control RelatedControl { get; set; }

        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; Invalidate(); }
        }

        public bool IsShowCaptionDescription { get; set; }

        public bool IsShowCollapseScreenCaption { get; set; }

        /// <summary>False takes the button off the bar's layout while it stays in the collection.</summary>
        public bool IsDisplayed { get; set; }

        public void PerformClick()
        {
            OnClick(EventArgs.Empty);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (Bar != null)
            {
                Bar.ButtonClicked(this);
            }
            else
            {
                RaiseSelected();
            }
        }

        internal void RaiseSelected()
        {
            OnNavigateBarButtonSelected?.Invoke(new NavigateBarButtonEventArgs(this));
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            mouseOver = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            mouseOver = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            NavigateBarColorTable t = Bar != null ? Bar.NavigateBarColorTable : new NavigateBarColorTable();
            Rectangle r = ClientRectangle;
            if (r.Width <= 0 || r.Height <= 0)
            {
                return;
            }
            Image img = Image;
            if (isSelected)
            {
                PaintGradient(e.Graphics, r, t.ButtonSelectedBegin, t.ButtonSelectedMiddleBegin, t.ButtonSelectedMiddleEnd, t.ButtonSelectedEnd, t);
                img = SelectedImage ?? img;
            }
            else if (mouseOver && Enabled)
            {
                PaintGradient(e.Graphics, r, t.ButtonMouseOverBegin, t.ButtonMouseOverMiddleBegin, t.ButtonMouseOverMiddleEnd, t.ButtonMouseOverEnd, t);
                img = MouseOverImage ?? img;
            }
            else
            {
                PaintGradient(e.Graphics, r, t.ButtonNormalBegin, t.ButtonNormalMiddleBegin, t.ButtonNormalMiddleEnd, t.ButtonNormalEnd, t);
            }
            int x = 6;
            if (img != null)
            {
                int size = Math.Min(img.Height, r.Height - 4);
                Rectangle ir = new Rectangle(x, (r.Height - size) / 2, size * img.Width / Math.Max(1, img.Height), size);
                if (Enabled)
                {
                    e.Graphics.DrawImage(img, ir);
                }
                else
                {
                    ControlPaint.DrawImageDisabled(e.Graphics, img, ir.X, ir.Y, t.ButtonNormalBegin);
                }
                x = ir.Right + 6;
            }
            using (Font font = new Font(Font, FontStyle.Bold))
            {
                TextRenderer.DrawText(e.Graphics, caption, font, new Rectangle(x, 0, Math.Max(0, r.Width - x), r.Height),
                    Enabled ? (isSelected ? t.SelectedTextColor : t.TextColor) : SystemColors.GrayText,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            }
            using (Pen sep = new Pen(t.BorderColor))
            {
                e.Graphics.DrawLine(sep, 0, 0, r.Width, 0);
            }
        }

        /// <summary>
        /// Two gradients split at the table's PaintRatio: begin to middle-begin, then middle-end to end.
        /// </summary>
        internal static void PaintGradient(Graphics g, Rectangle r, Color begin, Color middleBegin, Color middleEnd, Color end, NavigateBarColorTable t)
        {
            float ratio = t.PaintRatio <= 0 || t.PaintRatio >= 1 ? 0.5f : t.PaintRatio;
            int split = Math.Max(1, (int)(r.Height * ratio));
            Rectangle upper = new Rectangle(r.X, r.Y, r.Width, split);
            Rectangle lower = new Rectangle(r.X, r.Y + split, r.Width, Math.Max(1, r.Height - split));
            using (LinearGradientBrush b1 = new LinearGradientBrush(upper, begin, middleBegin, t.PaintAngle))
            {
                g.FillRectangle(b1, upper);
            }
            using (LinearGradientBrush b2 = new LinearGradientBrush(lower, middleEnd, end, t.PaintAngle))
            {
                g.FillRectangle(b2, lower);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && toolTip != null)
            {
                toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
