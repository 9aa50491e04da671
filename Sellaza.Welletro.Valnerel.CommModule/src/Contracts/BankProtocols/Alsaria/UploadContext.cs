namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Alsaria
{
    /// <summary>
    /// Request text and raw XML reply of an Alsaria upload.
    /// </summary>
    public class UploadContext
    {
        public string Request { get; set; }
        public string XmlResponse { get; set; }
    }

}
