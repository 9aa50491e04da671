/*
 * Fixed column indexes 0 to 13 for the cash pooling list, so code can address cells by meaning
 * rather than by position.
 */
namespace ZalroRix.PaymentComponents.PCHousehold.Classes
{
    public static class CashPoolingColumn 
    {
        public static int Checked = 0;
        public static int IsTargetAccount = 1;
        public static int Account = 2;
        public static int Description = 3;
        public static int Bank = 4;
        public static int Currency = 5;
        public static int Balance = 6;
        public static int CreditLimit = 7;
        public static int BalancePreview = 8;
        public static int UpperBasicAmount = 9;
        public static int LowerBasicAmount = 10;
        public static int Delta = 11;
        public static int SuggestedMovementAmount = 12;
        public static int NewBalance = 13;
        /// <summary>
        /// One past the last index, so it equals the number of columns.
        /// </summary>
        public static int MaxCol = 14;


    }
}
