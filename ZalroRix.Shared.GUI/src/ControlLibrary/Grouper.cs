using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.GUI.Controls.Grouper
{
    /// <summary>
    /// Group box with rounded corners, a gradient background, an optional drop shadow and a title
    /// (with image) in a tab on the frame. In ClientMode the frame and title take the program's
    /// theme colours (ColorSettings).
    /// </summary>
    public class Grouper : UserControl
    {
        public enum GroupBoxGradientMode
        {
            None,
            Horizontal,
            Vertical,
            ForwardDiagonal,
            BackwardDiagonal,
            /// <summary>Horizontal gradient from the background into the group box colour.</summary>
            AsMoebelH
        }

        private Color backgroundColor = Color.White;
        private Color backgroundGradientColor = Color.White;
        private GroupBoxGradientMode backgroundGradientMode = GroupBoxGradientMode.None;
        private Color borderColor = Color.Black;
        private float borderThickness = 1f;
        private Color customGroupBoxColor = Color.White;
        private Image groupImage;
        private string groupTitle = "Group Title";
        private bool paintGroupBox;
        private int roundCorners = 10;
        private Color shadowColor = Color.DarkGray;
        private bool shadowControl;
        private int shadowThickness = 3;
        private bool clientMode;

        public Grouper()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
            Padding = new Padding(6, 24, 6, 6);
        }

        public Color BackgroundColor { get { return backgroundColor; } set { backgroundColor = value; Invalidate(); } }
        public Color BackgroundGradientColor { get { return backgroundGradientColor; } set { backgroundGradientColor = value; Invalidate(); } }
        public GroupBoxGradientMode BackgroundGradientMode { get { return backgroundGradientMode; } set { backgroundGradientMode = value; Invalidate(); } }
        public Color BorderColor { get { return borderColor; } set { borderColor = value; Invalidate(); } }
        public float BorderThickness { get { return borderThickness; } set { borderThickness = value; Invalidate(); } }
        public Color CustomGroupBoxColor { get { return customGroupBoxColor; } set { customGroupBoxColor = value; Invalidate(); } }
        public Image GroupImage { get { return groupImage; } set { groupImage = value; Invalidate(); } }
        public string GroupTitle { get { return groupTitle; } set { groupTitle = value ?? string.Empty; Invalidate(); } }
        public bool PaintGroupBox { get { return paintGroupBox; } set { paintGroupBox = value; Invalidate(); } }
        public int RoundCorners { get { return roundCorners; } set { roundCorners = Math.Max(0, value); Invalidate(); } }
        public Color ShadowColor { get { return shadowColor; } set { shadowColor = value; Invalidate(); } }
        public bool ShadowControl { get { return shadowControl; } set { shadowControl = value; Invalidate(); } }
        public int ShadowThickness { get { return shadowThickness; } set { shadowThickness = Math.Max(0, value); Invalidate(); } }

        /// <summary>Frame and title in the theme colours of the program.</summary>
        public bool ClientMode { get { return clientMode; } set { clientMode = value; Invalidate(); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Color border = clientMode && !ColorSettings.GlobalGrouperBorder.IsEmpty ? ColorSettings.GlobalGrouperBorder : borderColor;
            Color titleBack = clientMode && !ColorSettings.GlobalGrouperTitleBack.IsEmpty ? ColorSettings.GlobalGrouperTitleBack : customGroupBoxColor;

            Size titleSize = TextRenderer.MeasureText(groupTitle, Font);
            int imageWidth = groupImage != null ? 16 + 4 : 0;
            int titleHeight = Math.Max(titleSize.Height, groupImage != null ? 16 : 0) + 6;
            int shadow = shadowControl ? shadowThickness : 0;
            Rectangle box = new Rectangle(0, titleHeight / 2, Width - 1 - shadow, Height - 1 - titleHeight / 2 - shadow);
            if (box.Width <= 0 || box.Height <= 0)
            {
                return;
            }

            if (shadowControl && shadow > 0)
            {
                Rectangle shadowBox = box;
                shadowBox.Offset(shadow, shadow);
                using (GraphicsPath path = Rounded(shadowBox, roundCorners))
                using (SolidBrush brush = new SolidBrush(shadowColor))
                {
                    g.FillPath(brush, path);
                }
            }
            using (GraphicsPath path = Rounded(box, roundCorners))
            {
                Brush fill;
                if (backgroundGradientMode == GroupBoxGradientMode.None || backgroundGradientColor == Color.Transparent)
                {
                    fill = new SolidBrush(backgroundColor);
                }
                else if (backgroundGradientMode == GroupBoxGradientMode.AsMoebelH)
                {
                    fill = new LinearGradientBrush(box, backgroundColor, backgroundGradientColor, System.Drawing.Drawing2D.LinearGradientMode.Horizontal);
                }
                else
                {
                    fill = new LinearGradientBrush(box, backgroundColor, backgroundGradientColor, (System.Drawing.Drawing2D.LinearGradientMode)((int)backgroundGradientMode - 1));
                }
                using (fill)
                {
                    g.FillPath(fill, path);
                }
                using (Pen pen = new Pen(border, borderThickness))
                {
                    g.DrawPath(pen, path);
                }
            }

            if (string.IsNullOrEmpty(groupTitle) && groupImage == null)
            {
                return;
            }
            Rectangle title = new Rectangle(10, 0, Math.Min(titleSize.Width + imageWidth + 10, Math.Max(0, box.Width - 20)), titleHeight);
            if (paintGroupBox && title.Width > 0)
            {
                using (GraphicsPath path = Rounded(title, Math.Min(4, roundCorners)))
                using (SolidBrush brush = new SolidBrush(titleBack))
                using (Pen pen = new Pen(border, borderThickness))
                {
                    g.FillPath(brush, path);
                    g.DrawPath(pen, path);
                }
            }
            int x = title.X + 5;
            if (groupImage != null)
            {
                g.DrawImage(groupImage, x, title.Y + (titleHeight - 16) / 2, 16, 16);
                x += imageWidth;
            }
            TextRenderer.DrawText(g, groupTitle, Font, new Rectangle(x, title.Y, Math.Max(0, title.Right - x), titleHeight), ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
        }

        private static GraphicsPath Rounded(Rectangle r, int radius)
        {
            GraphicsPath path = new GraphicsPath();
            int d = Math.Min(radius * 2, Math.Min(r.Width, r.Height));
            if (d <= 0)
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
    }
}
