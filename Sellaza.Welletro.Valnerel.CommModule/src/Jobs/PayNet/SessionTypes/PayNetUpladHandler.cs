/*
 * Uploads the file attached to a batch log item to PayNet and turns the outcome into an ExeResult.
 * ExecuteTask gets the file through FileManager, calls DoUpload and maps a cancelled login,
 * success or error code to a status. DoUpload loops over login and upload: each pass gets an
 * authorization from the base handler's GetAuthorization, sends the file content with
 * takeShipmentAsync and, when needed, saves the password back to the contract. Fault codes 2150
 * and 2300 clear _credentials and start another pass, while any other fault ends the loop with
 * that code. It shares _client, _credentials, _payNetContractDto, _valnerelLogger and _logType
 * with BaseHandler.
 */
using XHelper.ServiceContracts;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.PayNet;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using System;
using System.Threading.Tasks;
using PayNetContractDTO = Sellaza.Welletro.Valnerel.InternalContracts.PayNetContractDTO;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.PayNetClient;
using System.ServiceModel;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.PayNet.SessionTypes
{
    /// <summary>
    /// Handler that uploads one payment file to PayNet, retrying the login on the same fault codes
    /// as the list download.
    /// </summary>
    public class PayNetUpladHandler: BaseHandler, ISessionHandler
    {
        private IHelperManager _specificPlatform;
        private IValnerelIntraService _valnerelIntraService;
        private SessionTypeDTO _type;
        private string _languageCode;
        /// <summary>
        /// Built in the constructor and used only to fetch the file to upload.
        /// </summary>
        private FileManager _fileManager;

        public bool SetSessionInactive { get; private set; }

        public PayNetUpladHandler(IHelperManager specificPlatform, IValnerelIntraService valnerelIntraService, IValnerelLogManager valnerelLogger, LogType logType, PayNetParams sellazaParams, SessionTypeDTO type, PayNetContractDTO payNetContractDto, string languageCode, DialogManager dialogManager, BatchLogDTO batchLogDto)
            : base(payNetContractDto, batchLogDto, dialogManager, logType, sellazaParams, valnerelLogger)
        {
            _specificPlatform = specificPlatform;
            _valnerelIntraService = valnerelIntraService;
            _type = type;
            _languageCode = languageCode;
            _fileManager = new FileManager(_specificPlatform, valnerelIntraService, valnerelLogger, logType);
        }

        public async Task<ExeResult> ExecuteTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {
            
            // An XML file is tried first, and a PDF file only if no XML file is found.
            FileInfoExt fileInfoExt = await _fileManager.DownloadFileFromIntraServiceTask(batchLogItem, FileExtension.XML);
            if (fileInfoExt == null)
                fileInfoExt = await _fileManager.DownloadFileFromIntraServiceTask(batchLogItem, FileExtension.PDF);

            await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Message = \"Do upload\"", logGuid);

            var exeResult = new ExeResult
            {
                Result = { ResultCode = 0 },
                Status = ExeStatus.IspContinue
            };

            // If neither file is found, fileInfoExt is null and DoUpload fails when it builds the
            // request.
            var uploadResponse = await DoUpload(logGuid, fileInfoExt);

            // The success message is written only when the upload neither failed nor was
            // cancelled.
            if (uploadResponse.Result.ResultCode == 0 && !uploadResponse.IsCanceled)
                await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Message = \"Upload is successful - out of the loop\"", logGuid);

            // The code and description are copied whatever the outcome, so a fault's code and
            // message reach the caller unchanged.
            exeResult.Result.ResultCode = uploadResponse.Result.ResultCode;
            exeResult.Result.ResultDescription = uploadResponse.Result.ResultDescription;
            // A cancelled login leaves ResultCode at 0, so IsCanceled is checked to report it as a
            // termination.
            exeResult.Status = uploadResponse.IsCanceled ? ExeStatus.IspTerminate : uploadResponse.Result.ResultCode == 0 ? ExeStatus.IspContinue : ExeStatus.IspFatalError;

            return exeResult;
        }

        /// <summary>
        /// Sends the file content in one call; the loop repeats only after login faults.
        /// </summary>
        private async Task<CommResponse> DoUpload(string logGuid, FileInfoExt fileInfoExt)
        {

            // ResultCode stays 0 unless a fault branch below sets it.
            var result = new CommResponse() { Result = new Contracts.BankProtocols.Result() { ResultCode = 0 } };
            // Passed to GetAuthorization on each pass and raised by both login-fault branches.
            var loginAtempt = 0;
            string lastErrorMessage = null;


            while (true)
            {
                // Only FaultException<FaultMsg> is caught here; any other exception leaves
                // DoUpload and ExecuteTask without being handled.
                try
                {
                    var authorization = await GetAuthorization(logGuid, loginAtempt, lastErrorMessage);
                    // A null authorization ends the loop with IsCanceled set and ResultCode still
                    // 0.
                    if (authorization == null)
                    {
                        result.IsCanceled = true;
                        return result;
                    }

                    // The request is rebuilt on each pass, so a retry sends the new authorization
                    // along with the full file content.
                    var request = new ShipmentDeliveryMsg()
                    {
                        Authorization = authorization,
                        Content = new Content() { Value = fileInfoExt.ContentBytes }
                    };

                    // The reply is not read, so an upload counts as successful when no fault is
                    // thrown.
                    await _client.takeShipmentAsync(request);

                    //Password must be persisted to be readily available next time
                    if (!String.IsNullOrWhiteSpace(_payNetContractDto.Password))
                    {
                        // Runs only when the contract already holds a password; that password is
                        // then replaced with the one in _credentials and the contract is saved.
                        _payNetContractDto.Password = _credentials.Password;
                        //update contract
                        await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\"  Call ValnerelIntraService.SaveContractExt", logGuid);
                        await _valnerelIntraService.SaveContract(_payNetContractDto);
                    }

                }
                catch (FaultException<FaultMsg> ex)
                {
                    int errorCode;
                    // A fault whose ErrorCode is not numeric gets result code 9.
                    if (!int.TryParse(ex.Detail.ErrorCode, out errorCode))
                    {
                        result.Result.ResultCode = 9;
                        result.Result.ResultDescription = "<ErrorCode> Not an integer.";
                        return result;
                    }

                    //First attempt failed at some point
                    if (errorCode == 2150 && loginAtempt < 5)
                    {
                        loginAtempt += 1;
                        _credentials = null;
                        lastErrorMessage = ex.Detail.ErrorMessage;
                        continue;
                    }

                    //Username-Password are wrong
                    if (errorCode == 2300)
                    {
                        // No attempt limit applies to 2300, so the loop goes on as long as this
                        // code comes back and GetAuthorization keeps returning an authorization.
                        loginAtempt += 1;
                        _credentials = null;
                        lastErrorMessage = ex.Detail.ErrorMessage;
                        _payNetContractDto.Contract.Number = null;
                        continue;
                    }

                    // Any other code is returned with the fault's message, and ExecuteTask reports
                    // it as IspFatalError.
                    result.Result.ResultCode = errorCode;
                    result.Result.ResultDescription = ex.Detail.ErrorMessage;
                    return result;

                }

                // Reached only after a successful upload, which leaves ResultCode at 0.
                break;

            }

            // Reached only through the break after a successful upload.
            return result;
        }
    }
}
