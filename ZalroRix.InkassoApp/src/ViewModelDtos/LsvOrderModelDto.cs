/*
 * Holds the fields of a new order as plain settable properties without change notifications,
 * covering the holder's address parts, account data, amounts and message lines.
 */
using ZalroRix.InkassoDatabase.Enums;
using System;

namespace ZalroRix.InkassoApp.ViewModelDtos
{
    /// <summary>
    /// A viewmodel dto to create a new LsvOrder
    /// Has only public get set properties.
    /// </summary>
    public class LsvOrderModelDto : ViewModelDtoBase
    {
        /// <summary>
        /// Each instance gets a fresh Guid unless the caller overwrites it.
        /// </summary>
        public Guid Id { get; set; } = Guid.NewGuid();
        public int OrderNumber { get; set; }
        public Guid? LsvPayerId { get; set; }
        public DateTime DueDate { get; set; }
        public DateTime? Paid { get; set; }
        public string HolderName { get; set; }
        public string HolderStrtNm { get; set; }
        public string HolderBldgNb { get; set; }
        public string HolderPstCd { get; set; }
        public string HolderTwnNm { get; set; }
        public string HolderCtry { get; set; }
        public string Iban { get; set; }
        public string BcNummber { get; set; }
        /// <summary>
        /// Fully qualified, so this is the database project's LSVMethod enum.
        /// </summary>
        public ZalroRix.InkassoDatabase.Enums.LSVMethod LsvMethod { get; set; }
        public string Currency { get; set; }
        public decimal Amount { get; set; }
        /// <summary>
        /// Non-nullable here, unlike CreatedLsvOrderViewModelDto's decimal? AmountPaid, so an unset
        /// value reads as 0.
        /// </summary>
        public decimal AmountPaid { get; set; }
        public string Message1 { get; set; }
        public string Message2 { get; set; }
        public string Message3 { get; set; }
        public string Message4 { get; set; }
        public string AdditionalText { get; set; }
    }
}
