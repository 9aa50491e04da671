/*
 * Changes the MT940 download flow so that it fetches MT571 data instead. It uses the MT571GET and
 * MT571CONFIRM functions. The query holds only a per-contract DEPOT value read from the platform's
 * profile configuration, with no date range or account number. Response parsing and confirmation
 * are inherited from Mt940DownloadHandler.
 */
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Finnova;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Finnova.SessionTypes
{
    public class Mt571DownloadHandler : Mt940DownloadHandler
    {
        public Mt571DownloadHandler(IHelperManager specificPlatform, IValnerelIntraService valnerelIntraService, IValnerelLogManager valnerelLogger, LogType logType, FinnovaParams finnovaParams)
            : base(specificPlatform, valnerelIntraService, valnerelLogger, logType, finnovaParams)
        {
        }

        /// <summary>
        /// Only ContractNumber is set here, because the MT571 query below needs neither the day
        /// count nor the account.
        /// </summary>
        protected override DownloadParameters GetDownloadParameters(BatchLogItemDTO batchLogItem, ContractDetailDTO contractDetail)
        {
            return new DownloadParameters()
            {
                ContractNumber = contractDetail.Number,
            };
        }

        protected override string GetQueryString(bool useDownloadParameters, DownloadParameters downloadParameters, string accountNumber)
        {
            string key = string.Format("{0}_{1}", FinnovaParams.BankShortName, downloadParameters.ContractNumber);
            string depot0 = SpecificPlatform.ConfigManager.GetProfileValue(key, "Depot0", "-", ConfigIniFileRelativePath);
            // The profile key is "<BankShortName>_<ContractNumber>", for example "ABC_123". When
            // Depot0 is missing it reads as "-". The dash is then written back under the same key,
            // and "-" itself is returned in place of a DEPOT fragment.
            if (depot0.Length == 1 && depot0 == "-")//default or set by admin
            {
                SpecificPlatform.ConfigManager.WriteProfileValue(key, "Depot0", depot0, ConfigIniFileRelativePath);
                return depot0;
            }
            // For example, Depot0 "7" gives "&DEPOT=7".
            return string.Format("&DEPOT={0}", depot0);
        }

        protected override string GetDownloadString()
        {
            return "FUNCTION=MT571GET";
        }

        protected override string GetConfirmString()
        {
            return "FUNCTION=MT571CONFIRM";
        }
    }
}
