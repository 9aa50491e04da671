/*
 * Mbsip channel contract with host, port, server id, user credentials, and a disposer account with
 * its password. Accept calls HandleMbsip, or gives default(T) for a null visitor.
 */
namespace Sellaza.Welletro.Valnerel.InternalContracts
{
    using System.Runtime.Serialization;
    using Sellaza.Welletro.Valnerel.DataContracts;

    [DataContract]
    public class MbsipContractDTO : ContractBaseDTO
    {
        [DataMember]
        public string Host { get; set; }

        [DataMember]
        public uint Port { get; set; }

        [DataMember]
        public string ServerId { get; set; }

        [DataMember]
        public string UserId { get; set; }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public string DisposerAccountId { get; set; }

        [DataMember]
        public string DisposerPassword { get; set; }

        public MbsipContractDTO()
             : base()
        {
            
        }

        public MbsipContractDTO(ContractDetailDTO c)
            : base(c)
        {
        }

        public override T Accept<T>(IContractVisitor<T> v)
        {
            return v == null ? default(T) : v.HandleMbsip(this);
        }

        public override string GetUniqueNumber()
        {
            // The key is the server id, then "#", then the user id and disposer account id joined
            // with no separator. Example: ServerId "S1", UserId "u" and DisposerAccountId "42"
            // give "S1#u42". Null parts become empty text.
            return string.Format("{0}#{1}{2}", this.ServerId, this.UserId, this.DisposerAccountId);
        }
    }
}
