/*
 * Edits which accounts are assigned to one mandator, using two sorted list boxes of account
 * numbers: lbAccount1 holds the unassigned numbers and lbAccount2 the assigned ones. Loading fills
 * both lists from the database for the mandator in mandatorID. The move buttons and double-clicks
 * shift numbers between the lists in memory only. The assign button or OK then writes the result
 * back, removing assignment rows for numbers on the left and adding missing rows for numbers on
 * the right. Choosing another mandator in the combo box changes mandatorID and reloads both lists,
 * so unsaved moves are discarded.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentComponents.PCConfig.Forms
{
    public partial class DlgAccountMandator : ZalroRix.Shared.GUI.Forms.DlgParent
    {
        /// <summary>
        /// Mandator whose assignments are shown and written; zero at load time selects the add path
        /// instead of loading lists.
        /// </summary>
        private int mandatorID;
        private bool grantAllRights;

        public int MandatorId
        {
            get { return mandatorID; }
            set { mandatorID = value; }
        }

        public DlgAccountMandator(int paramMandatorId)
        {
            InitializeComponent();
            mandatorID = paramMandatorId;
            // Read once here and used only by PrepareAddEntity.
            grantAllRights = GlobalSettings.GetProfileBoolean("CommonApplicationProperties", "GrantUserPermissions", Defaults.DefaultgrantPermissions, null, false);
        }

        private void DlgAccountMandator_Load(object sender, EventArgs e)
        {
            Icon = Icon.FromHandle(Images.user.GetHicon());
            // With no mandator, neither the combo box nor the lists are filled.
            if (mandatorID == 0)
            {
                PrepareAddEntity();
                return;
            }
            int index = LoadProperties(mandatorID);
            // LoadProperties returns 0 even when it found nothing and closed the dialog, so the
            // index is checked against the combo's item count. Setting SelectedIndex raises
            // comboBox1_SelectedValueChanged, which loads the accounts again.
            if (index < comboBox1.Items.Count)
            {
                comboBox1.SelectedIndex = index;
            }
        }

        /// <summary>
        /// Puts every account number on the left, then moves each assigned one to the right. For
        /// example, with accounts A, B and C and only B assigned, lbAccount2 shows B and lbAccount1
        /// shows A and C.
        /// </summary>
        private void LoadAccount()
        {
            AccountPerMandatorCollection assignments = new AccountPerMandatorCollection(KindOfDB.UserData, DbOpenMode.ReadOnly);
            assignments.Query.Where(assignments.Query.MandatorId.Equal(MandatorId));
            assignments.LoadAll();

            AccountCollection accounts = new AccountCollection(KindOfDB.UserData);
            accounts.LoadAll();

            List<string> unassigned = new List<string>();
            foreach (Account account in accounts)
            {
                unassigned.Add(account.Number);
            }

            lbAccount2.Items.Clear();
            foreach (AccountPerMandator assignment in assignments)
            {
                Account account = Account.GetAccount(KindOfDB.UserData, assignment.AccountId.Value);
                lbAccount2.Items.Add(account.Number);
                // Remove deletes only the first matching entry, so a number that occurs twice
                // among the accounts still appears once on the left.
                unassigned.Remove(account.Number);
            }

            lbAccount1.Items.Clear();
            foreach (string number in unassigned)
            {
                lbAccount1.Items.Add(number);
            }
        }

        /// <summary>
        /// Fills the combo box with all mandators and returns the position of the requested one.
        /// With mandator IDs 5, 7 and 9 and a request for 7, the result is 1. It is 0 when the ID
        /// is not in the list or the mandator cannot be loaded.
        /// </summary>
        public int LoadProperties(int nMandoatorId)
        {
            Mandator mandator = new Mandator(KindOfDB.UserData);
            if (!mandator.LoadByPrimaryKey(nMandoatorId))
            {
                MessageBox.Show(Strings.String64, null, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                DialogResult = DialogResult.Cancel;
                Close();
                return 0;
            }

            MandatorCollection mandators = new MandatorCollection(KindOfDB.UserData);
            mandators.LoadAll();
            int selectedIndex = 0;
            // Only when this query loads does the combo box get cleared and refilled; otherwise it
            // keeps whatever it held before.
            if (mandators.Query.Load())
            {
                comboBox1.Items.Clear();
                foreach (Mandator item in mandators)
                {
                    comboBox1.Items.Add(item);
                    if (item.MandatorId == nMandoatorId)
                    {
                        selectedIndex = comboBox1.Items.Count - 1;
                    }
                }
            }
            LoadAccount();
            return selectedIndex;
        }

        /// <summary>
        /// Builds one PropertyListBoxItem per mandator and, when grantAllRights is set, fills its
        /// m_oPermit with a positive permission list.
        /// </summary>
        public void PrepareAddEntity()
        {
            MandatorCollection mandators = new MandatorCollection(KindOfDB.UserData);
            if (mandators.LoadAll())
            {
                foreach (Mandator mandator in mandators)
                {
                    PropertyListBoxItem item = new PropertyListBoxItem(mandator.Name, mandator.MandatorId.Value);
                    if (grantAllRights)
                    {
                        Permission.CreatePositivePermissionList(ref item.m_oPermit);
                    }
                }
            }
        }

        /// <summary>
        /// The lists' DoubleClick events reuse the single-item handlers below, so a double-click
        /// moves the current selection.
        /// </summary>
        private void btnCAllLeft_Click(object sender, EventArgs e)
        {
            Utilities.MoveAllListBoxItems(lbAccount2, lbAccount1);
        }

        private void btnCAllRight_Click(object sender, EventArgs e)
        {
            Utilities.MoveAllListBoxItems(lbAccount1, lbAccount2);
        }

        private void btnCLeft_Click(object sender, EventArgs e)
        {
            Utilities.MoveSelectedListBoxItems(lbAccount2, lbAccount1);
        }

        private void btnCRight_Click(object sender, EventArgs e)
        {
            Utilities.MoveSelectedListBoxItems(lbAccount1, lbAccount2);
        }

        /// <summary>
        /// Saves through the assign handler before raising the permissions event and closing.
        /// Cancel writes nothing itself, but anything already written by the assign button stays.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            glassButtonAssign_Click(sender, e);
            EventCenter.FirePermissionsModified();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void comboBox1_SelectedValueChanged(object sender, EventArgs e)
        {
            // The combo box items are the Mandator objects added in LoadProperties, so this cast
            // matches them.
            Mandator mandator = (Mandator)comboBox1.SelectedItem;
            mandatorID = mandator.MandatorId.Value;
            LoadAccount();
        }

        /// <summary>
        /// Can run repeatedly with the same result: a delete happens only when an assignment row
        /// exists, and an insert only when none exists. Each number resolves to the first account
        /// returned for it. A failing delete or save is logged and the loop moves on to the next
        /// number.
        /// </summary>
        private void glassButtonAssign_Click(object sender, EventArgs e)
        {
            foreach (string number in lbAccount1.Items)
            {
                AccountCollection accounts = Account.GetAccountsByNr(number, true, false);
                Mandator mandator = Mandator.GetMandator(MandatorId);
                if (accounts.Count > 0)
                {
                    Account account = accounts[0];
                    AccountPerMandator assignment = AccountPerMandator.GetEntity(account.AccountId.Value, mandator.MandatorId.Value);
                    if (assignment != null)
                    {
                        try
                        {
                            assignment.Delete(account.AccountId.Value, mandator.MandatorId.Value);
                        }
                        catch (Exception ex)
                        {
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Exception, ex);
                        }
                    }
                }
            }

            foreach (string number in lbAccount2.Items)
            {
                AccountCollection accounts = Account.GetAccountsByNr(number, true, false);
                try
                {
                    if (accounts.Count > 0)
                    {
                        Account account = accounts[0];
                        AccountPerMandatorCollection assignments = new AccountPerMandatorCollection(KindOfDB.UserData);
                        assignments.Query.Where(assignments.Query.AccountId.Equal(account.AccountId)).Where(assignments.Query.MandatorId.Equal(MandatorId));
                        assignments.LoadAll();
                        if (assignments.Count == 0)
                        {
                            AccountPerMandator assignment = assignments.AddNew();
                            assignment.AccountId = account.AccountId;
                            assignment.MandatorId = MandatorId;
                            assignment.Active = true;
                            assignments.Save();
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Exception, ex);
                }
            }
        }
    }
}
