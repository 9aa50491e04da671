/*
 * Holds a port number with an ExeResult that the constructor creates, so Result starts non-null.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.AccessKey
{
    public class ProxyStatus
    {
        public ProxyStatus()
        {
            Result = new ExeResult();
        }

        public ExeResult Result { get; set; }

        public int Port { get; set; }
    }
}
