/*
 * Returns a new password string and whether the request was canceled.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.UI
{
    public class NewPasswordResponse
    {
		public bool IsCanceled { get; set; }
		public string NewPassword { get; set; }			
	}	
}
