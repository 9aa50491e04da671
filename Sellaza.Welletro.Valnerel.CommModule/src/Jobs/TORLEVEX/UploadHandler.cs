/*
 * Uploads the payment file of a PAIN1 item and, when the bank asks for it, collects a signature
 * code from the user and submits it. ExecuteTask fetches the file from the intra service, posts it
 * as a multipart form with the login cookies, and reads the JSON answer. A status report is stored
 * on the item and checked for rejection. A signing request with a cryptogram leads to a photo TAN
 * dialog, a verification post and a check of its verdict. Outcomes are built by the inherited
 * result helpers, and AuthCookies must be set before ExecuteTask runs.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.TORLEVEX;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.UI;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Resources;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Newtonsoft.Json;
using System.Net;
using System.Threading.Tasks;
using System;
using XHelper.ServiceContracts.Data;
using XHelper.ServiceContracts;

using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.TORLEVEX
{
    public class UploadHandler : CommResultsHandler, ISessionHandler
    {
        protected TORLEVEXDialogManager _torlevexDialogManager;
        protected readonly IHelperManager _specificPlatform;
        protected readonly FileManager _fileManager;
        protected readonly TORLEVEXParams _sellazaParams;
        protected readonly BatchLogDTO _batchLogDto;
        /// <summary>
        /// Both paths are appended to the base URL given to the constructor.
        /// </summary>
        protected const string UPLOAD_URL = "/rest/thirdparty/pain001/upload";
        protected const string UPLOAD_SIGN_FILE = "/rest/thirdparty/pain001/approve";
        protected string _baseUrl;

        public CookieCollection AuthCookies { get; set; }

        public UploadHandler(IValnerelIntraService valnerelIntraService, IHelperManager specificPlatform, IValnerelLogManager valnerelLogger, LogType logType, BatchLogDTO batchLogDto, TORLEVEXParams sellazaParams, DialogManager dialogManager, string baseUrl)
          : base(valnerelLogger, logType)
        {
            this._specificPlatform = specificPlatform;
            this._sellazaParams = sellazaParams;
            this._specificPlatform = specificPlatform;
            this._baseUrl = baseUrl;
            this._fileManager = new FileManager(this._specificPlatform, valnerelIntraService, valnerelLogger, logType);
            this._batchLogDto = batchLogDto;
            this._torlevexDialogManager = new TORLEVEXDialogManager(valnerelIntraService, specificPlatform, valnerelLogger, logType, batchLogDto, sellazaParams, dialogManager);
        }



        /// <summary>
        /// Always false, so the job never marks the session inactive after an upload.
        /// </summary>
        public bool SetSessionInactive
        {
            get
            {
                return false;
            }
        }

        public async Task<ExeResult> ExecuteTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {
            ExeResult exeResult = new ExeResult();
            FileExtension ext = FileExtension.P001;
            // The item's payment file is looked up by the P001 extension; a null result ends the
            // item with a general error before any request is sent.
            FileInfoExt fileInfoExt = await _fileManager.DownloadFileFromIntraServiceTask(batchLogItem, ext);


            if (fileInfoExt == null)
            {
                exeResult = await base.processGeneralError(
                    string.Format("Cannot locate {0} file", ext.ToString()));
                return exeResult;
            }

            XHttpWebResponse xResponse = await _uploadPaymentFileHttpPostTask(logGuid, fileInfoExt);

            // Any status other than 200 skips parsing and reports a send error, with the response
            // body when one exists.
            if (xResponse.StatusCode == HttpStatusCode.OK)
            {
                // The answer is parsed as JSON even though it arrives in the XmlData field.
                PainUploadResponse uploadResponse = JsonConvert.DeserializeObject<PainUploadResponse>(xResponse.XmlData);
                // The same response file name is used for a stored status report and for a stored
                // sign response.
                string logResponseFileName = await _fileManager.GenerateResponseFileNameTask("TORLEVEX", fileInfoExt.ValnerelFileInfo.OriginalName, "xml");
                string fileExtension = FileManager.GetDefaultFileExtension(SessionTypeDTO.PAIN1, contractDetail);
                bool bOk = true;
                // When a status report is present it is saved and the sign branch is skipped; a
                // report that contains "RJCT" ends the item as a rejected payment.
                if (!string.IsNullOrEmpty(uploadResponse.Pain002Response))
                {
                    if (uploadResponse.Pain002Response.Contains("RJCT"))
                    {
                        bOk = false;
                    }
                    // The whole response body is stored, rejected or not. Without a rejection,
                    // exeResult stays the ExeResult created at the start of the method.
                    await this._fileManager.AddFile2BatchLogItem(batchLogItem, contractDetail, logResponseFileName, xResponse.XmlData, "AUTO.PTK.TORLEVEX.P002", FilePurposeDTO.OTHER);
                    if (!bOk)
                    {
                        exeResult = await this.processGeneralError(Resources.StringResource.TORLEVEX_PaymentRejected, null);
                    }
                }
                else if (uploadResponse.SignRequest != null && bOk == true)
                {
                    // A signing request without a cryptogram falls to the next branch, which
                    // checks the upload body for RJCT instead.
                    if (uploadResponse.SignRequest != null && !string.IsNullOrEmpty(uploadResponse.SignRequest.crontoCryptogram))
                    {
                        // Shows the cryptogram to the user and waits for the code read from it; an
                        // empty code ends the item with a dialog-input error.
                        ChallengeUserInput challengeUserInput = await _torlevexDialogManager.GetPhotoTanChallenge(uploadResponse.SignRequest.crontoCryptogram, "PainSign001", contractDetail, batchLogItem);

                        if (!string.IsNullOrEmpty(challengeUserInput.ResponseCode))
                        {
                            // The id from the upload answer ties the code to this payment, and the
                            // operation name tells the approve endpoint which verification to run.
                            VerifyCrontoRequest request = new VerifyCrontoRequest()
                            {
                                id = uploadResponse.SignRequest.id,
                                operation = "VERIFY_CRONTO_OFFLINE",
                                token = challengeUserInput.ResponseCode,

                            };
                            XHttpWebResponse response_ = await _uploadTransactionSignCode(logGuid, request);
                            if (response_.StatusCode == HttpStatusCode.OK)
                            {
                                // The sign response is stored before its verdict is read, so it is
                                // kept even when signing fails.
                                await _fileManager.AddFile2BatchLogItem(batchLogItem, contractDetail, logResponseFileName, response_.XmlData, "AUTO.PTK.TORLEVEX.P002", FilePurposeDTO.OTHER);
                                exeResult = await this.processSignTransactionResponse(response_.XmlData);
                            }
                            else
                            {
                                exeResult = await this.processNetworkCommError(Resources.StringResource.TORLEVEX_ErrorSignTransaction, xResponse.XmlData, (int)response_.StatusCode, 99);
                            }
                        }
                        else
                        {
                            exeResult = await base.processGeneralError(Resources.StringResource.TORLEVEX_FailedToReadDialogImput, null);
                        }
                    }
                    else if (xResponse.StatusCode == HttpStatusCode.OK)
                    {
                        if (xResponse.XmlData.Contains("RJCT"))
                        {
                            exeResult = await this.processGeneralError(Resources.StringResource.TORLEVEX_PaymentRejected, null);
                        }
                        else
                        {
                            // Neither a rejection nor a cryptogram: the upload body is handed to
                            // processContinue.
                            exeResult = await processContinue(xResponse.XmlData);
                        }
                    }
                    else
                    {
                        exeResult = await base.processGeneralError(Resources.StringResource.TORLEVEX_CryptogramError);
                    }
                }
                else
                {
                    // A 200 answer that has neither a status report nor a signing request is
                    // treated as a rejected transaction with code 99.
                    exeResult = await this.processNetworkCommError(Resources.StringResource.TORLEVEX_TransactionRejected, uploadResponse.Pain002Response, (int)xResponse.StatusCode, 99);
                }
            }

            else if (xResponse.XmlData != null)
            {
                exeResult = await this.processNetworkCommError(Resources.StringResource.TORLEVEX_ErrorSendingPayment, xResponse.XmlData, (int)xResponse.StatusCode, 99);

            }
            else
            {
                exeResult = await this.processNetworkCommError(Resources.StringResource.TORLEVEX_ErrorSendingPayment, string.Empty, (int)xResponse.StatusCode, 99);
            }


            return exeResult;
        }

        /// <summary>
        /// Posts the file bytes as a multipart form field named pain001, with content type text/xml
        /// replacing the parameter default. The login cookies are copied one by one into the
        /// request's own collection.
        /// </summary>
        private async Task<XHttpWebResponse> _uploadPaymentFileHttpPostTask(string logGuid, FileInfoExt fileInfoExt)
        {
            string url = _baseUrl + UPLOAD_URL;
            XHttpWebRequestPar requestPar_ = TORLEVEXJob.CreateHttpRequest(HttpMethod.POST, url, null, string.Empty, _sellazaParams);
            requestPar_.ContentType = "text/xml";
            requestPar_.MultipartFileContent = fileInfoExt.ContentBytes;
            if (AuthCookies.Count > 0)
            {
                foreach (Cookie cookie in AuthCookies)
                {
                    requestPar_.Cookies.Add(cookie);
                }
            }
            await _valnerelLogger.DebugTask(_logType, "UploadPayment SessionType = \"{0}\" OriginalFileName = \"{1}\" - POST Url = \"{2}\" ProxyUrl =\"{3}\" Timeout = \"{4}\"",
            new object[5]
            {
          "Pain0001",
          fileInfoExt != null && fileInfoExt.ValnerelFileInfo != null ?  fileInfoExt.ValnerelFileInfo.OriginalName : string.Empty,
          requestPar_.Url,
          requestPar_.ProxyUrl,
          requestPar_.Timeout
            });
            XHttpWebResponse response_ = await _specificPlatform.HttpWebRequest.PostFormFile(requestPar_, "pain001");
            await _valnerelLogger.DebugTask(_logType, "UploadPayment StatusCode = \"{0}\" Data =\"{1}\"",
            new object[2]
            {
          (int) response_.StatusCode,
          response_.XmlData
            });
            return response_;
        }

        /// <summary>
        /// Posts the verification request as JSON to the approve path. Unlike the upload, the
        /// request is given the AuthCookies collection object itself rather than copies of its
        /// cookies.
        /// </summary>
        private async Task<XHttpWebResponse> _uploadTransactionSignCode(string logGuid, VerifyCrontoRequest request)
        {
            string url = _baseUrl + UPLOAD_SIGN_FILE;
            string jsonString = JsonConvert.SerializeObject(request);

            XHttpWebRequestPar requestPar_ = TORLEVEXJob.CreateHttpRequest(HttpMethod.POST, url, null, jsonString, _sellazaParams);

            requestPar_.Cookies = AuthCookies;

            await _valnerelLogger.DebugTask(_logType, "Sign Payment, url={0}, request={1} ", new object[2] { url, jsonString });

            XHttpWebResponse response_ = await _specificPlatform.HttpWebRequest.PostWithCustomHttpCodes(requestPar_, true);
            await _valnerelLogger.DebugTask(_logType, "Sign Payment StatusCode = \"{0}\" Data =\"{1}\"",
            new object[2]
            {
          (int) response_.StatusCode,
          response_.XmlData
            });
            return response_;
        }

        /// <summary>
        /// Reads the verdict from the JSON answer. Only "CORRECT" gives IspContinue with result
        /// code 0 and the raw payload as bank response. Any other verdict becomes a general error
        /// with the verdict appended, and a payload that fails to parse becomes an error with the
        /// payload appended.
        /// </summary>
        private async Task<ExeResult> processSignTransactionResponse(string payload)
        {

            ExeResult result_ = new ExeResult();
            try
            {
                VerifyCrontoResponse deserialized = JsonConvert.DeserializeObject<VerifyCrontoResponse>(payload);
                if (deserialized.TransactionSigningVerificationResult == "CORRECT")
                {
                    result_ = new ExeResult()
                    {
                        Status = ExeStatus.IspContinue,
                        BankResponse = new BankResponse { Code = "0", Message = payload },
                        Result = new Result { ResultCode = 0, ResultDescription = StringResource.TORLEVEX_SignCorrect }
                    };
                }
                else
                {
                    result_ = await this.processGeneralError(StringResource.TORLEVEX_ErrorSignTransaction + ":" + deserialized.TransactionSigningVerificationResult);
                }
            }
            catch (Exception ex)
            {
                result_ = await this.processGeneralError(StringResource.TORLEVEX_ErrorDeserializing + payload);
            }
            return result_;

        }



    }
}
