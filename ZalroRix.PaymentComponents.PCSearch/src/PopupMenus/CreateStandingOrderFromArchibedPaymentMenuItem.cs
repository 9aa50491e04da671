/*
 * Standing-order item that differs only in its menu text: it reuses the protected base
 * constructor, so the same table check, icon, permission and click handling apply.
 */
namespace ZalroRix.PaymentComponents.PCSearch.PopupMenus
{
    using Shared.Core;
    using System.Windows.Forms;

    class CreateStandingOrderFromArchibedPaymentMenuItem : CreateStandingOrderFromPaymentMenuItem
    {
        public CreateStandingOrderFromArchibedPaymentMenuItem(ContextMenuStrip menuStrip, SearchResult searchResult)
            : base(menuStrip, searchResult, Strings.CreateStandingOrderFromArchivedPayment)
        {
        }
    }
}
