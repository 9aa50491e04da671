/*
 * Turns a TabControl into a wizard: the tab strip is hidden by moving the control up and clipping
 * it with a Region to the page area, and outside back and next controls move between pages.
 * InitWizard must be called once, after the pages exist. It captures the buttons and the optional
 * title and subtitle controls and sets up the clipping, which a SizeChanged handler then keeps in
 * step with resizes. Button clicks ask the NextPageRequested or PreviousPageRequested handlers for
 * a target index, step by one when there is no handler, and go through ShowPage; a next target
 * outside the pages raises FinishRequested.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Controls.Wizard
{
    public class WizardPages : TabControl
    {
        private Control btnBack;
        private Control btnNext;
        private Control title;
        private Control subTitle;
        private Point startLocation;
        private Size startSize;
        private Size pageSize;

        /// <summary>
        /// Receives the current index and returns the index to show; with several subscribers only
        /// the last one's return value is used.
        /// </summary>
        public delegate int NextPageRequestedHandler(int pageIndex);
        public event NextPageRequestedHandler NextPageRequested;

        public delegate int PreviousPageRequestedHandler(int pageIndex);
        public event PreviousPageRequestedHandler PreviousPageRequested;

        public delegate void FinishRequestedHandler();
        public event FinishRequestedHandler FinishRequested;

        public delegate void BeforeShowPageHandler(int pageIndex);
        public event BeforeShowPageHandler BeforeShowPage;

        public WizardPages()
        {
        }

        public int CurrentPageIndex
        {
            get
            {
                return SelectedIndex;
            }
            set
            {
                // Out-of-range values are ignored. Selecting the current index again raises no
                // SelectedIndexChanged, so the titles are refreshed directly in that case.
                if (value < TabCount && value >= 0)
                {
                    int oldSelctedPageIndex = SelectedIndex;
                    SelectedIndex = value;

                    if (oldSelctedPageIndex == value)
                    {
                        SetTabTitle();
                    }
                }
            }
        }

        public void InitWizard(Control title, Control subTitle, Control back, Control next)
        {
            this.title = title;
            this.subTitle = subTitle;
            InitWizard(back, next);
        }

        public void InitWizard(Control back, Control next)
        {
            // TabPages[0] is read without a check below, so the control needs at least one page
            // here. Each call attaches the click handlers again.
            CurrentPageIndex = 0;
            if (TabCount > 0)
            {
                this.Size = new Size(this.Size.Width, TabPages[0].Size.Height);
            }

            btnBack = back;
            btnNext = next;

            btnBack.Click += btnBack_Click;
            btnNext.Click += btnNext_Click;

            // CurrentPageIndex was just set to 0, so back starts disabled.
            btnBack.Enabled = (CurrentPageIndex > 1);

            // The control moves up by the header height, TabPages[0].Top, and grows by twice that,
            // while the Region starts at the page's top-left corner. The visible area therefore
            // begins where the control originally stood; e.g. a header of 24 and a Y of 100 put
            // the control at 76, with its page still showing from 100.
            startLocation = this.Location;
            this.Location = new Point(startLocation.X, startLocation.Y - TabPages[0].Top);
            this.Size = new Size(this.Size.Width, this.Size.Height + (2 * TabPages[0].Top));
            this.pageSize = new Size(TabPages[0].Width, TabPages[0].Height + TabPages[0].Top);
            this.Region = new Region(new RectangleF(TabPages[0].Left, TabPages[0].Top, pageSize.Width, pageSize.Height));

            startSize = this.Size;

            this.SizeChanged += WizardPages_SizeChanged;
        }

        /// <summary>
        /// Grows or shrinks the clip by how far the size has moved from the size captured in
        /// InitWizard; e.g. a start width of 400, a page width of 380 and a new width of 500 give a
        /// clip 480 wide.
        /// </summary>
        private void WizardPages_SizeChanged(object sender, EventArgs e)
        {
            this.Region = new Region(new RectangleF(TabPages[0].Left, TabPages[0].Top, pageSize.Width + this.Size.Width - startSize.Width, pageSize.Height + this.Size.Height - startSize.Height));
        }

        /// <summary>
        /// BeforeShowPage is raised before the range check, so handlers also see indexes that are
        /// then rejected. A valid index enables back on any page but the first, leaves next enabled
        /// so a click on the last page can reach FinishRequested, and returns true. An invalid
        /// index changes nothing and returns false.
        /// </summary>
        public bool ShowPage(int pageIndex)
        {
            if (BeforeShowPage != null)
            {
                BeforeShowPage(pageIndex);
            }

            if (pageIndex < TabCount && pageIndex >= 0)
            {
                btnNext.Enabled = pageIndex < TabCount;
                btnBack.Enabled = pageIndex > 0;
                CurrentPageIndex = pageIndex;
                return true;
            }
            return false;
        }

        /// <summary>
        /// E.g. with three pages and no handler, next on page 2 asks for 3, ShowPage rejects it,
        /// and FinishRequested is raised.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            int newPageIndex = CurrentPageIndex;
            if (NextPageRequested != null)
            {
                newPageIndex = NextPageRequested(newPageIndex);
            }
            else
            {
                newPageIndex++;
            }

            if (!ShowPage(newPageIndex))
            {
                if (FinishRequested != null)
                {
                    FinishRequested();
                }
            }
        }

        /// <summary>
        /// A target outside the pages is rejected by ShowPage, and the click does nothing further.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            int newPageIndex = CurrentPageIndex;
            if (PreviousPageRequested != null)
            {
                newPageIndex = PreviousPageRequested(newPageIndex);
            }
            else
            {
                newPageIndex--;
            }

            ShowPage(newPageIndex);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The titles are updated before the base raises SelectedIndexChanged, so its subscribers
        /// already see the new title text.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            SetTabTitle();
            base.OnSelectedIndexChanged(e);
        }

        private void SetTabTitle()
        {
            if (SelectedTab != null)
            {
                if (title != null)
                {
                    title.Text = SelectedTab.Text;
                }
                if (subTitle != null && SelectedTab.ToolTipText != null)
                {
                    subTitle.Text = SelectedTab.ToolTipText.ToString();
                }
            }
        }

        /// <summary>
        /// Sets the given texts for the current page without changing the tab's own properties; a
        /// later page change overwrites them with the tab's text and tooltip text. The subtitle is
        /// written only while the selected tab's tooltip text is not null, as in the parameterless
        /// overload.
        /// </summary>
        public void SetTabTitle(string title, string subTitle)
        {
            if (SelectedTab != null)
            {
                if (this.title != null)
                {
                    this.title.Text = title;
                }
                if (this.subTitle != null && SelectedTab.ToolTipText != null)
                {
                    this.subTitle.Text = subTitle;
                }
            }
        }
    }
}
