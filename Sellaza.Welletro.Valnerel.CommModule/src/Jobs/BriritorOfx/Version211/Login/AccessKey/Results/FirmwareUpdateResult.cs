/*
 * Turns the screen the bank sends after a firmware update into a Result. The constructor wraps a
 * non-empty screen in a PseudoDialogBase. GetResult then returns an assigned Result if one was
 * set; otherwise it checks that there is a screen with a name and maps that name through a switch.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Resources;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.Login.AccessKey.Results
{
    /// <summary>
    /// Maps the screen returned after a firmware update. Unlike the other phases there is no target
    /// check, since success and failure both end this step.
    /// </summary>
    public class FirmwareUpdateResult
    {
        /// <summary>
        /// Stays null unless set through the write-only Result property; when it is non-null,
        /// GetResult returns it before looking at the screen.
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

        public FirmwareUpdateResult(string dialog)
        {
            if (!string.IsNullOrEmpty(dialog))
            {
                // A null or empty string leaves _dialog null, which GetResult reports as code 99.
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
                ret.ResultDescription = "PseudoDialog, for FirmwareUpdate, is NULL!";
                return ret;
            }


            string dialogName = _dialog.GetDialogName();
            // A screen without a name gives code 1 before any name is compared.
            if (string.IsNullOrEmpty(dialogName))
            {
                ret.ResultCode = 1;
                ret.ResultDescription = "Invalid Response. Cannot find 'name=' to get the next dialogname.";
                return ret;
            }

            // Names are compared exactly and case-sensitively, so ZticFWUpdateOK with a capital K
            // would fall to the default case with code 9.
            switch (dialogName)
            {
                // -1 means the update worked and the whole login must be repeated; it is not an
                // error.
                case "ZticFWUpdateOk":
                    ret.ResultCode = -1;
                    ret.ResultDescription = "Firmware update succesful. Repeat the login.";
                    break;

                case "ZticFWUpdateFailed":
                    ret.ResultCode = -2;
                    ret.ResultDescription = "Firmware update failed.";
                    break;

                default:
                    {
                        ret.ResultCode = 9;
                        ret.ResultDescription = string.Format("Firmwareupdate:Unexpected pseudoDialog found: ({0})", dialogName);
                        break;
                    }
            }

            return ret;
        }
    }
}
