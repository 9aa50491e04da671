/*
 * Collects a required problem description, optional contact details and application metadata, then
 * uploads the current log file to a log server on a background thread. On load it checks the
 * product license. Without a key, the contact fields and the response option are hidden and a shop
 * link is shown instead. With a key that is not an open license, the customer's stored address is
 * fetched in the background to prefill the fields. Clicking OK captures every input on the UI
 * thread and hands it to bgWorkerLogSend, whose SendLog reads, wraps and posts the file with
 * retries. The completion handler either reports the error or sets DialogResult.OK and shows a
 * success message.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalWelletro;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.Core.Init;
using ZalroRix.Shared.GUI.Controls;
using WelleTro.SELLAZAUpdate.Client;
using WelleTro.SELLAZAUpdate.Shared;

namespace ZalroRix.Shared.GUI.Forms
{
    public partial class DlgLogSend : DlgParent
    {
        /// <summary>
        /// Log whose file is read in full on every send; it is set once by the constructor.
        /// </summary>
        private LogFile logFile;
        
        public DlgLogSend(LogFile logFile)
        {
            this.logFile = logFile;

            InitializeComponent();
        }

        private void cbWantResponse_CheckedChanged(object sender, EventArgs e)
        {
            addrPanel.Enabled = cbWantResponse.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // A hidden checkbox (no license key) counts as no response wanted, whatever its
            // checked state.
            bool wantResponse = cbWantResponse.Visible ? cbWantResponse.Checked : false;
            string comment = tbErrorDescription.Text;
            // Disabled here so a second click cannot start another upload; UpdateOKEnabledStatus
            // sets it again when the send completes.
            btnOK.Enabled = false;
            ProductInformation product = ProductInformation.Get();
            // Contact data is sent only when the address panel is shown, otherwise null is passed.
            // The positional nulls are address fields this dialog does not collect.
            AddressInfo customerInfo = 
                addrPanel.Visible ? 
                new AddressInfo(
                    product.LicenseKey,
                    tbMail.Text,
                    null,
                    null,
                    tbFirstName.Text,
                    tbName.Text,
                    null,
                    null,
                    null,
                    null,
                    null,
                    tbTel.Text,
                    null,
                    tbTitle.Text,
                    null,
                    null,
                    null,
                    null)
                : null;

            ApplicationInfo appInfo = new ApplicationInfo();
            // A null or empty license key is left unset rather than passed on.
            if (!string.IsNullOrEmpty(product.LicenseKey))
            {
                appInfo.SetLicenseKey(product.LicenseKey);
            }

            appInfo.SetGUID(product.Guid);
            string language = Thread.CurrentThread.CurrentUICulture.Name;
            // The invariant culture has an empty name, so "de" is used as the language in that
            // case.
            appInfo.SetLanguage(string.IsNullOrEmpty(language) ? "de" : language);

            appInfo.SetSoftwareProduct(product.SoftwareProduct);
            appInfo.SetLicense(product.License);

            string databaseEngineString = UserContext.Instance.UsedDatabase.ToString();
            appInfo.SetDatabaseEngine(databaseEngineString);

            if (!bgWorkerLogSend.IsBusy)
            {
                pgBar.Visible = true;
                // The four values are packed in this fixed order and unpacked by index in
                // bgWorkerLogSend_DoWork, so both places must change together.
                bgWorkerLogSend.RunWorkerAsync(
                    new object[] { customerInfo, appInfo, comment, wantResponse });
            }
        }

        private void bgWorkerLogSend_DoWork(object sender, DoWorkEventArgs e)
        {
            object[] args = (object[])e.Argument;
            AddressInfo customerInfo = (AddressInfo)args[0];
            ApplicationInfo appInfo = (ApplicationInfo)args[1];
            string comment = (string)args[2];
            bool wantResponse = (bool)args[3];

            SendLog(logFile, customerInfo, appInfo, comment, wantResponse);
        }

        /// <summary>
        /// Public and static so the upload can run without the dialog. It is synchronous and blocks
        /// the calling thread for the read, the post and any retry pauses.
        /// </summary>
        public static void SendLog(LogFile logFile, AddressInfo customerInfo, ApplicationInfo appInfo, string comment, bool wantResponse)
        {
            // try up to 3 times with growing pauses between
            int retries = 3;
            // Trace: attempt 1 leaves retries at 2, attempt 2 at 1, attempt 3 at 0. The first two
            // failures are followed by pauses of 200 ms and 400 ms, and a third failure is logged
            // and rethrown.
            int pauseMilliSecondsBetweenRetries = 200;
            do
            {
                retries--;
                try
                {
                    // FileShare.ReadWrite lets the file open even while another handle has it open
                    // for writing.
                    using (FileStream sr = new FileStream(logFile.LogFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        using (MemoryStream resultStream = new MemoryStream(1000))
                        {
                            int bytesRead;
                            // The file bytes are copied unchanged, in 1000-byte chunks, between
                            // UTF-8 "<logfile>" and "</logfile>" markers.
                            byte[] logfileStart = Encoding.UTF8.GetBytes("<logfile>");
                            resultStream.Write(logfileStart, 0, logfileStart.Length);
                            byte[] buffer = new byte[1000];
                            while ((bytesRead = sr.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                resultStream.Write(buffer, 0, bytesRead);
                            }
                            byte[] logfileEnd = Encoding.UTF8.GetBytes("</logfile>");
                            resultStream.Write(logfileEnd, 0, logfileEnd.Length);
                            // Rewinds so PostLogFile reads the payload from its first byte rather
                            // than from the end left by the writes.
                            resultStream.Seek(0, SeekOrigin.Begin);
                            sr.Close();

                            string sendLogServerAddress = UserContext.Instance.SendLogServer;
                            OnlineUpdate.PostLogFile(resultStream, customerInfo, wantResponse, appInfo, comment, sendLogServerAddress, CheckOnlineUpdate.GetCallbackHandler());
                            // Success leaves the loop at once; an exception from reading or
                            // posting skips this and falls through to the pause.
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Earlier failures are swallowed so the next attempt can run. Only the last
                    // one is logged and rethrown, reaching RunWorkerCompleted as e.Error.
                    if (retries == 0)
                    {
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.FILE, "Sending Log failed", ex);
                        throw;
                    }
                }
                Thread.Sleep(pauseMilliSecondsBetweenRetries);
                pauseMilliSecondsBetweenRetries += pauseMilliSecondsBetweenRetries;
            }
            while (retries >= 0);
        }

        private void bgWorkerLogSend_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Recomputes OK from the description text and the address lookup, so the user can try
            // again after an error.
            UpdateOKEnabledStatus();
            pgBar.Visible = false;
            if (e.Error != null)
            {
                // A UserAbortedException shows no message; any other error goes to the shared
                // online-update error handling with the send-failed text.
                if (!(e.Error is UserAbortedException))
                {
                    CheckOnlineUpdate.ProcessOnlineUpdateException(Strings.SendLogFailed, e.Error, this, true);
                }
            }
            else
            {
                // DialogResult.OK tells the caller that the log was sent.
                DialogResult = DialogResult.OK;
                this.Close();

                // The extra response note is shown only when contact data was visible and the user
                // asked for a reply.
                if (addrPanel.Visible && cbWantResponse.Checked)
                {
                    MessageBox.Show(Strings.SendLogSuccess + Environment.NewLine + Strings.SendLogSuccessResponse, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(Strings.SendLogSuccess, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        private void DlgLogSend_Load(object sender, EventArgs e)
        {
            ProductInformation product = ProductInformation.Get();
            // With no license key no address can be loaded or sent, so the contact area is
            // replaced by the no-license notice and the shop link.
            if (string.IsNullOrEmpty(product.LicenseKey))
            {
                addrPanel.Visible = false;
                cbWantResponse.Visible = false;
                lbNoLicense.Visible = true;
                lbShop.Visible = true;
                linkShop.Visible = true;
            }
            else
            {
                // Open licenses skip the address lookup and enable the fields empty for the user
                // to fill in.
                if (product.License != null && ProductCodes.IsLicenseOpenLicense(product.License.Value))
                {
                    addrPanel.Enabled = true;
                    pgBar.Visible = false;
                }
                else
                {
                    // The IsBusy check prevents a second lookup. While it runs,
                    // UpdateOKEnabledStatus keeps OK disabled.
                    if (!bgWorkerLoadAddr.IsBusy)
                    {
                        pgBar.Visible = true;
                        bgWorkerLoadAddr.RunWorkerAsync(product.LicenseKey);
                    }
                }
            }

            // Focus starts in the description box, the one field OK depends on.
            this.ActiveControl = tbErrorDescription;
        }

        private void bgWorkerLoadAddr_DoWork(object sender, DoWorkEventArgs e)
        {
            // Applies the user's UI culture to this worker thread so culture-dependent results of
            // the lookup match the UI.
            UserContext.Instance.SetCurrentThreadUICulture();
            string licenseKey = (string)e.Argument;
            e.Result = CheckOnlineUpdate.GetCustomerAddress(licenseKey);
        }

        private void bgWorkerLoadAddr_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            pgBar.Visible = false;
            // A failed lookup is only logged as a warning, and the fields keep whatever they held.
            if (e.Error != null)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.WARN, LogManager.LogType.FILE, Strings.AddressRequestError, e.Error);
            }
            else if (e.Result != null)
            {
                AddressInfo ai = (AddressInfo)e.Result;
                tbTitle.Text = ai.LocalizedTitle;
                tbFirstName.Text = ai.FirstName;
                tbName.Text = ai.LastName;
                tbTel.Text = ai.Tel;
                tbMail.Text = ai.EMail;
            }
            // Enabled in every outcome so contact data can be typed even when the lookup failed or
            // returned nothing.
            addrPanel.Enabled = true;
        }

        private void linkShop_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            e.Link.Visited = true;
            // Opens the shop URL through the shell.
            System.Diagnostics.Process.Start(Strings.SHOP_URL);
        }

        private void tbErrorDescription_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // When the description is empty, shows the mandatory-comment error next to the box and
            // as a tooltip on OK; once text is present, clears both.
            if (string.IsNullOrEmpty(tbErrorDescription.Text))
            {
                errorProvider.SetError(tbErrorDescription, Strings.SendLogCommentMandatory);
                btnOK.Enabled = false;
                toolTip.SetToolTip(btnOK, Strings.SendLogCommentMandatory);
            }
            else
            {
                errorProvider.SetError(tbErrorDescription, null);
                toolTip.SetToolTip(btnOK, null);
                btnOK.Enabled = true;
            }
        }

        private void tbErrorDescription_TextChanged(object sender, EventArgs e)
        {
            UpdateOKEnabledStatus();
        }

        private void UpdateOKEnabledStatus()
        {
            // OK is enabled only while no address lookup is running and the description is
            // non-empty. For example, typing while the lookup runs still leaves it disabled.
            btnOK.Enabled = !bgWorkerLoadAddr.IsBusy && !string.IsNullOrEmpty(tbErrorDescription.Text);
        }
    }
}
