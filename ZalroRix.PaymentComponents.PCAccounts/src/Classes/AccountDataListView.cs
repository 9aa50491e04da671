using ZalroRix.Shared.GUI.Controls;

namespace ZalroRix.PaymentComponents.PCAccounts.Classes
{
    public class AccountDataListView : DataListView
    {
    }
}
