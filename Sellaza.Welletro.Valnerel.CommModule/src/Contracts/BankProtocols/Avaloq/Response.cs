/*
 * Common reply shape of meta plus an error list; each error carries an id, a numeric status and a
 * code.
 */
using System.Collections.Generic;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Avaloq
{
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
