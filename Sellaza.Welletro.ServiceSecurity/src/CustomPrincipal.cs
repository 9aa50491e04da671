/*
 * Principal built by CustomAuthenticationManager around the caller's identity; AuthorizationPolicy
 * then exposes it to WCF as the request principal.
 */
using System;
using System.Security.Principal;
using System.Web;
using System.Web.Caching;


using gfs = Sellaza.Welletro.Common.Service;
using sad = Sellaza.Welletro.SystemAccess.Service.DataContracts;
using sas = Sellaza.Welletro.SystemAccess.Service.ServiceContracts;
using Sellaza.Welletro.Common.Service;

namespace Sellaza.Welletro.ServiceSecurity
{
    class CustomPrincipal : IPrincipal
    {
        private IIdentity _identity;

        private Cache _cache = HttpRuntime.Cache;
        private sad.UserTokenDTO userToken = null;

        public CustomPrincipal(IIdentity identity)
        {
            _identity = identity;
        }

        /// <summary>
        /// Null unless the thread's current principal is a CustomPrincipal.
        /// </summary>
        public static CustomPrincipal Current
        {
            get { return System.Threading.Thread.CurrentPrincipal as CustomPrincipal; }
        }

        public IIdentity Identity
        {
            get { return _identity; }
        }

        public bool IsInRole(string role)
        {
            throw new NotImplementedException("Role checking with IPrincipal is not implemented");
        }
		
		/// <summary>
		/// Fills userToken lazily from the token CustomAuthenticationManager stores under "token"
		/// in the operation context. It does nothing outside an operation, keeps the first token
		/// found, and leaves userToken null when the entry is missing or of another type.
		/// </summary>
		protected virtual void EnsureRoles()
        {
			if (userToken == null && System.ServiceModel.OperationContext.Current != null)
			{
				object customToken;
				if (System.ServiceModel.OperationContext.Current.IncomingMessageProperties.TryGetValue("token", out customToken))
				{
					var token = customToken as ServiceToken<sad.UserTokenDTO>;
					if(token != null)
						userToken = token.InnerToken;
				}
			}
        }
    }
}
