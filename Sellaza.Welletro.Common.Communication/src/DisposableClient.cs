/*
 * Wraps a ServiceClient<T> built from a url and a token id over the default https binding, so a
 * using block closes its channel factory at the end; Methods forwards to the proxy.
 */
using System;
using System.ServiceModel;

namespace Sellaza.Welletro.Common.Communication
{
    public class DisposableClient<T> : IDisposable
    {
        private ServiceClient<T> ClientInstance { get; set; }

        public T Methods
        {
            get
            {
                return ClientInstance.Methods;
            }
        }

        public DisposableClient(string url, string tokenId)
        {
            ClientInstance = new ServiceClient<T>(url, tokenId);
        }

        public void Dispose()
        {
            ClientInstance.Close();
            ClientInstance = null;
        }
    }
}
