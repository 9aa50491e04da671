/*
 * Plain classes that Json.NET fills from JSON replies. Properties bind by their names, except
 * where JsonProperty reads the key "attributes" into crontoAttrs or matrixAttrs. Data, CrontoData
 * and MatrixData all carry type and id but read the attributes object as different classes, so the
 * same JSON shape is deserialised into whichever class the caller picks. Each Retrieve response
 * holds a data array whose entries carry type and id, with extra attributes for the mTAN and
 * Cronto variants.
 */
using Newtonsoft.Json;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Avaloq
{
    public class Meta
    {
        public string type { get; set; }
        /// <summary>
        /// timestamp is a non-nullable DateTime, so a missing value leaves DateTime.MinValue, not
        /// null.
        /// </summary>
        public System.DateTime timestamp { get; set; }
        public string nextAuthStep { get; set; }
    }

    public class Attributes
    {
        public string nextAuthStep { get; set; }
        /// <summary>
        /// A missing validTo likewise reads as DateTime.MinValue.
        /// </summary>
        public System.DateTime validTo { get; set; }
        public string challenge { get; set; }
    }

    public class CrontoAttributes
    {
        public string challengeImage { get; set; }
        public string secureChannelChallenge { get; set; }
        public bool onlineValidation { get; set; }
        public bool pushed { get; set; }
    }

    public class MatrixAttributes
    {
        public string listId { get; set; }
        /// <summary>
        /// A missing challenges key leaves the array null, not empty.
        /// </summary>
        public string[] challenges { get; set; }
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
        /// The JSON key "attributes", which Data reads as Attributes, is read here as the Cronto
        /// fields.
        /// </summary>
        [JsonProperty("attributes")]
        public CrontoAttributes crontoAttrs { get; set; }
    }

    public class MatrixData
    {
        public string type { get; set; }
        public string id { get; set; }

        [JsonProperty("attributes")]
        public MatrixAttributes matrixAttrs { get; set; }
    }

    public class OptionsRetrieveResponse
    {
        public OptionsRetrieveData[] data { get; set; }
    }

    public class OptionsRetrieveData
    {
        public string type { get; set; }
        public string id { get; set; }
    }

    public class MtanRetrieveResponse
    {
        public MtanRetrieveData[] data { get; set; }
    }

    public class MtanRetrieveData
    {
        public string type { get; set; }
        public string id { get; set; }
        public MtanRetrieveAttributes attributes { get; set; }
    }

    public class MtanRetrieveAttributes
    {
        /// <summary>
        /// A missing defaultNumber reads as false.
        /// </summary>
        public bool defaultNumber { get; set; }
        public string label { get; set; }
        public string number { get; set; }
    }

    public class CrontoRetrieveResponse
    {
        public CrontoRetrieveData[] data { get; set; }
    }

    public class CrontoRetrieveData
    {
        public string type { get; set; }
        public string id { get; set; }

        public CrontoRetrieveAttributes attributes { get; set; }
    }
    public class CrontoRetrieveAttributes
    {
        public bool defaultDevice { get; set; }
        public string label { get; set; }
    }
}
