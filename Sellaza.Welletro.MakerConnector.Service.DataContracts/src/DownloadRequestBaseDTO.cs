using System;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
    /// <summary>
    /// Shared paging request. Pages are read with Skip and Take inside the ModifiedSinceUtc to
    /// ModifiedUntilUtc window for one mandator.
    /// </summary>
    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public class DownloadRequestBaseDTO
    {
        /// <summary>
        /// Page size used when the caller does not set Take.
        /// </summary>
        public static readonly int DEFAULT_TAKE = 100;

        /// <summary>
        /// Protected, so only the typed request subclasses can be created, each with its matching
        /// ObjectType.
        /// </summary>
        protected DownloadRequestBaseDTO(ObjectType type)
        {
            this.ObjectType = type;
            // The default lower bound reaches back to the start of 2018, so a first sync without a
            // stored timestamp fetches everything since then.
            this.ModifiedSinceUtc = new DateTime(2018, 1, 1).ToUniversalTime();
            // The upper bound is fixed when the object is built. Later pages of the same request
            // should reuse it, so records changed meanwhile do not shift the paging.
            this.ModifiedUntilUtc = DateTime.Now.ToUniversalTime();
            // Start at the first record. For example, the third page with the default size uses
            // Skip 200 and Take 100.
            this.Skip = 0;
            this.Take = DEFAULT_TAKE;
        }

        /// <summary>
        /// Gets or sets the option.
        /// </summary>
        /// <value>
        /// The option.
        /// </value>
        [DataMember]
        public SynchronizationOptionCode Option { get; set; }

        /// <summary>
        /// Gets or sets the type of the object.
        /// </summary>
        /// <value>
        /// The type of the object.
        /// </value>
        [DataMember]
        public ObjectType ObjectType { get; set; }

        /// <summary>
        /// Gets or sets the mandator identifier.
        /// </summary>
        /// <value>
        /// The mandator identifier.
        /// </value>
        [DataMember]
        public Guid MandatorId { get; set; }

        /// <summary>
        /// Gets or sets the modified since GMT.
        /// </summary>
        /// <value>
        /// The modified since GMT.
        /// </value>
        [DataMember]
        public DateTime ModifiedSinceUtc { get; set; }

        /// <summary>
        /// Gets or sets the modified until GMT.
        /// </summary>
        /// <value>
        /// The modified until GMT.
        /// </value>
        [DataMember]
        public DateTime ModifiedUntilUtc { get; set; }

        /// <summary>
        /// Gets or sets the skip.
        /// </summary>
        /// <value>
        /// The skip value.
        /// </value>
        [DataMember]
        public int Skip { get; set; }

        /// <summary>
        /// Gets or sets the take.
        /// </summary>
        /// <value>
        /// The take value.
        /// </value>
        [DataMember]
        public int Take { get; set; }
    }
}
