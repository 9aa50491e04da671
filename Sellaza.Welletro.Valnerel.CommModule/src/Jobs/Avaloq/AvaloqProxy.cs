/*
 * Declares AvaloqProxy, an internal class whose only member is a public constructor with an empty
 * body, so an instance holds no state and does no work.
 */
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Avaloq;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.ServiceContracts;
using XHelper.ServiceContracts;
using static Sellaza.Welletro.Valnerel.CommModule.Common.Constants;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Avaloq
{
    class AvaloqProxy
    {
        public AvaloqProxy()
        {            
        }
    }
}
