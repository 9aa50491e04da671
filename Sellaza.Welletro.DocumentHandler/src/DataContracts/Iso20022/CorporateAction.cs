using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    /// <summary>
    /// Iso20022 Corporate action (unique reference to the corporate event in batch level, and if the transaction related)
    /// </summary>
    [Serializable]
    public class CorporateAction
    {
        /// <summary>
        /// When using proprietary type codes.
        /// Unique and recognized identification of the corporate action as defined by an issuer for fund redemption, tax exemption, etc.
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// Identification number assigned to a corporate action.
        /// </summary>
        public string Number { get; set; }
        /// <summary>
        /// Free format text associated with the corporate action event.
        /// </summary>
        public string Text { get; set; }
        /// <summary>
        /// Unambiguous identification of the corporate action type.
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// Contract Id (is not from the Iso20022 standard)
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Clone current instance.
        /// </summary>
        /// <returns></returns>
        public CorporateAction Clone()
        {
            // Id is copied along with the standard fields, so a cloned action keeps its contract
            // link.
            return new CorporateAction
            {
                Code = Code,
                Number = Number,
                Text = Text,
                Type = Type,
                Id = Id
            };
        }
    }
}
