using System;

namespace Sellaza.Welletro.Valnerel.EntityContracts.Entities
{
    public interface ISession : IEditableEntity
    {
        SessionType Type { get; set; }
        IContract ProxyContract { get; set; }
        bool IsAllowed { get; set; }
        bool IsActive { get; set; }
        int SequenceNumber { get; set; }
        DateTime? SequenceErrorAt { get; set; }
        /// <summary>
        /// SequenceNumber, ExpectedSequenceNumber and SentSequenceNumber are independent ints;
        /// nothing here keeps them in step.
        /// </summary>
        int ExpectedSequenceNumber { get; set; }
        int SentSequenceNumber { get; set; }
    }
}
