/*
 * Provides a shared base for job services: the constructor stores the intra-service, platform
 * helper, logger and log type, which derived classes and the helpers here read. ExecuteHandledTask
 * and ExecuteHandledDataTask run a caller-supplied async delegate and turn any exception into a
 * result with code 99 after logging it, so callers receive a result object instead of an
 * exception. HttpTask logs a request, sends it through the platform helper, then logs and returns
 * the response body. readOverrideParameters copies per-bank start date, end date and FQDN from a
 * profile file into an OverrideParameters object when the contract's bank is listed and enabled.
 */
using System;
using System.Runtime.ExceptionServices;
using System.ServiceModel;
using System.Threading.Tasks;

using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.Valnerel.DataContracts;

using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Resources;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs
{
    /// <summary>
    /// Abstract, so it is used only through derived services such as InitHandler.
    /// </summary>
    public abstract class BaseService
    {
        /// <summary>
        /// These four fields are set once by the constructor and are not reassigned in this class;
        /// derived classes reach the shared dependencies through them.
        /// </summary>
        protected IValnerelIntraService ValnerelIntra;
        protected IHelperManager SpecificPlatform;
        protected IValnerelLogManager ValnerelLogger;
        protected LogType LogType;

        protected BaseService(IValnerelIntraService valnerelIntraService,
                              IHelperManager specificPlatform,
                              IValnerelLogManager valnerelLogger,
                              LogType logType)
        {
            this.ValnerelIntra = valnerelIntraService;
            this.ValnerelLogger = valnerelLogger;
            this.LogType = logType;
            this.SpecificPlatform = specificPlatform;
        }

        /// <summary>
        /// Awaits del and passes its ExeResult through unchanged on success; the logger and log
        /// type come from the arguments, not from the fields, so a caller may log under a different
        /// type.
        /// </summary>
        protected async Task<ExeResult> ExecuteHandledTask(ExeDelegate del,
                                                           string methodName,
                                                           IValnerelLogManager valnerelLogger,
                                                           LogType logType)
        {
            ExeResult exeResult;
            try
            {
                exeResult = await del.Invoke();
            }
            catch ( Exception e )
            {
                // Capturing keeps the original exception with its stack trace, and the message and
                // stack trace are copied from it into the result description.
                ExceptionDispatchInfo exceptionInfo = ExceptionDispatchInfo.Capture(e);

                string exceptionDetail = String.Empty;
                if ( exceptionInfo != null && exceptionInfo.SourceException != null )
                {
                    exceptionDetail = "Exception.Message = " + exceptionInfo.SourceException.Message
                                    + " Exception.StackTrace = " + exceptionInfo.SourceException.StackTrace;

                    // The log entry carries the exception object itself, while the text built
                    // above is what goes back to the caller.
                    await valnerelLogger.FatalExceptionTask(logType, exceptionInfo.SourceException,
                                                       "Exception in {0}",
                                                       methodName);
                }

                // The nested initializer Result = { ... } sets members on the Result object that
                // ExeResult already holds, so that object must exist after construction; the
                // caller sees Status IspFatalError with code 99 and a description such as
                // "Exception in GetStatement Exception.Message = ...".
                exeResult = new ExeResult()
                {
                    Result =
                    {
                        ResultCode        = 99,
                        ResultDescription = String.Format("Exception in {0} {1}", methodName, exceptionDetail)
                    },
                    Status = ExeStatus.IspFatalError
                };
            }

            return exeResult;
        }

        /// <summary>
        /// Unlike ExecuteHandledTask, the delegate returns bare data and this method wraps it;
        /// logGuid is prefixed to both the log entry and the description so a failure can be
        /// matched to its log.
        /// </summary>
        protected async Task<DataResult<T>> ExecuteHandledDataTask<T>(DataResultDelegate<T> del,
                                                                      string logGuid,
                                                                      string methodName,
                                                                      IValnerelLogManager valnerelLogger,
                                                                      LogType logType)
        {
            try
            {
                DataResult<T> dataResult = new DataResult<T>();
                dataResult.Data = await del.Invoke();

                // The success path assigns a fresh Result with code 0, whereas the failure path
                // below writes into the Result that a new DataResult<T> already holds.
                dataResult.Result = new Result();
                dataResult.Result.ResultCode = 0;

                return dataResult;
            }
            catch ( Exception e )
            {
                ExceptionDispatchInfo exceptionInfo = ExceptionDispatchInfo.Capture(e);

                string exceptionDetail = String.Empty;
                if ( exceptionInfo != null && exceptionInfo.SourceException != null )
                {
                    exceptionDetail = "Exception.Message = " + exceptionInfo.SourceException.Message
                                    + " Exception.StackTrace = " + exceptionInfo.SourceException.StackTrace;

                    await valnerelLogger.FatalExceptionTask(logType, exceptionInfo.SourceException,
                                                       "LogGuid = \"{0}\" Exception in {1}",
                                                       logGuid, methodName);
                }

                // Data keeps its default value (null for reference types), so callers must check
                // ResultCode before using Data.
                var dataResult =  new DataResult<T>();
                dataResult.Result.ResultCode = 99;
                dataResult.Result.ResultDescription = String.Format("LogGuid = \"{0}\" Exception in {1} {2}", 
                                                                     logGuid, methodName, exceptionDetail);
                return dataResult;
            }
        }

        /// <summary>
        /// Both log lines carry logGuid so a request and its response can be paired; the response
        /// body is logged in full.
        /// </summary>
        protected async Task<String> HttpTask(string logGuid, XHttpWebRequestPar request)
        {
            await this.ValnerelLogger.InfoTask(this.LogType, "LogGuid = \"{0}\" Method =\"{1}\" Url = \"{2}\" HttpProxy = \"{3}\"",
                                          logGuid, request.Method, request.Url, request.ProxyUrl);

            XHttpWebResponse xResponse = await this.SpecificPlatform.HttpWebRequest.Post(request);
            // A null response yields an empty string, both in the log line below and in the return
            // value.
            String response = ( xResponse != null ) ? xResponse.XmlData : String.Empty;

            await this.ValnerelLogger.InfoTask(this.LogType, "LogGuid = \"{0}\" Response = \"{1}\"", logGuid, response);

            return ( xResponse != null ) ? xResponse.XmlData : String.Empty;
        }

        /// <summary>
        /// Leaves parameters untouched unless the contract's BankId appears in banks and that
        /// bank's OverwriteParameters entry is exactly "Y"; the first match ends the loop. Example:
        /// banks = {"A","B"}, BankId "B", flag "Y" gives Initialized true and Section "B"; flag "N"
        /// or BankId "C" leaves parameters as they were.
        /// </summary>
        protected virtual void readOverrideParameters(string[] banks, ContractBaseDTO contract, Contracts.OverrideParameters parameters)
        {
            string bankId = contract.Contract.BankId;
            // The bank id is used as the section name, so this one file holds the settings for
            // every bank.
            string sectionFile = @".\isclnt.config.txt";

            foreach ( string bank in banks )
            {
                if ( bankId == bank )
                {
                    if ( this.SpecificPlatform.ConfigManager.GetProfileValue(bankId, "OverwriteParameters", String.Empty, sectionFile) != "Y" )
                    {
                        // Both this break and the return below end the search; the flag is read
                        // only for the matching bank.
                        break;
                    }

                    parameters.StartDate = this.SpecificPlatform.ConfigManager.GetProfileValue(bankId, "StartDate", String.Empty, sectionFile);
                    parameters.EndDate   = this.SpecificPlatform.ConfigManager.GetProfileValue(bankId, "EndDate", String.Empty, sectionFile);
                    parameters.Fqdn      = this.SpecificPlatform.ConfigManager.GetProfileValue(bankId, "Fqdn", String.Empty, sectionFile);

                    // Set after all three reads, so Initialized true means StartDate, EndDate and
                    // Fqdn were taken from the file, possibly as the empty default passed to
                    // GetProfileValue.
                    parameters.Initialized = true;
                    parameters.Section     = bank;
                    return;
                }
            }
        }

        /// <summary>
        /// These are the signatures of the work passed to ExecuteHandledTask and
        /// ExecuteHandledDataTask; being protected, they are usable only inside derived classes.
        /// </summary>
        protected delegate Task<ExeResult> ExeDelegate();
        protected delegate Task<T>         DataResultDelegate<T>();
    }
}
