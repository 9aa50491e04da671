/*
 * Stamps every outgoing request of a client channel with the token id given at construction, as a
 * string header named TokenId, and leaves replies unchanged.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace Sellaza.Welletro.Common.Communication
{
    public class ClientMessageInspector : IClientMessageInspector
    {
        private string tokenId;

        public ClientMessageInspector(string tokenId)
        {
            this.tokenId = tokenId;
        }

        #region IClientMessageInspector Members

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            MessageHeader<string> data = new MessageHeader<string>(tokenId);
            var header = data.GetUntypedHeader("TokenId", "http://www.service-header.example");
            request.Headers.Add(header);
            
            // No correlation state is needed, because AfterReceiveReply does nothing with the
            // reply.
            return null;
        }

        #endregion
    }
}
