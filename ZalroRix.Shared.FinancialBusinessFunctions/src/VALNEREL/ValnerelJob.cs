/*
 * Carries the parameters for bank-file jobs and handles the data around them: a receive-file job,
 * a send-file job whose numeric SType is derived from the payment options, a background poller
 * that drains pending VALNEREL action entries into the log, a fixed catalogue of session types
 * picked per work command, and a reader for the account list that a download leaves in the
 * contract folder. The job classes only capture values and pass a job type and session type to
 * their base class. ValnerelLog polls on a timer thread from construction until it is disposed,
 * and it writes into shared static state on LogManager. GetListSwoxAccountsDat reads and parses
 * the account file, then deletes it (optionally keeping a renamed copy), so each file is consumed
 * by exactly one call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL
{
    /// <summary>
    /// Holds the inputs of a receive-file job and hands ReceiveFile plus the caller's session type
    /// to the base class; there is no validation, so null or empty strings are stored as given.
    /// </summary>
    internal class ValnerelJobReceiveFile : ValnerelJobBase
    {
        internal readonly string ValnerelContractPath; // VALNEREL_PATH_K_UID in %TEMP%
        internal readonly string ValnerelContractId; // VALNEREL_CUSTOMER_ID
        internal readonly uint ValnerelClearingNo; // VALNEREL_BC_NO
        internal readonly string PathFileNameReceivedData; // VALNEREL_PATH_DATA
        internal readonly uint MaxLenPathFileNameToReceive; // VALNEREL_MAX_LEN_PATH
        internal readonly string DtaOrderId; // VALNEREL_DTA_DATEI_BESTELL_NR
        /// <summary>
        /// The caller's list reference is stored, not a copy, so later changes the caller makes to
        /// that list are visible through this field.
        /// </summary>
        internal readonly List<string> ListAccountNumbers;

        internal ValnerelJobReceiveFile(WorkCommand workCommand, 
            string valnerelContractPath, string valnerelContractId, uint valnerelClearingNo, uint valnerelSessionType,
            string pathFileNameReceivedData, uint maxLenPathFileNameToReceive, 
            string dtaOrderId, List<string> listAccountNumbers) :
            base(workCommand, ValnerelJobType.ReceiveFile, valnerelSessionType)
        {
            ValnerelContractPath = valnerelContractPath;
            ValnerelContractId = valnerelContractId;
            ValnerelClearingNo = valnerelClearingNo;

            PathFileNameReceivedData = pathFileNameReceivedData;
            MaxLenPathFileNameToReceive = maxLenPathFileNameToReceive;

            DtaOrderId = dtaOrderId;
            ListAccountNumbers = listAccountNumbers;
        }
    }

    /// <summary>
    /// Holds the inputs of a send-file job; the base class gets a null session type, and the
    /// sub-type for the upload is computed into SType instead.
    /// </summary>
    internal class ValnerelJobSendFileEx : ValnerelJobBase
    {
        internal readonly string PathFileNameDataToSend;
        internal readonly string Data;
        internal readonly uint SType;

        internal readonly string ValnerelContractPath; // VALNEREL_PATH_K_UID in %TEMP%

        internal ValnerelJobSendFileEx(WorkCommand workCommand,
            string valnerelContractPath, string data, string pathFileNameDataToSend,
            PaymentRequestBag.PostFinanceExpressFormat? postFinanceExpress, bool? postFinanceSalary, uint? valnerelNotificationSType,
            LsvUploadRequestBag.LsvSessionType? lsvSessionType) :
        base(workCommand, ValnerelJobType.SendFileEx, null)
        {
            ValnerelContractPath = valnerelContractPath;
            Data = data;
            PathFileNameDataToSend = pathFileNameDataToSend;

            // SType is fixed once at construction; the express, salary, notification and LSV
            // arguments are not kept as fields, so it cannot be recomputed later.
            SType = GetSType(workCommand, postFinanceExpress, postFinanceSalary, valnerelNotificationSType, lsvSessionType);
        }

        /// <summary>
        /// Maps the upload options to a numeric sub-type. For DTAUpload, express plus salary gives
        /// 3, express alone 1, salary alone 2, neither 0, and any notification value is then added;
        /// for example, express only with notification 4 gives 5. For LSVUpload only the session
        /// type counts. Every other work command returns 0 and ignores all arguments.
        /// </summary>
        private uint GetSType(WorkCommand workCommand,
    PaymentRequestBag.PostFinanceExpressFormat? postFinanceExpress, bool? postFinanceSalary, uint? valnerelNotificationSType,
            LsvUploadRequestBag.LsvSessionType? lsvSessionType)
        {
            uint sType = 0;

            if (workCommand == WorkCommand.DTAUpload)
            {
                // Comparing a bool? with true treats null as false, so an unset salary flag
                // behaves like "no salary".
                if (postFinanceExpress == PaymentRequestBag.PostFinanceExpressFormat.Express
                    && postFinanceSalary == true)
                {
                    sType = 3; // exp and salary
                }
                else
                {
                    if (postFinanceExpress == PaymentRequestBag.PostFinanceExpressFormat.Express)
                    {
                        sType = 1; // exp
                    }
                    else if (postFinanceSalary == true)
                    {
                        sType = 2; // salary
                    }
                }
                // The notification value is added on top of the express/salary base only in the
                // DTAUpload branch; for LSVUpload it is ignored even when set.
                if (valnerelNotificationSType.HasValue)
                {
                    sType += valnerelNotificationSType.Value;
                    string logDetails = string.Format("sType = {0}", sType);
                    string logMessage = "Notification";
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.Local, logMessage, logDetails);
                }
            }
            else if (workCommand == WorkCommand.LSVUpload)
            {
                if (lsvSessionType.HasValue)
                {
                    // The switch has no default, so an LSV session type not listed here keeps the
                    // initial 0.
                    switch (lsvSessionType.Value)
                    {
                        case LsvUploadRequestBag.LsvSessionType.Normal:
                            sType = 0;
                            break;
                        case LsvUploadRequestBag.LsvSessionType.PayComWeb:
                            sType = 1;
                            break;
                        case LsvUploadRequestBag.LsvSessionType.Test:
                            sType = 4;
                            break;
                    }
                }
                else
                {
                    sType = 0;
                }
            }

            return sType;
        }
    }

    /// <summary>
    /// Polls VALNEREL for pending action entries once per interval for as long as the instance
    /// lives, and forwards each entry to LogManager, the shared history, the login-failed flag and
    /// the LogMessage event. Polling starts in the constructor. Dispose is an explicit interface
    /// implementation, so it can only be reached through IDisposable, for example with a using
    /// block.
    /// </summary>
    internal class ValnerelLog : IDisposable
    {
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so the drain loop and every
        /// LogMessage handler run off the thread that created this object.
        /// </summary>
        private System.Timers.Timer timerLogEntries;
        /// <summary>
        /// Interval in milliseconds, so the poll repeats about once per second after each drain
        /// ends.
        /// </summary>
        private const double TimerIntervalLogEntries = 1000;
        private string currentBankName;

        public delegate void DelegateLogMessage(LogManager.LogLevel logLevel, LogManager.LogType logType, String logMessage, String logDetails);
        /// <summary>
        /// Subscribers are invoked from the timer thread, once per entry, with the level, type,
        /// message and details computed by ValnerelActionLog.
        /// </summary>
        public event DelegateLogMessage LogMessage;

        /// <summary>
        /// The timer is armed here, so the first poll happens one interval after construction
        /// without any further call.
        /// </summary>
        internal ValnerelLog(String currentBankName)
        {
            AddTimerForLogEntries(currentBankName);
        }

        /// <summary>
        /// Stops the timer, unhooks the handler and logs the end marker; the class has no other
        /// cleanup path.
        /// </summary>
        void IDisposable.Dispose()
        {
            RemoveTimerForLogEntries();
        }

        private void AddTimerForLogEntries(String currentBankName)
        {
            String logMessage = String.Format("Start calling VALNEREL_GetAction() until communication to server has finished");
            String logDetails = null;
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information,
                LogManager.LogType.Detail, logMessage, logDetails);

            // The handler itself stops and restarts the timer, so the timer's automatic re-raising
            // is kept in step by the handler rather than by the interval alone.
            timerLogEntries = new System.Timers.Timer(TimerIntervalLogEntries);
            timerLogEntries.Elapsed += OnTimedEventLogEntries;
            timerLogEntries.Enabled = true;
            this.currentBankName = currentBankName;
        }

        private void RemoveTimerForLogEntries()
        {
            timerLogEntries.Stop();
            timerLogEntries.Enabled = false;
            timerLogEntries.Elapsed -= OnTimedEventLogEntries;
            String logMessage = String.Format("Stop calling VALNEREL_GetAction(), communication to server has finished");
            String logDetails = null;
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information,
                LogManager.LogType.Detail, logMessage, logDetails);
        }

        private void OnTimedEventLogEntries(Object source, System.Timers.ElapsedEventArgs e)
        {
            // Stopping first keeps a drain that takes longer than the interval from overlapping
            // with another callback, which would call GetAction from two threads at once.
            timerLogEntries.Stop();

            // We cannot use AsyncLocal<T>.Value in timer callback, because it's a new thread in ThreadPool, whose
            // execution context flow control is suppressed.
            UserContext.Instance.SetCurrentThreadUICulture();

            // Each pass fetches one entry; a return of 0 means an entry was delivered, and
            // nLeftActivities says how many are still queued. For example, with two queued entries
            // the first call reports 1 left, the loop sleeps and calls again, and the second call
            // reports 0 and ends the loop.
            Int32 nLeftActivities = -1;
            do
            {
                String typeName;
                Int32 level;
                String bufEntry;
                nLeftActivities = -1;
                if (ValnerelApi.Instance.GetAction(out typeName, out level, out bufEntry, out nLeftActivities, false) == 0)
                {
                    // The bank name given at construction is attached to every entry so the log
                    // shows which bank produced it.
                    ValnerelActionLog valnerelActionLog = new ValnerelActionLog(typeName, level, bufEntry, this.currentBankName);
                    LogManager.Instance.WriteLogMsg(valnerelActionLog.LogLevel, valnerelActionLog.LogType, valnerelActionLog.LogMessage, valnerelActionLog.LogDetails);
                    // valnerelHistory is static on LogManager, so entries from every ValnerelLog
                    // instance collect in the same list.
                    LogManager.valnerelHistory.Add(valnerelActionLog);
                    if (level == 19) // login failed
                    {
                        // This code only ever sets the flag to true; nothing here resets it when a
                        // later login succeeds.
                        LogManager.valnerelLoginFailed = true;
                    }
                    // An event with no subscribers is null, so it is raised only when at least one
                    // handler is attached.
                    if (LogMessage != null)
                    {
                        LogMessage(valnerelActionLog.LogLevel, valnerelActionLog.LogType,
                            valnerelActionLog.LogMessage, valnerelActionLog.LogDetails);
                    }
                }
                else
                {
                    // A non-zero return is treated as "nothing left", which ends the loop; the
                    // next timer tick tries again.
                    nLeftActivities = 0; // error
                }

                // A short pause between consecutive entries lets other threads run while a large
                // backlog is drained.
                const Int32 maxTimeInMsToGiveBackCpuOnBusySystems = 10;
                if (nLeftActivities > 0) // should call GetAction() again
                {
                    System.Threading.Thread.Sleep(maxTimeInMsToGiveBackCpuOnBusySystems);
                }
            } while (nLeftActivities > 0);

            // Restarting only after the queue is empty means the next poll comes one full interval
            // after this drain finished, not on a fixed clock.
            timerLogEntries.Start();
        }
    }

    /// <summary>
    /// A closed set of named numeric session codes; the constructor is private, so only the static
    /// instances below exist. Equals is not overridden, so List.Remove and Contains match these
    /// instances by reference.
    /// </summary>
    internal class ValnerelSessionType
    {
        internal readonly String SessionName;
        internal readonly UInt32 SessionType;

        private ValnerelSessionType(String sessionName, UInt32 sessionType)
        {
            SessionName = sessionName;
            SessionType = sessionType;
        }

        /// <summary>
        /// Outgoing codes lie in the 100 range, and 103 and 104 are not used.
        /// </summary>
        internal static ValnerelSessionType ValnerelSessionType_DTA_OUT = new ValnerelSessionType("DTA_OUT", 100); // DTA OUT
        internal static ValnerelSessionType ValnerelSessionType_EZG_OUT = new ValnerelSessionType("EZG_OUT", 101); // EZG OUT
        internal static ValnerelSessionType ValnerelSessionType_DD__OUT = new ValnerelSessionType("DD__OUT", 102); // DD OUT
        internal static ValnerelSessionType ValnerelSessionType_LSP_OUT = new ValnerelSessionType("LSP_OUT", 105); // LSP
        internal static ValnerelSessionType ValnerelSessionType_UAL_OUT = new ValnerelSessionType("UAL_OUT", 106); // UAL OUT
        internal static ValnerelSessionType ValnerelSessionType_M00_OUT = new ValnerelSessionType("M00_OUT", 107); // M00 OUT
        internal static ValnerelSessionType ValnerelSessionType_M01_OUT = new ValnerelSessionType("M01_OUT", 108); // M01 OUT
        internal static ValnerelSessionType ValnerelSessionType_PN1_OUT = new ValnerelSessionType("PN1_OUT", 109); // PN1 OUT
        internal static ValnerelSessionType ValnerelSessionType_PN8_OUT = new ValnerelSessionType("PN8_OUT", 110); // PN8 OUT

        /// <summary>
        /// Incoming codes lie in the 200 range, except C54Q, which uses 256.
        /// </summary>
        internal static ValnerelSessionType ValnerelSessionType_ESR_IN = new ValnerelSessionType("ESR_IN", 200); // ESR IN
        internal static ValnerelSessionType ValnerelSessionType_ERE_IN = new ValnerelSessionType("ERE_IN", 201); // ERE IN
        internal static ValnerelSessionType ValnerelSessionType_DD__IN = new ValnerelSessionType("DD__IN", 202); // DD IN
        internal static ValnerelSessionType ValnerelSessionType_DTA_IN = new ValnerelSessionType("DTA_IN", 203); // DTA IN
        internal static ValnerelSessionType ValnerelSessionType_M94_IN = new ValnerelSessionType("M94_IN", 204); // M94 IN
        internal static ValnerelSessionType ValnerelSessionType_ACK_IN = new ValnerelSessionType("ACK_IN", 205); // ACK IN
        internal static ValnerelSessionType ValnerelSessionType_KUR_IN = new ValnerelSessionType("KUR_IN", 206); // KUR IN
        internal static ValnerelSessionType ValnerelSessionType_LRK_IN = new ValnerelSessionType("LRK_IN", 207); // LRK IN
        internal static ValnerelSessionType ValnerelSessionType_LSP_IN = new ValnerelSessionType("LSP_IN", 208); // LSP IN
        internal static ValnerelSessionType ValnerelSessionType_INT_IN = new ValnerelSessionType("INT_IN", 209); // INT IN
        internal static ValnerelSessionType ValnerelSessionType_MVM_IN = new ValnerelSessionType("MVM_IN", 210); // MVM IN
        internal static ValnerelSessionType ValnerelSessionType_AXM_IN = new ValnerelSessionType("AXM_IN", 211); // AXM IN
        internal static ValnerelSessionType ValnerelSessionType_EDC_IN = new ValnerelSessionType("EDC_IN", 212); // EDC IN
        internal static ValnerelSessionType ValnerelSessionType_LPI_IN = new ValnerelSessionType("LPI_IN", 213); // LPI IN
        internal static ValnerelSessionType ValnerelSessionType_MXX_IN = new ValnerelSessionType("MXX_IN", 214); // MXX IN
        internal static ValnerelSessionType ValnerelSessionType_SY1_IN = new ValnerelSessionType("SY1_IN", 215); // SY1 IN
        internal static ValnerelSessionType ValnerelSessionType_UAL_IN = new ValnerelSessionType("UAL_IN", 216); // UAL IN
        internal static ValnerelSessionType ValnerelSessionType_XML_IN = new ValnerelSessionType("XML_IN", 217); // XML IN
        internal static ValnerelSessionType ValnerelSessionType_M13_IN = new ValnerelSessionType("M13_IN", 218); // M13 IN
        internal static ValnerelSessionType ValnerelSessionType_M15_IN = new ValnerelSessionType("M15_IN", 219); // M15 IN
        internal static ValnerelSessionType ValnerelSessionType_M35_IN = new ValnerelSessionType("M35_IN", 220); // M35 IN
        internal static ValnerelSessionType ValnerelSessionType_X94_IN = new ValnerelSessionType("X94_IN", 221); // X94 IN
        internal static ValnerelSessionType ValnerelSessionType_XVM_IN = new ValnerelSessionType("XVM_IN", 222); // XVM IN
        internal static ValnerelSessionType ValnerelSessionType_ZT1_IN = new ValnerelSessionType("ZT1_IN", 223); // ZT1 IN
        internal static ValnerelSessionType ValnerelSessionType_ZT2_IN = new ValnerelSessionType("ZT2_IN", 224); // ZT2 IN
        internal static ValnerelSessionType ValnerelSessionType_ZT3_IN = new ValnerelSessionType("ZT3_IN", 225); // ZT3 IN
        internal static ValnerelSessionType ValnerelSessionType_ZT4_IN = new ValnerelSessionType("ZT4_IN", 226); // ZT4 IN
        internal static ValnerelSessionType ValnerelSessionType_ZT5_IN = new ValnerelSessionType("ZT5_IN", 227); // ZT5 IN
        internal static ValnerelSessionType ValnerelSessionType_EBI_IN = new ValnerelSessionType("EBI_IN", 228); // EBI IN
        internal static ValnerelSessionType ValnerelSessionType_PN2_IN = new ValnerelSessionType("PN2_IN", 229); // PN2 IN
        internal static ValnerelSessionType ValnerelSessionType_C53_IN = new ValnerelSessionType("C53_IN", 230); // C53 IN, new 2014.09.16
        internal static ValnerelSessionType ValnerelSessionType_C54_IN = new ValnerelSessionType("C54_IN", 231); // C54 IN, new 2014.09.16
        internal static ValnerelSessionType ValnerelSessionType_C54Q_IN = new ValnerelSessionType("C54Q_IN", 256); // C54Q IN, new 2015.05.23
        internal static ValnerelSessionType ValnerelSessionType_C52_IN = new ValnerelSessionType("C52_IN", 234); // C52 IN, new 2017.02.08

        /// <summary>
        /// Builds the ordered list of session types to try for a work command; the order in which
        /// types are added is the order returned. The clearing number arrives as a string and is
        /// compared with "1". For commands that need no session the result is null, never an empty
        /// list.
        /// </summary>
        internal static List<ValnerelSessionType> GetListValnerelSessionTypes(WorkCommand workCommand, string valnerelClearingNo,
            bool isDirectBankingContract, string contractType)
        {
            List<ValnerelSessionType> listValnerelSessionTypes = new List<ValnerelSessionType>();
            switch (workCommand)
            {
                // Example: with camt enabled and contract type "OFX", C53 is added and then
                // removed, leaving M94, AXM, C52, INT, MVM in that order.
                case WorkCommand.MT940Download:
                    listValnerelSessionTypes.Add(ValnerelSessionType_C53_IN); // new since end of 2014
                    listValnerelSessionTypes.Add(ValnerelSessionType_M94_IN); // no problem, if it's not available
                    listValnerelSessionTypes.Add(ValnerelSessionType_AXM_IN); // no problem, if it's not available
                    if (UserContext.Instance.IsEnabled(Feature.EnableCamt))
                    {
                        listValnerelSessionTypes.Add(ValnerelSessionType_C52_IN);
                        listValnerelSessionTypes.Add(ValnerelSessionType_INT_IN);
                        listValnerelSessionTypes.Add(ValnerelSessionType_MVM_IN);
                    }
                    // String.Equals on a null contractType throws NullReferenceException, so
                    // MT940Download and ESRDownload need a non-null contract type, while the EDocs
                    // branch uses == and tolerates null.
                    if (contractType.Equals("OFX"))
                    {
                        listValnerelSessionTypes.Remove(ValnerelSessionType_C53_IN);
                    }
                    break;
                case WorkCommand.ESRDownload:
                    listValnerelSessionTypes.Add(ValnerelSessionType_C54_IN); // new since end of 2014
                    listValnerelSessionTypes.Add(ValnerelSessionType_ESR_IN); // no problem, if it's not available
                    listValnerelSessionTypes.Add(ValnerelSessionType_ERE_IN); // no problem, if it's not available
                    // For OFX, C54Q is appended after ESR and ERE and C54 is dropped, giving ESR,
                    // ERE, C54Q.
                    if (contractType.Equals("OFX"))
                    {
                        listValnerelSessionTypes.Add(ValnerelSessionType_C54Q_IN);
                        listValnerelSessionTypes.Remove(ValnerelSessionType_C54_IN);
                    }
                    break;
                case WorkCommand.IPIDownload:
                    listValnerelSessionTypes.Add(ValnerelSessionType_LPI_IN);
                    break;
                case WorkCommand.LSVDownload:
                    listValnerelSessionTypes.Add(ValnerelSessionType_LSP_IN);
                    break;
                case WorkCommand.LSVUpload:
                    listValnerelSessionTypes.Add(ValnerelSessionType_PN8_OUT);
                    listValnerelSessionTypes.Add(ValnerelSessionType_LSP_OUT);
                    break;
                case WorkCommand.LSVFeedbackDownload:
                    listValnerelSessionTypes.Add(ValnerelSessionType_LRK_IN);
                    break;
                // Examples of the result: clearing "1" with a direct-banking contract gives C54,
                // EDC, XML; contract type "E-LINK DATALINK" on another clearing number gives C54,
                // EDC, AXM, XML; otherwise it gives C54, DTA, EDC, AXM, XML.
                case WorkCommand.EDocsDownload:
                    listValnerelSessionTypes.Add(ValnerelSessionType_C54_IN); // at least in Switzerland 2018-01.08 
                    bool needDta = true;
                    if (valnerelClearingNo == "1" && isDirectBankingContract)
                    {
                        needDta = false;
                    }
                    if (contractType == "E-LINK DATALINK")
                    {
                        needDta = false;
                    }
                    if (needDta)
                    {
                        listValnerelSessionTypes.Add(ValnerelSessionType_DTA_IN);
                    }
                    listValnerelSessionTypes.Add(ValnerelSessionType_EDC_IN);
                    bool checkAxm = true;
                    if (valnerelClearingNo == "1" && isDirectBankingContract)
                    {
                        checkAxm = false;
                    }
                    if (checkAxm)
                    {
                        listValnerelSessionTypes.Add(ValnerelSessionType_AXM_IN);
                    }
                    listValnerelSessionTypes.Add(ValnerelSessionType_XML_IN);
                    break;
                case WorkCommand.DTAUpload:
                    listValnerelSessionTypes.Add(ValnerelSessionType_PN1_OUT);
                    listValnerelSessionTypes.Add(ValnerelSessionType_DTA_OUT);
                    listValnerelSessionTypes.Add(ValnerelSessionType_EZG_OUT);
                    break;
                case WorkCommand.EBillDownload:
                    listValnerelSessionTypes.Add(ValnerelSessionType_EBI_IN);
                    break;
                case WorkCommand.DTAProtocolDownload:
                    listValnerelSessionTypes.Add(ValnerelSessionType_DTA_IN);
                    // PN2 is added after DTA only when BankFeature reports support for this
                    // clearing number.
                    if (BankFeature.Pain002Supported(valnerelClearingNo))
                    {
                        listValnerelSessionTypes.Add(ValnerelSessionType_PN2_IN);
                    }
                    break;
                case WorkCommand.MT940Import:
                    listValnerelSessionTypes.Add(ValnerelSessionType_M94_IN);
                    break;
                // These commands fall through to default on purpose; they leave the list empty,
                // and it is turned into null below.
                case WorkCommand.Login:
                case WorkCommand.Logout:
                case WorkCommand.IsSessionActive:
                case WorkCommand.EDocsOverviewDownload:
                case WorkCommand.EDIActivation:
                case WorkCommand.EDIDeActivation:
                case WorkCommand.GoOnline:
                case WorkCommand.AuthentCredentialsImport:
                case WorkCommand.AuthentCredentialsDeletion:
                case WorkCommand.IsAuthentCredentialsImported:
                default:
                    // no session type needed
                    break;
            }
            // Callers get null rather than an empty list, so a null check is how they tell that no
            // session type is needed.
            if (listValnerelSessionTypes.Count == 0)
            {
                listValnerelSessionTypes = null;
            }
            return listValnerelSessionTypes;
        }
    }

    // when swox has delivered MT940 then its db contain *.MT940 in the folder Temp\VALNEREL_PATH_K_UID of user which called the job
    // when that job has finished then the current directory contains also:
    // - LOG-000142.TXT
    // - RG000-20170927-0001.TXT
    // - RG000-20170927-0001.XML
    // - NLT-BANKNATZV.NCH
    // - LOG-000141.TXT
    // - SWOXAccounts.Dat   <=====
    // - SWOXAccounts.XSD   <=====
    // - NLTAccountInfoList.xml
    // - $Session$.BII
    // - $Session$.VALNEREL
    // - $Session$.LCB
    // - 2017.09-ch-sample-exp-camt052.xml
    // - 2017.09-ch-sample-exp-camt053.xml
    // - 2017.09-ch-sample-exp-camt054.xml
    // - 2017.09-ch-sample-exp-camt820.xml

    internal class SwoxAccountsDat
    {
        /// <summary>
        /// Each instance holds one Account element's child texts as raw strings; nothing is parsed
        /// into numbers, dates or booleans, and any missing element stays null.
        /// </summary>
        internal readonly String BcNo; // VALNEREL_BC_NO, proprietary name of the financial institution
        internal readonly String BranchBcNo; // VALNEREL_BRANCH_BC_NO
        internal readonly String AccountNo; // VALNEREL_ACCOUNT_NO
        internal readonly String NextStatementDate; // VALNEREL_NEXT_STATEMENT_DATE
        internal readonly String NextStatementNo; // VALNEREL_NEXT_STATEMENT_NO
        internal readonly String IntraDayDataAvailable; // VALNEREL_INTRADAY_DATA_AVAILABLE

        /// <summary>
        /// The name is combined with the contract directory; the file is read once and then removed
        /// by DeleteSwoxAccountsDat.
        /// </summary>
        private const string SwoxAccountsFileName = @"SWOXAccounts.Dat";
        /// <summary>
        /// A copy is written under this name only when ValnerelApi asks for renaming instead of
        /// deletion.
        /// </summary>
        private const string SwoxAccountsFileNameDeleted = @"SWOXAccounts [FILE DELETED].Dat"; // for debugging only

        /// <summary>
        /// The path is absolute, so only Account elements directly under an ArrayOfAccount root
        /// match; any other root yields an empty node list and therefore an empty result list
        /// rather than null.
        /// </summary>
        private const string XPath_NodeAccount = @"/ArrayOfAccount/Account";
        private const string NodeBcNo = @"BcNo";
        private const string NodeBranchBcNo = @"BranchBcNo";
        private const string NodeAccNo = @"AccNo";
        private const string NodeNextStmtDate = @"NextStmtDate";
        private const string NodeNextStmtNo = @"NextStmtNo";
        private const string NodeIntPendTrsAvail = @"IntPendTrsAvail";

        internal SwoxAccountsDat(String bcNo, String branchBcNo,
            String accountNo, String nextStatementDate, String nextStatementNo, String intraDayDataAvailable)
        {
            BcNo = bcNo;
            BranchBcNo = branchBcNo;
            AccountNo = accountNo;
            NextStatementDate = nextStatementDate;
            NextStatementNo = nextStatementNo;
            IntraDayDataAvailable = intraDayDataAvailable;
        }

        /// <summary>
        /// Reads the account file from the contract folder, parses each Account element, deletes
        /// the file, logs a summary and returns the list. The result is null when the file is
        /// missing, empty or not loadable as XML, or when reading throws; otherwise it is a list,
        /// which can be empty. Read and parse exceptions are logged and swallowed, but exceptions
        /// from the deletion step are not caught here.
        /// </summary>
        internal static List<SwoxAccountsDat> GetListSwoxAccountsDat(
            string valnerelContractPath, 
            string valnerelContractId,
            uint valnerelClearingNo,
            BankGatewayResponse bankGatewayResponse)
        {
            List<SwoxAccountsDat> listSwoxAccountsDat = null;

            String swoxAccountsPathFileName = Path.Combine(valnerelContractPath, SwoxAccountsFileName);
            String swoxAccountsPathFileNameDeleted = Path.Combine(valnerelContractPath, SwoxAccountsFileNameDeleted);

            String fileContent = null;
            try
            {
                if (File.Exists(swoxAccountsPathFileName))
                {
                    fileContent = File.ReadAllText(swoxAccountsPathFileName);
                    if (!String.IsNullOrEmpty(fileContent))
                    {
                        // When TryLoadXml returns null, the list stays null and only the closing
                        // summary records it, with zero accounts.
                        System.Xml.XmlDocument xmlDocument = XmlFunctions.TryLoadXml(fileContent);
                        if (xmlDocument != null)
                        {
                            System.Xml.XmlNodeList xmlNodeListAccount = xmlDocument.SelectNodes(XPath_NodeAccount);
                            if (xmlNodeListAccount != null)
                            {
                                listSwoxAccountsDat = new List<SwoxAccountsDat>();
                                foreach (System.Xml.XmlNode xmlNodeAccount in xmlNodeListAccount)
                                {
                                    SwoxAccountsDat swoxAccountsDat = GetSwoxAccountsDat(xmlNodeAccount);
                                    listSwoxAccountsDat.Add(swoxAccountsDat);
                                }
                            }
                        }
                    }
                    else
                    {
                        String logMessage = String.Format("GetListSwoxAccountsDat(\"{0}\") failed", valnerelContractPath);
                        String logDetails = null;
                        if (fileContent == null)
                        {
                            logDetails = String.Format("File \"{0}\" could not be read (but exists).", swoxAccountsPathFileName);
                        }
                        else
                        {
                            logDetails = String.Format("File \"{0}\": File content is empty.", swoxAccountsPathFileName);
                        }
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error,
                            LogManager.LogType.Detail, logMessage, logDetails);
                    }
                }
                else
                {
                    String logMessage = String.Format("GetListSwoxAccountsDat(\"{0}\") failed", valnerelContractPath);
                    String logDetails = String.Format("File \"{0}\" does not exist.", swoxAccountsPathFileName);

                    // The level drops from Error to Information in two cases: clearing number 1 on
                    // a contract cached as PostEFinance, or a gateway response of NoData. If the
                    // contract is not in the cache, the first case cannot apply and the level
                    // stays Error.
                    var logLevel = LogManager.LogLevel.Error;
                    var isPostEFinance = false;
                    var valnerelContractDat = ValnerelApi.Instance.GetCachedContract(valnerelContractId);
                    if (valnerelContractDat != null)
                    {
                        isPostEFinance = valnerelContractDat.GetBankConnectionType() == ValnerelFinancialBusinessFunctions.BankConnectionType.PostEFinance;
                    }
                    if (valnerelClearingNo == 1 && isPostEFinance)
                    {
                        // at PF it's not a failure, if there were no data
                        logLevel = LogManager.LogLevel.Information;
                    }
                    if (bankGatewayResponse == BankGatewayResponse.NoData)
                    {
                        logLevel = LogManager.LogLevel.Information;
                    }
                    LogManager.Instance.WriteLogMsg(logLevel, LogManager.LogType.Detail, logMessage, logDetails);
                }
            }
            catch (Exception ex)
            {
                // The path is attached to the exception for the log entry; the exception is not
                // rethrown, so the caller gets null.
                Exceptions.AddData(ex, "valnerelContractPath", valnerelContractPath);
                String logMessage = String.Format("GetListSwoxAccountsDat(\"{0}\") failed", valnerelContractPath);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error,
                    LogManager.LogType.Detail, logMessage, ex);
            }

            // Runs after every outcome of the try block, so a file is never read twice by later
            // calls; when renaming is enabled it is kept under the second name.
            DeleteSwoxAccountsDat(swoxAccountsPathFileName, swoxAccountsPathFileNameDeleted);

            {
                Int32 nAccounts = 0;
                {
                    // The summary includes the whole raw file content, or "[null]" when the file
                    // was never read.
                    String logDetails = String.Format("File name: \"{0}\"\r\nFile content:\r\n\"{1}\"", swoxAccountsPathFileName, (fileContent == null) ? @"[null]" : fileContent);
                    logDetails += "\r\n\r\n\r\nList of accounts:";
                    if (listSwoxAccountsDat != null)
                    {
                        nAccounts = listSwoxAccountsDat.Count;
                        foreach (SwoxAccountsDat swoxAccountsDat in listSwoxAccountsDat)
                        {
                            logDetails += String.Format("\r\n\r\n{0}: ", swoxAccountsDat.ToString());
                        }
                    }
                    {
                        var logLevel = LogManager.LogLevel.Information;
                        // Zero accounts counts as an error unless the same two conditions as above
                        // apply, so a missing file can produce two log entries, one from each
                        // check.
                        if (nAccounts == 0)
                        {
                            logLevel = LogManager.LogLevel.Error;
                        }
                        var isPostEFinance = false;
                        var valnerelContractDat = ValnerelApi.Instance.GetCachedContract(valnerelContractId);
                        if (valnerelContractDat != null)
                        {
                            isPostEFinance = valnerelContractDat.GetBankConnectionType() == ValnerelFinancialBusinessFunctions.BankConnectionType.PostEFinance;
                        }
                        if (valnerelClearingNo == 1 && isPostEFinance)
                        {
                            // at PF it's not a failure, if there were no data
                            logLevel = LogManager.LogLevel.Information;
                        }
                        if (bankGatewayResponse == BankGatewayResponse.NoData)
                        {
                            logLevel = LogManager.LogLevel.Information;
                        }
                        {
                            String logMessage = String.Format("GetListSwoxAccountsDat(\"{0}\") returns {1} accounts", valnerelContractPath, nAccounts);
                            LogManager.Instance.WriteLogMsg(logLevel, LogManager.LogType.Detail, logMessage, logDetails);
                            // Returns from inside the nested block; this is the only return on the
                            // normal path.
                            return listSwoxAccountsDat;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lets callers remove the file, and keep the optional copy, using only the contract
        /// directory, without reading it.
        /// </summary>
        internal static void DeleteSwoxAccountsDat(string valnerelContractPath)
        {
            String swoxAccountsPathFileName = Path.Combine(valnerelContractPath, SwoxAccountsFileName);
            String swoxAccountsPathFileNameDeleted = Path.Combine(valnerelContractPath, SwoxAccountsFileNameDeleted);
            DeleteSwoxAccountsDat(swoxAccountsPathFileName, swoxAccountsPathFileNameDeleted);
        }

        /// <summary>
        /// The old copy is deleted first because File.Copy without an overwrite flag throws when
        /// the target exists. Then the original is copied when renaming is enabled, and finally
        /// deleted. File.Delete does not throw for a missing file in an existing directory, so all
        /// three steps work when either file is absent.
        /// </summary>
        private static void DeleteSwoxAccountsDat(string swoxAccountsPathFileName, string swoxAccountsPathFileNameDeleted)
        {
            File.Delete(swoxAccountsPathFileNameDeleted);
            if (ValnerelApi.Instance.RenameDontDeleteSensitiveTemporaryValnerelData)
            {
                if (File.Exists(swoxAccountsPathFileName))
                {
                    File.Copy(swoxAccountsPathFileName, swoxAccountsPathFileNameDeleted);
                }
            }
            File.Delete(swoxAccountsPathFileName);
        }

        /// <summary>
        /// Shows three of the six fields, each quoted; String.Format renders a null field as an
        /// empty string, for example Account number: "".
        /// </summary>
        public override String ToString()
        {
            String s = string.Empty;
            s += String.Format("Account number: \"{0}\"", this.AccountNo);
            s += String.Format("\r\nBranch clearing number: \"{0}\"", this.BranchBcNo);
            s += String.Format("\r\nVALNEREL clearing number: \"{0}\"", this.BcNo);
            return s;
        }

        /// <summary>
        /// Walks only the direct children of one Account node and matches element names exactly and
        /// case-sensitively. Unknown children are ignored, missing ones leave null, and a repeated
        /// element overwrites the earlier value, so the last one wins. InnerText concatenates all
        /// descendant text, so nested markup is flattened.
        /// </summary>
        private static SwoxAccountsDat GetSwoxAccountsDat(System.Xml.XmlNode xmlNodeAccount)
        {
            String bcNo = null;
            String branchBcNo = null;
            String accountNo = null;
            String nextStatementDate = null;
            String nextStatementNo = null;
            String intraDayDataAvailable = null;
            foreach (System.Xml.XmlNode xmlNodeData in xmlNodeAccount.ChildNodes)
            {
                if (xmlNodeData.Name == NodeBcNo)
                {
                    bcNo = xmlNodeData.InnerText;
                }
                else if (xmlNodeData.Name == NodeBranchBcNo)
                {
                    branchBcNo = xmlNodeData.InnerText;
                }
                else if (xmlNodeData.Name == NodeAccNo)
                {
                    accountNo = xmlNodeData.InnerText;
                }
                else if (xmlNodeData.Name == NodeNextStmtDate)
                {
                    nextStatementDate = xmlNodeData.InnerText;
                }
                else if (xmlNodeData.Name == NodeNextStmtNo)
                {
                    nextStatementNo = xmlNodeData.InnerText;
                }
                else if (xmlNodeData.Name == NodeIntPendTrsAvail)
                {
                    intraDayDataAvailable = xmlNodeData.InnerText;
                }
            }
            return new SwoxAccountsDat(bcNo, branchBcNo, accountNo, nextStatementDate, nextStatementNo, intraDayDataAvailable);
        }
    }
}
