/*
 * Reports a server UTC timestamp together with a total row count and an unsynchronized row count.
 * Both counts are plain ints with no range limits.
 */
using System.Runtime.Serialization;
using System;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization
{
    [DataContract(Namespace = "Sellaza.Welletro.Nax")]
    public class MemberStatisticsDto
    {
        [DataMember]
        public DateTime ServerTimeStampUtc { get; set; }

        [DataMember]
        public int TotalNumberOfRows { get; set; }

        [DataMember]
        public int NumberOfUnsynchronizedRows { get; set; }
    }
}
