/*
 * Pulls a status number and a status text out of two kinds of XML status messages. Each method
 * parses the string and resolves element names in the root's default namespace. It then takes the
 * first matching container element anywhere in the document, and the first number and text
 * elements beneath that container. Both methods return true only when the container exists, and
 * they start both outputs as empty strings.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Mbsip
{
    public static class MbsipUtil2Portable
    {
        /// <summary>
        /// In MBS Status Response Messages status text and number are contained. This method returns that out of a given input xml string.
        /// </summary>
        /// <param name="xmlString">Input xml string</param>
        /// <param name="StatusNumber">Out Parameter: The extracted status number</param>
        /// <param name="StatusText">Out Parameter: The extracted status text</param>
        /// <returns>True in case of success, otherwise false</returns>
        public  static bool ExtractStatusNumberAndTextFrom_MBS_Status_Responses(string xmlString, out string StatusNumber, out string StatusText)
        {
            bool success = false;
            StatusNumber = String.Empty;
            StatusText = String.Empty;
            try
            {
                XDocument doc = XDocument.Parse(xmlString);
                // Names are qualified with the root's default namespace, so elements in another
                // namespace are not found; if the root has no default namespace, unqualified names
                // match.
                XNamespace ns = doc.Root.GetDefaultNamespace();
                var elem = doc.Descendants(ns + "MBS_Status_Responses").FirstOrDefault();
                // When there is no MBS_Status_Responses element, the method returns false and both
                // outputs stay empty.
                if (elem != null)
                {
                    var StsNbolder = elem.Descendants(ns + "StsNb").FirstOrDefault();
                    // A missing child element does not fail the call: its output stays empty and
                    // the method still returns true, so the return value cannot tell an absent
                    // value from an empty one.
                    StatusNumber = (StsNbolder != null) ? StsNbolder.Value : string.Empty;
                    var StsTxtHolder = elem.Descendants(ns + "StsTxt").FirstOrDefault();
                    StatusText = (StsTxtHolder != null) ? StsTxtHolder.Value : String.Empty;
                    success = true;
                }
            }
            catch (Exception exc)
            {
                // Malformed or null input makes the parse throw. The method then returns false
                // with empty outputs, because both outputs were set before the try.
                success = false;
                exc.ToString();
            }
            return success;
        }


        /// <summary>
        /// Same extraction as the MBS_Status_Responses variant, but the container is StsRpt and the
        /// number element is StsNum instead of StsNb; both variants read StsTxt for the text.
        /// </summary>
        public static bool ExtractStatusNumberAndTextFrom_MBS_Electronic_Synopsis(string xmlString, out string StatusNumber, out string StatusText)
        {
           
            bool success = false;
            StatusNumber = String.Empty;
            StatusText = String.Empty;

            try
            {
                XDocument doc = XDocument.Parse(xmlString);
                XNamespace ns = doc.Root.GetDefaultNamespace();
                var elem = doc.Descendants(ns + "StsRpt").FirstOrDefault();
                if (elem != null)
                {
                    var StsNbolder = elem.Descendants(ns + "StsNum").FirstOrDefault();
                    StatusNumber = (StsNbolder != null) ? StsNbolder.Value : string.Empty;

                    var StsTxtHolder = elem.Descendants(ns + "StsTxt").FirstOrDefault();
                    StatusText = (StsTxtHolder != null) ? StsTxtHolder.Value : String.Empty;

                    success = true;
                }
            }
            catch (Exception exc)
            {
                exc.ToString();
                success = false;
            }

            return success;
        }
    }
}
