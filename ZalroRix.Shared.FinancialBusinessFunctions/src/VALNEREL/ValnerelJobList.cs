using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Text;
using Microsoft.Win32;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL.ValnerelLogFile;

using System.Diagnostics;

using System.Linq;                                  // for Enumerable.Any and other Linq features
#if !NEMERINO2019
#endif
using System.Runtime.InteropServices;

namespace ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL
{
    /// <summary>
    /// ValnerelJobList is a wrapper-class containing the JobList.xml which is send to the VALNEREL server (via the ArhApiDll)
    /// and the JobList.xml response which VALNEREL provides.
    /// Each JobList.xml contains at least job.  
    /// 
    /// EXAMPLE OF JobList.XML
    /// <?xml version="1.0" encoding="Windows-1252"?>
    /// 
    /// <SwoxJobExport xmlns="http://www.swox.de/portal/job_export">
    /// <JobList>
    /// <Job>
    ///   <ArhContractId>60516730</ArhContractId>
    ///   <ArhInstituteId>985006231</ArhInstituteId>
    ///   <ArhUserId>Admin 2</ArhUserId>
    ///   <JobSequence>1000</JobSequence>
    ///   <JobTypeCode>.DTA_Io_out</JobTypeCode>
    ///   <JobFilenme1/>
    ///   <JobFilenme2/>
    ///   <JobFilenme3/>
    ///   <JobKZeSigFlag>false</JobKZeSigFlag>
    ///   <JobTestId/>
    ///   <JobSendDate>20070816000000</JobSendDate>
    ///   <JobStartDate>20070816141524</JobStartDate>
    ///   <JobDetails1/>
    ///   <JobPendFlag>4</JobPendFlag>
    /// </Job>
    /// </JobList>
    /// </SwoxJobExport>
    /// </summary>
    internal class ValnerelJobList
    {
        private string valnerelContractPath;
        private string tempValnerelDataPath;
        private uint valnerelClearingNo;
        private string valnerelContractId;
        private List<object> listValnerelJobs;

        internal const string FileNameJobList = "JobList.xml";
        private const string FileNameJobListDeleted = "JobList [FILE DELETED].xml";

        private const string XPathJobX = @"/SwoxJobExport/JobList/Job[JobSequence={0}]";
        internal const string XPathJob = @"/SwoxJobExport/JobList/Job";
        private const string XPathJobPendFlag = "JobPendFlag";
        internal const string XPathJobFilename2 = "JobFilenme2";
        private const string XPathJobDetails1 = "JobDetails1";
        private const string XPathJobTypeCode = "JobTypeCode";
        internal const string XPathJobSequence = "JobSequence";

        private const string DateTimeFormat = "dd.MM.yyyy HH:mm:ss";

        private const string RegistryKeyName_Debug = @"Software\MELBETRA\SELLAZA.PayMaker\Debug";
        private const string RegistryKeyEntry_EsrDownload = "SimulationDownloadedEsrFileName";
        private const string RegistryKeyEntry_FolderSaveFilesToUpload = "FolderSaveFilesToUpload";
        private const string RegistryKeyEntry_FolderSaveReceivedFiles = "FolderSaveReceivedFiles";

        internal ValnerelJobList(string valnerelContractPath, string tempValnerelDataPath, string valnerelClearingNo, string valnerelContractId)
        {
            this.valnerelContractPath = valnerelContractPath;
            this.tempValnerelDataPath = tempValnerelDataPath;
            if (!uint.TryParse(valnerelClearingNo, out this.valnerelClearingNo))
            {
                this.valnerelClearingNo = 0;
            }
            this.valnerelContractId = valnerelContractId;
        }

        internal bool AddJobSendFileEx(WorkCommand workCommand, string data, byte[] byteData, PaymentRequestBag.PostFinanceExpressFormat? postFinanceExpress, bool? postFinanceSalary, uint? valnerelNotificationSType, LsvUploadRequestBag.LsvSessionType? lsvSessionType)
        {
            // Jobs parameter:
            //      DTAUpload       DTA            -       -
            //      LSVUpload       LSV            -       -

            // uses files:
            //      DTAUpload       JobDetails1    JOB  SDL DetailError-001.txt  ??????    ERG  OK/Failed
            //      DTAUpload       Description    JOB  SDL DTAUpload-001.txt     
            //      DTAUpload       JobFilenme1    TMP  PC  DTA_TEST.txt           DATA -> DTA_Client -> temporary file (request)
            //      DTAUpload       JobFilenme2    ERG  PC  TST2908500544          ??????    ERG  ERGMulti

            bool retVal = false;

            if (!string.IsNullOrEmpty(this.tempValnerelDataPath))
            {
                string shortUniqueFileName = GetShortUniqueFileName();     // length of file name must fit in VALNEREL fileName field (max. 25 chars)
                if (!string.IsNullOrEmpty(shortUniqueFileName))
                {
                    string pathFileNameDataToSend = Path.Combine(this.tempValnerelDataPath, shortUniqueFileName);
                    if (WriteDataToTemporaryFile(data, byteData, pathFileNameDataToSend))
                    {
                        string folderSaveFilesToUpload = ZalroRix.Shared.Core.Utilities.GetRegistryEntryString(Registry.CurrentUser, RegistryKeyName_Debug, RegistryKeyEntry_FolderSaveFilesToUpload, null);
                        if (!string.IsNullOrEmpty(folderSaveFilesToUpload))
                        {
                            CopyFile(pathFileNameDataToSend, folderSaveFilesToUpload);
                        }

                        // --- job ---
                        ValnerelJobSendFileEx valnerelJobSendFileEx = new ValnerelJobSendFileEx(workCommand, this.valnerelContractPath, data, pathFileNameDataToSend, postFinanceExpress, postFinanceSalary, valnerelNotificationSType, lsvSessionType);
                
                        if (this.listValnerelJobs == null)
                        {
                            this.listValnerelJobs = new List<object>();
                        }

                        this.listValnerelJobs.Add(valnerelJobSendFileEx);
                        retVal = true;
                    }
                }
            }
            
            return retVal;
        }

        internal bool AddJobReceiveFile(WorkCommand workCommand, uint valnerelSessionType, List<string> listDtaOrderId, List<string> listAccountNumbers, ref CommonResponseBag commonResponseBag)
        {
            bool retVal = false;

            if (this.valnerelClearingNo != 0)
            {
                SwoxContractDat swoxContractDat = ValnerelApi.Instance.GetCachedContract(this.valnerelContractId);
                ValnerelFinancialBusinessFunctions.BankConnectionType bankConnectionType = ValnerelFinancialBusinessFunctions.BankConnectionType.Unknown;
                if (swoxContractDat != null)
                {
                    bankConnectionType = swoxContractDat.GetBankConnectionType();
                }

                if (workCommand == WorkCommand.DTAProtocolDownload && listDtaOrderId != null && listDtaOrderId.Count > 0)
                {
                    // one job for each DTA order id
                    if (!string.IsNullOrEmpty(this.tempValnerelDataPath))
                    {
                        foreach (string dtaOrderId in listDtaOrderId)
                        {
                            string longUniqueFileName = GetLongUniqueFileName(null);
                            if (!string.IsNullOrEmpty(longUniqueFileName))
                            {
                                string pathFileNameReceivedData = Path.Combine(this.tempValnerelDataPath, longUniqueFileName);
                                ValnerelJobReceiveFile valnerelJobReceiveFile = new ValnerelJobReceiveFile(workCommand, this.valnerelContractPath, this.valnerelContractId, this.valnerelClearingNo, valnerelSessionType, pathFileNameReceivedData, 50, dtaOrderId, null);

                                if (this.listValnerelJobs == null)
                                {
                                    this.listValnerelJobs = new List<object>();
                                }

                                this.listValnerelJobs.Add(valnerelJobReceiveFile);
                                retVal = true;
                            }
                        }
                    }
                }
                else
                {
                    if (workCommand == WorkCommand.DTAProtocolDownload && (listDtaOrderId == null || listDtaOrderId.Count == 0))
                    {
                        if (this.valnerelClearingNo == 700 || bankConnectionType == ValnerelFinancialBusinessFunctions.BankConnectionType.MammutDirectConnection)
                        {
                            string bankName = ZalroRix.Shared.Core.BankClearing.Instance.GetBankName(this.valnerelClearingNo.ToString(), false);
                            string contractNumber = string.Empty;
                            if (swoxContractDat != null)
                            {
                                contractNumber = swoxContractDat.GetContractNumber();
                            }

                            string errorMessage = string.Format(Resource1.ZHKBELink_NoOrderId, bankName, contractNumber);
                            string logInformation = string.Format("ValnerelClearingNo = \"{0}\"\r\nValnerelContractId = \"{1}\"\r\nReason: listDtaOrderId is empty", this.valnerelClearingNo, this.valnerelContractId);
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.History, errorMessage, logInformation);

                            commonResponseBag.ErrorMessage = errorMessage;
                            commonResponseBag.ErrorMessageIsFromBank = false;
                            return false;
                        }
                    }

                    if (!string.IsNullOrEmpty(this.tempValnerelDataPath))
                    {
                        string longUniqueFileName = GetLongUniqueFileName(null);
                        if (!string.IsNullOrEmpty(longUniqueFileName))
                        {
                            string pathFileNameReceivedData = Path.Combine(this.tempValnerelDataPath, longUniqueFileName);
                            ValnerelJobReceiveFile valnerelJobReceiveFile = new ValnerelJobReceiveFile(workCommand, this.valnerelContractPath, this.valnerelContractId, this.valnerelClearingNo, valnerelSessionType, pathFileNameReceivedData, 50, null, listAccountNumbers);

                            if (this.listValnerelJobs == null)
                            {
                                this.listValnerelJobs = new List<object>();
                            }

                            this.listValnerelJobs.Add(valnerelJobReceiveFile);
                            retVal = true;
                        }
                    }
                }
            }

            return retVal;
        }

        internal bool AddJobCreateShipmentListEx2(WorkCommand workCommand, EBillDefinitions.ListType listType, EBillDefinitions.FetchMode fetchMode, DateTime? startTime, DateTime? endTime, EBillDefinitions.UserType userType, ref CommonResponseBag commonResponseBag)
        {
            bool retVal = false;

            if (this.valnerelClearingNo != 0 && !string.IsNullOrEmpty(this.tempValnerelDataPath))
            {
                ValnerelJobCreateShipmentListEx2 valnerelJobCreateShipmentListEx2 = new ValnerelJobCreateShipmentListEx2(workCommand, this.valnerelContractPath, this.valnerelContractId, listType, fetchMode, startTime, endTime, userType);

                if (this.listValnerelJobs == null)
                {
                    this.listValnerelJobs = new List<object>();
                }

                this.listValnerelJobs.Add(valnerelJobCreateShipmentListEx2);
                retVal = true;
            }

            return retVal;
        }

        internal bool AddJobReceivePayNetFile2(WorkCommand workCommand, PayNetShipment payNetShipment, EBillDefinitions.UserType userType, ref CommonResponseBag commonResponseBag)
        {
            bool retVal = false;

            if (this.valnerelClearingNo != 0 && !string.IsNullOrEmpty(this.tempValnerelDataPath))
            {
                string fileName = payNetShipment.FileName;
                if (!string.IsNullOrEmpty(fileName))
                {
                    string pathFileNameReceivedBill = Path.Combine(this.tempValnerelDataPath, fileName);
                    ValnerelJobReceivePayNetFile2 valnerelJobReceivePayNetFile2 = new ValnerelJobReceivePayNetFile2(workCommand, this.valnerelContractPath, this.valnerelContractId, payNetShipment.ShipmentId, pathFileNameReceivedBill, 50, userType);

                    if (this.listValnerelJobs == null)
                    {
                        this.listValnerelJobs = new List<object>();
                    }

                    this.listValnerelJobs.Add(valnerelJobReceivePayNetFile2);
                    retVal = true;
                }
            }

            return retVal;
        }

        internal BankGatewayResponse EvaluateJobList(DataTable paymentRequestBag_PaymentTable, WorkCommand workCommand, IntPtr parentWindow, ref CommonResponseBag commonResponseBag)
        {
            BankGatewayResponse summaryBankGatewayResponse = BankGatewayResponse.Failed;
            if (this.listValnerelJobs != null && this.listValnerelJobs.Count > 0 && !string.IsNullOrEmpty(this.valnerelContractPath))
            {
                string pathFileNameJobList = Path.Combine(this.valnerelContractPath, FileNameJobList);
                if (File.Exists(pathFileNameJobList))
                {
                    string jobList;
                    if (FileEx.ReadDataFromFile(pathFileNameJobList, Encoding.UTF8, out jobList))
                    {
                        XmlDocument xmlJobList = ZalroRix.Shared.Core.XmlFunctions.TryLoadXml(jobList);
                        if (xmlJobList != null)
                        {
                            string logMessage = Resource1.ValnerelJobListOk;
                            string logInformation = string.Format(Resource1.ValnerelJobList, pathFileNameJobList, jobList);
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.File, logMessage, logInformation);

                            summaryBankGatewayResponse = EvaluateJobListXml(jobList, xmlJobList, paymentRequestBag_PaymentTable, parentWindow, ref commonResponseBag);
                        }
                        else
                        {
                            string logMessage = Resource1.ValnerelJobListError;
                            string logInformation = string.Format(Resource1.ValnerelJobListFormatError, pathFileNameJobList, jobList);
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.History, logMessage, logInformation);
                        }

                        string bankErrorMessage = EvaluateBankErrorMessage(jobList, parentWindow);
                        if (!string.IsNullOrEmpty(bankErrorMessage))
                        {
                            commonResponseBag.BankMessage = bankErrorMessage;
                        }
                    }
                    else
                    {
                        string logMessage = Resource1.ValnerelJobListError;
                        string logInformation = string.Format(Resource1.ValnerelJobListReadError, pathFileNameJobList);
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.History, logMessage, logInformation);
                    }

                    // delete file
                    string pathFileNameJobListDeleted = Path.Combine(this.valnerelContractPath, FileNameJobListDeleted);
                    File.Delete(pathFileNameJobListDeleted);
                    if (ValnerelApi.Instance.RenameDontDeleteSensitiveTemporaryValnerelData)
                    {
                        if (File.Exists(pathFileNameJobList))
                        {
                            File.Copy(pathFileNameJobList, pathFileNameJobListDeleted);
                        }
                    }
                    File.Delete(pathFileNameJobList);
                }
                else
                {
                    string logMessage = Resource1.ValnerelJobListError;
                    string logInformation = string.Format(Resource1.ValnerelJobListNotFound, pathFileNameJobList);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.History, logMessage, logInformation);
                }
            }

            return summaryBankGatewayResponse;
        }




        internal static string GetJobListFileContent(string valnerelContractPath, out string pathFileNameJobList)
        {
            pathFileNameJobList = null;
            string jobList = null;

            if (!string.IsNullOrEmpty(valnerelContractPath))
            {
                pathFileNameJobList = Path.Combine(valnerelContractPath, FileNameJobList);
                if (System.IO.File.Exists(pathFileNameJobList))
                {
                    if (!FileEx.ReadDataFromFile(pathFileNameJobList, Encoding.UTF8, out jobList))
                    {
                        pathFileNameJobList = null;
                        jobList = null;
                    }
                }
            }

            return jobList;
        }
        #region util

        internal string EvaluateBankErrorMessage(string jobList, IntPtr parentWindowHandle)
        {
            string errorMessage = "";
            try
            {
                XmlDocument xmlJobList = ZalroRix.Shared.Core.XmlFunctions.TryLoadXml(jobList);
                if (xmlJobList != null)
                {
                    XmlNodeList jobNodeList = xmlJobList.SelectNodes(XPathJob);
                    if (jobNodeList != null && jobNodeList.Count > 0)
                    {
                        // very first Job is "AddContract", we do not need this job
                        // start iteration at last job, this may be the relevant job for getting the error message
                        for (int indexJob = (jobNodeList.Count)-1; indexJob > 0; indexJob--)
                        {
                            XmlNode xmlNodeJob = jobNodeList[indexJob];
                            XmlNode xmlNodeJobDetails1 = xmlNodeJob.SelectSingleNode(XPathJobDetails1);

                            if (string.IsNullOrEmpty(errorMessage))
                            {
                                if (!string.IsNullOrEmpty(xmlNodeJobDetails1.InnerText.Trim()))
                                {
                                    errorMessage = xmlNodeJobDetails1.InnerText.Trim();
                                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.File, "last job message:", errorMessage);
                                }
                            }
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, ex);
            }

            foreach (ValnerelActionLog valnerelActionLog in LogManager.valnerelHistory)
            {
                if (valnerelActionLog.LogLevel == LogManager.LogLevel.Error)
                {
                    MessageBox.Show(new WindowWrapper(parentWindowHandle), valnerelActionLog.LogMessage + "\n" + errorMessage, Resource1.ValnerelActionInformationMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                }
            }

            LogManager.Instance.ResetHistory();
            return errorMessage;
        }

        private BankGatewayResponse EvaluateJobListXml(string jobList, XmlDocument xmlJobList, DataTable paymentRequestBag_PaymentTable, IntPtr parentWindow, ref CommonResponseBag commonResponseBag)
        {
            BankGatewayResponse summaryBankGatewayResponse = BankGatewayResponse.OK;

            for (int indexJob = 0; indexJob < this.listValnerelJobs.Count; indexJob++)
            {
                ValnerelJobBase valnerelJob = (ValnerelJobBase)listValnerelJobs[indexJob];

                string xPathJob = string.Format(XPathJobX, valnerelJob.JobSequence);
                XmlNode xmlNodeJob = xmlJobList.SelectSingleNode(xPathJob);
                if (xmlNodeJob != null)
                {
                    // -----------------------------------------------------------------------------------
                    // job sequence / result
                    // -----------------------------------------------------------------------------------
                
                    // -----------------------------------------------------------------------------------
                    // verify JobSequence
                    if (xmlNodeJob != null)
                    {
                        XmlNode xmlNodeJobSequence = xmlNodeJob.SelectSingleNode(XPathJobSequence);
                        if (xmlNodeJobSequence != null)
                        {
                            string infoMessage = string.Format("Processing JobSequence {0}", xmlNodeJobSequence.InnerText);
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.File, infoMessage, "");
                        }
                    }

                    // -----------------------------------------------------------------------------------
                    // evaluate JobResult
                    BankGatewayResponse currentBankGatewayResponse;
                    currentBankGatewayResponse = EvaluateResultCode(xmlNodeJob, valnerelJob.JobType);
                    UpdateSummaryResponse(ref summaryBankGatewayResponse, currentBankGatewayResponse);

                    // -----------------------------------------------------------------------------------
                    // evaluate bank report
                    BankGatewayResponse bankReportBankGatewayResponse = EvaluateBankReport(jobList, xmlNodeJob, valnerelJob, currentBankGatewayResponse, paymentRequestBag_PaymentTable, ref commonResponseBag);
                    UpdateSummaryResponse(ref summaryBankGatewayResponse, bankReportBankGatewayResponse);

                    // -----------------------------------------------------------------------------------
                    // get raw data
                    WorkCommand? workCommandNextJob = null;
                    if ((indexJob + 1) < listValnerelJobs.Count)
                    {
                        ValnerelJobBase valnerelJobNext = (ValnerelJobBase)listValnerelJobs[(indexJob + 1)];
                        workCommandNextJob = valnerelJobNext.WorkCommand;
                    }
                    BankGatewayResponse receivedDataBankGatewayResponse = EvaluateReceivedData(valnerelJob, workCommandNextJob, currentBankGatewayResponse, parentWindow, ref commonResponseBag);
                    UpdateSummaryResponse(ref summaryBankGatewayResponse, receivedDataBankGatewayResponse);

                    if (valnerelJob.JobType == ValnerelJobBase.ValnerelJobType.SendFileEx)
                    {
                        ValnerelJobSendFileEx valnerelJobSendFileEx = (ValnerelJobSendFileEx)valnerelJob;
                        if (File.Exists(valnerelJobSendFileEx.PathFileNameDataToSend))
                        {
                            try
                            {
                                File.Delete(valnerelJobSendFileEx.PathFileNameDataToSend);
                            }
                            catch (Exception ex)
                            {
                                ZalroRix.Shared.Core.Exceptions.AddData(ex, "valnerelJobSendFileEx.PathFileNameDataToSend", valnerelJobSendFileEx.PathFileNameDataToSend);
                                string message = string.Format("File \"{0}\" transmitted to server, file could not be deleted", valnerelJobSendFileEx.PathFileNameDataToSend);
                                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.File, message, ex);
                            }
                        }
                    }
                }
                else
                {
                    // job was not evaluated
                    UpdateSummaryResponse(ref summaryBankGatewayResponse, BankGatewayResponse.UnknownResult);

                    string errorMessage = string.Format(@"Job with 'JobSequence' {0} not found in JobList.xml", valnerelJob.JobSequence);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, errorMessage);
                }
            }


            string[] fileNames = System.IO.Directory.GetFiles(tempValnerelDataPath, "*.*", SearchOption.AllDirectories);
            if (fileNames != null && fileNames.Length > 0)
            {
                string errorMessage = string.Format("Not all files evaluated");
                string logInformation = string.Format("following files are not evaluated:");
                foreach (string fileName in fileNames)
                {
                    logInformation += string.Format("\r\n\r\nFile name: \"{0}\"", fileName);
                    string fileContent = System.IO.File.ReadAllText(fileName, FileEx.DefaultFileEncoding);
                    if (fileContent == null)
                    {
                        logInformation += "\r\nFile content: -> error: file could not be read!";
                    }
                    else if (fileContent == string.Empty)
                    {
                        logInformation += "\r\nFile content: -> file is empty";
                    }
                    else
                    {
                        logInformation += string.Format("\r\nFile content:\r\n\"{0}\"", fileContent);
                    }
                }

                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.File, errorMessage, logInformation);
            }

            return summaryBankGatewayResponse;
        }

        private BankGatewayResponse EvaluateResultCode(XmlNode xmlNodeJob, ValnerelJobBase.ValnerelJobType jobType)
        {
            BankGatewayResponse summaryBankGatewayResponse = BankGatewayResponse.OK;

            XmlNode xmlNodeJobPendFlag = xmlNodeJob.SelectSingleNode(XPathJobPendFlag);
            if (xmlNodeJobPendFlag != null)
            {
                string jobPendFlag = xmlNodeJobPendFlag.InnerText.Trim();
                BankGatewayResponse currentBankGatewayResponse = ConvertJobResponseToBankGatewayResponse(jobPendFlag, jobType);
                UpdateSummaryResponse(ref summaryBankGatewayResponse, currentBankGatewayResponse);
            }
            else
            {
                UpdateSummaryResponse(ref summaryBankGatewayResponse, BankGatewayResponse.UnknownResult);
            }

            return summaryBankGatewayResponse;
        }

     

        private BankGatewayResponse EvaluateBankReport(string jobList, XmlNode xmlNodeJob, ValnerelJobBase valnerelJobBase, BankGatewayResponse bankGatewayResponseFromValnerelApi, DataTable paymentRequestBag_PaymentTable, ref CommonResponseBag commonResponseBag)
        {
            BankGatewayResponse summaryBankGatewayResponse = BankGatewayResponse.OK;
            if (valnerelJobBase.WorkCommand == WorkCommand.DTAUpload || valnerelJobBase.WorkCommand == WorkCommand.LSVUpload)
            {
                XmlNode xmlNodeJobFilename2 = xmlNodeJob.SelectSingleNode(XPathJobFilename2);
                if (xmlNodeJobFilename2 != null && ((valnerelJobBase.WorkCommand == WorkCommand.DTAUpload && paymentRequestBag_PaymentTable != null) || valnerelJobBase.WorkCommand == WorkCommand.LSVUpload))
                {
                    string pathFileNameDtaResponse = xmlNodeJobFilename2.InnerText.Trim();
                    if (Constants.IsFinnova(this.ValnerelClearingNo) && ZalroRix.Shared.DAL.DalShared.BankFeature.Pain002Supported(this.ValnerelClearingNo))
                    {
                        summaryBankGatewayResponse = EvaluateFinnovaPain002(jobList, pathFileNameDtaResponse, bankGatewayResponseFromValnerelApi, valnerelJobBase.WorkCommand, paymentRequestBag_PaymentTable, ref commonResponseBag);

                        if (commonResponseBag.ListRawFileInfo != null)
                        {
                            RawFileInfo removeRawFileInfo = null;
                            foreach (RawFileInfo rawFileInfo in commonResponseBag.ListRawFileInfo)
                            {
                                if (rawFileInfo.FileName.StartsWith("FIX"))
                                {
                                    pathFileNameDtaResponse = rawFileInfo.PathFileName;
                                    removeRawFileInfo = rawFileInfo;
                                }
                            }
                            if (removeRawFileInfo != null)
                            {
                                commonResponseBag.ListRawFileInfo.Remove(removeRawFileInfo);
                            }
                        }

                        summaryBankGatewayResponse = EvaluateDtaLsvResponse(jobList, pathFileNameDtaResponse, bankGatewayResponseFromValnerelApi, valnerelJobBase.WorkCommand, paymentRequestBag_PaymentTable, ref commonResponseBag);
                    }
                    else
                    {
                        summaryBankGatewayResponse = EvaluateDtaLsvResponse(jobList, pathFileNameDtaResponse, bankGatewayResponseFromValnerelApi, valnerelJobBase.WorkCommand, paymentRequestBag_PaymentTable, ref commonResponseBag);
                    }
                }
            }
            else if (valnerelJobBase.WorkCommand == WorkCommand.MT940Download || valnerelJobBase.WorkCommand == WorkCommand.ESRDownload)
            {

                XmlNode xmlNodeJobPendFlag = xmlNodeJob.SelectSingleNode(XPathJobPendFlag);
                if (xmlNodeJobPendFlag != null)
                {
                    string jobPendFlag = xmlNodeJobPendFlag.InnerText.Trim();
                    if (EvaluateResultCode(xmlNodeJob, ValnerelJobBase.ValnerelJobType.ReceiveFile) == BankGatewayResponse.Failed)
                    {
                        XmlNode xmlNodeJobDetails1 = xmlNodeJob.SelectSingleNode(XPathJobDetails1);
                        if (!string.IsNullOrEmpty(xmlNodeJobDetails1.InnerText.Trim()))
                        {
                            if (commonResponseBag.ErrorMessage == "")
                            {
                                XmlNode xmlNodeJobTypeCode = xmlNodeJob.SelectSingleNode(XPathJobTypeCode);
                                if (xmlNodeJobTypeCode == null || xmlNodeJobTypeCode.InnerText != "8" || !xmlNodeJobDetails1.InnerText.Contains("0001"))
                                {
                                    commonResponseBag.ErrorMessage = xmlNodeJobDetails1.InnerText.Trim();
                                }
                            }
                        }
                    }
                }

            }

            return summaryBankGatewayResponse;
        }


        private BankGatewayResponse EvaluateFinnovaPain002(string jobList, string pathFileNameDtaResponse, BankGatewayResponse bankGatewayResponseFromValnerelApi, WorkCommand workCommand, DataTable paymentRequestBag_PaymentTable, ref CommonResponseBag commonResponseBag)
        {
            BankGatewayResponse summaryBankGatewayResponse = BankGatewayResponse.OK;
            string valnerelBankConnectionDataInformation = string.Format("Bank ClearingNo: {0}\r\n", this.valnerelClearingNo);
            string fileName = Path.GetFileName(pathFileNameDtaResponse).ToUpper();
            // FIX0001.No.3003487557.20170619094136203.No.144111.20170619.RCCT.xml, CIXON300348755720170619094136203000144111.FXK
            if (fileName.StartsWith("CTT"))
            {
                // CTT000000100013000348755714352106500014607XmlPayload in the CTT.xml
                try
                {
                    RawFileInfo rawFileInfoPain001;

                    XmlNode xmlNode = XmlFunctions.LoadXml(System.IO.File.ReadAllBytes(pathFileNameDtaResponse)).SelectSingleNode(@"FileListDoc/files");
                    string pathFileName = xmlNode.LastChild.InnerText;
                    rawFileInfoPain001 = new RawFileInfo(System.IO.File.ReadAllBytes(pathFileName), pathFileName, DateTime.Today, ValnerelSessionType.ValnerelSessionType_DTA_IN.SessionType);
                    if (commonResponseBag.ListRawFileInfo == null)
                    {
                        commonResponseBag.ListRawFileInfo = new List<RawFileInfo>();
                    }
                    commonResponseBag.ListRawFileInfo.Add(rawFileInfoPain001);

                    if (xmlNode.ChildNodes.Count > 1)
                    {
                        string pathFileNamePain002 = xmlNode.FirstChild.InnerText;
                        RawFileInfo rawFileInfoPain002 = new RawFileInfo(System.IO.File.ReadAllBytes(pathFileNamePain002), pathFileNamePain002, DateTime.Today, ValnerelSessionType.ValnerelSessionType_PN2_IN.SessionType);
                        commonResponseBag.ListRawFileInfo.Add(rawFileInfoPain002);
                    }
                }
                catch (Exception exception)
                {
                    ZalroRix.Shared.Core.Utilities.LogException(exception);

                    string message = @"Finnova CTT, FileListDoc/files";
                    valnerelBankConnectionDataInformation = fileName;
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, message, valnerelBankConnectionDataInformation);
                }
            }

            return summaryBankGatewayResponse;
        }

        private BankGatewayResponse EvaluateDtaLsvResponse(string jobList, string pathFileNameDtaResponse, BankGatewayResponse bankGatewayResponseFromValnerelApi, WorkCommand workCommand, DataTable paymentRequestBag_PaymentTable, ref CommonResponseBag commonResponseBag)
        {
            // --------------------------------------------------
            // open DTA-log-File

            string dtaLogFile;
            if (FileEx.ReadDataFromFile(pathFileNameDtaResponse, out dtaLogFile))
            {
                if (!string.IsNullOrEmpty(dtaLogFile))
                {
                    string dtaLogFileEncoded;
                    FileEx.ReadDataFromFile(pathFileNameDtaResponse, Encoding.UTF8, out dtaLogFileEncoded);
                    string logMessage = Resource1.BankResponse;
                    string logInformation = string.Format(Resource1.BankResponseDetails, dtaLogFile);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.File, logMessage, logInformation);

                    string contractType = "";
                    try
                    {
                        SwoxContractDat swoxContractDat = ValnerelApi.Instance.GetCachedContract(this.valnerelContractId);
                        if (swoxContractDat != null)
                        {
                            contractType = swoxContractDat.GetContractType();
                        }

                    }
                    catch (Exception ex)
                    {
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, ex);
                    }

                    DtaLsvResponse dtaLsvResponse = new DtaLsvResponse(this.ValnerelClearingNo, contractType, dtaLogFile, dtaLogFileEncoded, workCommand, ref bankGatewayResponseFromValnerelApi, paymentRequestBag_PaymentTable, Path.GetFileName(pathFileNameDtaResponse));
                    if (dtaLsvResponse.CountPaymentsTotal != null)
                    {
                        commonResponseBag.PaymentsCount = (int)dtaLsvResponse.CountPaymentsTotal;
                    }
                    if (dtaLsvResponse.CountPaymentsValid != null)
                    {
                        commonResponseBag.ValidPaymentsCount = (int)dtaLsvResponse.CountPaymentsValid;
                    }
                    if (dtaLsvResponse.CountPaymentsError != null)
                    {
                        commonResponseBag.ErrorPaymentsCount = (int)dtaLsvResponse.CountPaymentsError;
                    }
                    if (dtaLsvResponse.CountPaymentsSign != null)
                    {
                        commonResponseBag.SignPaymentsCount = (int)dtaLsvResponse.CountPaymentsSign;
                    }
                    if (dtaLsvResponse.CountPaymentsChanged != null)
                    {
                        commonResponseBag.ChangedPaymentsCount = (int)dtaLsvResponse.CountPaymentsChanged;
                    }
                    if (dtaLsvResponse.PaymentsPartiallyAccepted != null)
                    {
                        commonResponseBag.PaymentsPartiallyAccepted = (bool)dtaLsvResponse.PaymentsPartiallyAccepted;
                    }
                    if (dtaLsvResponse.ErrorMessage != null)
                    {
                        commonResponseBag.ErrorMessage = dtaLsvResponse.ErrorMessage;
                    }
                    if (dtaLsvResponse.PaymentsErrorTable != null)
                    {
                        commonResponseBag.PaymentsErrorTable = dtaLsvResponse.PaymentsErrorTable;
                    }
                    if (dtaLsvResponse.ErrorMessageIsFromBank != null)
                    {
                        commonResponseBag.ErrorMessageIsFromBank = (bool)dtaLsvResponse.ErrorMessageIsFromBank;
                    }
                    if (!string.IsNullOrEmpty(dtaLsvResponse.DtaOrderId))
                    {
                        if (commonResponseBag.ListDtaOrderId == null)
                        {
                            commonResponseBag.ListDtaOrderId = new List<string>();
                        }
                        commonResponseBag.ListDtaOrderId.Add(dtaLsvResponse.DtaOrderId);
                    }
                    if (dtaLsvResponse.ServerResponse != null)
                    {
                        commonResponseBag.ServerResponse = dtaLsvResponse.ServerResponse;
                    }
                    if (dtaLsvResponse.InfoMessage != null)
                    {
                        commonResponseBag.PaymentsExtInformation = dtaLsvResponse.InfoMessage;
                    }
                    commonResponseBag.ShowServerResponse = dtaLsvResponse.ShowServerResponse;
                    commonResponseBag.ShowResponseDetails = dtaLsvResponse.ShowResponseDetails;
                    commonResponseBag.AdditionalInfo = dtaLsvResponse.AdditionalInfo;

                    if (dtaLsvResponse.AdditionalRawFiles != null && dtaLsvResponse.AdditionalRawFiles.Any())
                    {
                        if (commonResponseBag.ListRawFileInfo == null)
                        {
                            commonResponseBag.ListRawFileInfo = new List<RawFileInfo>();
                        }
                        commonResponseBag.ListRawFileInfo.AddRange(dtaLsvResponse.AdditionalRawFiles);
                    }
                }
                else
                {
                    string logMessage = string.Format(@"DTA response is empty. DTA response file name = ""{0}""", pathFileNameDtaResponse);
                    string logInformation = string.Format(@"JobList.xml (content) = ""{0}""", jobList);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.File, logMessage, logInformation);
                }

                // --------------------------------------------------
                // delete log-File
                DeleteFile(pathFileNameDtaResponse);
            }
            else
            {
                commonResponseBag.ErrorMessage = Resource1.CommonErrorMessage;
                commonResponseBag.ShowServerResponse = false;
                commonResponseBag.ErrorMessageIsFromBank = false;

                string logMessage = string.Format(@"DTA response could not be read. DTA response file name = ""{0}""", pathFileNameDtaResponse);
                string logInformation = string.Format(@"JobList.xml (content) = ""{0}""", jobList);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.File, logMessage, logInformation);
            }

            return bankGatewayResponseFromValnerelApi;
        }

        private BankGatewayResponse EvaluateReceivedData(ValnerelJobBase valnerelJobBase, WorkCommand? workCommandNextJob, BankGatewayResponse bankGatewayResponseFromValnerelApi, IntPtr parentWindow, ref CommonResponseBag commonResponseBag)
        {
            BankGatewayResponse summaryBankGatewayResponse = BankGatewayResponse.OK;
            
            switch (valnerelJobBase.JobType)
            {
                case ValnerelJobBase.ValnerelJobType.ReceiveFile:
                    ValnerelJobReceiveFile valnerelJobReceiveFile = (ValnerelJobReceiveFile)valnerelJobBase;
                    SaveDownloadedRawData(valnerelJobReceiveFile.PathFileNameReceivedData, valnerelJobBase.WorkCommand, valnerelJobReceiveFile.ValnerelSessionType, bankGatewayResponseFromValnerelApi, parentWindow, ref commonResponseBag);
                    summaryBankGatewayResponse = EvaluateReceivedData(valnerelJobReceiveFile, workCommandNextJob, bankGatewayResponseFromValnerelApi, ref commonResponseBag);

                    if (bankGatewayResponseFromValnerelApi == BankGatewayResponse.OK && valnerelJobBase.WorkCommand == WorkCommand.DTAProtocolDownload)
                    {
                        // evaluate the DtaOrderId from the DtaProtocol response
                        if (!string.IsNullOrEmpty(valnerelJobReceiveFile.DtaOrderId))
                        {
                            if (commonResponseBag.ListDtaOrderId == null)
                            {
                                commonResponseBag.ListDtaOrderId = new List<string>();
                            }

                            commonResponseBag.ListDtaOrderId.Add(valnerelJobReceiveFile.DtaOrderId);    
                        }
                    }

                    DeleteDownloadedRawDataOnHarddisk(commonResponseBag, ((ValnerelJobReceiveFile)valnerelJobBase).PathFileNameReceivedData);

                    break;

                case ValnerelJobBase.ValnerelJobType.CreateShipmentListEx2:
                    ValnerelJobCreateShipmentListEx2 valnerelJobCreateShipmentListEx2 = (ValnerelJobCreateShipmentListEx2)valnerelJobBase;
                    SaveDownloadedRawData(valnerelJobCreateShipmentListEx2.PathFileNameReceivedShipmentList, valnerelJobBase.WorkCommand, null, bankGatewayResponseFromValnerelApi, parentWindow, ref commonResponseBag);
                    summaryBankGatewayResponse = EvaluateReceivedData(valnerelJobCreateShipmentListEx2, workCommandNextJob, bankGatewayResponseFromValnerelApi, ref commonResponseBag);
                    DeleteDownloadedRawDataOnHarddisk(commonResponseBag, ((ValnerelJobCreateShipmentListEx2)valnerelJobBase).PathFileNameReceivedShipmentList);
                    break;

                case ValnerelJobBase.ValnerelJobType.ReceivePayNetFile2:
                    ValnerelJobReceivePayNetFile2 valnerelJobReceivePayNetFile2 = (ValnerelJobReceivePayNetFile2)valnerelJobBase;
                    SaveDownloadedRawData(valnerelJobReceivePayNetFile2.PathFileNameReceivedBill, valnerelJobBase.WorkCommand, null, bankGatewayResponseFromValnerelApi, parentWindow, ref commonResponseBag);
                    summaryBankGatewayResponse = EvaluateReceivedData(valnerelJobReceivePayNetFile2, workCommandNextJob, bankGatewayResponseFromValnerelApi, ref commonResponseBag);
                    DeleteDownloadedRawDataOnHarddisk(commonResponseBag, ((ValnerelJobReceivePayNetFile2)valnerelJobBase).PathFileNameReceivedBill);
                    break;

                case ValnerelJobBase.ValnerelJobType.SendFileEx:
                    break;
                    
                default:
                    summaryBankGatewayResponse = BankGatewayResponse.Failed;
                    break;
            }

            return summaryBankGatewayResponse;
        }


        private BankGatewayResponse EvaluateReceivedData(ValnerelJobBase valnerelJobBase, WorkCommand? workCommandNextJob, BankGatewayResponse bankGatewayResponseFromValnerelApi, ref CommonResponseBag commonResponseBag)
        {
            BankGatewayResponse summaryBankGatewayResponse = BankGatewayResponse.OK;
            if (valnerelJobBase.WorkCommand != workCommandNextJob)
            {
                if (valnerelJobBase.WorkCommand == WorkCommand.MT940Download)
                {
                    bool isPostEFinance = false;
                    SwoxContractDat swoxContractDat = ValnerelApi.Instance.GetCachedContract(this.valnerelContractId);
                    if (swoxContractDat != null)
                    {
                        isPostEFinance = swoxContractDat.GetBankConnectionType() == ValnerelFinancialBusinessFunctions.BankConnectionType.PostEFinance;
                    }

                    if (this.valnerelClearingNo == 1 && isPostEFinance)
                    {
                        EvaluateDownloadedRawData(valnerelJobBase.WorkCommand, this.valnerelClearingNo, valnerelJobBase.ValnerelSessionType, ref commonResponseBag, ref summaryBankGatewayResponse);
                    }
                }
                else
                {
                    EvaluateDownloadedRawData(valnerelJobBase.WorkCommand, this.valnerelClearingNo, valnerelJobBase.ValnerelSessionType, ref commonResponseBag, ref summaryBankGatewayResponse);
                }
            }

            return summaryBankGatewayResponse;
        }

        private void EvaluateDownloadedRawData(WorkCommand workCommand, uint valnerelClearingNo, uint? sessionNumber, ref CommonResponseBag commonResponseBag, ref BankGatewayResponse bankGatewayResponse)
        {
            if (commonResponseBag.ListRawFileInfo != null && commonResponseBag.ListRawFileInfo.Count > 0)
            {
                string valnerelBankConnectionDataInformation = string.Format("Bank ClearingNo: {0}\r\n", valnerelClearingNo);
                if (sessionNumber != null)
                {
                    valnerelBankConnectionDataInformation = string.Format("Bank ClearingNo: {0}\r\nVALNEREL SessionType: {1}\r\n", valnerelClearingNo, sessionNumber);
                }

                string contractType = string.Empty;
                SwoxContractDat swoxContractDat = ValnerelApi.Instance.GetCachedContract(this.valnerelContractId);
                if (swoxContractDat != null)
                {
                    contractType = swoxContractDat.GetContractType();
                }

                if (contractType == null)
                {
                    contractType = string.Empty;
                }


                foreach (RawFileInfo rawFileInfo in commonResponseBag.ListRawFileInfo)
                {
                    if (!rawFileInfo.DataEvaluated)
                    {
                        rawFileInfo.DataEvaluated = true;

                        if (rawFileInfo.FileContent == null || rawFileInfo.FileContent.Length == 0)
                        {
                            string message = string.Format(@"Received file ""{0}"" is empty", rawFileInfo.PathFileName);
                            valnerelBankConnectionDataInformation += GetFileDetails(rawFileInfo.PathFileName, rawFileInfo.FileContent, true, true, rawFileInfo.FileLastWriteTime);
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, message, valnerelBankConnectionDataInformation);
                        }
                        else
                        {

                            // ----------------------------------------------------------------------------
                            // ReceiveEDocsFile (sessionnumber ???)

                            if (workCommand == WorkCommand.EDocsDownload)
                            {
                            

                                if (commonResponseBag.ListEDocumentInfos == null)
                                {
                                    commonResponseBag.ListEDocumentInfos = new FileInfoDownloadFileList("ListEDocumentInfos");
                                }

                                if (contractType == "AVALOQ")
                                {
                                    try
                                    {
                                        using (var zipFile = Ionic.Zip.ZipFile.Read(new MemoryStream(rawFileInfo.FileContent)))
                                        {
                                            foreach (var entry in zipFile.Entries)
                                            {
                                                byte[] fileContent = null;
                                                string fileName = "";
                                                fileName = entry.FileName;
                                                var memoryStream = new MemoryStream();
                                                entry.Extract(memoryStream);
                                                fileContent = memoryStream.ToArray();

                                                commonResponseBag.ListEDocumentInfos.Add(new AvaloqFileInfoDownloadFile(fileContent, fileName));
                                            }
                                        }
                                    }
                                    catch(Exception e)
                                    {
                                        ZalroRix.Shared.Core.Utilities.LogException("Unzip Avaloq data failed", e);
                                    }

                                    continue;
                                }
                                else
                                {

                                    FileInfoDownloadFile edocFileFile = new FileInfoDownloadFile(rawFileInfo.FileContent, rawFileInfo.PathFileName, contractType);

                                    MIROTROBankingXMLParser parser = new MIROTROBankingXMLParser();
                                    XmlNode dokumenteXmlNode;

                                    byte[] xmlBankfile = null;


                                    switch (valnerelClearingNo.ToString())
                                    {
                                        case "761":
                                        case "769":
                                        case "770":
                                        case "781":
                                        case "784":
                                        case "8334":
                                        case "8440":
                                        case "778":
                                            if (rawFileInfo != null)
                                                xmlBankfile = rawFileInfo.FileContent;
                                            parser.ParseXMLList(valnerelClearingNo.ToString(), xmlBankfile, ref commonResponseBag);
                                            break;
                                        case "1":
                                                commonResponseBag.ListEDocumentInfos.Add(edocFileFile);
                                            break;
                                        case "700":
                                            dokumenteXmlNode = null;
                                            
                                            try
                                            {
                                                dokumenteXmlNode = XmlFunctions.LoadXml(rawFileInfo.FileContent).SelectSingleNode("DownloadDokumente/DateiListe");
                                            }
                                            catch (Exception ex)
                                            {
                                                ZalroRix.Shared.Core.Utilities.LogException(ex);
                                                string message = "DownloadDokumente/DateiListe not found";
                                                valnerelBankConnectionDataInformation += GetFileDetails(rawFileInfo.PathFileName, rawFileInfo.FileContent, true, true, rawFileInfo.FileLastWriteTime);
                                                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, message, valnerelBankConnectionDataInformation);
                                            }

                                            if (dokumenteXmlNode != null)
                                            {
                                                foreach (XmlNode xmlNode in dokumenteXmlNode.ChildNodes)
                                                {
                                                    string filename = xmlNode.SelectSingleNode("dokumentId").InnerText + ".pdf";
                                                    string filepath = Path.Combine(Path.GetDirectoryName(rawFileInfo.PathFileName), filename);
                                                    byte[] content = null;
                                                    if (File.Exists(filepath))
                                                    {
                                                        try
                                                        {
                                                            content = File.ReadAllBytes(filepath);
                                                        }
                                                        catch (System.Exception e)
                                                        {
#pragma warning disable 0219
                                                            var p = e.HelpLink;
#pragma warning restore 0219
                                                        }
                                                    }
                                                    string title = xmlNode.SelectSingleNode("betreff").InnerText;
                                                    edocFileFile = new BralarexFileInfoDownloadFile(content, filename, title);
                                                    commonResponseBag.ListEDocumentInfos.Add(edocFileFile);
                                                }
                                            }
                                            break;

                                        default:



                                            if (BCSystem.IsFinnova(valnerelClearingNo.ToString()))
                                            {

                                                if (edocFileFile == null)
                                                {
                                                    break;
                                                }


                                                try
                                                {
                                                    string fileName = "";
                                                    foreach (XmlNode item in XmlFunctions.LoadXml(rawFileInfo.FileContent).SelectSingleNode("Finnova_EDocs"))
                                                    {
                                                        if(item.Name == "FILENAME")
                                                        {
                                                            fileName = item.InnerText;
                                                            edocFileFile = new FileInfoDownloadFile(Convert.FromBase64String(item.NextSibling.InnerText), fileName, contractType);
                                                            commonResponseBag.ListEDocumentInfos.Add(edocFileFile);
                                                        }
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    ZalroRix.Shared.Core.Utilities.LogException(ex);
                                                    string message = "Finnova_EDocs decode xml error";
                                                    valnerelBankConnectionDataInformation += GetFileDetails(rawFileInfo.PathFileName, rawFileInfo.FileContent, true, true, rawFileInfo.FileLastWriteTime);
                                                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, message, valnerelBankConnectionDataInformation);
                                                }
                                                break;
                                            }


                                            if(parser.IsAlsarenClearingNumber((int)valnerelClearingNo))
                                            {
                                                if (rawFileInfo != null)
                                                    xmlBankfile = rawFileInfo.FileContent;

                                                parser.ParseXMLList(valnerelClearingNo.ToString(), xmlBankfile, ref commonResponseBag);     
                                            }
                                            else
                                            {
                                                commonResponseBag.ListEDocumentInfos.Add(edocFileFile);
                                            }

                                                

                                                break;
                                    }
                                }
                            }

                            // ----------------------------------------------------------------------------
                            // ReceiveEBillFile (sessionnumber ???)
                            else if (workCommand == WorkCommand.EBillDownload)
                            {
                                FileInfoDownloadFile fileExchangeCenterDocument = new FileInfoDownloadFile(rawFileInfo.FileContent, rawFileInfo.PathFileName, contractType);

                                if (commonResponseBag.FileInfoDownloadFileList == null)
                                {
                                    commonResponseBag.FileInfoDownloadFileList = new FileInfoDownloadFileList("FileInfoDownloadFileList");
                                }
                                
                                commonResponseBag.FileInfoDownloadFileList.Add(fileExchangeCenterDocument);
                            }
                            // ----------------------------------------------------------------------------
                            // ReceiveDtaLog (no session-number?)
                            else if (workCommand == WorkCommand.DTAProtocolDownload)
                            {
                            }
                            // ----------------------------------------------------------------------------
                            // all other data (rawData)
                            else
                            {
                                commonResponseBag.Data = rawFileInfo.FileContent;
                            }

                            valnerelBankConnectionDataInformation += GetFileDetails(rawFileInfo.PathFileName, rawFileInfo.FileContent, true, true, rawFileInfo.FileLastWriteTime);
                        }

                    }
                }

                if (workCommand == WorkCommand.MT940Download)
                {
                    string errorMessage = string.Format(@"Not evaluated files by VALNEREL");
                    bool isDirectConnection = false;
                    
                    if (swoxContractDat != null)
                    {
                        isDirectConnection = swoxContractDat.GetBankConnectionType() == ValnerelFinancialBusinessFunctions.BankConnectionType.PostEFinance;
                    }

                    ZalroRix.Shared.Core.Log.LogManager.LogLevel logLevel = ZalroRix.Shared.Core.Log.LogManager.LogLevel.Warning;
                    if (valnerelClearingNo == 1 && isDirectConnection)
                    {
                        logLevel = ZalroRix.Shared.Core.Log.LogManager.LogLevel.Info;
                    }

                    ZalroRix.Shared.Core.Log.LogManager.Instance.WriteLogMsg(logLevel, ZalroRix.Shared.Core.Log.LogManager.LogType.File, errorMessage, valnerelBankConnectionDataInformation);
                }
            }
            else
            {
                UpdateSummaryResponse(ref bankGatewayResponse, BankGatewayResponse.NoData);
            }
        }

        private void SaveDownloadedRawData(string pathFileName, WorkCommand workCommand, uint? valnerelSessionType, BankGatewayResponse bankGatewayResponse, IntPtr parentWindow, ref CommonResponseBag commonResponseBag)
        {
            byte[] fileContent;
            // --------------------------------------------------
            // simulate - if registry-entry exists (debug only)
            CopySimulationDownloadedEsrFile(workCommand, pathFileName, parentWindow);

            if (File.Exists(pathFileName))
            {
                fileContent = File.ReadAllBytes(pathFileName);
                if (fileContent.Length == 0)
                {
                    string message = string.Format("VALNEREL session: No data received [SDL]");
                    if (valnerelSessionType != null)
                    {
                        message = string.Format("VALNEREL session type {0}: No data received [SDL]", valnerelSessionType);
                    }

                    string logInformation = string.Format("File name: \"{0}\"\r\nFile is empty", pathFileName);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.File, message, logInformation);
                    return;
                }

                // log original raw-data
                this.LogOriginalRawData(pathFileName, valnerelSessionType);

                List<RawFileInfo> listRawFileInfo = this.GetListFiles(fileContent, pathFileName, valnerelSessionType);
                if (listRawFileInfo != null && listRawFileInfo.Count > 0)
                {
                    if (commonResponseBag.ListRawFileInfo == null)
                    {
                        commonResponseBag.ListRawFileInfo = new List<RawFileInfo>();
                    }
                    commonResponseBag.ListRawFileInfo.AddRange(listRawFileInfo);
                }
                else
                {
                    string message = string.Format("VALNEREL session: No data received [SDL]");
                    string logInformation = string.Empty;
                    if (valnerelSessionType != null)
                    {
                        message = string.Format("VALNEREL session type {0}: No data received [SDL]", valnerelSessionType);
                        logInformation = string.Format("VALNEREL session type: {0}", valnerelSessionType);
                    }

                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.File, message, logInformation);
                }
            }
            else
            {
                if (File.Exists(pathFileName))
                {
                    string message;
                    if (valnerelSessionType != null)
                    {
                        message = string.Format("VALNEREL session type {0}: Received file (could not be read) [SDL]", valnerelSessionType);
                    }
                    else
                    {
                        message = string.Format("VALNEREL session: Received file (could not be read) [SDL]");
                    }
                    string logInformation = GetFileDetails(pathFileName, null, true, false, null);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, message, logInformation);
                }
                else
                {
                    string message;
                    if (valnerelSessionType != null)
                    {
                        message = string.Format("VALNEREL session type {0}: No data received [SDL]", valnerelSessionType);
                    }
                    else
                    {
                        message = string.Format("VALNEREL session: No data received [SDL]");
                    }
                    string logInformation = GetFileDetails(pathFileName, null, false, false, null);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.File, message, logInformation);
                }
            }
        }

        private void CopySimulationDownloadedEsrFile(WorkCommand workCommand, string expectedEsrFileName, IntPtr parentWindow)
        {
            try
            {
                if (workCommand == WorkCommand.ESRDownload)
                {
                    RegistryKey key = Registry.CurrentUser;
                    key = key.OpenSubKey(RegistryKeyName_Debug);
                    if (key != null)
                    {
                        object valueRaw = key.GetValue(RegistryKeyEntry_EsrDownload);
                        if (valueRaw != null)
                        {
                            string sourceEsrFileName = valueRaw.ToString();
                            if (!string.IsNullOrEmpty(sourceEsrFileName))
                            {
                                string message = string.Format(Resource1.SimulationEsrDownload, sourceEsrFileName);
                                if (MessageBox.Show(new WindowWrapper(parentWindow), message, Resource1.EsrDownload, MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                                {
                                    if (File.Exists(expectedEsrFileName))
                                    {
                                        File.Delete(expectedEsrFileName);
                                    }

                                    string fileContent = "[NULL]";
                                    if (File.Exists(sourceEsrFileName))
                                    {
                                        File.Copy(sourceEsrFileName, expectedEsrFileName, true);
                                        fileContent = File.ReadAllText(sourceEsrFileName, FileEx.DefaultFileEncoding);
                                    }

                                    string logInformation = string.Format("Simulation file name: {0}\r\n", sourceEsrFileName);
                                    logInformation += string.Format("Simulation file content:\r\n\"{0}\"\r\n", fileContent);
                                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.File, "Simulation for downloading ESR file", logInformation);
                                }
                           }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, ex);
            }
        }

        private void DeleteDownloadedRawDataOnHarddisk(CommonResponseBag commonResponseBag, string pathFileNameReceivedData)
        {
            if (commonResponseBag.ListRawFileInfo != null && commonResponseBag.ListRawFileInfo.Count > 0)
            {
                foreach (RawFileInfo rawFileInfo in commonResponseBag.ListRawFileInfo)
                {
                    DeleteFile(rawFileInfo.PathFileName);
                }
            }
            if (File.Exists(pathFileNameReceivedData))
            {
                DeleteFile(pathFileNameReceivedData);
            }
        }


        private List<RawFileInfo> GetListFiles(byte[] data, string pathFileName, uint? valnerelSessionType)
        {
            // a) normal file
            // b) file list, contains the path / filename of files which contain payment data. One session may hold several such FileListeDaten-files

            string message = string.Format("VALNEREL session: Received file");
            if (valnerelSessionType != null)
            {
                message = string.Format("VALNEREL session type {0}: Received file [GLF]", valnerelSessionType);
            }
            string logInformation = GetFileDetails(pathFileName, data, true, true, null);
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.File, message, logInformation);



            List<RawFileInfo> listRawFileInfo = new List<RawFileInfo>();
            if (FileEx.DefaultFileEncoding.GetString(data, 0, Math.Min(100, data.Length)).StartsWith("+++ Result File List +++"))
            {
                System.IO.TextReader textReader = new StreamReader(new MemoryStream(data), FileEx.DefaultFileEncoding);
                string s = textReader.ReadLine();

                do
                {
                    s = textReader.ReadLine();
                    if (!string.IsNullOrEmpty(s))
                    {
                        // remove null characters from filename line
                        s = s.Replace("\0", "");
                    }

                    if (!string.IsNullOrEmpty(s))
                    {
                        if (System.IO.File.Exists(s))
                        {
                            byte[] subData = System.IO.File.ReadAllBytes(s);
                            if (subData != null && subData.Length > 0)
                            {
                                List<RawFileInfo> subListRawFileInfo = this.GetListFiles(subData, s, valnerelSessionType);
                                if (subListRawFileInfo != null && subListRawFileInfo.Count > 0)
                                {
                                    listRawFileInfo.AddRange(subListRawFileInfo);
                                }
                            }
                            else
                            {
                                message  = string.Format("VALNEREL session: Received file (could not be read) [GLF]", valnerelSessionType);
                                if (valnerelSessionType != null)
                                {
                                    message = string.Format("VALNEREL session type {0}: Received file (could not be read) [GLF]", valnerelSessionType);
                                }
                                logInformation = GetFileDetails(pathFileName, null, System.IO.File.Exists(s), false, null);
                                if (System.IO.File.Exists(pathFileName))
                                {
                                    logInformation += " but exists";
                                }
                                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, message, logInformation);
                         }
                        }
                        else
                        {
                            message = string.Format("VALNEREL session{0}: Received file not exists [GLF]", (valnerelSessionType != null ? string.Format(" type {0}", valnerelSessionType) : string.Empty));
                            logInformation = s;
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, message, logInformation);
                        }
                    }
                } while (s != null);

            }
            else
            {
                // normal raw-data
                RawFileInfo rawFileInfo = new RawFileInfo(data, pathFileName, System.IO.File.GetLastWriteTime(pathFileName), valnerelSessionType);
                listRawFileInfo.Add(rawFileInfo);


                string folderSaveReceivedFilesPath = ZalroRix.Shared.Core.Utilities.GetRegistryEntryString( Registry.CurrentUser, RegistryKeyName_Debug, RegistryKeyEntry_FolderSaveReceivedFiles, null);
                if (!string.IsNullOrEmpty(folderSaveReceivedFilesPath))
                {
                    CopyFile(pathFileName, folderSaveReceivedFilesPath);
                }

                List<RawFileInfo> listAdditionalRawFileInfo = this.GetListAdditionalFiles(pathFileName, valnerelSessionType);
                if (listAdditionalRawFileInfo != null && listAdditionalRawFileInfo.Count > 0)
                {
                    listRawFileInfo.AddRange(listAdditionalRawFileInfo);
                }
            }

            return listRawFileInfo;
        }

        private string GetFileDetails(string pathFileName, byte[] fileContent, bool fileExists, bool fileCouldBeRead, DateTime? fileLastWriteTime)
        {
            if (fileLastWriteTime == null && !string.IsNullOrEmpty(pathFileName) && File.Exists(pathFileName))
            {
                fileLastWriteTime = System.IO.File.GetLastWriteTime(pathFileName);
            }

            string lastWriteTime = "[Unknown]";
            if (fileLastWriteTime != null)
            {
                lastWriteTime = fileLastWriteTime.Value.ToString(DateTimeFormat);
            }


            string fileDetails;
            if (!string.IsNullOrEmpty(pathFileName) && (fileExists || fileCouldBeRead))
            {
                if (fileCouldBeRead)
                {
                    if (fileContent != null && fileContent.Length > 0)
                    {
                        fileDetails = string.Format("Filename: \"{0}\"\r\nFileLastWriteTime: {1}\r\nFile size: {2}\r\nFile content:\r\n\"{3}\"", pathFileName, lastWriteTime, fileContent.Length, ZalroRix.Shared.Core.FileFormat.GetFileContentForLogging(fileContent));
                    }
                    else
                    {
                        fileDetails = string.Format("Filename: \"{0}\"\r\nFileLastWriteTime: {1}\r\nFile size: {2}\r\nFile is empty.", pathFileName, lastWriteTime, 0);
                    }
                }
                else
                {
                    fileDetails = string.Format("Filename: \"{0}\"\r\nFile could not be read, but exists! [GFD]", pathFileName);
                }
            }
            else
            {
                fileDetails = string.Format("Filename: \"{0}\"\r\nFile does not exist. [GFD]", pathFileName);
            }

            return fileDetails;
        }

        private List<RawFileInfo> GetListAdditionalFiles(string pathFileName, uint? valnerelSessionType)
        {
            List<RawFileInfo> listAdditionalRawFileInfo = null;

            string pathName = Path.GetDirectoryName(pathFileName);
            string baseFileName = Path.GetFileNameWithoutExtension(pathFileName);
            string pathFileNameInt = Path.Combine(pathName, baseFileName + ".int");
            this.AddAdditionalFile(ref listAdditionalRawFileInfo, pathFileNameInt, valnerelSessionType, null);

            string pathFileName942 = Path.Combine(pathName, baseFileName + ".942");
            this.AddAdditionalFile(ref listAdditionalRawFileInfo, pathFileName942, valnerelSessionType, null);

            return listAdditionalRawFileInfo;
        }

        private void AddAdditionalFile(ref List<RawFileInfo> listFiles, string pathFileNameAdditionalFile, uint? valnerelSessionType, string description)
        {
            if (File.Exists(pathFileNameAdditionalFile))
            {
                byte[] additionalFileContent = File.ReadAllBytes(pathFileNameAdditionalFile);
                if (listFiles == null)
                {
                    listFiles = new List<RawFileInfo>();
                }
                RawFileInfo rawFileInfoAdditional = new RawFileInfo(additionalFileContent, pathFileNameAdditionalFile, System.IO.File.GetLastWriteTime(pathFileNameAdditionalFile), valnerelSessionType);
                listFiles.Add(rawFileInfoAdditional);

                string message;
                if (valnerelSessionType != null)
                {
                    message = string.Format("VALNEREL session type {0}: Received file [CAF]", valnerelSessionType);
                }
                else
                {
                    message = string.Format("VALNEREL session: Received file [CAF]");
                }

                if (!string.IsNullOrEmpty(description))
                {
                    message += string.Format(" ({0})", description);
                }

                string logInformation = GetFileDetails(pathFileNameAdditionalFile, additionalFileContent, true, true, null);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.File, message, logInformation);

                DeleteFile(pathFileNameAdditionalFile);
            }
        }

        private void LogOriginalRawData(string pathFileName, uint? valnerelSessionType)
        {
            string pathFileNameOfxExtension = pathFileName + ".ofx";
            List<RawFileInfo> listFiles = null;
            this.AddAdditionalFile(ref listFiles, pathFileNameOfxExtension, valnerelSessionType, "OFX");
        }

        #region low level helper functions

        private static bool WriteDataToTemporaryFile(string data, byte[] byteData, string pathFileName)
        {
            // write content to VALNEREL payment file
            bool retVal = true;
            try
            {
                if (byteData != null)
                {
                    File.WriteAllBytes(pathFileName, byteData);
                }
                else
                {
                    File.WriteAllText(pathFileName, data, FileEx.DefaultFileEncoding);
                }
            }
            catch (Exception ex)
            {
                retVal = false;
                Trace.Write(ex.Message + "\n", "Error");
            }

            return retVal;
        }

        private bool CopyFile(string sourcePathFileName, string destFolder)
        {
            bool retVal = true;
            string fileName = Path.GetFileName(sourcePathFileName);
            if (!string.IsNullOrEmpty(fileName))
            {
                string destPathFileName = Path.Combine(destFolder, fileName);
                if (!string.IsNullOrEmpty(destPathFileName))
                {
                    try
                    {
                        File.Copy(sourcePathFileName, destPathFileName, true);
                    }
                    catch (Exception ex)
                    {
                        retVal = false;
                        Trace.Write(ex.Message + "\n", "Error");
                    }
                }
            }

            return retVal;
        }

        private bool DeleteFile(string pathFileName)
        {
            bool retVal = true;
            if (File.Exists(pathFileName))
            {
                try
                {
                    File.Delete(pathFileName);
                }
                catch (Exception ex)
                {
                    retVal = false;
                    Trace.Write(ex.Message + "\n", "Error");
                }

                if (File.Exists(pathFileName))
                {
                    retVal = false;
                }
            }
            else
            {
                retVal = false;
            }

            return retVal ;
        }

        #endregion

        internal static void UpdateSummaryResponse(ref BankGatewayResponse summaryBankGatewayResponse, BankGatewayResponse newBankGatewayResponse)
        {
            // ignore "OK" response as default response
            if (newBankGatewayResponse != BankGatewayResponse.OK)
            {
                if (summaryBankGatewayResponse == BankGatewayResponse.OK || summaryBankGatewayResponse == BankGatewayResponse.NoData)
                {
                    summaryBankGatewayResponse = newBankGatewayResponse;
                }
            }
        }

        internal static List<byte[]> GetListConvertedDataFromValnerel(WorkCommand workCommand, string valnerelContractId, string valnerelContractPath, string tempValnerelDataPath, uint valnerelClearingNo, BankGatewayResponse bankGatewayResponse)
        {
            List<byte[]> listConvertedDataFromValnerel = null;

            // read convert.dat file which has been create by VALNEREL.openSwoxJobList (see "JobList.xml"). 
            // SwoxAccountsDat represents "convert.dat", it contains financial data ordered by BankClearingNumber and AccountNumber. 
            List<SwoxAccountsDat> listSwoxAccountsDat = SwoxAccountsDat.GetListSwoxAccountsDat(valnerelContractPath, valnerelContractId, valnerelClearingNo, bankGatewayResponse);
            if (listSwoxAccountsDat != null && listSwoxAccountsDat.Count > 0)
            {
                bool valnerelFunctionCalled_logValnerelErrors = false;

                foreach (SwoxAccountsDat swoxAccountsDat in listSwoxAccountsDat)
                {
                    uint valnerelBankClearingNo;
                    if (!uint.TryParse(swoxAccountsDat.BcNo, out valnerelBankClearingNo))
                    {
                        valnerelBankClearingNo = valnerelClearingNo;
                    }

                    // this method may call one or more VALNEREL API methods
                    // one API method is used to get account statement. The second API method is used to get pending transactions.
                    List<byte[]> listConvertedAccountSpecificData;
                    if (GetConvertedDataFromValnerel(workCommand, valnerelContractPath, tempValnerelDataPath, valnerelBankClearingNo, swoxAccountsDat.AccountNo, ref valnerelFunctionCalled_logValnerelErrors, out listConvertedAccountSpecificData))
                    {
                        if (listConvertedAccountSpecificData != null && listConvertedAccountSpecificData.Count > 0)
                        {
                            foreach (byte[] convertedAccountSpecificData in listConvertedAccountSpecificData)
                            {
                                if (convertedAccountSpecificData != null)
                                {
                                    if (listConvertedDataFromValnerel == null)
                                    {
                                        listConvertedDataFromValnerel = new List<byte[]>();
                                    }

                                    listConvertedDataFromValnerel.Add(convertedAccountSpecificData);
                                }
                            }
                        }
                    }
                }
                
                // log file is created after file is closed within VALNEREL (more received data)
                if (valnerelFunctionCalled_logValnerelErrors)
                {
                    ValnerelLogFile.ValnerelLogFiles.LogAllValnerelLogFiles();
                }
            }
            else
            {
                // log file is created after file is closed within VALNEREL (more received data)
                ValnerelLogFile.ValnerelLogFiles.LogAllValnerelLogFiles();
            }


            SwoxAccountsDat.DeleteSwoxAccountsDat(valnerelContractPath);

            return listConvertedDataFromValnerel;
        }

        /// <summary>
        /// is called for each account of a contract, the contract may have several accounts, each account requires a call of this method.
        /// Creates the account statement and the pending transactions of the account as XML files and returns their content.
        /// </summary>
        private static bool GetConvertedDataFromValnerel(WorkCommand wordCommand, string valnerelContractPath, string tempValnerelDataPath, uint valnerelClearingNo, string valnerelAccountNumber, ref bool valnerelFunctionCalled_logValnerelErrors, out List<byte[]> listConvertedAccountSpecificData)
        {
            listConvertedAccountSpecificData = null;
            
            bool retVal = false;
            if (wordCommand == WorkCommand.MT940Download || wordCommand == WorkCommand.MT940Import)
            {
                // ------------------------------------------------------------------------
                // MT940: statement

                string pathFileName = GetLongUniqueFileName(".xml");
                pathFileName = Path.Combine(tempValnerelDataPath, pathFileName);

                byte[] accountStatementAsXmlFile;
                if (ValnerelApi.Instance.CreateAccStmtFile(valnerelContractPath, valnerelClearingNo, valnerelAccountNumber, "*", "", pathFileName, 50) == 0)
                {
                    if (FileEx.ReadDataFromFile(pathFileName, out accountStatementAsXmlFile))
                    {
                        if (accountStatementAsXmlFile != null && accountStatementAsXmlFile.Length > 0)
                        {
                            XmlDocument accountStatementAsXml = ZalroRix.Shared.Core.XmlFunctions.LoadXml(accountStatementAsXmlFile);
                            
                            listConvertedAccountSpecificData = new List<byte[]>();
                            
                            AddDataType(accountStatementAsXml, "Booked");
                            AddFileContents(accountStatementAsXml, pathFileName);
                            
                            using (MemoryStream memoryStream = new MemoryStream())
                            {
                                accountStatementAsXml.Save(memoryStream);
                                accountStatementAsXmlFile = memoryStream.ToArray();
                            }
                            
                            listConvertedAccountSpecificData.Add(accountStatementAsXmlFile);
                            retVal = true;
                        }

                        File.Delete(pathFileName);
                    }
                }

                // ------------------------------------------------------------------------
                // MT940: pending transactions

                pathFileName = GetLongUniqueFileName(".xml");
                pathFileName = Path.Combine(tempValnerelDataPath, pathFileName);

                byte[] pendingTransactionsAsMt940File;
                if (ValnerelApi.Instance.CreateIntPendTrsFile(valnerelContractPath, valnerelClearingNo, valnerelAccountNumber, pathFileName, 50) == 0)
                {
                    if (FileEx.ReadDataFromFile(pathFileName, out pendingTransactionsAsMt940File))
                    {
                        if (pendingTransactionsAsMt940File != null && pendingTransactionsAsMt940File.Length > 0)
                        {
                            if (listConvertedAccountSpecificData == null)
                            {
                                listConvertedAccountSpecificData = new List<byte[]>();
                            }
                            
                            XmlDocument pendingTransactionsAsXml = ZalroRix.Shared.Core.XmlFunctions.LoadXml(pendingTransactionsAsMt940File);
                            
                            AddDataType(pendingTransactionsAsXml, "IntraDay");
                            AddFileContents(pendingTransactionsAsXml, pathFileName);
                            
                            using (MemoryStream memoryStream = new MemoryStream())
                            {
                                pendingTransactionsAsXml.Save(memoryStream);
                                pendingTransactionsAsMt940File = memoryStream.ToArray();
                            }
                            
                            listConvertedAccountSpecificData.Add(pendingTransactionsAsMt940File);
                            retVal = true;
                        }

                        File.Delete(pathFileName);
                    }
                }

                valnerelFunctionCalled_logValnerelErrors = true;
            }

            return retVal;
        }

        private static void AddDataType(XmlDocument xmlData, string dataType)
        {
            XmlNode xmlNodeAccStmtExport = xmlData.SelectSingleNode("AccStmtExport");
            if (xmlNodeAccStmtExport != null)
            {
                XmlElement xmlElementAccStmtExport = (XmlElement)xmlNodeAccStmtExport;
                ZalroRix.Shared.Core.XmlFunctions.AddElement(ref xmlData, ref xmlElementAccStmtExport, "SellazaDataType", dataType);
            }
        }


        private static void AddFileContents(XmlDocument xmlDocument, string pathFileNameXml)
        {
            XmlNode xmlNodeAccStmtExport = xmlDocument.SelectSingleNode("AccStmtExport");
            if (xmlNodeAccStmtExport != null)
            {
                XmlElement xmlElementAccStmtExport = xmlDocument.CreateElement("SellazaPicture");
                xmlNodeAccStmtExport.AppendChild(xmlElementAccStmtExport);

                // touch.cgi/MT940: 
                //  /AccStmtExport/ArrayOfStmtRecord/StmtRecord/ArrayOfTransaction/Transaction/AddFile or 
                //  /AccStmtExport/ArrayOfTransaction/Transaction/AddFile
                XmlNodeList xmlNodeListAddFile = null;

                xmlNodeListAddFile = xmlDocument.SelectNodes("/AccStmtExport/ArrayOfStmtRecord/StmtRecord/ArrayOfTransaction/Transaction/AddFile");
                AddFileContents(ref xmlDocument, ref xmlElementAccStmtExport, xmlNodeListAddFile, pathFileNameXml);
                
                xmlNodeListAddFile = xmlDocument.SelectNodes("/AccStmtExport/ArrayOfTransaction/Transaction/AddFile");
                AddFileContents(ref xmlDocument, ref xmlElementAccStmtExport, xmlNodeListAddFile, pathFileNameXml);
            }
        }

        private static void AddFileContents(ref XmlDocument xmlDocument, ref XmlElement xmlNodeSellazaPicture, XmlNodeList xmlNodeListAddFile, string pathFileNameXml)
        {
            if (xmlNodeListAddFile != null && xmlNodeListAddFile.Count > 0)
            {
                foreach (XmlNode xmlNodeAddFile in xmlNodeListAddFile)
                {
                    string pathFileName = xmlNodeAddFile.InnerText;
                    if (!string.IsNullOrEmpty(pathFileName))
                    {
                        if (File.Exists(pathFileName))
                        {
                            byte[] fileContent = File.ReadAllBytes(pathFileName);
                            if (fileContent != null && fileContent.Length > 0)
                            {
                                XmlElement xmlElementPicture = xmlDocument.CreateElement("Picture");
                                ZalroRix.Shared.Core.XmlFunctions.AddElement(ref xmlDocument, ref xmlElementPicture, "Name", pathFileName);
                                ZalroRix.Shared.Core.XmlFunctions.AddElement(ref xmlDocument, ref xmlElementPicture, "Format", null);
                                
                                string pictureAsString = Convert.ToBase64String(fileContent);
                                ZalroRix.Shared.Core.XmlFunctions.AddElement(ref xmlDocument, ref xmlElementPicture, "Image", pictureAsString);
                                xmlNodeSellazaPicture.AppendChild(xmlElementPicture);
                            }
                            else if (fileContent == null)
                            {
                                string logMessage = string.Format("XML file \"{0}\": Could not read referenced file \"{1}\"", Path.GetFileName(pathFileNameXml), pathFileName);
                                string logInformation = string.Format("XML file name \"{0}\"\r\n\r\nXML file content:\r\n\"{1}\\r\n\r\nReferenced file name (file could not be read): \"{2}\"", pathFileNameXml, xmlDocument.OuterXml, pathFileName);
                                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, logMessage, logInformation);
                            }
                            else
                            {
                                string logMessage = string.Format("XML file \"{0}\": Referenced file \"{1}\" is empty", Path.GetFileName(pathFileNameXml), pathFileName);
                                string logInformation = string.Format("XML file name \"{0}\"\r\n\r\nXML file content:\r\n\"{1}\\r\n\r\nReferenced file name (file is empty): \"{2}\"", pathFileNameXml, xmlDocument.OuterXml, pathFileName);
                                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, logMessage, logInformation);
                            }
                        }
                        else
                        {
                            string logMessage = string.Format("XML file \"{0}\": referenced file \"{1}\" does not exist", Path.GetFileName(pathFileNameXml), Path.GetFileName(pathFileName));
                            string logInformation = string.Format("XML file name \"{0}\"\r\n\r\nXML file content:\r\n\"{1}\"\r\n\r\nNot found referenced file name: \"{2}\"", pathFileNameXml, xmlDocument.OuterXml, pathFileName);
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, logMessage, logInformation);
                        }
                    }
                }
            }
        }

        private BankGatewayResponse ConvertJobResponseToBankGatewayResponse(string jobPendFlag, ValnerelJobBase.ValnerelJobType jobType)
        {
            BankGatewayResponse result;
            switch (jobPendFlag)
            {
                case "0":       // 0 = Job is still pending
                    result = BankGatewayResponse.BadData;
                    string valnerelErrorInformation = string.Format(@"JobPendFlag=""{0}"" (job is still pending)", jobPendFlag);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, valnerelErrorInformation, "");
                    break;

                case "1":       // 1 = OK
                    result = BankGatewayResponse.OK;
                    break;

                case "2":       // 2 = Failed / error
                    result = BankGatewayResponse.Failed;
                    if (jobType == ValnerelJobBase.ValnerelJobType.SendFileEx)
                    {
                        result = BankGatewayResponse.BadData;
                    }
                    break;

                case "3":       // missing BRIRITOR acknowledge file (<Filename2>FIXxxx.No.xmlxxxxxx.xml</Filename2>)
                    result = BankGatewayResponse.UnknownResult;
                    string valnerelMissingBriritorAcknowledge = string.Format(@"JobPendFlag=""{0}"" (missing BRIRITOR acknowledge file)", jobPendFlag);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, valnerelMissingBriritorAcknowledge, "");
                    break;

                case "4":       // BRIRITOR acknowledge file contains errors
                    result = BankGatewayResponse.BadData;
                    string valnerelBriritorErrorInformation = string.Format(@"JobPendFlag=""{0}"" (BRIRITOR acknowledge file contains errors)", jobPendFlag);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, valnerelBriritorErrorInformation, "");
                    break;

                case "5":       // duplicate payments / partially ok and partially failed
                    result = BankGatewayResponse.BadData;
                    string valnerelErrorMessage = string.Format(@"JobPendFlag=""{0}"" (duplicate payments or payments partitially ok and partitially failed)", jobPendFlag);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, valnerelErrorMessage, "");
                    break;

                case "106":     // no data
                    result = BankGatewayResponse.NoData;
                    break;

                case "107":     // user has canceled the task
                    result = BankGatewayResponse.UserCanceled;
                    break;

                default:
                    result = BankGatewayResponse.Failed;
                    string errorMessage = string.Format(@"JobPendFlag=""{0}"" (unknown value for JobPendFlag)", jobPendFlag);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, errorMessage, "");
                    break;
            }
            
            return result;
        }
        #endregion

        internal bool GetFirstJobResult(out BankGatewayResponse bankGatewayResponse, out string errorMessage)
        {
            bankGatewayResponse = BankGatewayResponse.UNINITIALIZED;
            errorMessage = null;
            bool retVal = false;
            if (!string.IsNullOrEmpty(this.valnerelContractPath))
            {
                string pathFileNameJobList = Path.Combine(this.valnerelContractPath, FileNameJobList);
                if (System.IO.File.Exists(pathFileNameJobList))
                {
                    string jobList = null;
                    if (FileEx.ReadDataFromFile(pathFileNameJobList, Encoding.UTF8, out jobList))
                    {
                        XmlDocument xmlJobList = ZalroRix.Shared.Core.XmlFunctions.TryLoadXml(jobList);
                        if (xmlJobList != null)
                        {
                            XmlNodeList xmlNodeListJob = xmlJobList.SelectNodes(XPathJob);
                            if (xmlNodeListJob != null && xmlNodeListJob.Count == 1)
                            {
                                // first job is "AddContract"
                                retVal = true;
                                XmlNode xmlNodeJob = xmlNodeListJob[0];
                                bankGatewayResponse = EvaluateResultCode(xmlNodeJob, ValnerelJobBase.ValnerelJobType.AddContract);
                                if (bankGatewayResponse != BankGatewayResponse.OK)
                                {
                                    XmlNode xmlNodeJobDetails1 = xmlNodeJob.SelectSingleNode(XPathJobDetails1);
                                    if (!string.IsNullOrEmpty(xmlNodeJobDetails1.InnerText.Trim()))
                                    {
                                        errorMessage = xmlNodeJobDetails1.InnerText.Trim();
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return retVal;
        }

        internal List<object> ListValnerelJobs
        {
            [DebuggerStepThrough]
            get
            {
                return this.listValnerelJobs;
            }
        }

        internal string ValnerelContractPath
        {
            [DebuggerStepThrough]
            get
            {
                return this.valnerelContractPath;
            }
        }

        internal string ValnerelClearingNo
        {
            [DebuggerStepThrough]
            get
            {
                return this.valnerelClearingNo.ToString();
            }
        }

        #region file name helper functions

        private static int shortUniqueFileNameCounter;

        private static string GetShortUniqueFileName()
        {
            DateTime dtNow = System.DateTime.Now;
            int counter = System.Threading.Interlocked.Increment(ref shortUniqueFileNameCounter) & 0xFFFF;
            string extension = ".xml";
            // length of file name (without extension) must fit in VALNEREL fileName field (max. 25 chars)
            string fileNameWithoutExtension = string.Format("{0}{1}{2}", dtNow.ToString("yyMMddHH"), GetIntraHoursSecs(dtNow), counter.ToString("x4"));
            string fileNameWithExtension = string.Concat(fileNameWithoutExtension, extension);
            return fileNameWithExtension;
        }
        private static string GetLongUniqueFileName(string extension)
        {
            string fileNameWithExtension = System.Guid.NewGuid().ToString();
            if (string.IsNullOrEmpty(extension))
            {
                fileNameWithExtension += ".dat";
            }
            else
            {
                fileNameWithExtension += extension;
            }
            return fileNameWithExtension;
        }

        private static string GetIntraHoursSecs(DateTime currentDateTime)
        {
            string intraHoursSecsWithLeadingNull = System.Convert.ToString((currentDateTime.Minute * 60) + currentDateTime.Second, 16);
            return intraHoursSecsWithLeadingNull;
        }
        #endregion
    }
}
