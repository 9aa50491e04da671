/*
 * JSON shapes for a REST login with an image challenge, read and written with Newtonsoft.Json.
 * Property names are lowercase so they match the JSON keys, and where a C# name differs,
 * JsonProperty maps it. LoginRequest and OtpCheckRequest are request bodies. LoginResponse and
 * CrontoChallengeResponse wrap a data block with meta, and LoginResponse also inherits an errors
 * list from Response.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace XHelper.Avaloq
{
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
        /// The same JSON key "attributes" that Data reads as Attributes is read here into
        /// CrontoAttributes, which holds the challenge image fields.
        /// </summary>
        [JsonProperty("attributes")]
        public CrontoAttributes crontoAttrs { get; set; }
    }

    /// <summary>
    /// Inherits meta and errors from Response and adds the data block with the next authentication
    /// step.
    /// </summary>
    public class LoginResponse : Response
    {
        public Data data { get; set; }
    }

    public class CrontoChallengeResponse
    {
        public Meta meta { get; set; }
        [JsonProperty("data")]
        public CrontoData crontoData { get; set; }
    }    
    
    public class LoginRequest
    {
        public string username { get; set; }
        public string password { get; set; }
    }    
    
    public class OtpCheckRequest
    {
        public string otp { get; set; }
    }

    public class Response
    {
        public Meta meta { get; set; }
        public List<Error> errors { get; set; }
    }

    public class Error
    {
        public string id { get; set; }
        public int status { get; set; }
        public string code { get; set; }
    }
}
