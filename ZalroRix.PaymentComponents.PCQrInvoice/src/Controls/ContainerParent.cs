using System.Windows.Forms;

namespace ZalroRix.PaymentComponents.PCQrInvoice.Controls
{
    /// <summary>
    /// Base class
    /// Contains events and event trigger methods that are inherited by the user controls of this component
    /// 
    /// Must be placed as a base class to all user controls
    /// </summary>
    public partial class ContainerParent : UserControl
    {
        /// <summary>
        /// Raised with the number of selected rows so the surrounding screen can update toolbar
        /// state.
        /// </summary>
        public event CommonListSelChangeHandler CommonSelectionChanged;
        public event RefreshInvoiceList RefreshInvoiceList;

        public ContainerParent()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Invokes the RefreshInvoiceList event
        /// </summary>
        protected void RaiseRefreshInvoiceList()
        {
            // The null check skips raising when no handler is attached, so calling this with no
            // subscribers does nothing.
            if (RefreshInvoiceList != null)
                RefreshInvoiceList();
        }

        /// <summary>
        /// Invokes the CommonListSelChange event
        /// </summary>
        protected void RaiseCommonListSelChange(int count)
        {
            // Count is passed through unchanged from the list panel; zero means nothing is
            // selected.
            if (CommonSelectionChanged != null)
                CommonSelectionChanged(count);
        }


    }
}
