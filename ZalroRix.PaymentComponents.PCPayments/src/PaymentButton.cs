/*
 * Wraps the payments area as one pluggable component: a navigation-bar button, a navigation panel
 * and a view panel, all built together in the constructor and handed to the host through getter
 * methods. The view is created first and passed to the navigation panel, which is then linked back
 * as the view's NavigatePanel, so the two controls reference each other. Toolbar, status bar,
 * menu, reload and close queries are forwarded straight to the view. Clicks in the navigation
 * panel reach the host as a single PaymentComponentSignalHandler event. The button properties that
 * the getters read back are the ones set in the constructor.
 */
using System;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Controls.NavigationPane;
using System.Drawing;

namespace ZalroRix.PaymentComponents.PCPayments
{
    public class PaymentButton : IPaymentComponent, IDisposable
    {
        /// <summary>
        /// Runs once, before the first instance is built or any static member is used, so the
        /// AssemblyFactory call happens before any constructor work.
        /// </summary>
        static PaymentButton()
        {
            AssemblyFactory.Instance.AssureAssemblyEvidenceForAppDomainFromCallingMethod();
        }
        /// <summary>
        /// Set once in the constructor: the button shows ctlNavigation as its related control, and
        /// ctlView is also exposed through the PaymentView property.
        /// </summary>
        private NavigateBarButton btn;
        private PaymentNavigation ctlNavigation;
        private PaymentView ctlView;

        /// <summary>
        /// Raised with PaymentControlClicked and a null payload for each navigation click, or with
        /// a list-refresh type and the long argument from the refresh handlers. Every raise is
        /// skipped while no one subscribes.
        /// </summary>
        public event PaymentComponentSignalHandler PaymentComponentSignalHandler;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mainBar"></param>
        public PaymentButton(NavigateBar mainBar)
        {
            btn = new NavigateBarButton(Strings.String168);

            // The view must exist before the navigation panel, because PaymentNavigation receives
            // it in its constructor. The next line completes the two-way reference.
            ctlView = new PaymentView();
            ctlNavigation = new PaymentNavigation(ctlView);
            ctlView.NavigatePanel = ctlNavigation;
            // Associates the navigation panel with the button; this is the same control that
            // GetNavigatePanel returns.
            btn.RelatedControl = ctlNavigation;

            // Each of these nine navigation events maps to a handler that raises the same
            // PaymentControlClicked signal, so the host cannot tell from the signal alone which
            // node was clicked.
            ctlNavigation.PendentClicked += new PendentEventHandler(ctlNavigation_PendentClicked);
            ctlNavigation.ArchiveClicked += new ArchivEventHandler(ctlNavigation_ArchiveClicked);
            ctlNavigation.StandingOrderClicked +=
                new StandingOrderEventHandler(ctlNavigation_StandingOrderClicked);
            ctlNavigation.EBillsClicked += new EBillsEventHandler(ctlNavigation_EBillsClicked);
            ctlNavigation.CurrencyClicked += new CurrencyEventHandler(ctlNavigation_CurrencyClicked);
            ctlNavigation.PlzOrtClicked += new PlzOrtEventHandler(ctlNavigation_PlzOrtClicked);
            ctlNavigation.BeneficiaryClicked +=
                new BeneficiaryEventHandler(ctlNavigation_BeneficiaryClicked);
            ctlNavigation.BookingTextClicked +=
                new BookingTextEventHandler(ctlNavigation_BookingTextClicked);
            ctlNavigation.ListenClicked += new ListenEventHandler(ctlNavigation_ListenClicked);

            btn.CaptionDescription = "";
            btn.Key = "PAYMENTS";
            // The same string is also returned by GetMenuCaption, so changing one without the
            // other makes the tooltip and the menu caption differ.
            btn.ToolTipText = Strings.IDS_STRING_1;
            btn.Image = Images.zahlungen_24x24;
            btn.MouseOverImage = Images.zahlungen_24x24;
            btn.SelectedImage = Images.zahlungen_24x24;
            btn.Cursor = Cursors.Hand;
            btn.Dock = DockStyle.Bottom;
            btn.IsSelected = false;
            btn.IsShowCaptionDescription = false;
            btn.IsShowCollapseScreenCaption = false;
            // Name copies Key, so it must be assigned after Key; a different key here changes both
            // GetNavigateButtonKey and the control name.
            btn.Name = btn.Key;
            btn.Size = new System.Drawing.Size(220, 32);
        }

        #region IPaymentComponent Members

        public object GetNavigateButton()
        {
            return btn;
        }

        public UserControl GetNavigatePanel()
        {
            return ctlNavigation;
        }

        public UserControl GetViewPanel()
        {
            return ctlView;
        }

		public ToolStrip GetToolStrip()
        {
            return ctlView.GetToolStrip();
        }

        public StatusStrip GetStatusStrip()
        {
            return ctlView.GetStatusStrip();
        }

        public void RemoveAllToolStrips(ToolStripPanel panel)
        {
            ctlView.RemoveAllToolStrips(panel);
        }

		public int GetMenuStripItemCount()
        {
            return ctlView.GetMenuStripItemCount();
        }

        public ToolStripMenuItem GetMenuStripItem(int index)
        {
            return ctlView.GetMenuStripItem(index);
        }

        public void RestoreMenuItem(ToolStripItem item)
        {
            ctlView.RestoreMenuItem(item);
        }

        public void ReloadComponent()
        {
            ctlView.ReloadComponent();
        }

        /// <summary>
        /// Empty body: calling it has no effect.
        /// </summary>
        public void PaintComponent()
        {
        }

        public string GetCaption()
        {
            return btn.Caption;
        }

        public string GetMenuCaption()
        {
            return Strings.IDS_STRING_1;
        }

        public string GetCaptionDescription()
        {
            return btn.CaptionDescription;
        }

        public string GetNavigateButtonKey()
        {
            return btn.Key;
        }

        public string GetNavigateButtonToolTipText()
        {
            return btn.ToolTipText;
        }

        public Bitmap GetNavigateButtonImage()
        {
            // Direct cast: it throws InvalidCastException if the button holds an Image that is not
            // a Bitmap. The same holds for the two getters below.
            return (Bitmap)btn.Image;
        }

        public Bitmap GetNavigateButtonMouseOverImage()
        {
            return (Bitmap)btn.MouseOverImage;
        }

        public Bitmap GetNavigateButtonSelectedImage()
        {
            return (Bitmap)btn.SelectedImage;
        }

        /// <summary>
        /// Empty body, like PaintComponent.
        /// </summary>
        public void Activate()
        {
        }

        public void Dispose()
        {
            // Cleanup is delegated to the shared helper, which receives this whole component; the
            // child controls are not disposed directly here.
            PaymentComponentHelper.DefaultDisposePCComponent(this);
        }

        /// <summary>
        /// die EBills downloaden
        /// </summary>
        public void DownloadEbiils()
        {
            // Does nothing unless the navigation, the view and the EBills container all exist. The
            // EBills node is selected before the download starts, so the navigation shows the
            // matching section.
            if (ctlNavigation != null && PaymentView != null && PaymentView.EBillsContainer != null)
            {
                ctlNavigation.SetEBillsNodeActive();

                PaymentView.EBillsContainer.DownloadEBills();
            }
        }

        public void NewAccountTransfer()
        {
            // Same guard pattern: every link of the chain down to PendentListPanel is checked
            // before the pendent node is selected and a new account transfer is added.
            if (ctlNavigation != null && PaymentView != null &&
                PaymentView.PendentContainer != null && PaymentView.PendentContainer.PendentListPanel != null)
            {
                ctlNavigation.SetPendentNodeActive();
                PaymentView.PendentContainer.PendentListPanel.AddAccountTransfer();
            }
        }

        #endregion

        #region INTERNERPROPERTY

        /// <summary>
        /// Same object as GetViewPanel, but typed as PaymentView so that callers can reach its
        /// containers.
        /// </summary>
        public PaymentView PaymentView
        {
            get
            {
                return this.ctlView;
            }
        }

        #endregion

        #region EVENT Methods

        /// <summary>
        /// Copying the event into a local is not done; the null check and the invoke read the field
        /// separately. The pattern repeats in every handler below.
        /// </summary>
        private void ctlNavigation_StandingOrderClicked()
        {
            if (PaymentComponentSignalHandler != null)
                PaymentComponentSignalHandler(PaymentComponentSignalType.PaymentControlClicked, null);
        }

        private void ctlNavigation_EBillsClicked()
        {
            if (PaymentComponentSignalHandler != null)
                PaymentComponentSignalHandler(PaymentComponentSignalType.PaymentControlClicked, null);
        }

        private void ctlNavigation_ArchiveClicked()
        {
            if (PaymentComponentSignalHandler != null)
                PaymentComponentSignalHandler(PaymentComponentSignalType.PaymentControlClicked, null);
        }

        private void ctlNavigation_PendentClicked()
        {
            if (PaymentComponentSignalHandler != null)
                PaymentComponentSignalHandler(PaymentComponentSignalType.PaymentControlClicked, null);
        }

        private void ctlNavigation_ListenClicked()
        {
            if (PaymentComponentSignalHandler != null)
                PaymentComponentSignalHandler(PaymentComponentSignalType.PaymentControlClicked, null);
        }

        private void ctlNavigation_CurrencyClicked()
        {
            if (PaymentComponentSignalHandler != null)
                PaymentComponentSignalHandler(PaymentComponentSignalType.PaymentControlClicked, null);
        }

        private void ctlNavigation_PlzOrtClicked()
        {
            if (PaymentComponentSignalHandler != null)
                PaymentComponentSignalHandler(PaymentComponentSignalType.PaymentControlClicked, null);
        }

        private void ctlNavigation_BeneficiaryClicked()
        {
            if (PaymentComponentSignalHandler != null)
                PaymentComponentSignalHandler(PaymentComponentSignalType.PaymentControlClicked, null);
        }

        private void ctlNavigation_BookingTextClicked()
        {
            if (PaymentComponentSignalHandler != null)
                PaymentComponentSignalHandler(PaymentComponentSignalType.PaymentControlClicked, null);
        }

        /// <summary>
        /// Unlike the click handlers, these two pass their long argument along as the payload,
        /// tagged ArchivListRefresh or PendentListRefresh.
        /// </summary>
        private void ctlNavigation_RefreshArchive(long lDSN)
        {
            if (PaymentComponentSignalHandler != null)
                PaymentComponentSignalHandler(PaymentComponentSignalType.ArchivListRefresh, lDSN);
        }
        private void ctlNavigation_RefreshPendent(long lDSN)
        {
            if (PaymentComponentSignalHandler != null)
                PaymentComponentSignalHandler(PaymentComponentSignalType.PendentListRefresh, lDSN);
        }

        /// <summary>
        /// The decision comes entirely from the view; this component adds no checks of its own.
        /// </summary>
        public bool ApplicationCloseSignal()
        {
            return ctlView.ApplicationCloseSignal();
        }


        #endregion

        #region IZalroRixComponent Members


        /// <summary>
        /// Only CTRLP_PRESSED has an effect: it forwards to the view's F8Pressed. Any other command
        /// is ignored, and the result is 0 in both cases.
        /// </summary>
        public int ProcessCommand(PaymentComponentCommandType cmd)
        {
            if (cmd == PaymentComponentCommandType.CTRLP_PRESSED)
            {
                ctlView.F8Pressed();
                return 0;
            }

            return 0;
        }
        #endregion
    }
}
