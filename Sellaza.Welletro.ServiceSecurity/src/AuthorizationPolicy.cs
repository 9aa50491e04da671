/*
 * Copies the principal that authentication left in the incoming message properties under
 * "Principal" into the WCF evaluation context, whose "Principal" and "Identities" entries WCF
 * reads to build the caller's security context.
 */
using Sellaza.Welletro.SystemAccess.Service.DataContracts;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IdentityModel.Claims;
using System.IdentityModel.Policy;
using System.ServiceModel;
using System.Security.Principal;

namespace Sellaza.Welletro.ServiceSecurity
{
    class AuthorizationPolicy : IAuthorizationPolicy
    {
        public bool Evaluate(EvaluationContext evaluationContext, ref object state)
        {
            Tools.WriteEventLog("Evaluate", EventLogEntryType.Information);
            var incomingMessage = OperationContext.Current.IncomingMessageProperties["Principal"] as IPrincipal;
            evaluationContext.Properties["Principal"] = incomingMessage;
           
            // Identities gets a one-element list holding that principal's own identity.
            evaluationContext.Properties["Identities"] = new List<IIdentity>() { incomingMessage.Identity};
            // Returning true tells WCF this policy has finished and need not be evaluated again
            // for the same context.
            return true;
        }

        public ClaimSet Issuer
        {
            get {
                Tools.WriteEventLog("ClaimSet", EventLogEntryType.Information);
                throw new NotImplementedException(); }
        }

        public string Id
        {
            get {
                Tools.WriteEventLog("Id", EventLogEntryType.Information);
                throw new NotImplementedException(); }
        }
    }
}
