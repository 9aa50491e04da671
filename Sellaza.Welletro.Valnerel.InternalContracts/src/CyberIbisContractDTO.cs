/*
 * CyberIbis channel contract: the base contract plus a password. Accept calls HandleCyberIbis, or
 * gives default(T) for a null visitor. The unique number is inherited from the base contract.
 */
namespace Sellaza.Welletro.Valnerel.InternalContracts
{
    using System.Runtime.Serialization;
    using Sellaza.Welletro.Valnerel.DataContracts;

    [DataContract]
    public class CyberIbisContractDTO : ContractBaseDTO
    {
        [DataMember]
        public string Password { get; set; }

        public CyberIbisContractDTO()
             : base()
        {
        }

        public CyberIbisContractDTO(ContractDetailDTO c)
            : base(c)
        {
        }

        public override T Accept<T>(IContractVisitor<T> v)
        {
            return v == null ? default(T) : v.HandleCyberIbis(this);
        }
    }
}
