using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Controls
{
    /// <summary>
    /// Spinner: NumberSpoke spokes between the inner and outer radius, the leading one in Color and
    /// the trailing ones fading, turning one step every RotationSpeed milliseconds while Active.
    /// TimerAction runs on every step (on the UI thread).
    /// </summary>
    public class LoadingCircle : Control
    {
        public enum StylePresets
        {
            MacOSX,
            Firefox,
            IE7,
            Custom
        }

        private readonly Timer timer = new Timer();
        private int numberSpoke = 12;
        private int spokeThickness = 2;
        private int innerCircleRadius = 5;
        private int outerCircleRadius = 11;
        private int progress;
        private Color color = Color.DarkGray;
        private StylePresets stylePreset = StylePresets.Custom;

        public LoadingCircle()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            timer.Interval = 100;
            timer.Tick += (s, e) =>
            {
                progress = (progress + 1) % Math.Max(1, numberSpoke);
                TimerAction?.Invoke();
                Invalidate();
            };
        }

        [DefaultValue(false)]
        public bool Active
        {
            get { return timer.Enabled; }
            set
            {
                timer.Enabled = value;
                Invalidate();
            }
        }

        public Color Color { get { return color; } set { color = value; Invalidate(); } }

        /// <summary>Milliseconds per step.</summary>
        public int RotationSpeed
        {
            get { return timer.Interval; }
            set { timer.Interval = Math.Max(1, value); }
        }

        public int NumberSpoke { get { return numberSpoke; } set { numberSpoke = Math.Max(1, value); stylePreset = StylePresets.Custom; Invalidate(); } }
        public int SpokeThickness { get { return spokeThickness; } set { spokeThickness = Math.Max(1, value); stylePreset = StylePresets.Custom; Invalidate(); } }
        public int InnerCircleRadius { get { return innerCircleRadius; } set { innerCircleRadius = Math.Max(0, value); stylePreset = StylePresets.Custom; Invalidate(); } }
        public int OuterCircleRadius { get { return outerCircleRadius; } set { outerCircleRadius = Math.Max(1, value); stylePreset = StylePresets.Custom; Invalidate(); } }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Action TimerAction { get; set; }

        public StylePresets StylePreset
        {
            get { return stylePreset; }
            set
            {
                switch (value)
                {
                    case StylePresets.MacOSX:
                        SetCircleAppearance(12, 2, 5, 11);
                        break;
                    case StylePresets.Firefox:
                        SetCircleAppearance(9, 4, 6, 7);
                        break;
                    case StylePresets.IE7:
                        SetCircleAppearance(24, 4, 7, 9);
                        break;
                }
                stylePreset = value;
            }
        }

        public void SetCircleAppearance(int numberSpoke, int spokeThickness, int innerCircleRadius, int outerCircleRadius)
        {
            NumberSpoke = numberSpoke;
            SpokeThickness = spokeThickness;
            InnerCircleRadius = innerCircleRadius;
            OuterCircleRadius = outerCircleRadius;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            PointF center = new PointF(Width / 2f, Height / 2f);
            for (int i = 0; i < numberSpoke; i++)
            {
                int age = (progress - i + numberSpoke) % numberSpoke;
                int alpha = Active ? Math.Max(30, 255 - age * 225 / numberSpoke) : 60;
                double angle = 2 * Math.PI * i / numberSpoke;
                PointF inner = new PointF(center.X + (float)(innerCircleRadius * Math.Cos(angle)), center.Y + (float)(innerCircleRadius * Math.Sin(angle)));
                PointF outer = new PointF(center.X + (float)(outerCircleRadius * Math.Cos(angle)), center.Y + (float)(outerCircleRadius * Math.Sin(angle)));
                using (Pen pen = new Pen(Color.FromArgb(alpha, color), spokeThickness))
                {
                    pen.StartCap = LineCap.Round;
                    pen.EndCap = LineCap.Round;
                    e.Graphics.DrawLine(pen, inner, outer);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
