/*
 * Pairs an outcome Result with the challenge reply, which carries a status plus challenge and
 * session id strings.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version15
{
	public class BriritorGetChallengersResult
	{
		public Result Result { get; set; }
		public BriritorGetChallengers Response { get; set; }
	}
	
	public class BriritorGetChallengers
	{
		public STATUS Status { get; set; }
		public string BriritorChallenge { get; set; }
		public string BriritorSessionId { get; set; }
	}
}
