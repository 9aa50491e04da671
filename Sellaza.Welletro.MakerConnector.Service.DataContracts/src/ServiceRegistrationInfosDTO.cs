using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
    /// <summary>
    /// One page of service registration infos. TotalNumberInfos is the overall count, so Infos can
    /// hold fewer entries than that total.
    /// </summary>
    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public class ServiceRegistrationInfosDTO
    {
        /// <summary>
        /// Gets or sets the total number infos.
        /// </summary>
        /// <value>
        /// The total number infos.
        /// </value>
        [DataMember]
        public int TotalNumberInfos { get; set; }

        /// <summary>
        /// Gets or sets the infos.
        /// </summary>
        /// <value>
        /// The infos.
        /// </value>
        [DataMember]
        public List<ServiceRegistrationInfoDTO> Infos { get; set; }
    }
}
