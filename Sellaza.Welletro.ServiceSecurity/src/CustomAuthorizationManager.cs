/*
 * Authorization manager that still runs the base access check, which evaluates the authorization
 * policies and calls CheckAccessCore, but returns true whatever the outcome, so every
 * authenticated request reaches its operation.
 */
using System.Security.Principal;
using gfs = Sellaza.Welletro.Common.Service;
using sad = Sellaza.Welletro.SystemAccess.Service.DataContracts;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Sellaza.Welletro.ServiceSecurity;

namespace Sellaza.Welletro.ServiceSecurity
{
	public class CustomAuthorizationManager : System.ServiceModel.ServiceAuthorizationManager
	{
		public override bool CheckAccess(OperationContext operationContext, ref Message message)
		{
			base.CheckAccess(operationContext, ref message);

			return true;
		}

		protected override bool CheckAccessCore(OperationContext operationContext)
		{
			if (operationContext.ServiceSecurityContext.IsAnonymous)
                return true;

            return true;
		}
	}
}
