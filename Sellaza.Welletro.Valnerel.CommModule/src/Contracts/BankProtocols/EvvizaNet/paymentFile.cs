/*
 * Upload body naming file type, file name, customer reference and charge notification, with the
 * file content as Base64 text.
 */
using System;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet
{
    public class paymentFile
    {
        public String fileType { get; set; }

        public String fileName { get; set; }

        public String customerReference { get; set; }

        public String chargeNotification { get; set; }

        public String fileContentBase64 { get; set; }
    }
}
