/*
 * Uploads a payment file for an e-finance session. It picks the file format and file extension
 * from the session type, fetches the batch item's file through a FileManager, hands it to the
 * inherited upload routine, and maps the upload's result code to an execution status. The
 * handler's fields are fixed at construction, and the FileManager is built from the same platform,
 * service and logging values that are passed to the base class.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EFinance;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.EFinance.SessionTypes
{
    public class PainUploadHandler : BaseUploadHandler, ISessionHandler
    {
        private readonly IHelperManager _specificPlatform;
        private readonly IValnerelIntraService _valnerelIntraService;
        private readonly IValnerelLogManager _valnerelLogger;

        private readonly LogType _logType;

        private readonly SellazaParams _sellazaParams;
        private readonly SessionTypeDTO _type;
        private readonly EFinanceContractDTO _contract;
        private readonly string _sessionId;
        private FileManager _fileManager;

        public PainUploadHandler(IHelperManager specificPlatform, IValnerelIntraService valnerelIntraService, IValnerelLogManager valnerelLogger, LogType logType, SellazaParams sellazaParams,SessionTypeDTO type, EFinanceContractDTO contract, string sessionId) : base(specificPlatform, valnerelIntraService, valnerelLogger, logType, sellazaParams, type, contract, sessionId)
        {
            _specificPlatform = specificPlatform;
            _valnerelIntraService = valnerelIntraService;
            _valnerelLogger = valnerelLogger;
            _logType = logType;
            _sellazaParams = sellazaParams;
            _type = type;
            _contract = contract;
            _sessionId = sessionId;
            // The file manager is created once per handler, and ExecuteTask uses it to download
            // the file that will be uploaded.
            _fileManager = new FileManager(_specificPlatform, _valnerelIntraService, _valnerelLogger, _logType);
        }

        public async Task<ExeResult> ExecuteTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {
            int dammyValue = 0; //Dammy Value
            // Every supported case below sets fileFormat again, and unsupported types throw, so
            // this initial value is never the one passed on.
            int fileFormat = 5;
            int sessionExit = 0;

            FileInfoExt fileInfo;
            // EfPainUpload uploads a P001 file as format 5, and EfPainPostUpload uploads a P008
            // file as format 8. Any other session type throws NotSupportedException.
            switch (_type)
            {
                case SessionTypeDTO.EfPainUpload:
                    fileFormat = 5;
                    fileInfo = await _fileManager.DownloadFileFromIntraServiceTask(batchLogItem, FileExtension.P001);
                    break;
                case SessionTypeDTO.EfPainPostUpload:
                    fileFormat = 8;
                    fileInfo = await _fileManager.DownloadFileFromIntraServiceTask(batchLogItem, FileExtension.P008);
                    break;
                default:
                    throw new NotSupportedException();
            }

            // The five zero values are the ones marked as dummy, the second argument is null and
            // sessionExit is 0. Only the file, format, batch item, log id and contract vary per
            // call.
            var uploadResult = await UploadTask(fileInfo, null,
                            //  Dammy Values 
                            dammyValue, dammyValue, dammyValue, dammyValue, dammyValue,
                            fileFormat, batchLogItem, sessionExit,
                            logGuid, contractDetail);

            // The upload's Result is passed on unchanged, and only Status is decided here.
            var exeResult = new ExeResult()
            {
                Result = uploadResult.Result
            };

            if (uploadResult.Result.ResultCode != 0)
            {
                // Codes 1 to 4 end the session with IspTerminate. Any other nonzero code, such as
                // -1 or 99, gives IspFatalError, and only 0 continues.
                switch (uploadResult.Result.ResultCode)
                {
                    //  Application errors (user error, data error, environment error, crash)
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                        //  Stop SessionId completly
                        exeResult.Status = ExeStatus.IspTerminate;
                        break;
                    default:
                        //  Fatal errors
                        exeResult.Status = ExeStatus.IspFatalError;
                        break;
                }
            }
            else
            {
                exeResult.Status = ExeStatus.IspContinue;
            }

            return exeResult;
        }

        public bool SetSessionInactive { get; private set; }
    }
}
