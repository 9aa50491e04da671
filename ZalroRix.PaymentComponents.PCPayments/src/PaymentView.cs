/*
 * Stacks nine payment containers that fill the client area and shows one at a time through the
 * Show* methods. A navigation panel, assigned from outside, decides which container answers menu
 * and tool strip requests by the name of its selected node. The view also listens on the static
 * EventCenter for transfer start and stop, account transfer requests and pain.002 imports, and it
 * drops those subscriptions in Dispose. Events from the containers come back into the view:
 * pending and archive changes rewrite the clickable count labels in the status strip, and requests
 * from the beneficiary and archive containers move the user to the pending list. NavigatePanel
 * must be set before the routing methods, F8Pressed or the account transfer handler run.
 */
namespace ZalroRix.PaymentComponents.PCPayments
{
    using ZalroRix.PaymentComponents.PCPayments;
    using ZalroRix.PaymentComponents.PCPayments.Classes;
    using ZalroRix.PaymentComponents.PCPayments.Controls;
    using ZalroRix.PaymentComponents.PCPayments.Forms;
    using Sellaza.BonjourConnector;
    using Sellaza.Welletro.Common.Constants;
    using Sellaza.Welletro.DocumentHandler;
    using ZalroRix.Shared.Core;
    using ZalroRix.Shared.Core.Log;
    using ZalroRix.Shared.DAL.DalUserData;
    using ZalroRix.Shared.FinancialBusinessFunctions;
    using ZalroRix.Shared.GUI;
    using ZalroRix.Shared.GUI.Controls.NavigationPane;
    using ZalroRix.Shared.Printing;
    using ZalroRix.Shared.QRCoder;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using FileFormat = Sellaza.Welletro.Common.Constants.FileFormat;

    /// <summary>
    /// Hosts every payment-area container in one view, fills each to the whole client area and
    /// shows one at a time. It also routes menu and tool strip requests to the container behind the
    /// selected navigation node, and drives the shared status strip.
    /// </summary>
    [ToolboxItem(false)]
    public class PaymentView : UserControl
    {
        /// <summary>
        /// Like every container field here, this is created in InitializeComponent, so none of them
        /// is null once the constructor has run.
        /// </summary>
        private BeneficiaryContainer beneficiaryContainer1;
        private BookingTextContainer bookingTextContainer1;
        private ArchivContainer archivContainer1;
        /// <summary>
        /// Designer component container. Dispose releases it when it is not null.
        /// </summary>
        private IContainer components = null;
        private CurrencyContainer currencyContainer1;
        private EBillsContainer eBillsContainer1;
        /// <summary>
        /// InitializeComponent reads the show-help flag for each container and for the status strip
        /// from the resources.
        /// </summary>
        private HelpProvider helpProvider;
        private PaymentListContainer paymentListContainer11;
        private PendentContainer pendentContainer1;
        private PlzOrtContainer plzOrtContainer1;
        private StandingOrdersContainer standingOrdersContainer1;
        /// <summary>
        /// Marquee-style bar that is visible only between the transfer start and stop events.
        /// </summary>
        private ToolStripProgressBar progressBar1;
        /// <summary>
        /// Public, so hosts can reach the strip directly. GetStatusStrip returns this same
        /// instance, and RemoveAllToolStrips takes it off a panel.
        /// </summary>
        public StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        /// <summary>
        /// Archive summary label. Its text is written by archivContainer1_ArchiveChanged, and a
        /// click on it selects the archive node.
        /// </summary>
        private ToolStripStatusLabel tsArchiveCount;
        /// <summary>
        /// The label text is written by pendentContainer1_BonjourState.
        /// </summary>
        private ToolStripStatusLabel tsBonjourState;
        /// <summary>
        /// Shown together with the progress bar while a transfer runs.
        /// </summary>
        private ToolStripStatusLabel tsLabel;
        /// <summary>
        /// Pending summary label. Its text is written by pendentContainer1_PendingChanged, and a
        /// click on it selects the pending node.
        /// </summary>
        private ToolStripStatusLabel tsPendingCount;
        /// <summary>
        /// Not created here; a host assigns it through NavigatePanel. The routing methods,
        /// F8Pressed and eventCenter_AccountTransfer read it without a null check, so it must be
        /// set before any of them runs.
        /// </summary>
        private PaymentNavigation navigatePanel;

        public PaymentNavigation NavigatePanel
        {
            get => navigatePanel;
            set => navigatePanel = value;
        }

        public EBillsContainer EBillsContainer => eBillsContainer1;

        /// <summary>
        /// InitializeComponent must run first, because every line after it uses container fields
        /// that only exist once it has created them.
        /// </summary>
        public PaymentView()
        {
            InitializeComponent();
            // These handlers are on the static EventCenter, so the events can reach this instance
            // from anywhere in the application.
            EventCenter.TransferStarted += new EventCenter.TransferStartedHandler(eventCenter_TransferStarted);
            EventCenter.TransferStopped += new EventCenter.TransferStoppedHandler(eventCenter_TransferStopped);

            // These two handlers are internal. Dispose removes all four subscriptions made here.
            EventCenter.AccountTransfer += new EventCenter.AccountTransferHandler(eventCenter_AccountTransfer);
            EventCenter.ImportPain002Files += new EventCenter.ImportPain002Handler(eventCenter_ImportPain002Handler);

            // Fill docking lets whichever container is currently visible take the whole area above
            // the status strip.
            pendentContainer1.Dock = DockStyle.Fill;
            archivContainer1.Dock = DockStyle.Fill;
            standingOrdersContainer1.Dock = DockStyle.Fill;
            eBillsContainer1.Dock = DockStyle.Fill;

            currencyContainer1.Dock = DockStyle.Fill;
            plzOrtContainer1.Dock = DockStyle.Fill;
            beneficiaryContainer1.Dock = DockStyle.Fill;
            paymentListContainer11.Dock = DockStyle.Fill;
            bookingTextContainer1.Dock = DockStyle.Fill;

            // Only the archive is hidden here. The Show* methods then set the visibility of all
            // containers together.
            archivContainer1.Visible = false;
        }

        public PendentContainer PendentContainer => pendentContainer1;

        /// <summary>
        /// An item whose tag matches no case is left untouched. Standing-order items carry the
        /// single tag "StandingOrder", which serves both standing-order lists.
        /// </summary>
        public void RestoreMenuItem(ToolStripItem item)
        {
            // Tag values use the same names as the navigation nodes, so each menu item goes back
            // to the container that gave it out.
            string tag = item.Tag.ToString();
            if (tag != null)
            {
                switch (tag)
                {
                    case "Archiv":
                        archivContainer1.RestoreMenuItem(item);
                        return;

                    case "Pendent":
                        pendentContainer1.RestoreMenuItem(item);
                        return;

                    case "StandingOrder":
                        standingOrdersContainer1.RestoreMenuItem(item);
                        return;

                    case "PaymentList":
                        paymentListContainer11.RestoreMenuItem(item);
                        return;

                    case "Currency":
                        currencyContainer1.RestoreMenuItem(item);
                        return;

                    case "PlzOrt":
                        plzOrtContainer1.RestoreMenuItem(item);
                        return;

                    case "Beneficiary":
                        beneficiaryContainer1.RestoreMenuItem(item);
                        return;

                    case "EBills":
                        eBillsContainer1.RestoreMenuItem(item);
                        return;

                    case "BookingText":
                        bookingTextContainer1.RestoreMenuItem(item);
                        return;
                }
            }
        }

        /// <summary>
        /// Routed by the selected navigation node's name. Any other node name, including "Pendent",
        /// falls through to the pending container. With no node selected the count is 0.
        /// </summary>
        public int GetMenuStripItemCount()
        {
            // TreeNode.Name is the node's key, so the routing matches keys and not the text the
            // user sees.
            if (navigatePanel.TvPayment.SelectedNode != null)
            {
                switch (navigatePanel.TvPayment.SelectedNode.Name)
                {
                    case "Currency":
                        return currencyContainer1.GetMenuStripItemCount();

                    case "PlzOrt":
                        return plzOrtContainer1.GetMenuStripItemCount();

                    case "Beneficiary":
                        return beneficiaryContainer1.GetMenuStripItemCount();

                    case "EBills":
                        return eBillsContainer1.GetMenuStripItemCount();

                    case "Archiv":
                        return archivContainer1.GetMenuStripItemCount();

                    case "PaymentList":
                        return paymentListContainer11.GetMenuStripItemCount();

                    case "BookingText":
                        return bookingTextContainer1.GetMenuStripItemCount();

                    // Both standing-order nodes share one container. IsActiveList, set by the
                    // Show* methods, tells the two lists apart.
                    case "ActiveStandingOrders":
                    case "InactiveStandingOrders":
                        return standingOrdersContainer1.GetMenuStripItemCount();
                }
                // Fallback for every node name not listed above, so the pending menu is the
                // default.
                return pendentContainer1.GetMenuStripItemCount();
            }
            // Returning 0 means callers that loop up to the count fetch no items at all.
            return 0;
        }

        /// <summary>
        /// Uses the same routing as GetMenuStripItemCount, so an index taken from that count goes
        /// to the same container.
        /// </summary>
        public ToolStripMenuItem GetMenuStripItem(int index)
        {
            // The index is passed on unchecked. Its valid range is whatever the chosen container
            // accepts.
            if (navigatePanel.TvPayment.SelectedNode != null)
            {
                switch (navigatePanel.TvPayment.SelectedNode.Name)
                {
                    case "Currency":
                        return currencyContainer1.GetMenuStripItem(index);

                    case "PlzOrt":
                        return plzOrtContainer1.GetMenuStripItem(index);

                    case "Beneficiary":
                        return beneficiaryContainer1.GetMenuStripItem(index);

                    case "EBills":
                        return eBillsContainer1.GetMenuStripItem(index);

                    case "Archiv":
                        return archivContainer1.GetMenuStripItem(index);

                    case "PaymentList":
                        return paymentListContainer11.GetMenuStripItem(index);

                    case "BookingText":
                        return bookingTextContainer1.GetMenuStripItem(index);

                    case "ActiveStandingOrders":
                    case "InactiveStandingOrders":
                        return standingOrdersContainer1.GetMenuStripItem(index);
                }
                // Same fallback as the count, so "Pendent" and any unknown node both reach the
                // pending container.
                return pendentContainer1.GetMenuStripItem(index);
            }
            // No selected node means there are no items, which matches the count of 0.
            return null;
        }

        /// <summary>
        /// Unlike the menu routing, this has no fallback: a node name not listed here returns null.
        /// </summary>
        public ToolStrip GetToolStrip()
        {
            // For example, with the root node "Node0" selected this returns null, while the menu
            // routing still reports the pending container's items.
            if (navigatePanel.TvPayment.SelectedNode != null)
            {
                switch (navigatePanel.TvPayment.SelectedNode.Name)
                {
                    case "Archiv":
                        return archivContainer1.GetToolStrip();

                    case "Pendent":
                        return pendentContainer1.GetToolStrip();

                    case "Currency":
                        return currencyContainer1.GetToolStrip();

                    case "PlzOrt":
                        return plzOrtContainer1.GetToolStrip();

                    case "Beneficiary":
                        return beneficiaryContainer1.GetToolStrip();

                    case "PaymentList":
                        return paymentListContainer11.GetToolStrip();

                    case "EBills":
                        return eBillsContainer1.GetToolStrip();

                    case "BookingText":
                        return bookingTextContainer1.GetToolStrip();

                    case "ActiveStandingOrders":
                    case "InactiveStandingOrders":
                        return standingOrdersContainer1.GetToolStrip();
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the same strip as the public statusStrip1 field.
        /// </summary>
        public StatusStrip GetStatusStrip() => statusStrip1;

        /// <summary>
        /// Takes the status strip and every container's tool strips off the panel, whichever view
        /// is visible.
        /// </summary>
        public void RemoveAllToolStrips(ToolStripPanel panel)
        {
            // The status strip is removed first. After that, each container decides which of its
            // own strips it removes from the panel.
            panel.Controls.Remove(statusStrip1);
            archivContainer1.RemoveAllToolStrips(panel);
            pendentContainer1.RemoveAllToolStrips(panel);
            standingOrdersContainer1.RemoveAllToolStrips(panel);
            currencyContainer1.RemoveAllToolStrips(panel);
            plzOrtContainer1.RemoveAllToolStrips(panel);
            beneficiaryContainer1.RemoveAllToolStrips(panel);
            paymentListContainer11.RemoveAllToolStrips(panel);
            eBillsContainer1.RemoveAllToolStrips(panel);
            bookingTextContainer1.RemoveAllToolStrips(panel);
        }

        /// <summary>
        /// Each Show* method sets all nine containers, so exactly one stays visible. A new
        /// container needs a line in every one of them.
        /// </summary>
        public void ShowPendentView()
        {
            pendentContainer1.Visible = true;
            archivContainer1.Visible = false;
            standingOrdersContainer1.Visible = false;
            eBillsContainer1.Visible = false;
            currencyContainer1.Visible = false;
            plzOrtContainer1.Visible = false;
            beneficiaryContainer1.Visible = false;
            paymentListContainer11.Visible = false;
            bookingTextContainer1.Visible = false;
        }

        /// <summary>
        /// Same pattern as ShowPendentView, with the payment list as the visible container.
        /// </summary>
        public void ShowPaymentListView()
        {
            paymentListContainer11.Visible = true;
            pendentContainer1.Visible = false;
            archivContainer1.Visible = false;
            standingOrdersContainer1.Visible = false;
            eBillsContainer1.Visible = false;
            currencyContainer1.Visible = false;
            plzOrtContainer1.Visible = false;
            beneficiaryContainer1.Visible = false;
            bookingTextContainer1.Visible = false;
        }

        /// <summary>
        /// Unlike the standing-order views, this method and the other plain Show* methods load no
        /// data. The container shows whatever it loaded last.
        /// </summary>
        public void ShowArchiveView()
        {
            pendentContainer1.Visible = false;
            archivContainer1.Visible = true;
            standingOrdersContainer1.Visible = false;
            currencyContainer1.Visible = false;
            eBillsContainer1.Visible = false;
            plzOrtContainer1.Visible = false;
            beneficiaryContainer1.Visible = false;
            paymentListContainer11.Visible = false;
            bookingTextContainer1.Visible = false;
        }

        /// <summary>
        /// E-bills are shown here even when neither e-payment feature is enabled; only
        /// ReloadComponent checks those features.
        /// </summary>
        public void ShowEBillsView()
        {
            pendentContainer1.Visible = false;
            archivContainer1.Visible = false;
            standingOrdersContainer1.Visible = false;
            currencyContainer1.Visible = false;
            eBillsContainer1.Visible = true;
            plzOrtContainer1.Visible = false;
            beneficiaryContainer1.Visible = false;
            paymentListContainer11.Visible = false;
            bookingTextContainer1.Visible = false;
        }

        public void ShowActiveStandingOrders()
        {
            pendentContainer1.Visible = false;
            archivContainer1.Visible = false;
            // IsActiveList must be set before RefreshList, so the list loads the active set rather
            // than the previous one.
            standingOrdersContainer1.IsActiveList = true;
            standingOrdersContainer1.Visible = true;
            // RefreshList runs after Visible is set, so the reload happens with the container
            // already on screen.
            standingOrdersContainer1.StandingOrderListPanel.RefreshList();
            // Guid.Empty is passed here, so the generated-payment history refreshes without a
            // specific standing order.
            standingOrdersContainer1.GeneratedPaymentPanel.RefreshHistory(Guid.Empty);
            eBillsContainer1.Visible = false;
            currencyContainer1.Visible = false;
            plzOrtContainer1.Visible = false;
            beneficiaryContainer1.Visible = false;
            paymentListContainer11.Visible = false;
            bookingTextContainer1.Visible = false;
        }

        public void ShowInactiveStandingOrders()
        {
            pendentContainer1.Visible = false;
            archivContainer1.Visible = false;
            // Same order as for active orders: switch the list mode first, then refresh.
            standingOrdersContainer1.IsActiveList = false;
            standingOrdersContainer1.Visible = true;
            // Uses the same list panel as the active view, now with IsActiveList false.
            standingOrdersContainer1.StandingOrderListPanel.RefreshList();
            standingOrdersContainer1.GeneratedPaymentPanel.RefreshHistory(Guid.Empty);
            eBillsContainer1.Visible = false;
            currencyContainer1.Visible = false;
            plzOrtContainer1.Visible = false;
            beneficiaryContainer1.Visible = false;
            paymentListContainer11.Visible = false;
            bookingTextContainer1.Visible = false;
        }

        /// <summary>
        /// Only the visibility changes. The currency list keeps whatever it loaded last, and
        /// ReloadComponent does not reload it either.
        /// </summary>
        public void ShowCurrencyView()
        {
            pendentContainer1.Visible = false;
            archivContainer1.Visible = false;
            standingOrdersContainer1.Visible = false;
            eBillsContainer1.Visible = false;
            currencyContainer1.Visible = true;
            plzOrtContainer1.Visible = false;
            beneficiaryContainer1.Visible = false;
            paymentListContainer11.Visible = false;
            bookingTextContainer1.Visible = false;
        }

        /// <summary>
        /// Only the visibility changes. Like the currency container, the PlzOrt container is not
        /// reloaded by ReloadComponent.
        /// </summary>
        public void ShowPlzOrtView()
        {
            pendentContainer1.Visible = false;
            archivContainer1.Visible = false;
            standingOrdersContainer1.Visible = false;
            eBillsContainer1.Visible = false;
            currencyContainer1.Visible = false;
            plzOrtContainer1.Visible = true;
            beneficiaryContainer1.Visible = false;
            paymentListContainer11.Visible = false;
            bookingTextContainer1.Visible = false;
        }

        public void ShowBookingTextView()
        {
            pendentContainer1.Visible = false;
            archivContainer1.Visible = false;
            standingOrdersContainer1.Visible = false;
            eBillsContainer1.Visible = false;
            currencyContainer1.Visible = false;
            plzOrtContainer1.Visible = false;
            beneficiaryContainer1.Visible = false;
            paymentListContainer11.Visible = false;
            bookingTextContainer1.Visible = true;
        }

        public void ShowBeneficiaryView()
        {
            pendentContainer1.Visible = false;
            archivContainer1.Visible = false;
            standingOrdersContainer1.Visible = false;
            eBillsContainer1.Visible = false;
            currencyContainer1.Visible = false;
            plzOrtContainer1.Visible = false;
            beneficiaryContainer1.Visible = true;
            paymentListContainer11.Visible = false;
            bookingTextContainer1.Visible = false;
        }

        /// <summary>
        /// Reloads every list, not only the visible one, so switching views afterwards shows
        /// current data.
        /// </summary>
        public void ReloadComponent()
        {
            // The pending container reloads itself as a whole. The other containers are told to
            // refresh their lists with Guid.Empty, and the currency and PlzOrt containers are not
            // reloaded here.
            pendentContainer1.ReloadComponent();
            // The archive refresh goes through its list panel rather than through the container's
            // own RefreshList.
            archivContainer1.ArchivListPanel.RefreshList(Guid.Empty);
            // The e-bill list is refreshed only when at least one of the two e-payment features is
            // enabled.
            if (UserContext.Instance.IsEnabled(Feature.EPAEMENT_CC) || UserContext.Instance.IsEnabled(Feature.EPAEMENT_PC))
            { 
                eBillsContainer1.RefreshList(Guid.Empty);
            }
            
            paymentListContainer11.RefreshList(Guid.Empty);
            standingOrdersContainer1.RefreshList(Guid.Empty);

            // RefreshList takes an object, so these two calls pass a boxed int and a boxed Guid.
            // Both calls are made, in this order.
            beneficiaryContainer1.RefreshList(0);
            beneficiaryContainer1.RefreshList(Guid.Empty);
            bookingTextContainer1.RefreshList(Guid.Empty);
        }

        /// <summary>
        /// Refreshes only the archive list and passes paymentId through unchanged; elsewhere
        /// Guid.Empty is passed when no specific payment is meant.
        /// </summary>
        public void RefreshArchive(Guid paymentId)
        {
            archivContainer1.ArchivListPanel.RefreshList(paymentId);
        }

        /// <summary>
        /// Goes straight to the pending list panel, unlike anyContainer_PendentUpdated, which calls
        /// the container's RefreshList.
        /// </summary>
        public void RefreshPendent(Guid paymentId)
        {
            pendentContainer1.PendentListPanel.RefreshList(paymentId);
        }

        /// <summary>
        /// F8 goes to standing orders only while that container is visible. From any other view,
        /// including the archive, it switches to the pending list.
        /// </summary>
        public void F8Pressed()
        {
            // The navigation node is activated before the container handles the key, so the menus
            // and tool strip already route to the container that reacts to it.
            if (standingOrdersContainer1.Visible)
            {
                navigatePanel.ActivateStandingOrderList();
                standingOrdersContainer1.F8Pressed();
            }
            else
            {
                navigatePanel.ActivatePendings();
                pendentContainer1.F8Pressed();
            }
        }

        /// <summary>
        /// While a transfer runs, the marquee bar and label are shown. The count labels are
        /// disabled, so their Click handlers cannot navigate away.
        /// </summary>
        private void eventCenter_TransferStarted()
        {
            tsLabel.Visible = true;
            progressBar1.Visible = true;
            tsArchiveCount.Enabled = false;
            tsPendingCount.Enabled = false;
        }

        /// <summary>
        /// Reverses every change made in eventCenter_TransferStarted.
        /// </summary>
        private void eventCenter_TransferStopped()
        {
            tsLabel.Visible = false;
            progressBar1.Visible = false;
            tsArchiveCount.Enabled = true;
            tsPendingCount.Enabled = true;
        }


        /// <summary>
        /// Raised by the beneficiary container. It only changes the navigation and leaves the
        /// pending list's content as it is.
        /// </summary>
        private void beneficiaryContainer1_SwitchToPending()
        {
            NavigatePanel.ActivatePendings();
        }

        /// <summary>
        /// Navigation switches to the pending list first. Then a new payment for beneficiaryID is
        /// started there, so it opens in the view the user now sees.
        /// </summary>
        private void beneficiaryContainer1_AddNewPayment(Guid beneficiaryID)
        {
            NavigatePanel.ActivatePendings();
            pendentContainer1.AddNewPayment(beneficiaryID);
        }


        /// <summary>
        /// In the wiring shown in InitializeComponent, only the archive container raises this,
        /// through its PendentUpdated event.
        /// </summary>
        private void anyContainer_PendentUpdated()
        {
            pendentContainer1.RefreshList(Guid.Empty);
        }

        /// <summary>
        /// Passes lDSN unchanged to the archive container's RefreshList.
        /// </summary>
        private void pendentContainer1_ArchiveUpdated(Guid lDSN)
        {
            archivContainer1.RefreshList(lDSN);
        }

        /// <summary>
        /// Both containers are asked even when the first one refuses, so each can react to the
        /// close. Any refusal returns false.
        /// </summary>
        public bool ApplicationCloseSignal()
        {
            // Starts as true, so the application may close when neither container refuses.
            bool result = true;

            if (!this.currencyContainer1.ApplicationCloseSignal())
            {
                result = false;
            }

            // Checked second, so the currency container has already been asked even when this one
            // refuses.
            if (pendentContainer1 != null && !pendentContainer1.ApplicationCloseSignal())
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Takes the same steps as the non-standing-order branch of F8Pressed: activate the pending
        /// node, then let the pending container handle F8.
        /// </summary>
        private void archivContainer1_F8Pressed()
        {
            NavigatePanel.ActivatePendings();
            pendentContainer1.F8Pressed();
        }

        /// <summary>
        /// The label is disabled while a transfer runs, so this click cannot fire during one.
        /// </summary>
        private void tsPendingCount_Click(object sender, EventArgs e)
        {
            NavigatePanel.ActivatePendings();
        }

        /// <summary>
        /// Like the pending label, this is disabled during a transfer, so the user cannot switch to
        /// the archive mid-transfer through it.
        /// </summary>
        private void tsArchiveCount_Click(object sender, EventArgs e)
        {
            NavigatePanel.ActivateArchive();
        }

        /// <summary>
        /// With more than one selected row, the label shows the selected amount and count next to
        /// the totals, for example 3 of 10 payments. With 0 or 1 selected, only the total amount
        /// and count appear.
        /// </summary>
        private void pendentContainer1_PendingChanged(int count, decimal amount, int selCount, decimal selAmount)
        {
            // The format arguments go in as {0} selAmount, {1} amount, {2} selCount and {3} count.
            // For 3 of 10 payments selected, worth 150 out of 900, that is 150, 900, 3, 10. With
            // selCount 1, the short text gets only 900 and 10.
            if (selCount > 1)
            {
                tsPendingCount.Text = string.Format(global::ZalroRix.PaymentComponents.PCPayments.Strings.String224, new object[] { selAmount, amount, selCount, count });
            }
            else
            {
                tsPendingCount.Text = string.Format(global::ZalroRix.PaymentComponents.PCPayments.Strings.String180, amount, count);
            }
            // Every report leaves the label visible, whatever its state was before.
            tsPendingCount.Visible = true;
        }

        /// <summary>
        /// Same rule as the pending label, with the archive text used when no multiple selection
        /// exists.
        /// </summary>
        private void archivContainer1_ArchiveChanged(int count, decimal amount, int selCount, decimal selAmount)
        {
            // Same argument order as the pending label, so both use the String224 text.
            if (selCount > 1)
            {
                tsArchiveCount.Text = string.Format(global::ZalroRix.PaymentComponents.PCPayments.Strings.String224, new object[] { selAmount, amount, selCount, count });
            }
            else
            {
                tsArchiveCount.Text = string.Format(global::ZalroRix.PaymentComponents.PCPayments.Strings.String181, amount, count);
            }
            tsArchiveCount.Visible = true;
        }

        private void pendentContainer1_BonjourState(DeviceListener.enumConnectionState state)
        {
            // Shows the enum member name as the label text.
            tsBonjourState.Text = state.ToString();
        }

        /// <summary>
        /// An empty id opens the transfer dialog with no account filled in. Otherwise the account's
        /// number and currency are filled in ahead of time.
        /// </summary>
        internal void eventCenter_AccountTransfer(Guid id)
        {
            // Used only in the branch with a non-empty id, where GetAccount replaces it.
            Account account = new Account();
            DlgAccountTransfer accountTransferForm;

            if (!id.Equals(Guid.Empty))
            {
                // Loaded by id through KindOfDB.PaymentTransaction.
                account = Account.GetAccount(KindOfDB.PaymentTransaction, id);
                // Only the account number and currency differ from the empty-id call below. All
                // other arguments are the same in both branches.
                accountTransferForm = new DlgAccountTransfer(account.Number, "", 0, account.Currency, false, Guid.Empty);
            }
            else
            {
                accountTransferForm = new DlgAccountTransfer("", "", 0, "", false, Guid.Empty);
            }

            // Only a confirmed dialog changes anything. On cancel, the view and the pending list
            // stay as they are.
            if (accountTransferForm.ShowDialog() == DialogResult.OK)
            {
                // Pending listeners are told first. Then the payments button is clicked and the
                // pending node is selected, which brings the user to the list with the new
                // transfer.
                EventCenter.FirePendingPaymentsChanged(Guid.Empty);

                // UserContext holds the navigate bar under a broader type, so it is cast here. The
                // cast throws if it holds a different kind of object.
                ZalroRix.Shared.GUI.Controls.NavigationPane.NavigateBar navigateBar = (ZalroRix.Shared.GUI.Controls.NavigationPane.NavigateBar)UserContext.Instance.NavigateBar;
                // FindByKey finds the button by its key "PAYMENTS", and PerformClick raises its
                // click as if the user had pressed it. This happens before the pending node is
                // selected.
                navigateBar.NavigateBarButtons.FindByKey("PAYMENTS").PerformClick();
                // The pending node is reached through the "Node0" root by key. A renamed node
                // would make this lookup fail.
                navigatePanel.TvPayment.SelectedNode = navigatePanel.TvPayment.Nodes["Node0"].Nodes["Pendent"];
            }
        }

        /// <summary>
        /// Only files detected as pain.002 are handed on to be saved. When the bag has no file
        /// list, nothing is saved.
        /// </summary>
        internal void eventCenter_ImportPain002Handler(object responseBag, string valnerelClearingNo, IntPtr parentForm, bool showMessage)
        {
            // Gathers only the files kept as pain.002, and it may end up empty.
            List<RawFileInfo> listRaw = new List<RawFileInfo>();
            // responseBag arrives as object and is cast here, so anything other than a
            // CommonResponseBag throws InvalidCastException.
            if (((CommonResponseBag)responseBag).ListRawFileInfo != null)
            {
                foreach (RawFileInfo rawFileInfo in ((CommonResponseBag)responseBag).ListRawFileInfo)
                {
                    // When type detection throws, the error is logged and the file is judged by
                    // this default-constructed FileType. It is kept only if that Format equals
                    // PAIN002.
                    FileChecker.FileType fileType = new FileChecker.FileType();
                    // Wraps the file's bytes so the reader factory can inspect them in memory.
                    System.IO.MemoryStream stream = new System.IO.MemoryStream(rawFileInfo.FileContent);
                    try
                    {
                        fileType = Sellaza.Welletro.DocumentHandler.DocReaderImpl.ReaderFactory.GetFileType(stream, null);
                    }
                    catch (Exception ex)
                    {
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.APPLOG, ex);
                    }
                    // For example, out of three files where only one is detected as PAIN002, only
                    // that one is added.
                    if (fileType.Format == FileFormat.PAIN002)
                    {
                        listRaw.Add(rawFileInfo);
                    }
                }

                int countPain002 = 0;
                // SavePain002 takes the list by ref and reports a count through countPain002. It
                // is called even when no file was detected as pain.002.
                DtaProtocol.SavePain002(ref listRaw, out countPain002);
            }
        }


        /// <summary>
        /// Disposing removes the handlers for the transfer start and stop events from the static
        /// EventCenter.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                // All four subscriptions made in the constructor are removed here, so the static
                // EventCenter drops its delegates to this view and raises nothing into it after
                // disposal.
                EventCenter.TransferStarted -= new EventCenter.TransferStartedHandler(eventCenter_TransferStarted);
                EventCenter.TransferStopped -= new EventCenter.TransferStoppedHandler(eventCenter_TransferStopped);
                EventCenter.AccountTransfer -= new EventCenter.AccountTransferHandler(eventCenter_AccountTransfer);
                EventCenter.ImportPain002Files -= new EventCenter.ImportPain002Handler(eventCenter_ImportPain002Handler);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the status strip items and the nine containers, applies their layout and
        /// show-help values from the resources, and wires the container events to the private
        /// handlers above. All containers and the status strip are then added to Controls. The
        /// standing-orders container gets no event handlers here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PaymentView));
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsPendingCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsArchiveCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsBonjourState = new System.Windows.Forms.ToolStripStatusLabel();
            this.progressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.bookingTextContainer1 = new ZalroRix.PaymentComponents.PCPayments.Controls.BookingTextContainer();
            this.eBillsContainer1 = new ZalroRix.PaymentComponents.PCPayments.Controls.EBillsContainer();
            this.paymentListContainer11 = new ZalroRix.PaymentComponents.PCPayments.Controls.PaymentListContainer();
            this.beneficiaryContainer1 = new ZalroRix.PaymentComponents.PCPayments.Controls.BeneficiaryContainer();
            this.plzOrtContainer1 = new ZalroRix.PaymentComponents.PCPayments.Controls.PlzOrtContainer();
            this.currencyContainer1 = new ZalroRix.PaymentComponents.PCPayments.Controls.CurrencyContainer();
            this.archivContainer1 = new ZalroRix.PaymentComponents.PCPayments.Controls.ArchivContainer();
            this.pendentContainer1 = new ZalroRix.PaymentComponents.PCPayments.Controls.PendentContainer();
            this.standingOrdersContainer1 = new ZalroRix.PaymentComponents.PCPayments.Controls.StandingOrdersContainer();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.tsPendingCount,
            this.tsArchiveCount,
            this.tsLabel,
            this.tsBonjourState,
            this.progressBar1});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            this.helpProvider.SetShowHelp(this.statusStrip1, ((bool)(resources.GetObject("statusStrip1.ShowHelp"))));
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            this.toolStripStatusLabel1.Spring = true;
            // 
            // tsPendingCount
            // 
            this.tsPendingCount.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top)
                        | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right)
                        | System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
            this.tsPendingCount.BorderStyle = System.Windows.Forms.Border3DStyle.RaisedInner;
            this.tsPendingCount.Image = global::ZalroRix.Shared.Core.Images.pendenteZahlung;
            resources.ApplyResources(this.tsPendingCount, "tsPendingCount");
            this.tsPendingCount.Name = "tsPendingCount";
            this.tsPendingCount.Click += new System.EventHandler(this.tsPendingCount_Click);
            // 
            // tsArchiveCount
            // 
            this.tsArchiveCount.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top)
                        | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right)
                        | System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
            this.tsArchiveCount.BorderStyle = System.Windows.Forms.Border3DStyle.RaisedInner;
            this.tsArchiveCount.Image = global::ZalroRix.Shared.Core.Images.page_white_database;
            this.tsArchiveCount.Name = "tsArchiveCount";
            resources.ApplyResources(this.tsArchiveCount, "tsArchiveCount");
            this.tsArchiveCount.Click += new System.EventHandler(this.tsArchiveCount_Click);
            // 
            // tsLabel
            // 
            this.tsLabel.Name = "tsLabel";
            resources.ApplyResources(this.tsLabel, "tsLabel");
            // 
            // tsBonjourState
            // 
            this.tsBonjourState.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsBonjourState.Name = "tsBonjourState";
            resources.ApplyResources(this.tsBonjourState, "tsBonjourState");
            // 
            // progressBar1
            // 
            this.progressBar1.Name = "progressBar1";
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // bookingTextContainer1
            // 
            resources.ApplyResources(this.bookingTextContainer1, "bookingTextContainer1");
            this.bookingTextContainer1.Name = "bookingTextContainer1";
            this.helpProvider.SetShowHelp(this.bookingTextContainer1, ((bool)(resources.GetObject("bookingTextContainer1.ShowHelp"))));
            // 
            // eBillsContainer1
            // 
            resources.ApplyResources(this.eBillsContainer1, "eBillsContainer1");
            this.eBillsContainer1.Name = "eBillsContainer1";
            this.helpProvider.SetShowHelp(this.eBillsContainer1, ((bool)(resources.GetObject("eBillsContainer1.ShowHelp"))));
            // 
            // paymentListContainer11
            // 
            resources.ApplyResources(this.paymentListContainer11, "paymentListContainer11");
            this.paymentListContainer11.Name = "paymentListContainer11";
            this.helpProvider.SetShowHelp(this.paymentListContainer11, ((bool)(resources.GetObject("paymentListContainer11.ShowHelp"))));
            // 
            // beneficiaryContainer1
            // 
            resources.ApplyResources(this.beneficiaryContainer1, "beneficiaryContainer1");
            this.beneficiaryContainer1.Name = "beneficiaryContainer1";
            this.helpProvider.SetShowHelp(this.beneficiaryContainer1, ((bool)(resources.GetObject("beneficiaryContainer1.ShowHelp"))));
            this.beneficiaryContainer1.SwitchToPending += new ZalroRix.PaymentComponents.PCPayments.Controls.SwitchToPendingHandler(beneficiaryContainer1_SwitchToPending);
            this.beneficiaryContainer1.AddNewPayment += new ZalroRix.PaymentComponents.PCPayments.Controls.AddNewPaymentHandler(beneficiaryContainer1_AddNewPayment);
            // 
            // plzOrtContainer1
            // 
            resources.ApplyResources(this.plzOrtContainer1, "plzOrtContainer1");
            this.plzOrtContainer1.Name = "plzOrtContainer1";
            this.helpProvider.SetShowHelp(this.plzOrtContainer1, ((bool)(resources.GetObject("plzOrtContainer1.ShowHelp"))));
            // 
            // currencyContainer1
            // 
            resources.ApplyResources(this.currencyContainer1, "currencyContainer1");
            this.currencyContainer1.Name = "currencyContainer1";
            this.helpProvider.SetShowHelp(this.currencyContainer1, ((bool)(resources.GetObject("currencyContainer1.ShowHelp"))));
            // 
            // archivContainer1
            // 
            resources.ApplyResources(this.archivContainer1, "archivContainer1");
            this.archivContainer1.Name = "archivContainer1";
            this.helpProvider.SetShowHelp(this.archivContainer1, ((bool)(resources.GetObject("archivContainer1.ShowHelp"))));
            this.archivContainer1.ArchiveChanged += new ZalroRix.PaymentComponents.PCPayments.PaymentViewArchiveChanged(this.archivContainer1_ArchiveChanged);
            this.archivContainer1.PendentUpdated += new ZalroRix.PaymentComponents.PCPayments.Controls.ArchivContainerPendentUpdated(anyContainer_PendentUpdated);
            this.archivContainer1.F8Pressed += new ZalroRix.PaymentComponents.PCPayments.Controls.F8PressedHandler(archivContainer1_F8Pressed);

            // 
            // pendentContainer1
            // 
            resources.ApplyResources(this.pendentContainer1, "pendentContainer1");
            this.pendentContainer1.Name = "pendentContainer1";
            this.helpProvider.SetShowHelp(this.pendentContainer1, ((bool)(resources.GetObject("pendentContainer1.ShowHelp"))));
            this.pendentContainer1.PendingChanged += new ZalroRix.PaymentComponents.PCPayments.PaymentViewPendingChanged(this.pendentContainer1_PendingChanged);
            this.pendentContainer1.BonjourState += new ZalroRix.PaymentComponents.PCPayments.PaymentViewBonjourState(this.pendentContainer1_BonjourState);

            // 
            // standingOrdersContainer1
            // 
            resources.ApplyResources(this.standingOrdersContainer1, "standingOrdersContainer1");
            this.standingOrdersContainer1.Name = "standingOrdersContainer1";
            // 
            // PaymentView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.standingOrdersContainer1);
            this.Controls.Add(this.bookingTextContainer1);
            this.Controls.Add(this.eBillsContainer1);
            this.Controls.Add(this.paymentListContainer11);
            this.Controls.Add(this.beneficiaryContainer1);
            this.Controls.Add(this.plzOrtContainer1);
            this.Controls.Add(this.currencyContainer1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.archivContainer1);
            this.Controls.Add(this.pendentContainer1);
            this.Name = "PaymentView";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
