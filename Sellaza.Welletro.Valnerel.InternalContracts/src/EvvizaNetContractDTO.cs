namespace Sellaza.Welletro.Valnerel.InternalContracts
{
    using System.Runtime.Serialization;
    using Sellaza.Welletro.Valnerel.DataContracts;

    /// <summary>
    /// EvvizaNet channel contract. Besides the base contract it only holds a password.
    /// </summary>
    [DataContract]
    public class EvvizaNetContractDTO : ContractBaseDTO
    {
        [DataMember]
        public string Password { get; set; }

        public EvvizaNetContractDTO()
             : base()
        {
        }

        public EvvizaNetContractDTO(ContractDetailDTO c)
            : base(c)
        {
        }

        public override T Accept<T>(IContractVisitor<T> v)
        {
            // A null visitor yields default(T) instead of throwing.
            return v == null ? default(T) : v.HandleEvvizaNet(this);
        }
    }
}
