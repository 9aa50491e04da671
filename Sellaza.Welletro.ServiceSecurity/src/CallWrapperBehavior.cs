/*
 * Endpoint behavior whose four hooks are all empty, so attaching it changes no binding, client or
 * dispatch setup; the parameter inspectors are installed by CallWrapperAttribute.
 */
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

using System.ServiceModel.Channels;


namespace Sellaza.Welletro.ServiceSecurity
{
    public class CallWrapperBehavior : IEndpointBehavior
    {
        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }
    }
}
