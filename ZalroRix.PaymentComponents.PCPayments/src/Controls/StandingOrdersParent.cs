/*
 * Base user control for standing order lists that gives its subclasses a confirmed batch delete
 * through StandingOrder.DeleteCollection, plus the same visa cursor and visa popup handling as the
 * pending list control. Subclasses pass in their list view, their visa column and the two visa
 * user ids of a row. CountVisum chooses between the one-name and two-name popup, and GetVisum
 * detects whether the current user gave the only visa. dlgVisum holds the single open popup.
 * Unlike the pending list control, the click handler here does not check the four-eyes mandator
 * setting.
 */
using ZalroRix.PaymentComponents.PCPayments.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using System;
using System.Linq;
using System.Windows.Forms;

namespace ZalroRix.PaymentComponents.PCPayments.Controls
{
    public partial class StandingOrdersParent : UserControl
    {
        /// <summary>
        /// Popup currently shown for a visa cell, or null; each click on the visa column closes it
        /// first, so at most one exists.
        /// </summary>
        protected ZalroRix.PaymentComponents.PCPayments.Forms.DlgVisumInfo dlgVisum = null;
        protected bool userHasTransmissionPermission = false;

        public bool IsActiveList = true;

        public StandingOrdersParent()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Virtual hook; the base version ignores rowObject and reports both ids as 0 and an empty
        /// name, so callers get these values unless a subclass overrides it.
        /// </summary>
        public virtual void GetFibuInfo(object rowObject, out int bookingId, out int periodeId, out string fibuName)
        {
            bookingId = periodeId = 0;
            fibuName = string.Empty;
        }

        /// <summary>
        /// Returns true only after the user confirms and DeleteCollection succeeds. An empty
        /// selection, the No answer, or a failed delete all return false, and only a failed delete
        /// shows a message to the user.
        /// </summary>
        protected bool CommonDeleteRows(DataListView listViewDataSet)
        {
            Utilities.LogDebug("Entering CommonDeleteRows", string.Empty);

            if (listViewDataSet.SelectedItems.Count > 0)
            {
                if (MessageBox.Show(string.Format("{0}\r\n\r\n{1}", Strings.StandingOrderDeleteMsg,Strings.String11),
                    Strings.String10, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                {
                    Guid[] selectedDSNs = listViewDataSet.SelectedDSNs;
                    Utilities.LogDebug("CommonDeleteRows: listViewDataSet.GetSelectedDSNs returns array", selectedDSNs.Length.ToString());

                    // On failure, the text in UserContext.Instance.LastErrorMessage is put into
                    // the warning box, so it must have been set by the failing call.
                    if (!StandingOrder.DeleteCollection(selectedDSNs))
                    {
                        MessageBox.Show(string.Format(Strings.String236, UserContext.Instance.LastErrorMessage), Strings.String124,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning); 
                        return false;
                    }

                    Utilities.LogDebug("CommonDeleteRows: DeleteCollection returns true", string.Empty);
                    return true;
                }
            }
            else
            {
                Utilities.LogDebug("CommonDeleteRows: listViewDataSet.SelectedItems.Count <= 0", listViewDataSet.SelectedItems.Count.ToString());
            }

            return false;
        }

        /// <summary>
        /// True when either visa slot, after GetSafeInt, equals userId; for example, slots 2 and 8
        /// with userId 2 give true.
        /// </summary>
        protected bool GetVisum(int? visumUser1, int? visumUser2, int userId)
        {
            if ((visumUser1.GetSafeInt() == userId) || ((visumUser2.GetSafeInt() == userId)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Counts the slots whose GetSafeInt value is above zero, giving 0, 1 or 2; the click
        /// handler acts only on 1 or 2.
        /// </summary>
        protected int CountVisum(int? visumUser1, int? visumUser2) 
        {
            int countVisum = 0;

            if (visumUser1.GetSafeInt() > 0)
            {
                countVisum++;
            }

            if (visumUser2.GetSafeInt() > 0)
            {
                countVisum++;
            }

            return countVisum;
        }

        /// <summary>
        /// The cursor becomes a hand only over the visa column on a subitem whose text parses to a
        /// positive number. Everything else, including a failed parse that leaves 0, resets it to
        /// the default.
        /// </summary>
        protected void OnMouseMoveVisum(object sender, MouseEventArgs e, DataListView listview, OLVColumn columnVisum)
        {
            OLVColumn column = listview.GetHitColumn(e.Location);
            ListViewHitTestInfo hit = listview.HitTest(e.Location);

            if (column != null && hit != null && hit.SubItem != null)
            {
                if (column == columnVisum)
                {
                    int subActionType = 0;
                    int.TryParse(hit.SubItem.Text, out subActionType);

                    if (subActionType > 0)
                    {
                        Cursor = Cursors.Hand;
                    }
                    else
                    {
                        Cursor = Cursors.Default;
                    }
                }
                else
                {
                    Cursor = Cursors.Default;
                }
            }
            else
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Unlike the pending list version, this does not check the four-eyes mandator setting; it
        /// requires only a selected row.
        /// </summary>
        protected void OnMouseClickVisum(object sender, EventArgs e, DataListView listview, OLVColumn columnVisum, int? visumUser1, int? visumUser2)
        {
            if (listview.SelectedItem == null)
            {
                return;
            }

            OLVColumn column = listview.GetHitColumn(MousePosition);
            // The hit test needs client coordinates, so the screen-based MousePosition is
            // converted first.
            ListViewHitTestInfo hit = listview.HitTest(listview.PointToClient(MousePosition));

            if (column != null && hit != null && hit.SubItem != null)
            {
                if (column == columnVisum)
                {
                    int subActionType = 0;
                    int.TryParse(hit.SubItem.Text, out subActionType);

                    // The previous popup is closed even when the clicked cell holds zero, so such
                    // a click only dismisses it.
                    if (dlgVisum != null)
                    {
                        dlgVisum.Close();
                        dlgVisum = null;
                    }

                    if (subActionType > 0)
                    {
                        int countVisum = CountVisum(visumUser1, visumUser2);

                        if (countVisum == 2)
                        {
                            string user1Name = User.GetNameFromId(visumUser1.GetSafeInt());
                            string user2Name = User.GetNameFromId(visumUser2.GetSafeInt());

                            dlgVisum = new DlgVisumInfo(string.Format(Strings.String228, user1Name, user2Name), MousePosition);
                            dlgVisum.Show();
                            return;
                        }

                        // One filled slot: the current user's own visa shows String227. Otherwise
                        // the name for slot 1 is used, slot 2 is tried when that name is null or
                        // empty, and String228 is formatted with an empty second name.
                        if (countVisum == 1)
                        {
                            if (GetVisum(visumUser1, visumUser2, UserContext.Instance.UserId))
                            {
                                dlgVisum = new DlgVisumInfo(Strings.String227, MousePosition);
                                dlgVisum.Show();
                                return;
                            }

                            string userName = User.GetNameFromId(visumUser1.GetSafeInt());

                            if (string.IsNullOrEmpty(userName))
                                userName = User.GetNameFromId(visumUser2.GetSafeInt());

                            dlgVisum = new DlgVisumInfo(string.Format(Strings.String228, userName, string.Empty), MousePosition);
                            dlgVisum.Show();
                        }
                    }
                }
            }
        }
    }
}
