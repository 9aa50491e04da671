/*
 * Describes the JSON shapes of TORLEVEX login replies for Newtonsoft deserialization.
 * LoginResponse inherits meta and errors from Response and adds a data block whose attributes
 * carry the next step, a validity time and a challenge. CrontoChallengeResponse does not inherit
 * from Response, so it has no errors list. Its data and attributes come from the JSON names "data"
 * and "attributes", which are mapped onto differently named properties.
 */
using System;
using Newtonsoft.Json;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.TORLEVEX
{
    /// <summary>
    /// Metadata block of an TORLEVEX response; nextAuthStep tells which login step follows.
    /// </summary>
    public class Meta
    {
       public string type { get; set; }
      public DateTime timestamp { get; set; }
      public string nextAuthStep { get; set; }
    }

    public class Attributes
    {
       public string nextAuthStep { get; set; }
      public DateTime validTo { get; set; }
      public string challenge { get; set; }
    }

    public class CrontoAttributes
    {
       public string challengeImage { get; set; }
      public string secureChannelChallenge { get; set; }
      public bool onlineValidation { get; set; }
      public bool pushed { get; set; }
    }

    public class Data
    {
       public string type { get; set; }
      public string id { get; set; }
      public Attributes attributes { get; set; }
    }

    public class CrontoData
    {
        public string type { get; set; }
        public string id { get; set; }

        /// <summary>
        /// Maps the JSON name "attributes" onto this property; a rename of the C# property leaves
        /// the mapping intact.
        /// </summary>
        [JsonProperty("attributes")]
        public CrontoAttributes crontoAttrs { get; set; }
    }

    public class LoginResponse : Response
    {
       public Data data { get; set; }
    }

    public class CrontoChallengeResponse
    {
        public Meta meta { get; set; }

        /// <summary>
        /// Maps the JSON name "data" onto this property.
        /// </summary>
        [JsonProperty("data")]
        public CrontoData crontoData { get; set; }
    }
}
