/*
 * Plain status triple: numeric code, severity text and message text.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version15
{
	public class STATUS
	{
		public int CODE { get; set; }
		public string SEVERITY { get; set; }
		public string MESSAGE { get; set; }
	}
}
