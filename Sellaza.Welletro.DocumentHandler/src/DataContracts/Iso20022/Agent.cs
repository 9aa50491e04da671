using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    /// <summary>
    /// The agent information for the account statement
    /// </summary>
    [Serializable]
    public class Agent
    {
        /// <summary>
        /// The SWIFT BIC code for this Agent
        /// </summary>
        public string Bic { get; set; }

        /// <summary>
        /// The CSI for this Agent, eg 5060-XXXXXXX, typically Scandinavian countries (e.g. Clearing FI / Sweden)
        /// </summary>
        public string Csi { get; set; }

        /// <summary>
        /// The (clearing) code part of the CSI
        /// </summary>
        public string CsiCode { get; set; }

        /// <summary>
        /// The (clearing) name part of the CSI
        /// </summary>
        public string CsiName { get; set; }

        /// <summary>
        /// The bank / name of this agent
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The postal address for this Agent
        /// </summary>
        public PostalAddress Address { get; set; }

        /// <summary>
        /// Other identification, like branch code usually numeric value
        /// </summary>
        public Identification<string> Other { get; set; }

        /// <summary>
        /// Other identification, like branch code usually numeric value
        /// </summary>
        public Branch Branch { get; set; }

        public Agent Clone()
        {
            Agent clone = new Agent();
            Clone(this, clone);
            return clone;
        }

        /// <summary>
        /// A null source or target makes this a no-op. Nested objects are cloned only when present;
        /// otherwise the target keeps what it already had.
        /// </summary>
        internal void Clone(Agent source, Agent target)
        {
            if (source == null)
            {
                return;
            }

            if (target == null)
            {
                return;
            }

            target.Bic = source.Bic;
            target.Csi = source.Csi;
            target.CsiCode = source.CsiCode;
            target.CsiName = source.CsiName;
            target.Name = source.Name;
            if (source.Address != null)
            {
                target.Address = source.Address.Clone();
            }

            if (source.Other != null)
            {
                target.Other = source.Other.Clone();
            }

            if (source.Branch != null)
            {
                target.Branch = source.Branch.Clone();
            }
        }
    }
}
