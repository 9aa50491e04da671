namespace Sellaza.Welletro.Valnerel.InternalContracts
{
    using System.Runtime.Serialization;
    using Sellaza.Welletro.Valnerel.DataContracts;

    /// <summary>
    /// Alsaria channel contract. Besides the base contract it only holds a password.
    /// </summary>
    [DataContract]
    public class AlsariaContractDTO : ContractBaseDTO
    {
        [DataMember]
        public string Password { get; set; }

        public AlsariaContractDTO()
             : base()
        {
        }

        public AlsariaContractDTO(ContractDetailDTO c)
            : base(c)
        {
        }

        public override T Accept<T>(IContractVisitor<T> v)
        {
            // A null visitor yields default(T) instead of throwing.
            return v == null ? default(T) : v.HandleAlsaria(this);
        }
    }
}
