using System.Net.Http;
using System.Text;
using Newtonsoft.Json;

namespace Infrastructure.Helpers
{
    /// <summary>
    /// Request body holding the payload serialized as UTF-8 JSON.
    /// </summary>
    public class JsonContent : StringContent
    {
        public JsonContent(object payload)
            : base(JsonConvert.SerializeObject(payload), Encoding.UTF8, "application/json")
        {
        }
    }
}
