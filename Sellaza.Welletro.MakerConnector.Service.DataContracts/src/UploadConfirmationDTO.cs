/*
 * Holds the MakerId/NovaId confirmations for an upload of the ObjectType given to the constructor.
 * Confirmations stays null until assigned.
 */
namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public class UploadConfirmationDTO
    {
        public UploadConfirmationDTO(ObjectType type)
        {
            ObjectType = type;
        }

        [DataMember]
        public  List<SynchronizationConfirmationDTO> Confirmations { get; set; }

        [DataMember]
        public ObjectType ObjectType { get; set; }
    }
}
