using System;

namespace Sellaza.Welletro.Valnerel.EntityContracts.Entities
{
    public interface IContract : IEditableEntity
    {
        /// <summary>
        /// The contract provider looks up both Number and UniqueNumber together with BankId.
        /// </summary>
        string Number { get; set; }
        string UniqueNumber { get; set; }
        ContractType Type { get; set; }
        AuthenticationMode AuthMode { get; set; }
        string Description { get; set; }
        InitState InitState { get; set; }
        IProxy ProxyProxy { get; set; }
        string BankId { get; set; }
        string BankName { get; set; }
        string BankOrt { get; set; }
        string ModuleState { get; set; }
        string Parameter { get; set; }
        /// <summary>
        /// LastConnection is not nullable, so it always holds a value.
        /// </summary>
        DateTime LastConnection { get; set; }
        string LastMessage { get; set; }
        bool LastMessageRead { get; set; }
    }
}
