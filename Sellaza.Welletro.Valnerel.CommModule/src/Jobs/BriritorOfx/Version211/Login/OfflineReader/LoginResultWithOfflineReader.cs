/*
 * Holds the outcome of a login step: a Result created at construction, an optional BankResponse
 * error, and a dialog built from the given content. The dialog is built only when that content is
 * non-empty; otherwise Dialog stays null.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.Login.OfflineReader
{
    public class LoginResultWithOfflineReader
    {
        #region DECLARATION

        private PseudoDialogWithOfflineReader _dialog = null;

        #endregion

        #region CONSTRUCTOR

        public LoginResultWithOfflineReader(string dialog)
        {
            this.Result = new Result();

            // Null or empty content leaves Dialog null, so callers must check it before use.
            if (!string.IsNullOrEmpty(dialog))
            {
                this._dialog = new PseudoDialogWithOfflineReader(dialog);
            }
        }
        #endregion

        #region PROPERTY

        public Result Result { get; set; }
        public BankResponse Error { get; set; }
        public PseudoDialogWithOfflineReader Dialog
        {
            get
            {
                return this._dialog;
            }
        }
        #endregion
    }
}
