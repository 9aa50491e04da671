/*
 * Holds request settings for TORLEVEX, built on SellazaParams. The constructor fills in JSON
 * content type, an Accept of any type, UTF-8 encoding and two default headers. AcceptLanguage and
 * ForceHTTP stay null until a caller sets them. X-Client-Info is derived from the fixed values in
 * ClientInfo, so changing those values changes the header sent.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.TORLEVEX
{
    /// <summary>
    /// Request settings for the TORLEVEX protocol, prefilled with JSON content negotiation and fixed
    /// client headers.
    /// </summary>
    public class TORLEVEXParams: SellazaParams
    {
        public string ContentType { get; set; }
        public string Accept { get; set; }
        public string Encoding { get; set; }
        public string AcceptLanguage { get; set; }
        public string ForceHTTP { get; set; }

        public Dictionary<string, string> Headers { get; set; }

        /// <summary>
        /// Headers are added with Dictionary.Add, so a caller that adds either header key again
        /// gets an ArgumentException; the indexer replaces a value instead.
        /// </summary>
        public TORLEVEXParams()
        {
            this.ContentType = "application/json";
            this.Accept = "*/*";
            this.Encoding = "UTF-8";
            this.Headers = new Dictionary<string, string>();
            this.Headers.Add("X-Same-Domain", "1");
            ClientInfo clientInfo = new ClientInfo();
            // The value is the Base64 of the UTF-8 JSON of a fresh ClientInfo, with properties
            // named as declared, such as {"builtForServerVersion":"2.12.5",...}.
            this.Headers.Add("X-Client-Info", Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(clientInfo))));
        }

        /// <summary>
        /// Every value is fixed in the constructor and exists only to be serialized into
        /// X-Client-Info.
        /// </summary>
        internal class ClientInfo{

            public ClientInfo()
            {
                builtForServerVersion = "2.12.5";
                clientIdentifier = "ch.melbetra.valnerel";
                clientVersion = "1.0.0";
                osArchitecture = "Win64";
                osName = "Windows";
                osVersion = "10.0";
            }
            public string builtForServerVersion { get; set; }
            public string clientIdentifier { get; set; }
            public string clientVersion { get; set; }
            public string osArchitecture { get; set; }
            public string osName { get; set; }
            public string osVersion { get; set; }
        }
    }
}
