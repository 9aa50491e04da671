/*
 * Turns the bank's reply to the contract-number-and-PIN step into a Result. The constructor wraps
 * the reply text in a PseudoDialogBase. GetResult first returns any Result assigned through the
 * write-only Result property. Otherwise it checks that the dialog exists and has a name and a
 * target, then maps the dialog name to a code: 0 for ZticSaveAppidAndContractNr, -6 for the
 * disclaimer, -5 for the contract-number dialog, and 9 for anything else. Code 1 marks a malformed
 * reply, and 99 marks a missing dialog.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Resources;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.Login.AccessKey.Results
{
    public class ConfirmContractAndPinResult
    {
        /// <summary>
        /// This is set only through the Result property. When it is not null, GetResult returns it
        /// unchanged and parses nothing.
        /// </summary>
        private Result _result;
        public Result Result
        {
            set { _result = value; }
        }

        /// <summary>
        /// This stays null when the constructor gets null or empty text, and GetResult then reports
        /// code 99.
        /// </summary>
        private PseudoDialogBase _dialog;

        public PseudoDialogBase Dialog
        {
            get { return _dialog; }
        }

        public ConfirmContractAndPinResult(string dialog)
        {
            if (!string.IsNullOrEmpty(dialog))
            {
                _dialog = new PseudoDialogBase(dialog);
            }
        }

        /// <summary>
        /// The parsed result is built anew on each call and is never stored in _result.
        /// </summary>
        public Result GetResult()
        {
            if (_result != null)
                return _result;

            Result ret = new Result();

            if ((_dialog == null) || (string.IsNullOrEmpty(_dialog.GuiXml)))
            {
                ret.ResultCode = 99;
                ret.ResultDescription = "PseudoDialog is NULL!";
                return ret;
            }


            string dialogName = _dialog.GetDialogName();
            if (string.IsNullOrEmpty(dialogName))
            {
                ret.ResultCode = 1;
                ret.ResultDescription = "Invalid Response. Cannot find 'name=' to get the next dialogname.";
                return ret;
            }

            // A missing target rejects the reply even when the dialog name would be recognized. No
            // page is exempt here.
            if (string.IsNullOrEmpty(_dialog.GetTarget()))
            {
                ret.ResultCode = 1;
                ret.ResultDescription = "Invalid Response. Cannot find 'target=' to get the target URL.";
                return ret;
            }


            switch (dialogName)
            {
                // An error found in the dialog takes precedence over the resource text and is
                // shown as, for example, Code = "E1" Message = "text".
                case "ZticAuthShowDisclaimer":
                    {
                        BankResponse resp = _dialog.GetError();
                        ret.ResultCode = -6;
                        ret.ResultDescription = resp != null
                                                    ? string.Format("Code = \"{0}\" Message = \"{1}\"", resp.Code,
                                                                    resp.Message)
                                                    : StringResource.BRIRITOR_ZticAuthShowDisclaimer;
                        
                        break;
                    }
                // The contract-number dialog as a reply is reported as -5. Any bank error it
                // carries replaces the generic invalid-authorization text.
                case "ZticAuthGetContractNrDialog":
                    {
                        BankResponse resp = _dialog.GetError();
                        ret.ResultCode = -5;
                        ret.ResultDescription = resp != null
                                                    ? string.Format("Code = \"{0}\" Message = \"{1}\"", resp.Code,
                                                                    resp.Message)
                                                    : StringResource.BRIRITOR_InvalidAuthorization;
                        break;
                    }
                case "ZticSaveAppidAndContractNr":
                    {
                        ret.ResultCode = 0;
                        ret.ResultDescription = string.Empty;
                        break;
                    }
                default:
                    {
                        ret.ResultCode = 9;
                        // The dialog name is embedded, so the description shows which page
                        // arrived. The code 9 is shared with every unrecognized page.
                        ret.ResultDescription = string.Format("AccessKeyLoginPhase3:Unexpected page received. ({0})", dialogName);
                        break;
                    }
            }

            return ret;
        }
    }
}
