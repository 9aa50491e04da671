/*
 * Uploads pain.001 payment files to Finnova through the DtaUploadHandler flow. ExecuteTask records
 * the current contract, then runs the inherited task. GetHttpMessageTask uses that stored contract
 * to add a CONTRACT field beside FUNCTION SENDPAIN001, BANK and LANGUAGE, attaches the file as an
 * octet-stream part and returns the encoded multipart body as a string.
 */
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Finnova;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Finnova.SessionTypes
{
    public class PainUploadHandler : DtaUploadHandler
    {
        private ContractDetailDTO _curentContract;
        private BatchLogItemDTO _currentBatchLogItem;

        public PainUploadHandler(IValnerelIntraService valnerelIntraService, IHelperManager specificPlatform, IValnerelLogManager valnerelLogger, LogType logType, FinnovaParams finnovaParams)
            : base(valnerelIntraService, specificPlatform, valnerelLogger, logType, finnovaParams)
        {
        }

        /// <summary>
        /// GetHttpMessageTask has no contract parameter, so the contract is kept in a field before
        /// delegating. The message can therefore be built correctly only after ExecuteTask has set
        /// _curentContract on this instance, and the fields hold the values of the latest call.
        /// </summary>
        public override async Task<ExeResult> ExecuteTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {
            _curentContract = contractDetail;
            _currentBatchLogItem = batchLogItem;
            return await base.ExecuteTask(logGuid, contractDetail, batchLogItem);
        }
        protected override async Task<string> GetHttpMessageTask(FileInfoExt fileInfoExt, bool isDtaOhne, string adviceCode)
        {
            string datapath = fileInfoExt.ValnerelFileInfo.OriginalPath.Replace('\\', '/');
            string alias = GetFileAlias(fileInfoExt.ValnerelFileInfo.ValnerelFilename);
            // Form field names are sent with literal quotes, for example "\"FUNCTION\"", matching
            // the LSV and DTA requests.
            MultipartFormDataContent dataContent = new MultipartFormDataContent(Boundary)
            {
                {new StringContent("SENDPAIN001"), "\"FUNCTION\"" },
                {new StringContent(_finnovaParams.BankShortName), "\"BANK\"" },
                {new StringContent("german"), "\"LANGUAGE\"" },
                {new StringContent(_curentContract.Number), "\"CONTRACT\"" }
            };

            StreamContent fileCon = new StreamContent(new MemoryStream(fileInfoExt.ContentBytes));
            fileCon.Headers.Remove("Content-Type");
            fileCon.Headers.Add("Content-Type", "Application/octet-stream");
            // The file name in the header is the original path wrapped in quotes, with its
            // backslashes left unchanged.
            fileCon.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
            {
                Name = "\"FILE\"",
                FileName = "\"" + fileInfoExt.ValnerelFileInfo.OriginalPath + "\""
            };

            dataContent.Add(fileCon, "\"FILE\"", datapath);
            // The bytes are decoded as ISO-8859-15, which maps each byte to one character, so the
            // returned string has one character per body byte.
            return System.Text.Encoding.GetEncoding("ISO-8859-15").GetString(await dataContent.ReadAsByteArrayAsync());
        }
    }
}
