/*
 * Hosts a QR invoice list panel, forwards command strings and refresh requests to it, and passes
 * its selection-count changes up through the base class event. Commands do nothing while the panel
 * is disabled.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ZalroRix.PaymentComponents.PCQrInvoice.Controls;
using System;

namespace ZalroRix.PaymentComponents.PCQrInvoice.Controls
{
    /// <summary>
    /// User control that hosts the QR invoice list panel
    /// </summary>
    public partial class QrInvoiceContainer : ContainerParent
    {
        public QrInvoiceContainer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Read from the panel on each call, so it is never cached here.
        /// </summary>
        public int SelectedItemsCount
        {
            get { return qrInvoiceListPanel1.SelectedItemCount; }
        }

        public void HandleCommand(string strCommand)
        {
            if (!qrInvoiceListPanel1.Enabled)
                return;

            // Matching is exact and case-sensitive, so "new" falls through to the default branch.
            switch (strCommand)
            {
                case "NEW":
                    qrInvoiceListPanel1.AddNewInvoice();
                    break;
                case "DELETE":
                    qrInvoiceListPanel1.DeleteInvoice();
                    break;
                case "EDIT":
                    qrInvoiceListPanel1.EditInvoice();
                    break;
                case "DUPLICATE":
                    qrInvoiceListPanel1.DuplicateInvoice();
                    break;

                // Any command containing "Separator", such as "Separator2", is silently ignored.
                default: if (strCommand.IndexOf("Separator") == -1) MessageBox.Show("Not yet implemented");
                    break;
            }
        }

        public void RefreshList()
        {
            qrInvoiceListPanel1.RefreshList();
        }

        private void userListPanel1_EditItem(object rowObject)
        {
                     
        }

        private void userListPanel1_NewItem()
        {
            
        }

        private void userListPanel1_DeletedItem()
        {
           
        }


        private void DataChanged(int nUserId)
        {
            // Wraps the single id in a one-element list for the panel's refresh overload, then
            // returns focus to the panel.
            qrInvoiceListPanel1.RefreshList(new List<object>() { nUserId });
            qrInvoiceListPanel1.Focus();
        }

        private void userListPanel1_SelectionChanged(int count)
        {
            // Does nothing when no handler is subscribed to CommonSelectionChanged.
            RaiseCommonListSelChange(count);
        }
    }
}
