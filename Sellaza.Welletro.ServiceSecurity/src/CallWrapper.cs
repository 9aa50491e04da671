/*
 * Wraps every service operation with tracing and a rights check. WCF calls BeforeCall with the
 * inputs before the operation runs and AfterCall with its outputs afterwards, passing the
 * Correlation returned by BeforeCall back in as correlationState. BeforeCall takes the correlation
 * id and the token stored in the incoming message properties. It logs the call with password
 * inputs masked, and throws an AuthenticationException when the operation's
 * SecurityRightsAttribute demands are unmet. AfterCall logs under the same correlation id with the
 * elapsed time.
 */
using Sellaza.Welletro.Common.Communication;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.Common.Service;
using Sellaza.Welletro.DotNetExtensions;
using Sellaza.Welletro.DotNetExtensions.Interfaces;
using Sellaza.Welletro.SystemAccess.Service.DataContracts;
using System;
using System.Collections.Generic;
using System.IdentityModel.Claims;
using System.IdentityModel.Policy;
using System.Linq;
using System.Reflection;
using System.Security.Authentication;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Configuration;

namespace Sellaza.Welletro.ServiceSecurity
{
    /// <summary>
    /// Per-call state handed from BeforeCall to AfterCall and also stored in the incoming message
    /// properties under "Correlation"; StartTime is taken after BeforeCall's tracing and rights
    /// check, so AfterCall's duration leaves that pre-call work out.
    /// </summary>
    public class Correlation
    {
        public DateTime StartTime { get; set; }
        public Logger Logger { get; set; }
        public Guid CorrelationId { get; set; }
        public System.Xml.UniqueId MessageId { get; set; }
        public string MethodName { get; set; }
        public Dictionary<string, Object> Inputs { get; set; }
    }
    
    
    
    public class CallWrapper : IParameterInspector
    {
        /// <summary>
        /// Parameter names in message-part index order, matched by position against the inputs
        /// array; CallWrapperAttribute supplies them per operation.
        /// </summary>
        private string[] inputParameterNames;

		public CallWrapper(string[] inputParameterNames)
        {
            this.inputParameterNames = inputParameterNames;
        }

        public void AfterCall(string operationName, object[] outputs, object returnValue, object correlationState)
        {
            // Every exception is swallowed so a tracing failure cannot turn a completed call into
            // a fault.
            try
            {
                Correlation correlation = correlationState as Correlation;
                if (correlation != null)
                {
                    if (correlation.Logger != null)
                    {
                        object[] inputs = null;
                        if (correlation.Inputs.Values != null)
                        {
                            inputs = new object[correlation.Inputs.Values.Count];
                            int idx = 0;
                            // Each stored input is rendered as "key:value", the same shape
                            // MakeNamedFields gives the BeforeCall trace.
                            foreach (var i in correlation.Inputs)
                            {
                                inputs[idx] = i.Key + ":" + i.Value;
                                idx++;
                            }
                        }
                        // Elapsed milliseconds run from the StartTime set at the end of
                        // BeforeCall, e.g. a StartTime t and an end at t + 250 ms logs 250.
                        correlation.Logger.WcfTrace("AfterCall", correlation?.MessageId?.ToString(), correlation.MethodName, inputs, outputs, null, (DateTime.Now - correlation.StartTime).TotalMilliseconds, correlation.CorrelationId, null); 
                    }
                }
            }
            catch
            {
            }
        }

        public object BeforeCall(string operationName, object[] inputs)
        {
            var startTime = DateTime.Now;
            var correlationId = Guid.NewGuid();
            System.Xml.UniqueId messageId = null;
            OperationContext operationContext = OperationContext.Current;
            ServiceToken<UserTokenDTO> token = null;
            Logger logger = null;

            try
            {
                object correlationIdObject;
                // Reuses a CorrelationId already present in this message's properties; otherwise
                // the new id is stored there so anything later in the same request reads the same
                // one.
                if (OperationContext.Current.IncomingMessageProperties.TryGetValue("CorrelationId", out correlationIdObject))
                {
                    correlationId = (Guid)correlationIdObject;
                }
                else
                {
                    correlationId = Guid.NewGuid();
                    OperationContext.Current.IncomingMessageProperties.Add("CorrelationId", correlationId);
                }
                
                // The same out variable is reused for the token that CustomAuthenticationManager
                // stores under "token"; a missing or null entry gives the logger an empty
                // UserTokenDTO, and an entry of another type leaves token null.
                if (operationContext.IncomingMessageProperties.TryGetValue("token", out correlationIdObject))
                {
                    if (correlationIdObject != null)
                    {
                        token = correlationIdObject as ServiceToken<UserTokenDTO>;
                        logger = new Logger(token?.InnerToken, correlationId);
                    }
                    else
                        logger = new Logger(new UserTokenDTO(), correlationId);
                }
                else
                {
                    logger = new Logger(new UserTokenDTO(), correlationId);
                }               
            }
            catch(Exception ex)
            {
                // On any failure a fresh id is drawn and a logger is guaranteed, so the tracing
                // block below always has one to write to.
                correlationId = Guid.NewGuid();
                if(logger == null)
                    logger = new Logger(new UserTokenDTO(), correlationId);
                logger.Exception(ex);
            }

            // Logging goes after set of correlation id.
            try
            {
                ServiceSecurityContext context = ServiceSecurityContext.Current;

                string primaryIdentity = null;
                bool isAnonymous = true;

                if (context != null)
                {
                    primaryIdentity = context.PrimaryIdentity.Name;
                    isAnonymous = context.IsAnonymous;
                }
                object[] inputsInNamedFormat = MakeNamedFields(inputs, inputParameterNames, logger);

                string serviceName = null;
                // The service name is the service type's assembly name, left null when any part of
                // the host description is missing.
                if (operationContext.Host != null &&
                operationContext.Host.Description != null &&
                operationContext.Host.Description.ServiceType != null &&
                operationContext.Host.Description.ServiceType.Assembly != null)
                    serviceName = operationContext.Host.Description.ServiceType.Assembly.GetName().Name;

                messageId = operationContext.IncomingMessageHeaders?.MessageId;
                var messageIdString = messageId != null ? messageId.ToString() : null;
                logger.WcfTrace("BeforeCall", messageIdString, operationName, inputsInNamedFormat, null, null, (DateTime.Now - startTime).TotalMilliseconds+1, correlationId, serviceName);

                // Rights check: the method is found by operation name on the service type, and its
                // SecurityRightsAttribute list, inherited ones included, is read; with no such
                // attributes the call is allowed without a token.
                MethodInfo method = operationContext.Host.Description.ServiceType.GetMethod(operationName);
                var attribs = System.Attribute.GetCustomAttributes(method, typeof(SecurityRightsAttribute), true);
                if (attribs.Count() > 0)
                {
                    bool allowAccess = false;

                    if (token?.InnerToken == null)
                    {
                        var errorMessage = "No security token provided for security-attribute check!";
                        throw new AuthenticationException(errorMessage);
                    }

                    // Attributes are OR-ed: access is granted as soon as one attribute's IsAllowed
                    // accepts the token's rights, so one attribute denying and a second allowing
                    // still admits the call.
                    foreach (var ats in attribs.ToList())
                    {
                        var attr = (SecurityRightsAttribute)ats;
                        allowAccess = attr.IsAllowed((IEnumerable<DefinedSecurityRight>)token.InnerToken.SecurityRights);
                        if (allowAccess)
                            break;
                    }
                    
                    if (!allowAccess)
                    {
                        // The message lists each right an attribute asks for, marked Ok or Missing
                        // against the token's rights.
                        var errorMessage = "Insufficient security-rights!" + Environment.NewLine;
                        foreach (var ats in attribs.ToList())
                        {
                            var attr = (SecurityRightsAttribute)ats;

                            errorMessage += attr.GetSecurityRights().Select(right => right.ToString() + " - " + (token.InnerToken.SecurityRights.Contains(right) ? "Ok" : "Missing") + Environment.NewLine).ToText("{0}");
                            errorMessage += "-----------------------" + Environment.NewLine;
                            throw new AuthenticationException(errorMessage);
                        }
                    }
                }                
            }
            catch (Exception ex)
            {
                // All failures here are logged, but only AuthenticationException is rethrown, so a
                // tracing error lets the call proceed while a missing token or right reaches the
                // client as a fault.
                logger.Exception(ex);
                if (ex is AuthenticationException)
                    throw;
            }

            Correlation correlation = new Correlation
            {
                StartTime = DateTime.Now,
                Logger = logger,
                CorrelationId = correlationId,
                MessageId =  messageId,
                MethodName = operationName,
                Inputs = new Dictionary<string, object>(),
            };

            // Storing the correlation lets code inside the operation reach it through
            // OperationContext; the same object goes back to WCF as the correlation state for
            // AfterCall.
            operationContext.IncomingMessageProperties.Add("Correlation", correlation);            
            return correlation;
        }

        /// <summary>
        /// Returns the inputs unchanged when either array is null; otherwise gives one "name:value"
        /// string per value, with "&lt;null&gt;" for a null value or name and "UnknownField" when
        /// values outnumber names.
        /// </summary>
        private static object[] MakeNamedFields(object[] values, string[] names, ILogger logger)
        {
            try
            {
                if (values == null || names == null)
                    return values;

                object[] output = new object[values.Length];
                for (int x = 0; x < values.Length; x++)
                {
                    string value = values[x] == null ? "<null>" : values[x].ToString();
                    string name;

                    if (x < names.Count())
                    {
                        name = names[x] ?? "<null>";
                    }
                    else
                    {
                        name = "UnknownField";
                    }


                    // Masking compares the trimmed, lower-cased name but keeps the original in the
                    // output, e.g. names {"user", " Password"} with values {"ann", "x1"} give
                    // {"user:ann", " Password:***"}.
                    if (name.Trim().ToLower() == "password")
                    {
                        value = "***";
                    }
                    output[x] = name + ":" + value;
                }
                return output;
            }
            catch (Exception ex)
            {
                logger.Exception((names == null ? "Names is null" : "Names count: " + names.Count() + " - " + values) == null ? "Values is null" : "Values count: " + values.Count(), ex);
                // On failure the raw values are returned, so the caller still has something to
                // log.
                return values;
            }
        }
    }
}
