/*
 * Builds a form-style request string of name=value pairs joined by "&" from the GuiElem tags in
 * the dialog XML kept by the base class. Both overloads walk the tags in document order and return
 * an empty string when there is no dialog XML. The two-argument overload puts the caller's
 * contract number and PIN into the fields named isiwebuserid and verifyPIN. Every other field, and
 * every field in the parameterless overload, takes its own value attribute.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.Login.AccessKey
{
    public class PseudoDialogAccessKey : PseudoDialogBase
    {
        public PseudoDialogAccessKey(string guiXml): base(guiXml)
        {
        }

        /// <summary>
        /// Each tag with a non-empty name attribute adds exactly one pair, and tags without a name
        /// are skipped. For example, tags named isiwebuserid, verifyPIN and lang (value "de"), with
        /// contract "123" and PIN "9", give "isiwebuserid=123&amp;verifyPIN=9&amp;lang=de".
        /// </summary>
        public string GetRequest(string contractNumber, string cardPin)
        {
            // This returns before the contract-number check, so an empty dialog never throws, even
            // with no contract number.
            if (string.IsNullOrEmpty(GuiXml))
                return string.Empty;

            if (string.IsNullOrEmpty(contractNumber))
                throw new Exception("Contract number is NULL!");

            StringBuilder ret = new StringBuilder();

            // The lazy match runs from "<GuiElem" to the first ">", and [\S\s] lets it span line
            // breaks. A ">" inside an attribute value ends the match early.
            Regex regForm = new Regex(@"<GuiElem[\S\s]*?\>", RegexOptions.CultureInvariant | RegexOptions.Multiline);
            foreach (Match mForm in regForm.Matches(GuiXml))
            {
                if (mForm.Success)
                {
                    string val = GetAttributeValue(mForm.Value, "name");
                    if (!string.IsNullOrEmpty(val))
                    {
                        // The separator goes only between pairs, so the string never starts with
                        // "&".
                        if (ret.Length > 0)
                            ret.Append("&");
                        ret.Append(val).Append("=");


                        if (val == "isiwebuserid")
                        {
                            ret.Append(contractNumber);
                        }
                        else if (val == "verifyPIN")
                        {
                            ret.Append(cardPin);
                        }
                        else
                        {
                            // A missing or empty value attribute still leaves "name=" in the
                            // output.
                            val = GetAttributeValue(mForm.Value, "value");
                            if (!string.IsNullOrEmpty(val))
                                ret.Append(val);
                        }
                    }
                }
            }
            return ret.ToString();
        }

        /// <summary>
        /// Get some request
        /// </summary>
        /// <returns>request string</returns>
        public string GetRequest()
        {
            // This does the same walk as the overload above, but every named field takes its own
            // value attribute. For example, <GuiElem name="a" value="1"> gives "a=1".
            if (string.IsNullOrEmpty(GuiXml))
                return string.Empty;

            StringBuilder ret = new StringBuilder();

            Regex regForm = new Regex(@"<GuiElem[\S\s]*?\>", RegexOptions.CultureInvariant | RegexOptions.Multiline);
            foreach (Match mForm in regForm.Matches(GuiXml))
            {
                if (mForm.Success)
                {
                    string val = GetAttributeValue(mForm.Value, "name");
                    if (!string.IsNullOrEmpty(val))
                    {
                        if (ret.Length > 0)
                            ret.Append("&");
                        ret.Append(val).Append("=");

                        val = GetAttributeValue(mForm.Value, "value");
                        if (!string.IsNullOrEmpty(val))
                            ret.Append(val);
                    }
                }
            }
            return ret.ToString();
        }
    }
}
