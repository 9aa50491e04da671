/*
 * Defines four contract DTOs, each a ContractBaseDTO subtype that adds its own serialized
 * credential or connection fields. Each overrides Accept to route to its own Handle method on
 * IContractVisitor. A caller holding only a ContractBaseDTO can therefore reach the concrete type
 * and its fields through Accept, without type checks.
 */
using System;
using System.Runtime.Serialization;
using Sellaza.Welletro.Valnerel.DataContracts;

namespace Sellaza.Welletro.Valnerel.InternalContracts
{
    [DataContract]
    public class Sbs5ContractDTO : ContractBaseDTO
    {
        [DataMember]
        public Guid KeyFileMpdId { set; get; }

        [DataMember]
        public Guid KeyFileSecId { set; get; }

        [DataMember]
        public Guid ParamFileId { set; get; }

        [DataMember]
        public string LoginKey { set; get; }

        [DataMember]
        public string UserName { set; get; }

        [DataMember]
        public string Password { set; get; }

        [DataMember]
        public string Rsa1 { set; get; }

        [DataMember]
        public string Rsa2 { set; get; }

        [DataMember]
        public string Url { set; get; }

        [DataMember]
        public string DtaId { set; get; }


        public Sbs5ContractDTO()
        {
        }

        /// <summary>
        /// Passes the detail record to the base constructor only; this subtype's own fields stay at
        /// their defaults and must be set afterwards.
        /// </summary>
        public Sbs5ContractDTO(ContractDetailDTO c) : base(c)
        {
        }

        public override T Accept<T>(IContractVisitor<T> v)
        {
            // A null visitor yields default(T), for example null for a reference result or false
            // for bool, instead of throwing.
            return v != null ? v.HandleSbs5(this) : default(T);
        }
    }

    [DataContract]
    public class SobacoContractDTO : ContractBaseDTO
    {
        [DataMember]
        public string UserId { set; get; }

        [DataMember]
        public string Password { set; get; }


        public SobacoContractDTO()
        {
        }

        public SobacoContractDTO(ContractDetailDTO c) : base(c)
        {
        }

        public override T Accept<T>(IContractVisitor<T> v)
        {
            return v != null ? v.HandleSobaco(this) : default(T);
        }
    }

    /// <summary>
    /// Has no DataMember of its own, so only the base fields and its visitor route set it apart
    /// from the other contracts.
    /// </summary>
    [DataContract]
    public class BriritorOfxContractDTO : ContractBaseDTO
    {
        public BriritorOfxContractDTO()
        {
        }

        public BriritorOfxContractDTO(ContractDetailDTO c) : base(c)
        {
        }

        public override T Accept<T>(IContractVisitor<T> v)
        {
            return v != null ? v.HandleBriritorOfx(this) : default(T);
        }
    }

    [DataContract]
    public class YellowBillContractDTO : ContractBaseDTO
    {
        [DataMember]
        public string UserId { set; get; }

        [DataMember]
        public string Password { set; get; }


        public YellowBillContractDTO()
        {
        }

        public YellowBillContractDTO(ContractDetailDTO c) : base(c)
        {
        }

        public override T Accept<T>(IContractVisitor<T> v)
        {
            return v != null ? v.HandleYellowBill(this) : default(T);
        }
    }
}
