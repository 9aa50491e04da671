/*
 * Declares the pain upload response, which can carry a signing request, and the verify request and
 * response, whose id and operation fields match those of the signing request.
 */
using Newtonsoft.Json;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.TORLEVEX
{
    public class TransactionSigningRequest
    {
        public string id { get; set; }

        public string operation { get; set; }

        public string crontoCryptogram { get; set; }

        public bool crontoOnlineValidation { get; set; }

        public bool crontoPushNotification { get; set; }

    }

    public class PainUploadResponse
    {
        public string Pain002Response { get; set; }

        /// <summary>
        /// In JSON the key is TransactionSigningRequest, not the property name SignRequest.
        /// </summary>
        [JsonProperty("TransactionSigningRequest")]
        public TransactionSigningRequest SignRequest { get; set; }
    }

    public class VerifyCrontoRequest
    {
        public string token { get; set; }

        public string operation { get; set; }

        public string id { get; set; }
    }

    public class VerifyCrontoResponse
    {
        public string pain002Response { get; set; }

        public string TransactionSigningVerificationResult { get; set; }
    }
   
}
