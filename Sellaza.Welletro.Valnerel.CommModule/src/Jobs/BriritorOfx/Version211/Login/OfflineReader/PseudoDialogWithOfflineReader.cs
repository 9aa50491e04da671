/*
 * Scans the dialog's GuiXml for GuiElem tags and turns them either into challenge values or into
 * an ampersand-joined name=value request string. Each public method first requires GuiXml to be
 * non-empty, then runs the same lazy pattern, so each tag from "<GuiElem" to the nearest ">" is
 * handled on its own, in document order. The first GetRequest puts a contract number into the
 * user-id field. The second puts the supplied answers into the response fields.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Login.OfflineReader;
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.Login.OfflineReader
{
    public class PseudoDialogWithOfflineReader : PseudoDialogBase
    {
        public PseudoDialogWithOfflineReader(string content)
            : base(content)
        {
        }

        public Challenge GetChallenge()
        {
            if (string.IsNullOrEmpty(this.GuiXml))
            {
                throw new Exception("Dialog is NULL!");
            }

            Challenge result = new Challenge();
            // [\S\s] also matches newlines, so a tag spread over several lines is still caught.
            // The lazy quantifier ends each match at the first ">".
            Regex regex = new Regex(@"<GuiElem[\S\s]*?\>", RegexOptions.Multiline | RegexOptions.CultureInvariant);
            foreach (Match match in regex.Matches(this.GuiXml))
            {
                if (!match.Success)
                {
                    continue;
                }

                // Tags whose name is not one of the three challenge names are ignored. If a name
                // repeats, the later tag's value overwrites the earlier one.
                switch (this.GetAttributeValue(match.Value, "name"))
                {
                    case "challenge1":
                        result.Challenge1 = this.GetAttributeValue(match.Value, "value");
                        break;
                    case "challenge2":
                        result.Challenge2 = this.GetAttributeValue(match.Value, "value");
                        break;
                    case "challenge3":
                        result.Challenge3 = this.GetAttributeValue(match.Value, "value");
                        break;
                }
            }

            // Any challenge with no matching tag is left unassigned by this loop.
            return result;
        }

        public string GetRequest(string contractNumber)
        {
            if (string.IsNullOrEmpty(this.GuiXml))
            {
                throw new Exception("Dialog is NULL!");
            }

            if (string.IsNullOrEmpty(contractNumber))
            {
                throw new Exception("Contract number is NULL!");
            }

            StringBuilder fieldValue = new StringBuilder();
            Regex regex = new Regex(@"<GuiElem[\S\s]*?\>", RegexOptions.Multiline | RegexOptions.CultureInvariant);
            foreach (Match match in regex.Matches(this.GuiXml))
            {
                if (!match.Success)
                {
                    continue;
                }

                string name = this.GetAttributeValue(match.Value, "name");
                // A tag without a name adds nothing to the request, not even a separator.
                if (string.IsNullOrEmpty(name)) { continue; }

                // The separator goes before every pair except the first; for example, tags a=1 and
                // b=2 give "a=1&b=2".
                if (fieldValue.Length > 0)
                {
                    fieldValue.Append("&");
                }

                // Names and values are appended as they are, with no URL encoding. A tag with an
                // empty value still yields "name=".
                fieldValue.Append(name).Append("=");

                // NOTE: Add some key/value for logging-in
                if (name == "isiwebuserid")
                {
                    // The contract number replaces whatever value the isiwebuserid tag carries.
                    fieldValue.Append(contractNumber);
                }
                else
                {
                    string value = this.GetAttributeValue(match.Value, "value");
                    if (!string.IsNullOrEmpty(value))
                    {
                        fieldValue.Append(value);
                    }
                }
            }

            return fieldValue.ToString();
        }

        /// <summary>
        /// Unlike the contract overload, the responses are not checked. A null response appends
        /// nothing and leaves "responseN=" in the string.
        /// </summary>
        public string GetRequest(string challengeResponse1, string challengeResponse2, string challengeResponse3, string challengeResponse4)
        {
            if (string.IsNullOrEmpty(this.GuiXml))
            {
                throw new Exception("Dialog is NULL!");
            }

            StringBuilder fieldValue = new StringBuilder();
            Regex regex = new Regex(@"<GuiElem[\S\s]*?\>", RegexOptions.Multiline | RegexOptions.CultureInvariant);
            foreach (Match match in regex.Matches(this.GuiXml))
            {
                if (!match.Success)
                {
                    continue;
                }

                string name = this.GetAttributeValue(match.Value, "name");
                if (string.IsNullOrEmpty(name)) { continue; }

                if (fieldValue.Length > 0)
                {
                    fieldValue.Append("&");
                }

                fieldValue.Append(name).Append("=");

                // NOTE: Add some key/value for logging-in
                switch (name)
                {
                    case "response1":
                        fieldValue.Append(challengeResponse1);
                        break;
                    case "response2":
                        fieldValue.Append(challengeResponse2);
                        break;
                    case "response3":
                        fieldValue.Append(challengeResponse3);
                        break;
                    case "response4":
                        fieldValue.Append(challengeResponse4);
                        break;
                    // Any other named tag keeps its own value, as in the contract overload.
                    default:
                        string value = this.GetAttributeValue(match.Value, "value");
                        if (!string.IsNullOrEmpty(value))
                        {
                            fieldValue.Append(value);
                        }
                        break;
                }
            }

            return fieldValue.ToString();
        }
    }
}
