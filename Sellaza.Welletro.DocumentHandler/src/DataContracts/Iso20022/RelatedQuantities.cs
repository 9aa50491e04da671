using System;
using System.Collections.Generic;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    /// <summary>
    /// Set of elements used to provide details on the quantity of the financial instrument.
    /// For example, it is used to describe the size of an equity transaction or the principal
    /// amount of a debt transaction.
    /// </summary>
    [Serializable]
    public class RelatedQuantities
    {
        /// <summary>
        /// The standard quantity, which may be null, alongside the proprietary list.
        /// </summary>
        public Quantity Quantity { get; set; }
        public List<PropQuantity> Proprietary { get; set; }

        public RelatedQuantities Clone()
        {
            var clone = new RelatedQuantities();
            if (Quantity != null)
                clone.Quantity = Quantity.Clone();
            if (Proprietary != null)
            {
                clone.Proprietary = new List<PropQuantity>();
                // The element type is PropQuantity, so its own Clone runs and Type is kept.
                Proprietary.ForEach(x => clone.Proprietary.Add(x.Clone()));
            }
            return clone;
        }
    }
}
