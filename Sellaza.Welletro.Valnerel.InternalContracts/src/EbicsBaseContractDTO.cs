/*
 * Data shared by the two Ebics contract variants. It holds connection settings, the bank's public
 * keys with their hashes, the version choices, and the progress of key initialization with the
 * outcome of each step. The constructors set the protocol version and the starting state, and the
 * unique number is built from partner and user id. Accept and the storage of client keys are left
 * to the subclasses.
 */
namespace Sellaza.Welletro.Valnerel.InternalContracts
{
    using System;
    using System.Runtime.Serialization;
    using Sellaza.Welletro.Valnerel.DataContracts;

    [DataContract]
    public abstract class EbicsBaseContractDTO : ContractBaseDTO
    {
        #region Properties

        [DataMember]
        public EbicsVersionDTO EbicsVersion { get; set; }

        [DataMember]
        public string Url { get; set; }

        [DataMember]
        public string HostId { get; set; }

        [DataMember]
        public string PartnerId { get; set; }

        [DataMember]
        public string UserId { get; set; }

        [DataMember]
        public AuthenticationVersionDTO AuthVersion { get; set; }

        [DataMember]
        public string AuthBankPublicKey { get; set; }

        [DataMember]
        public string AuthBankPublicKeyHash { get; set; }

        [DataMember]
        public CryptoVersionDTO CryptoVersion { get; set; }

        [DataMember]
        public string CryptoBankPublicKey { get; set; }

        [DataMember]
        public string CryptoBankPublicKeyHash { get; set; }

        [DataMember]
        public SignatureVersionDTO SignVersion { get; set; }

        [DataMember]
        public Guid KeyLetterFileId { get; set; }

        [DataMember]
        public EbicsInitStateDTO InitState { get; set; }

        [DataMember]
        public Guid InitBatchId { get; set; }

        /// <summary>
        /// Each key step (sent, printed, received, accepted) keeps a nullable time, result and
        /// text, so a step with nothing recorded stays null.
        /// </summary>
        [DataMember]
        public DateTime? KeysSentAt { get; set; }

        [DataMember]
        public bool? KeysSentResult { get; set; }

        [DataMember]
        public string KeysSentResultText { get; set; }

        [DataMember]
        public DateTime? KeysPrintedAt { get; set; }

        [DataMember]
        public bool? KeysPrintedResult { get; set; }

        [DataMember]
        public string KeysPrintedResultText { get; set; }

        [DataMember]
        public DateTime? KeysReceivedAt { get; set; }

        [DataMember]
        public bool? KeysReceivedResult { get; set; }

        [DataMember]
        public string KeysReceivedResultText { get; set; }

        [DataMember]
        public DateTime? KeysAcceptedAt { get; set; }

        [DataMember]
        public bool? KeysAcceptedResult { get; set; }

        [DataMember]
        public string KeysAcceptedResultText { get; set; }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// New contracts start at EbicsVersionDTO.Two5 in state KeyGenerated, with no key letter
        /// and no batch. The serializer bypasses constructors, so these defaults never overwrite
        /// values read from XML.
        /// </summary>
        public EbicsBaseContractDTO()
             : base()
        {
            this.EbicsVersion = EbicsVersionDTO.Two5;

            this.KeyLetterFileId = Guid.Empty;
            this.InitState = EbicsInitStateDTO.KeyGenerated;
            this.InitBatchId = Guid.Empty;
        }

        /// <summary>
        /// Sets the same defaults as above, plus the host id supplied by the caller.
        /// </summary>
        public EbicsBaseContractDTO(ContractDetailDTO c, string hostId)
            : base(c)
        {
            this.HostId = hostId;
            this.EbicsVersion = EbicsVersionDTO.Two5;

            this.KeyLetterFileId = Guid.Empty;
            this.InitState = EbicsInitStateDTO.KeyGenerated;
            this.InitBatchId = Guid.Empty;
        }

        #endregion Constructors

        #region Methods

        public override string GetUniqueNumber()
        {
            // Example: PartnerId "P1" with UserId "U7" gives "P1#U7". string.Format writes null as
            // empty text, so if both ids are unset the result is just "#".
            return string.Format("{0}#{1}", this.PartnerId, this.UserId);
        }

        #endregion Methods
    }
}
