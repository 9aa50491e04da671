/*
 * Holds three nested enums: a single-member list type, a fetch mode numbered 1 to 4, and a user
 * type with two members.
 */
namespace ZalroRix.Shared.FinancialBusinessFunctions
{
    public class EBillDefinitions
    {
        internal enum ListType
        {
            ListPayNetBills = 0,
        }

        public enum FetchMode
        {
            ALL = 1,
            FETCHED = 2,
            TOFETCH = 3,
            NOTFETCHED = 4,
        }

        internal enum UserType
        {
            Recipient = 0,
            Biller = 1,
        }
    }
}
