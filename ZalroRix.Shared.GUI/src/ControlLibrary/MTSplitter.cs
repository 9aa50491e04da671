using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Controls.NavigationPane
{
    /// <summary>
    /// Splitter painted as a gradient grip in the navigation theme's separator colours. InitSplitter
    /// places it from the stored position (a share of the main form's height) and stores every move.
    /// </summary>
    public class MTSplitter : Splitter
    {
        private Color splitterLightColor = SystemColors.ControlLight;
        private Color splitterDarkColor = SystemColors.ControlDark;
        private Color splitterBorderColor = SystemColors.ControlDark;
        private float splitterPaintAngle = 90f;
        private bool drawBorder;
        private string section;
        private string key;
        private int formHeight;

        public MTSplitter()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public Color SplitterLightColor { get { return splitterLightColor; } set { splitterLightColor = value; Invalidate(); } }

        public Color SplitterDarkColor { get { return splitterDarkColor; } set { splitterDarkColor = value; Invalidate(); } }

        public Color SplitterBorderColor { get { return splitterBorderColor; } set { splitterBorderColor = value; Invalidate(); } }

        public float SplitterPaintAngle { get { return splitterPaintAngle; } set { splitterPaintAngle = value; Invalidate(); } }

        [DefaultValue(false)]
        public bool DrawBorder { get { return drawBorder; } set { drawBorder = value; Invalidate(); } }

        /// <summary>
        /// Sets the size of the control the splitter resizes to the stored share (percent) of
        /// formHeight, defaultPercent when nothing is stored yet, and remembers later moves under
        /// section/key of the mandator settings.
        /// </summary>
        public void InitSplitter(Control container, string section, string key, int formHeight, int defaultPercent = 50)
        {
            this.section = section;
            this.key = key;
            this.formHeight = formHeight;
            int percent = ZalroRix.Shared.DAL.DalUserData.Settings.GetProfileInt(section, key, defaultPercent);
            if (percent <= 0 || percent >= 100)
            {
                percent = defaultPercent;
            }
            Control target = FindTarget(container);
            if (target != null && formHeight > 0)
            {
                if (Dock == DockStyle.Left || Dock == DockStyle.Right)
                {
                    target.Width = Math.Max(MinSize, container.Width * percent / 100);
                }
                else
                {
                    target.Height = Math.Max(MinSize, formHeight * percent / 100);
                }
            }
        }

        /// <summary>The control docked on the same side just before the splitter.</summary>
        private Control FindTarget(Control container)
        {
            Control parent = Parent ?? container;
            if (parent == null)
            {
                return null;
            }
            int index = parent.Controls.GetChildIndex(this);
            for (int i = index + 1; i < parent.Controls.Count; i++)
            {
                Control c = parent.Controls[i];
                if (c.Visible && c.Dock == Dock)
                {
                    return c;
                }
            }
            return null;
        }

        protected override void OnSplitterMoved(SplitterEventArgs sevent)
        {
            base.OnSplitterMoved(sevent);
            if (string.IsNullOrEmpty(section) || string.IsNullOrEmpty(key) || formHeight <= 0)
            {
                return;
            }
            Control target = FindTarget(Parent);
            if (target != null)
            {
                int size = (Dock == DockStyle.Left || Dock == DockStyle.Right) ? target.Width * 100 / Math.Max(1, Parent.Width) : target.Height * 100 / formHeight;
                ZalroRix.Shared.DAL.DalUserData.Settings.WriteProfileInt(section, key, size);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle r = ClientRectangle;
            if (r.Width <= 0 || r.Height <= 0)
            {
                return;
            }
            using (LinearGradientBrush brush = new LinearGradientBrush(r, splitterLightColor, splitterDarkColor, splitterPaintAngle))
            {
                e.Graphics.FillRectangle(brush, r);
            }
            // grip dots in the middle
            bool horizontal = r.Width > r.Height;
            using (SolidBrush dark = new SolidBrush(splitterDarkColor))
            using (SolidBrush light = new SolidBrush(splitterLightColor))
            {
                for (int i = -3; i <= 3; i++)
                {
                    int x = horizontal ? r.Width / 2 + i * 4 : r.Width / 2 - 1;
                    int y = horizontal ? r.Height / 2 - 1 : r.Height / 2 + i * 4;
                    e.Graphics.FillRectangle(light, x + 1, y + 1, 2, 2);
                    e.Graphics.FillRectangle(dark, x, y, 2, 2);
                }
            }
            if (drawBorder)
            {
                using (Pen pen = new Pen(splitterBorderColor))
                {
                    e.Graphics.DrawRectangle(pen, 0, 0, r.Width - 1, r.Height - 1);
                }
            }
        }
    }
}
