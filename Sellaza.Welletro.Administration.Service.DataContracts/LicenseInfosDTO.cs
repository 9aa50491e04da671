using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Administration.Service.DataContracts
{
    /// <summary>
    /// The licences and features a login domain holds.
    /// </summary>
    [DataContract]
    public class LicenseInfosDTO
    {
        /// <summary>
        /// No list is created here; a member missing from the message stays null, so check both
        /// lists before iterating.
        /// </summary>
        [DataMember]
        public List<LicenseDTO> Licenses { get; set; }

        [DataMember]
        public List<FeatureDTO> Features { get; set; }
    }

    [DataContract]
    public class LicenseDTO
    {
        [DataMember]
        public string Key { get; set; }
    }

    [DataContract]
    public class FeatureDTO
    {
        [DataMember]
        public string Name { get; set; }
    }
}
