/*
 * Shows a hint page in an embedded browser and lets the user pick one of two radio options,
 * exposing the choice through UsePain. On load the hint text is written to a uniquely named .mht
 * file in the prepared temp folder, and the browser navigates to it. If that file cannot be
 * produced, the dialog closes at once with OK and UsePain true. The OK and Cancel handlers both
 * delete the temp file.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.Core.Log;


namespace ZalroRix.PaymentComponents.PCPayments.Forms {
    public partial class DlgPainHintPostFinance : DlgParent {
        private bool usePain;
        private string fileNameHint;
        private const string DefaultCharset = "ISO-8859-1";
        /// <summary>
        /// Encoding used to write the hint file; ISO-8859-1 stores each character as one byte.
        /// </summary>
        internal static Encoding DefaultFileEncoding = Encoding.GetEncoding(DefaultCharset);


        internal bool UsePain => usePain;


        public DlgPainHintPostFinance() {
            InitializeComponent();

            // Enables OK only when exactly one of the two options is checked. Both CheckedChanged
            // handlers repeat this check.
            btnOK.Enabled = rbPain.Checked && !rbNoPain.Checked ||
                           !rbPain.Checked &&  rbNoPain.Checked;
        }

        private void DlgPainHintPostFinance_Load(object sender, EventArgs e) {
            fileNameHint = WriteTempFilePainHintPostFinance();
            if ((fileNameHint != null) && File.Exists(fileNameHint)) {
                webBrowser1.Navigate(fileNameHint);
            } else {
                // With no hint file to show, the dialog answers OK with UsePain true instead of
                // asking the user.
                usePain = true;
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void btnOK_Click(object sender, EventArgs e) {
            // OK can only be clicked while exactly one option is checked, so this equals
            // rbPain.Checked.
            usePain = rbPain.Checked && !rbNoPain.Checked;
            DialogResult = DialogResult.OK;
            DeleteTempFilePainHintPostFinance();
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            usePain = false;
            DialogResult = DialogResult.Cancel;
            DeleteTempFilePainHintPostFinance();
        }

        private void rbPain_CheckedChanged(object sender, EventArgs e) {
            btnOK.Enabled = rbPain.Checked && !rbNoPain.Checked ||
                           !rbPain.Checked &&  rbNoPain.Checked;

        }

        private void rbNoPain_CheckedChanged(object sender, EventArgs e) {
            btnOK.Enabled = rbPain.Checked && !rbNoPain.Checked ||
                            !rbPain.Checked && rbNoPain.Checked;
        }

        private string WriteTempFilePainHintPostFinance() {
            string fileName = null;
            try {
                // A new GUID on each call gives every dialog instance its own file name.
                fileName = Path.Combine(UserContext.Instance.GetPreparedTempDataPath(), Guid.NewGuid().ToString() + ".mht");

                File.WriteAllText(fileName, Pain.PainHintPostFinance, DefaultFileEncoding);
            }
            catch (Exception ex) {
                string errMsg = string.Format("Error writing to file \"{0}\"", fileName);
                LogManager myLogManager = LogManager.Instance;
                myLogManager.WriteLogMsg(LogManager.LogLevel.FatalError, LogManager.LogType.File, errMsg, ex);

                // Null tells the Load handler that writing failed.
                fileName = null;
            }

            return fileName;
        }

        private void DeleteTempFilePainHintPostFinance() {
            if ((fileNameHint != null) && File.Exists(fileNameHint)) {
                try {
                    File.Delete(fileNameHint);
                }
                catch (Exception ex) {
                    string errMsg = string.Format("Error deleting file \"{0}\"", fileNameHint);
                    LogManager myLogManager = LogManager.Instance;
                    // A failed delete is only logged as a warning and does not change the dialog
                    // result.
                    myLogManager.WriteLogMsg(LogManager.LogLevel.Warn, LogManager.LogType.File, errMsg, ex);
                }
            }
        }
    }
}
