/*
 * Builds the ExeResult objects that report how a bank communication step ended: errors (status
 * IspFatalError, code 99), continue, no more data and user cancellation. The error builders log
 * before returning, at error level or, when an exception is given, as a fatal exception. The
 * continue and no-data builders log nothing, and the cancellation builder logs at debug level. The
 * logger and log type are fixed by the constructor and shared by every method; the continue and
 * no-data methods contain no await, so they return already completed tasks.
 */
using System;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.TORLEVEX;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Resources;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs
{
    public class CommResultsHandler
    {
        protected readonly IValnerelLogManager logManager;
        protected readonly LogType        logType;

        // The handlers derived from this class read the same two values under these names.
        protected IValnerelLogManager _logManager => logManager;
        protected IValnerelLogManager _valnerelLogger => logManager;
        protected IValnerelLogManager ValnerelLogger => logManager;
        protected LogType _logType => logType;
        protected LogType LogType => logType;

        public CommResultsHandler(IValnerelLogManager logManager,
                                           LogType logType)
        {
            this.logManager = logManager;
            this.logType = logType;
        }

        /// <summary>
        /// The raw bank response is translated through ErrorCodes.GetMessage, and the raw text is
        /// reported when that yields an empty string. errorCode goes into BankResponse.Code as text
        /// ("-99" by default), while Result.ResultCode is always 99.
        /// </summary>
        public async Task<ExeResult> processNetworkCommError(String errorMessage,
                                                              string bankResponse,
                                                              int httpCode,
                                                              int errorCode = -99)
        {
            string parsedMessage_ = ErrorCodes.GetMessage(bankResponse);
            ExeResult badResult_  = new ExeResult();

            await this.logManager.ErrorTask(logType, errorMessage);

            badResult_.Status = ExeStatus.IspFatalError;
            badResult_.BankResponse = new BankResponse()
            {
                Message = parsedMessage_ == String.Empty ? bankResponse : parsedMessage_,
                Code = errorCode.ToString()
            };
            // Writes into the Result that new ExeResult() already holds, so that object must exist
            // after construction.
            badResult_.Result.ResultCode = 99;
            badResult_.Result.ResultDescription = errorMessage;

            return badResult_;
        }

        /// <summary>
        /// The same errorMessage is logged, placed in BankResponse.Message and used as
        /// ResultDescription; BankResponse.Code is the fixed text "99".
        /// </summary>
        public async Task<ExeResult> processGeneralError(String errorMessage, Exception ex_ = null)
        {
            ExeResult badResult_ = new ExeResult();

            if ( ex_ == null )
            {
                await this.logManager.ErrorTask(logType, errorMessage);
            }
            else
            {
                await this.logManager.FatalExceptionTask(logType, ex_, errorMessage);
            }

            badResult_.BankResponse = new BankResponse()
            {
                Message = errorMessage,
                Code = "99"
            };
            badResult_.Status = ExeStatus.IspFatalError;
            badResult_.Result.ResultCode = 99;
            badResult_.Result.ResultDescription = errorMessage;

            return badResult_;
        }

        /// <summary>
        /// Separates what the bank response shows (errorMessage) from what is logged and put in
        /// ResultDescription (logMessage). A null or empty logMessage falls back to errorMessage,
        /// so ("Timeout", "") logs and describes "Timeout".
        /// </summary>
        public async Task<ExeResult> processGeneralError(string errorMessage, String logMessage, Exception ex_ = null)
        {
            if (string.IsNullOrEmpty(logMessage))
            {
                logMessage = errorMessage;
            }

            ExeResult badResult_ = new ExeResult();

            if (ex_ == null)
            {
                await this.logManager.ErrorTask(logType, logMessage);
            }
            else
            {
                await this.logManager.FatalExceptionTask(logType, ex_, logMessage);
            }

            badResult_.BankResponse = new BankResponse()
            {
                Message = errorMessage,
                Code = "99"
            };

            badResult_.Status = ExeStatus.IspFatalError;
            badResult_.Result.ResultCode = 99;
            badResult_.Result.ResultDescription = logMessage;

            return badResult_;
        }

        /// <summary>
        /// Status IspContinue with code 0 signals that processing goes on; message becomes the
        /// description.
        /// </summary>
        public async Task<ExeResult> processContinue(String message, int code = 200)
        {
            return new ExeResult()
            {
                Status = ExeStatus.IspContinue,
                Result = new Result()
                {
                    ResultCode = 0,
                    ResultDescription = message
                }
            };
        }

        /// <summary>
        /// IspNoMoreData is reported with code 0, so running out of data counts as a normal end,
        /// not an error.
        /// </summary>
        public async Task<ExeResult> processNoData(String message)
        {
            return new ExeResult()
            {
                Status = ExeStatus.IspNoMoreData,
                Result = new Result()
                {
                    ResultCode = 0,
                    ResultDescription = message
                }
            };
        }

        /// <summary>
        /// Cancellation uses IspTerminate and code -99, which differs from the error code 99, and
        /// it is logged only at debug level.
        /// </summary>
        public async Task<ExeResult> processCanceledByUser()
        {
            ExeResult result_ = new ExeResult();

            result_.Status = ExeStatus.IspTerminate;
            result_.Result = new Result()
            {
                ResultCode        = -99,
                ResultDescription = StringResource.CanceledByUser
            };

            await this.logManager.DebugTask(logType, StringResource.CanceledByUser);

            return result_;
        }
    }
}
