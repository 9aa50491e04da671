// Stand-in for CristiPotlog.Controls.Wizard: shows one WizardPage at a time above a Back / Next / Cancel button bar and
// raises BeforeSwitchPages (the handler may redirect or cancel the switch) and AfterSwitchPages around each page change,
// also when the handler keeps the current page.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CristiPotlog.Controls
{
    public class Wizard : UserControl
    {
        public delegate void BeforeSwitchPagesEventHandler(object sender, BeforeSwitchPagesEventArgs e);

        public delegate void AfterSwitchPagesEventHandler(object sender, AfterSwitchPagesEventArgs e);

        public class AfterSwitchPagesEventArgs : EventArgs
        {
            public AfterSwitchPagesEventArgs(int oldIndex, int newIndex)
            {
                this.OldIndex = oldIndex;
                this.NewIndex = newIndex;
            }

            public int OldIndex { get; }

            public int NewIndex { get; protected set; }
        }

        /// <summary>NewIndex may be changed by the handler to go to another page; Cancel keeps the current page.</summary>
        public class BeforeSwitchPagesEventArgs : AfterSwitchPagesEventArgs
        {
            public BeforeSwitchPagesEventArgs(int oldIndex, int newIndex)
                : base(oldIndex, newIndex)
            {
            }

            public new int NewIndex
            {
                get { return base.NewIndex; }
                set { base.NewIndex = value; }
            }

            public bool Cancel { get; set; }
        }

        private const int ButtonBarHeight = 46;

        private readonly Panel buttonBar = new Panel();
        private readonly Button backButton = new Button();
        private readonly Button nextButton = new Button();
        private readonly Button cancelButton = new Button();
        private WizardPage selectedPage;

        public Wizard()
        {
            this.Pages = new WizardPagesCollection(this);
            this.UserForcedNextPageIndex = -1;

            this.backButton.Text = "< Zurück";
            this.nextButton.Text = "Weiter >";
            this.cancelButton.Text = "Abbrechen";
            foreach (var button in new[] { this.backButton, this.nextButton, this.cancelButton })
            {
                button.Size = new Size(88, 26);
                button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                this.buttonBar.Controls.Add(button);
            }

            this.backButton.Click += (s, e) => this.Back();
            this.nextButton.Click += (s, e) => this.Next();
            this.cancelButton.Click += (s, e) => this.CloseParentForm(DialogResult.Cancel);
            this.buttonBar.Paint += (s, e) => e.Graphics.DrawLine(SystemPens.ControlDark, 0, 0, this.buttonBar.Width, 0);
            this.Controls.Add(this.buttonBar);
        }

        public event BeforeSwitchPagesEventHandler BeforeSwitchPages;

        public event AfterSwitchPagesEventHandler AfterSwitchPages;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public WizardPagesCollection Pages { get; }

        /// <summary>When zero or more, Next goes to this page index instead of the following one.</summary>
        [DefaultValue(-1)]
        public int UserForcedNextPageIndex { get; set; }

        [DefaultValue(true)]
        public bool NextEnabled
        {
            get { return this.nextButton.Enabled; }
            set { this.nextButton.Enabled = value; }
        }

        [DefaultValue(true)]
        public bool BackEnabled
        {
            get { return this.backButton.Enabled; }
            set { this.backButton.Enabled = value; }
        }

        [DefaultValue(true)]
        public bool CancelEnabled
        {
            get { return this.cancelButton.Enabled; }
            set { this.cancelButton.Enabled = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public WizardPage SelectedPage
        {
            get { return this.selectedPage; }
            set { this.ActivatePage(value); }
        }

        public void Next()
        {
            int oldIndex = this.Pages.IndexOf(this.selectedPage);
            int newIndex = this.UserForcedNextPageIndex >= 0 ? this.UserForcedNextPageIndex : oldIndex + 1;
            this.SwitchPages(oldIndex, newIndex);
        }

        public void Back()
        {
            int oldIndex = this.Pages.IndexOf(this.selectedPage);
            this.SwitchPages(oldIndex, oldIndex - 1);
        }

        internal void OnPageAdded(WizardPage page)
        {
            if (!this.Controls.Contains(page))
            {
                this.Controls.Add(page);
            }

            this.LayoutPage(page);
            page.Visible = false;
            if (this.selectedPage == null)
            {
                this.ActivatePage(page);
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is WizardPage page)
            {
                this.LayoutPage(page);
                page.Visible = page == this.selectedPage;
            }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            this.buttonBar.SetBounds(0, this.Height - ButtonBarHeight, this.Width, ButtonBarHeight);
            this.cancelButton.Location = new Point(this.buttonBar.Width - this.cancelButton.Width - 12, 10);
            this.nextButton.Location = new Point(this.cancelButton.Left - this.nextButton.Width - 12, 10);
            this.backButton.Location = new Point(this.nextButton.Left - this.backButton.Width, 10);
            foreach (WizardPage page in this.Pages)
            {
                this.LayoutPage(page);
            }

            base.OnLayout(e);
        }

        private void LayoutPage(WizardPage page)
        {
            page.SetBounds(0, 0, this.Width, Math.Max(0, this.Height - ButtonBarHeight));
        }

        private void SwitchPages(int oldIndex, int newIndex)
        {
            var before = new BeforeSwitchPagesEventArgs(oldIndex, newIndex);
            this.BeforeSwitchPages?.Invoke(this, before);
            if (before.Cancel || before.NewIndex < 0 || before.NewIndex >= this.Pages.Count)
            {
                return;
            }

            this.ActivatePage(this.Pages[before.NewIndex]);
            this.AfterSwitchPages?.Invoke(this, new AfterSwitchPagesEventArgs(oldIndex, before.NewIndex));
        }

        private void ActivatePage(WizardPage page)
        {
            if (page == null || page == this.selectedPage)
            {
                return;
            }

            var old = this.selectedPage;
            this.selectedPage = page;
            this.LayoutPage(page);
            page.Visible = true;
            page.BringToFront();
            if (old != null)
            {
                old.Visible = false;
            }

            this.cancelButton.Text = page.Style == WizardPageStyle.Finish ? "Schliessen" : "Abbrechen";
        }

        private void CloseParentForm(DialogResult result)
        {
            var form = this.FindForm();
            if (form != null)
            {
                form.DialogResult = result;
                form.Close();
            }
        }
    }
}
