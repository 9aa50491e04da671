/*
 * Creates a new booking text or edits an existing one through the BookingText data layer. The
 * constructor sets modifiedID: Guid.Empty means insert mode, any other Guid means edit mode, and
 * in edit mode Load fills the text box from that record. On OK, Validate rejects blank or
 * duplicate text, then Insert or Update is called with the trimmed text. Success sets DialogResult
 * to OK; failure shows a warning with the user context's last error. After an insert, AddedID
 * gives the new record's Guid.
 */
using System;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    public partial class DlgBookingText : DlgParent
    {
        /// <summary>
        /// Stays Guid.Empty unless an insert in btnOK_Click returned a non-empty id, so callers
        /// should read it only after the dialog closed with OK.
        /// </summary>
        public Guid AddedID { get { return addedID; } }
        private Guid addedID = Guid.Empty;
        /// <summary>
        /// Guid.Empty selects insert mode and any other value is the record being edited; Load, OK
        /// and Validate all branch on it.
        /// </summary>
        private Guid modifiedID = Guid.Empty;

        public DlgBookingText()
        {
            this.modifiedID = Guid.Empty;
            InitializeComponent();
        }

        public DlgBookingText(Guid nID) {
            this.modifiedID = nID;
            InitializeComponent();
        }

        private void DlgBookingText_Load(object sender, EventArgs e) {
            if (modifiedID != Guid.Empty) {
                LoadMask();
            }
        }

        private void btnOK_Click(object sender, EventArgs e) {
            // A failed check returns before any database call and leaves the dialog open.
            if (!Validate()) return;
            bool ret = false;
            if (modifiedID == Guid.Empty) {
                this.addedID = ZalroRix.Shared.DAL.DalUserData.BookingText.Insert(tbBookingText.Text.Trim());
                // Insert reports failure by returning Guid.Empty, so only a non-empty id counts as
                // success.
                if (this.addedID != Guid.Empty)
                    ret = true;
            } else {
                ret = ZalroRix.Shared.DAL.DalUserData.BookingText.Update(this.modifiedID, tbBookingText.Text.Trim());
            }
            if (ret) {
                // Setting DialogResult closes the modal dialog; on failure it stays open so the
                // user can retry or cancel.
                this.DialogResult = DialogResult.OK;
            } else {
                string sMsg = string.Format("{0}\n{1}", Strings.String5, UserContext.Instance.LastErrorMessage);
                MessageBox.Show(this, sMsg, null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void LoadMask() {
            tbBookingText.Text = ZalroRix.Shared.DAL.DalUserData.BookingText.GetTextFromId(this.modifiedID);
        }

        private bool Validate() {
            if (tbBookingText.Text.Trim().Length == 0) {
                Balloon.Instance.ShowBalloonMessage(this, Strings.String336, this.tbBookingText, true);
                return false;
            }

            Guid duplicID = Guid.Empty;
            // Finds an existing record with the same trimmed text. Example: editing record A to a
            // text that record B already has gives duplicID = B, which differs from A and is
            // rejected; keeping A's own text gives duplicID = A, which is accepted.
            duplicID = BookingText.GetIdFromText(tbBookingText.Text.Trim());
            if (modifiedID != Guid.Empty) {
                if (duplicID != Guid.Empty && duplicID != modifiedID) {
                    Balloon.Instance.ShowBalloonMessage(this, Strings.String337, tbBookingText, true);
                    return false;
                }
            } else {
                // In insert mode any match at all is a duplicate.
                if (duplicID != Guid.Empty) {
                    Balloon.Instance.ShowBalloonMessage(this, Strings.String337, tbBookingText, true);
                    return false;
                }
            }
            return true;
        }
    }
}
