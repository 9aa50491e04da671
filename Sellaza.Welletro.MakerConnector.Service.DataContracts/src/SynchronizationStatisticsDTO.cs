/*
 * Per-ObjectType row counts and UTC timestamps. The three nullable times may be null, while an
 * unset ServerTimeStampUTC is DateTime.MinValue. Nothing here keeps NumberOfUnsynchronizedRows at
 * or below TotalNumberOfRows.
 */
namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
    using System;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public class SynchronizationStatisticsDTO
    {
        [DataMember]
        public DateTime ServerTimeStampUTC { get; set; }

        [DataMember]
        public ObjectType ObjectType { get; set; }

        [DataMember]
        public int TotalNumberOfRows { get; set; }

        [DataMember]
        public int NumberOfUnsynchronizedRows { get; set; }

        [DataMember]
        public DateTime? LastModificationUtcByNonTechnicalUser { get; set; }

        [DataMember]
        public DateTime? LastModificationUtcByTechnialUser { get; set; }

        [DataMember]
        public DateTime? LastSynchronizationUtc { get; set; }
    }
}
