using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ZalroRix.Shared.GUI.Controls.GMarkupLabel.View;

namespace ZalroRix.Shared.GUI.Controls.GMarkupLabel
{
    /// <summary>A Graphics to measure and draw with, attached for the time it is needed.</summary>
    public class GGdiPlusDeviceContext
    {
        public Graphics Graphics { get; private set; }

        public void Attach(Graphics graphics)
        {
            Graphics = graphics;
        }

        public void Detach()
        {
            Graphics = null;
        }
    }

    public class GPaintContext
    {
        public GPaintContext(GGdiPlusDeviceContext deviceContext)
        {
            DeviceContext = deviceContext;
        }

        public GGdiPlusDeviceContext DeviceContext { get; private set; }
    }

    /// <summary>
    /// Label showing simple HTML-like markup: &lt;b&gt;, &lt;i&gt;, &lt;u&gt;, &lt;br/&gt;,
    /// &lt;font color='Name'&gt; and character entities, wrapped at the label's width.
    /// </summary>
    public class GMarkupLabel : Control
    {
        private readonly GTextView textView = new GTextView();

        public GMarkupLabel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            textView.Font = Font;
            textView.ForeColor = ForeColor;
        }

        public GTextView TextView { get { return textView; } }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                textView.Markup = value;
                Invalidate();
            }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            textView.Font = Font;
            base.OnFontChanged(e);
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            textView.ForeColor = ForeColor;
            base.OnForeColorChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            textView.Paint(e.Graphics, ClientRectangle);
        }
    }
}

namespace ZalroRix.Shared.GUI.Controls.GMarkupLabel.View
{
    /// <summary>The parsed markup of a GMarkupLabel, laid out in words and lines.</summary>
    public class GTextView
    {
        private sealed class Run
        {
            public string Text;
            public FontStyle Style;
            public Color Color;
            public bool LineBreak;
        }

        private List<Run> runs = new List<Run>();

        public Font Font { get; set; } = Control.DefaultFont;

        public Color ForeColor { get; set; } = SystemColors.ControlText;

        public string Markup
        {
            set { runs = Parse(value ?? string.Empty); }
        }

        private List<Run> Parse(string markup)
        {
            List<Run> result = new List<Run>();
            FontStyle style = FontStyle.Regular;
            Stack<Color> colors = new Stack<Color>();
            foreach (Match m in Regex.Matches(markup, @"<(/?)(\w+)([^>]*)>|[^<]+|<"))
            {
                if (!m.Groups[2].Success)
                {
                    string text = WebUtility.HtmlDecode(m.Value).Replace("\r", string.Empty);
                    string[] parts = text.Split('\n');
                    for (int i = 0; i < parts.Length; i++)
                    {
                        if (i > 0)
                        {
                            result.Add(new Run { LineBreak = true });
                        }
                        // each space a run of its own: Mono's TextRenderer leaves trailing spaces out of a measure
                        foreach (Match word in Regex.Matches(parts[i], @"\S+|\s"))
                        {
                            result.Add(new Run { Text = word.Value, Style = style, Color = colors.Count > 0 ? colors.Peek() : Color.Empty });
                        }
                    }
                    continue;
                }
                bool closing = m.Groups[1].Value == "/";
                string tag = m.Groups[2].Value.ToLowerInvariant();
                FontStyle flag = tag == "b" || tag == "strong" ? FontStyle.Bold : tag == "i" || tag == "em" ? FontStyle.Italic : tag == "u" ? FontStyle.Underline : FontStyle.Regular;
                if (tag == "br")
                {
                    result.Add(new Run { LineBreak = true });
                }
                else if (flag != FontStyle.Regular)
                {
                    style = closing ? style & ~flag : style | flag;
                }
                else if (tag == "font")
                {
                    if (closing)
                    {
                        if (colors.Count > 0)
                        {
                            colors.Pop();
                        }
                    }
                    else
                    {
                        Match color = Regex.Match(m.Groups[3].Value, @"color\s*=\s*['""]?([#\w]+)", RegexOptions.IgnoreCase);
                        Color c = colors.Count > 0 ? colors.Peek() : Color.Empty;
                        if (color.Success)
                        {
                            try
                            {
                                c = ColorTranslator.FromHtml(color.Groups[1].Value);
                            }
                            catch (Exception)
                            {
                                // an unknown colour name keeps the current colour
                            }
                        }
                        colors.Push(c);
                    }
                }
            }
            return result;
        }

        /// <summary>Size the markup needs when wrapped at the width of bounds.</summary>
        public SizeF GetPreferredSize(GGdiPlusDeviceContext deviceContext, Size bounds)
        {
            Graphics g = deviceContext != null ? deviceContext.Graphics : null;
            if (g == null)
            {
                using (Bitmap bmp = new Bitmap(1, 1))
                using (Graphics tmp = Graphics.FromImage(bmp))
                {
                    return Layout(tmp, new Rectangle(Point.Empty, bounds), false);
                }
            }
            return Layout(g, new Rectangle(Point.Empty, bounds), false);
        }

        public void Paint(Graphics g, Rectangle bounds)
        {
            Layout(g, bounds, true);
        }

        private SizeF Layout(Graphics g, Rectangle bounds, bool draw)
        {
            float x = 0, y = 0, lineHeight = Font.Height, maxWidth = 0;
            TextFormatFlags flags = TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine;
            Dictionary<FontStyle, Font> fonts = new Dictionary<FontStyle, Font>();
            try
            {
                foreach (Run run in runs)
                {
                    if (run.LineBreak)
                    {
                        maxWidth = Math.Max(maxWidth, x);
                        x = 0;
                        y += lineHeight;
                        lineHeight = Font.Height;
                        continue;
                    }
                    Font font;
                    if (!fonts.TryGetValue(run.Style, out font))
                    {
                        font = new Font(Font, run.Style);
                        fonts.Add(run.Style, font);
                    }
                    Size size = TextRenderer.MeasureText(g, run.Text, font, new Size(int.MaxValue, int.MaxValue), flags);
                    if (x > 0 && x + size.Width > bounds.Width && run.Text.Trim().Length > 0)
                    {
                        maxWidth = Math.Max(maxWidth, x);
                        x = 0;
                        y += lineHeight;
                        lineHeight = Font.Height;
                    }
                    if (draw)
                    {
                        TextRenderer.DrawText(g, run.Text, font, new Point(bounds.X + (int)x, bounds.Y + (int)y), run.Color.IsEmpty ? ForeColor : run.Color, flags);
                    }
                    x += size.Width;
                    lineHeight = Math.Max(lineHeight, size.Height);
                }
            }
            finally
            {
                foreach (Font font in fonts.Values)
                {
                    font.Dispose();
                }
            }
            maxWidth = Math.Max(maxWidth, x);
            return new SizeF(maxWidth, y + (x > 0 || runs.Count == 0 ? lineHeight : 0));
        }
    }
}
