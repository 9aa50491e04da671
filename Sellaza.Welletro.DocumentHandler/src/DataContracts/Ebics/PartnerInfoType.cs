/*
 * Copies partner data. Address and bank info are cloned or stay null, and each account and order
 * info entry is cloned into new lists owned by the copy.
 */
using Sellaza.Welletro.DotNetExtensions;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Ebics
{
    [System.Serializable]
    public class PartnerInfoType
    {
        public AddressInfoType AddressInfo { get; set; }

        public BankInfoType BankInfo { get; set; }

        public System.Collections.Generic.List<AccountType> AccountInfos { get; set; }

        public System.Collections.Generic.List<AuthOrderInfoType> OrderInfos { get; set; }

        public PartnerInfoType Clone()
        {
            var t = new PartnerInfoType
            {
                AddressInfo = AddressInfo?.Clone(),
                BankInfo = BankInfo?.Clone()
            };

            // Lists are created only when HasData holds, and the initializer leaves them null
            // otherwise. So an empty AccountInfos or OrderInfos in the source becomes null in the
            // copy.
            if (AccountInfos.HasData())
            {
                t.AccountInfos = new System.Collections.Generic.List<AccountType>();
                AccountInfos.ForEach(x => t.AccountInfos.Add(x.Clone()));
            }

            if (OrderInfos.HasData())
            {
                t.OrderInfos = new System.Collections.Generic.List<AuthOrderInfoType>();
                OrderInfos.ForEach(x => t.OrderInfos.Add(x.Clone()));
            }

            return t;
        }
    }
}
