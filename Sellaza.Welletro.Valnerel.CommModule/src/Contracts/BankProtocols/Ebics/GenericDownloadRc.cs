/*
 * Download outcome: success and no-data flags, error text, data length, acknowledgement, and a
 * second job's code and message.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Ebics
{
    public struct GenericDownloadRc
    {
        public bool Success;
        public bool Nodata;
        public int SecondJobRc;
        public string SecondJobErrMsg;
        public string ErrMsg;
        public int DataLen;
        public BriritorAck Ack;
    };
}
