/*
 * Looks up payment components and navigation bar buttons by a navigation button key, and can
 * trigger a button's click by that key.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Controls.NavigationPane;

namespace ZalroRix.PaymentComponents.PCSearch.Managers
{
    public interface IPaymentComponentManager
    {
        IPaymentComponent FindPaymentComponentByNavigateButtonKey(string navigateButtonKey);

        NavigateBarButton FindNavigateButtonByKey(string navigateButtonKey);

        bool PerformNavigateButtonClickByKey(string navigateButtonKey);
    }
}
