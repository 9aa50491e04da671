using Newtonsoft.Json;
using System.Collections.Generic;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.TORLEVEX
{
    /// <summary>
    /// Common envelope of TORLEVEX replies: meta plus an optional list of errors.
    /// </summary>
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


    /// <summary>
    /// Body holding a signed token for a key pair check.
    /// </summary>
    public class KeyPairCheckRequest
    {
        public string jwt { get; set; }
    }

}
