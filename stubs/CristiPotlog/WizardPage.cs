// Stand-in for CristiPotlog.Controls.WizardPage: one page of the Wizard, with a title and description drawn in its header.
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CristiPotlog.Controls
{
    /// <summary>How a page draws its header: a band on top (Standard, Interior) or on the left (Welcome, Finish).</summary>
    public enum WizardPageStyle
    {
        Standard,
        Welcome,
        Finish,
        Interior,
        Custom
    }

    public class WizardPage : Panel
    {
        /// <summary>Height of the top band of Standard and Interior pages; the page's controls sit below it.</summary>
        public const int HeaderHeight = 76;

        /// <summary>Width of the left band of Welcome and Finish pages; their text and controls sit right of it.</summary>
        public const int BandWidth = 164;

        private string title = string.Empty;
        private string description = string.Empty;
        private WizardPageStyle style = WizardPageStyle.Standard;

        public WizardPage()
        {
            this.DoubleBuffered = true;
            this.BackColor = SystemColors.Control;
        }

        [DefaultValue("")]
        public string Title
        {
            get { return this.title; }
            set { this.title = value ?? string.Empty; this.Invalidate(); }
        }

        [DefaultValue("")]
        public string Description
        {
            get { return this.description; }
            set { this.description = value ?? string.Empty; this.Invalidate(); }
        }

        [DefaultValue(WizardPageStyle.Standard)]
        public WizardPageStyle Style
        {
            get { return this.style; }
            set { this.style = value; this.Invalidate(); this.Parent?.Invalidate(true); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            using (var titleFont = new Font(this.Font.FontFamily, this.Font.Size + 3, FontStyle.Bold))
            {
                switch (this.Style)
                {
                    case WizardPageStyle.Welcome:
                    case WizardPageStyle.Finish:
                        g.FillRectangle(SystemBrushes.ActiveCaption, 0, 0, BandWidth, this.Height);
                        g.FillRectangle(Brushes.White, BandWidth, 0, this.Width - BandWidth, this.Height);
                        TextRenderer.DrawText(g, this.Title, titleFont, new Rectangle(BandWidth + 12, 12, this.Width - BandWidth - 24, 48), Color.Black,
                            TextFormatFlags.WordBreak);
                        TextRenderer.DrawText(g, this.Description, this.Font, new Rectangle(BandWidth + 12, 64, this.Width - BandWidth - 24, this.Height - 76), Color.Black,
                            TextFormatFlags.WordBreak);
                        break;
                    case WizardPageStyle.Custom:
                        break;
                    default:
                        g.FillRectangle(Brushes.White, 0, 0, this.Width, HeaderHeight);
                        g.DrawLine(SystemPens.ControlDark, 0, HeaderHeight - 1, this.Width, HeaderHeight - 1);
                        TextRenderer.DrawText(g, this.Title, new Font(this.Font, FontStyle.Bold), new Rectangle(12, 8, this.Width - 24, 18), Color.Black,
                            TextFormatFlags.EndEllipsis);
                        TextRenderer.DrawText(g, this.Description, this.Font, new Rectangle(24, 28, this.Width - 36, HeaderHeight - 30), Color.Black,
                            TextFormatFlags.WordBreak);
                        break;
                }
            }
        }
    }

    /// <summary>The wizard's pages in their order; a page's index is its place here.</summary>
    public class WizardPagesCollection : CollectionBase
    {
        private readonly Wizard owner;

        internal WizardPagesCollection(Wizard owner)
        {
            this.owner = owner;
        }

        public WizardPage this[int index]
        {
            get { return (WizardPage)this.List[index]; }
        }

        public int Add(WizardPage page)
        {
            return this.List.Add(page);
        }

        public void AddRange(WizardPage[] pages)
        {
            foreach (var page in pages)
            {
                this.Add(page);
            }
        }

        public int IndexOf(WizardPage page)
        {
            return this.List.IndexOf(page);
        }

        public bool Contains(WizardPage page)
        {
            return this.List.Contains(page);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete(index, value);
            this.owner.OnPageAdded((WizardPage)value);
        }
    }
}
