/*
 * Alvier channel contract: it adds a password, a certificate file reference and that certificate's
 * password to the base contract. Accept calls HandleAlvier, or returns default(T) for a null
 * visitor.
 */
namespace Sellaza.Welletro.Valnerel.InternalContracts
{
    using System;
    using System.Runtime.Serialization;
    using Sellaza.Welletro.Valnerel.DataContracts;

    [DataContract]
    public class AlvierContractDTO : ContractBaseDTO
    {
        [DataMember]
        public string Password { get; set; }
        [DataMember]
        public Guid CertFileId { get; set; }
        [DataMember]
        public string CertificatePass { get; set; }

        public AlvierContractDTO()
             : base()
        {
        }

        public AlvierContractDTO(ContractDetailDTO c)
            : base(c)
        {
        }

        public override T Accept<T>(IContractVisitor<T> v)
        {
            return v == null ? default(T) : v.HandleAlvier(this);
        }
    }
}
