/*
 * Runs a license-support request dialog. Load sorts the product into a price tier, fills the radio
 * options with prices, and starts a background lookup of the customer's address unless the license
 * is open. Choosing an option fills or unlocks the description box. OK packs address, application
 * info and comment for a second worker, which posts the request through SendLog with retries. The
 * completion handler then closes the dialog or shows the error. OK stays disabled while the
 * address lookup runs or the description is empty.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalWelletro;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Controls;
using WelleTro.SELLAZAUpdate.Client;
using WelleTro.SELLAZAUpdate.Shared;

namespace ZalroRix.Shared.GUI.Forms
{
    public class DlgLicenseInfoCustomerSupport : DlgParent
    {
        private System.ComponentModel.IContainer components;
        private GlassButton btnOK;
        private GlassButton btnCancel;
        private System.Windows.Forms.Panel addrPanel;
        private System.Windows.Forms.Label lbTitle;
        private System.Windows.Forms.TextBox tbFirstName;
        private System.Windows.Forms.Label lbFirstName;
        private System.Windows.Forms.TextBox tbTitle;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.Label lbLastName;
        private System.Windows.Forms.Label lbTel;
        private System.Windows.Forms.TextBox tbTel;
        private System.Windows.Forms.Label lbMail;
        private System.Windows.Forms.TextBox tbMail;
        private System.Windows.Forms.Label tbSend;
        private System.Windows.Forms.CheckBox cbWantResponse;
        private System.Windows.Forms.ProgressBar pgBar;
        private System.ComponentModel.BackgroundWorker bgWorkerLogSend;
        private System.ComponentModel.BackgroundWorker bgWorkerLoadAddr;
        private System.Windows.Forms.TextBox tbErrorDescription;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton thirdRB;
        private System.Windows.Forms.RadioButton secondRB;
        private System.Windows.Forms.RadioButton firstRB;

        /// <summary>
        /// Token inside the radio texts and option templates that is replaced by one of the price
        /// strings below.
        /// </summary>
        private string pricePlaceholder = "#PRICE#";
        /// <summary>
        /// Prices for the first and second option in each tier (HOME, 3PC, OFFICE); DlgLogSend_Load
        /// and the radio handlers pick a pair by productType.
        /// </summary>
        private string firstOptHome = "58.00";
        private string secondOptHome = "78.00";
        private string firstOpt3pc = "198.00";
        private string secondOpt3pc = "299.00";
        private string firstOptOffice = "98.00";
        private string secondOptOffice = "118.00";
        /// <summary>
        /// Tier chosen in DlgLogSend_Load; stays "HOME" if the license key or product name is empty
        /// or unmatched.
        /// </summary>
        private string productType = "HOME";

        public DlgLicenseInfoCustomerSupport()
        {
            InitializeComponent();
            // The checkbox is checked by the designer, so while hidden it still sends wantResponse
            // = true.
            cbWantResponse.Visible = false;
            tbSend.Visible = false;
        }

        private void cbWantResponse_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Gathers the request on the UI thread, because the worker must not read controls, then
        /// passes it to bgWorkerLogSend.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            var wantResponse = cbWantResponse.Checked;
            var comment = tbErrorDescription.Text;

            // OK is disabled here and enabled again only by UpdateOKEnabledStatus in the
            // send-completion handler.
            btnOK.Enabled = false;
            ProductInformation productInformation = ProductInformation.Get(DbOpenMode.ReadOnly);
            // Address data is sent only when the panel is shown, which DlgLogSend_Load allows only
            // when a license key exists; otherwise null is sent.
            AddressInfo customerInfo = addrPanel.Visible ?
                new AddressInfo(productInformation.LicenseKey,
                tbMail.Text,
                null, null,
                tbFirstName.Text, tbName.Text,
                null, null, null, null, null,
                tbTel.Text, null, tbTitle.Text, null, null, null, null)
                : null;

            ApplicationInfo appInfo = new ApplicationInfo();

            if (!string.IsNullOrEmpty(productInformation.LicenseKey))
            {
                appInfo.SetLicenseKey(productInformation.LicenseKey);
            }
            appInfo.SetGUID(productInformation.Guid);
            var currentUiculture = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
            // An empty culture name (the invariant culture) falls back to "de".
            appInfo.SetLanguage(string.IsNullOrEmpty(currentUiculture) ? "de" : currentUiculture);

            appInfo.SetSoftwareProduct(productInformation.SoftwareProduct);
            appInfo.SetLicense(productInformation.License);

            var databaseEngine = UserContext.Instance.UsedDatabase.ToString();
            appInfo.SetDatabaseEngine(databaseEngine);

            // RunWorkerAsync throws if the worker is still running, so a second click while
            // sending starts nothing.
            if (!bgWorkerLogSend.IsBusy)
            {
                pgBar.Visible = true;

                // run sending commnet in separate thread
                bgWorkerLogSend.RunWorkerAsync(new Object[] { customerInfo, appInfo, comment, wantResponse });
            }
        }

        /// <summary>
        /// Runs on a worker thread; unpacks the array in the same order btnOK_Click packed it. An
        /// exception from SendLog reaches the completion handler as e.Error.
        /// </summary>
        private void bgWorkerLogSend_DoWork(object sender, DoWorkEventArgs e)
        {
            Object[] args = (Object[])e.Argument;
            AddressInfo customerInfo = (AddressInfo)args[0];
            ApplicationInfo appInfo = (ApplicationInfo)args[1];
            string comment = (string)args[2];
            bool wantResponse = (bool)args[3];

            SendLog(customerInfo, appInfo, comment, wantResponse);
        }

        /// <summary>
        /// Empty comments return without sending anything. Otherwise up to three attempts are made,
        /// with the wait doubling after each failure. Example: fail, sleep 200 ms, fail, sleep 400
        /// ms, fail, then log and rethrow.
        /// </summary>
        public static void SendLog(AddressInfo customerInfo, ApplicationInfo appInfo, string comment, bool wantResponse)
        {
            if (string.IsNullOrEmpty(comment))
            {
                return;
            }

            int numTriesAllowed = 3;
            int sleepTime = 200;

            do
            {
                numTriesAllowed--;

                try
                {
                    // get a memory stream with the request marker
                    using (System.IO.MemoryStream logStream = new System.IO.MemoryStream(1000))
                    {
                        byte[] logBytes = System.Text.Encoding.UTF8.GetBytes("ContactCustomerService");
                        logStream.Write(logBytes, 0, logBytes.Length);
                        logStream.Seek(0, System.IO.SeekOrigin.Begin);
                        string sendLogServer = UserContext.Instance.SendLogServer;
                        // Reaching return ends the loop; only an exception leads to another
                        // attempt.
                        OnlineUpdate.PostCustomerServiceRequest(customerInfo, wantResponse, appInfo, comment, sendLogServer, CheckOnlineUpdate.GetCallbackHandler());
                        return;
                    }
                }
                catch (Exception ex)
                {
                    if (numTriesAllowed == 0)
                    {
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Logic, "Sending Log failed", ex);
                        throw;
                    }
                    else
                    {
                        // wait for some time to solve net problems
                        System.Threading.Thread.Sleep(sleepTime);
                        sleepTime += sleepTime;
                    }
                }
            } while (true);
        }

        /// <summary>
        /// Runs on the UI thread after sending, so controls may be touched. A user abort shows
        /// nothing; other errors are shown, and the dialog stays open for another try.
        /// </summary>
        private void bgWorkerLogSend_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            UpdateOKEnabledStatus();
            pgBar.Visible = false;

            if (e.Error != null)
            {
                if (!(e.Error is UserAbortedException))
                {
                    CheckOnlineUpdate.ProcessOnlineUpdateException(Strings.SendLogFailed, e.Error, this, true);
                }
            }
            else
            {
                DialogResult = DialogResult.OK;
                Close();
                if (addrPanel.Visible && cbWantResponse.Checked)
                    MessageBox.Show(Strings.LicenseInfoSendEmailSuccess, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    MessageBox.Show(Strings.LicenseInfoSendEmailSuccess, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Without a license key, address entry is hidden and no lookup starts. With one, the radio
        /// texts get tier prices and the first option is checked, which runs firstRB_CheckedChanged
        /// and fills the description.
        /// </summary>
        private void DlgLogSend_Load(object sender, EventArgs e)
        {
            ProductInformation productInformation = ProductInformation.Get(DbOpenMode.ReadOnly);
            if (string.IsNullOrEmpty(productInformation.LicenseKey))
            {
                addrPanel.Visible = false;
                cbWantResponse.Visible = false;
            }
            else
            {
                if (productInformation != null)
                {
                    if (!string.IsNullOrEmpty(productInformation.Product))
                    {
                        string product = productInformation.Product.ToUpper();
                        // Order matters: "PM PRO 3PC" must hit the 3PC test before the general PRO
                        // test, which would also match it. "PM PRO" alone becomes OFFICE, and "PM
                        // BASIC" becomes HOME.
                        if (product.StartsWith("PM") && product.Contains("BASIC"))
                        {
                            productType = "HOME";
                            firstRB.Text = firstRB.Text.Replace(pricePlaceholder, firstOptHome);
                            secondRB.Text = secondRB.Text.Replace(pricePlaceholder, secondOptHome);
                        }
                        else if (product.StartsWith("PM") && product.Contains("PRO") && product.Contains("3PC"))
                        {
                            productType = "3PC";
                            firstRB.Text = firstRB.Text.Replace(pricePlaceholder, firstOpt3pc);
                            secondRB.Text = secondRB.Text.Replace(pricePlaceholder, secondOpt3pc);
                        }
                        else if (product.StartsWith("PM") && product.Contains("PRO"))
                        {
                            productType = "OFFICE";
                            firstRB.Text = firstRB.Text.Replace(pricePlaceholder, firstOptOffice);
                            secondRB.Text = secondRB.Text.Replace(pricePlaceholder, secondOptOffice);
                        }
                        else
                        {
                            // Unmatched products show home prices; productType keeps its previous
                            // value.
                            firstRB.Text = firstRB.Text.Replace(pricePlaceholder, firstOptHome);
                            secondRB.Text = secondRB.Text.Replace(pricePlaceholder, secondOptHome);
                        }
                    }
                    firstRB.Checked = true;
                }

                // For an open license we do not need to load customer data
                bool isOpen = productInformation.License.HasValue && ProductCodes.IsLicenseOpenLicense(productInformation.License.Value);
                if (isOpen)
                {
                    addrPanel.Enabled = true;
                    pgBar.Visible = false;
                }
                // run loading customer address in separate thread
                else if (!bgWorkerLoadAddr.IsBusy)
                {
                    pgBar.Visible = true;
                    // The license key is the worker's argument; while it runs,
                    // UpdateOKEnabledStatus keeps OK disabled.
                    bgWorkerLoadAddr.RunWorkerAsync(productInformation.LicenseKey);
                }
            }

            ActiveControl = firstRB;
        }

        /// <summary>
        /// Applies the user's UI culture to the worker thread before the address lookup, whose
        /// result becomes e.Result.
        /// </summary>
        private void bgWorkerLoadAddr_DoWork(object sender, DoWorkEventArgs e)
        {
            UserContext.Instance.SetCurrentThreadUICulture();

            string licenseKey = (string)e.Argument;
            e.Result = CheckOnlineUpdate.GetCustomerAddress(licenseKey);
        }

        /// <summary>
        /// A failed lookup is only logged as a warning, so the dialog stays usable with empty
        /// fields. A null result leaves the fields unchanged. The panel always ends disabled,
        /// showing the loaded data read-only until the third option enables it.
        /// </summary>
        private void bgWorkerLoadAddr_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            pgBar.Visible = false;
            if (e.Error != null)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Logic, Strings.AddressRequestError, e.Error);
            }
            else if (e.Result != null)
            {
                AddressInfo customerInfo = (AddressInfo)e.Result;
                tbTitle.Text = customerInfo.LocalizedTitle;
                tbFirstName.Text = customerInfo.FirstName;
                tbName.Text = customerInfo.LastName;
                tbTel.Text = customerInfo.Tel;
                tbMail.Text = customerInfo.EMail;
            }
            addrPanel.Enabled = true;
            addrPanel.Enabled = false;  // alway disable it
        }

        private void linkShop_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            e.Link.Visited = true;
            Process.Start(Strings.SHOP_URL);
        }

        /// <summary>
        /// Marks an empty description with the error icon and a tooltip on OK, and disables OK;
        /// non-empty text clears both.
        /// </summary>
        private void tbErrorDescription_Validating(object sender, CancelEventArgs e)
        {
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

        /// <summary>
        /// Single rule for OK: no address lookup running and a non-empty description.
        /// </summary>
        private void UpdateOKEnabledStatus()
        {
            btnOK.Enabled = !bgWorkerLoadAddr.IsBusy && !string.IsNullOrEmpty(tbErrorDescription.Text);
        }

        /// <summary>
        /// The first and second options lock the description to a template priced by tier; for
        /// example, 3PC with the first option replaces "#PRICE#" with "198.00". Address editing is
        /// disabled.
        /// </summary>
        private void firstRB_CheckedChanged(object sender, EventArgs e)
        {
            if (firstRB.Checked)
            {
                tbErrorDescription.ReadOnly = true;
                addrPanel.Enabled = false;
                if (productType.Equals("HOME"))
                    tbErrorDescription.Text = Strings.LicenseInfoFirstOption.Replace(pricePlaceholder, firstOptHome);
                else if (productType.Equals("3PC"))
                    tbErrorDescription.Text = Strings.LicenseInfoFirstOption.Replace(pricePlaceholder, firstOpt3pc);
                else if (productType.Equals("OFFICE"))
                    tbErrorDescription.Text = Strings.LicenseInfoFirstOption.Replace(pricePlaceholder, firstOptOffice);
            }
        }

        private void secondRB_CheckedChanged(object sender, EventArgs e)
        {
            if (secondRB.Checked)
            {
                tbErrorDescription.ReadOnly = true;
                addrPanel.Enabled = false;
                if (productType.Equals("HOME"))
                    tbErrorDescription.Text = Strings.LicenseInfoSecondOption.Replace(pricePlaceholder, secondOptHome);
                else if (productType.Equals("3PC"))
                    tbErrorDescription.Text = Strings.LicenseInfoSecondOption.Replace(pricePlaceholder, secondOpt3pc);
                else if (productType.Equals("OFFICE"))
                    tbErrorDescription.Text = Strings.LicenseInfoSecondOption.Replace(pricePlaceholder, secondOptOffice);
            }
        }

        /// <summary>
        /// The third option unlocks the description for free text and re-enables address editing.
        /// </summary>
        private void thirdRB_CheckedChanged(object sender, EventArgs e)
        {
            if (thirdRB.Checked)
            {
                tbErrorDescription.ReadOnly = false;
                addrPanel.Enabled = true;
                tbErrorDescription.Text = Strings.LicenseInfoThirdOption;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: texts and positions come from resources. Wires the two workers, radio,
        /// text and load handlers. The progress bar is a marquee, since neither worker reports
        /// progress.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgLicenseInfoCustomerSupport));
            this.btnOK = new GlassButton();
            this.btnCancel = new GlassButton();
            this.addrPanel = new System.Windows.Forms.Panel();
            this.lbMail = new System.Windows.Forms.Label();
            this.tbMail = new System.Windows.Forms.TextBox();
            this.lbTel = new System.Windows.Forms.Label();
            this.tbTel = new System.Windows.Forms.TextBox();
            this.tbName = new System.Windows.Forms.TextBox();
            this.lbLastName = new System.Windows.Forms.Label();
            this.tbTitle = new System.Windows.Forms.TextBox();
            this.lbTitle = new System.Windows.Forms.Label();
            this.tbFirstName = new System.Windows.Forms.TextBox();
            this.lbFirstName = new System.Windows.Forms.Label();
            this.tbSend = new System.Windows.Forms.Label();
            this.cbWantResponse = new System.Windows.Forms.CheckBox();
            this.pgBar = new System.Windows.Forms.ProgressBar();
            this.bgWorkerLogSend = new System.ComponentModel.BackgroundWorker();
            this.bgWorkerLoadAddr = new System.ComponentModel.BackgroundWorker();
            this.tbErrorDescription = new System.Windows.Forms.TextBox();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.firstRB = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.thirdRB = new System.Windows.Forms.RadioButton();
            this.secondRB = new System.Windows.Forms.RadioButton();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.customPanel.SuspendLayout();
            this.addrPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = System.Drawing.SystemColors.Control;
            this.customPanel.Controls.Add(this.panel1);
            this.customPanel.Controls.Add(this.tbErrorDescription);
            this.customPanel.Controls.Add(this.cbWantResponse);
            this.customPanel.Controls.Add(this.tbSend);
            this.customPanel.Controls.Add(this.addrPanel);
            this.helpProvider.SetShowHelp(this.customPanel, ((bool)(resources.GetObject("customPanel.ShowHelp"))));
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.OuterBorderColor = System.Drawing.Color.Gray;
            this.helpProvider.SetShowHelp(this.btnOK, ((bool)(resources.GetObject("btnOK.ShowHelp"))));
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.helpProvider.SetShowHelp(this.btnCancel, ((bool)(resources.GetObject("btnCancel.ShowHelp"))));
            // 
            // addrPanel
            // 
            resources.ApplyResources(this.addrPanel, "addrPanel");
            this.addrPanel.Controls.Add(this.lbMail);
            this.addrPanel.Controls.Add(this.tbMail);
            this.addrPanel.Controls.Add(this.lbTel);
            this.addrPanel.Controls.Add(this.tbTel);
            this.addrPanel.Controls.Add(this.tbName);
            this.addrPanel.Controls.Add(this.lbLastName);
            this.addrPanel.Controls.Add(this.tbTitle);
            this.addrPanel.Controls.Add(this.lbTitle);
            this.addrPanel.Controls.Add(this.tbFirstName);
            this.addrPanel.Controls.Add(this.lbFirstName);
            this.addrPanel.Name = "addrPanel";
            this.helpProvider.SetShowHelp(this.addrPanel, ((bool)(resources.GetObject("addrPanel.ShowHelp"))));
            // 
            // lbMail
            // 
            resources.ApplyResources(this.lbMail, "lbMail");
            this.lbMail.Name = "lbMail";
            this.helpProvider.SetShowHelp(this.lbMail, ((bool)(resources.GetObject("lbMail.ShowHelp"))));
            // 
            // tbMail
            // 
            resources.ApplyResources(this.tbMail, "tbMail");
            this.tbMail.Name = "tbMail";
            this.helpProvider.SetShowHelp(this.tbMail, ((bool)(resources.GetObject("tbMail.ShowHelp"))));
            // 
            // lbTel
            // 
            resources.ApplyResources(this.lbTel, "lbTel");
            this.lbTel.Name = "lbTel";
            this.helpProvider.SetShowHelp(this.lbTel, ((bool)(resources.GetObject("lbTel.ShowHelp"))));
            // 
            // tbTel
            // 
            resources.ApplyResources(this.tbTel, "tbTel");
            this.tbTel.Name = "tbTel";
            this.helpProvider.SetShowHelp(this.tbTel, ((bool)(resources.GetObject("tbTel.ShowHelp"))));
            // 
            // tbName
            // 
            resources.ApplyResources(this.tbName, "tbName");
            this.tbName.Name = "tbName";
            this.helpProvider.SetShowHelp(this.tbName, ((bool)(resources.GetObject("tbName.ShowHelp"))));
            // 
            // lbLastName
            // 
            resources.ApplyResources(this.lbLastName, "lbLastName");
            this.lbLastName.Name = "lbLastName";
            this.helpProvider.SetShowHelp(this.lbLastName, ((bool)(resources.GetObject("lbLastName.ShowHelp"))));
            // 
            // tbTitle
            // 
            resources.ApplyResources(this.tbTitle, "tbTitle");
            this.tbTitle.Name = "tbTitle";
            this.helpProvider.SetShowHelp(this.tbTitle, ((bool)(resources.GetObject("tbTitle.ShowHelp"))));
            // 
            // lbTitle
            // 
            resources.ApplyResources(this.lbTitle, "lbTitle");
            this.lbTitle.Name = "lbTitle";
            this.helpProvider.SetShowHelp(this.lbTitle, ((bool)(resources.GetObject("lbTitle.ShowHelp"))));
            // 
            // tbFirstName
            // 
            resources.ApplyResources(this.tbFirstName, "tbFirstName");
            this.tbFirstName.Name = "tbFirstName";
            this.helpProvider.SetShowHelp(this.tbFirstName, ((bool)(resources.GetObject("tbFirstName.ShowHelp"))));
            // 
            // lbFirstName
            // 
            resources.ApplyResources(this.lbFirstName, "lbFirstName");
            this.lbFirstName.Name = "lbFirstName";
            this.helpProvider.SetShowHelp(this.lbFirstName, ((bool)(resources.GetObject("lbFirstName.ShowHelp"))));
            // 
            // tbSend
            // 
            resources.ApplyResources(this.tbSend, "tbSend");
            this.tbSend.Name = "tbSend";
            this.helpProvider.SetShowHelp(this.tbSend, ((bool)(resources.GetObject("tbSend.ShowHelp"))));
            // 
            // cbWantResponse
            // 
            resources.ApplyResources(this.cbWantResponse, "cbWantResponse");
            this.cbWantResponse.Checked = true;
            this.cbWantResponse.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbWantResponse.Name = "cbWantResponse";
            this.helpProvider.SetShowHelp(this.cbWantResponse, ((bool)(resources.GetObject("cbWantResponse.ShowHelp"))));
            this.cbWantResponse.UseVisualStyleBackColor = true;
            this.cbWantResponse.CheckedChanged += new System.EventHandler(this.cbWantResponse_CheckedChanged);
            // 
            // pgBar
            // 
            resources.ApplyResources(this.pgBar, "pgBar");
            this.pgBar.Name = "pgBar";
            this.helpProvider.SetShowHelp(this.pgBar, ((bool)(resources.GetObject("pgBar.ShowHelp"))));
            this.pgBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // bgWorkerLogSend
            // 
            this.bgWorkerLogSend.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorkerLogSend_DoWork);
            this.bgWorkerLogSend.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorkerLogSend_RunWorkerCompleted);
            // 
            // bgWorkerLoadAddr
            // 
            this.bgWorkerLoadAddr.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorkerLoadAddr_DoWork);
            this.bgWorkerLoadAddr.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorkerLoadAddr_RunWorkerCompleted);
            // 
            // tbErrorDescription
            // 
            this.tbErrorDescription.AcceptsReturn = true;
            resources.ApplyResources(this.tbErrorDescription, "tbErrorDescription");
            this.tbErrorDescription.Name = "tbErrorDescription";
            this.helpProvider.SetShowHelp(this.tbErrorDescription, ((bool)(resources.GetObject("tbErrorDescription.ShowHelp"))));
            this.tbErrorDescription.TextChanged += new System.EventHandler(this.tbErrorDescription_TextChanged);
            this.tbErrorDescription.Validating += new System.ComponentModel.CancelEventHandler(this.tbErrorDescription_Validating);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // firstRB
            // 
            resources.ApplyResources(this.firstRB, "firstRB");
            this.firstRB.Name = "firstRB";
            this.helpProvider.SetShowHelp(this.firstRB, ((bool)(resources.GetObject("firstRB.ShowHelp"))));
            this.firstRB.TabStop = true;
            this.firstRB.UseVisualStyleBackColor = true;
            this.firstRB.CheckedChanged += new System.EventHandler(this.firstRB_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.thirdRB);
            this.panel1.Controls.Add(this.secondRB);
            this.panel1.Controls.Add(this.firstRB);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            this.helpProvider.SetShowHelp(this.panel1, ((bool)(resources.GetObject("panel1.ShowHelp"))));
            // 
            // thirdRB
            // 
            resources.ApplyResources(this.thirdRB, "thirdRB");
            this.thirdRB.Name = "thirdRB";
            this.helpProvider.SetShowHelp(this.thirdRB, ((bool)(resources.GetObject("thirdRB.ShowHelp"))));
            this.thirdRB.TabStop = true;
            this.thirdRB.UseVisualStyleBackColor = true;
            this.thirdRB.CheckedChanged += new System.EventHandler(this.thirdRB_CheckedChanged);
            // 
            // secondRB
            // 
            resources.ApplyResources(this.secondRB, "secondRB");
            this.secondRB.Name = "secondRB";
            this.helpProvider.SetShowHelp(this.secondRB, ((bool)(resources.GetObject("secondRB.ShowHelp"))));
            this.secondRB.TabStop = true;
            this.secondRB.UseVisualStyleBackColor = true;
            this.secondRB.CheckedChanged += new System.EventHandler(this.secondRB_CheckedChanged);
            // 
            // DlgLicenseInfoCustomerSupport
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.pgBar);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.HelpButton = true;
            this.Name = "DlgLicenseInfoCustomerSupport";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.DlgLogSend_Load);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.pgBar, 0);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            this.addrPanel.ResumeLayout(false);
            this.addrPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
