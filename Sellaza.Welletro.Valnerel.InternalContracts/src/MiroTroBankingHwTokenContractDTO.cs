namespace Sellaza.Welletro.Valnerel.InternalContracts
{
    using System.Runtime.Serialization;
    using Sellaza.Welletro.Valnerel.DataContracts;

    /// <summary>
    /// Hardware-token variant of Sellaza e-banking. It adds no serialized members of its own.
    /// </summary>
    [DataContract]
    public class MiroTroBankingHwTokenContractDTO : ContractBaseDTO
    {
        public MiroTroBankingHwTokenContractDTO()
             : base()
        {
        }

        public MiroTroBankingHwTokenContractDTO(ContractDetailDTO c)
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
