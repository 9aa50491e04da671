/*
 * Dispatches TORLEVEX contracts to HandleTORLEVEX, returning default(T) when no visitor is given.
 * The unique number is inherited, so it is the base contract number and needs Contract to be set.
 */
namespace Sellaza.Welletro.Valnerel.InternalContracts
{
    using System.Runtime.Serialization;
    using Sellaza.Welletro.Valnerel.DataContracts;

    /// <summary>
    /// TORLEVEX channel contract holding a password, a secret key and a device id.
    /// </summary>
    [DataContract]
    public class TORLEVEXContractDTO : ContractBaseDTO
    {
        [DataMember]
        public string Password { get; set; }

        /// <summary>
        /// Stored and serialized as plain strings, like the password and device id.
        /// </summary>
        [DataMember]
        public string SecretKey { get; set; }

        [DataMember]
        public string DeviceId { get; set; }

        public TORLEVEXContractDTO()
             : base()
        {
        }

        public TORLEVEXContractDTO(ContractDetailDTO c)
            : base(c)
        {
        }

        public override T Accept<T>(IContractVisitor<T> v)
        {
            return v == null ? default(T) : v.HandleTORLEVEX(this);
        }
    }
}
