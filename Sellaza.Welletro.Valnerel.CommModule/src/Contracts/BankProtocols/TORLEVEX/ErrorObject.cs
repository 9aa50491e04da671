/*
 * Models an error body as a notification holding a list of items. ErrorCodes.GetMessage reads the
 * first message value straight from the raw JSON text without deserializing it.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.TORLEVEX
{
    public class ErrorObject
    {
        public Notification notification { get; set; }
    }

    public class Item
    {
        public int firstListIndex { get; set; }

        public int secondListIndex { get; set; }

        public string message { get; set; }

        public string key { get; set; }

        public List<object> parameters { get; set; }

        public string property { get; set; }

        public string severity { get; set; }
    }

    public class Notification
    {
        public List<Item> items { get; set; }
    }

    public class ErrorCodes
    {
        public static string GetMessage(string jsonText)
        {
            if (jsonText.Contains("message"))
            {
                // Adding 10 skips message plus quote, colon and quote. In {"message":"Bad input"}
                // the key starts at 2, the value at 12 and the next quote at 21, giving "Bad
                // input". jsonText must not be null.
                int firstIndex = jsonText.IndexOf("message") + 10;
                int secondIndex = jsonText.IndexOf('\"', firstIndex);

                return jsonText.Substring(firstIndex, secondIndex - firstIndex);
            }
            return string.Empty;
        }
    }

}
