/*
 * Abstract base for party identifiers. Subclasses supply visitor dispatch and Clone, and
 * XmlInclude lets XmlSerializer handle both subclasses through this base type.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    [XmlInclude(typeof(PrivateIdentification))]
    [XmlInclude(typeof(OrganizationIdentification))]
    public abstract class PartyIdentification
    {
        public abstract T Accept<T, K>(IPartyIdentificationVisitor<T, K> v, K k, string elemName);
        public abstract PartyIdentification Clone();
        public List<Identification<String>> Other { get; set; }
        /// <summary>
        /// Subclass Clone methods call this after copying their own members. A null source or
        /// target does nothing, and a null Other list leaves the target's list untouched.
        /// </summary>
        internal static void Clone(PartyIdentification source, PartyIdentification target)
        {
            if (source == null) return;
            if (target == null) return;
            if (source.Other != null)
            {
                target.Other = new List<Identification<string>>();
                source.Other.ForEach(x => target.Other.Add(x.Clone()));
            }
        }
    }
}
