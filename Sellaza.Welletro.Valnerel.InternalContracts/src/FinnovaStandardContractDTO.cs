/*
 * Finnova standard contract: the base contract plus a password. It calls HandleFinnova like the
 * soft-certificate variant, leaving overload resolution to pick the handler, and returns
 * default(T) for a null visitor.
 */
namespace Sellaza.Welletro.Valnerel.InternalContracts
{
    using System.Runtime.Serialization;
    using Sellaza.Welletro.Valnerel.DataContracts;

    [DataContract]
    public class FinnovaStandardContractDTO : ContractBaseDTO
    {
        [DataMember]
        public string Password { get; set; }

        public FinnovaStandardContractDTO()
             : base()
        {
        }

        public FinnovaStandardContractDTO(ContractDetailDTO c)
            : base(c)
        {
        }

        public override T Accept<T>(IContractVisitor<T> v)
        {
            return v == null ? default(T) : v.HandleFinnova(this);
        }
    }
}
