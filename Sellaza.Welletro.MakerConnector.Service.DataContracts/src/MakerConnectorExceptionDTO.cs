/*
 * Wraps a caught exception into a serializable fault payload. It records the failing member's
 * name, a message, the exception detail and an ErrorCode chosen from the exception type.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public class MakerConnectorExceptionDTO
    {
        [DataMember]
        public string MethodName { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public ExceptionDetail Detail { get; set; }

        [DataMember]
        public ErrorCode ErrorCode { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MakerConnectorExceptionDTO"/> class.
        /// </summary>
        /// <param name="ex">The ex.</param>
        /// <param name="message">The message.</param>
        /// <param name="methodName">Name of the method.</param>
        public MakerConnectorExceptionDTO(Exception ex, string message, [CallerMemberName]string methodName = "")
        {
            // When methodName is omitted, CallerMemberName fills in the calling method or property
            // name at the call site.
            MethodName = methodName;
            Message = message;
            Detail = new ExceptionDetail(ex);

            // ArgumentException and its subclasses, including ArgumentNullException and
            // ArgumentOutOfRangeException, yield RequestParameterError; every other exception
            // yields ServiceError.
            if (ex is ArgumentException || ex is ArgumentNullException)
            {
                ErrorCode = ErrorCode.RequestParameterError;
            }
            else
            {
                ErrorCode = ErrorCode.ServiceError;
            }
        }
    }
}
