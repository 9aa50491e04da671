using System.Collections.Generic;
using Sellaza.Welletro.Valnerel.DataContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version15
{
	/// <summary>
	/// Session shadred data for BRIRITOR V15 module
	/// </summary>
	public class BriritorOfxSessionSharedData : SessionSharedData
	{
		/// <summary>BRIRITOR OFX custom parameter</summary>
		public BriritorOfxParams BriritorOfxParams { get; set; }
		/// <summary>Current signOnRequest if signonRequestw was created</summary>
		public SignOnRequest SignOnRequest { get; set; }
		/// <summary>Current account list</summary>
		public List<AcctInfo> AccountList { get; set; }
	}

	/// <summary>
	/// Context for creating signOnRequest object
	/// </summary>
	public class LoginContext
	{
		/// <summary>
		/// Returning execution status
		/// </summary>
		public ExeStatus ExeStatus { get; set; }
		/// <summary>
		/// Returning true if step 1 passed
		/// </summary>
		public bool IsStep1Passed { get; set; }
		/// <summary>
		/// Returning true if login must be retried after Login failure
		/// </summary>
		public bool RetryLogin { get; set; }
		/// <summary>
		/// OFX connector LOG (only ctrait batchlogId, header & footer)
		/// </summary>
		public BatchLogDTO BatchLog { get; set; }
		/// <summary>
		/// BRIRITOR Challenger Result from BRIRITOR OFX getChallengeRequest
		/// </summary>
		public BriritorGetChallengersResult BriritorGetChallengersResult { get; set; }
	}
}
