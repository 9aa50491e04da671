using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    /// <summary>
    /// May contain the instructions as unstructured or structured
    /// </summary>
    [Serializable]
    public class PaymentInstruction
    {
        public string Value { get; set; }
        public bool IsStructured { get; set; }

        /// <summary>
        /// Both members are immutable or value types, so a member-wise copy is a full copy.
        /// </summary>
        public PaymentInstruction Clone()
        {
            return new PaymentInstruction
            {
                Value = Value,
                IsStructured = IsStructured
            };
        }
    }
}
