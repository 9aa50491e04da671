/*
 * Uploads one payment file taken from the batch item to the e-finance service, with request
 * options built from the batch parameter and the session type. A belanztype attribute turns on
 * three confirmation flags, and the session type chooses priority, payroll flag, file format and
 * the file extension to fetch. The actual upload and file reference are done by BaseUploadHandler.
 * The upload's response data is always attached to the batch item as a text file, and the result
 * code is mapped to terminate, fatal or continue.
 */
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EFinance;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.EFinance.SessionTypes
{
    public class EZagUploadHandler : BaseUploadHandler, ISessionHandler
    {
        private readonly XHelper.ServiceContracts.IHelperManager _specificPlatform;
        private readonly IValnerelIntraService _valnerelIntraService;
        private readonly IValnerelLogManager _valnerelLogger;
        private readonly LogType _logType;
        private readonly SellazaParams _sellazaParams;
        private readonly SessionTypeDTO _type;
        private readonly EFinanceContractDTO _contract;
        private readonly string _sessionId;


        private readonly FileManager _fileManager;

        public EZagUploadHandler(
            XHelper.ServiceContracts.IHelperManager specificPlatform,
            IValnerelIntraService valnerelIntraService,
            IValnerelLogManager valnerelLogger,
            LogType logType,
            SellazaParams sellazaParams,
            SessionTypeDTO type,
            EFinanceContractDTO contract,
            string sessionId) : base(specificPlatform, valnerelIntraService, valnerelLogger, logType, sellazaParams, type, contract, sessionId)
        {
            _specificPlatform = specificPlatform;
            _valnerelIntraService = valnerelIntraService;
            _valnerelLogger = valnerelLogger;
            _logType = logType;
            _sellazaParams = sellazaParams;
            _type = type;
            _contract = contract;
            _sessionId = sessionId;

            _fileManager = new FileManager(_specificPlatform, valnerelIntraService, valnerelLogger, logType);
        }

        /// <summary>
        /// Sets the status from the upload result: password-related codes give IspTerminate, any
        /// other nonzero code gives IspFatalError, and NoError gives IspContinue.
        /// </summary>
        public async Task<ExeResult> ExecuteTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {
            var prio = 0;
            var auftrBest = 0;
            var ausfBest = 0;
            var lohnzahlung = 0;
            var fileFormat = 0;
            // Always 0 in this handler and passed to UploadTask as-is.
            var sessionExit = 0;
            var einzelBest = 0;

            // set request Option from remit-option in .net-XML
            var valueAsString = XmlUtil.GetAttributeValue(batchLogItem.Parameter, "belanztype", "value", "0");
            // The attribute defaults to "0"; a value that does not parse, or one outside 0 to 7,
            // leaves all three confirmation flags at 0.
            var valueAsInt = 0;
            if (int.TryParse(valueAsString, out valueAsInt))
            {
                // Each case switches on a fixed mix of the three flags; for example, 5 sets
                // auftrBest, einzelBest and ausfBest to 1, and 4 sets only einzelBest and
                // ausfBest.
                switch (valueAsInt)
                {
                    case 0:
                        break;
                    case 1:
                        auftrBest = 1;
                        break;
                    case 2:
                        ausfBest = 1;
                        break;
                    case 3:
                        auftrBest = 1;
                        ausfBest = 1;
                        break;
                    case 4:
                        einzelBest = 1;
                        ausfBest = 1;
                        break;
                    case 5:
                        auftrBest = 1;
                        einzelBest = 1;
                        ausfBest = 1;
                        break;
                    case 6:
                        auftrBest = 1;
                        einzelBest = 1;
                        break;
                    case 7:
                        einzelBest = 1;
                        break;
                }
            }

            FileInfoExt fileInfoExt;
            // The session type sets prio to 0 or 2, lohnzahlung to 0 or 1, and fileFormat to 0 or
            // 4, and picks the extension of the file fetched from the intra service.
            switch (_type)
            {
                case SessionTypeDTO.EFinanceEZag:
                    prio = 0;
                    lohnzahlung = 0;
                    fileFormat = 0;
                    fileInfoExt = await _fileManager.DownloadFileFromIntraServiceTask(batchLogItem, FileExtension.EZAG);
                    break;
                case SessionTypeDTO.EFinanceEZag9xx:
                    prio = 0;
                    lohnzahlung = 0;
                    fileFormat = 4;
                    // For this type, einzelBest is cleared whatever belanztype chose; for example,
                    // belanztype 5 then sends only auftrBest and ausfBest.
                    einzelBest = 0;
                    fileInfoExt = await _fileManager.DownloadFileFromIntraServiceTask(batchLogItem, FileExtension.DD);
                    break;
                case SessionTypeDTO.EFinanceEZagEil:
                    prio = 2;
                    lohnzahlung = 0;
                    fileFormat = 0;
                    fileInfoExt = await _fileManager.DownloadFileFromIntraServiceTask(batchLogItem, FileExtension.EZAG);
                    break;
                case SessionTypeDTO.EFinanceEzagLsv:
                    prio = 0;
                    lohnzahlung = 1;
                    fileFormat = 0;
                    fileInfoExt = await _fileManager.DownloadFileFromIntraServiceTask(batchLogItem, FileExtension.EZAG);
                    break;
                case SessionTypeDTO.EFinanceEzagLsvEil:
                    prio = 2;
                    lohnzahlung = 1;
                    fileFormat = 0;
                    fileInfoExt = await _fileManager.DownloadFileFromIntraServiceTask(batchLogItem, FileExtension.EZAG);
                    break;
                default:
                    // Any other session type throws before any file is fetched or uploaded.
                    throw new NotSupportedException();
            }

            // The file reference is built from the stored file name of the fetched file.
            var postfinanceFileRef = this.GenPostfinanceFileRef(fileInfoExt.ValnerelFileInfo.ValnerelFilename);

            var uploadResponse = await this.UploadTask(fileInfoExt, postfinanceFileRef, prio, auftrBest, einzelBest, ausfBest,
                lohnzahlung, fileFormat, batchLogItem, sessionExit, logGuid, contractDetail);

            var exceProcessArg = new ExeResult
            {
                Result = uploadResponse.Result
            };

            string responseFileName;
            if (uploadResponse.Result.ResultCode != (int)EFinanceResultCodes.NoError)
            {
                var resultCode = uploadResponse.Result.ResultCode;
                // These four password-state codes end the session (IspTerminate) instead of being
                // treated as a fatal upload error.
                if (resultCode == (int)EFinanceResultCodes.PwOld ||
                    resultCode == (int)EFinanceResultCodes.PwNewMissing ||
                    resultCode == (int)EFinanceResultCodes.PwNewInvalid ||
                    resultCode == (int)EFinanceResultCodes.PwForcedChange)
                {
                    exceProcessArg.Status = ExeStatus.IspTerminate;
                }
                else
                {
                    exceProcessArg.Status = ExeStatus.IspFatalError;
                }
            }
            else
            {
                exceProcessArg.Status = ExeStatus.IspContinue;
            }

            // Generate the response file name
            responseFileName = await _fileManager.GenerateResponseFileNameTask("EFN", fileInfoExt.ValnerelFileInfo.OriginalName, "txt");

            // The response file is attached whether the upload succeeded or not, named from the
            // original file name with prefix "EFN" and extension "txt".
            var addFileResult = await _fileManager.AddFile2BatchLogItem(batchLogItem, contractDetail, responseFileName, uploadResponse.UploadData, "AUTO.PTK.EFIN", FilePurposeDTO.Other);
            // A failed attach is logged and noted in the description, but the status chosen above
            // is kept.
            if (!addFileResult)
            {
                await _valnerelLogger.ErrorTask(_logType, @"LogGuid = ""{0}"" Message = ""Response file is NOT added to BatchLogItemDTO""", logGuid);
                uploadResponse.Result.ResultDescription = uploadResponse.Result.ResultDescription + "; Response file is NOT added to BatchLogItemDTO";
            }
            return exceProcessArg;
        }

        public bool SetSessionInactive { get; private set; }
    }
}
