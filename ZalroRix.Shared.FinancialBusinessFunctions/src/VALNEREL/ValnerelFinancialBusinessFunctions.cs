/*
 * Runs one workflow per banking operation: payment upload, protocol, account-statement, ESR,
 * e-document and e-bill downloads, and LSV upload and feedback. Each public entry point logs its
 * start, hands its request bag to FileUpload, FilesDownload or the PayNet helpers, then logs its
 * end. Each of those helpers deletes and recreates a per-contract Temp folder, builds a
 * ValnerelJobList, runs it through ValnerelApi.Instance, evaluates the result into the shared
 * CommonResponseBag, and deletes the folder again. Downloaded raw files are then converted by the
 * document handler or by the older statement converters, depending on the public flags. Contract
 * queries all read the contract data that ValnerelApi.Instance caches.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Xml;

using EntitySpaces.Interfaces;
using Ionic.Zip;

using ZalroRix.Utilities.AccountStatements;
using ZalroRix.Utilities.EsrStatements;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalWelletro;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL.ValnerelLogFile;
using static ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL.ValnerelFinancialBusinessFunctions;


namespace ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL
{
  /// <summary>
  /// The class keeps almost no state of its own: only the three document-handler flags and a
  /// constant. Everything else comes from ValnerelApi.Instance, UserContext.Instance and the import
  /// classes. This means two instances with the same flag values behave the same way.
  /// </summary>
  public class ValnerelFinancialBusinessFunctions : AbstractFinancialBusinessFunctions
  {
    /// <summary>
    /// Name of the subfolder below each contract's folder where job files are staged.
    /// GetTempValnerelDataPath appends it, CreateTemporaryDirectory wipes and recreates it before
    /// every job, and RemoveAllTemporaryData deletes it afterwards.
    /// </summary>
    private const string TemporarySubFolder = "Temp";

    /// <summary>
    /// Starts as true. When true, account statements and ESR downloads are imported through
    /// ConvertValnerelFilesWithDocumentHandler. When false, both go through ConvertValnerelData.
    /// </summary>
    public bool UseDocumentHandlerForAccountStatement = true;
    /// <summary>
    /// Defaults to false. Inside ConvertValnerelFilesWithDocumentHandler, it decides whether ISR
    /// files are queued for the ESR converter or imported directly. It also decides whether XmlData
    /// and ListOfStatementFiles are written back to the response after a successful conversion.
    /// </summary>
    public bool UseDocumentHandlerForEsrStatement;
    /// <summary>
    /// Defaults to false, but PaymentProtocolDownload sets it to true itself before reading it.
    /// </summary>
    public bool UseDocumentHandlerForPaymentProtocol;

    public ValnerelFinancialBusinessFunctions()
    {
    }


    #region Public Functions

    public static void PreCacheAllContracts()
    {
      // Will cache all available VALNEREL contracts
      ValnerelApi.Instance.GetCachedContract(string.Empty);
    }


    /// <summary>
    /// Sends payment data to the bank as a DTAUpload job. This is the only caller that passes the
    /// string data, the byte data and the payment table at the same time. The table reaches
    /// EvaluateJobList, which evaluates the job against it. The outcome is left in
    /// commonResponseBag.
    /// </summary>
    public void PaymentUpload(PaymentRequestBag paymentRequestBag, CommonResponseBag commonResponseBag)
    {
      LogStartValnerelFinancialBusinessFunction(WorkCommand.DTAUpload, paymentRequestBag.ValnerelClearingNo,
                                           paymentRequestBag.ToString());

      // The final null stands for the LSV session type, which only LsvUpload supplies.
      FileUpload(paymentRequestBag.ParentForm,
                 paymentRequestBag.Logout,
                 WorkCommand.DTAUpload,
                 paymentRequestBag.Data,
                 paymentRequestBag.ByteData,
                 paymentRequestBag.PaymentTable,
                 ref commonResponseBag,
                 paymentRequestBag.ValnerelContractId,
                 paymentRequestBag.ValnerelClearingNo,
                 paymentRequestBag.PostFinanceExpress,
                 paymentRequestBag.PostFinanceSalary,
                 paymentRequestBag.ValnerelNotificationSType,
                 null);

      LogEndValnerelFinancialBusinessFunction(WorkCommand.DTAUpload, paymentRequestBag.ValnerelClearingNo,
                                         commonResponseBag.ToString());
    }

    /// <summary>
    /// Downloads payment protocols for the listed DTA order ids and imports them through the
    /// document handler. It then reuses the e-document sorting of account statements, so that
    /// protocol files of the same contract also end up in ListEDocumentInfos.
    /// </summary>
    public void PaymentProtocolDownload(PaymentProtocolRequestBag paymentProtocolRequestBag,
                                        CommonResponseBag commonResponseBag)
    {
      LogStartValnerelFinancialBusinessFunction(WorkCommand.DTAProtocolDownload, paymentProtocolRequestBag.ValnerelClearingNo,
                                         paymentProtocolRequestBag.ToString());
      
      FilesDownload(paymentProtocolRequestBag.ParentForm,
                     paymentProtocolRequestBag.Logout,
                     WorkCommand.DTAProtocolDownload,
                     ref commonResponseBag,
                     paymentProtocolRequestBag.ValnerelContractId,
                     paymentProtocolRequestBag.ValnerelClearingNo,
                     paymentProtocolRequestBag.ListDtaOrderId,
                     null);

      // Because the flag is set just before the test, the document-handler conversion always runs
      // on this path, whatever value the field held before.
      UseDocumentHandlerForPaymentProtocol = true;

      if (UseDocumentHandlerForPaymentProtocol)
      {
        if (ConvertValnerelFilesWithDocumentHandler(WorkCommand.DTAProtocolDownload, ref commonResponseBag, null))
          LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.DBInsertUpdate, "Data conversion with DocumentHandler ok:" + WorkCommand.DTAProtocolDownload);
        else
          LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.DBInsertUpdate, "Data conversion with DocumentHandler failed:" + WorkCommand.DTAProtocolDownload);
      }

      // UseDownloadedDataAsEDocuments only needs the contract id and clearing number, so a minimal
      // AccountRequestBag is built from the protocol request rather than changing that method's
      // signature.
      AccountRequestBag accountRequestBag = new AccountRequestBag();
      accountRequestBag.ContractId = paymentProtocolRequestBag.ContractId;
      accountRequestBag.ValnerelClearingNo = paymentProtocolRequestBag.ValnerelClearingNo;
      accountRequestBag.ValnerelContractId = paymentProtocolRequestBag.ValnerelContractId;

      UseDownloadedDataAsEDocuments(accountRequestBag, commonResponseBag);

      LogEndValnerelFinancialBusinessFunction(WorkCommand.DTAProtocolDownload, paymentProtocolRequestBag.ValnerelClearingNo,
                                         commonResponseBag.ToString());
    }

    /// <summary>
    /// Downloads account statements, limited to the requested account numbers, and then imports
    /// them. UseDocumentHandlerForAccountStatement decides whether the raw files (ListRawFileInfo)
    /// or the DataList entries are converted. Afterwards, files that qualify as e-documents are
    /// copied into ListEDocumentInfos.
    /// </summary>
    public void AccountStatementsDownload(AccountRequestBag accountRequestBag, CommonResponseBag commonResponseBag)
    {
      LogStartValnerelFinancialBusinessFunction(WorkCommand.MT940Download, accountRequestBag.ValnerelClearingNo,
                                           accountRequestBag.ToString());

      FilesDownload(accountRequestBag.ParentForm,
                    accountRequestBag.Logout,
                    WorkCommand.MT940Download,
                    ref commonResponseBag,
                    accountRequestBag.ValnerelContractId,
                    accountRequestBag.ValnerelClearingNo,
                    null,
                    accountRequestBag.ListAccountNumbers);

      // A failed document-handler conversion is only logged here. The converter itself has already
      // set BankGatewayResponse to Failed and added to ErrorMessage.
      if (UseDocumentHandlerForAccountStatement)
      {
        var dataConverted = ConvertValnerelFilesWithDocumentHandler(WorkCommand.MT940Download, ref commonResponseBag, null);

        if (dataConverted)
          LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.DBInsertUpdate, "Data conversion with DocumentHandler ok:" +
                                                                                                         WorkCommand.MT940Download);
        else
          LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.DBInsertUpdate, "Data conversion with DocumentHandler failed:" + WorkCommand.MT940Download);
      }
      else
      {
        ConvertValnerelData(WorkCommand.MT940Download, ref commonResponseBag, null);
      }

      // This step runs after conversion and whatever the conversion's result was. It only adds
      // entries to ListEDocumentInfos and leaves BankGatewayResponse unchanged.
      UseDownloadedDataAsEDocuments(accountRequestBag, commonResponseBag);

      LogEndValnerelFinancialBusinessFunction(WorkCommand.MT940Download, accountRequestBag.ValnerelClearingNo,
                                         commonResponseBag.ToString());
    }

    /// <summary>
    /// Downloads ESR files for the requested accounts and converts them, passing the request's BESR
    /// ids to the converter so that it can filter by them.
    /// </summary>
    public void ESRDownload(EsrRequestBag esrRequestBag, CommonResponseBag commonResponseBag)
    {
      // This static flag is reset before every ESR download, so a value left by an earlier
      // e-document run does not carry over into this conversion.
      EsrStatement.EDocMode = false;

      LogStartValnerelFinancialBusinessFunction(WorkCommand.ESRDownload, esrRequestBag.ValnerelClearingNo,
                                           esrRequestBag.ToString());

      FilesDownload(esrRequestBag.ParentForm,
                    esrRequestBag.Logout,
                    WorkCommand.ESRDownload,
                    ref commonResponseBag,
                    esrRequestBag.ValnerelContractId,
                    esrRequestBag.ValnerelClearingNo,
                    null,
                    esrRequestBag.ListAccountNumbers);

      // The ESR download is gated by UseDocumentHandlerForAccountStatement, not by
      // UseDocumentHandlerForEsrStatement. Changing the account-statement flag therefore also
      // switches the ESR path between the document handler and ConvertValnerelData.
      if (UseDocumentHandlerForAccountStatement)
      {
        // The BESR id list goes to both the document handler and the ESR converter. A null list is
        // passed on unchanged.
        var dataConverted = ConvertValnerelFilesWithDocumentHandler(WorkCommand.ESRDownload, ref commonResponseBag, esrRequestBag.ListBesrIds);

        if (dataConverted)
          LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.DBInsertUpdate,
                                          "Data conversion with DocumentHandler ok:" + WorkCommand.ESRDownload);
        else
          LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.DBInsertUpdate,
                                          "Data conversion with DocumentHandler failed:" + WorkCommand.ESRDownload);
      }
      else 
      {
        ConvertValnerelData(WorkCommand.ESRDownload, ref commonResponseBag, esrRequestBag.ListBesrIds);
      }

      LogEndValnerelFinancialBusinessFunction(WorkCommand.ESRDownload, esrRequestBag.ValnerelClearingNo,
                                         commonResponseBag.ToString());
    }

    /// <summary>
    /// Downloads e-documents for the whole contract, with no order or account filter. Account
    /// statements found among the files are then fed back into the statement conversion by
    /// UseDownloadedDataAsAccountStatements.
    /// </summary>
    public void EDocsDownload(EDocsDownloadRequestBag eDocsDownloadRequestBag, CommonResponseBag commonResponseBag)
    {
      LogStartValnerelFinancialBusinessFunction(WorkCommand.EDocsDownload, eDocsDownloadRequestBag.ValnerelClearingNo,
                                           eDocsDownloadRequestBag.ToString());

      FilesDownload(eDocsDownloadRequestBag.ParentForm,
                    eDocsDownloadRequestBag.Logout,
                    WorkCommand.EDocsDownload,
                    ref commonResponseBag,
                    eDocsDownloadRequestBag.ValnerelContractId,
                    eDocsDownloadRequestBag.ValnerelClearingNo,
                    null,
                    null);

      // This step only has an effect for clearing number "1" contracts on the PostEFinance
      // connection. For any other contract, the downloaded files stay as FilesDownload left them.
      UseDownloadedDataAsAccountStatements(eDocsDownloadRequestBag, commonResponseBag);

      LogEndValnerelFinancialBusinessFunction(WorkCommand.EDocsDownload, eDocsDownloadRequestBag.ValnerelClearingNo,
                                         commonResponseBag.ToString());
    }

    /// <summary>
    /// Overrides the base class. The clearing number decides the download path: "1" uses the
    /// generic file download, and "3" uses the two-step PayNet list-then-bills download. For any
    /// other clearing number nothing is downloaded, and only the start and end log entries are
    /// written.
    /// </summary>
    public override void EBillDownload(EBillDownloadRequestBag eBillDownloadRequestBag, CommonResponseBag commonResponseBag)
    {
      LogStartValnerelFinancialBusinessFunction(WorkCommand.EBillDownload, eBillDownloadRequestBag.ValnerelClearingNo,
                                           eBillDownloadRequestBag.ToString());

      // The clearing number is compared as a string, so values such as "01" or " 1" match neither
      // branch.
      if (eBillDownloadRequestBag.ValnerelClearingNo == "1")
        FilesDownload(eBillDownloadRequestBag.ParentForm,
                      eBillDownloadRequestBag.Logout,
                      WorkCommand.EBillDownload,
                      ref commonResponseBag,
                      eBillDownloadRequestBag.ValnerelContractId,
                      eBillDownloadRequestBag.ValnerelClearingNo,
                      null, null);
      else if (eBillDownloadRequestBag.ValnerelClearingNo == "3")
        DownloadAllPayNetBills(eBillDownloadRequestBag.ParentForm,
                               eBillDownloadRequestBag.Logout,
                               WorkCommand.EBillDownload,
                               ref commonResponseBag,
                               eBillDownloadRequestBag.ValnerelContractId,
                               eBillDownloadRequestBag.ValnerelClearingNo,
                               eBillDownloadRequestBag.FetchMode,
                               eBillDownloadRequestBag.StartTime,
                               eBillDownloadRequestBag.EndTime);

      LogEndValnerelFinancialBusinessFunction(WorkCommand.EBillDownload, eBillDownloadRequestBag.ValnerelClearingNo,
                                         commonResponseBag.ToString());
    }


    /// <summary>
    /// Uploads direct-debit data. Only the string data and the LSV session type are passed. Byte
    /// data, payment table and the payment-only options are all null.
    /// </summary>
    public void LsvUpload(LsvUploadRequestBag lsvRequestBag, CommonResponseBag commonResponseBag)
    {
      LogStartValnerelFinancialBusinessFunction(WorkCommand.LSVUpload, lsvRequestBag.ValnerelClearingNo,
                                           lsvRequestBag.ToString());

      FileUpload(lsvRequestBag.ParentForm,
                 lsvRequestBag.Logout,
                 WorkCommand.LSVUpload,
                 lsvRequestBag.Data,
                 null,
                 null,
                 ref commonResponseBag,
                 lsvRequestBag.ValnerelContractId, lsvRequestBag.ValnerelClearingNo,
                 null, null, null,
                 lsvRequestBag.LsvSessionTyp);

      LogEndValnerelFinancialBusinessFunction(WorkCommand.LSVUpload, lsvRequestBag.ValnerelClearingNo,
                                         commonResponseBag.ToString());
    }

    /// <summary>
    /// Downloads LSV feedback files for the contract. No conversion step follows, so the files stay
    /// in the response bag as EvaluateJobList left them.
    /// </summary>
    public void LsvFeedbackDownload(LsvFeedbackDownloadRequestBag lsvFeedbackDownloadRequestBag,
                                    CommonResponseBag commonResponseBag)
    {
      LogStartValnerelFinancialBusinessFunction(WorkCommand.LSVFeedbackDownload, lsvFeedbackDownloadRequestBag.ValnerelClearingNo,
                                           lsvFeedbackDownloadRequestBag.ToString());

      FilesDownload(lsvFeedbackDownloadRequestBag.ParentForm,
                    lsvFeedbackDownloadRequestBag.Logout,
                    WorkCommand.LSVFeedbackDownload,
                    ref commonResponseBag,
                    lsvFeedbackDownloadRequestBag.ValnerelContractId,
                    lsvFeedbackDownloadRequestBag.ValnerelClearingNo,
                    null, null);

      LogEndValnerelFinancialBusinessFunction(WorkCommand.LSVFeedbackDownload, lsvFeedbackDownloadRequestBag.ValnerelClearingNo,
                                         commonResponseBag.ToString());
    }

    /// <summary>
    /// Imports an MT940 file from disk straight into the local data and does not contact the bank.
    /// The parentWindow argument is not used, and the returned file ids are not passed back to the
    /// caller.
    /// </summary>
    public bool AccountStatementsImport(IntPtr parentWindow, string mt940FileName, ref CommonResponseBag commonResponseBag, out string valnerelClearingNo)
    {
      // The response starts out as NoData with no data and valnerelClearingNo set to null. The method
      // itself always returns true, so the real outcome is in BankGatewayResponse.
      commonResponseBag.Data = null;
      commonResponseBag.BankGatewayResponse = BankGatewayResponse.NoData;
      valnerelClearingNo = null;

      var success = true;

      List<Guid> fileID = new List<Guid>();

      // Import.MT940 returning false marks the response Failed. valnerelClearingNo stays null
      // either way.
      if (ImportExport.Import.MT940(WorkCommand.MT940Import, mt940FileName, out fileID))
      {
        commonResponseBag.BankGatewayResponse = BankGatewayResponse.OK;
      }
      else
      {
        commonResponseBag.BankGatewayResponse = BankGatewayResponse.Failed;
      }

      return success;
    }

    #endregion Public Functions


    #region Private Functions - Use Downloaded Data as ...

    /// <summary>
    /// Copies some downloaded raw files into ListEDocumentInfos so that they are kept as electronic
    /// documents as well. All three conditions must hold: clearing number "1" (the string that
    /// 1u.ToString() produces), a contract on the PostEFinance connection, and a raw file list to
    /// scan. Files whose session type is AXM are always taken over. Files of three other session
    /// types are taken over only if the document handler recognises them as CAMT.054.
    /// </summary>
    private void UseDownloadedDataAsEDocuments(AccountRequestBag accountRequestBag, CommonResponseBag commonResponseBag)
    {
      var swoxContractUsesSFtpNetConnectivity = false;
      var contractType = string.Empty;
      // If the contract is not in the cache, the connection check stays false and nothing is
      // copied. contractType is normalised to an empty string so that FileInfoDownloadFile never
      // receives null from this method.
      var swoxContractDat = ValnerelApi.Instance.GetCachedContract(accountRequestBag.ValnerelContractId);
      if (swoxContractDat != null)
      {
        swoxContractUsesSFtpNetConnectivity = swoxContractDat.GetBankConnectionType() ==
                                              BankConnectionType.PostEFinance;
        contractType = swoxContractDat.GetContractType();
        if (contractType == null)
          contractType = string.Empty;
      }

      if (accountRequestBag.ValnerelClearingNo == 1u.ToString() &&
          swoxContractUsesSFtpNetConnectivity && commonResponseBag.ListRawFileInfo != null)
      {
        foreach (var rawFileInfo in commonResponseBag.ListRawFileInfo)
        {
          // Session types are compared by their numeric SessionType value, not by object identity.
          if (rawFileInfo.ValnerelSessionType == ValnerelSessionType.ValnerelSessionType_AXM_IN.SessionType) // AXM
          {
            if (commonResponseBag.ListEDocumentInfos == null)
            {
              commonResponseBag.ListEDocumentInfos = new FileInfoDownloadFileList("ListEDocumentInfos");
            }

            FileInfoDownloadFile fileInfoDownloadFile = new FileInfoDownloadFile(rawFileInfo.FileContent, rawFileInfo.FileName, contractType);
            commonResponseBag.ListEDocumentInfos.Add(fileInfoDownloadFile);
          }
          else
          {
            if (rawFileInfo.ValnerelSessionType == ValnerelSessionType.ValnerelSessionType_PN2_IN.SessionType || // Pain.002
                rawFileInfo.ValnerelSessionType == ValnerelSessionType.ValnerelSessionType_C54_IN.SessionType || // CREDZIP_CS
                rawFileInfo.ValnerelSessionType == ValnerelSessionType.ValnerelSessionType_C53_IN.SessionType    // DEBITZIP_CS
                )
            {
              // A fresh FileType is created first, so that fileType is not null when GetFileType
              // throws. The check below then reads the default-constructed value instead of
              // failing.
              var fileType = new Sellaza.Welletro.DocumentHandler.FileChecker.FileType();
              MemoryStream memoryStream = new MemoryStream(rawFileInfo.FileContent);
              try
              {
                fileType = Sellaza.Welletro.DocumentHandler.DocReaderImpl.ReaderFactory.GetFileType(memoryStream);
              }
              catch (Exception ex)
              {
                // A file whose type cannot be determined is logged and skipped, and the loop goes
                // on with the next raw file.
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.DBInsertUpdate, ex);
              }
              
              // Only CAMT.054 content of these session types counts as an e-document. Other
              // formats under the same session types are left out.
              if (fileType.Format == Sellaza.Welletro.Common.Constants.FileFormat.CAMT054_DEFAULT) 
              {
                if (commonResponseBag.ListEDocumentInfos == null)
                {
                  commonResponseBag.ListEDocumentInfos = new FileInfoDownloadFileList("ListEDocumentInfos");
                }

                FileInfoDownloadFile fileInfoDownloadFile = new FileInfoDownloadFile(rawFileInfo.FileContent, rawFileInfo.FileName, contractType);
                commonResponseBag.ListEDocumentInfos.Add(fileInfoDownloadFile);

              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Picks account statements out of an e-document download. Among the AXM files, any file whose
    /// name starts with "as" (case-insensitive, so "AS_123.xml" matches) is placed in
    /// commonResponseBag.Data. When several files match, the last one wins.
    /// </summary>
    private void UseDownloadedDataAsAccountStatements(EDocsDownloadRequestBag eDocsDownloadRequestBag,
                                                      CommonResponseBag commonResponseBag)
    {
      var swoxContractUsesSFtpNetConnectivity = false;
      var swoxContractDat = ValnerelApi.Instance.GetCachedContract(eDocsDownloadRequestBag.ValnerelContractId);
      if (swoxContractDat != null)
      {
        swoxContractUsesSFtpNetConnectivity = swoxContractDat.GetBankConnectionType() ==
                                              BankConnectionType.PostEFinance;
      }

      if (eDocsDownloadRequestBag.ValnerelClearingNo == 1u.ToString() &&
          swoxContractUsesSFtpNetConnectivity && commonResponseBag.ListRawFileInfo != null)
      {
        foreach (var rawFileInfo in commonResponseBag.ListRawFileInfo)
        {
          if (rawFileInfo.ValnerelSessionType == ValnerelSessionType.ValnerelSessionType_AXM_IN.SessionType) // AXM
          {
            // Path.GetFileName strips any folder part, so the prefix test looks only at the file
            // name itself.
            if (Path.GetFileName(rawFileInfo.FileName).StartsWith("as", true, null))
            {
              commonResponseBag.Data = rawFileInfo.FileContent;
            }
          }
        }
        // Conversion is triggered by DataList, not by the Data assignment above. It runs as an
        // MT940 download with no BESR ids, and it uses ConvertValnerelData even when the
        // document-handler flag is set.
        if (commonResponseBag.DataList != null && commonResponseBag.DataList.Count > 0)
          ConvertValnerelData(WorkCommand.MT940Download, ref commonResponseBag, null);
      }
    }

    #endregion Private Functions - Use Downloaded Data as ...


    #region VALNEREL Contract Functions

    /// <summary>
    /// Reports whether the contract can run the given command. The contract must pass the
    /// visibility and permission checks, and at least one session type mapped to the command must
    /// be supported by the contract. For example, if a command maps to two session types and the
    /// contract supports only the second, the result is true. An empty mapping gives false.
    /// </summary>
    public bool IsFunctionSupported(string valnerelContractId, WorkCommand workCommand)
    {
      var isfunctionSupported = false;

      if (IsValnerelContractToShow(valnerelContractId) && IsContractAllowed(valnerelContractId))
      {
        var swoxContractDat = ValnerelApi.Instance.GetCachedContract(valnerelContractId);
        if (swoxContractDat != null)
        {
          // The session types a command needs depend on the contract's clearing number, its
          // direct-banking status and its contract type, so the same command can map differently
          // for two contracts.
          var listValnerelSessionTypes = ValnerelSessionType.GetListValnerelSessionTypes(workCommand,
            swoxContractDat.GetBankClearingNo(), swoxContractDat.IsDirectBankingContract(), swoxContractDat.GetContractType());

          if (listValnerelSessionTypes != null && listValnerelSessionTypes.Count > 0)
          {
            // loop through all of the session types, if one is supported, the ValnerelContract needs to be shown
            foreach (var valnerelSessionType in listValnerelSessionTypes)
            {
              if (swoxContractDat.IsFunctionSupported(valnerelSessionType))
              {
                isfunctionSupported = true;
                break;
              }
            }
          }
        }
      }

      return isfunctionSupported;
    }

    /// <summary>
    /// Returns false both for contracts that are hidden or not allowed and for contracts missing
    /// from the cache. A true result therefore also means that the contract is visible and allowed.
    /// </summary>
    public bool IsDirectBankingContract(string valnerelContractId)
    {
      if (IsValnerelContractToShow(valnerelContractId) && IsContractAllowed(valnerelContractId))
      {
        var swoxContractDat = ValnerelApi.Instance.GetCachedContract(valnerelContractId);
        if (swoxContractDat != null)
        {
          return swoxContractDat.IsDirectBankingContract();
        }
      }

      return false;
    }

    /// <summary>
    /// Starts from allowed, so an empty id or a contract missing from the cache counts as allowed.
    /// A cached contract is first checked against the InternetBanking feature and then, only if
    /// still allowed, against DirectBanking. For example, a contract that is both kinds, with
    /// InternetBanking enabled but DirectBanking disabled, ends up not allowed.
    /// </summary>
    public bool IsContractAllowed(string valnerelContractId)
    {
      var isContractAllowed = true;
      if (!string.IsNullOrEmpty(valnerelContractId))
      {
        var swoxContractDat = ValnerelApi.Instance.GetCachedContract(valnerelContractId);
        if (swoxContractDat != null)
        {
          // The isContractAllowed term is always true at this point. The same guard on the next
          // check is what stops a contract that has already been refused from being re-enabled.
          if (swoxContractDat.IsInternetBankingContract() && isContractAllowed)
            isContractAllowed = UserContext.Instance.IsEnabled(Feature.InternetBanking);
          if (swoxContractDat.IsDirectBankingContract() && isContractAllowed)
            isContractAllowed = UserContext.Instance.IsEnabled(Feature.DirectBanking);
        }
      }
      return isContractAllowed;
    }

    #endregion VALNEREL Contract Functions


    #region Private Functions

    /// <summary>
    /// Performs one upload job. It checks the arguments, prepares the Temp folder, adds a single
    /// send-file job and runs the job list asynchronously. If the run succeeds or returns no data,
    /// the job list is evaluated. If the result is Failed or BadData on a contract of the new type,
    /// the bank's message is shown to the user. Every exception is logged and swallowed, so callers
    /// learn the outcome only from commonResponseBag.
    /// </summary>
    private void FileUpload(IntPtr parentWindow,
                            bool logout,
                            WorkCommand workCommand,
                            string dataToUpload,
                            byte[] byteDataToUpload,
                            DataTable paymentRequestBag_PaymentTable,
                            ref CommonResponseBag commonResponseBag,
                            string valnerelContractId,
                            string valnerelClearingNo,
                            PaymentRequestBag.PostFinanceExpressFormat? postFinanceExpress,
                            bool? postFinanceSalary,
                            uint? valnerelNotificationSType,
                            LsvUploadRequestBag.LsvSessionType? lsvSessionType)
    {
      try
      {
        // These argument checks throw inside the try block, so they end up as log entries. For a
        // missing contract id or clearing number, the bag's previous BankGatewayResponse is kept,
        // because Failed is only set after the checks.
        if (commonResponseBag == null)
          throw new ArgumentNullException("commonResponseBag");

        if (string.IsNullOrWhiteSpace(valnerelContractId))
          throw new ArgumentNullException("valnerelContractId");

        if (string.IsNullOrWhiteSpace(valnerelClearingNo))
          throw new ArgumentNullException("valnerelClearingNo");

        // The response is set to Failed in advance, so every path that stops early (folder not
        // created, job not added) reports Failed.
        commonResponseBag.BankGatewayResponse = BankGatewayResponse.Failed;

        // The VALNEREL contract path is read from an ini file
        var valnerelContractPath = ValnerelApi.GetValnerelContractPath(valnerelContractId);

        var tempValnerelDataPath = GetTempValnerelDataPath(valnerelContractId);
        // When GetTempValnerelDataPath returns null, the whitespace check skips the folder
        // creation, and the else branch logs an empty folder name.
        if (!string.IsNullOrWhiteSpace(tempValnerelDataPath) && CreateTemporaryDirectory(tempValnerelDataPath))
        {
          // Create the JobList.XML file
          var valnerelJobList = new ValnerelJobList(valnerelContractPath, tempValnerelDataPath, valnerelClearingNo, valnerelContractId);

          // Insert the current job
          if (valnerelJobList.AddJobSendFileEx(workCommand, dataToUpload, byteDataToUpload,
                                          postFinanceExpress, postFinanceSalary, valnerelNotificationSType, lsvSessionType))
          {
            // Execute the job list
            commonResponseBag.BankGatewayResponse = ValnerelApi.Instance.ExecJobList(ValnerelApi.ValnerelMode.AsynchronousMode, parentWindow, valnerelContractPath, logout, valnerelJobList, 
                                                                                ref commonResponseBag);

            // The VALNEREL log files are written to the application log right after execution,
            // before evaluation, so they are captured even when the evaluation fails.
            ValnerelLogFiles.LogAllValnerelLogFiles();

            // Evaluation also runs for NoData, because EvaluateJobList computes the final
            // response, which can change NoData to another value.
            if ( commonResponseBag.BankGatewayResponse == BankGatewayResponse.OK || commonResponseBag.BankGatewayResponse == BankGatewayResponse.NoData)
            {
              // The payment table is handed to the evaluation here. The download paths pass null
              // in this position.
              commonResponseBag.BankGatewayResponse = valnerelJobList.EvaluateJobList(paymentRequestBag_PaymentTable, workCommand, parentWindow, ref commonResponseBag);
            }

            // The dialog below covers only Failed and BadData. Other non-OK responses reach the
            // caller without a message.
            if (commonResponseBag.BankGatewayResponse == BankGatewayResponse.Failed || commonResponseBag.BankGatewayResponse == BankGatewayResponse.BadData)
            {
              try
              {
                // The dialog appears only when there is a bank message but no server response, and
                // the cached contract is of the new type. If the contract is missing from the
                // cache, GetCachedContract returns null and GetContractType throws, and the catch
                // below swallows that.
                if (string.IsNullOrEmpty(commonResponseBag.ServerResponse) && !string.IsNullOrEmpty(commonResponseBag.BankMessage) && ValnerelConstants.IsNewContractType(ValnerelApi.Instance.GetCachedContract(valnerelContractId).GetContractType()))
                {
                  var technicalError = new StringBuilder();
                  technicalError.AppendLine(Resource1.ValnerelTechnicalErrorMessage);
                  technicalError.AppendLine();
                  technicalError.Append(commonResponseBag.BankMessage);

                  MessageBox.Show(new WindowWrapper(parentWindow), technicalError.ToString(), Resource1.ValnerelTransferFailed, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                  // ErrorMessageShown tells callers that the user has already seen the error, so
                  // they can skip their own dialog.
                  commonResponseBag.ErrorMessageShown = true;
                }
              }
              catch (Exception)
              {
                // Unbedingt ignorieren, weil (aus unbekanntem Grund) trotzdem API-Fehler auftreten ...
              }
            }
          }
        }
        else
        {
          // tempValnerelDataPath can be null here, so it is replaced with an empty string for the
          // log text.
          var logMessage = string.Format("WorkCommand \"{0}\": Could not create folder \"{1}\"", workCommand.ToString(), tempValnerelDataPath ?? string.Empty);
          LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.DBInsertUpdate, logMessage, "");
        }

        // Clean up valnerel temp. folder XMLContracts\ValnerelName\Temp folder (files and folder)
        RemoveAllTemporaryData(tempValnerelDataPath, valnerelContractId);
      }
      catch (Exception e)
      {
        // Any exception, including the argument checks above, skips RemoveAllTemporaryData, so the
        // Temp folder and the cached contract stay as they were.
        Trace.Write(e.Message + "\n", "Error");
        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.DBInsertUpdate, e);
      }
    }

    /// <summary>
    /// Performs one download job. It gets the session types the contract supports for the command
    /// and adds a receive-file job for each, filtered by DTA order ids or account numbers. It then
    /// runs and evaluates the job list. A NoData response that still carries some data is promoted
    /// to OK, a Failed response on a contract of the new type is shown to the user, and the Temp
    /// folder is always cleared afterwards.
    /// </summary>
    private void FilesDownload(IntPtr parentWindow,
                               bool logout,
                               WorkCommand workCommand,
                               ref CommonResponseBag commonResponseBag,
                               string valnerelContractId,
                               string valnerelClearingNo,
                               List<string> listDtaOrderId,
                               List<string> listAccountNumbers)
    {
      // Set before the try block, so the bag must not be null when this method is called.
      commonResponseBag.BankGatewayResponse = BankGatewayResponse.Failed;

      try
      {
        // The VALNEREL contract path is read from a .ini file
        var valnerelContractPath = ValnerelApi.GetValnerelContractPath(valnerelContractId);

        var tempValnerelDataPath = GetTempValnerelDataPath(valnerelContractId);
        // Unlike FileUpload, there is no separate whitespace check. CreateTemporaryDirectory
        // rejects a null or empty path by itself.
        if (CreateTemporaryDirectory(tempValnerelDataPath))
        {
          // An empty list means the contract supports none of the command's session types. In that
          // case no job is run and the response stays Failed.
          var listSupportedSessionTypes = GetListSupportedSessionTypes(valnerelContractId, workCommand);
          if (listSupportedSessionTypes != null && listSupportedSessionTypes.Count > 0)
          {
            // Create the JobList.XML file
            var valnerelJobList = new ValnerelJobList(valnerelContractPath, tempValnerelDataPath, valnerelClearingNo, valnerelContractId);

            // Insert the current job
            var addJobReceiveFileOk = true;
            // Jobs are added in the order of the supported list, and the first refused job stops
            // the loop. A partly built job list is then never executed.
            foreach (var supportedSessionType in listSupportedSessionTypes)
            {
              if (!valnerelJobList.AddJobReceiveFile(workCommand, supportedSessionType, listDtaOrderId, listAccountNumbers,
                                                ref commonResponseBag))
              {
                addJobReceiveFileOk = false;
                break;
              }
            }

            // When adding a job fails, the response stays Failed, and the Failed handling further
            // down shows the error dialog.
            if (addJobReceiveFileOk)
            {

              // Execute the job list
              commonResponseBag.BankGatewayResponse = ValnerelApi.Instance.ExecJobList(ValnerelApi.ValnerelMode.AsynchronousMode, parentWindow, valnerelContractPath, logout, valnerelJobList,
                                                                                  ref commonResponseBag);
              ValnerelLogFiles.LogAllValnerelLogFiles();

              // As in FileUpload, evaluation runs only after an OK or NoData execution. Failed or
              // other results from ExecJobList are kept unchanged.
              if (commonResponseBag.BankGatewayResponse  == BankGatewayResponse.OK || commonResponseBag.BankGatewayResponse == BankGatewayResponse.NoData)
              {
                commonResponseBag.BankGatewayResponse = valnerelJobList.EvaluateJobList(null, workCommand, parentWindow,
                                                                                   ref commonResponseBag);
              }
            }
          }
          else
          {
            var logMessage = string.Format("WorkCommand \"{0}\": -> no VALNEREL session types supported", workCommand.ToString());
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.DBInsertUpdate, logMessage, "");
          }
        }
        else
        {
          var logMessage = string.Format("WorkCommand \"{0}\": Could not create folder \"{1}\"", workCommand.ToString(), tempValnerelDataPath);
          LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.DBInsertUpdate, logMessage);
        }

        // In case of ESR and absolutely no data found, there could be valid reason 
        if (commonResponseBag.BankGatewayResponse == BankGatewayResponse.NoData)
        {
          // NoData is raised to OK whenever any of the three result lists holds at least one
          // entry. For example, one raw file in ListRawFileInfo with an empty DataList still ends
          // as OK.
          if ((commonResponseBag.DataList != null && commonResponseBag.DataList.Count > 0) ||
              (commonResponseBag.ListEDocumentInfos != null && commonResponseBag.ListEDocumentInfos.Count > 0) ||
              (commonResponseBag.ListRawFileInfo != null && commonResponseBag.ListRawFileInfo.Count > 0)
             )
            commonResponseBag.BankGatewayResponse = BankGatewayResponse.OK;
        }

        // Only Failed leads to the dialog. BadData or other error results from evaluation are
        // returned silently on this path.
        if (commonResponseBag.BankGatewayResponse == BankGatewayResponse.Failed)
        {
          try
          {
              // A contract missing from the cache makes this line throw, and the catch below
              // silences it, so no dialog is shown.
              if (ValnerelConstants.IsNewContractType(ValnerelApi.Instance.GetCachedContract(valnerelContractId).GetContractType()))
              {
                var technicalError = new StringBuilder();
                // A specific error text from the bag is shown below the technical heading. Without
                // one, the generic common error message is used instead.
                if (!string.IsNullOrEmpty(commonResponseBag.ErrorMessage))
                {
                  technicalError.AppendLine(Resource1.ValnerelTechnicalErrorMessage);
                  technicalError.AppendLine();
                  technicalError.Append(commonResponseBag.ErrorMessage);
                }
                else
                {
                  technicalError.Append(Resource1.CommonErrorMessage); ;
                }

                MessageBox.Show(new WindowWrapper(parentWindow), technicalError.ToString(), Resource1.ValnerelTransferFailed, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                commonResponseBag.ErrorMessageShown = true;
              }
          }
          catch (Exception)
          {
            // Unbedingt ignorieren, weil (aus unbekanntem Grund) trotzdem API-Fehler auftreten ...
          }

        }

        // Clean up valnerel temp. folder XMLContracts\ValnerelName\Temp folder (files and folder)
        RemoveAllTemporaryData(tempValnerelDataPath, valnerelContractId);
      }
      catch (Exception e)
      {
        Trace.Write(e.Message + "\n", "Error");
        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.DBInsertUpdate, e);
      }
    }

    /// <summary>
    /// Downloads e-bills in two steps. It first requests the shipment list, keeping the session
    /// open, then downloads every listed shipment in one job list. The first request writes into a
    /// separate bag, so only the bill download changes the caller's bag. Exceptions are logged and
    /// swallowed.
    /// </summary>
    private void DownloadAllPayNetBills(IntPtr parentWindowHandle,
                                        bool logout,
                                        WorkCommand workCommand,
                                        ref CommonResponseBag commonResponseBag,
                                        string valnerelContractId,
                                        string valnerelClearingNo,
                                        EBillDefinitions.FetchMode fetchMode,
                                        DateTime? startTime,
                                        DateTime? endTime)
    {
      commonResponseBag.BankGatewayResponse = BankGatewayResponse.Failed;

      try
      {
        // The wait cursor is shown on the active form for the whole two-step download and is
        // removed when the using block ends.
        using (var waitCursor = new ShowWaitCursor(Form.ActiveForm))
        {
          // The separate bag keeps the shipment-list file out of the caller's result. It takes
          // over only the caller's ContractId.
          var commonResponseBag2 = new CommonResponseBag(commonResponseBag.ContractId);

          var oneListHasBeenDownloadedSuccessfully = false;

      
          // logout is forced to false so that the bill download below can reuse the same session.
          // The caller's logout wish is applied by the second call or by the explicit Logout
          // further down.
          this.DownloadListPayNetBill(parentWindowHandle, false, workCommand, ref commonResponseBag2, valnerelContractId, valnerelClearingNo, EBillDefinitions.ListType.ListPayNetBills, fetchMode, startTime, endTime, EBillDefinitions.UserType.Recipient);
          // Exactly one list file is expected. Zero or several files leave the caller's response
          // at Failed and download no bills.
          if (commonResponseBag2.FileInfoDownloadFileList != null && commonResponseBag2.FileInfoDownloadFileList.Count == 1)
          {
            List<PayNetShipment> listPayNetShipment = this.GetListPayNetShipment(commonResponseBag2.FileInfoDownloadFileList[0].FileContent);
            if (listPayNetShipment != null && listPayNetShipment.Count > 0)
            {
              // The caller's logout flag is passed here, so the session ends after the bills are
              // fetched if the caller asked for that.
              this.DownloadPayNetBills(parentWindowHandle, logout, workCommand, ref commonResponseBag, valnerelContractId, valnerelClearingNo, listPayNetShipment, EBillDefinitions.UserType.Recipient);
              oneListHasBeenDownloadedSuccessfully = true;
            }
            else
            {
                // An empty or unreadable shipment list reports NoData instead of Failed, because
                // the list request itself returned a file.
                commonResponseBag.BankGatewayResponse = BankGatewayResponse.NoData;

            }
          }

          // Reached when no bills were downloaded. If the caller asked for a logout, it is done
          // explicitly here, because the list request kept the session open.
          if (!oneListHasBeenDownloadedSuccessfully)
          {
            if (logout)
            {
              ValnerelApi.Instance.Logout();
            }
          }
        }
      }
      catch (Exception e)
      {
        Trace.Write(e.Message + "\n", "Error");
        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.DBInsertUpdate, e);
      }
    }

    /// <summary>
    /// Parses the shipment list XML into PayNetShipment entries. A shipment is kept only when its
    /// ContentType maps to a file extension and its ShipmentID is not empty. For example, a
    /// shipment with ContentType "PDF" and id "A1" becomes ("A1", ".pdf"), and one with an unknown
    /// content type is skipped. The result is null rather than empty when nothing qualifies.
    /// </summary>
    private List<PayNetShipment> GetListPayNetShipment(byte[] swoxShipListPayNetDat)
    {
      List<PayNetShipment>  listPayNetShipment = null;

      // An empty byte array returns null straight away, without attempting to parse XML.
      if (swoxShipListPayNetDat.Length != 0)
      {
        XmlDocument xmlDocument = XmlFunctions.LoadXml(swoxShipListPayNetDat);
        // The path is relative to the document, so it matches a root element ArrayOfShipment with
        // Shipment children.
        XmlNodeList xmlNodeList = xmlDocument.SelectNodes("ArrayOfShipment/Shipment");
        if (xmlNodeList != null && xmlNodeList.Count > 0)
        {
          foreach (XmlNode node in xmlNodeList)
          {
            string contentType = node.SelectSingleNode("ContentType").InnerText;
            string fileExtension = this.GetFileExtension(contentType);

            // The extension check alone decides which content types pass, since an empty
            // contentType cannot map to an extension.
            if (!string.IsNullOrEmpty(contentType) && !string.IsNullOrEmpty(fileExtension))
            {
              string shipmentID = node.SelectSingleNode("ShipmentID").InnerText;
              if (!string.IsNullOrEmpty(shipmentID))
              {
                PayNetShipment payNetShipment = new PayNetShipment(shipmentID, fileExtension);
                if (listPayNetShipment == null)
                  listPayNetShipment = new List<PayNetShipment>();

                listPayNetShipment.Add(payNetShipment);
              }
            }
          }
        }
      }

      return listPayNetShipment; // Can be null
    }

    /// <summary>
    /// Maps a shipment content type to the extension for the saved bill. "EIXML_INVOIC" gives
    /// ".xml" and "PDF" gives ".pdf". Any other value, including different casing such as "pdf",
    /// gives null, and the shipment is then skipped.
    /// </summary>
    private string GetFileExtension(string contentType)
    {
      string fileExtension = null;

      if (contentType == "EIXML_INVOIC")
        fileExtension = ".xml";
      else if (contentType == "PDF")
        fileExtension = ".pdf";

      return fileExtension;
    }

    /// <summary>
    /// Requests a shipment list as one job and returns true only when the final response is OK.
    /// This includes a NoData response that was raised to OK because some data arrived. The job
    /// list is built with AddJobCreateShipmentListEx2 and follows the same Temp-folder, execute,
    /// evaluate and clean-up steps as FilesDownload, but it shows no error dialog.
    /// </summary>
    private bool DownloadListPayNetBill(IntPtr parentWindow,
                                        bool logout,
                                        WorkCommand workCommand,
                                        ref CommonResponseBag commonResponseBag,
                                        string valnerelContractId,
                                        string valnerelClearingNo,
                                        EBillDefinitions.ListType listType,
                                        EBillDefinitions.FetchMode fetchMode,
                                        DateTime? startTime,
                                        DateTime? endTime,
                                        EBillDefinitions.UserType userType)
    {
      bool retVal = false;

      commonResponseBag.BankGatewayResponse = BankGatewayResponse.Failed;

      try
      {
        using (ShowWaitCursor waitCursor = new ShowWaitCursor(Form.ActiveForm))
        {
          // The VALNEREL contract path is read from a .ini file
          string valnerelContractPath = ValnerelApi.GetValnerelContractPath(valnerelContractId);

          string tempValnerelDataPath = GetTempValnerelDataPath(valnerelContractId);
          if (CreateTemporaryDirectory(tempValnerelDataPath))
          {
            // Create the JobList.XML file
            ValnerelJobList valnerelJobList = new ValnerelJobList(valnerelContractPath, tempValnerelDataPath, valnerelClearingNo, valnerelContractId);

            // Insert the current job
            bool addJobReceiveFileOk = true;
            // A refused job leaves the response at Failed, and the job list is not executed.
            if (!valnerelJobList.AddJobCreateShipmentListEx2(workCommand, listType, fetchMode, startTime, endTime, userType, ref commonResponseBag))
            {
              addJobReceiveFileOk = false;
            }

            if (addJobReceiveFileOk)
            {
              commonResponseBag.BankGatewayResponse = ValnerelApi.Instance.ExecJobList(ValnerelApi.ValnerelMode.AsynchronousMode, parentWindow, valnerelContractPath, logout, valnerelJobList,
                                                                                  ref commonResponseBag);
              ValnerelLogFiles.LogAllValnerelLogFiles();

              if (commonResponseBag.BankGatewayResponse == BankGatewayResponse.OK || commonResponseBag.BankGatewayResponse == BankGatewayResponse.NoData)
              {
                commonResponseBag.BankGatewayResponse = valnerelJobList.EvaluateJobList(null, workCommand, parentWindow,
                                                                                   ref commonResponseBag);
              }
            }
          }
          else
          {
            string logMessage = string.Format("WorkCommand \"{0}\": Could not create folder \"{1}\"", workCommand.ToString(), tempValnerelDataPath);
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.DBInsertUpdate, logMessage, "");
          }

          // In case of ESR and absolutely no data found, there could be valid reason 
          if (commonResponseBag.BankGatewayResponse == BankGatewayResponse.NoData)
          {
            if ((commonResponseBag.DataList != null && commonResponseBag.DataList.Count > 0) ||
                (commonResponseBag.ListEDocumentInfos != null && commonResponseBag.ListEDocumentInfos.Count > 0) ||
                (commonResponseBag.ListRawFileInfo != null && commonResponseBag.ListRawFileInfo.Count > 0)
               )
              commonResponseBag.BankGatewayResponse = BankGatewayResponse.OK;
          }


          // retVal is computed before clean-up, so a failure in RemoveAllTemporaryData does not
          // change the return value.
          retVal = commonResponseBag.BankGatewayResponse == BankGatewayResponse.OK;

          // Clean up valnerel temp. folder XMLContracts\ValnerelName\Temp folder (files and folder)
          RemoveAllTemporaryData(tempValnerelDataPath, valnerelContractId);
        }
      }
      catch (Exception e)
      {
        Trace.Write(e.Message + "\n", "Error");
        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.DBInsertUpdate, e);
      }

      return retVal;
    }

    /// <summary>
    /// Copies a prepared JobList.xml into the contract folder and points every JobFilenme2 entry at
    /// a file of the same name in that folder. Optionally, it also copies the referenced files over
    /// from mocksPath. For example, an entry "D:\x\pay.xml" becomes
    /// Path.Combine(valnerelContractPath, "pay.xml"), and mocksPath\pay.xml is copied there if it
    /// exists. Returns the path of the copied job list.
    /// </summary>
    private string CopyMockJobList(string mocksPath, string mockJobListPath, string valnerelContractPath, bool copyReferencedFiles)
    {
      // copy mock JobList (to specify which files are processed)
      string jobListXmlPath = Path.Combine(valnerelContractPath, "JobList.xml");
      // Overwrites any JobList.xml already in the contract folder.
      File.Copy(mockJobListPath, jobListXmlPath, true);

      // make sure paths of referenced files are correct (absolute path to cache folder) and (optional) copy these files to the cache folder
      XmlDocument xmlDocument = new XmlDocument();
      xmlDocument.Load(jobListXmlPath);

      bool changed = false;
      // Every job element is expected to have a JobFilenme2 child. If one is missing, the indexer
      // returns null and InnerText throws.
      XmlNodeList jobs = xmlDocument.SelectNodes("/SwoxJobExport/JobList/Job");
      foreach (XmlNode job in jobs)
      {
        string jobFilenme2 = job["JobFilenme2"].InnerText;

        // "-" marks a job that has no referenced file. Such jobs are neither rewritten nor copied.
        if (jobFilenme2 != "-")
        {
          string fileName = Path.GetFileName(jobFilenme2);
          string filePath = Path.Combine(valnerelContractPath, fileName);

          // Entries that already point into the contract folder are left alone, so the file is
          // only saved again when at least one path really changed.
          if (filePath != jobFilenme2)
          {
            job["JobFilenme2"].InnerText = filePath;
            changed = true;
          }

          // The copy is skipped quietly when the file is not in mocksPath, so the rewritten path
          // can point to a file that does not exist.
          if (copyReferencedFiles)
          {
            string mockFile = Path.Combine(mocksPath, fileName);
            if (File.Exists(mockFile))
            {
              File.Copy(mockFile, filePath, true);
            }
          }
        }
      }

      // Saving only on change keeps the copied file byte for byte as it was when no path needed
      // rewriting.
      if (changed)
      {
        xmlDocument.Save(jobListXmlPath);
      }

      return jobListXmlPath;
    }

    /// <summary>
    /// Downloads the bills for the given shipments in one job list, one receive job per shipment.
    /// The run, evaluation, NoData-to-OK promotion and clean-up work as in FilesDownload, but no
    /// error dialog is shown.
    /// </summary>
    private void DownloadPayNetBills(IntPtr parentWindow,
                                     bool logout,
                                     WorkCommand workCommand,
                                     ref CommonResponseBag commonResponseBag,
                                     string valnerelContractId,
                                     string valnerelClearingNo,
                                     List<PayNetShipment> listPayNetShipment,
                                     EBillDefinitions.UserType userType)
    {
      commonResponseBag.BankGatewayResponse = BankGatewayResponse.Failed;

      try
      {
        using (ShowWaitCursor waitCursor = new ShowWaitCursor(Form.ActiveForm))
        {
          // The VALNEREL contract path is read from a .ini file
          string valnerelContractPath = ValnerelApi.GetValnerelContractPath(valnerelContractId);

          string tempValnerelDataPath = GetTempValnerelDataPath(valnerelContractId);
          if (CreateTemporaryDirectory(tempValnerelDataPath))
          {
            // Create the JobList.xml file
            ValnerelJobList valnerelJobList = new ValnerelJobList(valnerelContractPath, tempValnerelDataPath, valnerelClearingNo, valnerelContractId);

            // Insert the current job
            bool addJobReceiveFileOk = true;
            foreach (var payNetShipment in listPayNetShipment)
            {
              // The loop does not stop at a refused job and still tries the remaining shipments. A
              // single refusal keeps the whole job list from running, and the response stays
              // Failed.
              if (!valnerelJobList.AddJobReceivePayNetFile2(workCommand, payNetShipment, userType, ref commonResponseBag))
              {
                addJobReceiveFileOk = false;
              }
            }

            if (addJobReceiveFileOk)
            {
              commonResponseBag.BankGatewayResponse = ValnerelApi.Instance.ExecJobList(ValnerelApi.ValnerelMode.AsynchronousMode, parentWindow, valnerelContractPath, logout, valnerelJobList,
                                                                                  ref commonResponseBag);
              ValnerelLogFiles.LogAllValnerelLogFiles();

              if (commonResponseBag.BankGatewayResponse == BankGatewayResponse.OK || commonResponseBag.BankGatewayResponse == BankGatewayResponse.NoData)
              {
                commonResponseBag.BankGatewayResponse = valnerelJobList.EvaluateJobList(null, workCommand, parentWindow,
                                                                                   ref commonResponseBag);
              }
            }
          }
          else
          {
            string logMessage = string.Format("WorkCommand \"{0}\": Could not create folder \"{1}\"", workCommand.ToString(), tempValnerelDataPath);
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.DBInsertUpdate, logMessage, "");
          }

          if (commonResponseBag.BankGatewayResponse == BankGatewayResponse.NoData)
          {
            if ((commonResponseBag.DataList != null && commonResponseBag.DataList.Count > 0) ||
              (commonResponseBag.ListEDocumentInfos != null && commonResponseBag.ListEDocumentInfos.Count > 0) ||
              (commonResponseBag.ListRawFileInfo != null && commonResponseBag.ListRawFileInfo.Count > 0)
                )
              commonResponseBag.BankGatewayResponse = BankGatewayResponse.OK;
          }

          // Clean up valnerel temp. folder XMLContracts\ValnerelName\Temp folder (files and folder)
          RemoveAllTemporaryData(tempValnerelDataPath, valnerelContractId);
        }
      }
      catch (Exception e)
      {
        Trace.Write(e.Message + "\n", "Error");
        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.DBInsertUpdate, e);
      }
    }

    /// <summary>
    /// Writes the start entry for a public workflow. StackFrame(1) points to the method that called
    /// this one, so its name appears in the log. GetType().Name gives the runtime class name. The
    /// bank name is resolved from the clearing number when there is one.
    /// </summary>
    private void LogStartValnerelFinancialBusinessFunction(WorkCommand workCommand, string valnerelClearingNo,
                                                      string requestBagText)
    {
      // The StackTrace is built from that single caller frame, so GetFrame(0) returns that caller.
      var stackFrame = new StackTrace(new StackFrame(1, true)).GetFrame(0);

      var className = GetType().Name;
      var methodName = stackFrame.GetMethod().Name;

      var valnerelBankName = string.Empty;
      // An empty clearing number, or the excluded one, leaves the bank name empty, and the log
      // line then ends in "()".
      if (!string.IsNullOrEmpty(valnerelClearingNo) && valnerelClearingNo != "99") // ignore virtual contract configuration clearing number
        valnerelBankName = BankClearing.Instance.GetBankName(valnerelClearingNo, true);

      var logMessage = string.Format("-----> {0}.{1}({2}) startet", className, methodName, valnerelBankName);
      var logMessageDetail = string.Format("WorkCommand: {0}\r\n\r\nRequestBag:\r\n{1}", workCommand, requestBagText);
      LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.DBInsertUpdate, logMessage, logMessageDetail);
    }

    /// <summary>
    /// Writes the matching end entry. The method name again comes from the caller's frame, and the
    /// detail holds the final CommonResponseBag text instead of the request.
    /// </summary>
    private void LogEndValnerelFinancialBusinessFunction(WorkCommand workCommand, string valnerelClearingNo,
                                                    string commonResponseBag)
    {
      var stackFrame = new StackTrace(new StackFrame(1, true)).GetFrame(0);

      var className = GetType().Name;
      var methodName = stackFrame.GetMethod().Name;

      var valnerelBankName = string.Empty;
      if (!string.IsNullOrEmpty(valnerelClearingNo) && valnerelClearingNo != "99") // ignore virtual contract configuration clearing number
        valnerelBankName = BankClearing.Instance.GetBankName(valnerelClearingNo, true);

      var logMessage = string.Format("{0}.{1}({2}) finished", className, methodName, valnerelBankName);
      var logMessageDetail = string.Format("WorkCommand: {0}\r\n\r\nCommonResponseBag:\r\n{1}", workCommand, commonResponseBag);
      LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.DBInsertUpdate, logMessage, logMessageDetail);
    }

    #endregion Private Functions


    #region VALNEREL Contract

    /// <summary>
    /// Opens the VALNEREL dialog for creating a contract, in synchronous mode. It passes on the
    /// dialog's success flag and the new contract's identifiers.
    /// </summary>
    public bool AddContract(IntPtr parentWindowHandle, out string valnerelContractNumber, out string valnerelClearingNo,
                            out string valnerelContractName, out string valnerelBankName, out string valnerelContractId,
                            out string valnerelContractPath)
    {
      return ValnerelApi.Instance.AddValnerelContract(ValnerelApi.ValnerelMode.SynchronousMode,
                                            parentWindowHandle,
                                            out valnerelContractNumber,
                                            out valnerelClearingNo,
                                            out valnerelContractName,
                                            out valnerelBankName,
                                            out valnerelContractId,
                                            out valnerelContractPath);
    }

    /// <summary>
    /// Opens the edit dialog synchronously for an existing contract. The old clearing number goes
    /// in, and the possibly changed name, number, clearing number, bank name and path come back.
    /// </summary>
    public bool EditContract(IntPtr parentWindowHandle,
                             string valnerelContractId,
                             string oldValnerelClearingNo,
                             out string newValnerelContractName,
                             out string newValnerelContractNumber,
                             out string newValnerelClearingNo, out string newValnerelBankName,
                             out string valnerelContractPath)
    {
      return ValnerelApi.Instance.EditValnerelContract(ValnerelApi.ValnerelMode.SynchronousMode,
                                             parentWindowHandle,
                                             valnerelContractId,
                                             oldValnerelClearingNo,
                                             out newValnerelContractName,
                                             out newValnerelContractNumber,
                                             out newValnerelClearingNo,
                                             out newValnerelBankName,
                                             out valnerelContractPath);
    }

    /// <summary>
    /// Deletes a contract through the VALNEREL API in synchronous mode and returns the API's result
    /// as it is.
    /// </summary>
    public bool DeleteContract(IntPtr parentWindowHandle, string valnerelContractId, string valnerelClearingNo)
    {
      return ValnerelApi.Instance.DeleteValnerelContract(ValnerelApi.ValnerelMode.SynchronousMode,
                                               parentWindowHandle,
                                               valnerelContractId,
                                               valnerelClearingNo);
    }

    /// <summary>
    /// Opens the configuration for a contract. An empty id or a clearing number that is not an
    /// unsigned integer gives false. Clearing number 3 calls the given delegate. Any other number
    /// opens the VALNEREL settings dialog, with success meaning a return code of 0. For example,
    /// "abc" gives false, and "5" opens the dialog.
    /// </summary>
    public bool ConfigureContract(IntPtr parentWindowHandle, string valnerelContractId, string valnerelContractNumber,
                                  string valnerelClearingNo, DlgPayNetActivationStatusShow myDel)
    {
      var success = true;
      if (string.IsNullOrEmpty(valnerelContractId))
        success = false;

      if (success)
      {
        // The path is built from the user's data path and the id, not through
        // ValnerelApi.GetValnerelContractPath as elsewhere in this class.
        string valnerelContractPath = Path.Combine(UserContext.Instance.ValnerelDataPath, valnerelContractId);

        uint mbClearingNo = 0;
        if (UInt32.TryParse(valnerelClearingNo, out mbClearingNo))
        {
          if (mbClearingNo == 3) // PayNet
          {
            success = myDel.Invoke();
          }
          else
          {
            // The parsed clearing number is passed to the dialog, so values that differ only in
            // leading zeros, such as "05" and "5", behave the same.
            success = (ValnerelApi.Instance.ShowDlgSpecificConfig(ValnerelApi.ValnerelMode.SynchronousMode, parentWindowHandle, valnerelContractPath,
                                                             mbClearingNo) == 0);
          }
        }
        else
        {
          success = false;
        }
      }

      return success;
    }

    /// <summary>
    /// Returns an empty string when the contract is not cached. This keeps "unknown contract" apart
    /// from a cached contract that has no type.
    /// </summary>
    public string GetContractType(string valnerelContractId)
    {
      string valnerelContractType = string.Empty;

      var swoxContractDat = ValnerelApi.Instance.GetCachedContract(valnerelContractId);
      if (swoxContractDat != null)
      {
        valnerelContractType = swoxContractDat.GetContractType();
      }

      return valnerelContractType; // Can be null
    }


    /// <summary>
    /// Same pattern as GetContractType: an empty string when the contract is not cached, otherwise
    /// the cached name.
    /// </summary>
    public string GetContractName(string valnerelContractId)
    {
      string valnerelContractName = string.Empty;

      var swoxContractDat = ValnerelApi.Instance.GetCachedContract(valnerelContractId);
      if (swoxContractDat != null)
      {
        valnerelContractName = swoxContractDat.GetContractName();
      }

      return valnerelContractName; // Can be null
    }

    /// <summary>
    /// Returns BankConnectionType.Unknown when the contract is not cached.
    /// </summary>
    public BankConnectionType GetBankConnectionType(string valnerelContractId)
    {
      var bankConnectionType = BankConnectionType.Unknown;

      var swoxContractDat = ValnerelApi.Instance.GetCachedContract(valnerelContractId);
      if (swoxContractDat != null)
      {
        bankConnectionType = swoxContractDat.GetBankConnectionType();
      }

      return bankConnectionType;
    }

    /// <summary>
    /// Drops every cached contract. Later lookups through GetCachedContract then depend on
    /// ValnerelApi reloading them.
    /// </summary>
    public void RemoveAllCachedContracts()
    {
      ValnerelApi.Instance.RemoveAllCachedContracts();
    }

    /// <summary>
    /// The result depends only on the contract id. The contract number and clearing number are not
    /// read. An empty id or a contract that is not cached gives false.
    /// </summary>
    public bool IsConfigureContractAvailable(string valnerelContractId, string valnerelContractNumber, string valnerelClearingNo)
    {
      var isAvailable = false;

      if (!string.IsNullOrEmpty(valnerelContractId))
      {
        var swoxContractDat = ValnerelApi.Instance.GetCachedContract(valnerelContractId);
        if (swoxContractDat != null)
          isAvailable = swoxContractDat.AreOptionsSupported();
      }

      return isAvailable;
    }

    /// <summary>
    /// Returns true if any cached contract with this clearing number supports the feature. One
    /// match is enough, and no contracts or an empty clearing number give false.
    /// </summary>
    public bool IsSellazaSentinelSupported(string valnerelClearingNo)
    {
      var sellazaSentinelSupported = false;

      if (!string.IsNullOrEmpty(valnerelClearingNo))
      {
        var listSwoxContractDat = ValnerelApi.Instance.GetListCachedContractsFilteredByClearingNo(valnerelClearingNo);
        if (listSwoxContractDat != null && listSwoxContractDat.Count > 0)
        {
          // loop throught all contracts and if one contract supports SELLAZASentinel the EBILL-Object shall be shown
          foreach (SwoxContractDat swoxContractDat in listSwoxContractDat)
          {
            if (swoxContractDat.IsSellazaSentinelSupported())
            {
              sellazaSentinelSupported = true;
              break;
            }
          }
        }
      }

      return sellazaSentinelSupported;
    }

    /// <summary>
    /// Per-contract version of the check above. Only the contract id is used, and an empty or
    /// unknown id gives false.
    /// </summary>
    public bool IsSellazaSentinelSupported(string valnerelContractId, string valnerelContractNumber, string valnerelClearingNo)
    {
      var sellazaSentinelSupported = false;

      if (!string.IsNullOrEmpty(valnerelContractId))
      {
        var swoxContractDat = ValnerelApi.Instance.GetCachedContract(valnerelContractId);
        if (swoxContractDat != null)
          sellazaSentinelSupported = swoxContractDat.IsSellazaSentinelSupported();
      }

      return sellazaSentinelSupported;
    }

    /// <summary>
    /// Static so that callers can query it without an instance. Any empty id or contract missing
    /// from the cache gives false.
    /// </summary>
    public static bool IsPain001Supported(string valnerelContractId)
    {
      var pain001Supported = false;

      if (!string.IsNullOrEmpty(valnerelContractId))
      {
        var swoxContractDat = ValnerelApi.Instance.GetCachedContract(valnerelContractId);
        if (swoxContractDat != null)
          pain001Supported = swoxContractDat.IsPain001Supported();
      }

      return pain001Supported;
    }

    /// <summary>
    /// Same pattern as IsPain001Supported, for the Pain.002 capability.
    /// </summary>
    public static bool IsPain002Supported(string valnerelContractId)
    {
      var pain002Supported = false;

      if (!string.IsNullOrEmpty(valnerelContractId))
      {
        var swoxContractDat = ValnerelApi.Instance.GetCachedContract(valnerelContractId);
        if (swoxContractDat != null)
          pain002Supported = swoxContractDat.IsPain002Supported();
      }

      return pain002Supported;
    }

    /// <summary>
    /// True only for MT940 and ESR downloads on a contract that uses the Sobaco connection. Callers
    /// use it to know when the request must list account numbers. Every other command or connection
    /// type, and any contract missing from the cache, gives false.
    /// </summary>
    public bool NeedsAccountNumbersForRequest(WorkCommand workCommand, string valnerelContractId)
    {
      var needsAccounts = false;

      if (!string.IsNullOrEmpty(valnerelContractId))
      {
        var swoxContractDat = ValnerelApi.Instance.GetCachedContract(valnerelContractId);
        if (swoxContractDat != null && swoxContractDat.GetBankConnectionType() == BankConnectionType.Sobaco)
        {
          if (workCommand == WorkCommand.MT940Download || workCommand == WorkCommand.ESRDownload)
            needsAccounts = true;
        }
      }

      return needsAccounts;
    }

    public static bool IsContractCreatedByValnerel(string valnerelContractId, string valnerelClearingNo, string bankConnectionTypeName)
    {
      // A contract counts as created by VALNEREL when both the id and the clearing number are set and
      // the connection type is empty or "VALNEREL". It must then also pass IsValnerelContractToShow.
      var contractCreatedByValnerel = (!string.IsNullOrEmpty(valnerelContractId) && !string.IsNullOrEmpty(valnerelClearingNo)) &&
                                 (string.IsNullOrEmpty(bankConnectionTypeName) || bankConnectionTypeName == "VALNEREL");
      if (contractCreatedByValnerel)
        contractCreatedByValnerel = IsValnerelContractToShow(valnerelContractId);

      return contractCreatedByValnerel;
    }

    /// <summary>
    /// Decides whether a contract may be listed. With the hard-disk setting off, every id is shown,
    /// even an empty one. With the setting on, the contract folder must exist and contain at least
    /// one file at its top level. Subfolders alone, such as a leftover Temp folder, do not count.
    /// </summary>
    public static bool IsValnerelContractToShow(string valnerelContractId)
    {
      var showValnerelContract = false;

      if (UserContext.Instance.OnlyShowValnerelContractsExistingOnHarddisk)
      {
        if (!string.IsNullOrEmpty(valnerelContractId))
        {
          string valnerelContractPath = ValnerelApi.GetValnerelContractPath(valnerelContractId);
          if (!string.IsNullOrEmpty(valnerelContractPath))
          {
            try
            {
              // contract path must exist, otherwise VALNEREL would create it
              if (Directory.Exists(valnerelContractPath))
              {
                // Errors while listing the folder are only traced, and the contract then counts as
                // hidden.
                showValnerelContract = Directory.GetFiles(valnerelContractPath, "*.*", SearchOption.TopDirectoryOnly).Length > 0;
              }
              else
              {
                Trace.Write("ValnerelContractPath doesn't exist\n", "Error");
              }
            }
            catch (Exception e)
            {
              Trace.Write(e.Message + "\n", "Error");
            }
          }
        }
      }
      else
      {
        showValnerelContract = true;
      }

      return showValnerelContract;
    }

    /// <summary>
    /// Passes through to the API. existingValnerelContractId names the contract that already uses
    /// the number.
    /// </summary>
    public bool ExistsSameContractNumber(string newValnerelContractId, string newValnerelClearingNo, string newContractNumber,
                                         out string existingValnerelContractId)
    {
      return ValnerelApi.Instance.ExistsSameContractNumber(newValnerelContractId, newValnerelClearingNo, newContractNumber,
                                                      out existingValnerelContractId);
    }

    public bool ExistsSameContractName(string newValnerelContractId, string newValnerelClearingNo, string newContractName,
                                       out string existingValnerelContractId)
    {
      return ValnerelApi.Instance.ExistsSameContractName(newValnerelContractId, newValnerelClearingNo, newContractName,
                                                    out existingValnerelContractId);
    }

    /// <summary>
    /// Asks the API to refresh the cached contract from disk. The contract details it returns
    /// through the out parameters are not used here.
    /// </summary>
    private void UpdateAndRemoveSwoxContractDat(string valnerelContractId)
    {
      string valnerelContractNumber;
      string valnerelClearingNo;
      string valnerelContractName;
      string valnerelBankName;

      ValnerelApi.Instance.UpdateCachedContract(valnerelContractId, out valnerelContractNumber, out valnerelClearingNo, out valnerelContractName, out valnerelBankName);
    }
    #endregion VALNEREL Contract


    #region Private Functions

    /// <summary>
    /// Returns the contract's Temp subfolder, for example Path.Combine(GetValnerelContractPath(id),
    /// "Temp"). The result is null when the user's data path or the contract id is empty.
    /// </summary>
    private string GetTempValnerelDataPath(string valnerelContractId)
    {
      string tempValnerelDataPath = null;

      // Even though the path comes from GetValnerelContractPath, an empty ValnerelDataPath or contract id
      // yields null. Callers then report that the folder could not be created.
      if (!string.IsNullOrEmpty(UserContext.Instance.ValnerelDataPath) && !string.IsNullOrEmpty(valnerelContractId))
      {
        tempValnerelDataPath = ValnerelApi.GetValnerelContractPath(valnerelContractId);
        tempValnerelDataPath = Path.Combine(tempValnerelDataPath, TemporarySubFolder);
      }

      return tempValnerelDataPath;
    }

    /// <summary>
    /// Filters the session types mapped to a command down to those the cached contract supports.
    /// For one contract type it drops a type that another supported type replaces. It logs a
    /// summary that includes the contract file's content and returns the SessionType numbers in
    /// mapping order.
    /// </summary>
    private List<uint> GetListSupportedSessionTypes(string valnerelContractId, WorkCommand workCommand)
    {
      // The list starts empty and is returned empty, never null, when the contract is not cached
      // or no types are mapped. FilesDownload then logs that no session types are supported.
      List<uint> listSupportedSessionTypes = new List<uint>();

      var swoxContractDat = ValnerelApi.Instance.GetCachedContract(valnerelContractId);
      if (swoxContractDat != null)
      {
        var listValnerelSessionTypes = ValnerelSessionType.GetListValnerelSessionTypes(workCommand, swoxContractDat.GetBankClearingNo(), swoxContractDat.IsDirectBankingContract(), swoxContractDat.GetContractType());
        if (listValnerelSessionTypes != null && listValnerelSessionTypes.Count > 0)
        {
          var listSupportedValnerelSessionType = new List<ValnerelSessionType>();
          var listNotSupportedValnerelSessionType = new List<ValnerelSessionType>();
          var supportedSessionTypeTexts = string.Empty;
          var notSupportedSessionTypeTexts = string.Empty;

          // loop through all of the session types, and insert it to supported or not supported list
          foreach (var valnerelSessionType in listValnerelSessionTypes)
          {
            if (swoxContractDat.IsFunctionSupported(valnerelSessionType))
            {
              listSupportedValnerelSessionType.Add(valnerelSessionType);
            }
            else
            {
              listNotSupportedValnerelSessionType.Add(valnerelSessionType);
            }
          }

          // For this contract type, an MT940 download drops the M94 type whenever the C53 type is
          // also supported, and an ESR download drops the ESR type whenever the C54 type is
          // supported. For example, supported {M94, C53} becomes {C53}, while {M94} alone stays
          // unchanged.
          var contractType = swoxContractDat.GetContractType();
          if (contractType != null && contractType == "FINNOVA")
          {
            if (workCommand == WorkCommand.MT940Download)
            {
              // A removed type is recorded as "(disabled)" in the supported-types log text, but it
              // is not added to the returned list.
              var replacedValnerelSessionType = listSupportedValnerelSessionType
                .Where(x => x.SessionType == ValnerelSessionType.ValnerelSessionType_M94_IN.SessionType).FirstOrDefault();

              if (replacedValnerelSessionType != null)
              {
                if (listSupportedValnerelSessionType.Exists(x => x.SessionType == ValnerelSessionType.ValnerelSessionType_C53_IN.SessionType))
                {
                  supportedSessionTypeTexts += string.Format(", {0} ({1} (disabled))", replacedValnerelSessionType.SessionType, replacedValnerelSessionType.SessionName);
                  listSupportedValnerelSessionType.Remove(replacedValnerelSessionType);
                  
                }
              }
            }

            if (workCommand == WorkCommand.ESRDownload)
            {
              var replacedValnerelSessionType = listSupportedValnerelSessionType
                .Where(x => x.SessionType == ValnerelSessionType.ValnerelSessionType_ESR_IN.SessionType).FirstOrDefault();

              if (replacedValnerelSessionType != null)
              {
                if (listSupportedValnerelSessionType.Exists(x => x.SessionType == ValnerelSessionType.ValnerelSessionType_C54_IN.SessionType))
                {
                  supportedSessionTypeTexts += string.Format(", {0} ({1} (disabled))", replacedValnerelSessionType.SessionType, replacedValnerelSessionType.SessionName);
                  listSupportedValnerelSessionType.Remove(replacedValnerelSessionType);
                }
              }
            }
          }

          // make a log string summarizing all the listValnerelSessionTypes that are supported or not
          foreach (var valnerelSessionType in listSupportedValnerelSessionType)
          {
            listSupportedSessionTypes.Add(valnerelSessionType.SessionType);
            supportedSessionTypeTexts += string.Format(", {0} ({1})", valnerelSessionType.SessionType, valnerelSessionType.SessionName);
          }

          foreach (var valnerelSessionType in listNotSupportedValnerelSessionType)
          {
            notSupportedSessionTypeTexts += string.Format(", {0} ({1})", valnerelSessionType.SessionType,
                                                  valnerelSessionType.SessionName);
          }

          // Trim comma
          supportedSessionTypeTexts = supportedSessionTypeTexts.TrimStart(new char[] { ',', ' '});
          // Each entry was written with a leading ", ", so trimming those characters from the
          // start turns ", 3 (A), 7 (B)" into "3 (A), 7 (B)".
          notSupportedSessionTypeTexts = notSupportedSessionTypeTexts.TrimStart(new char[] { ',', ' ' });

          var logMessage = string.Format("GetListSupportedSessionTypes(\"{0}\", \"{1}\"): ", valnerelContractId, workCommand);
          var logMessageDetail = string.Format("WorkCommand: \"{0}\"\r\nVALNEREL-ClearingNo (Hauptsitz): \"{1}\"", workCommand.ToString(), swoxContractDat.GetBankClearingNo());

          if (!string.IsNullOrEmpty(supportedSessionTypeTexts))
          {
            logMessageDetail += string.Format("\r\nsupported session types: {0}", supportedSessionTypeTexts);
          }

          if (!string.IsNullOrEmpty(notSupportedSessionTypeTexts))
          {
            logMessageDetail += string.Format("\r\nNOT supported session types: {0}", notSupportedSessionTypeTexts);
          }

          // The whole contract file text goes into the log detail, with its line breaks changed to
          // \r\n for display.
          var swoxContractDatText = swoxContractDat.GetFileContent();
          StringEx.NormalizeLineBreaks(ref swoxContractDatText);
          swoxContractDatText = swoxContractDatText.Replace("\n", "\r\n");
          logMessageDetail += string.Format("\r\n\r\nInfo abount session types read from SwoxContract.dat:\r\n\"{0}\"", swoxContractDatText);

          LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.DBInsertUpdate, logMessage, logMessageDetail);
        }
      }

      return listSupportedSessionTypes;
    }

    /// <summary>
    /// Loads the user's contracts for one mandator and bank, then rewrites each Description in
    /// place to start with the bank name. An empty description becomes just the bank name, and
    /// "Main" becomes "BankName - Main". Calling it twice on the same objects would add the prefix
    /// twice.
    /// </summary>
    public VWContractMandatorUserCollection GetVWContractMandatorUserCollection(int userID, int mandatorID,
                                                                                string valnerelClearingNo)
    {
      VWContractMandatorUserCollection vwContractMandatorUserCollection =
        VWContractMandatorUser.GetContractsForUserMandatorBank(userID, mandatorID, valnerelClearingNo);

      // Specify a clear contract name for VALNEREL contracts
      foreach (VWContractMandatorUser vwContractMandatorUserCurrent in vwContractMandatorUserCollection)
      {
        if (string.IsNullOrEmpty(vwContractMandatorUserCurrent.Description))
        {
          vwContractMandatorUserCurrent.Description =
            BankClearing.Instance.GetBankName(vwContractMandatorUserCurrent.ValnerelClearingNo, false);
        }
        else
        {
          vwContractMandatorUserCurrent.Description =
            string.Format("{0} - {1}", BankClearing.Instance.GetBankName(vwContractMandatorUserCurrent.ValnerelClearingNo, false),
                          vwContractMandatorUserCurrent.Description);
        }
      }

      return vwContractMandatorUserCollection;
    }

    /// <summary>
    /// Returns PaymentFormat.Unknown when the contract is not cached. Otherwise it returns the
    /// format the contract reports.
    /// </summary>
    public PaymentFormat GetSupportedPaymentFormat(string valnerelContractId)
    {
      var paymentFormat = PaymentFormat.Unknown;

      var swoxContractDat = ValnerelApi.Instance.GetCachedContract(valnerelContractId);
      if (swoxContractDat != null)
      {
        paymentFormat = swoxContractDat.GetSupportedPaymentFormat();
      }

      return paymentFormat;
    }

    /// <summary>
    /// Always returns a list with exactly one format. The comparison is an exact string match.
    /// </summary>
    public List<PaymentFormat> GetPaymentFormat(string valnerelClearingNo)
    {
      List<PaymentFormat> listPaymentFormat = new List<PaymentFormat>();

      // Clearing number "1" maps to PostFinance. Every other value, including null, maps to Briritor.
      if (valnerelClearingNo == "1")
        listPaymentFormat.Add(PaymentFormat.EZAG);
      else
        listPaymentFormat.Add(PaymentFormat.DTA);

      return listPaymentFormat;
    }

    /// <summary>
    /// Returns true only when the API's version call returns 0. The version text and date come back
    /// through the out parameters.
    /// </summary>
    public bool GetValnerelVersion(out string versionString, out string versionDate)
    {
      return (ValnerelApi.Instance.GetValnerelVersion(ValnerelApi.ValnerelMode.SynchronousMode, out versionString, out versionDate) == 0);
    }

    /// <summary>
    /// Passes the API's unload result back to the caller as it is.
    /// </summary>
    public bool UnloadValnerel()
    {
      return (ValnerelApi.Instance.UnloadValnerel());
    }

    /// <summary>
    /// Exposes the PN2 session-type number to callers outside this class.
    /// </summary>
    public static uint GetValnerelSessionTypePain002()
    {
      return ValnerelSessionType.ValnerelSessionType_PN2_IN.SessionType;
    }

    /// <summary>
    /// Converts the DataList entries into one XmlDocument with the older statement converters.
    /// MT940 downloads and imports use AccountStatements. ESR downloads use EsrStatements, with
    /// every entry tagged with the same BESR id list. On failure, the error text is added to the
    /// bag and the response becomes Failed. An empty DataList only lets NoData into the summary
    /// response. Exceptions are logged and swallowed.
    /// </summary>
    public void ConvertValnerelData(WorkCommand workCommand, ref CommonResponseBag commonResponseBag, List<string> listBesrIds)
    {
      try
      {
        if (commonResponseBag.DataList != null && commonResponseBag.DataList.Count > 0)
        {
          // Convert the Valnerel DataList to XmlData
          bool convertResponse;
          XmlDocument xmlDocument = null;
          string errorMessage = null;
          // Commands other than the three handled below count as a failed conversion, which sets
          // the response to Failed.
          switch (workCommand)
          {
            case WorkCommand.MT940Download:
              {
                AccountStatements accountStatements = new AccountStatements();
                convertResponse = accountStatements.ExecuteDataConversion(commonResponseBag.DataList, out xmlDocument, out errorMessage);
              }
              break;

            case WorkCommand.ESRDownload:
              {
                EsrStatements esrStatements = new EsrStatements();
                List<EsrStatements.InputData> inputList = new List<EsrStatements.InputData>();
                foreach (var data in commonResponseBag.DataList)
                {
                  var input = new EsrStatements.InputData();
                  input.Data = data;
                  input.ListBesrIds = listBesrIds;
                  inputList.Add(input);
                }
                convertResponse = esrStatements.ExecuteDataConversion(inputList, out xmlDocument, out errorMessage);
              }
              break;

            // An import is converted exactly like a download, because both deliver MT940 data in
            // DataList.
            case WorkCommand.MT940Import:
              {
                AccountStatements accountStatements = new AccountStatements();
                convertResponse = accountStatements.ExecuteDataConversion(commonResponseBag.DataList, out xmlDocument, out errorMessage);
              }
              break;
            default:
              convertResponse = false;
              break;
          }

          // On success, BankGatewayResponse is not touched, so it keeps whatever the download set.
          if (convertResponse)
          {
            commonResponseBag.XmlData = xmlDocument;

            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.DBInsertUpdate,
                                              Resource1.DataConversionOK, (commonResponseBag.XmlData != null) ? "commonResponseBag.XmlData " + commonResponseBag.XmlData.ToString() : "null");
          }
          else
          {
            // An error already in the bag is kept, and the conversion error is added after a blank
            // line. Otherwise, the conversion error becomes the message and is marked as not
            // coming from the bank.
            if (string.IsNullOrEmpty(commonResponseBag.ErrorMessage))
            {
              commonResponseBag.ErrorMessage = errorMessage;
              commonResponseBag.ErrorMessageIsFromBank = false;
            }
            else
            {
              commonResponseBag.ErrorMessage += Environment.NewLine + Environment.NewLine + errorMessage;
            }
           
            commonResponseBag.XmlData = xmlDocument;

            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.PersistenceInfrastructure,
                                            Resource1.DataConversionFailed, string.Empty);

            // A conversion failure overrides any earlier OK from the bank.
            commonResponseBag.BankGatewayResponse = BankGatewayResponse.Failed; // Change response ...
          }
        }
        else
        {
          LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.PersistenceInfrastructure,
                                            Resource1.DataConversionNoData, string.Empty);

          // Change response ...
          var bankGatewayResponse = commonResponseBag.BankGatewayResponse;
          // UpdateSummaryResponse decides how NoData combines with the current response, so an
          // empty DataList does not simply overwrite it.
          ValnerelJobList.UpdateSummaryResponse(ref bankGatewayResponse, BankGatewayResponse.NoData);
          commonResponseBag.BankGatewayResponse = bankGatewayResponse;
        }
      }
      catch (Exception e)
      {
        Trace.Write(e.Message + "\n", "Error");
        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.DBInsertUpdate, e);
      }
    }

    /// <summary>
    /// Imports the raw downloaded files through the document handler. MT940 and protocol files go
    /// straight to ImportStream. ESR files are sorted by detected format. ISR files are queued for
    /// the ESR converter, and other files are imported, with CAMT.054 files also kept as
    /// e-documents and their derived ISR data queued. Returns true when ListRawFileInfo is null or
    /// empty, because nothing is converted then. Exceptions are logged and return the success value
    /// reached so far.
    /// </summary>
    public bool ConvertValnerelFilesWithDocumentHandler(WorkCommand workCommand, ref CommonResponseBag commonResponseBag, List<string> listBesrIds)
    {
      // Both resets must come first. The ISR list count that is compared during ESR handling must
      // start from the state left by InitImport, and earlier imported statements must not leak
      // into this run.
      EsrStatement.ResetImportedStatementsCollection();
      var success = true;
      ImportExport.Import.InitImport();

      try
      {
        if (commonResponseBag.ListRawFileInfo != null && commonResponseBag.ListRawFileInfo.Count > 0)
        {
          // convert data with document handler
          var isQRFile = false;
          Guid? fileId = null;

          List<StatementFiles> statementsList = new List<StatementFiles>();
          XmlDocument xmlDocument = null;
          string errorMessage = null;

          // From here on success only turns true through an import or conversion result, so an
          // unhandled command ends as false.
          success = false;
          switch (workCommand)
          {
            case WorkCommand.MT940Download:
            case WorkCommand.MT940Import:
              {
                // Every file is imported, but success is overwritten on each pass, so it reflects
                // only the last file. For example, with files [ok, failed, ok] the result is true.
                foreach (var importOriginalData in commonResponseBag.ListRawFileInfo)
                {
                  byte[] fileContent = importOriginalData.FileContent;
                  MemoryStream inputStream = new MemoryStream(fileContent);
                  success = ImportExport.Import.ImportStream(workCommand, inputStream, fileContent, null, out isQRFile, out fileId);
                }

                // The account-list event fires after the loop, whatever the import results were.
                EventCenter.FireAccountListModified();
                break;
              }
            case WorkCommand.ESRDownload:
              {
                EsrStatements esrStatements = new EsrStatements();
                List<EsrStatements.InputData> inputList = new List<EsrStatements.InputData>();
                var isrFileAccounts = new List<RawFileInfo>();

                for (int i = 0; i < commonResponseBag.ListRawFileInfo.Count; i++)
                {
                  var importOriginalData = commonResponseBag.ListRawFileInfo[i];
                  // The ISR list size is recorded before this file is imported. A larger size
                  // afterwards means that importing the file produced ISR data.
                  int isrFileListCount = ImportExport.Import.IsrFileListCount();
                  byte[] fileContent = importOriginalData.FileContent;
                  var input = new EsrStatements.InputData();
                  input.Data = fileContent;
                  input.ListBesrIds = listBesrIds;
                  MemoryStream inputStream = new MemoryStream(fileContent);
                  var fileType = new Sellaza.Welletro.DocumentHandler.FileChecker.FileType();
                  fileType = Sellaza.Welletro.DocumentHandler.DocReaderImpl.ReaderFactory.GetFileType(inputStream);
                  // FileType is overwritten for every file, so after the loop it holds the format
                  // of the last file.
                  commonResponseBag.FileType = fileType != null ? fileType.Format.ToString() : null;

                  var statementFile = new StatementFiles
                  {
                    OriginalData = importOriginalData,
                    ConvertedFile = null
                  };

                  // ISR (V11) files are queued for the ESR converter unless the ESR document-handler
                  // flag is set, in which case they are imported directly.
                  if (fileType.Format == Sellaza.Welletro.Common.Constants.FileFormat.ISR)
                  {
                    if (!UseDocumentHandlerForEsrStatement)
                    {
                      inputList.Add(input);
                    }
                    else
                    {
                      success = ImportExport.Import.ImportStream(workCommand, inputStream, fileContent, listBesrIds, out isQRFile, out fileId);
                      if (fileContent != null)
                      {
                        input.Data = fileContent;
                      }
                    }

                    statementFile.ConvertedFile = input;
                    statementFile.IsQRFile = false;
                  }
                  else 
                  {
                    // Non-ISR files are always imported directly, with the BESR id filter. The
                    // file id and QR flag are kept with the statement file.
                    success = ImportExport.Import.ImportStream(workCommand, inputStream, fileContent, listBesrIds, out isQRFile, out fileId);
                    statementFile.FileId = fileId;
                    statementFile.IsQRFile = isQRFile;
                    if (fileType.Format == Sellaza.Welletro.Common.Constants.FileFormat.CAMT054_DEFAULT)
                    {
                      if (commonResponseBag.ListEDocumentInfos == null)
                      {
                        commonResponseBag.ListEDocumentInfos = new FileInfoDownloadFileList();
                      }
                      commonResponseBag.ListEDocumentInfos.Add(new FileInfoDownloadFile(fileContent, importOriginalData.FileName, null));

                      // if the isrFileList contains more data, it's time to fetch the original data of the CAMT file
                      // we can do that without any doubt, because we had to load it in memory before converting it.
                      if (success && isrFileListCount != ImportExport.Import.IsrFileListCount())
                      {
                        // The newest ISR entry comes from the import just done, because the count
                        // check above confirmed that this import added it.
                        var converteddata = ImportExport.Import.isrFileList.Last().IsrFile?.ToArray();
                        if(converteddata != null)
                        {
                          input.Data = converteddata;
                          inputList.Add(input);
                          statementFile.ConvertedFile = input;
                          // The derived ISR data is stored as a RawFileInfo that takes over the
                          // original file's path, write time and session type.
                          var isrRawFileInfo = new RawFileInfo(input.Data, importOriginalData.PathFileName, importOriginalData.FileLastWriteTime, importOriginalData.ValnerelSessionType);
                          isrFileAccounts.Add(isrRawFileInfo);
                        }                        
                      }

                    }                  
                  }

                  statementsList.Add(statementFile);
                }

                if(isrFileAccounts != null && isrFileAccounts.Any() && commonResponseBag.ListRawFileInfo == null)
                    commonResponseBag.ListRawFileInfo = new List<RawFileInfo>();

                // In converter mode, success is replaced by the result of converting all queued
                // inputs together. Each statement file that has converted data is then also
                // converted alone, so that every file carries its own XmlConverted document.
                if (!UseDocumentHandlerForEsrStatement)
                {
                  success = esrStatements.ExecuteDataConversion(inputList, out xmlDocument, out errorMessage);
                  // The result and error text of these single-file conversions are ignored. They
                  // only fill XmlConverted.
                  for (int i = 0; i < statementsList.Count; i++)
                  {
                    if (statementsList[i].ConvertedFile != null)
                    {
                      string errorMsg = "";
                      XmlDocument doc = null;
                      List<EsrStatements.InputData> inputListForXmlConversion = new List<EsrStatements.InputData>();
                      inputListForXmlConversion.Add(statementsList[i].ConvertedFile); 
                      esrStatements.ExecuteDataConversion(inputListForXmlConversion, out doc, out errorMsg);
                      statementsList[i].XmlConverted = doc;
                    }
                  }
                }
                break;
              }
              
            // Protocol files are imported one by one, and as in the MT940 case only the last
            // file's result is kept.
            case WorkCommand.DTAProtocolDownload:
            {
              foreach (var importOriginalData in commonResponseBag.ListRawFileInfo)
              {
                byte[] fileContent = importOriginalData.FileContent;
                MemoryStream inputStream = new MemoryStream(fileContent);
                success = success = ImportExport.Import.ImportStream(workCommand, inputStream, fileContent, null, out isQRFile, out fileId);
              }
              break;
            }
            default:
              success = false;
              break;
          }

          // With the ESR document-handler flag set, a successful run writes nothing back to the
          // bag. The imports themselves are the result.
          if (success)
          {
            if(!UseDocumentHandlerForEsrStatement)
            {
              commonResponseBag.XmlData = xmlDocument;
              commonResponseBag.ListOfStatementFiles = statementsList;
              LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.DBInsertUpdate,
                                              Resource1.DataConversionOK,
                                              (commonResponseBag.XmlData != null)
                                                ? "commonResponseBag.XmlData " + commonResponseBag.XmlData.ToString()
                                                : "null");
            }
          }
          else
          {
            // Same error merge as in ConvertValnerelData: the first error is kept as the message
            // and any later text is added after a blank line.
            if (string.IsNullOrEmpty(commonResponseBag.ErrorMessage))
            {
              commonResponseBag.ErrorMessage = errorMessage;
              commonResponseBag.ErrorMessageIsFromBank = false;
            }
            else
            {
              commonResponseBag.ErrorMessage += Environment.NewLine + Environment.NewLine + errorMessage;
            }
           
            commonResponseBag.XmlData = xmlDocument;

            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.PersistenceInfrastructure,
                                            Resource1.DataConversionFailed, string.Empty);

            commonResponseBag.BankGatewayResponse = BankGatewayResponse.Failed; // Change response ...
          }
        }
      }
      catch (Exception e)
      {
        Trace.Write(e.Message + "\n", "Error");
        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.DBInsertUpdate, e);
      }

      return success;
    }

    /// <summary>
    /// Gives the caller an empty folder. An existing folder is deleted with its contents and then
    /// created again. Returns false for a null or empty path, when the folder is missing after
    /// creation, or when deleting or creating throws (the error is logged).
    /// </summary>
    private bool CreateTemporaryDirectory(string tempDirectory)
    {
      bool retVal = true;

      if (string.IsNullOrEmpty(tempDirectory))
      {
        retVal = false;
      }

      if (retVal)
      {
        try
        {
          // At first try to delete an existing temp directory
          if (Directory.Exists(tempDirectory))
          {
            // Deleting first removes files left by an earlier job, which could otherwise be picked
            // up by the next job list.
            Directory.Delete(tempDirectory, true);
          }

          // Create the temp directory
          Directory.CreateDirectory(tempDirectory);

          // This check confirms that the folder really exists after CreateDirectory, for example
          // when another process removes it straight away.
          if (!Directory.Exists(tempDirectory))
          {
            retVal = false;
          }
        }
        catch (Exception e)
        {
          retVal = false;
          Trace.Write(e.Message + "\n", "Error");

          string logMessage = string.Format("Could not remove/create temp. directory \"{0}\"", tempDirectory);
          LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.DBInsertUpdate, logMessage, e);
        }
      }

      return retVal;
    }

    /// <summary>
    /// Cleans up after a job in two independent steps. It deletes the Temp folder, then refreshes
    /// the cached contract data. A failure in either step is traced and makes the result false, but
    /// the second step still runs.
    /// </summary>
    private bool RemoveAllTemporaryData(string tempDirectory, string valnerelContractId)
    {
      bool retVal = true;

      try
      {
        if (!string.IsNullOrWhiteSpace(tempDirectory))
        {
          Directory.Delete(tempDirectory, true);
        }
      }
      catch (Exception e)
      {
        retVal = false;
        Trace.Write(e.Message + "\n", "Error");
      }

      try
      {
        // This runs even when the folder path was empty, so the cached contract is refreshed after
        // every job.
        UpdateAndRemoveSwoxContractDat(valnerelContractId);
      }
      catch (Exception e)
      {
        retVal = false;
        Trace.Write(e.Message + "\n", "Error");
      }

      return retVal;
    }

    /// <summary>
    /// Converts ESR files from memory without going through the bank. Every byte array becomes one
    /// input with the same BESR id list, and all are converted together into a single XmlDocument.
    /// </summary>
    public bool EsrImport(List<byte[]> esrFileContent, List<string> listBesrIds, out XmlDocument xmlDocumentSellazaDataFormat, out string errorMessage)
    {
      EsrStatements esrStatements = new EsrStatements();

      List<EsrStatements.InputData> inputData = new List<EsrStatements.InputData>();
      foreach (var data in esrFileContent)
      {
        var input = new EsrStatements.InputData();
        input.Data = data;
        input.ListBesrIds = listBesrIds;
        inputData.Add(input);
      }

      return esrStatements.ExecuteDataConversion(inputData, out xmlDocumentSellazaDataFormat, out errorMessage);
    }

    /// <summary>
    /// Imports ESR files from disk through the document handler. CAMT.054 files are imported, and
    /// any ISR data they produce is converted and recorded as an e-document. Every other file is
    /// passed straight to the ESR converter. Each file's converted input is then converted again on
    /// its own to fill XmlConverted. The returned flag and the out XML and error hold the result of
    /// the last file processed.
    /// </summary>
    public bool EsrImportWithDocumentHandler(List<byte[]> esrFileContent, string filePath, List<string> listBesrIds, out XmlDocument xmlDocumentSellazaDataFormat, out string errorMessage, out CommonResponseBag commonResponseBag)
    {
      var success = false;
      var isQRFile = false;
      Guid? fileId = null;
      List<StatementFiles> statementsList = new List<StatementFiles>();
      

      EsrStatement.ResetImportedStatementsCollection();
      xmlDocumentSellazaDataFormat = new XmlDocument();
      errorMessage = "";

      // The import state is reset for the same reason as in ConvertValnerelFilesWithDocumentHandler,
      // because the ISR list count is compared after each CAMT import.
      ImportExport.Import.InitImport();

      commonResponseBag = new CommonResponseBag();

      // Every file is recorded with the same filePath, so the name shown for each entry is the one
      // given by the caller.
      foreach (var esrFileBytes in esrFileContent)
      {
        MemoryStream esrFileContentStream = new MemoryStream(esrFileBytes);
        var fileType = new Sellaza.Welletro.DocumentHandler.FileChecker.FileType();
        fileType = Sellaza.Welletro.DocumentHandler.DocReaderImpl.ReaderFactory.GetFileType(esrFileContentStream);
        commonResponseBag.FileType = fileType != null ? fileType.Format.ToString() : null;

        var statementFile = new StatementFiles();
        statementFile.OriginalData = new RawFileInfo(esrFileBytes, filePath);
        statementFile.ConvertedFile = null;

        // Only CAMT.054 files go through ImportStream. Any other detected format, including ISR,
        // is handed to the ESR converter as it is.
        if (fileType.Format == Sellaza.Welletro.Common.Constants.FileFormat.CAMT054_DEFAULT) 
        {
          int isrFileListCount = ImportExport.Import.IsrFileListCount();
          success = ImportExport.Import.ImportStream(WorkCommand.ESRDownload, esrFileContentStream, esrFileBytes, listBesrIds, out isQRFile, out fileId);
          // As in ConvertValnerelFilesWithDocumentHandler, a larger ISR list after the import
          // shows that this file produced ISR data. The newest entry is then the one to convert.
          if (success && isrFileListCount != ImportExport.Import.IsrFileListCount())
          {
             var esrStatements = new EsrStatements();

            var inputList = new List<EsrStatements.InputData>();
            var inputData = new EsrStatements.InputData();
             if(ImportExport.Import.isrFileList.Last().IsrFile != null)
             {
              inputData.Data = ImportExport.Import.isrFileList.Last().IsrFile.ToArray();
              inputData.ListBesrIds = listBesrIds;
              inputList.Add(inputData);
              statementFile.ConvertedFile = inputData;
              // xmlDocumentSellazaDataFormat and errorMessage are overwritten per file, so the out
              // values reflect the last converted file.
              success = esrStatements.ExecuteDataConversion(inputList, out xmlDocumentSellazaDataFormat, out errorMessage);

              if (commonResponseBag.ListEDocumentInfos == null)
              {
                commonResponseBag.ListEDocumentInfos = new FileInfoDownloadFileList();
              }

              commonResponseBag.ListEDocumentInfos.Add(new FileInfoDownloadFile(esrFileBytes, filePath, null));

            }
          }
          
        }
        else 
        {
          // A non-CAMT file is converted directly, and the result replaces the out XML and error
          // message of any earlier file.
          var esrStatements = new EsrStatements();

          var inputList = new List<EsrStatements.InputData>();
          var inputData = new EsrStatements.InputData();
          inputData.Data = esrFileBytes;
          inputData.ListBesrIds = listBesrIds;
          inputList.Add(inputData);
          statementFile.ConvertedFile = inputData;
          success = esrStatements.ExecuteDataConversion(inputList, out xmlDocumentSellazaDataFormat, out errorMessage);
        }

        statementFile.FileId = fileId;
        statementFile.IsQRFile = isQRFile;

        statementsList.Add(statementFile);
        
      }

      // Each statement file with converted data is converted again alone, so that every entry gets
      // its own XmlConverted. Errors from these conversions are ignored.
      var esrStatement = new EsrStatements();
      for (int i = 0; i < statementsList.Count; i++)
      {
        if (statementsList[i].ConvertedFile != null)
        {
          string errorMsg = "";
          XmlDocument doc = null;
          List<EsrStatements.InputData> inputListForXmlConversion = new List<EsrStatements.InputData>();
          inputListForXmlConversion.Add(statementsList[i].ConvertedFile);
          esrStatement.ExecuteDataConversion(inputListForXmlConversion, out doc, out errorMsg);
          statementsList[i].XmlConverted = doc;
        }
      }

      // The bag holds the statement list, the detected type of the last file and any CAMT
      // e-documents. BankGatewayResponse is not set here.
      commonResponseBag.ListOfStatementFiles = statementsList;

      return success;
    }
    #endregion Private Functions


    /// <summary>
    /// Connection types a contract can report. Values start at 1, and Unknown is the fallback that
    /// GetBankConnectionType returns for contracts that are not cached.
    /// </summary>
    public enum BankConnectionType
    {
      Unknown = 1,
      ZHKBDataLink = 2,
      PostEFinance = 3,
      MammutDirectConnection = 4,
      Sobaco = 5,
      BriritorKeyDirect = 6
    }
  }
}
