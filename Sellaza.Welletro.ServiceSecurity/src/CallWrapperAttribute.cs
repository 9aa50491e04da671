/*
 * Service behavior, usable as a class attribute or through configuration via
 * CallWrapperServiceElement. When the host opens, it attaches a new CallWrapper parameter
 * inspector to every operation of every endpoint dispatcher, each seeded with that operation's
 * input parameter names.
 */
using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Configuration;

namespace Sellaza.Welletro.ServiceSecurity
{
    [AttributeUsage(AttributeTargets.Class)]
    public class CallWrapperAttribute : Attribute, IServiceBehavior
    {
        public void AddBindingParameters(ServiceDescription serviceDescription,
            ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints,
            BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (ChannelDispatcher cd in serviceHostBase.ChannelDispatchers)
            {
                foreach (EndpointDispatcher ed in cd.Endpoints)
                {
                    DispatchRuntime dispatchRuntime = ed.DispatchRuntime;
                    IEnumerable<DispatchOperation> operations = dispatchRuntime.Operations;
                    foreach (DispatchOperation o in operations)
                    {
                        // Each operation gets its own inspector so the names line up with that
                        // operation's inputs.
                        string[] inputParameterNames = GetParamNames(serviceDescription, o.Name);
                        IParameterInspector behavior = new CallWrapper(inputParameterNames);
                        o.ParameterInspectors.Add(behavior);
                    }
                }
            }
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }

        /// <summary>
        /// Takes the first endpoint whose contract has an operation of that exact, case-sensitive
        /// name (First throws when none does), then that operation's first message, the request;
        /// its body parts sorted by Index give the names in input order, and an operation with no
        /// messages yields an empty array.
        /// </summary>
        private string[] GetParamNames(ServiceDescription serviceDescription, string operationName)
        {
            ServiceEndpoint ep = serviceDescription.Endpoints.First(e => e.Contract.Operations.Any(o => o.Name.Equals(operationName)));
            OperationDescription od = ep.Contract.Operations.FirstOrDefault(o => o.Name.Equals(operationName));
            if (od != null && od.Messages.Count > 0)
                return od.Messages[0].Body.Parts.OrderBy(mpd => mpd.Index).Select(mpd => mpd.Name).ToArray();
            else
                return new string[0];
        }
    }
    
    /// <summary>
    /// Lets the behavior be registered as a behavior extension in configuration; each use creates a
    /// new attribute instance.
    /// </summary>
    public class CallWrapperServiceElement : BehaviorExtensionElement
    {
        public override Type BehaviorType
        {
            get { return typeof(CallWrapperAttribute); }
        }
        protected override object CreateBehavior()
        {
            return new CallWrapperAttribute();
        }
    }
}
