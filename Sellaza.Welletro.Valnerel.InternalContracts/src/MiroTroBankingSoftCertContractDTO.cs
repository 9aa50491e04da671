namespace Sellaza.Welletro.Valnerel.InternalContracts
{
    using System;
    using System.Runtime.Serialization;
    using Sellaza.Welletro.Valnerel.DataContracts;

    /// <summary>
    /// Soft-certificate variant of Sellaza e-banking, with certificate file and password, two
    /// codes and an initial password.
    /// </summary>
    [DataContract]
    public class MiroTroBankingSoftCertContractDTO : ContractBaseDTO
    {
        [DataMember]
        public Guid CertificateFileId { get; set; }
        [DataMember]
        public string CertificatePass { get; set; }
        [DataMember]
        public string CodeA { get; set; }
        [DataMember]
        public string CodeB { get; set; }
        [DataMember]
        public string InitialPassword { get; set; }
        [DataMember]
        public string Password { get; set; }

        public MiroTroBankingSoftCertContractDTO()
             : base()
        {
        }

        public MiroTroBankingSoftCertContractDTO(ContractDetailDTO c)
            : base(c)
        {
        }

        public override T Accept<T>(IContractVisitor<T> v)
        {
            // Dispatches to the same handler name as the other Sellaza e-banking variants.
            return v == null ? default(T) : v.HandleMiroTroBanking(this);
        }
    }
}
