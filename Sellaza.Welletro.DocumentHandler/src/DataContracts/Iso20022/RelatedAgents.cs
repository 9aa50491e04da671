/*
 * Groups the agents tied to a trade into nine Agent-typed roles plus a list of proprietary agents.
 * In the copy that Clone builds, each role that is set gets the result of its own Clone call, and
 * each unset role stays null.
 */
using System;
using System.Collections.Generic;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    /// <summary>
    /// Set of elements used to provide details on the financial organisations or
    /// institutions that are linked to the trade, other than the seller/buyer or giver/receiver
    /// identified in the foundation elements.
    /// </summary>
    [Serializable]
    public class RelatedAgents
    {
        public Agent DebitorAgent { get; set; }
        public Agent CreditorAgent { get; set; }
        public Agent IntermediaryAgent1 { get; set; }
        public Agent IntermediaryAgent2 { get; set; }
        public Agent IntermediaryAgent3 { get; set; }
        public Agent ReceivingAgent { get; set; }
        public Agent DevileringAgent { get; set; }
        public Agent IssuingAgent { get; set; }
        public Agent SettlementPlace { get; set; }
        /// <summary>
        /// The elements are typed PropAgent, so PropAgent's own Clone runs for each one and carries
        /// its Type into the copy.
        /// </summary>
        public List<PropAgent> ProprietaryAgents { get; set; }

        public RelatedAgents Clone()
        {
            var clone = new RelatedAgents();
            // Every role is checked separately, so a copy can hold any mix of set and unset
            // agents.
            if (DebitorAgent != null)
                clone.DebitorAgent = DebitorAgent.Clone();
            if (CreditorAgent != null)
                clone.CreditorAgent = CreditorAgent.Clone();
            if (IntermediaryAgent1 != null)
                clone.IntermediaryAgent1 = IntermediaryAgent1.Clone();
            if (IntermediaryAgent2 != null)
                clone.IntermediaryAgent2 = IntermediaryAgent2.Clone();
            if (IntermediaryAgent3 != null)
                clone.IntermediaryAgent3 = IntermediaryAgent3.Clone();
            if (ReceivingAgent != null)
                clone.ReceivingAgent = ReceivingAgent.Clone();
            if (DevileringAgent != null)
                clone.DevileringAgent = DevileringAgent.Clone();
            if (IssuingAgent != null)
                clone.IssuingAgent = IssuingAgent.Clone();
            if (SettlementPlace != null)
                clone.SettlementPlace = SettlementPlace.Clone();
            // A null list stays null. Otherwise the list is rebuilt element by element, so a null
            // element would throw when Clone is called on it.
            if (ProprietaryAgents != null)
            {
                clone.ProprietaryAgents = new List<PropAgent>();
                ProprietaryAgents.ForEach(x => clone.ProprietaryAgents.Add(x.Clone()));
            }
            return clone;
        }
    }
}
