/*
 * Upload outcome: a success flag and an error message.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Ebics
{
    public struct GenericUploadRc
    {
        public bool Success;
        public string ErrMsg;
    };
}
