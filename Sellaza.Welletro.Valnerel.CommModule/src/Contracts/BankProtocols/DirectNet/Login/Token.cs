/*
 * Describes one token: its index, type, value, description and challenge text.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Login
{
    public class Token
    {
        public int Index { get; set; }

        public string TokenType { get; set; }

        public string Value { get; set; }

        public string Description { get; set; }

        public string TokenChallenge { get; set; }
    }
}
