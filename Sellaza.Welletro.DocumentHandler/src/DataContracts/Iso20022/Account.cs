using System;
using Enums = Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    /// <summary>
    /// The account information that the account statement is releated to
    /// </summary>
    [Serializable]
    public class Account
    {
        /// <summary>
        /// The International Bank Account Number
        /// </summary>
        public string IBAN { get; set; }

        /// <summary>
        /// Identification in an "other" format
        /// </summary>
        public Identification<string> Other { get; set; }

        /// <summary>
        /// Type of bank account, normal (current) account or loan?
        /// </summary>
        public Enums.CashAccountTypeCode Type { get; set; }

        /// <summary>
        /// The type / name of the Type (loan (lån) or account (konto)?
        /// </summary>
        public string TypeName { get; set; }

        /// <summary>
        /// The currency of the Bank account in ISO 4217 format of 3 uppercase characters / string (ISO 639-2)
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// The name of the Bank account
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The owner of the Bank account
        /// </summary>
        public Party Owner { get; set; }

        /// <summary>
        /// The server of the Bank account
        /// </summary>
        public Agent Servicer { get; set; }

        /// <summary>
        /// The ?. operator keeps a null Other, Owner or Servicer as null instead of throwing.
        /// </summary>
        public Account Clone()
        {
            return new Account
            {
                IBAN = IBAN,
                Other = Other?.Clone(),
                Type = Type,
                TypeName = TypeName,
                Currency = Currency,
                Name = Name,
                Owner = Owner?.Clone(),
                Servicer = Servicer?.Clone()
            };
        }
    }
}
