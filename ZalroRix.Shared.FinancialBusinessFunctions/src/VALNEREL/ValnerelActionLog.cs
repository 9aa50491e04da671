using System;
using ZalroRix.Shared.Core.Log;

namespace ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL
{
    /// <summary>
    /// Class ValnerelActionLog.
    /// </summary>
    internal class ValnerelActionLog
    {
        /// <summary>
        /// Create ValnerelActionLog for specified messageType, action-number and additional-info parameter:
        /// </summary>
        internal ValnerelActionLog(string messageType, int actionNumber, string addInfoParam, string bankName)
        {
            // Cut blanks in the string parameters:
            messageType = messageType.Trim();
            // Both strings must be non-null, or Trim throws. Trimming before GetLogLevel lets " e
            // " match "e".
            addInfoParam = addInfoParam.Trim();

            // Get the known/used ValnerelAction:
            ValnerelAction valnerelAction = ValnerelAction.GetValnerelAction(actionNumber);
            // An unknown action number gives a Warning "Unknown Message" whatever the message
            // type.
            if (valnerelAction != null)
            {
                // Set the known/used LogLevel:
                bool knownMessageType = true;
                // GetLogLevel always assigns knownMessageType; the initial true is overwritten.
                LogLevel = GetLogLevel(messageType, out knownMessageType);
                if (knownMessageType)
                {
                    // Set the known/used LogType:
                    LogType = valnerelAction.LogType;

                    // An empty resource keeps the level from the message type but forces the
                    // Technical type.
                    if (!String.IsNullOrEmpty(valnerelAction.ResourceName))
                    {
                        // Set the known/used LogMassage:
                        if (valnerelAction.ResourceName.Contains("{0}"))
                        {
                            // Only placeholder {0} is filled; a resource with "{1}" or a stray
                            // brace would make string.Format throw a FormatException.
                            LogMessage = string.Format(valnerelAction.ResourceName, addInfoParam);
                        }
                        else
                        {
                            LogMessage = valnerelAction.ResourceName;
                        }

                        // Replace the placeholder "[Bank]" with the user's bank name:
                        if (valnerelAction.ResourceName.Contains("[Bank]"))
                        {
                            // A null bankName makes Replace remove "[Bank]", e.g. "Connect to
                            // [Bank]." becomes "Connect to .".
                            LogMessage = LogMessage.Replace("[Bank]", bankName);
                        }

                        // Details always record the trimmed inputs, so the raw report can be
                        // traced whatever message is shown.
                        LogDetails = String.Format("MessageType = \"{0}\", ActionNumber = {1}, AddInfoParam = \"{2}\"",
                                                   messageType, actionNumber, addInfoParam);
                    }
                    else
                    {
                        // Set the unknown LogMessage:
                        LogType = LogManager.LogType.Technical;
                        LogMessage = "Technical Message";
                        LogDetails = String.Format("MessageType = \"{0}\", ActionNumber = {1}, AddInfoParam = \"{2}\"",
                                                   messageType, actionNumber, addInfoParam);
                    }
                }
                else
                {
                    // Set the unknown LogLevel:
                    LogLevel = LogManager.LogLevel.Warning;

                    // Set the unknown LogType and -Message:
                    LogType = LogManager.LogType.Technical;
                    // An unknown message type is logged as a Warning even when the action itself
                    // is known.
                    LogMessage = "Unknown Message";
                    LogDetails = String.Format("MessageType = \"{0}\", ActionNumber = {1}, AddInfoParam = \"{2}\"",
                                               messageType, actionNumber, addInfoParam);
                }
            }
            else
            {
                // Set the unknown LogLevel:
                LogLevel = LogManager.LogLevel.Warning;

                // Set the unknown LogType and -Message:
                LogType = LogManager.LogType.Technical;
                LogMessage = "Unknown Message";
                LogDetails = String.Format("MessageType = \"{0}\", ActionNumber = {1}, AddInfoParam = \"{2}\"",
                                           messageType, actionNumber, addInfoParam);
            }
        }

        /// <summary>
        /// Get the LogLevel depending on a specified message-type.
        /// </summary>
        /// <param name="messageType">Message-type (i=Information, u=Warning, m=Server-message, e=Error).</param>
        /// <param name="knownMessageType">Specified message-type is known or "undefined"?.</param>
        /// <returns>LogLevel.</returns>
        private LogManager.LogLevel GetLogLevel(string messageType, out bool knownMessageType)
        {
            knownMessageType = true;
            LogManager.LogLevel logLevel = LogManager.LogLevel.Fatal;
            // Matching is case-sensitive: "E" is an unknown type, not an Error.
            switch (messageType)
            {
                case "i":
                    logLevel = LogManager.LogLevel.Info;
                    break;
                // Warning ("u") and server messages ("m") are both logged at Info level, not
                // Warning.
                case "u":
                    logLevel = LogManager.LogLevel.Info;
                    break;
                case "m":
                    logLevel = LogManager.LogLevel.Info;
                    break;
                case "e":
                    logLevel = LogManager.LogLevel.Error;
                    break;
                default:
                    // Undefined message-type specified!
                    knownMessageType = false;
                    // Overwritten by the caller, which also sets Warning for an unknown type.
                    logLevel = LogManager.LogLevel.Warning;
                    break;
            }

            return logLevel;
        }

        /// <summary>
        /// The message-string to be written to the log.
        /// </summary>
        internal readonly string LogMessage;

        /// <summary>
        /// Log-details string to be written to the log.
        /// </summary>
        internal readonly string LogDetails;

        /// <summary>
        /// Log-level.
        /// </summary>
        readonly internal LogManager.LogLevel LogLevel = LogManager.LogLevel.Fatal;

        /// <summary>
        /// Log-type.
        /// </summary>
        readonly internal LogManager.LogType LogType = LogManager.LogType.Technical;
    }
}
