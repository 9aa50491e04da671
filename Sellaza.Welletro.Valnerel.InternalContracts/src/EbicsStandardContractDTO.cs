/*
 * Ebics contract that stores client key pairs as strings for authentication, encryption and
 * signature, on top of EbicsBaseContractDTO.
 */
namespace Sellaza.Welletro.Valnerel.InternalContracts
{
    using System.Runtime.Serialization;
    using Sellaza.Welletro.Valnerel.DataContracts;

    [DataContract]
    public class EbicsStandardContractDTO : EbicsBaseContractDTO
    {
        #region Properties

        /// <summary>
        /// FromString moves these six members to the end of old EbicsContractDTO XML. Their
        /// alphabetical order here is the order in which the serializer reads them.
        /// </summary>
        [DataMember]
        public string AuthClientPrivateKey { get; set; }

        [DataMember]
        public string AuthClientPublicKey { get; set; }

        [DataMember]
        public string CryptoClientPrivateKey { get; set; }

        [DataMember]
        public string CryptoClientPublicKey { get; set; }

        [DataMember]
        public string SignClientPrivateKey { get; set; }

        [DataMember]
        public string SignClientPublicKey { get; set; }

        #endregion Properties

        #region Constructors

        public EbicsStandardContractDTO()
             : base()
        {
        }

        public EbicsStandardContractDTO(ContractDetailDTO c, string hostId)
            : base(c, hostId)
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Makes the same HandleEbics call as the certificate variant, and overload resolution
        /// picks the handler.
        /// </summary>
        public override T Accept<T>(IContractVisitor<T> v)
        {
            return v == null ? default(T) : v.HandleEbics(this);
        }

        #endregion Methods
    }
}
