using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace ZalroRix.Shared.GUI.Controls.NavigationPane
{
    public class NavigateBarButtonEventArgs : EventArgs
    {
        public NavigateBarButtonEventArgs(NavigateBarButton button)
        {
            NavigateBarButton = button;
        }

        public NavigateBarButton NavigateBarButton { get; private set; }
    }

    public class NavigateBarButtonCancelEventArgs : CancelEventArgs
    {
        public NavigateBarButtonCancelEventArgs(NavigateBarButton selected, NavigateBarButton previous)
        {
            Selected = selected;
            Previous = previous;
        }

        /// <summary>The button about to be selected.</summary>
        public NavigateBarButton Selected { get; private set; }

        public NavigateBarButton Previous { get; private set; }
    }

    /// <summary>
    /// The buttons of a NavigateBar in their order. Adding a button puts it on the bar; removing
    /// takes it off.
    /// </summary>
    public class NavigateBarButtonCollection : IEnumerable<NavigateBarButton>
    {
        private readonly List<NavigateBarButton> buttons = new List<NavigateBarButton>();
        private readonly NavigateBar owner;

        internal NavigateBarButtonCollection(NavigateBar owner)
        {
            this.owner = owner;
        }

        public int Count { get { return buttons.Count; } }

        public NavigateBarButton this[int index] { get { return buttons[index]; } }

        public void Add(NavigateBarButton button)
        {
            if (button == null || buttons.Contains(button))
            {
                return;
            }
            buttons.Add(button);
            owner.AddButton(button);
        }

        public void Remove(NavigateBarButton button)
        {
            if (buttons.Remove(button))
            {
                owner.DetachButton(button);
            }
        }

        public void RemoveAt(int index)
        {
            Remove(buttons[index]);
        }

        public bool Contains(NavigateBarButton button)
        {
            return buttons.Contains(button);
        }

        public int IndexOf(NavigateBarButton button)
        {
            return buttons.IndexOf(button);
        }

        /// <summary>Null when no button has this key.</summary>
        public NavigateBarButton FindByKey(string key)
        {
            return buttons.Find(b => string.Equals(b.Key, key, StringComparison.Ordinal));
        }

        public IEnumerator<NavigateBarButton> GetEnumerator()
        {
            return buttons.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return buttons.GetEnumerator();
        }
    }

    /// <summary>
    /// Outlook-style navigation pane: a caption with the selected button's name on top, the
    /// selected button's RelatedControl below it, the first DisplayedButtonCount buttons stacked at
    /// the bottom and the rest as small icons in the overflow strip under them.
    /// </summary>
    public class NavigateBar : Panel
    {
        public delegate void OnNavigateBarButtonSelectingEventHandler(NavigateBarButtonCancelEventArgs e);

        public event OnNavigateBarButtonSelectingEventHandler OnNavigateBarButtonSelecting;

        private const int CaptionHeight = 27;
        private readonly NavigateBarButtonCollection buttons;
        private NavigateBarColorTable colorTable = new NavigateBarColorTable();
        private NavigateBarButton selectedButton;
        private int buttonHeight = 32;
        private int overFlowPanelHeight = 32;
        private string settingsFileName = string.Empty;
        private string restoredSelectedKey;
        private readonly ToolTip overflowToolTip = new ToolTip();

        public NavigateBar()
        {
            buttons = new NavigateBarButtonCollection(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        [Browsable(false)]
        public NavigateBarButtonCollection NavigateBarButtons { get { return buttons; } }

        public NavigateBarColorTable NavigateBarColorTable
        {
            get { return AlwaysUseSystemColors ? NavigateBarColorTable.SystemColorsTable : colorTable; }
            set
            {
                colorTable = value ?? new NavigateBarColorTable();
                Invalidate(true);
            }
        }

        public bool AlwaysUseSystemColors { get; set; }

        /// <summary>Number of buttons shown full size; the rest go into the overflow strip.</summary>
        public int DisplayedButtonCount { get; set; }

        /// <summary>Kept in step with DisplayedButtonCount by the host while buttons come and go.</summary>
        public int NavigateBarDisplayedButtonCount { get; set; }

        public int NavigateBarButtonHeight
        {
            get { return buttonHeight; }
            set { buttonHeight = Math.Max(16, value); PerformLayout(); Invalidate(); }
        }

        public int OverFlowPanelHeight
        {
            get { return overFlowPanelHeight; }
            set { overFlowPanelHeight = Math.Max(16, value); PerformLayout(); Invalidate(); }
        }

        public int CollapsibleWidth { get; set; }

        public bool IsShowCollapsibleScreen { get; set; }

        /// <summary>When set, the selected button is stored in SettingsFileName and restored from it.</summary>
        public bool SaveAndRestoreSettings { get; set; }

        public string SettingsFileName
        {
            get { return settingsFileName; }
            set
            {
                settingsFileName = value ?? string.Empty;
                RestoreSettings();
            }
        }

        /// <summary>
        /// Selects the button and shows its RelatedControl without raising events.
        /// </summary>
        [Browsable(false)]
        public NavigateBarButton SelectedButton
        {
            get { return selectedButton; }
            set
            {
                if (selectedButton != null)
                {
                    selectedButton.IsSelected = false;
                }
                selectedButton = value;
                if (selectedButton != null)
                {
                    selectedButton.IsSelected = true;
                }
                ShowRelatedControl();
                PerformLayout();
                Invalidate(true);
            }
        }

        /// <summary>Takes the button at this index off the bar; it stays in NavigateBarButtons.</summary>
        public void RemoveButton(int index)
        {
            if (index < 0 || index >= buttons.Count)
            {
                return;
            }
            DetachButton(buttons[index]);
        }

        internal void AddButton(NavigateBarButton button)
        {
            button.Bar = this;
            if (!Controls.Contains(button))
            {
                Controls.Add(button);
            }
            if (button.RelatedControl != null && !Controls.Contains(button.RelatedControl))
            {
                button.RelatedControl.Visible = false;
                Controls.Add(button.RelatedControl);
            }
            if (selectedButton == null && restoredSelectedKey != null && button.Key == restoredSelectedKey)
            {
                SelectedButton = button;
            }
            PerformLayout();
            Invalidate();
        }

        internal void DetachButton(NavigateBarButton button)
        {
            Controls.Remove(button);
            if (button.RelatedControl != null)
            {
                Controls.Remove(button.RelatedControl);
            }
            if (selectedButton == button)
            {
                selectedButton = null;
            }
            PerformLayout();
            Invalidate();
        }

        /// <summary>
        /// A click on a button: the host may veto the selection, but the button's own Selected
        /// event is raised either way.
        /// </summary>
        internal void ButtonClicked(NavigateBarButton button)
        {
            if (!button.Enabled)
            {
                return;
            }
            NavigateBarButtonCancelEventArgs args = new NavigateBarButtonCancelEventArgs(button, selectedButton);
            OnNavigateBarButtonSelecting?.Invoke(args);
            if (!args.Cancel)
            {
                SelectedButton = button;
            }
            button.RaiseSelected();
        }

        private void ShowRelatedControl()
        {
            foreach (NavigateBarButton b in buttons)
            {
                if (b.RelatedControl != null)
                {
                    b.RelatedControl.Visible = b == selectedButton;
                }
            }
        }

        private List<NavigateBarButton> VisibleButtons()
        {
            List<NavigateBarButton> list = new List<NavigateBarButton>();
            foreach (NavigateBarButton b in buttons)
            {
                if (b.IsDisplayed && Controls.Contains(b))
                {
                    list.Add(b);
                }
            }
            return list;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            List<NavigateBarButton> visible = VisibleButtons();
            int shown = DisplayedButtonCount <= 0 ? visible.Count : Math.Min(DisplayedButtonCount, visible.Count);
            int bottom = ClientSize.Height - overFlowPanelHeight;
            for (int i = visible.Count - 1; i >= 0; i--)
            {
                NavigateBarButton b = visible[i];
                b.Dock = DockStyle.None;
                if (i < shown)
                {
                    b.Visible = true;
                    b.Bounds = new Rectangle(0, bottom - (shown - i) * buttonHeight, ClientSize.Width, buttonHeight);
                }
                else
                {
                    b.Visible = false;
                }
            }
            int contentTop = CaptionHeight;
            int contentBottom = bottom - shown * buttonHeight;
            foreach (NavigateBarButton b in buttons)
            {
                if (b.RelatedControl != null && Controls.Contains(b.RelatedControl))
                {
                    b.RelatedControl.Dock = DockStyle.None;
                    b.RelatedControl.Bounds = new Rectangle(0, contentTop, ClientSize.Width, Math.Max(0, contentBottom - contentTop));
                }
            }
            base.OnLayout(levent);
        }

        private List<NavigateBarButton> OverflowButtons()
        {
            List<NavigateBarButton> visible = VisibleButtons();
            int shown = DisplayedButtonCount <= 0 ? visible.Count : Math.Min(DisplayedButtonCount, visible.Count);
            return visible.GetRange(shown, visible.Count - shown);
        }

        private Rectangle OverflowIconBounds(int index)
        {
            int top = ClientSize.Height - overFlowPanelHeight;
            int size = Math.Min(24, overFlowPanelHeight - 4);
            int x = ClientSize.Width - (index + 1) * (size + 6);
            return new Rectangle(x, top + (overFlowPanelHeight - size) / 2, size, size);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            NavigateBarColorTable t = NavigateBarColorTable;
            Graphics g = e.Graphics;
            using (SolidBrush back = new SolidBrush(t.PanelBackgroundColor))
            {
                g.FillRectangle(back, ClientRectangle);
            }
            Rectangle caption = new Rectangle(0, 0, ClientSize.Width, CaptionHeight);
            if (caption.Width > 0)
            {
                using (LinearGradientBrush brush = new LinearGradientBrush(caption, t.CaptionBegin, t.CaptionEnd, LinearGradientMode.Vertical))
                {
                    g.FillRectangle(brush, caption);
                }
                string text = selectedButton == null ? string.Empty
                    : (selectedButton.IsShowCaptionDescription && !string.IsNullOrEmpty(selectedButton.CaptionDescription) ? selectedButton.CaptionDescription : selectedButton.Caption);
                using (Font font = new Font(Font.FontFamily, Font.Size + 2, FontStyle.Bold))
                {
                    TextRenderer.DrawText(g, text, font, Rectangle.Inflate(caption, -6, 0), t.CaptionTextColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
                }
            }
            Rectangle overflow = new Rectangle(0, ClientSize.Height - overFlowPanelHeight, ClientSize.Width, overFlowPanelHeight);
            if (overflow.Width > 0 && overflow.Height > 0)
            {
                NavigateBarButton.PaintGradient(g, overflow, t.ButtonNormalBegin, t.ButtonNormalMiddleBegin, t.ButtonNormalMiddleEnd, t.ButtonNormalEnd, t);
                List<NavigateBarButton> rest = OverflowButtons();
                for (int i = 0; i < rest.Count; i++)
                {
                    Image img = rest[i].IsSelected && rest[i].SelectedImage != null ? rest[i].SelectedImage : rest[i].Image;
                    if (img != null)
                    {
                        g.DrawImage(img, OverflowIconBounds(i));
                    }
                }
            }
            using (Pen border = new Pen(t.BorderColor))
            {
                g.DrawRectangle(border, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            List<NavigateBarButton> rest = OverflowButtons();
            for (int i = 0; i < rest.Count; i++)
            {
                if (OverflowIconBounds(i).Contains(e.Location))
                {
                    ButtonClicked(rest[i]);
                    return;
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            List<NavigateBarButton> rest = OverflowButtons();
            string tip = null;
            for (int i = 0; i < rest.Count; i++)
            {
                if (OverflowIconBounds(i).Contains(e.Location))
                {
                    tip = string.IsNullOrEmpty(rest[i].ToolTipText) ? rest[i].Caption : rest[i].ToolTipText;
                }
            }
            if (overflowToolTip.GetToolTip(this) != (tip ?? string.Empty))
            {
                overflowToolTip.SetToolTip(this, tip ?? string.Empty);
            }
        }

        private void RestoreSettings()
        {
            restoredSelectedKey = null;
            if (!SaveAndRestoreSettings || string.IsNullOrEmpty(settingsFileName) || !File.Exists(settingsFileName))
            {
                return;
            }
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(settingsFileName);
                XmlElement root = doc.DocumentElement;
                restoredSelectedKey = root.GetAttribute("SelectedButton");
                NavigateBarButton b = buttons.FindByKey(restoredSelectedKey);
                if (b != null && selectedButton == null)
                {
                    SelectedButton = b;
                }
            }
            catch (XmlException)
            {
                // an unreadable settings file is ignored and rewritten on exit
            }
        }

        private void SaveSettings()
        {
            if (!SaveAndRestoreSettings || string.IsNullOrEmpty(settingsFileName))
            {
                return;
            }
            try
            {
                XmlDocument doc = new XmlDocument();
                XmlElement root = doc.CreateElement("NavigateBar");
                root.SetAttribute("SelectedButton", selectedButton != null ? selectedButton.Key : string.Empty);
                doc.AppendChild(root);
                doc.Save(settingsFileName);
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (!RecreatingHandle)
            {
                SaveSettings();
            }
            base.OnHandleDestroyed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                overflowToolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
