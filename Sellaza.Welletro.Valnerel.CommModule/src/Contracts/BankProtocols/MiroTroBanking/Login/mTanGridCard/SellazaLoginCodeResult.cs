/*
 * Holds the outcome of a code login together with any new password.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.MiroTroBanking.Login.mTanGridCard
{
    public class SellazaLoginCodeResult
    {
        public SellazaLoginCodeResult()
        {
            ExeResult = new ExeResult();
            ExeResult.Result.ResultCode = 0;
        }

        public ExeResult ExeResult { get; set; }

        public string NewPassword { get; set; }

        /// <summary>
        /// NewPassword is never printed: a non-empty value shows as **** and a null or empty one as
        /// an empty pair of quotes.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Status = \"{0}\" NewPassword = \"{1}\"", ExeResult, string.IsNullOrEmpty(NewPassword) ? string.Empty : "****");
        }
    }
}
