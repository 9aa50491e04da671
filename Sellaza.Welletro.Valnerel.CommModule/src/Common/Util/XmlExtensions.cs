using System.Text;

namespace Sellaza.Welletro.Valnerel.CommModule.Common.Util
{
    /// <summary>
    /// The XmlUtil (de)serialisation called on the object or on the XML text.
    /// </summary>
    public static class XmlExtensions
    {
        public static string Serialize<T>(this T request, Encoding encoding)
        {
            return XmlUtil.Serialize(request, encoding);
        }

        public static T Deserialize<T>(this string xml)
        {
            return XmlUtil.Deserialize<T>(xml);
        }
    }
}
