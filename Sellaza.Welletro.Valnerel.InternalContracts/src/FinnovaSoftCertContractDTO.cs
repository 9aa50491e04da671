/*
 * Finnova soft-certificate contract: a certificate file reference, its password and an account
 * password.
 */
namespace Sellaza.Welletro.Valnerel.InternalContracts
{
    using System;
    using System.Runtime.Serialization;
    using Sellaza.Welletro.Valnerel.DataContracts;

    [DataContract]
    public class FinnovaSoftCertContractDTO : ContractBaseDTO
    {
        [DataMember]
        public Guid CertificateFileId { get; set; }

        [DataMember]
        public string CertificatePass { get; set; }

        [DataMember]
        public string Password { get; set; }

        public FinnovaSoftCertContractDTO()
             : base()
        {
        }

        public FinnovaSoftCertContractDTO(ContractDetailDTO c)
            : base(c)
        {
        }

        public override T Accept<T>(IContractVisitor<T> v)
        {
            // Calls the same HandleFinnova name as FinnovaStandardContractDTO, so the visitor
            // separates the two by overload. A null visitor gives default(T).
            return v == null ? default(T) : v.HandleFinnova(this);
        }
    }
}
