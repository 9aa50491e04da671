using System;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;

namespace SELLAZA.ZaldaZo.Forms
{
    /// <summary>
    /// Welcome screen of the club companion for ClubMaker users. It is shown until the user ticks
    /// "don't show again". "Start now" waits for the base data loading (the loading dialog
    /// handed in) and closes the screen with OK.
    /// </summary>
    public class DlgWelcomeV5Lanrelor : Form
    {
        private Cursor PreviousCursor;
        private readonly LoadingDialog loadingDialog;

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            btnStartNow = new Label();
            cbDontShow = new CheckBox();
            SuspendLayout();
            // 
            // btnStartNow
            // 
            btnStartNow.BackColor = Color.Transparent;
            btnStartNow.Location = new Point(346, 462);
            btnStartNow.Size = new Size(189, 43);
            btnStartNow.Name = "btnStartNow";
            btnStartNow.Click += btnStartNow_Click;
            // 
            // cbDontShow
            // 
            cbDontShow.AutoSize = true;
            cbDontShow.BackColor = Color.Transparent;
            cbDontShow.Location = new Point(12, 520);
            cbDontShow.Name = "cbDontShow";
            cbDontShow.UseVisualStyleBackColor = false;
            // 
            // DlgWelcomeV5Lanrelor
            // 
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.ActiveCaption;
            BackgroundImageLayout = ImageLayout.Stretch;
            ClientSize = new Size(880, 550);
            Controls.Add(cbDontShow);
            Controls.Add(btnStartNow);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DlgWelcomeV5Lanrelor";
            ShowIcon = false;
            ResumeLayout(false);
            PerformLayout();
        }

        private Label btnStartNow;
        private CheckBox cbDontShow;
        #endregion

        public DlgWelcomeV5Lanrelor(LoadingDialog loadingDialog)
        {
            this.loadingDialog = loadingDialog;

            InitializeComponent();
            Text = string.Empty;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;

            btnStartNow.MouseEnter += btnStartNow_MouseEnter;
            btnStartNow.MouseLeave += btnStartNow_MouseLeave;
            cbDontShow.CheckedChanged += CbDontShow_CheckedChanged;
            cbDontShow.Text = GetCheckBoxText();

            var img = GetBackgroundImage();
            if (img != null)
                BackgroundImage = img;
        }

        private static string DontShowKey
        {
            get { return $@"LanrelorDontShowPopup_{UserContext.Instance.UserId}"; }
        }

        /// <summary>
        /// True until the user has ticked "don't show again".
        /// </summary>
        public bool ShowIfNeverShownBefore()
        {
            var dontShowWelcomeScreenAgain = GlobalSettings.GetProfileBool("MsgBoxCheck", DontShowKey, false);
            return !dontShowWelcomeScreenAgain.GetValueOrDefault();
        }

        private void CbDontShow_CheckedChanged(object sender, EventArgs e)
        {
            GlobalSettings.WriteProfileBool("MsgBoxCheck", DontShowKey, cbDontShow.Checked);
        }

        private void btnStartNow_MouseLeave(object sender, EventArgs e)
        {
            Cursor = PreviousCursor;
            PreviousCursor = null;
        }

        private void btnStartNow_MouseEnter(object sender, EventArgs e)
        {
            PreviousCursor = Cursor;
            Cursor = Cursors.Hand;
        }

        private void btnStartNow_Click(object sender, EventArgs e)
        {
            // The base data must be there before the caller goes on; the loading dialog closes
            // itself when it is.
            if (loadingDialog != null && !loadingDialog.IsCompleted)
            {
                loadingDialog.ShowDialog(this);
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private Image GetBackgroundImage()
        {
            switch (UserContext.Instance.Language)
            {
                case Constants.UserLanguage.French: return ResourcesFG.FRCM;
                case Constants.UserLanguage.Italian: return ResourcesFG.ITCM;
                case Constants.UserLanguage.English: return ResourcesFG.ENCM;
                default: return ResourcesFG.DECM;
            }
        }

        private string GetCheckBoxText()
        {
            switch (UserContext.Instance.Language)
            {
                case Constants.UserLanguage.French: return ResourcesFG.ChkBox_DontShow_fr;
                case Constants.UserLanguage.Italian: return ResourcesFG.ChkBox_DontShow_it;
                case Constants.UserLanguage.English: return ResourcesFG.ChkBox_DontShow_en;
                default: return ResourcesFG.ChkBox_DontShow_de;
            }
        }
    }
}
