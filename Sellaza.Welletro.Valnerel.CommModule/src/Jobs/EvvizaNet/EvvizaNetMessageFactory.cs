/*
 * Builds the request bodies for the three authentication steps (contract, password and challenge
 * response) and for a payment file upload. When the mode equals the JSON constant, each method
 * serializes a small object with Json.NET. In any other mode it writes XML by hand, with ° where a
 * double quote belongs, and swaps those characters for quotes so the literals need no escaped
 * quotes.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet;
using System;
using System.Security;
using System.Text;
using Newtonsoft.Json;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet
{
    public class EvvizaNetMessageFactory
    {
        public static string GetCreateSessionMessage(string contractNumber, string createMessageMode)
        {
            if (createMessageMode == EvvizaNetConstants.MESSAGE_MODE_JSON)
            {
                var jsonContractNumber = new authenticationReq()
                {
                    contract = contractNumber
                };
                return JsonConvert.SerializeObject(jsonContractNumber);
            }

            var ans = new StringBuilder("<authentication xsi:schemaLocation=°http://base-url/AuthenticationUserNameReq AuthenticationUserNameRequest.xsd° xmlns=°http://base-url/AuthenticationUserNameReq°  xmlns:xsi=°http://www.w3.org/2001/XMLSchema-instance°><contract>");
            ans.Append(contractNumber);
            ans.Append(@"</contract></authentication>");
            // The replace runs over the whole buffer, so a ° inside the contract number also
            // becomes a double quote.
            return ans.Replace('°', '"').ToString();
        }

        public static string GetSendPasswordMessage(string pass, string createMessageMode)
        {
            if (createMessageMode == EvvizaNetConstants.MESSAGE_MODE_JSON)
            {
                var jsonPass = new authenticationPwd()
                {
                    password = pass
                };
                return JsonConvert.SerializeObject(jsonPass);
            }

            var ans = new StringBuilder("<authentication xsi:schemaLocation=°http://baseurl/AuthenticationPwdReq AuthenticationPwdRequest.xsd° xmlns=°http://base-url/AuthenticationPwdReq° xmlns:xsi=°http://www.w3.org/2001/XMLSchema-instance°><password>");
            // The password is XML-escaped and inserted after the quote swap. In JSON mode the serializer
            // handles escaping.
            ans.Replace('°', '"');
            // Because the swap has already run, a ° in the password is sent as written instead of
            // turning into a quote.
            ans.Append(SecurityElement.Escape(pass));
            ans.Append(@"</password></authentication>");

            return ans.ToString();
        }

        public static string GetSendChallengeResponse(string challenge, string createMessageMode)
        {
            if (createMessageMode == EvvizaNetConstants.MESSAGE_MODE_JSON)
            {
                var jsonChallenge = new authenticationChallengeResponse()
                {
                    challenge_response = challenge
                };
                // Json.NET writes the C# property name challenge_response, and the string replace
                // turns it into the hyphenated key that matches the XML element name:
                // {"challenge_response":"123"} becomes {"challenge-response":"123"}.
                return JsonConvert.SerializeObject(jsonChallenge).Replace("challenge_response", "challenge-response");
            }

            var ans = new StringBuilder("<authentication xsi:schemaLocation=°http://base-url/AuthenticationChallengeReq AuthenticationChallengeRequest.xsd° xmlns=°http://base-url/AuthenticationChallengeReq° xmlns:xsi=°http://www.w3.org/2001/XMLSchema-instance°><challenge-response>");
            ans.Append(challenge);
            ans.Append(@"</challenge-response></authentication>");
            return ans.Replace('°', '"').ToString();
        }

        public static string GetFileUploadMessage(paymentFile obj, string createMessageMode)
        {
            if (createMessageMode == EvvizaNetConstants.MESSAGE_MODE_JSON)
            {
                return string.Empty;
            }

            // Elements are written in a fixed order (fileType, fileName, customerReference,
            // chargeNotification, fileContentBase64), with each value appended as given and the
            // quote swap applied to the whole text at the end.
            var ans = new StringBuilder("<paymentFile xmlns=°http://base-url/paymentFile°>");
            ans.Append("<fileType>").Append(obj.fileType).Append("</fileType>");
            ans.Append("<fileName>").Append(obj.fileName).Append("</fileName>");
            ans.Append("<customerReference>").Append(obj.customerReference).Append("</customerReference>");
            ans.Append("<chargeNotification>").Append(obj.chargeNotification).Append("</chargeNotification>");
            ans.Append("<fileContentBase64>").Append(obj.fileContentBase64).Append("</fileContentBase64>");
            ans.Append("</paymentFile>");
            return ans.Replace('°', '"').ToString();
        }
    }
}
