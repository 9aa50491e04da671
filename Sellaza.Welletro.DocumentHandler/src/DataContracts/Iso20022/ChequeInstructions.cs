using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    /// <summary>
    /// Iso20022 Cheque instructions.
    /// </summary>
    [Serializable]
    public class ChequeInstructions
    {
        /// <summary>
        /// Identifies the type of cheque.
        /// </summary>
        public string ChequeType { get; set; }
        /// <summary>
        /// Identifies the method through which the cheque will be delivered.
        /// </summary>
        public string DeliveryMethodCode { get; set; }
        /// <summary>
        /// Proprietary form of the delivery method.
        /// </summary>
        public string DeliveryMethodProp { get; set; }

        /// <summary>
        /// Clone current instance.
        /// </summary>
        /// <returns></returns>
        public ChequeInstructions Clone()
        {
            // Three string members only, so this flat copy shares nothing changeable with the
            // source.
            return new ChequeInstructions
            {
                ChequeType = ChequeType,
                DeliveryMethodCode = DeliveryMethodCode,
                DeliveryMethodProp = DeliveryMethodProp
            };
        }

    }
}
