/*
 * Certificate-based Ebics contract. For each of the authentication, encryption and signature keys
 * it keeps public and private certificate ids, the private certificate's password, an AuthBazooga,
 * CryptoBazooga or SignBazooga string, and the certificate bytes. Connection and key-state data
 * come from EbicsBaseContractDTO.
 */
namespace Sellaza.Welletro.Valnerel.InternalContracts
{
    using System;
    using System.Runtime.Serialization;
    using Sellaza.Welletro.Valnerel.DataContracts;

    [DataContract]
    public class EbicsCertificateContractDTO : EbicsBaseContractDTO
    {
        #region Properties

        [DataMember]
        public Guid AuthPublicCertId { get; set; }

        [DataMember]
        public Guid AuthPrivateCertId { get; set; }

        [DataMember]
        public string AuthPrivateCertPass { get; set; }

        [DataMember]
        public string AuthBazooga { get; set; }

        [DataMember]
        public Guid CryptoPublicCertId { get; set; }

        [DataMember]
        public Guid CryptoPrivateCertId { get; set; }

        [DataMember]
        public string CryptoPrivateCertPass { get; set; }

        [DataMember]
        public string CryptoBazooga { get; set; }

        [DataMember]
        public Guid SignPublicCertId { get; set; }

        [DataMember]
        public Guid SignPrivateCertId { get; set; }

        [DataMember]
        public string SignPrivateCertPass { get; set; }

        [DataMember]
        public string SignBazooga { get; set; }

        /// <summary>
        /// The certificate contents travel inside the contract itself. DataContractSerializer
        /// writes each byte array as base64 text, so ToString output grows with them.
        /// </summary>
        [DataMember]
        public byte[] AuthPublicCertContent { get; set; }

        [DataMember]
        public byte[] AuthPrivateCertContent { get; set; }

        [DataMember]
        public byte[] CryptoPublicCertContent { get; set; }

        [DataMember]
        public byte[] CryptoPrivateCertContent { get; set; }

        [DataMember]
        public byte[] SignPublicCertContent { get; set; }

        [DataMember]
        public byte[] SignPrivateCertContent { get; set; }

        #endregion Properties

        #region Constructors

        public EbicsCertificateContractDTO()
             : base()
        {
        }

        public EbicsCertificateContractDTO(ContractDetailDTO c, string hostId)
            : base(c, hostId)
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Shares the HandleEbics name with EbicsStandardContractDTO, so the visitor tells the two
        /// apart by overload. A null visitor gives default(T).
        /// </summary>
        public override T Accept<T>(IContractVisitor<T> v)
        {
            return v == null ? default(T) : v.HandleEbics(this);
        }

        #endregion Methods
    }
}
