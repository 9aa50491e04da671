using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    /// <summary>
    /// Unique and unambiguous identification of a financial market infrastructure.
    /// </summary>
    [Serializable]
    public class PropAgent : Agent
    {
        /// <summary>
        /// Proprietary agent type, kept as free text.
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Hides Agent.Clone. Only a call through a PropAgent reference keeps Type.
        /// </summary>
        public new PropAgent Clone()
        {
            var a = new PropAgent();
            Clone(this, a);
            a.Type = Type;
            return a;
        }
    }
}
