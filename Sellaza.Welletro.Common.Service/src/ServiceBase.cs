/*
 * Base for service classes, each instance holding a ServiceContext for its type of logger context.
 * The parameterless constructor builds that context from the current WCF operation, taking the
 * token and correlation id from the incoming message properties and the request URL from the To
 * header; the other constructor takes a ready context. StandardFaultException hands an exception
 * to Exceptions.StandardFaultException together with the context's logger.
 */
using Sellaza.Welletro.DotNetExtensions;
using Sellaza.Welletro.DotNetExtensions.Interfaces;
using System;
using System.Runtime.CompilerServices;
using System.ServiceModel;

namespace Sellaza.Welletro.Common.Service
{
    public abstract class ServiceBase<T> where T : ILoggerContext
    {
        private ServiceContext<T> serviceContext;

        public Exception StandardFaultException(Exception ex, bool log = true, int framesUp = 2,
                [CallerMemberName] string memberName = "",
                [CallerFilePath] string sourceFilePath = "",
                [CallerLineNumber] int sourceLineNumber = 0,
                string extraLoggingData = null,
                params object[] extraLoggingArguments)
        {
            return Exceptions.StandardFaultException(ex, ServiceContext.Logger, log, framesUp, memberName, sourceFilePath, sourceLineNumber, extraLoggingData, extraLoggingArguments);
        }

        public ServiceContext<T> ServiceContext { get => serviceContext; set => serviceContext = value; }

        public ServiceBase(ServiceContext<T> serviceContext)
        {
            this.serviceContext = serviceContext;
        }

        public ServiceBase()
        {
            ServiceToken<T> token = null;
            string thisUrl = null;
            Guid correlationId;

            // Outside a WCF operation there is no token or URL, and a fresh correlation id is
            // made.
            if (OperationContext.Current != null)
            {
                if (OperationContext.Current.IncomingMessageProperties.TryGetValue("token", out object t))
                {
                    // A "token" property of another type leaves token null.
                    token = t as ServiceToken<T>;
                }

                thisUrl = OperationContext.Current?.IncomingMessageHeaders?.To?.AbsoluteUri;

                // The "CorrelationId" property must hold a boxed Guid or the cast throws; when
                // absent, a new id starts a fresh correlation.
                if (OperationContext.Current.IncomingMessageProperties.TryGetValue("CorrelationId", out object corId))
                    correlationId = (Guid)corId;
                else
                    correlationId = Guid.NewGuid();
            }
            else
                correlationId = Guid.NewGuid();

            serviceContext = new ServiceContext<T>(token, correlationId) { ThisUrl = thisUrl };
        }
    }
}
