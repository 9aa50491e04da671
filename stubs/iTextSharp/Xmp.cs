// Stand-in for iTextSharp 5's XMP toolkit (iTextSharp.xmp): parses an XMP packet with System.Xml and
// reads simple properties by schema namespace and name.
using System.Linq;
using System.Xml.Linq;
using iTextSharp.xmp.properties;

namespace iTextSharp.xmp
{
    public static class XmpConst
    {
        public const string NS_RDF = "http://www.w3.org/1999/02/22-rdf-syntax-ns#";
        public const string NS_PDF = "http://ns.adobe.com/pdf/1.3/";
    }

    public interface IXmpMeta
    {
        /// <summary>The property or null if the packet doesn't hold it.</summary>
        IXmpProperty GetProperty(string schemaNs, string propName);
    }

    public static class XmpMetaFactory
    {
        public static IXmpMeta ParseFromString(string packet)
        {
            // An XMP packet may start with a byte order mark or stand between <?xpacket?> processing instructions.
            return new XmpMeta(XDocument.Parse(packet.Trim('\uFEFF', ' ', '\r', '\n', '\t', '\0')));
        }

        private class XmpMeta : IXmpMeta
        {
            private readonly XDocument document;

            public XmpMeta(XDocument document)
            {
                this.document = document;
            }

            public IXmpProperty GetProperty(string schemaNs, string propName)
            {
                XName name = XName.Get(propName, schemaNs);
                foreach (var description in document.Descendants(XName.Get("Description", XmpConst.NS_RDF)))
                {
                    // A simple property is written either as attribute or as element of rdf:Description.
                    var attribute = description.Attribute(name);
                    if (attribute != null)
                    {
                        return new XmpProperty(attribute.Value);
                    }
                    var element = description.Element(name);
                    if (element != null)
                    {
                        var item = element.Descendants(XName.Get("li", XmpConst.NS_RDF)).FirstOrDefault();
                        return new XmpProperty(item != null ? item.Value : element.Value);
                    }
                }
                return null;
            }
        }

        private class XmpProperty : IXmpProperty
        {
            public XmpProperty(string value)
            {
                Value = value;
            }

            public string Value { get; private set; }
        }
    }
}

namespace iTextSharp.xmp.properties
{
    public interface IXmpProperty
    {
        string Value { get; }
    }
}
