/*
 * Sends a mandator's synchronization confirmations for one object type back to the service, scoped
 * by a modified-since/until window.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public class DownloadConfirmationDTO
    {
        public DownloadConfirmationDTO(ObjectType type)
        {
            this.ObjectType = type;
            // The year-start value has Kind Unspecified, so ToUniversalTime treats it as local
            // time and shifts it by the local offset; at UTC+1 it becomes one hour earlier. The
            // end of the window is the moment of construction. DataContractSerializer does not run
            // constructors, so received instances keep only the values that were sent.
            ModifiedSinceUtc = new DateTime(2018, 1, 1).ToUniversalTime();
            ModifiedUntilUtc = DateTime.Now.ToUniversalTime();
        }

        [DataMember]
        public ObjectType ObjectType { get; set; }

        [DataMember]
        public Guid MandatorId { get; set; }

        [DataMember]
        public List<SynchronizationConfirmationDTO> Confirmations { get; set; }

        [DataMember]
        public DateTime ModifiedSinceUtc { get; set; }

        [DataMember]
        public DateTime ModifiedUntilUtc { get; set; }
    }
}
