/*
 * Shows the transactions of one account within a date range together with their category
 * assignments, and lets the user edit an assignment, mark assignments as skipped, and run the
 * account's category rules over the rows. Work is staged and then settled when the dialog closes:
 * Load purges pending assignments for the range, OK commits purges and assignments, and Cancel
 * purges pending assignments and recovers pending purges using the description ids captured on the
 * first populate. When the dialog is shown, it runs the rules on a BackgroundWorker under a wait
 * window if the account has rules, and reloads the list afterwards. PopulateDataListView is the
 * single place that reloads rows from the database, rebinds the column getters and renderers, and
 * restores a selection, so every edit path ends by calling it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.NavigationPane;
using ZalroRix.Shared.Printing;
using System.Drawing;
using ZalroRix.Shared.PayMaker32Interface;

namespace ZalroRix.PaymentComponents.PCAccounts.Forms
{
    public partial class DlgAssignCategorySummary : DlgParent
    {
        private readonly Guid accountId;
        private readonly DebitAccountType accountType;
        private readonly DateTime dateFrom, dateTo;
        /// <summary>
        /// Holds the collection currently bound to the list; each PopulateDataListView call
        /// replaces it with a fresh query result.
        /// </summary>
        private VWAccountTransactionAssignmentsCollection transactions = null;
        /// <summary>
        /// Created in LaunchRoules, updated from ProgressChanged and closed in RunWorkerCompleted,
        /// so it exists only while a rule run is in progress.
        /// </summary>
        private DlgWaitWindow wait;
        /// <summary>
        /// Description ids that existed when rows first loaded; they are handed to the edit dialog
        /// and to RecoverPendingPurges on Cancel so the state at opening can be restored.
        /// </summary>
        private HashSet<Guid> _originalAccountDescriptionIds = null;
        #region Constructors

        /// <summary>
        /// Widens the form by the difference between the total column width (plus scroll bar and a
        /// 10 px margin) and the list's current width, so all columns fit. For example, 700 px of
        /// columns, a 17 px scroll bar and a 600 px list turn an 800 px form into 927 px. The
        /// height is the primary monitor height minus 60.
        /// </summary>
        public DlgAssignCategorySummary(Guid accountId, DebitAccountType accountType, DateTime dateFrom, DateTime dateTo)
        {
            InitializeComponent();
            this.accountId = accountId;
            this.accountType = accountType;
            this.dateFrom = dateFrom;
            this.dateTo = dateTo;

            int width = this.listViewDataSet.GetAllColumnWidth() + vScrollBar1.Width + 10;
            int listViewWidth = this.listViewDataSet.Width;
            this.Size = new System.Drawing.Size(width - listViewWidth + this.Size.Width, 
                                                SystemInformation.PrimaryMonitorSize.Height - 60);
            listViewDataSet.AlternateRowBackColor = ((NavigateBar)UserContext.Instance.NavigateBar).NavigateBarColorTable.AlternateData;
        }

        /// <summary>
        /// Same as the main constructor, but looks up the account type from the id.
        /// </summary>
        public DlgAssignCategorySummary(Guid accountId, DateTime dateFrom, DateTime dateTo)
            : this(accountId, Account.GetTypeFromID(accountId), dateFrom, dateTo)
        {
        }

        #endregion

        #region Events

        /// <summary>
        /// Clears leftover pending assignments for this account and range before the user sees
        /// anything, so the list starts from committed data.
        /// </summary>
        private void DlgAttachCategorySummary_Load(object sender, EventArgs e)
        {
            this.Icon = System.Drawing.Icon.FromHandle(Images.kategorien_zuweisen.GetHicon());
            this.Text = string.Format(Strings.String109,
                Account.GetAccountFromID(this.accountId, true));

            AccountTransactionDescription.PurgePendingAssignments(this.accountId, this.dateFrom, this.dateTo); 
        }

        /// <summary>
        /// A null collection only loads the list. Otherwise it disables the inputs, shows a topmost
        /// wait window and starts the worker with the filter state; the collection itself is only
        /// checked for null, because the worker loads the active rules again.
        /// </summary>
        private void LaunchRoules(VWCategoryRouleCollection roules)
        {
            if (roules == null)
            {
                this.PopulateDataListView(Guid.Empty);
                return;
            }

            // Lets queued window messages, such as the closing of a preceding message box, be
            // handled before the controls are disabled.
            Application.DoEvents();
            EnableDisable(this.Controls, false);
            
            this.wait = new DlgWaitWindow(Strings.String137, true,
                                          bScroller: false,
                                          doWork: null,
                                          runWorkerCompleted: null,
                                          cancellationText: null,
                                          theCaller: null,
                                          argument: null,
                                          image: null);
            this.wait.TopMost = true;
            this.wait.Show();
            this.bgwExecute.RunWorkerAsync(chbFilter.Checked);
        }

        /// <summary>
        /// Paints the cell background for the row's state, then draws the text vertically centred
        /// without wrapping and trims it with an ellipsis. A disabled list or a focused selection
        /// overrides the caller's brush. In the other states the caller's brush is kept, and
        /// WindowText is used when none is given. Callers pass an empty string to paint the
        /// background only.
        /// </summary>
        private void OwnerDrawDrawItem(DrawListViewSubItemEventArgs e, Graphics g, Rectangle r, Brush textBrush, StringAlignment align, bool bold, object rowObject, string itemText)
        {
            if (!listViewDataSet.Enabled)
            {
                g.FillRectangle(new SolidBrush(SystemColors.Control), r);
                textBrush = new SolidBrush(SystemColors.WindowText);
            }
            else if (e.Item.Selected)
            {
                if (listViewDataSet.Focused)
                {
                    g.FillRectangle(new SolidBrush(SystemColors.Highlight), r);
                    textBrush = new SolidBrush(SystemColors.HighlightText);
                }
                else
                {
                    g.FillRectangle(new SolidBrush(SystemColors.Control), r);
                    if (textBrush == null)
                    {
                        textBrush = new SolidBrush(SystemColors.WindowText);
                    }
                }
            }
            else
            {
                // Unselected rows alternate by index: with index 3 the row gets
                // AlternateRowBackColor, and with index 4 it gets white.
                if (e.ItemIndex % 2 == 1)
                {
                    g.FillRectangle(new SolidBrush(listViewDataSet.AlternateRowBackColor), r);
                }
                else
                {
                    g.FillRectangle(Brushes.White, r);
                }

                if (textBrush == null)
                {
                    textBrush = new SolidBrush(SystemColors.WindowText);
                }
            }

            StringFormat sf = new StringFormat();
            sf.LineAlignment = StringAlignment.Center;
            sf.Alignment = align;
            sf.Trimming = StringTrimming.EllipsisCharacter;
            sf.FormatFlags = StringFormatFlags.NoWrap;

            Font f = this.Font;

            if (bold)
            {
                f = new Font(this.Font, FontStyle.Bold);
            }

            g.DrawString(itemText, f, textBrush, r, sf);
            return;
        }

        /// <summary>
        /// Clears the list, reloads the rows using the filter check box and binds them. It then
        /// selects the row whose transaction id equals affectedDSN, or the first row when
        /// Guid.Empty is passed. The getters and renderers are assigned before DataSource so the
        /// bound rows use them.
        /// </summary>
        private void PopulateDataListView(Guid affectedDSN)
        {
            this.listViewDataSet.Items.Clear();
            this.listViewDataSet.SelectedIndices.Clear();
            this.listViewDataSet.DataSource = null;

            this.transactions = VWAccountTransactionAssignments.GetCollection(this.accountId,
                this.dateFrom, this.dateTo, this.chbFilter.Checked);

            if (this.transactions != null)
            {
                // Filled only while still null, so reloads after edits never overwrite the ids
                // from the first load that contained any description ids.
                if (_originalAccountDescriptionIds == null)
                {
                    if (this.transactions.Any(t => t.AccountTransactionDescriptionId.HasValue))
                    {
                        _originalAccountDescriptionIds = new HashSet<Guid>();

                        this.transactions.Where(t => t.AccountTransactionDescriptionId.HasValue).Select(t => t.AccountTransactionDescriptionId.Value)
                            .ForEach(t => _originalAccountDescriptionIds.Add((Guid)t));
                    }
                }

                // Rows whose Index reads above zero leave the date, text and amount blank; only
                // rows with Index zero show the transaction's own values.
                this.olvBookingDate.AspectGetter = row =>
                {
                    if (((VWAccountTransactionAssignments)row).Index.GetSafeInt() > 0)
                    {
                        return string.Empty;
                    }
                    return ((VWAccountTransactionAssignments)row).BookingDate;
                };

                this.olvBookingText.AspectGetter = row =>
                {
                    if (((VWAccountTransactionAssignments)row).Index.GetSafeInt() > 0)
                    {
                        return string.Empty;
                    }

                    // Joins BookingText1 with non-empty BookingText2 and BookingText3, each
                    // end-trimmed and separated by " / ". For example, "RENT  ", "MAY" and "" give
                    // "RENT / MAY".
                    string text =
                        ((VWAccountTransactionAssignments)row).BookingText1.TrimEnd();

                    if (!string.IsNullOrEmpty(((VWAccountTransactionAssignments)row).BookingText2))
                    {
                        text += string.Format(" / {0}",
                            ((VWAccountTransactionAssignments)row).BookingText2.TrimEnd());
                    }

                    if (!string.IsNullOrEmpty(((VWAccountTransactionAssignments)row).BookingText3))
                    {
                        text += string.Format(" / {0}",
                            ((VWAccountTransactionAssignments)row).BookingText3.TrimEnd());
                    }

                    return text;
                };

                // A negative amount is drawn in red. The background is painted first, then a 3 px
                // vertical line in the panel colour marks the column's right edge, and the width
                // is reduced by 5 so the text stays clear of it.
                this.olvAmount.RendererDelegate = (e, g, r, rowObject) =>
                {
                    Brush textBrush = null;

                    if (((VWAccountTransactionAssignments)rowObject).Amount.GetSafeDecimal() < 0.0M)
                    {
                        textBrush = new SolidBrush(Color.Red);
                    }

                    // Paint the bg
                    OwnerDrawDrawItem(e, g, r, null, StringAlignment.Far, false, rowObject, string.Empty);

                    g.DrawLine(new Pen(ColorSettings.GlobalPanelBackColor, 3.0f),
                        new Point(r.Right - 3, r.Top), new Point(r.Right - 3, r.Bottom));

                    r.Width = r.Width - 5;

                    // Rows with Index above zero keep the background and the edge line but show no
                    // amount text.
                    if (((VWAccountTransactionAssignments)rowObject).Index.GetSafeInt() > 0)
                    {
                        return;
                    }

                    // Formats the amount with group separators and two decimals, for example
                    // -1234.5 as "-1,234.50" in an English culture.
                    OwnerDrawDrawItem(e, g, r, textBrush, StringAlignment.Far, false, rowObject,
                        string.Format("{0:#,##0.00}",
                        ((VWAccountTransactionAssignments)rowObject).Amount));
                };

                // Maps the row's Flag to a coloured 12×12 bullet drawn at the cell's left,
                // followed by the matching label shifted 14 px to the right.
                this.olvType.RendererDelegate = (e, g, r, rowObject) =>
                {
                    // Paint the bg
                    OwnerDrawDrawItem(e, g, r, null, StringAlignment.Near, false, rowObject, string.Empty);

                    int dataFlag = ((VWAccountTransactionAssignments)rowObject).Flag.GetSafeInt();
                    Bitmap image;
                    string toolTip;

                    switch (dataFlag)
                    {
                        case (int)AccountTransactionDescription.AssignmentType.Manually:
                            image = Images.bulletblue2;
                            toolTip = Strings.String92; // Manual
                            break;
                        case (int)AccountTransactionDescription.AssignmentType.Purged:
                            image = Images.bulletbrown2;
                            toolTip = Strings.String90; // Purged
                            break;
                        case (int)AccountTransactionDescription.AssignmentType.Route:
                            image = Images.bulletyellow2;
                            toolTip = Strings.String91; // Roule
                            break;
                        case (int)AccountTransactionDescription.AssignmentType.Skipped:
                            image = Images.bulletred2;
                            toolTip = Strings.String97; // Skipped
                            break;
                        // Any other Flag value, including one that GetSafeInt reads as an
                        // unmatched number, shows the grey bullet with the "none" label.
                        default:
                            image = Images.bulletgrey2;
                            toolTip = Strings.String89; // None
                            break;
                    }

                    g.DrawImage(image, r.X, r.Y, 12, 12);
                    r = new Rectangle(r.Left + 14, r.Top, r.Width - 14, r.Height);

                    OwnerDrawDrawItem(e, g, r, null, StringAlignment.Near, false, rowObject,
                        toolTip);
                };

                // Skipped rows show a blank category, comment and category amount, so only active
                // assignments display these values.
                this.olvCategory.AspectGetter = row =>
                {
                    return (((VWAccountTransactionAssignments)row).Flag == (int)AccountTransactionDescription.AssignmentType.Skipped)
                        ? string.Empty
                        : ((VWAccountTransactionAssignments)row).CategoryName;
                };

                this.olvComment.AspectGetter = row =>
                {
                    return (((VWAccountTransactionAssignments)row).Flag == (int)AccountTransactionDescription.AssignmentType.Skipped)
                        ? string.Empty
                        : ((VWAccountTransactionAssignments)row).Comment;
                };

                this.olvCategoryAmount.AspectGetter = row =>
                {
                    return (((VWAccountTransactionAssignments)row).Flag == (int)AccountTransactionDescription.AssignmentType.Skipped)
                        ? string.Empty
                        : string.Format("{0:#,##0.00}",
                            ((VWAccountTransactionAssignments)row).CategoryAmount);
                };

                // Colours red every sub-item whose text parses as a negative number, for example
                // "-12.50". Text that does not parse, such as a booking text, is left unchanged.
                this.listViewDataSet.RowFormatter = olvi =>
                {
                    for (int i = 0; i < olvi.SubItems.Count; ++i)
                    {
                        ListViewItem.ListViewSubItem lvsi =
                            olvi.SubItems[i];

                        double innerValue;
                        if (!double.TryParse(lvsi.Text, out innerValue))
                        {
                            continue;
                        }

                        if (innerValue < 0.0)
                        {
                            lvsi.ForeColor = Color.Red;
                        }
                    }
                };

                this.listViewDataSet.DataSource = this.transactions;

                // Reselects the first row whose transaction id matches, focuses it and scrolls it
                // into view, so after an edit the user stays on the changed transaction.
                if (affectedDSN != Guid.Empty)
                {
                    foreach (OLVListItem item in this.listViewDataSet.Items)
                    {
                        Guid? accountTransactionId =
                            ((VWAccountTransactionAssignments)item.RowObject).AccountTransactionId;

                        if (accountTransactionId == affectedDSN)
                        {
                            item.Selected = item.Focused = true;
                            item.EnsureVisible();
                            break;
                        }
                    }
                }
                else if (affectedDSN == Guid.Empty)
                {
                    // With no target id the first row is selected and focused.
                    this.listViewDataSet.Items[0].Selected = true;
                    this.listViewDataSet.Items[0].Focused = true;
                    this.listViewDataSet.Items[0].EnsureVisible();
                }
            }

            this.listViewDataSet.Focus();
        }

        /// <summary>
        /// The check box state is also the onlyUnassigned argument of the rule run, so the list and
        /// the rule run use the same row filter.
        /// </summary>
        private void chbFilter_CheckedChanged(object sender, EventArgs e)
        {
            this.PopulateDataListView(Guid.Empty);
        }

        private void btnAttach_Click(object sender, EventArgs e)
        {
            this.AssignClicked();
        }

        /// <summary>
        /// Uses only the first selected row. It opens the edit dialog with the account, its type,
        /// the Purged assignment type and the original description ids, and reloads with that
        /// transaction selected only when the dialog returns OK. A row whose id reads as Guid.Empty
        /// opens nothing.
        /// </summary>
        private void AssignClicked()
        {
            if (this.listViewDataSet.SelectedItems.Count > 0)
            {
                Guid accountTransactionId =
                    ((VWAccountTransactionAssignments)((OLVListItem)this.listViewDataSet.SelectedItems[0]).RowObject).AccountTransactionId.GetSafeGuid();

                if (accountTransactionId != Guid.Empty)
                {
                    if (new DlgEditAccountTransaction(accountTransactionId, this.accountId,
                        this.accountType, AccountTransactionDescription.AssignmentType.Purged, _originalAccountDescriptionIds, false).ShowDialog(this.ParentForm) ==
                            DialogResult.OK)
                    {
                        this.PopulateDataListView(accountTransactionId);
                    }
                }
            }
        }

        private void listViewDataSet_DoubleClick(object sender, EventArgs e)
        {
            this.AssignClicked();
        }

        /// <summary>
        /// A single selection shows a message when the row cannot be skipped, while several
        /// selections skip such rows silently.
        /// </summary>
        private void btnDetach_Click(object sender, EventArgs e)
        {
            if (this.listViewDataSet.SelectedItems.Count > 0)
            {
                if (this.listViewDataSet.SelectedItems.Count == 1)
                {
                    this.DetachSingle();
                }
                else
                {
                    this.DetachMultiple();
                }
            }

        }

        /// <summary>
        /// Rows with no Flag, or already Skipped or Unassigned, only produce an information box.
        /// Other rows are marked Skipped after a Yes/No question that defaults to No, and the list
        /// reloads on the same transaction.
        /// </summary>
        private void DetachSingle()
        {
            VWAccountTransactionAssignments trans = (VWAccountTransactionAssignments)
                ((OLVListItem)this.listViewDataSet.SelectedItems[0]).RowObject;

            if (!trans.Flag.HasValue ||
                trans.Flag == (int)AccountTransactionDescription.AssignmentType.Skipped ||
                trans.Flag == (int)AccountTransactionDescription.AssignmentType.Unassigned)
            {
                MessageBox.Show(Strings.String95, Strings.String96, MessageBoxButtons.OK,
                    MessageBoxIcon.Information);

                return;
            }

            if (MessageBox.Show(Strings.String98, Strings.String99,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                return;
            }

            AccountTransactionDescription.SetFlag(trans.AccountTransactionId.GetSafeGuid(),
                AccountTransactionDescription.AssignmentType.Skipped);
            this.PopulateDataListView(trans.AccountTransactionId.Value);
        }

        /// <summary>
        /// Asks once for the whole selection, then marks each eligible row as Skipped under a wait
        /// cursor.
        /// </summary>
        private void DetachMultiple()
        {
            if (MessageBox.Show(Strings.String98, Strings.String99,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                return;

            using (new ShowWaitCursor(this))
            {
                Guid lastId = Guid.Empty;

                foreach (OLVListItem item in this.listViewDataSet.SelectedItems)
                {
                    VWAccountTransactionAssignments vw =
                        (VWAccountTransactionAssignments)item.RowObject;

                    // Remembers the first selected row's id, even when that row itself is not
                    // changed, so the reload can return to it.
                    if (lastId == Guid.Empty)
                    {
                        lastId = vw.AccountTransactionId.GetSafeGuid();
                    }

                    if (!vw.Flag.HasValue ||
                        vw.Flag == (int)AccountTransactionDescription.AssignmentType.Skipped || 
                        vw.Flag == (int)AccountTransactionDescription.AssignmentType.Unassigned)
                    {
                        continue;
                    }

                    AccountTransactionDescription.SetFlag(
                        vw.AccountTransactionId.GetSafeGuid(),
                        AccountTransactionDescription.AssignmentType.Skipped);
                }

                this.PopulateDataListView(lastId);
            }
        }

        /// <summary>
        /// Rules run only when the assistant returns OK and the user then agrees. The rules are
        /// loaded fresh, so changes made in the assistant are included.
        /// </summary>
        private void btnRoule_Click(object sender, EventArgs e)
        {
            DlgRouleAssistant dlgRoule = new DlgRouleAssistant(this.accountId);

            if (dlgRoule.ShowDialog() == DialogResult.OK)
            {
                if (MessageBox.Show(Strings.String102, Strings.String88,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    VWCategoryRouleCollection roules =
                        VWCategoryRoule.GetRoulesForAccount(this.accountId);

                    this.LaunchRoules(roules);
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread and takes all state as arguments, touching no controls. For
        /// each row it reports progress as i*100/Count, so row 3 of 8 reports 37. Rows with a
        /// Manually or Purged flag keep their assignment, and every other row is passed to
        /// ExecuteRoulesEx.
        /// </summary>
        private static void ExecuteRoules(BackgroundWorker thread, Guid accountId, DateTime dateFrom, DateTime dateTo, bool onlyUnassigned)
        {
            VWCategoryRouleCollection roules =
                VWCategoryRoule.GetActiveRoulesForAccount(accountId);

            if (roules != null)
            {
                VWAccountTransactionAssignmentsCollection trans =
                    VWAccountTransactionAssignments.GetCollection(accountId,
                    dateFrom, dateTo, onlyUnassigned);

                if (trans != null)
                {
                    int i = 0;
                    foreach(VWAccountTransactionAssignments t in trans)
                    {
                        ++i;
                        thread.ReportProgress((i * 100) / trans.Count);

                        if (t.Flag == (int)AccountTransactionDescription.AssignmentType.Manually ||
                            t.Flag == (int)AccountTransactionDescription.AssignmentType.Purged)
                        {
                            continue;
                        }

                        DlgAssignCategorySummary.ExecuteRoulesEx(t, roules);
                    };
                }
            }
        }

        /// <summary>
        /// Tries the rules in collection order and applies only the first one that matches, because
        /// each match ends the loop with break. Rules whose RouleStatus is not true are passed
        /// over.
        /// </summary>
        private static void ExecuteRoulesEx(VWAccountTransactionAssignments trans, VWCategoryRouleCollection roules)
        {
            if (roules == null)
                return;

            foreach (VWCategoryRoule roule in roules)
            {
                if (!roule.RouleStatus.GetSafeBool())
                {
                    continue;
                }

                // An amount condition exists when Amount1 is set; a text condition exists when
                // BookingText is non-empty. A rule with neither condition never matches.
                bool hasAmountCondition = roule.Amount1.HasValue;
                bool hasTextCondition = !string.IsNullOrEmpty(roule.BookingText);

                bool amountMatch = false;
                bool textMatch = false;
                decimal? min = null, max = null;

                if (hasAmountCondition)
                {
                    min = roule.Amount1;
                    max = roule.Amount2;

                    // Without Amount2 the range shrinks to the single value: Amount1 -50 matches
                    // only an amount of exactly -50, while Amount1 -100 and Amount2 -20 match -100
                    // through -20.
                    if (!max.HasValue)
                    {
                        max = min;
                    }

                    decimal value = trans.Amount.Value;

                    amountMatch = min.Value <= value && max.Value >= value;
                }

                if (hasTextCondition)
                {
                    string formatedRouleText = roule.BookingText.ToUpper();

                    // Builds one upper-case string from all eight booking texts joined by " / ",
                    // so the rule text is compared against every text field at once, and both
                    // sides are upper-cased so the comparison ignores case.
                    string s = string.Format("{0} / {1} / {2} / {3} / {4} / {5} / {6} / {7}",
                        trans.BookingText1,
                        trans.BookingText2,
                        trans.BookingText3,
                        trans.BookingText4,
                        trans.BookingText5,
                        trans.BookingText6,
                        trans.BookingText7,
                        trans.BookingText8).Trim().ToUpper();

                    if (s.SatisfiesCriteria(formatedRouleText))
                    {
                        decimal? amount = trans.Amount;

                        // A matching text also needs the right sign: Soll and Sonstige rules
                        // accept amounts of zero or less, and all other types accept zero or more,
                        // so a zero amount passes either way.
                        if (roule.Type.Value == (int)DlgRouleEditor.Geschaeftsfall.Soll ||
                            roule.Type.Value == (int)DlgRouleEditor.Geschaeftsfall.Sonstige)
                        {
                            if (amount.Value <= 0.0M)
                            {
                                textMatch = true;
                            }
                        }
                        else
                        {
                            if (amount.Value >= 0.0M)
                            {
                                textMatch = true;
                            }
                        }
                    }
                }

                // With both conditions UseAnd decides whether both must match or either is enough;
                // with a single condition that one alone decides.
                if (hasAmountCondition && hasTextCondition)
                {
                    if (roule.UseAnd.GetSafeBool())
                    {
                        if (amountMatch && textMatch)
                        {
                            DlgAssignCategorySummary.AddAccountTransactionDescription(
                                trans, roule);
                            break;
                        }
                    }
                    else
                    {
                        if (amountMatch || textMatch)
                        {
                            DlgAssignCategorySummary.AddAccountTransactionDescription(
                                trans, roule);
                            break;
                        }
                    }
                }
                else
                {
                    if (amountMatch || textMatch)
                    {
                        DlgAssignCategorySummary.AddAccountTransactionDescription(
                            trans, roule);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// First sets the transaction's existing descriptions to Skipped, then saves a new
        /// description with the rule's category, comment and cost centre, the full transaction
        /// amount, Index 0 and the Route flag.
        /// </summary>
        private static void AddAccountTransactionDescription(VWAccountTransactionAssignments trans, VWCategoryRoule roule)
        {
            AccountTransactionDescription.SetFlag(trans.AccountTransactionId.GetSafeGuid(),
                AccountTransactionDescription.AssignmentType.Skipped);

            AccountTransactionDescription atd = new AccountTransactionDescription(KindOfDB.UserData, DbOpenMode.ReadWrite);
            atd.AddNew();
            atd.AccountTransactionId = trans.AccountTransactionId;
            atd.CategoryId = roule.CategoryId;
            atd.Comment = roule.Comment;
            atd.CostCenterId = roule.CostCenterId;
            atd.Amount = trans.Amount;
            atd.Flag = (int)AccountTransactionDescription.AssignmentType.Route;
            atd.Index = 0;

            atd.Save();
        }

        /// <summary>
        /// Walks the control tree recursively. TextBoxes become read-only instead of disabled, the
        /// other listed types toggle Enabled, and unlisted controls are left unchanged but still
        /// have their children visited.
        /// </summary>
        private static void EnableDisable(Control.ControlCollection controls, bool enabled)
        {
            foreach (Control cont in controls)
            {
                if (cont is TextBox)
                {
                    (cont as TextBox).ReadOnly = !enabled;
                }
                else if (cont is ComboBox)
                {
                    (cont as ComboBox).Enabled = enabled;
                }
                else if (cont is DateTimePicker)
                {
                    (cont as DateTimePicker).Enabled = enabled;
                }
                else if (cont is RadioButton)
                {
                    (cont as RadioButton).Enabled = enabled;
                }
                else if (cont is CheckBox)
                {
                    (cont as CheckBox).Enabled = enabled;
                }
                else if (cont is Button)
                {
                    (cont as Button).Enabled = enabled;
                }
                else if (cont is DataListView)
                {
                    (cont as DataListView).Enabled = enabled;
                }

                if (cont.Controls.Count > 0)
                {
                    DlgAssignCategorySummary.EnableDisable(cont.Controls, enabled);
                }
            }
        }

        /// <summary>
        /// Commits purges before assignments for this account and range, then raises the
        /// categories-modified event so other views can refresh before the dialog closes with OK.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            AccountTransactionDescription.CommitPurges(this.accountId, this.dateFrom, this.dateTo);

            AccountTransactionDescription.CommitAssignments(this.accountId, this.dateFrom, this.dateTo);

            EventCenter.FireCategoriesModified();

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Drops the assignments made in this session and restores purged ones, using the ids
        /// captured on the first load, so the data returns to its state when the dialog opened.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            using (new ShowWaitCursor(this))
            {
                AccountTransactionDescription.PurgePendingAssignments(this.accountId, this.dateFrom, this.dateTo);
                AccountTransactionDescription.RecoverPendingPurges(this.accountId, this._originalAccountDescriptionIds, this.dateFrom, this.dateTo);
            }

            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #endregion

        /// <summary>
        /// The argument is the filter check box state boxed by LaunchRoules, and it limits the run
        /// to the same rows the list shows.
        /// </summary>
        private void bgwExecute_DoWork(object sender, DoWorkEventArgs e)
        {
            DlgAssignCategorySummary.ExecuteRoules(sender as BackgroundWorker, this.accountId,
                this.dateFrom, this.dateTo, (bool)e.Argument);
        }

        /// <summary>
        /// Called from ProgressChanged, which BackgroundWorker raises on the thread that started
        /// it, so the wait window is updated from the UI thread.
        /// </summary>
        private void ShowProgress(int progress)
        {
            this.wait.SetProgress(progress);
        }

        private void bgwExecute_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.ShowProgress(e.ProgressPercentage);
        }

        /// <summary>
        /// Re-enables the controls and closes the wait window before reloading, so the list shows
        /// the rule results and the first row is selected.
        /// </summary>
        private void bgwExecute_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            EnableDisable(this.Controls, true);
            this.wait.Close();

            if (!this.DesignMode)
            {
                this.PopulateDataListView(Guid.Empty);
            }
        }

        /// <summary>
        /// On first display, an account with rules has them run at once, and the list loads when
        /// the run completes. Without rules the user can open the assistant; the rules are then
        /// loaded again, and the list loads directly if there are still none or if the user
        /// declines.
        /// </summary>
        private void DlgAssignCategoriySummary_Shown(object sender, EventArgs e)
        {
            VWCategoryRouleCollection roules = VWCategoryRoule.GetRoulesForAccount(this.accountId);

            if (roules == null)
            {
                if (MessageBox.Show(Strings.String87, Strings.String88,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    DlgRouleAssistant dlg = new DlgRouleAssistant(this.accountId);
                    dlg.ShowDialog();

                    roules = VWCategoryRoule.GetRoulesForAccount(this.accountId);
                }
                else
                {
                    this.PopulateDataListView(Guid.Empty);
                    return;
                }
            }

            if (roules != null)
            {
                this.LaunchRoules(roules);
            }
            else
            {
                this.PopulateDataListView(Guid.Empty);
            }
        }

        /// <summary>
        /// Editing requires exactly one selected row, while detaching also works with several.
        /// </summary>
        private void listViewDataSet_SelectionChanged(object sender, EventArgs e)
        {
            this.btnAttach.Enabled = this.listViewDataSet.SelectedItems.Count == 1;
        }
    }
}
