/*
 * Turns the bank's first reply of the access-key login into a Result. The same pattern applies: a
 * Result set through the write-only property wins. Otherwise the wrapped dialog must exist, have a
 * name and, except for the firmware-update page, have a target. The dialog name is then mapped to
 * a code. Only ZticAuthGetContractNrDialog, the page expected next, gives 0. Locked card (-3),
 * initial PIN change (-4), firmware update (-10), missing card (9) and unknown pages (9) each stop
 * the login.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Resources;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.Login.AccessKey.Results
{
    public class EstablishConnectionResult
    {
        /// <summary>
        /// When set to a non-null value, this replaces all parsing in GetResult.
        /// </summary>
        private Result _result;
        public Result Result
        {
            set { _result = value; }
        }

        /// <summary>
        /// This stays null for null or empty constructor text, which leads to code 99.
        /// </summary>
        private PseudoDialogBase _dialog;

        public PseudoDialogBase Dialog
        {
            get { return _dialog; }
        }

        public EstablishConnectionResult(string dialog)
        {
            if (!string.IsNullOrEmpty(dialog))
            {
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

            // ZticFWUpdate is exempt from the target check, so that page reaches the switch and
            // yields -10 even without a target. Every other name without a target gets code 1.
            if (string.IsNullOrEmpty(_dialog.GetTarget()) && (dialogName != "ZticFWUpdate"))
            {
                ret.ResultCode = 1;
                ret.ResultDescription = "Invalid Response. Cannot find 'target=' to get the target URL.";
                return ret;
            }

            switch (dialogName)
            {
                case "ZticCardLocked":
                    ret.ResultCode = -3;
                    ret.ResultDescription = "Card locked. You cannot continue!";
                    break;

                case "ZticInitialPinChange":
                    ret.ResultCode = -4;
                    ret.ResultDescription = "Please login with your browser and change your initial PIN.";
                    break;

                case "ZticFWUpdate":
                    ret.ResultCode = -10;
                    ret.ResultDescription = "Update Firmware.";
                    break;

                // Here the contract-number dialog means success. The same name gives -5 in
                // ConfirmContractAndPinResult.
                case "ZticAuthGetContractNrDialog":
                    ret.ResultCode = 0;
                    ret.ResultDescription = string.Empty;
                    break;

                case "ZticNoCard":
                    // A missing card shares code 9 with unexpected pages, so only the description
                    // tells them apart.
                    ret.ResultCode = 9;
                    ret.ResultDescription = "The card is not inserted!";
                    break;
                
                default:
                    {
                        ret.ResultCode = 9;
                        ret.ResultDescription = string.Format("AccessKeyLoginPhase1:Unexpected page received. ({0})", dialogName);
                        break;
                    }
            }

            return ret;
        }
    }
}
