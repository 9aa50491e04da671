/*
 * Carries the values used to create or update a beneficiary: payment type, account and bank data,
 * free-text address lines and optional structured addresses. The constructor presets every string
 * to empty, the bank clearing number to 0, the flags to None, and the nullable and address members
 * to null, so readers can use the strings without null checks.
 */
using System;
using ZalroRix.Shared.Core;
using static ZalroRix.Shared.Core.Constants;
using ZalroRix.Shared.Core.StructuredAddress;

namespace ZalroRix.Shared.DAL.DalUserData
{
    public class BeneficiaryCreateOrUpdateParam
    {
        public BeneficiaryCreateOrUpdateParam()
        {
            BenAccount = String.Empty;
            BankAccount = String.Empty;
            BankBC = 0;
            Currency = String.Empty;
            CategoryId = null;
            Date = null;
            Bookingtext = String.Empty;
            ComReference = String.Empty;
            BenAddr1 = String.Empty;
            BenAddr2 = String.Empty;
            BenAddr3 = String.Empty;
            BenAddr4 = String.Empty;
            Country = String.Empty;
            BankAddr1 = String.Empty;
            BankAddr2 = String.Empty;
            BankAddr3 = String.Empty;
            BankAddr4 = String.Empty;
            BankBIC = String.Empty;
            FedWire = String.Empty;
            Flags = PaymentFlag.None;
            BankInstruction = String.Empty;
            FibuAccount = String.Empty;
            BeneficiaryAddress = null;
            BankAddress = null;
        }

        /// <summary>
        /// Not set in the constructor, so it starts at the enum's default zero value unless a
        /// caller assigns it.
        /// </summary>
        public PaymentType PaymentType { get; set; }
        public String BenAccount { get; set; }
        public String BankAccount { get; set; }
        public int BankBC { get; set; }
        public String Currency { get; set; }
        /// <summary>
        /// Both this and Date are nullable and start null, so consumers must handle the case where
        /// no value was given.
        /// </summary>
        public Guid? CategoryId { get; set; }
        public DateTime? Date { get; set; }
        public String Bookingtext { get; set; }
        public String ComReference { get; set; }

        public String BenAddr1 { get; set; }
        public String BenAddr2 { get; set; }
        public String BenAddr3 { get; set; }
        public String BenAddr4 { get; set; }
        public String Country { get; set; }

        public String BankAddr1 { get; set; }
        public String BankAddr2 { get; set; }
        public String BankAddr3 { get; set; }
        public String BankAddr4 { get; set; }

        public String BankBIC { get; set; }
        public String FedWire { get; set; }
        public PaymentFlag Flags { get; set; }
        public String BankInstruction { get; set; }

        public String FibuAccount { get; set; }
        /// <summary>
        /// The structured address objects start null, while the flat BenAddr and BankAddr lines
        /// start empty.
        /// </summary>
        public AddressBase BeneficiaryAddress { get; set; }
        public AddressBase BankAddress { get; set; }
    }
}
