namespace Sellaza.Welletro.Valnerel.InternalContracts
{
    using System.Runtime.Serialization;
    using Sellaza.Welletro.Valnerel.DataContracts;

    /// <summary>
    /// Standard variant of Sellaza e-banking. Besides the base contract it only holds a password.
    /// </summary>
    [DataContract]
    public class MiroTroBankingStandardContractDTO : ContractBaseDTO
    {
        [DataMember]
        public string Password { get; set; }

        public MiroTroBankingStandardContractDTO()
             : base()
        {
        }

        public MiroTroBankingStandardContractDTO(ContractDetailDTO c)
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
