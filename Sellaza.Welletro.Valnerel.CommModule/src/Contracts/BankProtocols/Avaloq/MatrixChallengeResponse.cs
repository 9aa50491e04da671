/*
 * Wraps meta with a data object whose JSON key "data" is read as Cronto data or matrix data,
 * depending on the class.
 */
using Newtonsoft.Json;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Avaloq
{
    public class CrontoChallengeResponse
    {
        public Meta meta { get; set; }

        [JsonProperty("data")]
        public CrontoData crontoData { get; set; }
    }

    public class MatrixChallengeResponse
    {
        public Meta meta { get; set; }

        [JsonProperty("data")]
        public MatrixData matrixData { get; set; }
    }
}
