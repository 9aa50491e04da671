/*
 * Fetches pending e-bills for each e-bill account of an already logged-in e-finance session and
 * appends each bill, with its metadata and base64 content, to one XML-style download file. For
 * each account, the remote file list is parsed into ReceiveFileItem entries and merged with
 * entries left in a per-account pending file. The merged list is saved before any download, and
 * the pending file is rewritten after each item is handled, so items not yet fetched stay on disk
 * if a run stops. The handlers share the session id, the login result and one FileManager.
 */
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EFinance;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.Net;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.EFinance.SessionTypes
{
    public class EBillDownloadHandler : ISessionHandler
    {
        /// <summary>
        /// One remote e-bill as listed by the file-list call; lists of these are round-tripped
        /// through XmlUtil to the per-account pending file, so the type keeps public settable
        /// properties.
        /// </summary>
        public class ReceiveFileItem
        {
            public string BillerId { get; set; }
            public string TransactionId { get; set; }
            public string DeliveryDate { get; set; }
            public int FileType { get; set; }
            public int VatReadyCode { get; set; }
            public int InfoOnlyCode { get; set; }
        }

        /// <summary>
        /// Relative path of the configuration file that the constructor reads the AllFiles setting
        /// from, looked up per bank id.
        /// </summary>
        protected const string ConfigIniFileRelativePath = @".\" + "isclnt.config.txt";

        private readonly XHelper.ServiceContracts.IHelperManager _specificPlatform;
        private readonly IValnerelIntraService _valnerelIntraService;
        private readonly IValnerelLogManager _valnerelLogger;
        private readonly LogType _logType;
        private readonly SellazaParams _sellazaParams;
        private readonly SessionTypeDTO _type;
        private readonly EFinanceContractDTO _contract;
        private readonly string _sessionId;
        private readonly EFinanaceLoginResult _loginResult;
        /// <summary>
        /// Chooses the file-list filter in DownloadRgList: true asks for all files (status 2),
        /// false only for files not yet downloaded (status 1).
        /// </summary>
        private readonly bool _allFiles;
        private readonly FileManager _fileManager;

        public EBillDownloadHandler(
            XHelper.ServiceContracts.IHelperManager specificPlatform,
            IValnerelIntraService valnerelIntraService,
            IValnerelLogManager valnerelLogger,
            LogType logType,
            SellazaParams sellazaParams,
            SessionTypeDTO type,
            EFinanceContractDTO contract,
            string sessionId,
            EFinanaceLoginResult loginResult)
        {
            _specificPlatform = specificPlatform;
            _valnerelIntraService = valnerelIntraService;
            _valnerelLogger = valnerelLogger;
            _logType = logType;
            _sellazaParams = sellazaParams;
            _type = type;
            _contract = contract;
            _sessionId = sessionId;
            _loginResult = loginResult;
            // Only "Y", "y", "1", "J" or "j" turn AllFiles on; any other value, including the
            // default "N" passed here, leaves it off.
            var t = _specificPlatform.ConfigManager.GetProfileValue(_contract.Contract.BankId, "AllFiles", "N", ConfigIniFileRelativePath);
            if (t == "Y" || t == "y" || t == "1" || t == "J" || t == "j")
                _allFiles = true;
            else
                _allFiles = false;

            // Every file read, write and append in this handler goes through this one FileManager.
            _fileManager = new FileManager(specificPlatform, valnerelIntraService, valnerelLogger, logType);
        }

        /// <summary>
        /// Returns IspFatalError on the first failing account or item and IspContinue otherwise,
        /// with NoData when nothing ended up in the download file.
        /// </summary>
        public async Task<ExeResult> ExecuteTask(string logGuid, ContractDetailDTO contractDetail,
            BatchLogItemDTO batchLogItem)
        {
            // Without any e-bill account there is nothing to list, so the run stops before the
            // download file is created.
            if (_loginResult.NumberOfEbillAccounts == 0)
            {
                return new ExeResult()
                {
                    Result = new Result()
                    {
                        ResultCode = (int)EFinanceResultCodes.EbillAccountIdInContractIsInvalid,
                        ResultDescription = string.Format("E-Finance - {0} ({1})", "Error: No E-Bill-AccountId in contract", 0)
                    },
                    Status = ExeStatus.IspFatalError
                };
            }

            // All accounts share this single content file; DownloadOneEBill appends every
            // downloaded bill to its FullFilePath.
            var file4DownloadedContent = await _fileManager.CreateFile4DownloadedContentTask(contractDetail, batchLogItem, FilePurposeDTO.Other);

            foreach (var account in _loginResult.EBillAccounts)
            {
                // A nonzero code from the list call ends the whole run, so later accounts are not
                // processed.
                var listResult = await DownloadRgList(logGuid, account);
                if (listResult.Result.ResultCode != 0)
                {
                    return new ExeResult()
                    {
                        Result = listResult.Result,
                        Status = ExeStatus.IspFatalError
                    };
                }
                // Pending file name per contract and account; for example, contract number 123 and
                // account 45 give "123.45.txt".
                var fileName = $"{_contract.Contract.Number}.{account.AccountId}.txt";
                var arrayString = await _fileManager.GetFileContent(fileName);

                // Entries left over from an earlier run are kept and the newly listed ones are
                // appended after them, with no check for duplicates.
                var filesToDownload = new List<ReceiveFileItem>();
                if (!string.IsNullOrWhiteSpace(arrayString))
                    filesToDownload = XmlUtil.Deserialize<List<ReceiveFileItem>>(arrayString);
                
                // ParseRg2ReceiveFileList is lazy, so its parsing runs here as AddRange enumerates
                // it.
                var receiveFileList = ParseRg2ReceiveFileList(listResult.Data);
                filesToDownload.AddRange(receiveFileList);
                // Saving the merged list before any download keeps newly listed items on disk even
                // if a download below fails.
                await _fileManager.Write2File(fileName, XmlUtil.Serialize<List<ReceiveFileItem>>(filesToDownload));

                // Walking from the last index down lets RemoveAt(i) shrink the list without
                // shifting entries still to be handled; with three items the order is 2, 1, 0.
                for (var i = filesToDownload.Count - 1; i >= 0; i--)
                {
                    // Each bill is appended to the shared content file, not to the pending file.
                    var resultDownload = await DownloadOneEBill(filesToDownload[i], account, file4DownloadedContent.FullFilePath);
                    if (resultDownload.ResultCode != 0)
                    {
                        return new ExeResult()
                        {
                            Result = resultDownload,
                            Status = ExeStatus.IspFatalError
                        };
                    }
                    // This write still contains the current item; a failed write stops the run
                    // before the item is removed.
                    if (!await _fileManager.Write2File(fileName, XmlUtil.Serialize<List<ReceiveFileItem>>(filesToDownload)))
                    {
                        return new ExeResult()
                        {
                            Result = new Result()
                            {
                                ResultCode = (int) JobsInternalErrorCodes.OpenTargetFileForWriteFailed,
                                ResultDescription = $"Cannot open (append) targetFile ({file4DownloadedContent.FullFilePath})"
                            },
                            Status = ExeStatus.IspFatalError
                        };
                    }
                    // Removal is written straight back, so the pending file only ever keeps items
                    // that have not yet been removed.
                    filesToDownload.RemoveAt(i);
                    await _fileManager.Write2File(fileName, XmlUtil.Serialize<List<ReceiveFileItem>>(filesToDownload));
                }
            }

            // Reads back the shared content file; empty or whitespace-only content means no bill
            // was written to it.
            var data = await _fileManager.GetFileContent(file4DownloadedContent.FullFilePath);

            // Having no data is not an error here: the status stays IspContinue with the NoData
            // code.
            if (string.IsNullOrWhiteSpace(data))
            {
                return new ExeResult()
                {
                    Result = new Result()
                    {
                        ResultCode = (int)EFinanceResultCodes.NoData,
                        ResultDescription = string.Format("E-Finance - {0} ({1})", string.Empty, "No data available")
                    },
                    Status = ExeStatus.IspContinue
                };
            }


            return new ExeResult()
            {
                Result = new Result()
                {
                    ResultCode = (int) EFinanceResultCodes.NoError
                },
                Status = ExeStatus.IspContinue
            };
        }

        /// <summary>
        /// Downloads one bill and appends it as a Document element to fileName, first writing the
        /// XML declaration and the opening Documents tag if the file is still empty.
        /// </summary>
        private async Task<Result> DownloadOneEBill(ReceiveFileItem receiveFileItem, EFinanceEBillAccountData ebillAcount, string fileName)
        {
            // A bill cannot be requested without both ids, so such an item fails with code 9
            // before any network call.
            if (string.IsNullOrWhiteSpace(receiveFileItem.BillerId) || string.IsNullOrWhiteSpace(receiveFileItem.TransactionId))
            {
                return new Result()
                {
                    ResultCode = 9,
                    ResultDescription = $"DownloadOneEBill invalid data: billerId: {receiveFileItem.BillerId}, transactionId: {receiveFileItem.TransactionId}"
                };
            }
            await _valnerelLogger.InfoTask(_logType,
                $">Dwld File({ebillAcount.AccountId}, {receiveFileItem.BillerId}, {receiveFileItem.TransactionId})\r\n");

            // Any nonzero code from the download is passed through unchanged as this method's
            // result.
            var downloadResult = await DownloadRg(ebillAcount.AccountId, receiveFileItem);

            if (downloadResult.Result.ResultCode != 0)
            {
                return new Result()
                {
                    ResultCode = downloadResult.Result.ResultCode,
                    ResultDescription = downloadResult.Result.ResultDescription
                };
            }
            var arrayString = await _fileManager.GetFileContent(fileName);
            // Only the first bill written to an empty target gets the header, so later appends
            // continue the same Documents element.
            if (string.IsNullOrWhiteSpace(arrayString))
            {
                if (!(await _fileManager.AppendText(fileName,
                    @"<?xml version=""1.0"" encoding=""ISO-8859-1""?><Documents>")))
                {
                    return new Result()
                    {
                        ResultCode = (int)JobsInternalErrorCodes.OpenTargetFileForWriteFailed,
                        ResultDescription = $"Cannot open (append) targetFile ({fileName})"
                    };
                }
            }
            // Metadata values are inserted as they are, without XML escaping, before the content
            // element is appended.
            if (!(await _fileManager.AppendText(fileName,
                $@"<Document><ebillaccount_id>{ebillAcount.AccountId}</ebillaccount_id><ebillaccount_name>{ebillAcount.AccountName}</ebillaccount_name><biller_id>{receiveFileItem.BillerId}</biller_id><transaction_id>{receiveFileItem.TransactionId}</transaction_id><deliverydate>{receiveFileItem.DeliveryDate}</deliverydate><filetype>{receiveFileItem.FileType}</filetype><vatreadycode>{receiveFileItem.VatReadyCode}</vatreadycode><infoonlycode>{receiveFileItem.InfoOnlyCode}</infoonlycode>")
            ))
            {
                return new Result()
                {
                    ResultCode = (int)JobsInternalErrorCodes.OpenTargetFileForWriteFailed,
                    ResultDescription = $"Cannot open (append) targetFile ({fileName})"
                };
            }
            
            // The downloaded block is UTF-8 encoded and then base64 encoded, so the bill content
            // never appears as raw text inside the XML.
            var dwldDataInByte = Encoding.UTF8.GetBytes(downloadResult.Data);
            if (!(await _fileManager.AppendText(fileName, $"<pfdatastream_b64>{Convert.ToBase64String(dwldDataInByte)}</pfdatastream_b64></Document>")))
            {
                return new Result()
                {
                    ResultCode = (int)JobsInternalErrorCodes.OpenTargetFileForWriteFailed,
                    ResultDescription = $"Cannot open (append) targetFile ({fileName})"
                };
            }
            await _valnerelLogger.InfoTask(_logType, ">Data of dwld saved.\r\n");
            return new Result() { ResultCode = (int)EFinanceResultCodes.NoError };
        }

        /// <summary>
        /// Requests one bill by account, biller and transaction id and returns the response's error
        /// code, plus the data block when that code is NoError.
        /// </summary>
        private async Task<CommResponse> DownloadRg(string accountId, ReceiveFileItem receiveFileItem)
        {
            // A fresh id is made here only to tag the log entry of this one download.
            var logGuid = Guid.NewGuid();
            var composedUrl =
               "https://e-finance.postfinance.ch/ef/secure/fsw/appl/download/erechnung";
            var url =
                $"{composedUrl}?p_sess_id={_sessionId}&p_ebill_account_id={accountId}&p_biller_id={receiveFileItem.BillerId}&p_transaction_id={receiveFileItem.TransactionId}&p_sess_exit=0";

            // ISO-8859-15 is used for both request and response, matching the charset in
            // ContentType.
            var encoding = Encoding.GetEncoding("ISO-8859-15");

            var postDwldRgReq = new XHelper.ServiceContracts.Data.XHttpWebRequestPar
            {
                Method = XHelper.ServiceContracts.Data.HttpMethod.Get,
                Url = url,

                Accept = "*/*",
                ContentType = "text/plain; charset=ISO-8859-15",
                Message = string.Empty,
                RequestEncoding = encoding,
                ResponseEncoding = encoding
            };
            var postResponse = await _specificPlatform.HttpWebRequest.Post(postDwldRgReq);

            // A null response is treated as empty text, which then fails the error-number check
            // below as an unexpected page.
            var xmlRes = postResponse?.XmlData ?? string.Empty;
            await _valnerelLogger.InfoTask(_logType, @"LogGuid = ""{0}"" XmlResponse = ""{1}""", logGuid, xmlRes);

            // The remote page reports its status between BEGIN_ERROR_NUMB and END_ERROR_NUMB
            // markers; a missing or non-integer value becomes GeneralError.
            var errorNumb = StringUtil.ExtractSubString(xmlRes, @"BEGIN_ERROR_NUMB", @"END_ERROR_NUMB");
            var response = new CommResponse() { Result = new Result() };


            if (string.IsNullOrEmpty(errorNumb))
            {
                response.Result.ResultCode = (int) JobsInternalErrorCodes.GeneralError;
                response.Result.ResultDescription = "Unexpected page received! <ErrorCode>";
                return response;
            }

            int errorNumbAsInt;

            if (!int.TryParse(errorNumb, out errorNumbAsInt))
            {
                response.Result.ResultCode = (int) JobsInternalErrorCodes.GeneralError;
                response.Result.ResultDescription = "Unexpected page received! <ErrorCode> Not an integer.";
                return response;
            }

            // The remote number is used directly as the result code, so 0 is taken to mean
            // NoError.
            response.Result.ResultCode = errorNumbAsInt;


            if (response.Result.ResultCode != (int) EFinanceResultCodes.NoError)
            {
                response.Result.ResultDescription = StringUtil.ExtractSubString(xmlRes, @"BEGIN_ERROR_MSG", @"END_ERROR_MSG");

                // Without a BEGIN_ERROR_MSG/END_ERROR_MSG text, a fixed default description is
                // used so the caller always gets one.
                if (string.IsNullOrWhiteSpace(response.Result.ResultDescription))
                {
                    response.Result.ResultDescription = "unknown error. (default error text)";
                }
            }
            else
            {
                // check presence of the beginning and the end of the substring within the string

                var beginningOfBlock = xmlRes.IndexOf("BEGIN_DATA");
                // Both markers must be present; otherwise the result is code 9 with no data.
                var endOfBlockWithOutEnTag = xmlRes.IndexOf("END_DATA");
                if (beginningOfBlock < 0 || endOfBlockWithOutEnTag < 0)
                {
                    return new CommResponse()
                    {
                        Result = new Result()
                        {
                            ResultCode = 9,
                            ResultDescription = "'Tag' BEGIN_DATA or END_DATA not found: No data found."
                        }
                    };
                }
                // The kept block runs from the start of BEGIN_DATA through the end of END_DATA,
                // markers included; with BEGIN_DATA at 10 and END_DATA at 50 this is Substring(10,
                // 58 - 10), covering positions 10 to 57.
                var beginningOfData = endOfBlockWithOutEnTag + "END_DATA".Length;
                var substring = xmlRes.Substring(beginningOfBlock, beginningOfData - beginningOfBlock);
                response.Data = substring;
            }
            return response;
        }

        /// <summary>
        /// Lazily reads the item count and then, per item, six BEGIN_/END_ marked fields, starting
        /// each search at workIndex and moving it past END_INFO_ONLY after each item.
        /// </summary>
        private IEnumerable<ReceiveFileItem> ParseRg2ReceiveFileList(string sourceString)
        {
            int workIndex = sourceString.IndexOf("BEGIN_NBR_OF_FILES");

            // A count marker at position 0 also stops parsing, just like a missing one.
            if (workIndex <= 0)
            { yield break; }

            var nbrOfFiles = StringUtil.ExtractSubString(sourceString, "BEGIN_NBR_OF_FILES", @"END_NBR_OF_FILES");
            if (string.IsNullOrWhiteSpace(nbrOfFiles))
            {
                yield break;
            }

            var nbrOfDocumentAsInt = 0;
            // A count that is missing, not an integer, or zero yields no items.
            if (!int.TryParse(nbrOfFiles, out nbrOfDocumentAsInt) || nbrOfDocumentAsInt == 0)
            {
                yield break;
            }

            // Parsing stops at the first item with a missing field or a non-integer numeric field,
            // so fewer items than the announced count can be returned, and those already yielded
            // are kept.
            for (int i = 0; i < nbrOfDocumentAsInt; i++)
            {
                if (workIndex < 0)
                { yield break; }
                var rfl = new ReceiveFileItem();

                // get biller
                var strToCheck = StringUtil.ExtractSubString(sourceString, "BEGIN_BILLER_ID", "END_BILLER_ID", workIndex);
                if (strToCheck == null)
                { yield break; }

                // Line breaks and surrounding spaces are removed from each text field before it is
                // stored.
                rfl.BillerId = strToCheck.Replace("\r", "").Replace("\n", "").Trim();

                // get e-bill-id
                strToCheck = StringUtil.ExtractSubString(sourceString, "BEGIN_TRANSACTION_ID", "END_TRANSACTION_ID", workIndex);
                if (strToCheck == null)
                { yield break; }

                rfl.TransactionId = strToCheck.Replace("\r", "").Replace("\n", "").Trim();


                // get date
                strToCheck = StringUtil.ExtractSubString(sourceString, "BEGIN_DELIVERY_DATE", "END_DELIVERY_DATE", workIndex);
                if (strToCheck == null)
                { yield break; }

                rfl.DeliveryDate = strToCheck.Replace("\r", "").Replace("\n", "").Trim();


                // get type
                strToCheck = StringUtil.ExtractSubString(sourceString, "BEGIN_FILE_TYPE", "END_FILE_TYPE", workIndex);
                if (strToCheck == null)
                { yield break; }

                strToCheck = strToCheck.Replace("\r", "").Replace("\n", "").Trim();
                var valueAsInt = 0;
                // FileType, VatReadyCode and InfoOnlyCode must parse as integers, otherwise the
                // whole remaining list is dropped.
                if (!int.TryParse(strToCheck, out valueAsInt))
                { yield break; }

                rfl.FileType = valueAsInt;

                // get vat ready
                strToCheck = StringUtil.ExtractSubString(sourceString, "BEGIN_VAT_READY", "END_VAT_READY", workIndex);
                if (strToCheck == null)
                { yield break; }

                strToCheck = strToCheck.Replace("\r", "").Replace("\n", "").Trim();
                valueAsInt = 0;
                if (!int.TryParse(strToCheck, out valueAsInt))
                { yield break; }

                rfl.VatReadyCode = valueAsInt;

                // get info only
                strToCheck = StringUtil.ExtractSubString(sourceString, "BEGIN_INFO_ONLY", "END_INFO_ONLY", workIndex);
                if (strToCheck == null)
                { yield break; }

                strToCheck = strToCheck.Replace("\r", "").Replace("\n", "").Trim();
                valueAsInt = 0;
                if (!int.TryParse(strToCheck, out valueAsInt))
                { yield break; }

                rfl.InfoOnlyCode = valueAsInt;
                // The item is yielded before workIndex moves on, so a later failure does not take
                // back items already returned.
                yield return rfl;

                // set workindex to last block 
                workIndex = sourceString.IndexOf("END_INFO_ONLY", workIndex);
                if (workIndex < 0)
                { yield break; }
                // 13 is the length of "END_INFO_ONLY", so the next item's search starts right
                // after that marker.
                workIndex = workIndex + 13;
            }
            yield break;
        }

        /// <summary>
        /// Asks for the account's file list, filtered by the AllFiles setting, and returns the
        /// error code, plus the text between the data markers when that code is NoError.
        /// </summary>
        private async Task<CommResponse> DownloadRgList(string logGuid, EFinanceEBillAccountData account)
        {
            // With the date range left empty, only the file-status filter limits the list.
            var fileStatus = _allFiles ? 2 : 1;

            var composedUrl =
                "https://e-finance.postfinance.ch/ef/secure/fsw/onl_kdl_erech.sw_erech_filelist_get";
            await _valnerelLogger.InfoTask(_logType, $"Read file list for e-bill account id {account.AccountId} ({account.AccountName})\r\n");

            // fileStatus: 1=>not yet downloaded, 2=> all
            var url =
                $@"{composedUrl}?p_sess_id={this._sessionId}&p_ebill_account_id={account.AccountId}&p_einliefer_datum_von={string.Empty}&p_einliefer_datum_bis={string.Empty}&p_file_status={fileStatus}&p_sess_exit=0";

            var encoding = Encoding.GetEncoding("ISO-8859-15");

            var postFileListRq = new XHelper.ServiceContracts.Data.XHttpWebRequestPar
            {
                Method = XHelper.ServiceContracts.Data.HttpMethod.Get,
                Url = url,

                Accept = "*/*",
                ContentType = "text/plain; charset=ISO-8859-15",
                Message = string.Empty,
                RequestEncoding = encoding,
                ResponseEncoding = encoding
            };
            var postResponse = await _specificPlatform.HttpWebRequest.Post(postFileListRq);

            // Same status handling as DownloadRg: the error number comes from the markers, and a
            // missing or non-integer value becomes GeneralError.
            var xmlRes = postResponse?.XmlData ?? string.Empty;
            await _valnerelLogger.InfoTask(_logType, @"LogGuid = ""{0}"" XmlResponse = ""{1}""", logGuid, xmlRes);

            var errorNumb = StringUtil.ExtractSubString(xmlRes, @"BEGIN_ERROR_NUMB", @"END_ERROR_NUMB");
            var response = new CommResponse();


            if (string.IsNullOrEmpty(errorNumb))
            {
                response.Result.ResultCode = (int) JobsInternalErrorCodes.GeneralError;
                response.Result.ResultDescription = "Unexpected page received! <ErrorCode>";
                return response;
            }

            int errorNumbAsInt;

            if (!int.TryParse(errorNumb, out errorNumbAsInt))
            {
                response.Result.ResultCode = (int) JobsInternalErrorCodes.GeneralError;
                response.Result.ResultDescription = "Unexpected page received! <ErrorCode> Not an integer.";
                return response;
            }

            response.Result.ResultCode = errorNumbAsInt;


            if (response.Result.ResultCode != (int) EFinanceResultCodes.NoError)
            {
                response.Result.ResultDescription = StringUtil.ExtractSubString(xmlRes, @"BEGIN_ERROR_MSG", @"END_ERROR_MSG");

                if (string.IsNullOrWhiteSpace(response.Result.ResultDescription))
                {
                    response.Result.ResultDescription = "unknown error. (default error text)";
                }

            }
            else
            {
                // Unlike DownloadRg, the data here is taken with ExtractSubString, whose result
                // ParseRg2ReceiveFileList then searches for the per-file markers.
                response.Data = StringUtil.ExtractSubString(xmlRes, @"BEGIN_DATA", @"END_DATA");
            }


            return response;

        }

        /// <summary>
        /// Part of the session-handler contract; only this class can set it.
        /// </summary>
        public bool SetSessionInactive { get; private set; } 
    }
}
