/*
 * Uploads a DTA or pain.001 payment file to the EvvizaNet bank API and, when the bank's reply asks
 * for it, has a subclass sign the payment before confirming it with a PUT. ExecuteTask drives the
 * flow: it picks the file extension from the batch item type, downloads the file, posts it as
 * base64 JSON, decides from the status code and body whether signing is needed, calls the abstract
 * SignPaymentTask, then follows the first link the signing returns. Every exit after the upload
 * attaches the latest bank response text to the batch log item. Results travel as ExeResult
 * values, and processError and GetBankResponse turn error bodies into bank codes and messages.
 */
using Sellaza.Welletro.Valnerel.CommModule.Common;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Resources;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet.SessionTypes
{
    /// <summary>
    /// Base for upload handlers that differ only in how they sign a payment; subclasses supply
    /// SignPaymentTask, and the rest of the upload, confirmation and logging flow lives here.
    /// </summary>
    public abstract class BaseUploadHandler
    {

        /// <summary>
        /// Built in the constructor from the same arguments as this handler, so subclasses can run
        /// EvvizaNet dialogs with the same parameters and login result.
        /// </summary>
        protected EvvizaNetDialogManager _evvizaNetDialogManager;

        protected readonly IHelperManager _specificPlatform;
        protected readonly FileManager _fileManager;
        protected readonly IValnerelLogManager _valnerelLogger;
        protected readonly LogType _logType;
        protected readonly EvvizaParams _sellazaParams;
        protected readonly EvvizaLoginResult _loginResult;
        protected readonly DialogManager _dialogManager;
        protected readonly BatchLogDTO _batchLogDto; 

        /// <summary>
        /// Called by ExecuteTask with the upload response body as xml. When the returned Status is
        /// IspContinue, ExecuteTask reads Data.link[0].href as the confirmation URL, so a
        /// continuing result must carry at least one link. Otherwise its ExeResult and Response are
        /// returned as they are.
        /// </summary>
        public abstract Task<EvvizaDataResult<PaymentFileSigningBase>> SignPaymentTask(string logGuid, string authType,string xml, BatchLogDTO batchLogDto,BatchLogItemDTO batchLogItemDto, ContractDetailDTO contractDetailDto);

        public BaseUploadHandler(IValnerelIntraService valnerelIntraService, IHelperManager specificPlatform, IValnerelLogManager valnerelLogger, LogType logType,
            BatchLogDTO batchLogDto,EvvizaParams sellazaParams, EvvizaLoginResult loginResult, DialogManager dialogManager) 
        {
            _specificPlatform = specificPlatform;
            _valnerelLogger = valnerelLogger;
            _logType = logType;
            _sellazaParams = sellazaParams;
            _loginResult = loginResult;
            _specificPlatform = specificPlatform;
            _valnerelLogger = valnerelLogger;
            _logType = logType;

            // One FileManager serves both the download of the payment file and the attachment of
            // response files to the batch log item.
            _fileManager = new FileManager(_specificPlatform, valnerelIntraService, valnerelLogger, logType);        
            _batchLogDto = batchLogDto;
            _dialogManager = dialogManager;
            _evvizaNetDialogManager = new EvvizaNetDialogManager(valnerelIntraService, specificPlatform, valnerelLogger, logType, batchLogDto, sellazaParams, loginResult, dialogManager);
        }

    
        /// <summary>
        /// Hard-wired to false: these handlers never ask for the session to be marked inactive.
        /// </summary>
        public bool SetSessionInactive
        {
            get
            {
                return false; 
            }
        }

     
        /// <summary>
        /// Runs one upload for a batch log item and returns the final status. A session type other
        /// than DTA or XML upload is logged as fatal and thrown. A missing file is returned as
        /// IspFatalError with code 99.
        /// </summary>
        public async Task<ExeResult> ExecuteTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {
           
            ExeResult exeResult = new ExeResult();

           
            FileExtension ext;

            // DTA_UPLOAD loads a .DTA file and XML_UPLOAD a .P001 file; the same type later picks
            // the fileType sent to the bank and the success status codes.
            switch (batchLogItem.Type)
            {
                case SessionTypeDTO.DTA_UPLOAD:
                    ext = FileExtension.DTA;
                    break;
                case SessionTypeDTO.XML_UPLOAD:
                    ext = FileExtension.P001;
                    break;
                default:
                    await _valnerelLogger.FatalTask(_logType, "Not supported session type : \"{0}\"", batchLogItem.Type);
                    throw new Exception(string.Format("Not supported session type : \"{0}\"", batchLogItem.Type));
            }

            
            FileInfoExt fileInfoExt = await _fileManager.DownloadFileFromIntraServiceTask(batchLogItem, ext);
            if (fileInfoExt == null)
            {
                exeResult.Status = ExeStatus.IspFatalError;
                exeResult.Result.ResultCode = 99;
                exeResult.Result.ResultDescription = string.Format("Cannot locate {0} file", ext.ToString());
                return exeResult;
            }

         
            await _valnerelLogger.DebugTask(_logType, "Parameter : \"{0}\"", batchLogItem.Parameter);

            // The advice type code from the item becomes the chargeNotification value in the
            // upload body, e.g. "1" gives "perOperationChargeNotification".
            string adviceType = BatchLogUtil.GetAdviceTypeCodeStr(batchLogItem);
            string chargeNotification = GetChargeNotification(adviceType);

            // The customer reference is always sent empty from this path.
            EvvizaDataResult uploadResponse = await UploadPaymentFileTask(logGuid, fileInfoExt, batchLogItem.Type, string.Empty, chargeNotification);
            string logResponseFileName = await _fileManager.GenerateResponseFileNameTask("EVVIZA", fileInfoExt.ValnerelFileInfo.OriginalName, "txt");
            // Only DTA response files are tagged with a file type; XML responses get an empty one.
            string fileType = batchLogItem.Type == SessionTypeDTO.DTA_UPLOAD ? "AUTO.PTK.DNT" : string.Empty;
           
            // Any non-continuing upload result ends the job here, but the bank's reply is still
            // stored so it can be inspected. A failed attachment is only appended to the
            // description and does not change the status.
            if (uploadResponse.ExeResult.Status != ExeStatus.IspContinue)
            {
                if (!await _fileManager.AddFile2BatchLogItem(batchLogItem, contractDetail, logResponseFileName, 
                    uploadResponse.Data, fileType, FilePurposeDTO.Unknown))
                {
                    await _valnerelLogger.ErrorTask(_logType, "Response file is NOT added to BatchLogItemDTO");
                    uploadResponse.ExeResult.Result.ResultDescription += "; Response file is NOT added to BatchLogItemDTO";
                }
                      
                await _valnerelLogger.ErrorTask(_logType, "Upload payment file failed {0}", uploadResponse.ExeResult.ToString());
                return uploadResponse.ExeResult;
            }

            // && binds tighter than ||, so signing is skipped when an XML upload returns 204, or
            // when the body does not contain the text "link" for either type. In both cases the
            // upload result itself is the final result.
            if (uploadResponse.ExeResult.BankResponse.Code == "204" && batchLogItem.Type == SessionTypeDTO.XML_UPLOAD || !uploadResponse.Data.Contains("link")) 
            {
                if (!await _fileManager.AddFile2BatchLogItem(batchLogItem, contractDetail, logResponseFileName, 
                    uploadResponse.Data, fileType, FilePurposeDTO.Unknown))
                {
                    await _valnerelLogger.ErrorTask(_logType, "Response file is NOT added to BatchLogItemDTO");
                    uploadResponse.ExeResult.Result.ResultDescription += "; Response file is NOT added to BatchLogItemDTO";
                }

                await _valnerelLogger.DebugTask(_logType, "Sign transaction is not required. {0}", uploadResponse.ExeResult.ToString());
                return uploadResponse.ExeResult;
            }

            // The login's authentication type tells the subclass which signing method to use.
            var signTaskResult = await SignPaymentTask(logGuid, _loginResult.AuthenticationType, uploadResponse.Data, _batchLogDto, batchLogItem, contractDetail);

            exeResult = signTaskResult.ExeResult;
            string response = signTaskResult.Response;

            // Only a continuing signature leads to the PUT; otherwise the signing result and its
            // response text are what get stored and returned.
            if (signTaskResult.ExeResult.Status == ExeStatus.IspContinue)
            {
                var paymentFileSigning = signTaskResult.Data;
                // Only the first link of the signing response is followed; its PUT result replaces
                // both the response text and the status.
                EvvizaDataResult executeTransactionResult = await ExecuteTransactionTask(logGuid, batchLogItem, paymentFileSigning.link[0].href);
                response = executeTransactionResult.Data;
                exeResult = executeTransactionResult.ExeResult;
            }

            // The final response, from signing or from the confirmation PUT, is stored under the
            // same response file name as in the early exits.
            if (!await _fileManager.AddFile2BatchLogItem(batchLogItem, contractDetail, logResponseFileName, response, fileType, FilePurposeDTO.Unknown))
            {
                await _valnerelLogger.ErrorTask(_logType, "Response file is NOT added to BatchLogItemDTO");
                exeResult.Result.ResultDescription += "; Response file is NOT added to BatchLogItemDTO";
            }

            return exeResult;
           
        }

        /// <summary>
        /// Posts the file and maps the HTTP reply to a result whose Data is the raw body.
        /// BankResponse always carries the numeric status as text, e.g. "204", which ExecuteTask
        /// checks. 200 continues for both types and 204 only for XML. Another status with a body is
        /// parsed as a bank error and terminates, and one without a body is fatal.
        /// </summary>
        protected async Task<EvvizaDataResult> UploadPaymentFileTask(string logGuid, FileInfoExt fileInfoExt, SessionTypeDTO sessionTypeDto, string customerRef, string chargeNotification)
        {
            XHttpWebResponse response = await UploadPaymentFileHttpPostTask(logGuid, fileInfoExt, sessionTypeDto, customerRef, chargeNotification);

            EvvizaDataResult operationResult = new EvvizaDataResult();
            operationResult.Data = response.XmlData;
            operationResult.ExeResult.BankResponse = new BankResponse(){ Code = ((int)response.StatusCode).ToString(), Message = response.XmlData};

            if (response.StatusCode == HttpStatusCode.OK || (sessionTypeDto == SessionTypeDTO.XML_UPLOAD && response.StatusCode == HttpStatusCode.NoContent)) {
                operationResult.ExeResult.Status = ExeStatus.IspContinue;
                operationResult.ExeResult.Result.ResultCode = 0;
                operationResult.ExeResult.Result.ResultDescription = "OK";
            }
            else if (!string.IsNullOrEmpty(response.XmlData)) {
                processError(response.XmlData, "Upload file failed.", operationResult.ExeResult);
            }       
            else {
                operationResult.ExeResult.Status = ExeStatus.IspFatalError;
                operationResult.ExeResult.Result.ResultCode = 99;
                operationResult.ExeResult.Result.ResultDescription = "Upload file failed.";
            }

            return operationResult;
        }

        private async Task<XHttpWebResponse> UploadPaymentFileHttpPostTask(string logGuid, FileInfoExt fileInfoExt, SessionTypeDTO sessionTypeDto, string customerRef, string chargeNotification)
        {
            // Any type other than DTA_UPLOAD is sent as "PAIN001"; ExecuteTask only lets DTA and
            // XML uploads reach this point.
            string sessionType = sessionTypeDto == SessionTypeDTO.DTA_UPLOAD ? "DTA" : "PAIN001";

            // The whole file travels inside the JSON body as a base64 string, so the request grows
            // by about a third over the raw file size.
            var postObj = new paymentFile
            {
                fileType = sessionType,
                fileName = fileInfoExt.ValnerelFileInfo.OriginalName,
                customerReference = customerRef,
                chargeNotification = chargeNotification,
                fileContentBase64 = Convert.ToBase64String(fileInfoExt.ContentBytes)
            };

            string bodyStr = Newtonsoft.Json.JsonConvert.SerializeObject(postObj);

            // ForceHTTP must be exactly "Y" to drop TLS; any other value, including lower case
            // "y", keeps https.
            string protocol = _sellazaParams.ForceHTTP == "Y" ? "http" : "https";
            // The path is built as the configured host, then "/IHB_Mobile", then the upload
            // operation constant, with no separator added between them.
            string url = string.Format("{0}://{1}{2}", protocol, _sellazaParams.Url + "/IHB_Mobile", EvvizaNetConstants.FILE_UPLOAD_URL_OPERATION);
            int? timeout = null;
            // Only pain.001 uploads get the configured timeout; DTA uploads pass null and leave
            // the timeout to CreateHttpRequest.
            if (sessionTypeDto == SessionTypeDTO.XML_UPLOAD)
            {
                timeout = _sellazaParams.Pain001UploadTimeout;
            }
            XHttpWebRequestPar requestPar_ = EvvizaNetJob.CreateHttpRequest(HttpMethod.POST, url, timeout, bodyStr, _sellazaParams);

            await _valnerelLogger.DebugTask(_logType, "UploadPayment SessionType = \"{0}\" OriginalFileName = \"{1}\" - POST Url = \"{2}\" ProxyUrl =\"{3}\" Timeout = \"{4}\"",
                sessionTypeDto.ToString(), fileInfoExt != null && fileInfoExt.ValnerelFileInfo != null ? fileInfoExt.ValnerelFileInfo.OriginalName : string.Empty, requestPar_.Url, requestPar_.ProxyUrl, requestPar_.Timeout);
      
            var response_ = await _specificPlatform.HttpWebRequest.PostWithCustomHttpCodes(requestPar_, false);

            await _valnerelLogger.DebugTask(_logType, "UploadPayment StatusCode = \"{0}\" Data =\"{1}\"", (int)response_.StatusCode, response_.XmlData);
   
            return response_; 
        }

        /// <summary>
        /// Marks the result as IspTerminate with code 99 and the given message, and replaces
        /// BankResponse with the code and message parsed from the bank body. The terminate status
        /// is what ExecuteTask sees as a stop after upload or signing.
        /// </summary>
        protected void processError(string bankResult, string sellazaMessage, ExeResult exeResult)
        {
            exeResult.Status = ExeStatus.IspTerminate;
            exeResult.Result.ResultCode = 99;
            exeResult.Result.ResultDescription = sellazaMessage;
            exeResult.BankResponse = GetBankResponse(bankResult);
            // Bank error 50574 gets a localized message from the string resources in place of the
            // bank's own text; the code itself is kept.
            if (!string.IsNullOrEmpty(exeResult.BankResponse.Code) && exeResult.BankResponse.Code == "50574")
            {
                exeResult.BankResponse.Message = StringResource.EVVIZA_Error50574;
            }

        }

        /// <summary>
        /// Lets typed results such as the signing result reuse the same error mapping on their
        /// ExeResult.
        /// </summary>
        protected void processError<T>(string bankResult, string sellazaMessage, EvvizaDataResult<T> operationResult)
        {
            processError(bankResult, sellazaMessage, operationResult.ExeResult);
        }

        /// <summary>
        /// Maps the confirmation PUT reply to a status. Success codes depend on the type: 200 for
        /// DTA and 204 for XML. A success code with a body is checked for an OK or PARTIAL_OK
        /// status. An empty 204 XML reply still counts as OK, while an empty 200 DTA reply
        /// terminates as unknown. Any other code is fatal.
        /// </summary>
        private ExeResult GetExecuteTransactionResult(int statusCode, string bankResponse, SessionTypeDTO sessionType, string message)
        {
            ExeResult exeResult = new ExeResult();

            if ((statusCode == 200 && sessionType == SessionTypeDTO.DTA_UPLOAD) || (statusCode == 204 && sessionType == SessionTypeDTO.XML_UPLOAD))
                {
                if (!string.IsNullOrEmpty(bankResponse))
                {
                    exeResult.Status = ExeStatus.IspContinue;
                    exeResult.Result = new Result();
                    exeResult.Result.ResultCode = 0;
                    exeResult.Result.ResultDescription = "OK";

                    // Any exception in this block, including one from reading status when the body
                    // deserializes to null, ends in the catch below and terminates the job.
                    try
                    {
                        var response = JsonConvert.DeserializeObject<UploadResponse>(bankResponse);
                        // Both OK and PARTIAL_OK count as success, so a partly accepted file
                        // continues; any other status, e.g. "REJECTED", terminates with that
                        // status in the description.
                        if (response.status != PaymentFileStatus.OK.ToString() && response.status != PaymentFileStatus.PARTIAL_OK.ToString())
                        {
                            exeResult.Status = ExeStatus.IspTerminate;
                            exeResult.Result = new Result();
                            exeResult.Result.ResultCode = 99;
                            exeResult.Result.ResultDescription = string.Format("Execute Transaction is not successful Status = {0}", response.status);
                        }
                        else
                        {
                            // On success the raw body is kept as the bank message with the
                            // placeholder code "NA", since this reply carries no bank error id.
                            exeResult.BankResponse = new BankResponse();
                            exeResult.BankResponse.Code = "NA";
                            exeResult.BankResponse.Message = bankResponse;
                        }
                    }
                    catch (Exception)
                    {
                        exeResult.Status = ExeStatus.IspTerminate;
                        exeResult.Result = new Result();
                        exeResult.Result.ResultCode = 99;
                        exeResult.Result.ResultDescription = string.Format("Not possible to deserialize object {0}", bankResponse);
                    }
                }
                else if (statusCode == 204 && sessionType == SessionTypeDTO.XML_UPLOAD)
                {
                    exeResult.Status = ExeStatus.IspContinue;
                    exeResult.Result = new Result();
                    exeResult.Result.ResultCode = 0;
                    exeResult.Result.ResultDescription = "OK";
                }
                else
                {
                    exeResult.Status = ExeStatus.IspTerminate;
                    exeResult.Result = new Result();
                    exeResult.Result.ResultCode = 99;
                    exeResult.Result.ResultDescription = "Unknown EVVIZA response";
                }
            }
            else
            {
                exeResult.Status = ExeStatus.IspFatalError;
                exeResult.Result = new Result();
                exeResult.Result.ResultCode = 99;

                exeResult.Result.ResultDescription = "Execute Transaction is not successful";

                // Only a non-empty body is parsed; with an empty body BankResponse keeps whatever
                // a new ExeResult starts with.
                if(!string.IsNullOrEmpty(bankResponse)) 
                {
                    exeResult.BankResponse = GetBankResponse(bankResponse);
                }
            }

            return exeResult;
        }

        /// <summary>
        /// Reads the bank's error id and message from a response body in the format selected by
        /// MESSAGE_MODE.
        /// </summary>
        private BankResponse GetBankResponse(string strResponse) 
        { 
            BankResponse bankResponse = new BankResponse();
            // In JSON mode the id and message fields are taken. A body that cannot be deserialized
            // yields code "NA" and a message that quotes the raw body.
            if (EvvizaNetJob.MESSAGE_MODE == EvvizaNetConstants.MESSAGE_MODE_JSON)
            {
                
                try
                {
                    var response = JsonConvert.DeserializeObject<EvvizaResponse>(strResponse);
                    bankResponse.Code = response.id;
                    bankResponse.Message = response.message;
                }
                catch (Exception)
                {
                    bankResponse.Code = "NA";
                    bankResponse.Message = string.Format("Not possible to deserialize json object {0}", strResponse);
                }
            }
            else 
            {
                // In the other mode the id is the text between the first "<id>" and "</id>", and
                // the message is the whole body, which can be long.
                string idString = StringUtil.ExtractSubString(strResponse, "<id>", "</id>", 0);
                bankResponse.Code =  idString;
                bankResponse.Message =  strResponse;
            }

            return bankResponse;
        }

        /// <summary>
        /// Confirms a signed payment with a PUT that has an empty body and no explicit timeout to
        /// the link the bank returned. Data is the raw reply. The batch item type decides which
        /// status code counts as success.
        /// </summary>
        public async Task<EvvizaDataResult> ExecuteTransactionTask(string logGuid, BatchLogItemDTO batchLogItem, string confirmationLink)
        {
            string url = confirmationLink;

            XHttpWebRequestPar requestPar_ = EvvizaNetJob.CreateHttpRequest(HttpMethod.PUT, url, null, string.Empty, _sellazaParams);

            await _valnerelLogger.DebugTask(_logType, "ExecuteTransaction {0} Url = \"{1}\" ProxyUrl =\"{2}\" Timeout = \"{3}\"",
                requestPar_.Method, requestPar_.Url, requestPar_.ProxyUrl, requestPar_.Timeout);

            XHttpWebResponse response_ = await _specificPlatform.HttpWebRequest.Put(requestPar_);

            await _valnerelLogger.DebugTask(_logType, "ExecuteTransaction StatusCode = \"{0}\" Data =\"{1}\"", (int)response_.StatusCode, response_.XmlData);
          
            return new EvvizaDataResult()
            {
                Data = response_.XmlData,
                ExeResult = GetExecuteTransactionResult((int)response_.StatusCode, response_.XmlData, batchLogItem.Type, "ExecuteTransaction")
            };
        }

        /// <summary>
        /// Member names are sent to the bank as text through ToString, so renaming a member changes
        /// the value sent in the upload body.
        /// </summary>
        private enum chargeNotification
        {
            globalChargeNotification,
            detailedChargeNotification,
            perOperationChargeNotification,
            noChargeNotification
        };

        private class UploadUserInput
        {
            public ExeResult ExeResult { get; set; }
            public string CustomerReference { get;  set; }
            public string ChargeNotification { get; set; }
        }


        /// <summary>
        /// Maps the advice type code to a charge notification name: "0" is none, "1" per operation,
        /// "2" detailed and "3" global. Any other value, including null or an empty string, falls
        /// to the default and gives "noChargeNotification".
        /// </summary>
        private string GetChargeNotification(string index) 
        {
            string retStr = chargeNotification.noChargeNotification.ToString();

            switch (index)
            {
                case "0":
                    retStr = chargeNotification.noChargeNotification.ToString();
                    break;
                case "1":
                    retStr = chargeNotification.perOperationChargeNotification.ToString();
                    break;
                case "2":
                    retStr = chargeNotification.detailedChargeNotification.ToString();
                    break;
                case "3":
                    retStr = chargeNotification.globalChargeNotification.ToString();
                    break;
                default:
                    retStr = chargeNotification.noChargeNotification.ToString();
                    break;
            }

            return retStr;

        }
    }
}
