/*
 * Classifies the bank's reply to the contract number and PIN into a Result. GetResult works in a
 * fixed order. A Result assigned through the setter is returned unchanged. Otherwise a missing
 * screen gives 99, a missing name or target gives 1, and only then is the screen name mapped
 * through the switch. The wrapped screen stays readable through Dialog, so the screen that
 * produced the code can still be inspected after GetResult.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Resources;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.Login.AccessKey.Results
{
    /// <summary>
    /// Maps the screen after the contract number and PIN are sent; 0 (sign screen) continues to the
    /// next phase.
    /// </summary>
    public class SendContractNoAndPinResult
    {
        /// <summary>
        /// Stays null unless assigned; the property has no getter, so a value set here can only be
        /// read back through GetResult.
        /// </summary>
        private Result _result;
        public Result Result
        {
            set { _result = value; }
        }

        private PseudoDialogBase _dialog;

        public PseudoDialogBase Dialog
        {
            get { return _dialog; }
        }

        public SendContractNoAndPinResult(string dialog)
        {
            if (!string.IsNullOrEmpty(dialog))
            {
                // Null or empty input leaves _dialog null rather than wrapping an empty string.
                _dialog = new PseudoDialogBase(dialog);
            }
        }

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

            // The target is checked for every screen name, so even a ZticCardLocked or
            // ZticAuthSignDialog screen without a target yields code 1 instead of its own code.
            if (string.IsNullOrEmpty(_dialog.GetTarget()))
            {
                ret.ResultCode = 1;
                ret.ResultDescription = "Invalid Response. Cannot find 'target=' to get the target URL.";
                return ret;
            }


            switch (dialogName)
            {
                case "ZticCardLocked":
                    {
                        // The description built from the bank error is overwritten just below, so
                        // callers always see the fixed card-locked text.
                        BankResponse resp = _dialog.GetError();
                        ret.ResultCode = -3;
                        ret.ResultDescription = resp != null
                                                    ? string.Format("Code = \"{0}\" Message = \"{1}\"", resp.Code,
                                                                    resp.Message)
                                                    : StringResource.BRIRITOR_InvalidAuthorization;
                        
                        ret.ResultDescription = "Card locked. You cannot continue!";
                        break;
                    }
                // Returning to the contract-number screen after the PIN is treated as a wrong PIN
                // (-5), using the bank's message when there is one.
                case "ZticAuthGetContractNrDialog":
                    {
                        BankResponse resp = _dialog.GetError();

                        ret.ResultCode = -5;
                        // For example, a bank code E12 with the message Wrong PIN becomes: Code =
                        // "E12" Message = "Wrong PIN".
                        ret.ResultDescription = resp != null
                                                    ? string.Format("Code = \"{0}\" Message = \"{1}\"", resp.Code,
                                                                    resp.Message)
                                                    : "Invalid PIN. (No error message found.)";
                        break;
                    }
                case "ZticAuthSignDialog":
                    {
                        // 0 is the only success code in this phase, and it is given only for the
                        // sign screen.
                        ret.ResultCode = 0;
                        ret.ResultDescription = string.Empty;
                        break;
                    }
                default:
                    {
                        // The phase label in the text sets this code 9 apart from the code 9 used
                        // by the other login phases.
                        ret.ResultCode = 9;
                        ret.ResultDescription = string.Format("AccessKeyLoginPhase2:Unexpected page received. ({0})", dialogName);
                        break;
                    }
            }

            return ret;
        }
    }
}
