/*
 * Decides whether to show a reminder that the maintenance period is ending or has ended, and
 * handles the dialog's buttons. A caller runs LoadData first and shows the dialog only when it
 * returns true. LoadData fills in the end date and sets daysLeft, which the No button later uses.
 * A "remind me later" choice is saved in the profile together with the 60, 30 or 7 day bucket in
 * effect, so the reminder stays hidden until the remaining days move into another bucket.
 */
#region

using System;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalWelletro;
using ZalroRix.Shared.GUI.Controls;

#endregion

namespace ZalroRix.Shared.GUI.Forms
{
    public partial class DlgLicenseInfo : DlgParent
    {
        private string queryText;
        private bool expired;
        /// <summary>
        /// Days left until the maintenance end. It stays -1 before loading and after expiry, which
        /// keeps btnNo_Click from saving a reminder.
        /// </summary>
        private int daysLeft = -1;
        /// <summary>
        /// Profile section and keys that hold the hidden flag and the bucket in which it was set.
        /// </summary>
        private string section = "LicenseInfo";
        private string key = "RemindMeLater";
        private string keyDays = "RemindMeLaterDays";

        public DlgLicenseInfo()
        {
            // The settings below run after InitializeComponent so they replace the designer
            // values, such as TopMost and the picture image.
            InitializeComponent();
            Icon = UserContext.Instance.ProgramIcon;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = false;
            this.BringToFront();

            pictureBox1.Image = SystemIcons.Warning.ToBitmap();
        }

        public bool LoadData()
        {
            try
            {
                // With a null end date the method falls through and returns false, so no dialog is
                // shown.
                DateTime? licEnd = LicenseKeyChecker.GetMaintenanceEnd();
                if (licEnd != null)
                {
                    // Subscription licences never get this reminder.
                    if (LicenseKeyChecker.GetLicenseAbo())
                    {
                        return false;
                    }

                    var text = lbMsg.Text;
                    // The label's resource text holds a date placeholder, which is replaced by the
                    // end date in day.month.year form.
                    text = text.Replace("[DD.MM.YYYY]", licEnd.Value.Date.ToString("dd.MM.yyyy"));
                    lbMsg.Text = text;

                    DateTime dateNow = DateTime.Now.Date;

                    if (dateNow <= licEnd)
                    {
                        // Both dates are at midnight, so Days counts whole days; an end date of
                        // today gives 0.
                        daysLeft = licEnd.Value.Subtract(dateNow).Days;

                        if (daysLeft > 60)
                        {
                            return false;
                        }

                        // Within 60 days the dialog is shown unless the user postponed it in the
                        // current bucket.
                        if (!ShowLicenseInfo(daysLeft))
                        {
                            return false;
                        }

                        return true;
                    }

                    // Once the end date has passed, the dialog is shown every time and cannot be
                    // postponed, because the No button is hidden.
                    daysLeft = -1;
                    expired = true;
                    btnNo.Visible = false;
                    return true;
                }
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Exception, LogManager.LogType.FileOnly, "License Info Maint. end: " + ex);
            }

            return false;
        }

        /// <summary>
        /// Maps remaining days to a bucket: 45 gives 60, 10 gives 30, and 0 to 7 give 7. More than
        /// 60 or a negative value gives -1.
        /// </summary>
        private int DaysSpan(int days)
        {
            int daySpan = -1;

            if (days <= 60 && days > 30) { daySpan = 60; }
            else
                if (days <= 30 && days > 7) { daySpan = 30; }
            else
                    if (days <= 7 && days >= 0) { daySpan = 7; }

            return daySpan;
        }

        private void SetProfileValueForReminder(int days, bool val)
        {
            int daySpan = DaysSpan(days);

            GlobalSettings.WriteProfileBool(section, key, val);
            GlobalSettings.WriteProfileInt(section, keyDays, daySpan);
        }

        private bool ShowLicenseInfo(int dLeft)
        {
            bool isHideLicenseInfo = GlobalSettings.GetProfileBool(section, key, false) ?? false;
            int valLicenseInfoDays = GlobalSettings.GetProfileInt(section, keyDays, -1);

            // Example: postponing with 40 days left saves bucket 60. At 25 days the bucket is 30,
            // so the flag is cleared, the new bucket is saved and the dialog shows again.
            if (DaysSpan(dLeft) != valLicenseInfoDays)
            {
                SetProfileValueForReminder(dLeft, false);
                isHideLicenseInfo = false;
            }
            return isHideLicenseInfo == false;
        }

        private void DlgNovaUpdate_Load(object sender, EventArgs e)
        {
        }

        private void tbUpdateDetails_Click(object sender, EventArgs e)
        {
            ProductInformation prodInfo = ProductInformation.Get();
            // Without product data nothing happens and the dialog stays open.
            if(prodInfo != null && !string.IsNullOrEmpty(prodInfo.Product))
            {
                // The name is upper-cased so the edition checks below ignore letter case; each
                // match opens an upgrade page with the licence key appended and closes the dialog
                // with OK.
                var prodbez = prodInfo.Product.ToUpper();
                if (prodbez.StartsWith("PM") && prodbez.Contains("BASIC"))
                {
                    System.Diagnostics.Process.Start("https://shop.vendor.example/de/upgrade-paymaker-six.html?licensekey=" + prodInfo.LicenseKey);
                    this.DialogResult = DialogResult.OK;
                    return;
                }

                // This check must come before the plain PRO check, which would also match names
                // containing 3PC.
                if (prodbez.StartsWith("PM") && prodbez.Contains("PRO") && prodbez.Contains("3PC"))
                {
                    System.Diagnostics.Process.Start("https://shop.vendor.example/de/upgrade-paymaker-pro-multi.html?licensekey=" + prodInfo.LicenseKey);
                    this.DialogResult = DialogResult.OK;
                    return;
                }

                if (prodbez.StartsWith("PM") && prodbez.Contains("PRO"))
                {
                    System.Diagnostics.Process.Start("https://shop.vendor.example/de/upgrade-paymaker-pro.html?licensekey=" + prodInfo.LicenseKey);
                    this.DialogResult = DialogResult.OK;
                    return;
                }

                // Any other product name gets the same page as the basic edition.
                System.Diagnostics.Process.Start("https://shop.vendor.example/de/upgrade-paymaker-six.html?licensekey=" + prodInfo.LicenseKey);
                this.DialogResult = DialogResult.OK;
                return;
            }            
        }

        private void glassButton1_Click(object sender, EventArgs e)
        {
            using (DlgLicenseInfoCustomerSupport dlg = new DlgLicenseInfoCustomerSupport())
            {
                dlg.ShowDialog();
            }
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.vendor.example/pmlicence");
            this.DialogResult = DialogResult.OK;
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            // The flag is saved only while a bucket applies; values outside 0 to 60 would save
            // bucket -1.
            if (daysLeft <= 60 && daysLeft >= 0)
            {
                SetProfileValueForReminder(daysLeft, true);
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}
