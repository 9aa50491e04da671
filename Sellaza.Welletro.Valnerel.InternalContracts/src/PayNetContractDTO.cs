/*
 * PayNet channel contract: a certificate file reference and its password, plus a user id and a
 * password. Accept calls HandlePayNet, or yields default(T) for a null visitor. The unique number
 * is still the base contract number, not the user id.
 */
namespace Sellaza.Welletro.Valnerel.InternalContracts
{
    using System;
    using System.Runtime.Serialization;
    using Sellaza.Welletro.Valnerel.DataContracts;

    [DataContract]
    public class PayNetContractDTO : ContractBaseDTO
    {
        [DataMember]
        public Guid CertificateFileId { get; set; }

        [DataMember]
        public string CertificatePass { get; set; }

        [DataMember]
        public string UserId { get; set; }

        [DataMember]
        public string Password { get; set; }

        public PayNetContractDTO()
             : base()
        {
        }

        public PayNetContractDTO(ContractDetailDTO c)
            : base(c)
        {
        }

        public override T Accept<T>(IContractVisitor<T> v)
        {
            return v == null ? default(T) : v.HandlePayNet(this);
        }
    }
}
