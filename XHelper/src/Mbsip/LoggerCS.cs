using System;
using System.Linq;
using XHelper.ServiceContracts;

namespace XHelper.Mbsip
{
    /// <summary>
    /// Static logging entry point for the protocol code; every message goes out at Debug level with
    /// a prefix.
    /// </summary>
    public static class LoggerCS
    {
        /// <summary>
        /// Log-Event for received text from the Mbs-Server
        /// </summary>
        /// <param name="text"></param>
        public static void Logs_Rx(string text)
        {
            string OutText = "Rx:" + text;

            if (_Ilogger != null)
            {
                // Waits for the log write so entries stay in order with the protocol traffic; a
                // slow logger blocks the caller.
                _Ilogger.Debug(OutText).Wait();
            }
        }

        /// <summary>
        /// Log-Event for text which is sent to the Mbs-Server
        /// </summary>
        /// <param name="text"></param>
        public static void Logs_Tx(string text)
        {
            string OutText = "Tx:" + text;

            if (_Ilogger != null)
            {
                _Ilogger.Debug(OutText).Wait();
            }
        }

        /// <summary>
        /// Log-Event for general text, which might help debugging
        /// </summary>
        /// <param name="text"></param>
        public static void Logs_Info(string text)
        {
            string OutText = "Info:" + text;

            if (_Ilogger != null)
            {
                _Ilogger.Debug(OutText).Wait();
            }
        }

        /// <summary>
        /// Log-Event for exception texts
        /// </summary>
        /// <param name="text"></param>
        public static void Logs_Exception(string text)
        {
            string OutText = "Exception:" + text;

            if (_Ilogger != null)
            {
                _Ilogger.Debug(OutText).Wait();
            }
        }
        /// <summary>
        /// Stays null until assigned; until then all log calls are silently dropped.
        /// </summary>
        public static ILogger _Ilogger;
    }
}
