using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Controls
{
    /// <summary>
    /// Button painted with a glass gradient between an outer and an inner border. Pressed, hot and
    /// disabled states shift the gradient; image and text are drawn on top.
    /// </summary>
    public class GlassButton : Button
    {
        private Color outerBorderColor = Color.White;
        private Color innerBorderColor = Color.Black;
        private string toolTipText = string.Empty;
        private ToolTip toolTip;
        private bool isHot;
        private bool isPressed;

        public GlassButton()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        [DefaultValue(typeof(Color), "White")]
        public Color OuterBorderColor
        {
            get { return outerBorderColor; }
            set { outerBorderColor = value; Invalidate(); }
        }

        [DefaultValue(typeof(Color), "Black")]
        public Color InnerBorderColor
        {
            get { return innerBorderColor; }
            set { innerBorderColor = value; Invalidate(); }
        }

        [DefaultValue("")]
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

        protected override void OnMouseEnter(System.EventArgs e)
        {
            isHot = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            isHot = false;
            isPressed = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            if (mevent.Button == MouseButtons.Left)
            {
                isPressed = true;
                Invalidate();
            }
            base.OnMouseDown(mevent);
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            isPressed = false;
            Invalidate();
            base.OnMouseUp(mevent);
        }

        // ControlPaint.Light gives a component above 255 for some colours under Mono (the paint then fails): a plain
        // blend toward white.
        private static Color Lighten(Color color, float percent)
        {
            float f = System.Math.Min(1f, percent * 0.5f);
            return Color.FromArgb(color.A, (int)(color.R + (255 - color.R) * f), (int)(color.G + (255 - color.G) * f), (int)(color.B + (255 - color.B) * f));
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            Graphics g = pevent.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Color parentBack = Parent != null ? Parent.BackColor : SystemColors.Control;
            using (SolidBrush clear = new SolidBrush(parentBack))
            {
                g.FillRectangle(clear, ClientRectangle);
            }

            Rectangle outer = new Rectangle(0, 0, Width - 1, Height - 1);
            Rectangle inner = Rectangle.Inflate(outer, -1, -1);
            Color baseColor = BackColor.A == 0 ? SystemColors.Control : BackColor;
            if (!Enabled)
            {
                baseColor = SystemColors.Control;
            }
            Color top = Lighten(baseColor, isPressed ? 0.2f : (isHot ? 1.2f : 0.9f));
            Color bottom = isPressed ? ControlPaint.Dark(baseColor, 0.05f) : baseColor;

            if (inner.Width > 0 && inner.Height > 0)
            {
                using (GraphicsPath path = RoundedRectangle(inner, 3))
                using (LinearGradientBrush brush = new LinearGradientBrush(inner, top, bottom, LinearGradientMode.Vertical))
                {
                    g.FillPath(brush, path);
                }
                // the glossy upper half
                Rectangle gloss = new Rectangle(inner.X + 1, inner.Y + 1, inner.Width - 2, inner.Height / 2);
                if (gloss.Width > 0 && gloss.Height > 0)
                {
                    using (LinearGradientBrush glossBrush = new LinearGradientBrush(gloss, Color.FromArgb(isPressed ? 40 : 110, Color.White), Color.FromArgb(10, Color.White), LinearGradientMode.Vertical))
                    {
                        g.FillRectangle(glossBrush, gloss);
                    }
                }
                using (GraphicsPath path = RoundedRectangle(inner, 3))
                using (Pen innerPen = new Pen(Focused && ShowFocusCues ? Lighten(innerBorderColor, 0.5f) : innerBorderColor))
                {
                    g.DrawPath(innerPen, path);
                }
            }
            using (GraphicsPath path = RoundedRectangle(outer, 4))
            using (Pen outerPen = new Pen(outerBorderColor))
            {
                g.DrawPath(outerPen, path);
            }

            Rectangle content = Rectangle.Inflate(outer, -4, -3);
            if (isPressed)
            {
                content.Offset(1, 1);
            }
            Image image = Image;
            if (image == null && ImageList != null)
            {
                if (ImageIndex >= 0 && ImageIndex < ImageList.Images.Count)
                {
                    image = ImageList.Images[ImageIndex];
                }
                else if (!string.IsNullOrEmpty(ImageKey) && ImageList.Images.ContainsKey(ImageKey))
                {
                    image = ImageList.Images[ImageKey];
                }
            }
            if (image != null)
            {
                Rectangle imageRect = new Rectangle(content.X, content.Y + (content.Height - image.Height) / 2, image.Width, image.Height);
                if (string.IsNullOrEmpty(Text))
                {
                    imageRect.X = content.X + (content.Width - image.Width) / 2;
                }
                else
                {
                    content = new Rectangle(imageRect.Right + 2, content.Y, content.Width - image.Width - 2, content.Height);
                }
                if (Enabled)
                {
                    g.DrawImage(image, imageRect);
                }
                else
                {
                    ControlPaint.DrawImageDisabled(g, image, imageRect.X, imageRect.Y, baseColor);
                }
            }
            TextFormatFlags flags = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis;
            if (!UseMnemonic)
            {
                flags |= TextFormatFlags.NoPrefix;
            }
            TextRenderer.DrawText(g, Text, Font, content, Enabled ? ForeColor : SystemColors.GrayText, flags);
        }

        private static GraphicsPath RoundedRectangle(Rectangle r, int radius)
        {
            GraphicsPath path = new GraphicsPath();
            int d = radius * 2;
            if (r.Width <= d || r.Height <= d)
            {
                path.AddRectangle(r);
                return path;
            }
            path.AddArc(r.X, r.Y, d, d, 180, 90);
            path.AddArc(r.Right - d, r.Y, d, d, 270, 90);
            path.AddArc(r.Right - d, r.Bottom - d, d, d, 0, 90);
            path.AddArc(r.X, r.Bottom - d, d, d, 90, 90);
            path.CloseFigure();
            return path;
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
