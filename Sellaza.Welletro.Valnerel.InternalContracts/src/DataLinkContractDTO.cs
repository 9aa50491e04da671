/*
 * DataLink channel contract holding a user id, a certificate file reference and the certificate's
 * password. Accept calls HandleDataLink, or yields default(T) for a null visitor.
 */
namespace Sellaza.Welletro.Valnerel.InternalContracts
{
    using System;
    using System.Runtime.Serialization;
    using Sellaza.Welletro.Valnerel.DataContracts;

    [DataContract]
    public class DataLinkContractDTO : ContractBaseDTO
    {
        public DataLinkContractDTO()
            : base()
        {
        }

        public DataLinkContractDTO(ContractDetailDTO c)
            : base(c)
        {
        }

        [DataMember]
        public string UserId { get; set; }

        [DataMember]
        public Guid CertificateFileId { get; set; }

        [DataMember]
        public string CertificatePass { get; set; }

        /// <summary>
        /// Keys the contract by UserId alone and never touches Contract. It therefore returns null
        /// when no user id is set.
        /// </summary>
        public override string GetUniqueNumber()
        {
            return this.UserId;
        }

        public override T Accept<T>(IContractVisitor<T> v)
        {
            return v == null ? default(T) : v.HandleDataLink(this);
        }
    }
}
