/*
 * Holds a bank's reply code and message, and ToString prints both in quotes, for example Code =
 * "X" Message = "Y".
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols
{
    public class BankResponse
    {
        public string Message { get; set; }

        public string Code { get; set; }

        public override string ToString()
        {
            return $"Code = \"{Code}\" Message = \"{Message}\"";
        }
    }
}
