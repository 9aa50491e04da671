/*
 * Describes a returned file by name, type and links. size and content stay strings and are not
 * converted here.
 */
using System;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet
{
    public class DownloadFileResponse
    {
        public String name { get; set; }

        public String size { get; set; }

        public String type { get; set; }

        public LinkResponse[] link { get; set; }

        public String content { get; set; }
    }
}
