using System.Runtime.Serialization;

namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
    /// <summary>
    /// Shared header of every download page. It carries the object type, a return code and whether
    /// more pages follow.
    /// </summary>
    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public class DownloadResultBaseDTO
    {
        /// <summary>
        /// Every result starts as Success. Callers overwrite ReturnCode only on failure.
        /// </summary>
        protected DownloadResultBaseDTO(ObjectType type)
        {
            this.ObjectType = type;
            this.ReturnCode = ReturnCode.Success;
        }

        /// <summary>
        /// Gets or sets the type of the object.
        /// </summary>
        /// <value>
        /// The type of the object.
        /// </value>
        [DataMember]
        public ObjectType ObjectType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this result dto is the last one for a specific request.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this result is the last; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsLastResult { get; set; }

        /// <summary>
        /// Gets or sets the return code.
        /// </summary>
        /// <value>
        /// The return code.
        /// </value>
        [DataMember]
        public ReturnCode ReturnCode { get; set; }
    }
}
