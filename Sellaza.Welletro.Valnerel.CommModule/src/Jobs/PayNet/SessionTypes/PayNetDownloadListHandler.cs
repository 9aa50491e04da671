/*
 * Fetches a PayNet shipment list in pages of 100 entries, gathers every page into one list,
 * serializes it to XML and attaches it as a file to the batch log item. ExecuteTask calls GetList
 * once and turns its outcome into an ExeResult. GetList loops, requesting authorization before
 * each call and building each request from attributes of the batch log item's PayNetData
 * parameter. It then moves fromIndex forward until a reply reports fewer entries than the page
 * size. Fault codes 2150 and 2300 clear _credentials and retry with the last error message, and
 * any other fault ends the loop. The loop reads and writes _client, _credentials and
 * _payNetContractDto.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.PayNet;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.PayNetClient;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
using XmlUtil = Sellaza.Welletro.Valnerel.CommModule.Common.Util.XmlUtil;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.PayNet.SessionTypes
{
    public class PayNetDownloadListHandler : BaseHandler, ISessionHandler
    {
        private readonly IHelperManager _specificPlatform;
        private readonly IValnerelIntraService _valnerelIntraService;
        private readonly SessionTypeDTO _type;
        private readonly string _languageCode;
        private FileManager _fileManager;

        public bool SetSessionInactive { get; private set; }

        public PayNetDownloadListHandler(IHelperManager specificPlatform, IValnerelIntraService valnerelIntraService, IValnerelLogManager valnerelLogger, LogType logType, PayNetParams sellazaParams, SessionTypeDTO type, PayNetContractDTO payNetContractDto, string languageCode, DialogManager dialogManager, BatchLogDTO batchLogDto)
            : base(payNetContractDto, batchLogDto, dialogManager, logType, sellazaParams, valnerelLogger)
        {
            _specificPlatform = specificPlatform;
            _valnerelIntraService = valnerelIntraService;
            _type = type;
            _languageCode = languageCode;
            // Built from the same platform, intra service and logger as the handler, and used only
            // to attach the serialized list.
            _fileManager = new FileManager(_specificPlatform, valnerelIntraService, valnerelLogger, logType);
        }

        /// <summary>
        /// Returns IspTerminate when login is cancelled or the list cannot be fetched; otherwise
        /// the list is serialized and stored even if it is empty.
        /// </summary>
        public async Task<ExeResult> ExecuteTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {
            // These defaults are what comes back when the list is stored: code 0 with IspContinue.
            var exeResult = new ExeResult
            {
                Result = {ResultCode = 0},
                Status = ExeStatus.IspContinue
            };

            var listResponse = await GetList(logGuid, batchLogItem);
            if (listResponse.IsCanceled)
            {
                exeResult.Status = ExeStatus.IspTerminate;

                return exeResult;
            }


            // When GetList failed, its error code and description are passed on and nothing is
            // stored.
            if (listResponse.Result.ResultCode != 0)
            {
                exeResult.Result.ResultCode = listResponse.Result.ResultCode;
                exeResult.Result.ResultDescription = listResponse.Result.ResultDescription;
                exeResult.Status = ExeStatus.IspTerminate;

                return exeResult;
            }

            // Data holds all the pages gathered by GetList, so the file contains the whole list
            // and not only the last page.
            string listXml = XmlUtil.Serialize<List<ShipmentListMsgReplyShipment>>(listResponse.Data);


            // Stored under a fixed name with extension "xml" and purpose IntraTransferIn.
            await _fileManager.AddFile2BatchLogItem(batchLogItem, contractDetail, "SwoxShipList.PayNet.dat", listXml, @"xml", FilePurposeDTO.IntraTransferIn);


            return exeResult;
        }

        private async Task<CommResponse<List<ShipmentListMsgReplyShipment>>> GetList(string logGuid, BatchLogItemDTO batchLogItem)
        {

            // Data starts as an empty list, so AddRange needs no null check and an empty fetch
            // still yields a list to serialize.
            var result = new CommResponse<List<ShipmentListMsgReplyShipment>>() { Result = new Contracts.BankProtocols.Result() { ResultCode = 0 }, Data = new List<ShipmentListMsgReplyShipment>() };
            // Counts retries after login faults and is passed to GetAuthorization together with
            // the last fault message.
            var loginAtempt = 0;
            string lastErrorMessage = null;

            // Entries are requested by 1-based start index: the first page starts at 1, the next
            // at 101, then 201, and so on.
            uint fromIndex = 1;
            uint chunckSize = 100;


            while (true)
            {
                try
                {
                    // Called again on every page and every retry, so a retry after _credentials is
                    // cleared goes back through authorization; a null result ends the fetch as
                    // cancelled.
                    var authorization = await GetAuthorization(logGuid, loginAtempt, lastErrorMessage);
                    if (authorization == null)
                    {
                        result.IsCanceled = true;
                        return result;
                    }

                    // The parameter attributes are read again on every pass, so every page uses
                    // the same filters.
                    var fetchMode  = XmlUtil.GetAttributeValue(batchLogItem.Parameter, "PayNetData", "FetchMode");
                    var payNetFromDateString = XmlUtil.GetAttributeValue(batchLogItem.Parameter, "PayNetData", "StartTime");
                    var payNetToDateString = XmlUtil.GetAttributeValue(batchLogItem.Parameter, "PayNetData", "EndTime");

                    var request = new ShipmentListMsg
                    {
                        Authorization = authorization,
                        fromEntry = fromIndex,
                        maxEntries = chunckSize
                    };

                    if (!string.IsNullOrWhiteSpace(payNetFromDateString))
                    {
                        // The text must match yyyyMMddHHmmss exactly; if it does not,
                        // FormatException is thrown, which the FaultException handler below does
                        // not catch, so it leaves GetList.
                        request.FromDate = DateTime.ParseExact(payNetFromDateString, "yyyyMMddHHmmss", null);
                    }

                    if (!string.IsNullOrWhiteSpace(payNetToDateString))
                    {
                        request.ToDate = DateTime.ParseExact(payNetToDateString, "yyyyMMddHHmmss", null);
                    }

                    if (!string.IsNullOrWhiteSpace(fetchMode))
                    {
                        // Matching ignores case; a value not listed here leaves ShipmentStates
                        // unset.
                        switch (fetchMode.ToUpper())
                        {
                            case "ALL":
                                request.ShipmentStates = new[]
                                {
                                    ShipmentState.ReadyForSending,
                                    ShipmentState.Submitted,
                                    ShipmentState.ArrivedAtDestination
                                };
                                break;
                            case "FETCHED":
                                request.ShipmentStates = new[]
                                {
                                    ShipmentState.ArrivedAtDestination
                                };
                                break;
                            case "TOFETCH":
                                // This sends an array with one element holding the default value
                                // of ShipmentState.
                                request.ShipmentStates = new ShipmentState[1];
                                break;
                            case "NOTFETCHED":
                                request.ShipmentStates = new[]
                                {
                                    ShipmentState.ReadyForSending,
                                    ShipmentState.Submitted
                                };
                                break;
                        }

                    }

                    var callResult = await _client.getShipmentListAsync(request);

                    //Password must be persisted to be readily available next time
                    if (!String.IsNullOrWhiteSpace(_payNetContractDto.Password))
                    {
                        _payNetContractDto.Password = _credentials.Password;
                        //update contract
                        await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\"  Call ValnerelIntraService.SaveContractExt", logGuid);
                        await _valnerelIntraService.SaveContract(_payNetContractDto);
                    }


                    if (callResult.ShipmentListMsgReply.entriesFound > 0)
                    {
                        result.Data.AddRange(callResult.ShipmentListMsgReply.Shipment);
                    }

                    // Page end test: an entriesFound of 100 moves fromIndex on by 100 and loops,
                    // while 37 returns what has been gathered so far.
                    if (callResult.ShipmentListMsgReply.entriesFound < chunckSize)
                    {
                        return result;
                    }

                    fromIndex += chunckSize;
                }
                catch (FaultException<FaultMsg> ex)
                {
                    int errorCode;
                    if (!int.TryParse(ex.Detail.ErrorCode, out errorCode))
                    {
                        result.Result.ResultCode = 9;
                        result.Result.ResultDescription = "<ErrorCode> Not an integer.";
                        // Pages already gathered are discarded, so a failure never returns a
                        // partial list.
                        result.Data.Clear();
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
                        loginAtempt += 1;
                        _credentials = null;
                        lastErrorMessage = ex.Detail.ErrorMessage;
                        _payNetContractDto.Contract.Number = null;
                        continue;
                    }


                    // Any other fault code and its message go to the caller unchanged, and
                    // ExecuteTask passes them on with IspTerminate.
                    result.Result.ResultCode = errorCode;
                    result.Result.ResultDescription = ex.Detail.ErrorMessage;
                    result.Data.Clear();

                    return result;
                }
            }
        }
    }
}
