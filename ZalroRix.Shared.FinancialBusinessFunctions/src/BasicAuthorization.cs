/*
 * Holds a proxy user name and password, fixed at construction, as two public readonly fields.
 */
namespace ZalroRix.Shared.FinancialBusinessFunctions
{
    public class BasicAuthorization
    {
        public readonly string proxyUserName;
        public readonly string proxyPassword;

        public BasicAuthorization(string proxyUserName, string proxyPassword)
        {
            this.proxyUserName = proxyUserName;
            this.proxyPassword = proxyPassword;
        }
    }
}
