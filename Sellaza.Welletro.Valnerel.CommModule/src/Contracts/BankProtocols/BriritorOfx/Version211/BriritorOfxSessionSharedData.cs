/*
 * Extends the shared session data with a list of AccountInfo entries kept for a Briritor OFX
 * session.
 */
using System.Collections.Generic;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Accounts;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211
{
    public class BriritorOfxSessionSharedData : SessionSharedData
    {
        public List<AccountInfo> Accounts { get; set; }
    }
}
