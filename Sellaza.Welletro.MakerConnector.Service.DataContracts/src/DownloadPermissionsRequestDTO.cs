using System.Runtime.Serialization;

namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
    /// <summary>
    /// Page request for permissions. On top of the shared paging fields, it narrows the result by
    /// service type.
    /// </summary>
    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public class DownloadPermissionsRequestDTO : DownloadRequestBaseDTO
    {
        /// <summary>
        /// Only ObjectType is fixed here. ServiceType keeps its enum default until the caller sets
        /// it.
        /// </summary>
        public DownloadPermissionsRequestDTO()
            : base(ObjectType.Permission)
        {
        }

        /// <summary>
        /// Gets or sets the type of the service.
        /// </summary>
        /// <value>
        /// The type of the service.
        /// </value>
        [DataMember]
        public ServiceType ServiceType { get; set; }
    }
}
