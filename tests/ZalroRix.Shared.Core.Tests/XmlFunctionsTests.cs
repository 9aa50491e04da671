using System.Xml;
using Xunit;

namespace ZalroRix.Shared.Core.Tests
{
    public class XmlFunctionsTests
    {
        [Fact]
        public void TextDeclaredAsUtf16IsLoaded()
        {
            // The declaration says utf-16 although a .NET string is passed. TryLoadXml must still
            // load it and keep the "ü".
            XmlDocument doc = XmlFunctions.TryLoadXml("<?xml version=\"1.0\" encoding=\"utf-16\"?><Document><Nm>Z\u00fcrich</Nm></Document>");

            Assert.NotNull(doc);
            Assert.Equal("Z\u00fcrich", doc.DocumentElement.InnerText);
        }
    }
}
