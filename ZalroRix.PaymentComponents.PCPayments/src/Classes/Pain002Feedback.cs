/*
 * Holds one status report from a pain.002 document and converts bank status codes into the
 * application's own StatusCode. The report is made of the original instruction, end-to-end and
 * transaction identifiers, a status, a reason text and the message time. Four GetStatus overloads
 * accept the raw ISO string, the group transaction enum, the individual transaction enum, or a
 * stored integer. Missing input maps to Undefined, except in the integer overload, which gives
 * Unknown; the first three overloads log any code they cannot place. A status can then be turned
 * into long text, short text or an image, and ToString(prefix) writes all fields as text lines.
 * The reason text changes only through UpdateReasonText.
 */
namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
    using ZalroRix.Shared.Core;
    using ZalroRix.Shared.Core.Log;
    using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Text;

    /// <summary>
    /// Container for a pain.002 document feedback.
    /// </summary>
    internal class Pain002Feedback
    {
        /// <summary>
        /// Pain002 document status.
        /// </summary>
        internal enum StatusCode
        {
            /// <summary>
            /// The string and ISO mappers only ever produce Unknown, Accepted through Rejected, and
            /// Undefined. Transmitted, Executed, Closed, DeleteByUserBackup and
            /// RecalcPaymentValidity arrive only through GetStatus(int?) or direct assignment.
            /// GetStatus(int?) turns integers back into members by value, so renumbering a member
            /// changes how existing integers are read.
            /// </summary>
            Transmitted = 1,
            Unknown = 2,
            Accepted = 3,
            AcceptedWithChanges = 4,
            AcceptedOnlyTechnicalValidation = 5,
            AcceptedOnlyPartially = 6,
            Pending = 7,
            Rejected = 8,
            Executed = 100,
            Closed = 101,
            Undefined = 102,
            // Set on payments that a restored user backup deleted (reactivation asks about them), and
            // the state such a payment gets when its validity is to be checked again.
            DeleteByUserBackup = 103,
            RecalcPaymentValidity = 104
        }

        /// <summary>
        /// Read-only to callers; after construction, only UpdateReasonText can change the backing
        /// field.
        /// </summary>
        internal string StatusReason
        {
            get { return statusReason; }
        }

        /// <summary>
        /// Like the other readonly fields, this is set once in the constructor and may be null;
        /// ToString prints null as [null].
        /// </summary>
        internal readonly string OriginalInstructionIdentification;

        internal readonly string OriginalEndToEndIdentification;

        /// <summary>
        /// Unlike the identifiers, Status is a writable field, so code holding the object can
        /// change it after construction; null means no status was given.
        /// </summary>
        internal Pain002Feedback.StatusCode? Status;

        private string statusReason;

        internal readonly string OriginalTransactionReference;

        internal readonly DateTime? MessageCreationDateTime;

        /// <summary>
        /// Stores every argument exactly as passed, with no checks, so any of them may be null.
        /// </summary>
        internal Pain002Feedback(
            string originalInstructionIdentification,
            string originalEndToEndIdentification,
            Pain002Feedback.StatusCode? status,
            string statusReason,
            string originalTransactionReference,
            DateTime? messageCreationDateTime)
        {
            this.OriginalInstructionIdentification = originalInstructionIdentification;

            this.OriginalEndToEndIdentification = originalEndToEndIdentification;

            this.Status = status;

            this.statusReason = statusReason;

            this.OriginalTransactionReference = originalTransactionReference;

            this.MessageCreationDateTime = messageCreationDateTime;
        }

        /// <summary>
        /// Converts pain.002 message status codes into program specific status codes.
        /// </summary>
        internal static Pain002Feedback.StatusCode GetStatus(
            string pain002Status)
        {
            // Every branch below overwrites this start value.
            Pain002Feedback.StatusCode result = StatusCode.Unknown;

            // Matching is exact and case-sensitive, so for example "accp" does not hit the first
            // case and ends in the default branch as Unknown.
            switch (pain002Status)
            {
                // Fully accepted message with respect to format and content
                case "ACCP":
                // ACSC and ACSP are folded into the same Accepted status as ACCP, so settlement
                // progress is not kept apart.
                case "ACSC":
                case "ACSP":
                    result = Pain002Feedback.StatusCode.Accepted;
                    break;

                // The format of the payment is ok, but has not been checked for business validation
                case "ACTC":
                    result = Pain002Feedback.StatusCode.AcceptedOnlyTechnicalValidation;
                    break;

                // Accepted, but parts of the message data was changed by the bank
                case "ACWC":
                    result = Pain002Feedback.StatusCode.AcceptedWithChanges;
                    break;

                // Accepted, but parts of the order could not be processed at the time of the answer
                case "PART":
                    result = Pain002Feedback.StatusCode.AcceptedOnlyPartially;
                    break;

                // Message is in a pending state, answer expected later
                case "PDNG":
                // RCVD is treated the same as PDNG.
                case "RCVD":
                    result = Pain002Feedback.StatusCode.Pending;
                    break;

                // Rejected, either fatal errors on a low technical level, or an explicit rejection by the bank
                case "RJCT":
                    result = Pain002Feedback.StatusCode.Rejected;
                    break;

                // No status set -> set to undefined
                case null:
                    result = Pain002Feedback.StatusCode.Undefined;
                    break;

                // Any other string, including an empty one, lands here: an error with the quoted
                // input is logged and Unknown is returned. This differs from null, which gives
                // Undefined without logging.
                default:
                    result = Pain002Feedback.StatusCode.Unknown;

                    string errorMessage = string.Format("Unknown status \"{0}\"", pain002Status);

                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Generic, errorMessage);

                    break;
            }

            return result;
        }

        /// <summary>
        /// Same mapping as the string overload, applied to the group status enum. The null check
        /// comes first, so code.Value below cannot fail; null gives Undefined.
        /// </summary>
        internal static Pain002Feedback.StatusCode GetStatus(
            TransactionGroupStatusCode? code)
        {
            if (code == null)
            {
                return StatusCode.Undefined;
            }

            switch (code.Value)
            {
                // Fully accepted message with respect to format and content
                case TransactionGroupStatusCode.AcceptedSettlementInProcess:
                case TransactionGroupStatusCode.AcceptedCustomerProfile:
                case TransactionGroupStatusCode.AcceptedSettlementCompleted:
                    return Pain002Feedback.StatusCode.Accepted;

                // The format of the payment is ok, but has not been checked for business validation
                case TransactionGroupStatusCode.AcceptedTechnicalValidation:
                    return Pain002Feedback.StatusCode.AcceptedOnlyTechnicalValidation;

                // Accepted, but parts of the message data was changed by the bank
                case TransactionGroupStatusCode.AcceptedWithChange:
                    return Pain002Feedback.StatusCode.AcceptedWithChanges;

                // Accepted, but parts of the order could not be processed at the time of the answer
                case TransactionGroupStatusCode.PartiallyAccepted:
                    return Pain002Feedback.StatusCode.AcceptedOnlyPartially;

                // Message is in a pending state, answer is expected later
                case TransactionGroupStatusCode.Pending:
                // Received is treated the same as Pending.
                case TransactionGroupStatusCode.Received:
                    return Pain002Feedback.StatusCode.Pending;

                // Rejected, either fatal errors on a low technical level, or an explicit rejection by the bank
                case TransactionGroupStatusCode.Rejected:
                    return Pain002Feedback.StatusCode.Rejected;

                // No status set -> set to undefined
                case TransactionGroupStatusCode.Undefined:
                    // An explicit Undefined member gives the same result as a null argument.
                    return Pain002Feedback.StatusCode.Undefined;

                // Any member without its own case is logged by its enum name and mapped to
                // Unknown.
                default:
                    {
                        string errorMessage = string.Format("Unknown status \"{0}\"", code.Value.ToString());

                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Generic, errorMessage);

                        return Pain002Feedback.StatusCode.Unknown;
                    }
            }
        }

        /// <summary>
        /// Maps the individual transaction status enum; null gives Undefined. Unlike the group
        /// overload, it has no case for partial acceptance, Received or Undefined. Any member
        /// without its own case ends in the logging default and gives Unknown.
        /// </summary>
        internal static Pain002Feedback.StatusCode GetStatus(
            TransactionIndividualStatusCode? code)
        {
            if (code == null)
            {
                return StatusCode.Undefined;
            }

            switch (code.Value)
            {
                // Fully accepted message with respect to format and content
                case TransactionIndividualStatusCode.AcceptedSettlementInProcess:
                case TransactionIndividualStatusCode.AcceptedCustomerProfile:
                case TransactionIndividualStatusCode.AcceptedSettlementCompleted:
                    return Pain002Feedback.StatusCode.Accepted;

                // The format of the payment is ok, but has not been checked for business validation
                case TransactionIndividualStatusCode.AcceptedTechnicalValidation:
                    return Pain002Feedback.StatusCode.AcceptedOnlyTechnicalValidation;

                // accepted, but parts of the message data was changed by the bank
                case TransactionIndividualStatusCode.AcceptedWithChange:
                    return Pain002Feedback.StatusCode.AcceptedWithChanges;

                // message is in a pending state, answer is expected later
                case TransactionIndividualStatusCode.Pending:
                    return Pain002Feedback.StatusCode.Pending;

                // rejected, either fatal errors on a low technical level, or an explicit rejection by the bank
                case TransactionIndividualStatusCode.Rejected:
                    return Pain002Feedback.StatusCode.Rejected;

                default:
                    {
                        string errorMessage = string.Format("Unknown status \"{0}\"", code.Value.ToString());

                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Generic, errorMessage);

                        return Pain002Feedback.StatusCode.Unknown;
                    }
            }
        }

        /// <summary>
        /// Gets the status code.
        /// </summary>
        /// <param name="statusCode">The status code.</param>
        internal static Pain002Feedback.StatusCode GetStatus(
            int? statusCode)
        {
            // A null argument returns Unknown, not Undefined as in the other overloads.
            Pain002Feedback.StatusCode result = StatusCode.Unknown;
            if (statusCode != null)
            {
                try
                {
                    // Enum.Parse accepts the decimal text of the integer. An integer with no
                    // matching member, such as 9, comes back as (StatusCode)9 rather than Unknown.
                    // The display methods then send such a value to their default branches.
                    result = (Pain002Feedback.StatusCode)Enum.Parse(typeof(Pain002Feedback.StatusCode), statusCode.ToString());
                }
                catch (Exception ex)
                {
                    // Any exception from parsing is logged with the input value, and the result
                    // stays Unknown.
                    result = StatusCode.Unknown;
                    string message = string.Format("Unknown StatusCode {0}", statusCode);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Generic, message, ex);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the long display text from the Pain strings. DeleteByUserBackup,
        /// RecalcPaymentValidity and any undefined numeric value have no case of their own and get
        /// the Unknown text from the default branch.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        internal static string GetStatusTextLong(
            Pain002Feedback.StatusCode statusCode)
        {
            string result = null;

            switch (statusCode)
            {
                case Pain002Feedback.StatusCode.Undefined:
                    result = Pain.Pain002StatusLongUndefined;
                    break;

                case Pain002Feedback.StatusCode.Unknown:
                    result = Pain.Pain002StatusLongUnknown;
                    break;

                case Pain002Feedback.StatusCode.Accepted:
                    result = Pain.Pain002StatusLongAccepted;
                    break;

                case Pain002Feedback.StatusCode.AcceptedWithChanges:
                    result = Pain.Pain002StatusLongAcceptedWithChanges;
                    break;

                case Pain002Feedback.StatusCode.AcceptedOnlyTechnicalValidation:
                    result = Pain.Pain002StatusLongAcceptedOnlyTechnicalValidation;
                    break;

                case Pain002Feedback.StatusCode.AcceptedOnlyPartially:
                    result = Pain.Pain002StatusLongAcceptedOnlyPartially;
                    break;

                case Pain002Feedback.StatusCode.Pending:
                    result = Pain.Pain002StatusLongPending;
                    break;

                case Pain002Feedback.StatusCode.Rejected:
                    result = Pain.Pain002StatusLongRejected;
                    break;

                case Pain002Feedback.StatusCode.Executed:
                    result = Pain.Pain002StatusLongExecuted;
                    break;

                case Pain002Feedback.StatusCode.Closed:
                    result = Pain.Pain002StatusLongClosed;
                    break;

                case StatusCode.Transmitted:
                    result = Pain.Pain002StatusLongTransmitted;
                    break;
                default:
                    result = Pain.Pain002StatusLongUnknown;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Returns the short display text from the Pain strings. AcceptedWithChanges and
        /// AcceptedOnlyTechnicalValidation share the plain Accepted text, while
        /// AcceptedOnlyPartially keeps its own. Statuses without a case get the Unknown text.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        internal static string GetStatusTextShort(
            Pain002Feedback.StatusCode statusCode)
        {
            string result = null;

            switch (statusCode)
            {
                case Pain002Feedback.StatusCode.Undefined:
                    result = Pain.Pain002StatusShortUndefined;
                    break;

                case Pain002Feedback.StatusCode.Unknown:
                    result = Pain.Pain002StatusShortUnknown;
                    break;

                case Pain002Feedback.StatusCode.Accepted:
                    result = Pain.Pain002StatusShortAccepted;
                    break;

                case Pain002Feedback.StatusCode.AcceptedWithChanges:
                    result = Pain.Pain002StatusShortAccepted;
                    break;

                case Pain002Feedback.StatusCode.AcceptedOnlyTechnicalValidation:
                    result = Pain.Pain002StatusShortAccepted;
                    break;

                case Pain002Feedback.StatusCode.AcceptedOnlyPartially:
                    result = Pain.Pain002StatusShortAcceptedOnlyPartially;
                    break;

                case Pain002Feedback.StatusCode.Pending:
                    result = Pain.Pain002StatusShortPending;
                    break;

                case Pain002Feedback.StatusCode.Rejected:
                    result = Pain.Pain002StatusShortRejected;
                    break;

                case Pain002Feedback.StatusCode.Executed:
                    result = Pain.Pain002StatusShortExecuted;
                    break;

                case Pain002Feedback.StatusCode.Closed:
                    result = Pain.Pain002StatusShortClosed;
                    break;

                case StatusCode.Transmitted:
                    result = Pain.Pain002StatusShortTransmitted;
                    break;
                default:
                    result = Pain.Pain002StatusShortUnknown;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Returns the status icon from Images. Accepted, AcceptedWithChanges and
        /// AcceptedOnlyPartially share one icon, and only technical-only acceptance has a separate
        /// accepted icon. DeleteByUserBackup, RecalcPaymentValidity and undefined values fall back
        /// to the Unknown icon.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        internal static Image GetStatusImage(
            Pain002Feedback.StatusCode statusCode)
        {
            // Starts on the Unknown icon; every branch, the default included, reassigns it.
            Image result = Images.Pain002StatusUnknown;

            switch (statusCode)
            {
                case Pain002Feedback.StatusCode.Undefined:
                    result = Images.Pain002StatusUndefined;
                    break;

                case Pain002Feedback.StatusCode.Unknown:
                    result = Images.Pain002StatusUnknown;
                    break;

                case Pain002Feedback.StatusCode.Accepted:
                    result = Images.Pain002StatusAccepted;
                    break;

                case Pain002Feedback.StatusCode.AcceptedWithChanges:
                    result = Images.Pain002StatusAccepted;
                    break;

                case Pain002Feedback.StatusCode.AcceptedOnlyTechnicalValidation:
                    result = Images.Pain002StatusAcceptedTechnical;
                    break;

                case Pain002Feedback.StatusCode.AcceptedOnlyPartially:
                    result = Images.Pain002StatusAccepted;
                    break;

                case Pain002Feedback.StatusCode.Pending:
                    result = Images.Pain002StatusPending;
                    break;

                case Pain002Feedback.StatusCode.Rejected:
                    result = Images.Pain002StatusRejected;
                    break;

                case Pain002Feedback.StatusCode.Executed:
                    result = Images.Pain002StatusExecuted;
                    break;

                case Pain002Feedback.StatusCode.Closed:
                    result = Images.Pain002StatusClosed;
                    break;

                case StatusCode.Transmitted:
                    result = Images.Pain002StatusTransmitted;
                    break;
                default:
                    result = Images.Pain002StatusUnknown;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Builds one line per field, each starting with prefix and ending in CRLF. Each value is
        /// quoted, and null appears as "[null]" inside the quotes. It takes a parameter, so it is
        /// an overload and does not replace object.ToString.
        /// </summary>
        public string ToString(
            string prefix)
        {
            StringBuilder result = new StringBuilder();

            result.Append(String.Format("{0}OriginalInstructionIdentification = \"{1}\"\r\n", prefix,
                this.OriginalInstructionIdentification != null ? this.OriginalInstructionIdentification : "[null]"));

            result.Append(String.Format("{0}OriginalEndToEndIdentification = \"{1}\"\r\n", prefix,
                this.OriginalEndToEndIdentification != null ? this.OriginalEndToEndIdentification : "[null]"));

            // Prints the enum member name, or the bare number for a value with no member.
            result.Append(String.Format("{0}Status = \"{1}\"\r\n", prefix,
                this.Status != null ? this.Status.ToString() : "[null]"));

            result.Append(String.Format("{0}StatusReason = \"{1}\"\r\n", prefix,
                this.StatusReason != null ? this.StatusReason : "[null]"));

            result.Append(String.Format("{0}OriginalTransactionReference = \"{1}\"\r\n", prefix,
                this.OriginalTransactionReference != null ? this.OriginalTransactionReference : "[null]"));

            // The date is written as day.month.year, then two spaces, then a 24-hour time.
            result.Append(String.Format("{0}MessageCreationDateTime = \"{1}\"\r\n", prefix,
                this.MessageCreationDateTime != null ? this.MessageCreationDateTime.Value.ToString("dd.MM.yyyy  HH:mm:ss") : "[null]"));

            return result.ToString();
        }

        /// <summary>
        /// Appends to the reason instead of replacing it once a reason exists. Current "X" plus "Y"
        /// gives "X Y". Current "X" plus null or "" leaves "X". A null or empty current reason is
        /// replaced outright, even by null or "".
        /// </summary>
        internal void UpdateReasonText(string statusReasonText)
        {
            // Reads through the property, which returns the same backing field that is written
            // below.
            if (false == string.IsNullOrEmpty(this.StatusReason))
            {
                if (false == string.IsNullOrEmpty(statusReasonText))
                {
                    this.statusReason = this.statusReason + " " + statusReasonText;
                }
            }
            else
            {
                this.statusReason = statusReasonText;
            }
        }
    }
}
