/*
 * Holds the reply to the first login step: a Result, a challenge type flag, a challenge id, a list
 * number and the last login. ToString puts the Result's own text first, and a null Result prints
 * as nothing.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.MiroTroBanking.Login.mTanGridCard
{
    public class Login1Response
    {
        public Result Result { get; set; }

        public bool ChallengeTypeNew { get; set; }

        public string ChallengeId { get; set; }

        public string LastLogin { get; set; }

        public string ListNo { get; set; }

        public override string ToString()
        {
            return string.Format("{0} ChallengeTypeNew = \"{1}\" ChallengeId = \"{2}\" ListNo = \"{3}\" LastLogin = \"{4}\"", Result, ChallengeTypeNew, ChallengeId, ListNo, LastLogin);
        }
    }
}
