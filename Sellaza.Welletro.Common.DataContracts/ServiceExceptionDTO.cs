using System.Runtime.Serialization;

namespace Sellaza.Welletro.Common.DataContracts
{
    /// <summary>
    /// Fault detail a service returns for an exception.
    /// </summary>
    [DataContract]
    public class ServiceExceptionDTO
    {
        [DataMember]
        public string ExceptionMessage { get; set; }

        [DataMember]
        public string InnerExceptionMessage { get; set; }

        [DataMember]
        public string MethodName { get; set; }

        [DataMember]
        public string TechnicalText { get; set; }
    }
}
