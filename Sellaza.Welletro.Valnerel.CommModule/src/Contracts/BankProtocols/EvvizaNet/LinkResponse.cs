/*
 * One link, which Json.NET reads from and writes to the keys "@rel" and "@href".
 */
using Newtonsoft.Json;
using System;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet
{
    public class LinkResponse
    {
        [JsonProperty(PropertyName = "@rel")]
        public String rel { get; set; }
        [JsonProperty(PropertyName = "@href")]
        public String href { get; set; }
    }
}
