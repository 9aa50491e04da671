/*
 * Endpoint behavior that installs a ClientMessageInspector holding a fixed token id on the client
 * runtime, so every call through that endpoint sends the token as a header. ServiceClient adds one
 * to its endpoint when it is given a non-null token id. The dispatch, binding and validation hooks
 * are empty, so the behavior has no effect on the service side.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;

namespace Sellaza.Welletro.Common.Communication
{
    public class CustomBehavior : BehaviorExtensionElement, IEndpointBehavior
    {
        private string tokenId;

        public CustomBehavior(string tokenId)
        {
            this.tokenId = tokenId;
        }

        #region IEndpointBehavior Members

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            // A new inspector is added each time the behavior is applied, and each one sends the
            // same token.
            clientRuntime.MessageInspectors.Add(new ClientMessageInspector(tokenId));
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }

        #endregion

        public override Type BehaviorType
        {
            get { return typeof(CustomBehavior); }
        }

        protected override object CreateBehavior()
        {
            // Returns a fresh copy that carries the same token id.
            return new CustomBehavior(tokenId);
        }
    }
}
