/*
 * Uploads one DTA payment file from a batch log item to the bank as an OFX request and records the
 * outcome. ExecuteTask runs DoUploadTask through the base class's ExecuteHandledTask. DoUploadTask
 * downloads the file through FileManager, builds the request in GetDtaUploadRequest, posts it
 * through UploadTask and Post2BankTask, lets DtaResponseManager interpret the XML reply and stores
 * the raw reply as a file on the batch log item. The shared session data supplies a transaction
 * counter that each request increments. _url is replaced by any redirect URL the bank returns, so
 * later posts from the same handler go there.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Login;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.SessionTypes.DTA;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.Valnerel.ServiceContracts;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.SessionTypes.DTA
{
    public class DtaUploadHandler : BriritorBase, ISessionHandler
    {
        protected readonly FileManager _fileManager;

        /// <summary>
        /// Shared with the rest of the session; GetDtaUploadRequest increments its
        /// TransactionIdCounter, so each request from any handler holding this object gets the next
        /// transaction ID.
        /// </summary>
        protected SessionSharedData _sharedData;
        protected Contracts.BankProtocols.BriritorOfx.BriritorOfxParams _briritorOfxParams;
        protected IResponseProcessor _responseManager;
        /// <summary>
        /// Starts as the configured URL and is overwritten by Post2BankTask whenever a response
        /// carries a redirect URL.
        /// </summary>
        protected string _url;

        public DtaUploadHandler(IValnerelIntraService valnerelIntraService, IHelperManager specificPlatform, IValnerelLogManager valnerelLogger, 
            Contracts.Common.IO.LogType logType, Contracts.BankProtocols.BriritorOfx.BriritorOfxParams briritorOfxParams, SessionSharedData sharedData) : base(valnerelIntraService,
            specificPlatform, valnerelLogger, logType)
        {
            _fileManager = new FileManager(specificPlatform, valnerelIntraService, valnerelLogger, logType);

            _briritorOfxParams = briritorOfxParams;
            _url = briritorOfxParams.Url;
            _sharedData = sharedData;

            _responseManager = new DtaResponseManager(valnerelLogger, logType);
        }

        /// <summary>
        /// Passes DoUploadTask to ExecuteHandledTask together with a label, the logger and the log
        /// type used by that helper.
        /// </summary>
        public virtual async Task<Contracts.BankProtocols.ExeResult> ExecuteTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {
            return await ExecuteHandledTask(async () =>
            {
                return await DoUploadTask(logGuid, contractDetail, batchLogItem);
            }, "DtaUploadHandler.ExecuteTask", ValnerelLogger, LogType);
        }

        public bool SetSessionInactive => false;

        /// <summary>
        /// The upload task outline:
        /// The main idea is to:
        /// 1) Downloads the DTA MBX(S) associated with a batch log item from VALNEREL.
        /// 2) Uploads the DTA MBX
        /// 3) Stores the response file(BRIRITOR processed file) in the batch log item
        /// </summary>
        /// <param name="batchLogItem">A batch log item that has DTA MBX file and an associated MPL</param>
        /// <returns>
        /// A result that represents the outcome of the whole process (the outcome comes from the BRIRITOR response file
        /// that contains the result of the upload request we sent them)
        /// </returns>
        public virtual async Task<Contracts.BankProtocols.ExeResult> DoUploadTask(string logGuid,
            ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {
            var res = new Contracts.BankProtocols.ExeResult();

            //1) Gets from VALNEREL the ready to share 'DTA MBX file' that is associated with the input batch item 
            var fileInfoExt = await _fileManager.DownloadFileFromIntraServiceTask(batchLogItem, FileExtension.DTA);
            // A missing file stops the task with result code 1 before any request is built or a
            // transaction ID is used.
            if (fileInfoExt == null)
            {
                res.Status = ExeStatus.IspFatalError;
                res.Result.ResultCode = 1;
                res.Result.ResultDescription = "Cannot find DTA file";
                return res;
            }

            //---------------------------------------------------
            //2) Actual upload

            //make request
            string adviceCode = BatchLogUtil.GetAdviceTypeCodeStr(batchLogItem);
            // The advice type code string is parsed as an integer inside GetDtaUploadRequest and
            // chooses the payment notification mode.
            OfxDtaUploadRequest uploadRequest = GetDtaUploadRequest(adviceCode, 
                contractDetail.Number, fileInfoExt);

            //upload file
            var uploadResponse = await UploadTask(logGuid, uploadRequest);
            // UploadTask reports transport failures as code -1 with the exception message instead
            // of throwing; such a failure ends the task here without storing a response file.
            if (uploadResponse.Result.ResultCode != 0)
            {
                res.Result.ResultCode = uploadResponse.Result.ResultCode;
                res.Result.ResultDescription = uploadResponse.Result.ResultDescription;
                res.Status = ExeStatus.IspFatalError;
                return res;
            }

            //---------------------------------------------------
            //3) Interprets the bank response (xml response) & compose the returning exe result, and save some data in the batch log item
            var uploadResult = await _responseManager.GetResult(logGuid, uploadResponse.XmlResponse, uploadRequest.BriritorDtaMsgsRqV1.DtaUlTrnRq.DtaUlRq.DtaFileName);

            //compose again the response file name and save the bank's response as a file
            string responseFileName = await _fileManager.GenerateResponseFileNameTask("OFX", fileInfoExt.ValnerelFileInfo.OriginalName, "txt");

            // The reply text is stored whatever code GetResult returned; a failed store does not
            // change the code and only appends a note to the description.
            if (!await _fileManager.AddFile2BatchLogItem(batchLogItem, contractDetail,
                    responseFileName, uploadResponse.XmlResponse, "AUTO.PTK.OFX",
                    FilePurposeDTO.EkTxtResponse))
            {
                await ValnerelLogger.ErrorTask(LogType, "LogGuid = \"{0}\" Message = \"Response file is NOT added to BatchLogItemDTO\"", logGuid);

                uploadResult.ResultDescription = uploadResult.ResultDescription + "; Response file is NOT added to BatchLogItemDTO";
            }

            res.Result.ResultCode = uploadResult.ResultCode;
            res.Result.ResultDescription = uploadResult.ResultDescription;
            // Only code 0 maps to Normal; every other code, including 99 from the response checks,
            // becomes IspFatalError.
            res.Status = uploadResult.ResultCode == 0 ? ExeStatus.Normal : ExeStatus.IspFatalError;

            return res; 
        }

        /// <summary>
        /// Creates a new request for DtaUpload (http://ebanking.briritor.com/static/guide/interface/BRIRITOR_Swiss_Direct_5_2_Interface_Description_V5_2.pdf page 53/150)
        /// </summary>
        /// <param name="adviceCode"></param>
        /// <param name="contractNumber"></param>
        /// <param name="fileInfoExt"></param>
        /// <returns></returns>
        private OfxDtaUploadRequest GetDtaUploadRequest(string adviceCode, string contractNumber, FileInfoExt fileInfoExt)
        {
            // int.Parse throws on a non-numeric advice code, before the transaction counter is
            // incremented, so a bad code does not use up a transaction ID.
            int adviceCodeInt = int.Parse(adviceCode);

            OfxDtaUploadRequest uploadRequest = new OfxDtaUploadRequest();

            uploadRequest.SignOnMsgsRqV1 = new SignonRequestMessageSetV1();
            uploadRequest.SignOnMsgsRqV1.SignOnRequest = new SignonRequest(contractNumber, _briritorOfxParams, false);

            // The counter is incremented before it is read, so a counter at 3 gives this request
            // the ID for 4, and the change is seen by every later request using the same shared
            // data.
            _sharedData.TransactionIdCounter++;

            uploadRequest.BriritorDtaMsgsRqV1 = new BRIRITOR_DTAMSGSRQV1();
            uploadRequest.BriritorDtaMsgsRqV1.DtaUlTrnRq = new BRIRITOR_DTAULTRNRQ();
            uploadRequest.BriritorDtaMsgsRqV1.DtaUlTrnRq.TransactionId = _sharedData.GetTransactionId(_sharedData.TransactionIdCounter);
            uploadRequest.BriritorDtaMsgsRqV1.DtaUlTrnRq.DtaUlRq = new BRIRITOR_DTAULRQ();
            // The name is the local time as twelve digits, two each for year, month, day, hour,
            // minute and second; two requests within the same second get the same name, and this
            // name is what DtaResponseManager puts into its result texts.
            uploadRequest.BriritorDtaMsgsRqV1.DtaUlTrnRq.DtaUlRq.DtaFileName = DateTime.Now.ToString("yyMMddHHmmss");

            // The bytes are decoded as ISO-8859-1 and encoded again before Base64. This maps every
            // byte to one character and back, so the file is sent byte for byte in any encoding.
            string sFileContent = Encoding.GetEncoding("ISO-8859-1").GetString(fileInfoExt.ContentBytes, 0, fileInfoExt.ContentBytes.Length);
            byte[] buffer = System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(sFileContent);
            uploadRequest.BriritorDtaMsgsRqV1.DtaUlTrnRq.DtaUlRq.DtaFileContent = Convert.ToBase64String(buffer);

            if (!string.IsNullOrEmpty(uploadRequest.BriritorDtaMsgsRqV1.DtaUlTrnRq.DtaUlRq.DtaFileContent))
            {
                uploadRequest.BriritorDtaMsgsRqV1.DtaUlTrnRq.DtaUlRq.DtaFileContent =
                    uploadRequest.BriritorDtaMsgsRqV1.DtaUlTrnRq.DtaUlRq.DtaFileContent.Replace("<", "&lt;");
                uploadRequest.BriritorDtaMsgsRqV1.DtaUlTrnRq.DtaUlRq.DtaFileContent =
                    uploadRequest.BriritorDtaMsgsRqV1.DtaUlTrnRq.DtaUlRq.DtaFileContent.Replace(">", "&gt;");
                uploadRequest.BriritorDtaMsgsRqV1.DtaUlTrnRq.DtaUlRq.DtaFileContent =
                    uploadRequest.BriritorDtaMsgsRqV1.DtaUlTrnRq.DtaUlRq.DtaFileContent.Replace("\\", "&apos;");
            }

            // Codes 0, 1 and 4 have their own notification modes; every other value, e.g. 2 or 3,
            // is sent as COLLECTIVE_WITH_TOTAL.
            switch (adviceCodeInt)
            {
                case 0:
                    uploadRequest.BriritorDtaMsgsRqV1.DtaUlTrnRq.DtaUlRq.PmtNotification = "SINGLE";
                    break;
                case 1:
                    uploadRequest.BriritorDtaMsgsRqV1.DtaUlTrnRq.DtaUlRq.PmtNotification = "SINGLE_WITH_ADVICE";
                    break;
                case 4:
                    uploadRequest.BriritorDtaMsgsRqV1.DtaUlTrnRq.DtaUlRq.PmtNotification = "COLLECTIVE";
                    break;
                default:
                    uploadRequest.BriritorDtaMsgsRqV1.DtaUlTrnRq.DtaUlRq.PmtNotification = "COLLECTIVE_WITH_TOTAL";
                    break;
            }

            return uploadRequest;
        }

        /// <summary>
        /// Uploads a DTA file that contains a list of payments.
        /// </summary>
        protected async Task<FileUploadResponse> UploadTask(string logGuid, OfxDtaUploadRequest request)
        {
            // Both catch branches set code -1 and capture the exception; it is logged after the
            // try/catch and not rethrown, so callers see only the code and description.
            var exceptionInfo = (System.Runtime.ExceptionServices.ExceptionDispatchInfo) null;
            var dtaRes = new FileUploadResponse();
            // Code 0 means only that no exception occurred; XmlResponse may still be null when the
            // bank returned no body.
            dtaRes.Result.ResultCode = 0;

            try
            {
                dtaRes.XmlResponse = await Post2BankTask(logGuid, request);
            }
            catch (System.Net.WebException e)
            {
                exceptionInfo = System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e);

                dtaRes.Result.ResultCode = -1;
                dtaRes.Result.ResultDescription = $"WebException in DtaUploadHandler.UploadTask: Message = \"{e.Message}\"";
            }
            catch (Exception ex)
            {
                exceptionInfo = System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex);

                dtaRes.Result.ResultCode = -1;
                dtaRes.Result.ResultDescription = $"Exception in DtaUploadHandler.UploadTask: Message = \"{ex.Message}\"";
            }

            if (exceptionInfo != null && exceptionInfo.SourceException != null)
            {
                await ValnerelLogger.FatalExceptionTask(LogType, exceptionInfo.SourceException,
                    "Exception in DtaUploadHandler.UploadTask: ");
            }

            return dtaRes;
        }

        protected async Task<string> Post2BankTask(string logGuid, OfxDtaUploadRequest request)
        {
            // The request object is serialized to UTF-8 XML text and handed to the string
            // overload, which derived classes can override.
            string requestContent = XmlUtil.Serialize(request, Encoding.UTF8);
            return await Post2BankTask(logGuid, requestContent);
        }

        protected virtual async Task<string> Post2BankTask(string logGuid, string requestContent)
        {
            // The request holds the sign-on element and the Base64 file content, so it is logged
            // masked; empty stays empty.
            await ValnerelLogger.InfoTask(LogType, "POST Url = \"{0}\" HttpProxy = \"{1}\" HttpProxyUser = \"{2}\" RequestMessage = \"{3}\"",
                _url, _briritorOfxParams.HttpProxy, _briritorOfxParams.HttpProxyUser, string.IsNullOrEmpty(requestContent) ? string.Empty : "*****");

            // Redirects are not followed automatically; a redirect URL in the response is kept in
            // _url instead and used by the next post from this handler.
            var xRequest = new XHttpWebRequestPar()
            {
                Method = HttpMethod.Post,
                AllowAutoRedirect = false,
                Url = _url,
                ProxyUrl = _briritorOfxParams.HttpProxy,
                Timeout = null,
                ContentType = "application/x-ofx",
                Message = requestContent,
                RequestEncoding = Encoding.UTF8,
                ResponseEncoding = Encoding.UTF8,
                UserAgent = BriritorOfxConstants.USER_AGENT,
                TlsVersion = "tls1.2"
            };

            XHttpWebResponse xResponse = await SpecificPlatform.HttpWebRequest.Post(xRequest);
            await ValnerelLogger.InfoTask(LogType, "XmlResponse = \"{0}\"", xResponse != null ? xResponse.XmlData : string.Empty);
            // The current call still returns this response's body; only later posts go to the
            // saved redirect URL.
            if (xResponse != null && !string.IsNullOrEmpty(xResponse.RedirectUrl))
            {
                _url = xResponse.RedirectUrl;
                await ValnerelLogger.InfoTask(LogType, "RedirectUrl = \"{0}\"", xResponse.RedirectUrl);
            }

            // A missing response or an empty body becomes null, which DtaResponseManager.GetResult
            // reports as code 99.
            if (xResponse == null || string.IsNullOrEmpty(xResponse.XmlData))
            {
                return null;
            }

            return xResponse.XmlData;
        }
    }
}
