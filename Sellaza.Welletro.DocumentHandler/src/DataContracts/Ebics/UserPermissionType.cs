/*
 * Describes one permission entry: authorisation level, order types, file format with country code,
 * account, and an optional maximum amount with currency. Clone copies every property and gives
 * OrderTypes a new list, so editing one object's order types leaves the other's alone.
 */
namespace Sellaza.Welletro.DocumentHandler.DataContracts.Ebics
{

    [System.Serializable]
    public class UserPermissionType
    {
        public string AuthorisationLevel { get; set; }

        public System.Collections.Generic.List<string> OrderTypes { get; set; }

        public string FileFormat { get; set; }
        public string FileFormatCountryCode { get; set; }

        public string AccountId { get; set; }

        public decimal? MaxAmount { get; set; }
        public string MaxAmountCurrency { get; set; }

        public UserPermissionType Clone()
        {
            var t = new UserPermissionType
            {
                AuthorisationLevel = AuthorisationLevel
            };

            // A null OrderTypes stays null in the copy, and an empty one stays empty.
            if (OrderTypes != null)
            {
                t.OrderTypes = new System.Collections.Generic.List<string>(OrderTypes);
            }

            t.FileFormat = FileFormat;
            t.FileFormatCountryCode = FileFormatCountryCode;
            t.AccountId = AccountId;
            t.MaxAmount = MaxAmount;
            t.MaxAmountCurrency = MaxAmountCurrency;

            return t;
        }

    }
}
