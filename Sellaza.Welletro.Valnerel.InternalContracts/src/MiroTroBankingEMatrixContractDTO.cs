namespace Sellaza.Welletro.Valnerel.InternalContracts
{
    using System;
    using System.Runtime.Serialization;
    using Sellaza.Welletro.Valnerel.DataContracts;

    /// <summary>
    /// E-Matrix variant of Sellaza e-banking: a password plus a cross-off list reference.
    /// </summary>
    [DataContract]
    public class MiroTroBankingEMatrixContractDTO : ContractBaseDTO
    {
        [DataMember]
        public string Password { get; set; }
        [DataMember]
        public Guid CrossOffListId { get; set; }

        public MiroTroBankingEMatrixContractDTO()
             : base()
        {
        }

        public MiroTroBankingEMatrixContractDTO(ContractDetailDTO c)
            : base(c)
        {
        }

        public override T Accept<T>(IContractVisitor<T> v)
        {
            // All Sellaza e-banking variants share one handler name, so the visitor tells them
            // apart by overload.
            return v == null ? default(T) : v.HandleMiroTroBanking(this);
        }
    }
}
