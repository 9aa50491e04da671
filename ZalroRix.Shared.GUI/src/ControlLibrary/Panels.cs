using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.GUI.Controls.Panels
{
    public enum LinearGradientMode
    {
        Horizontal,
        Vertical,
        ForwardDiagonal,
        BackwardDiagonal
    }

    public enum CornerCurveMode
    {
        None,
        TopLeft,
        TopRight,
        TopLeft_TopRight,
        BottomLeft,
        BottomRight,
        BottomBoth,
        AllCorner
    }

    /// <summary>
    /// Panel filled with a gradient from BackColor to BackColor2 and framed by a border whose
    /// corners selected by CurveMode are rounded with Curvature. A transparent BackColor2 gives a
    /// plain fill.
    /// </summary>
    public class CustomPanel : Panel
    {
        private Color backColor2 = Color.Transparent;
        private LinearGradientMode gradientMode = LinearGradientMode.Vertical;
        private CornerCurveMode curveMode = CornerCurveMode.AllCorner;
        private int curvature;
        private Color borderColor = SystemColors.WindowFrame;
        private int borderWidth = 1;
        private BorderStyle borderStyle = BorderStyle.None;

        public CustomPanel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
        }

        public Color BackColor2 { get { return backColor2; } set { backColor2 = value; Invalidate(); } }

        public LinearGradientMode GradientMode { get { return gradientMode; } set { gradientMode = value; Invalidate(); } }

        public CornerCurveMode CurveMode { get { return curveMode; } set { curveMode = value; Invalidate(); } }

        public int Curvature { get { return curvature; } set { curvature = Math.Max(0, value); Invalidate(); } }

        public Color BorderColor { get { return borderColor; } set { borderColor = value; Invalidate(); } }

        public int BorderWidth { get { return borderWidth; } set { borderWidth = Math.Max(0, value); Invalidate(); } }

        /// <summary>
        /// Drawn by the panel itself so the border follows the rounded corners.
        /// </summary>
        public new BorderStyle BorderStyle { get { return borderStyle; } set { borderStyle = value; Invalidate(); } }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (Parent != null && (BackColor.A < 255 || curvature > 0))
            {
                using (SolidBrush parentBrush = new SolidBrush(Parent.BackColor))
                {
                    e.Graphics.FillRectangle(parentBrush, ClientRectangle);
                }
            }
            Rectangle r = new Rectangle(0, 0, Width - 1, Height - 1);
            if (r.Width <= 0 || r.Height <= 0)
            {
                return;
            }
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (GraphicsPath path = GetPath(r))
            {
                Brush brush;
                if (backColor2 == Color.Transparent || backColor2 == Color.Empty)
                {
                    brush = new SolidBrush(BackColor);
                }
                else
                {
                    brush = new LinearGradientBrush(r, BackColor, backColor2, (System.Drawing.Drawing2D.LinearGradientMode)(int)gradientMode);
                }
                using (brush)
                {
                    e.Graphics.FillPath(brush, path);
                }
                if (borderStyle != BorderStyle.None && borderWidth > 0)
                {
                    using (Pen pen = new Pen(borderStyle == BorderStyle.Fixed3D ? SystemColors.ControlDark : borderColor, borderWidth))
                    {
                        e.Graphics.DrawPath(pen, path);
                    }
                }
            }
        }

        private GraphicsPath GetPath(Rectangle r)
        {
            GraphicsPath path = new GraphicsPath();
            int d = Math.Min(curvature * 2, Math.Min(r.Width, r.Height));
            bool tl = d > 0 && (curveMode == CornerCurveMode.TopLeft || curveMode == CornerCurveMode.TopLeft_TopRight || curveMode == CornerCurveMode.AllCorner);
            bool tr = d > 0 && (curveMode == CornerCurveMode.TopRight || curveMode == CornerCurveMode.TopLeft_TopRight || curveMode == CornerCurveMode.AllCorner);
            bool br = d > 0 && (curveMode == CornerCurveMode.BottomRight || curveMode == CornerCurveMode.BottomBoth || curveMode == CornerCurveMode.AllCorner);
            bool bl = d > 0 && (curveMode == CornerCurveMode.BottomLeft || curveMode == CornerCurveMode.BottomBoth || curveMode == CornerCurveMode.AllCorner);

            if (tl) path.AddArc(r.X, r.Y, d, d, 180, 90); else path.AddLine(r.X, r.Y, r.X, r.Y);
            if (tr) path.AddArc(r.Right - d, r.Y, d, d, 270, 90); else path.AddLine(r.Right, r.Y, r.Right, r.Y);
            if (br) path.AddArc(r.Right - d, r.Bottom - d, d, d, 0, 90); else path.AddLine(r.Right, r.Bottom, r.Right, r.Bottom);
            if (bl) path.AddArc(r.X, r.Bottom - d, d, d, 90, 90); else path.AddLine(r.X, r.Bottom, r.X, r.Bottom);
            path.CloseFigure();
            return path;
        }
    }

    /// <summary>
    /// Title bar over a panel: the caption drawn after LeftMargin on a gradient in the theme's panel
    /// colours, larger and bold for a main title, with an optional frame.
    /// </summary>
    public class PanelTitle : UserControl
    {
        private string caption = string.Empty;
        private bool mainTitle;
        private int leftMargin = 8;
        private bool drawBorder;

        public PanelTitle()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            Height = 24;
        }

        [DefaultValue("")]
        public string Caption
        {
            get { return caption; }
            set { caption = value ?? string.Empty; Invalidate(); }
        }

        [DefaultValue(false)]
        public bool MainTitle
        {
            get { return mainTitle; }
            set { mainTitle = value; Invalidate(); }
        }

        [DefaultValue(8)]
        public int LeftMargin
        {
            get { return leftMargin; }
            set { leftMargin = value; Invalidate(); }
        }

        [DefaultValue(false)]
        public bool DrawBorder
        {
            get { return drawBorder; }
            set { drawBorder = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle r = ClientRectangle;
            if (r.Width <= 0 || r.Height <= 0)
            {
                return;
            }
            Color back = ColorSettings.GlobalPanelBackColor;
            if (back.IsEmpty || back.A == 0)
            {
                back = BackColor;
            }
            using (LinearGradientBrush brush = new LinearGradientBrush(r, ControlPaint.LightLight(back), back, System.Drawing.Drawing2D.LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(brush, r);
            }
            Color text = ColorSettings.GlobalTextColor;
            if (text.IsEmpty)
            {
                text = ForeColor;
            }
            using (Font font = new Font(Font.FontFamily, mainTitle ? Font.Size + 3 : Font.Size, FontStyle.Bold))
            {
                Rectangle textRect = new Rectangle(r.X + leftMargin, r.Y, Math.Max(0, r.Width - leftMargin), r.Height);
                TextRenderer.DrawText(e.Graphics, caption, font, textRect, text, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            }
            if (drawBorder)
            {
                Color border = ColorSettings.GlobalBorderColor;
                using (Pen pen = new Pen(border.IsEmpty ? SystemColors.ControlDark : border))
                {
                    e.Graphics.DrawRectangle(pen, 0, 0, r.Width - 1, r.Height - 1);
                }
            }
        }
    }
}
