/*
 * Reads values out of a login dialog's GUI markup, held in GuiXml, by plain string search rather
 * than an XML parser. GetTarget and GetDialogName return the quoted value of the first target or
 * name attribute found anywhere in the text. They return an empty string when the text, the
 * attribute or its closing quote is absent. GetError scans the GuiElem tags in order and builds a
 * BankResponse from the label and value attributes of the first one named errorcode, or returns
 * null if there is none.
 */
using System.Text.RegularExpressions;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Login;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.Login
{
    public class PseudoDialogBase
    {
        /// <summary>
        /// Every method reads this property at call time, so assigning new markup changes the
        /// results of the next calls.
        /// </summary>
        public string GuiXml { get; set; }
    
        public PseudoDialogBase(string guiXml)
        {
            GuiXml = guiXml;
        }

        public virtual string GetTarget()
        {
            if (string.IsNullOrEmpty(GuiXml))
            {
                return string.Empty;
            }

            var attributePos = GuiXml.IndexOf("target=\"", System.StringComparison.Ordinal);
            if (attributePos == -1)
            {
                return string.Empty;
            }

            // 8 is the length of target=" so sPos is the first character of the value; e.g. with
            // target=" at index 10, sPos is 18, the closing quote of "main" is at 22 and the
            // length is 4.
            var sPos = attributePos + 8;
            var ePos = GuiXml.IndexOf("\"", sPos, System.StringComparison.Ordinal);

            // An empty value makes sPos equal to ePos and also falls through to the empty string.
            if (sPos != -1 && ePos != -1 && sPos < ePos)
            {
                int length = (ePos - sPos);

                return GuiXml.Substring(sPos, length);
            }

            return string.Empty;
        }

        public string GetDialogName()
        {
            if (string.IsNullOrEmpty(GuiXml))
            {
                return string.Empty;
            }

            int attributePos = GuiXml.IndexOf("name=\"", System.StringComparison.Ordinal);
            if (attributePos == -1)
            {
                return string.Empty;
            }

            // 6 is the length of name=" so sPos is the first character of the value; an empty
            // value gives a length of 0 and Substring returns an empty string.
            int sPos = attributePos + 6;
            int ePos = GuiXml.IndexOf("\"", sPos, System.StringComparison.Ordinal);
            if (ePos == -1)
            {
                return string.Empty;
            }

            int end = ePos - sPos;

            return GuiXml.Substring(sPos, end);
        }

        public BankResponse GetError()
        {
            if (string.IsNullOrEmpty(GuiXml))
            {
                return null;
            }

            string errorCodeGuiElement = string.Empty;

            // The lazy match makes each match end at the first > after <GuiElem, so each match is
            // one opening tag with its attributes.
            var regularExpression = new Regex(@"<GuiElem[\S\s]*?\>", RegexOptions.CultureInvariant | RegexOptions.Multiline);
            var matchCollection = regularExpression.Matches(GuiXml);
            foreach (Match match in matchCollection)
            {
                if (match.Success)
                {
                    var name = GetAttributeValue(match.Value, "name");

                    // The comparison is exact and case-sensitive, and the loop stops at the first
                    // element that matches.
                    if (!string.IsNullOrEmpty(name) && name == "errorcode")
                    {
                        errorCodeGuiElement = match.Value;
                        break;
                    }
                }
            }

            if (string.IsNullOrEmpty(errorCodeGuiElement))
            {
                return null;
            }

            // A missing label or value attribute leaves Message or Code null, while a present but
            // empty one gives an empty string.
            var error = new BankResponse()
            {
                Message = GetAttributeValue(errorCodeGuiElement, "label"),
                Code = GetAttributeValue(errorCodeGuiElement, "value")
            };

            return error;
        }

        //alternative to using XDocument API
        //It works even if document text isn't conform to XML standard.
        protected string GetAttributeValue(string source, string attribute)
        {
            int pos = source.IndexOf($"{attribute}=\"", System.StringComparison.Ordinal);
            if (pos < 0) return null;

            // Skips the attribute name plus =" so pos is the first character of the value; e.g.
            // for label="PIN" found at 20, pos becomes 27, the closing quote is at 30 and 3
            // characters are returned.
            pos += attribute.Length + 2;

            int length = source.IndexOf("\"", pos, System.StringComparison.Ordinal);
            if (length < 0) return null;

            int valueLength = length - pos;

            return valueLength <= 0 ? string.Empty : source.Substring(pos, valueLength);
        }

        
    }
}
