using System;
using System.Collections.Generic;
using System.Linq;
using Sellaza.Welletro.DotNetExtensions;
using Enums = Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class AccountStatement
    {
        /// <summary>
        /// A unique id ref for the account statement, the first one found
        /// </summary>
        public string Id { get; set; }
        
        /// <summary>
        /// A unique id ref for the account statement, the first one found
        /// </summary>
        public string UniqueId { get; set; }

        /// <summary>
        /// Lists all other references (Id) found
        /// </summary>
        public List<string> OtherIds { get; set; }

        public Pagination Pagination { get; set; }
        
        /// <summary>
        /// The electronic sequence number for the Account Statement (Account Statements are numbered in sequence for each day)
        /// </summary>
        public string ElectronicSequenceNumber { get; set; }

        /// <summary>
        /// A sequence number of account statements that is used to verify legal authenticity of the issuing bank
        /// </summary>
        public string LegalSequnceNumber { get; set; }
        
        /// <summary>
        /// The date and time the Account Statement was created
        /// </summary>
        public DateTime CreatedAt { get; set; }

        /// <summary>
        /// FROM and TO date range for the all included transactions in this account statement
        /// </summary>
        public DateTimePeriodDetails FromToDate { get; set; }

        /// <summary>
        /// Marks if a copy of the original account statement
        /// </summary>
        public bool IsCopy { get; set; }

        /// <summary>
        /// Marks if Duplicate (copy of a copy or with the same Id?) account statement
        /// </summary>
        public bool IsDuplicate { get; set; }

        /// <summary>
        /// The acounnt information from this account statement
        /// </summary>
        public Account Acc { get; set; }

        /// <summary>
        /// The asscoiated account information from this account statement
        /// </summary>
        public Account ReleatedAccount { get; set; }

        /// <summary>
        /// A List of different balances for this account (for example: opening balance, book balance, available balance etc)
        /// </summary>
        public List<Balance> Balances { get; set; }

        /// <summary>
        /// (Detail transactions vs (summary aggregation (AckMsg)))
        /// </summary>
        public TransactionsSummary Summary { get; set; }

        public string AddtionalInfo { get; set; }

        public List<Error> ErrorList { get; set; }

        /// <summary>
        /// ErrorList starts empty; Balances and OtherIds start as null.
        /// </summary>
        public AccountStatement()
        {
            ErrorList = new List<Error>();
        }

        /// <summary>
        /// Gets balance object from generic balance type
        /// </summary>
        /// <param name="type">The type of balance</param>
        /// <returns>Balance object</returns>
        public Balance GetBalance(Enums.BalanceTypeCode type)
        {
            if (Balances == null)
            {
                return null;
            }
            
            // Throws if any balance checked before a match has a null Type.
            return Balances.FirstOrDefault(it => it.Type.Code == type);
        }

        /// <summary>
        /// Gets balance object from proprietary balance type
        /// </summary>
        /// <param name="propName">The name of the proprietary balance type</param>
        /// <returns>Balance object</returns>
        public Balance GetBalance(string propName)
        {
            if (Balances == null)
            {
                return null;
            }
            
            return Balances.FirstOrDefault(it => it.Type.Proprietary == propName);
        }

        /// <summary>
        /// OtherIds is copied into a new list, or stays null when the source's is null.
        /// </summary>
        public AccountStatement Clone()
        {
            AccountStatement clone = new AccountStatement();
            clone.UniqueId = UniqueId;
            clone.Id = Id;
            clone.OtherIds = OtherIds == null ? null : new List<string>(OtherIds);
            if (Pagination != null)
            {
                clone.Pagination = Pagination.Clone();
            }

            clone.ElectronicSequenceNumber = ElectronicSequenceNumber;
            clone.LegalSequnceNumber = LegalSequnceNumber;
            clone.CreatedAt = CreatedAt;
            if (FromToDate != null)
            {
                clone.FromToDate = FromToDate.Clone();
            }

            clone.IsCopy = IsCopy;
            clone.IsDuplicate = IsDuplicate;
            if (Acc != null)
            {
                clone.Acc = Acc.Clone();
            }

            if (ReleatedAccount != null)
            {
                clone.ReleatedAccount = ReleatedAccount.Clone();
            }

            if (Balances != null)
            {
                clone.Balances = new List<Balance>();
                Balances.ForEach(x => { clone.Balances.Add(x.Clone()); });
            }

            if (Summary != null)
            {
                clone.Summary = Summary.Clone();
            }

            clone.AddtionalInfo = AddtionalInfo;
            // An empty or null ErrorList leaves the clone with the empty list from its
            // constructor.
            if (ErrorList.HasData())
            {
                clone.ErrorList = new List<Error>();
                ErrorList.ForEach(x => { clone.ErrorList.Add(x.Clone()); });
            }

            return clone;
        }
    }
}
