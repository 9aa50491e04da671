/*
 * Returns user ID, password, contract number and code, plus a flag telling whether the request was
 * canceled.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.UI
{
    public class UserCredentialResponse
    {
		public bool IsCanceled { get; set; }
		public string UserId { get; set; }		
		public string Password { get; set; }
		public string ContractNumber { get; set; }
		public string Code { get; set; }					
	}	
}
