/*
 * Identifies a container by sender, identification type and timestamp. Clone copies all three; the
 * two strings are immutable and the DateTime is a value, so the copy shares nothing mutable.
 */
using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class ContainerIdentification
    {
        public string SenderId { get; set; }
        public string IdentificationType { get; set; }
        public DateTime TimeStamp { get; set; }

        public ContainerIdentification Clone()
        {
            return new ContainerIdentification
            {
                SenderId = SenderId,
                IdentificationType = IdentificationType,
                TimeStamp = TimeStamp
            };
        }
    }
}
