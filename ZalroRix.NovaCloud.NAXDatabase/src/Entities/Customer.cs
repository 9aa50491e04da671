using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZalroRix.NovaCloud.NAXDatabase.Entities
{
    /// <summary>
    /// Member record kept in the Access database; the short upper-case property names double as
    /// column names, so renaming one changes the mapping.
    /// </summary>
    public class Customer : AccessDbEntityBase<Customer>
    {
        /// <summary>
        /// The DSN_ properties hold plain integer links to other tables and carry no foreign key
        /// constraints here, so nothing stops a dangling value.
        /// </summary>
        public Int32? DSN_CustomerTitle { get; set; }
        public Int32? DSN_MemberType { get; set; }
        public Int32? DSN_MemberTypeEx { get; set; }
        public Int32? DSN_MemberChef { get; set; }
        public Int32? MEM { get; set; }    //Memebernumber
        public Int16? TIT { get; set; }    //Salution
        [MaxLength(50)]
        public string LN { get; set; }     //LastName
        [MaxLength(50)]
        public string LNZ { get; set; }    //LastnameAdd
        [MaxLength(50)]
        public string FN { get; set; }     //FirstName
        [MaxLength(50)]
        public string AD1 { get; set; }    //Street
        [MaxLength(50)]
        public string AD2 { get; set; }    //Add1
        [MaxLength(50)]
        public string AD3 { get; set; }    //Add2
        [MaxLength(50)]
        public string AD4 { get; set; }    //Country
        [MaxLength(8)]
        public string ZIP { get; set; }    //Postalcode
        [MaxLength(50)]
        public string CTY { get; set; }    //City
        [MaxLength(50)]
        public string CNT { get; set; }    //Countrycode
        [MaxLength(20)]
        public string TLP { get; set; }    //Phone private
        [MaxLength(20)]
        public string TLG { get; set; }    //Phone business
        [MaxLength(20)]
        public string FAX { get; set; }    //Fax
        [MaxLength(50)]
        public string EML { get; set; }    //Email
        [MaxLength(80)]
        public string HPG { get; set; }    //Internet
        [MaxLength(250)]
        public string COM { get; set; }    //Comments
        public Boolean? COZ { get; set; }  //PrintComment
        [MaxLength(11)]
        public string DEB { get; set; }    //NAVCustomer No
        public Int16? ZFR { get; set; }    //NoReminder
        public Int16? LAN { get; set; }    //Language
        public Int16? SEX { get; set; }    //Sex
        /// <summary>
        /// An empty string is allowed, and so is exactly 4, 6 or 8 digits; 5 or 7 digits fail
        /// validation.
        /// </summary>
        [RegularExpression(@"^(\d{4}|\d{6}|\d{8})?$", ErrorMessage = "Invalid BirthDate")]
        [MaxLength(50)]
        public string BIR { get; set; }    //Birthdate
        /// <summary>
        /// Not mapped, so this only converts ENT and adds no column. The setter always writes 8
        /// characters through the base ToString.
        /// </summary>
        [NotMapped]
        public DateTime ENTAsDate
        {
            // Reads through the base Parse, so an empty or 4 or 6 digit ENT yields whatever that
            // method returns for it.
            get { return Parse(ENT); }
            set { ENT = ToString(value, 8); }
        }
        /// <summary>
        /// The same pattern as BIR; anything written through ENTAsDate must still match it.
        /// </summary>
        [RegularExpression(@"^(\d{4}|\d{6}|\d{8})?$", ErrorMessage = "Invalid EntryDate")]
        [MaxLength(50)]
        public string ENT { get; set; }    //EntryDate
        [RegularExpression(@"^(\d{4}|\d{6}|\d{8})?$", ErrorMessage = "Invalid QuitDate")]
        [MaxLength(50)]
        public string QUI { get; set; }    //QuitDate
        /// <summary>
        /// The six function links are fixed slots, not a collection, so adding a seventh needs a
        /// new column.
        /// </summary>
        public Int32? DSN_FU1 { get; set; }    //Link Functions
        public Int32? DSN_FU2 { get; set; }    //Link Functions
        public Int32? DSN_FU3 { get; set; }    //Link Functions
        public Int32? DSN_FU4 { get; set; }    //Link Functions
        public Int32? DSN_FU5 { get; set; }    //Link Functions
        public Int32? DSN_FU6 { get; set; }    //Link Functions
        public Boolean? OPYN01 { get; set; }   //Options
        public Boolean? OPYN02 { get; set; }   //Options
        public Boolean? OPYN03 { get; set; }   //Options
        public Boolean? OPYN04 { get; set; }   //Options
        [MaxLength(32)]
        public string OPTXT01 { get; set; }   //Options
        [MaxLength(32)]
        public string OPTXT02 { get; set; }   //Options
        [MaxLength(32)]
        public string OPTXT03 { get; set; }   //Options
        [MaxLength(32)]
        public string OPTXT04 { get; set; }   //Options
        /// <summary>
        /// The six cost links are fixed slots like the function links.
        /// </summary>
        public Int32? DSN_CO1 { get; set; }    //Link Costs
        public Int32? DSN_CO2 { get; set; }    //Link Costs
        public Int32? DSN_CO3 { get; set; }    //Link Costs
        public Int32? DSN_CO4 { get; set; }    //Link Costs
        public Int32? DSN_CO5 { get; set; }    //Link Costs
        public Int32? DSN_CO6 { get; set; }    //Link Costs
        [MaxLength(12)]
        public string VRB { get; set; }    //VeraNo
        [MaxLength(32)]
        public string MOB { get; set; }    //Mobile
        /// <summary>
        /// The ranges stated for DDJ, DDS and DDE are not enforced by any attribute here.
        /// </summary>
        public Int16? DDJ { get; set; }    //Direct Debit Day of the Year, from 1 to 365, formerly 'DirectDebitYear'
        public Int16? DDS { get; set; }    //Direct Debit Day of the Semester, from 1 to 180, formerly 'DirectDebitSemester'
        public Int16? DDE { get; set; }    //Direct Debit Day of the Month, from 1 to 31, formerly 'DirectDebitDay'
        public Boolean? BLG { get; set; }  //Blocked
        [MaxLength(11)]
        public string KTO { get; set; }    //DebitAccount
        [MaxLength(10)]
        public string RS1 { get; set; }    //Reserved
        public Double? RS2 { get; set; }   //ReserveValue
        public Boolean? RS3 { get; set; }  //ReserveFlag
        [MaxLength(50)]
        public string RS4 { get; set; }    //ReserveString
        public Boolean? NOWERBUNG { get; set; } //NoAdvertising
        public Boolean? OPYN05 { get; set; }     //Options
        public Boolean? OPYN06 { get; set; }     //Options
        public Boolean? OPYN07 { get; set; }     //Options
        public Boolean? OPYN08 { get; set; }     //Options
        public Boolean? OPYN09 { get; set; }     //Options
        public Boolean? OPYN10 { get; set; }     //Options
        [MaxLength(32)]
        public string OPTXT05 { get; set; }  //Options
        [MaxLength(32)]
        public string OPTXT06 { get; set; }  //Options
        [MaxLength(32)]
        public string OPTXT07 { get; set; }  //Options
        [MaxLength(32)]
        public string OPTXT08 { get; set; }  //Options
        [MaxLength(32)]
        public string OPTXT09 { get; set; }  //Options
        [MaxLength(32)]
        public string OPTXT10 { get; set; }  //Options
        [MaxLength(50)]
        public string FIRMA { get; set; }      //Organisation
        public Boolean? BILLPNSLIP { get; set; }     //Print PVBill
        public Boolean? BILLBPSLIP { get; set; }     //Print BPBill
        [MaxLength(32)]
        public string BILLPNDETAIL { get; set; }  //Print PVBill Details
        [MaxLength(32)]
        public string BILLBPDETAIL { get; set; }  //Print BPBill Details
        [MaxLength(32)]
        public string BILLPAYID { get; set; }     //Identification code for invoice administration
        [MaxLength(32)]
        public string BILLYBDETAIL { get; set; }  //Print YBBill Details
        public Boolean? BILLYBSLIP { get; set; } //Print YBBill
    }
}
