/*
 * Returns a code string together with a flag telling whether the request was canceled.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.UI
{
    public class CodeResponse
    {
		public bool IsCanceled { get; set; }
		public string Code { get; set; }			
	}	
}
