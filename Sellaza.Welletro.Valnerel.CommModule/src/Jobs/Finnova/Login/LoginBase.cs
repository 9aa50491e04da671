/*
 * Holds the dependencies that Finnova login classes share: a log manager, a log type, the platform
 * helper, the intra service and the Finnova parameters. It also offers a static helper that reads
 * the initial MT940 download day count from a batch item's parameter XML.
 */
using System.Net.Http;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Finnova;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Finnova.Login
{
    public abstract class LoginBase
    {
        protected const string ENCODING = "ISO-8859-1";
        protected IValnerelLogManager ValnerelLogger;
        protected LogType LogType;
        protected IHelperManager SpecificPlatform;
        protected IValnerelIntraService ValnerelIntra;
        protected FinnovaParams FinnovaParams;

        protected LoginBase(IValnerelIntraService valnerelIntra, IValnerelLogManager valnerelLogger, LogType logType, IHelperManager specificPlatform, FinnovaParams finnovaParams)
        {
            ValnerelLogger = valnerelLogger;
            LogType = logType;
            SpecificPlatform = specificPlatform;
            ValnerelIntra = valnerelIntra;
            FinnovaParams = finnovaParams;
        }

        /// <summary>
        /// Reads the "value" attribute of the "first940dld" element, passing "30" as the default
        /// string. If the text is not an integer, TryParse leaves first940Dld at 0, so the method
        /// returns 0 rather than 30.
        /// </summary>
        public static int GetFirst940Dld(BatchLogItemDTO batchLogItem)
        {
            string first940DldString = XmlUtil.GetAttributeValue(batchLogItem.Parameter, "first940dld", "value", "30");
            int first940Dld = 0;
            int.TryParse(first940DldString, out first940Dld);
            return first940Dld;
        }
    }
}
