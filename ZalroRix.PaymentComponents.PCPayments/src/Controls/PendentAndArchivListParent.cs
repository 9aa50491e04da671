/*
 * Base user control for payment lists that gives its subclasses three shared behaviours: deleting
 * the selected rows of a DataListView through DeletwelleTroManager, showing a hand cursor over
 * visa cells that hold a positive number, and opening a small DlgVisumInfo popup at the mouse when
 * such a cell is clicked. Subclasses pass in their own list view, their visa column and the two
 * visa user ids of a row. CountVisum and GetVisum choose which popup text is shown. At most one
 * popup is kept in dlgVisum, and it is closed before each click on the visa column is evaluated.
 */
using System;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.PaymentComponents.PCPayments.Managers;

using ZalroRix.Shared.GUI.Controls;
using ZalroRix.PaymentComponents.PCPayments.Forms;
using ZalroRix.Shared.GUI;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentComponents.PCPayments.Controls
{
    public partial class PendentAndArchivListParent : UserControl
    {
        /// <summary>
        /// Popup currently shown for a visa cell, or null; the click handler closes and clears it
        /// before it decides whether to open a new one, so only one is open at a time.
        /// </summary>
        protected ZalroRix.PaymentComponents.PCPayments.Forms.DlgVisumInfo dlgVisum = null;
        protected bool userHasTransmissionPermission = false;

        public PendentAndArchivListParent()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns false without any delete call when nothing is selected; otherwise the ids from
        /// SelectedDSNs for all selected rows are handed over in one batch.
        /// </summary>
        protected bool CommonDeleteRows(DataListView listViewDataSet)
        {
            Utilities.LogDebug("Entering CommonDeleteRows", string.Empty);

            // No confirmation is asked here, unlike the standing order list; the result of
            // DeletwelleTros is returned directly.
            if (listViewDataSet.SelectedItems.Count > 0)
            {
                    Guid[] selectedDSNs = listViewDataSet.SelectedDSNs;

                    // The empty first argument is passed as given; success or failure is decided
                    // entirely by DeletwelleTros.
                    return DeletwelleTroManager.DeletwelleTros(string.Empty, selectedDSNs);
            }
            else
            {
                Utilities.LogDebug("CommonDeleteRows: listViewDataSet.SelectedItems.Count <= 0", listViewDataSet.SelectedItems.Count.ToString());
            }

            return false;
        }


        /// <summary>
        /// True when either visa slot, after GetSafeInt, equals the given user id; for example,
        /// slots 5 and 7 with userId 7 give true, and with userId 4 give false.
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
        /// Counts the filled visa slots, from 0 to 2; a slot counts only when its GetSafeInt value
        /// is above zero, so slots 3 and 0 give 1.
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
        /// The hand cursor appears only when the pointer is over the given visa column, on a
        /// subitem whose text parses to a number above zero. Any other column, a missing hit, or
        /// text that does not parse (TryParse then leaves 0) resets the cursor to the default, so
        /// the hand marks exactly the cells the click handler acts on.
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
        /// Acts only when the current mandator uses the four-eyes setting and a row is selected;
        /// the two visa ids are supplied by the caller.
        /// </summary>
        protected void OnMouseClickVisum(object sender, EventArgs e, DataListView listview, OLVColumn columnVisum, int? visumUser1, int? visumUser2)
        {
            if (!UserContext.Instance.CurrentMandator4Eyes)
                return;

            if (listview.SelectedItem == null)
            {
                return;
            }

            OLVColumn column = listview.GetHitColumn(MousePosition);
            // MousePosition is in screen coordinates, so it is converted to the list's client
            // coordinates for the hit test; the popup itself is placed at the screen position.
            ListViewHitTestInfo hit = listview.HitTest(listview.PointToClient(MousePosition));

            if (column != null && hit != null && hit.SubItem != null)
            {
                if (column == columnVisum)
                {
                    int subActionType = 0;
                    int.TryParse(hit.SubItem.Text, out subActionType);

                    // Closing happens before the value check, so a click on a visa cell that shows
                    // zero only dismisses the old popup.
                    if (dlgVisum != null)
                    {
                        dlgVisum.Close();
                        dlgVisum = null;
                    }

                    // With no filled slot (CountVisum returns 0), no new popup is opened.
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

                        // With one filled slot, the current user's own visa shows String227; for
                        // example, slots 0 and 9 with current user 9. Otherwise the slot 1 name is
                        // looked up, slot 2 is tried when that name is null or empty, and
                        // String228 gets an empty second name.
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
