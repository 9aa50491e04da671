/*
 * EFinance contract with user id, password, customer kind and login method. Accept calls
 * HandleEFinance, and the unique number combines the contract number with the user id.
 */
namespace Sellaza.Welletro.Valnerel.InternalContracts
{
    using System.Runtime.Serialization;
    using Sellaza.Welletro.Valnerel.DataContracts;

    [DataContract]
    public class EFinanceContractDTO : ContractBaseDTO
    {
        [DataMember]
        public string UserId { get; set; }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public bool IsPrivateCustomer { get; set; }

        [DataMember]
        public EFinanceLogin Login { get; set; }


        /// <summary>
        /// Both constructors default IsPrivateCustomer to true. Deserialization skips constructors,
        /// so an object that was read takes this value from the XML instead.
        /// </summary>
        public EFinanceContractDTO()
        {
            this.IsPrivateCustomer = true;
        }

        public EFinanceContractDTO(ContractDetailDTO c)
            : base(c)
        {
            this.IsPrivateCustomer = true;
        }

        public override string GetUniqueNumber()
        {
            // Example: Number "123" with UserId "ab" gives "123#ab", while a null or blank UserId
            // gives just "123".
            return string.IsNullOrWhiteSpace(this.UserId) ? this.Contract.Number : string.Format("{0}#{1}", this.Contract.Number, this.UserId);
        }

        /// <summary>
        /// Login is never set by a constructor, so a new contract starts at the first member,
        /// LoginAsk.
        /// </summary>
        public enum EFinanceLogin
        {
            LoginAsk,
            LoginPostFinanceId,
            LoginMobileId
        }

        public override T Accept<T>(IContractVisitor<T> v)
        {
            return v == null ? default(T) : v.HandleEFinance(this);
        }
    }
}
