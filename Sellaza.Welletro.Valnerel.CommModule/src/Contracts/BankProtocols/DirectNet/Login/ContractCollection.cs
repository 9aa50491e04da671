/*
 * Holds one selectable contract collection: its index, an alias and a value.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Login
{
    public class ContractCollection
    {
        public int Index { get; set; }

        public string Alias { get; set; }

        public string Value { get; set; }
    }
}
