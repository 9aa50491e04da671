using System;
using System.Threading.Tasks;

namespace XHelper
{
    public static class XHelperController
    {
        /// <summary>
        /// Sets up the helper.
        /// </summary>
        public static void Setup()
        {
        }

        /// <summary>
        /// Gets the logger.
        /// </summary>
        /// <param name="loggerName">Name of the logger.</param>
        /// <returns>XLogger.</returns>
        public static XLogger GetLogger(string loggerName)
        {
            // A new wrapper is made on each call around the logger NLog returns for the name.
            return new XLogger(NLog.LogManager.GetLogger(loggerName));
        }
        
        /// <summary>
        /// Setup has no body, so nothing records that it ran.
        /// </summary>
        internal static void ThrowNotInitialisedError()
        {
            throw new Exception("Call the XHelperController.Setup method before using this class");
        }

        /// <summary>
        /// Returns an already completed task, so awaiting it never yields to another thread.
        /// </summary>
        internal static Task FinaliseAsnyc()
        {
            return Task.FromResult(0);
        }
    }
}
