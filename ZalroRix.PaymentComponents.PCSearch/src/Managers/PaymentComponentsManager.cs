using ZalroRix.PaymentComponents.PCAccounts;
using ZalroRix.PaymentComponents.PCEDocCenter;
using ZalroRix.PaymentComponents.PCHouseHold;
using ZalroRix.PaymentComponents.PCPayments;
using System.Windows.Forms;

namespace ZalroRix.PaymentComponents.PCSearch.Managers
{
    /// <summary>
    /// see <see cref="IPaymentComponentManager"/>
    /// </summary>
    public class PaymentComponentsManager
    {
        /// <summary>
        /// This must be set externally before use. RefreshPendentPaymentList uses this static
        /// Instance, not the current object.
        /// </summary>
        public static PaymentComponentsManager Instance  { get; set; }

        public IPaymentComponentManager Manager { get; set; }

        public PaymentComponentsManager(IPaymentComponentManager manger)
        {
            this.Manager = manger;
        }

        public IWin32Window Window
        {
            get 
            {
                // This is null when the manager does not implement IWin32Window.
                return this.Manager as IWin32Window;
            }
        }

        /// <summary>
        /// Fires the event handlers for switching to the payments component.
        /// </summary>
        public bool SwitchToPaymentsView()
        {
            // The key strings must match the navigate button keys registered by the hosting
            // manager. The method returns whatever that lookup reports.
            return this.Manager.PerformNavigateButtonClickByKey("PAYMENTS");
        }

        /// <summary>
        /// Fires the event handlers for switching to the accounts component.
        /// </summary>
        public bool SwitchToAccountsView()
        {
            return this.Manager.PerformNavigateButtonClickByKey("ACCOUNTS");
        }

        /// <summary>
        /// Fires the event handlers for switching to the configuration component.
        /// </summary>
        public bool SwitchToConfigurationView()
        {
            return this.Manager.PerformNavigateButtonClickByKey("CONFIG");
        }

        /// <summary>
        /// Fires the event handlers for switching to the household component.
        /// </summary>
        public bool SwitchToHouseholdView()
        {
            return this.Manager.PerformNavigateButtonClickByKey("HOUSEHOLD");
        }

        /// <summary>
        /// Fires the event handlers for switching to the edoc component.
        /// </summary>
        public bool SwitchToEDocView()
        {
            return this.Manager.PerformNavigateButtonClickByKey("EDOCCENTER");
        }

        public AccountButton AccountButton
        {
            get 
            {
                return this.Manager.FindPaymentComponentByNavigateButtonKey("ACCOUNTS") as AccountButton;
            }
        }

        public PaymentButton PaymentButton
        {
            get
            {
                return this.Manager.FindPaymentComponentByNavigateButtonKey("PAYMENTS") as PaymentButton;
            }
        }

        /// <summary>
        /// Gets the <see cref="SearchButton"/> instance or null.
        /// </summary>
        public SearchButton SearchButton
        {
            get
            {
                return this.Manager.FindPaymentComponentByNavigateButtonKey("SEARCH") as SearchButton;
            }
        }

        public HouseholdButton HouseholdButton
        {
            get
            {
                return this.Manager.FindPaymentComponentByNavigateButtonKey("HOUSEHOLD") as HouseholdButton;
            }
        }

        public EDocCenterButton EDocCenterButton
        {
            get
            {
                return this.Manager.FindPaymentComponentByNavigateButtonKey("EDOCCENTER") as EDocCenterButton;
            }
        }

        /// <summary>
        /// Refreshed the pendent payment list if available. 
        /// </summary>
        public void RefreshPendentPaymentList()
        {
            // Each link in the chain may be null while components are not loaded yet, in which
            // case nothing happens.
            if ( PaymentComponentsManager.Instance != null
                    && PaymentComponentsManager.Instance.PaymentButton != null
                        && PaymentComponentsManager.Instance.PaymentButton.PaymentView != null
                            && PaymentComponentsManager.Instance.PaymentButton.PaymentView.PendentContainer != null)
            {
                // Guid.Empty refreshes the list without selecting a specific payment.
                PaymentComponentsManager.Instance.PaymentButton.PaymentView.PendentContainer.RefreshList(System.Guid.Empty);
            }
        }
    }
}
