/*
 * InterSys channel contract. It holds key and parameter file references, a parameter string,
 * initial and current passwords, the client key pair, three bank public key strings and
 * initialization data. It keeps the base unique number and dispatches to HandleInterSys, giving
 * default(T) for a null visitor.
 */
namespace Sellaza.Welletro.Valnerel.InternalContracts
{
    using System;
    using System.Runtime.Serialization;
    using Sellaza.Welletro.Valnerel.DataContracts;

    [DataContract]
    public class InterSysContractDTO : ContractBaseDTO
    {
        [DataMember]
        public Guid KeyFileId { get; set; }

        [DataMember]
        public Guid ParamFileId { get; set; }

        [DataMember]
        public string Parameter { get; set; }

        [DataMember]
        public string InitialPassword { get; set; }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public string ClientPrivateKey { get; set; }

        [DataMember]
        public string ClientPublicKey { get; set; }

        [DataMember]
        public string BankPublicKey512 { get; set; }

        [DataMember]
        public string BankPublicKey1024 { get; set; }

        [DataMember]
        public string BankPublicKey2048 { get; set; }

        /// <summary>
        /// The constructors set neither the batch reference nor the semaphore value, so a new
        /// contract starts with Guid.Empty and null.
        /// </summary>
        [DataMember]
        public Guid InitBatchId { get; set; }

        [DataMember]
        public string InitSemaphore { get; set; }

        public InterSysContractDTO()
             : base()
        {
        }

        public InterSysContractDTO(ContractDetailDTO c)
            : base(c)
        {
        }

        public override T Accept<T>(IContractVisitor<T> v)
        {
            return v == null ? default(T) : v.HandleInterSys(this);
        }
    }
}
