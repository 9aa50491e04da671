/*
 * Serializable account data contracts, each able to copy itself through Clone.
 * AccountInfoType.Clone creates an empty instance and passes it to the internal Clone(source,
 * target). That method copies the text fields and calls Clone on each nested number and bank-code
 * object, so the copy gets its own nested objects. The small types copy their properties one by
 * one.
 */
using System.Collections.Generic;
using Sellaza.Welletro.Common.Constants;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Ebics
{
    [System.Serializable]
    public class AccountInfoType
    {
        public string Currency { get; set; }

        public string Description { get; set; }

        public string AccountHolder { get; set; }

        public AccountNumberType AccountNumber { get; set; }

        public NationalAccountNumberType NationalAccountNumber { get; set; }
        
        public BankCodeType BankCode { get; set; }

        public NationalBankCodeType NationalBankCode { get; set; }

        public List<string> AllowedOrderTypes { get; set; }

        /// <summary>
        /// Both this and the new instance are non-null, so the two-argument overload always copies.
        /// The result shares no nested number, bank-code or list object with this one.
        /// </summary>
        public AccountInfoType Clone()
        {
            var accInfo = new AccountInfoType();
            this.Clone(this, accInfo);
            return accInfo;
        }

        /// <summary>
        /// Leaves target unchanged if either argument is null. Otherwise scalar fields are
        /// overwritten, and each nested object is replaced by a fresh clone or by null when the
        /// source has none. For example, a source with BankCode null sets target.BankCode to null.
        /// </summary>
        internal void Clone(AccountInfoType source, AccountInfoType target)
        {
            if (source == null)
                return;
            if (target == null)
                return;

            target.Currency = source.Currency;
            target.Description = source.Description;
            target.AccountHolder = source.AccountHolder;
            target.AccountNumber = source.AccountNumber?.Clone();
            target.BankCode = source.BankCode?.Clone();
            target.NationalAccountNumber = source.NationalAccountNumber?.Clone();
            target.NationalBankCode = source.NationalBankCode?.Clone();

            // When the source list is null, the target's AllowedOrderTypes is not touched, so a
            // target that already had a list keeps it. Otherwise the target gets a new list
            // holding the same strings.
            if (source.AllowedOrderTypes != null)
            {
                target.AllowedOrderTypes = new List<string>(source.AllowedOrderTypes);
            }
        }
    }

    [System.Serializable]
    public class AccountNumberType
    {
        public bool International { get; set; }

        public string Value {get; set;}

        public AccountNumberType Clone()
        {
            return new AccountNumberType { International = International, Value = Value };
        }
    }

    [System.Serializable]
    public class BankCodeType
    {
        public string Value { get; set; }

        public bool International { get; set; }

        public string Prefix { get; set; }

        public BankCodeType Clone()
        {
            return new BankCodeType { Value = Value, International = International, Prefix = Prefix };
        }
    }

    [System.Serializable]
    public class DataDigestType
    {
        public string SignatureVersion { get; set; }

        public byte[] Hash { get; set; }
        
        public DataDigestType Clone()
        {
            // Hash is assigned, not copied: the clone and the original refer to the same byte
            // array, so a change to one byte shows in both.
            return new DataDigestType { SignatureVersion = SignatureVersion, Hash = Hash };
        }
    }

    [System.Serializable]
    public class NationalAccountNumberType
    {
        public string Value { get; set; }

        public string Format { get; set; }

        public NationalAccountNumberType Clone()
        {
            return new NationalAccountNumberType { Value = Value, Format = Format };
        }
    }

    [System.Serializable]
    public class NationalBankCodeType
    {
        public string Value { get; set; }

        public string Format { get; set; }
        public string Prefix { get; set; }

        public NationalBankCodeType Clone()
        {
            return new NationalBankCodeType { Value = Value, Format = Format, Prefix = Prefix };
        }
    }
}
