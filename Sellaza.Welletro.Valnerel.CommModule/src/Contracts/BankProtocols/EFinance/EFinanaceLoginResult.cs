/*
 * Extends the base login result with the e-bill accounts an EFinance login returns and their
 * count; each account carries only an id and a display name.
 */
using System.Collections.Generic;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EFinance
{
    public class EFinanaceLoginResult : BaseLoginResult
    {

        public List<EFinanceEBillAccountData> EBillAccounts { get; set; }
        public int NumberOfEbillAccounts { get; set; }
    }

    public class EFinanceEBillAccountData
    {
        public string AccountId { get; set; }
        public string AccountName { get; set; }
    }
}
