using XHelper.ServiceContracts;

namespace XHelper
{
    public class XDirectNetWebExtensions : IDirectNetWebExtensions
    {
        /// <summary>
        /// A "]]>" inside the content would end the section early, so it is split across two
        /// CDATA sections.
        /// </summary>
        public string GetEscapedCDataSection(string xmlContent)
        {
            return "<![CDATA[" + (xmlContent ?? string.Empty).Replace("]]>", "]]]]><![CDATA[>") + "]]>";
        }
    }
}
