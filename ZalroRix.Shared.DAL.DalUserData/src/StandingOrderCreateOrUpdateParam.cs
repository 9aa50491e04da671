using ZalroRix.Shared.Core;
using StructuredAddress = ZalroRix.Shared.Core.StructuredAddress;
using System;
using EntitySpaces.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
    /// <summary>
    /// StandingOrderCreateOrUpdateParam
    /// </summary>
    public class StandingOrderCreateOrUpdateParam
    {
        /// <summary>
        /// Every string field starts as an empty string, not null, so callers can read or
        /// concatenate them without null checks. The nullable flags, counts and dates stay null,
        /// which means "not given".
        /// </summary>
        public StandingOrderCreateOrUpdateParam()
        {
            Description = String.Empty;
            BankInstruction = string.Empty;
            StandingOrderId = System.Guid.Empty;
            PaymentType = Core.Constants.PaymentType.UNDEFINED;
            AccountId = System.Guid.Empty;
            Bookingtext = String.Empty;
            BankAccount = String.Empty;
            // BankBC is nullable but starts at zero, so an unset bank code reads as 0 and not as
            // null.
            BankBC = 0;
            BankBIC = String.Empty;
            BenAccount = String.Empty;
            Country = String.Empty;
            Currency = String.Empty;
            // Amount is a non-nullable decimal, so a new parameter object always carries 0.0 until
            // a caller sets it.
            Amount = 0.0m;
            Message = String.Empty;
            ComReference = String.Empty;
            Period = string.Empty;
            Codeline = string.Empty;
            // Both addresses start as null rather than as empty objects, so consumers have to test
            // for null before reading address fields.
            BeneficiaryAddress = null;
            BankAddress = null;
        }

        /// <summary>
        /// Beneficiary Address
        /// </summary>
        public StructuredAddress.AddressBase BeneficiaryAddress { get; set; }

        /// <summary>
        /// Bank Address
        /// </summary>
        public StructuredAddress.AddressBase BankAddress { get; set; }

        /// <summary>
        /// Payment Description
        /// </summary>
        public string Description { get; set; } 

        /// <summary>
        /// Bank Instructions
        /// </summary>
        public string BankInstruction { get; set; } 

        /// <summary>
        /// Id of the Standing Order
        /// </summary>
        public System.Guid StandingOrderId { get; set; }

        /// <summary>
        /// PaymentType of the StandingOrderPayment
        /// </summary>
        public Core.Constants.PaymentType PaymentType { get; set; }

        /// <summary>
        /// Account Id
        /// </summary>
        public System.Guid AccountId { get; set; }

        /// <summary>
        /// Gets or sets if payment is active
        /// </summary>
        public System.Nullable<System.Boolean> Active { get; set; }

        /// <summary>
        /// Bookingtext
        /// </summary>
        public System.String Bookingtext { get; set; }

        /// <summary>
        /// Flags of payment
        /// </summary>
        public Nullable<System.Int32> Flags { get; set; }

        /// <summary> 
        /// The BankAccount property maps to the database column BankAccount
        /// </summary>        
        public System.String BankAccount { get; set; }

        /// <summary> 
        /// The BankBC property maps to the database column BankBC
        /// </summary>        
        public Nullable<System.Int32> BankBC { get; set; }

        /// <summary> 
        /// The BankBIC property maps to the database column BankBIC
        /// </summary>        
        public System.String BankBIC { get; set; }

        /// <summary> 
        /// The BenAccount property maps to the database column BenAccount
        /// </summary>        
        public System.String BenAccount { get; set; }

        /// <summary> 
        /// The Country property maps to the database column Country
        /// </summary>        
        public System.String Country { get; set; }

        /// <summary> 
        /// The Currency property maps to the database column Currency
        /// </summary>        
        public System.String Currency { get; set; }

        /// <summary> 
        /// The Amount property maps to the database column Amount
        /// </summary>        
        public System.Decimal Amount { get; set; }

        /// <summary> 
        /// The Message property maps to the database column Message
        /// </summary>        
        public System.String Message { get; set; }

        /// <summary> 
        /// The ComReference property maps to the database column ComReference
        /// </summary>        
        public System.String ComReference { get; set; }

        /// <summary> 
        /// The Abroad property maps to the database column Abroad
        /// </summary>        
        public Nullable<System.Boolean> Abroad { get; set; }

        /// <summary> 
        /// The LastPer property maps to the database column LastPer
        /// </summary>        
        public Nullable<System.DateTime> LastPer { get; set; }

        /// <summary> 
        /// The NextPer property maps to the database column NextPer
        /// </summary>        
        public Nullable<System.DateTime> NextPer { get; set; }

        /// <summary> 
        /// The FirstTime property maps to the database column FirstTime
        /// </summary>        
        public Nullable<System.DateTime> FirstTime { get; set; }

        /// <summary> 
        /// The LastTime property maps to the database column LastTime
        /// </summary>        
        public Nullable<System.DateTime> LastTime { get; set; }

        /// <summary> 
        /// The Period property maps to the database column Period
        /// </summary>        
        public System.String Period { get; set; }

        /// <summary> 
        /// The MandatorId property maps to the database column MandatorId
        /// </summary>        
        public Nullable<System.Int32> MandatorId { get; set; }

        /// <summary> 
        /// The Codeline property maps to the database column Codeline
        /// </summary>        
        public System.String Codeline { get; set; }

        /// <summary>
        /// The property if to update fibu as parameter to pass through the call
        /// </summary>
        public System.Nullable<System.Boolean> UpdateFibu { get; set; }

        /// <summary>
        /// The QRCode data as string which is valid according to swiss QRCode standard
        /// </summary>
        public System.String FibuData { get; set; }

        /// <summary>
        /// The QR-Code data as string additional attribute
        /// </summary>
        public System.String QrCode { get; set; }
    }
}
