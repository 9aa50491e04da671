/*
 * Holds a numeric result code and a description, which ToString prints in quotes.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols
{
    public class Result
    {
        public int ResultCode { get; set; }

        public string ResultDescription { get; set; }

        /// <summary>
        /// Names 0 as success and 9 as failure; ResultCode is a plain int, so other values can
        /// occur.
        /// </summary>
        public enum ProcessResult
        {
            Successful = 0,
            Failed = 9
        }

        public override string ToString()
        {
            return $"ResultCode = \"{ResultCode}\" ResultDescription = \"{ResultDescription}\"";
        }
    }
}
