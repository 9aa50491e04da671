/*
 * Builds a TraceMessage from caller details and sends it to a message queue named in the
 * MessageQueuePath app setting. The setting is read once per process and cached in two static
 * fields. The first overload forwards with no duration. The message is formatted with args, source
 * and method names are composed, and user fields are copied from the optional context before one
 * send per call.
 */
using System;
using Sellaza.Welletro.Common;
using System.Configuration;
using System.Messaging;
using System.Security.Policy;
using Sellaza.Tracker.Message;
using Sellaza.Welletro.DotNetExtensions;
using Sellaza.Welletro.DotNetExtensions.Interfaces;

namespace Sellaza.Welletro.Common.Service
{
    public static class TrackerHelper
    {
        private static string messageQueuePath = "";
        /// <summary>
        /// Set after the first lookup whether or not a value was found, so the configuration is not
        /// consulted again.
        /// </summary>
        private static bool pathLoaded = false;

        public static void SendTrackerMessage(string message, string detail, string type, string module, string sourceFilePath, int sourceLineNumber, Type typeOfCaller, string method, ILoggerContext serviceContext, Guid correlationId = new Guid(), params object[] args)
        {
            SendTrackerMessage(message, detail, type, module, sourceFilePath, sourceLineNumber, typeOfCaller, method, serviceContext, null, correlationId, args);
        }

        public static void SendTrackerMessage(string message, string detail, string type, string module, string sourceFilePath, int sourceLineNumber, Type typeOfCaller, string method, ILoggerContext serviceContext, double? duration, Guid correlationId = new Guid(), params object[] args)
        {
            try
            {
                if (!pathLoaded)
                {
                    ConfigurationManager.AppSettings.TryGetValue("MessageQueuePath", ref messageQueuePath);
                    pathLoaded = true;
                }

                // Returns without sending when the cached path fails the IsInvisible check, so the
                // setting's value switches tracking off.
                if (messageQueuePath.IsInvisible()) return;

                var source = "";
                if (sourceFilePath.IsVisible() || sourceLineNumber > 0)
                {
                    source = string.Format("{0}:{1}", System.IO.Path.GetFileName(sourceFilePath), sourceLineNumber);
                }

                // The message is formatted only when args are passed, so a message containing
                // literal braces and no args is sent unchanged.
                if (args != null && args.Length > 0) message = string.Format(message, args);
                string methodFullName;
                // Example: caller type Foo and method "Bar" give "Foo.Bar". Without a type, only
                // "Bar" is used.
                if (typeOfCaller != null) methodFullName = string.Format("{0}.{1}", typeOfCaller.Name, method); else methodFullName = method;
                var trackerMsg = new TraceMessage() { Message = message, Server = Environment.MachineName, Module = module, Method = methodFullName, Detail = detail, Duration = duration, MessageType = type, Source = source, CorrelationId = correlationId };
                if (trackerMsg != null)
                {
                    if (serviceContext != null)
                    {
                        trackerMsg.Token = serviceContext.Token;
                        trackerMsg.UserId = serviceContext.UserId;
                        trackerMsg.MandatorId = serviceContext.MandatorId;
                        trackerMsg.LoginDomainId = serviceContext.LoginDomainId;
                    }
                    // A queue object is opened and disposed for every message. Nothing is kept
                    // open between calls.
                    using (var mq = new MessageQueue(messageQueuePath))
                    {
                        mq.Send(trackerMsg);
                    }
                }
            }
            catch
            {
            }
        }

        
    }
}
