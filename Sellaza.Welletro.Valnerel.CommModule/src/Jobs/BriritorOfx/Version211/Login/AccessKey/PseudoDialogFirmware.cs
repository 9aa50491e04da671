/*
 * Reads the firmware update URL from a screen: GetTarget scans each GuiElem tag in order and
 * returns the value attribute of the first one named firmware.
 */
using System.Text.RegularExpressions;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.Login.AccessKey
{
    public class PseudoDialogFirmware : PseudoDialogBase
    {
        public PseudoDialogFirmware(string content): base(content)
        {
        }

        /// <summary>
        /// The target URI is returned in an element with name="firmware".
        /// </summary>
        /// <returns>The target (URL) or empty</returns>
        public override string GetTarget()
        {
            if (string.IsNullOrEmpty(GuiXml))
                return string.Empty;

            string ret = string.Empty;

            Regex regForm = new Regex(@"<GuiElem[\S\s]*?\>", RegexOptions.CultureInvariant | RegexOptions.Multiline);
            foreach (Match mForm in regForm.Matches(GuiXml))
            {
                if (!mForm.Success)
                    continue;

                if (GetAttributeValue(mForm.Value, "name") != "firmware")
                    continue;

                // The loop stops at the first match, so a later element with the same name is
                // ignored; with no match, the empty string set above is returned.
                ret = GetAttributeValue(mForm.Value, "value");
                break;
            }
            return ret;
        }
    }
}
