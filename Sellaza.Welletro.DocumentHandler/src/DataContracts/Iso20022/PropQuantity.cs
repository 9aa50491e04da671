using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    /// <summary>
    /// Quantity with a proprietary type text.
    /// </summary>
    [Serializable]
    public class PropQuantity : Quantity
    {
        /// <summary>
        /// Identifies the nature of the quantity in a proprietary form.
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// The base helper copies the quantity fields, then Type is set here.
        /// </summary>
        public new PropQuantity Clone()
        {
            var a = new PropQuantity();
            Clone(this, a);
            a.Type = Type;
            return a;
        }
    }
}
