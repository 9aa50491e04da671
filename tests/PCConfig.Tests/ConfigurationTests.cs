using System;
using System.Linq;
using System.Windows.Forms;
using Tests.Shared;
using Xunit;
using ZalroRix.PaymentComponents.PCConfig.Controls;
using ZalroRix.PaymentComponents.PCConfig.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls.PropertyGrid;
using PCConfigStrings = ZalroRix.PaymentComponents.PCConfig.Strings;

namespace PCConfig.Tests
{
    /// <summary>
    /// The jobs of the Configuration pane through its dialogs, as the user runs them: the fields are filled and the
    /// buttons' handlers called.
    /// </summary>
    [Collection("UserContext")]
    public class ConfigurationTests : Installation
    {
        /// <summary>A new user with the default mandator, given only the permission to see payments in it.</summary>
        private int AddUser(string name)
        {
            DlgUser dlg = new DlgUser(0);
            dlg.PrepareAddEntity();
            Control<TextBox>(dlg, "tbUser").Text = name;
            Control<TextBox>(dlg, "tbPassword").Text = "Geheim.2024";
            Control<TextBox>(dlg, "tbPassword2").Text = "Geheim.2024";
            Click(dlg, "btnMAllRight_Click");
            PropertyListBoxItem mandator = (PropertyListBoxItem)Control<ListBox>(dlg, "lbMand2").Items[0];

            DlgPermission permissions = new DlgPermission(name, mandator);
            Click(permissions, "DlgPermission_Load");
            Click(permissions, "btnNone_Click");
            CheckedListBox list = Control<CheckedListBox>(permissions, "lbPermission");
            int index = Enumerable.Range(0, list.Items.Count).First(i => ((PropertyListBoxItem)list.Items[i]).Id == (int)ComponentPermission.PaymentsView);
            list.SetItemChecked(index, true);
            Click(permissions, "btnOk_Click");

            Click(dlg, "btnOk_Click");
            Assert.Equal(DialogResult.OK, dlg.DialogResult);
            return User.GetIdFromName(name);
        }

        private int[] Permissions(int userId)
        {
            MandatorUserPermissionCollection rows = MandatorUserPermission.GetPermissionsForMandatorUser(MandatorId, userId);
            return rows == null ? new int[0] : rows.Select(r => r.PermissionEnum.Value).ToArray();
        }

        [Fact]
        public void A_new_user_gets_the_mandator_and_the_permission_chosen_for_it()
        {
            int userId = AddUser("Anna");

            Assert.True(userId > 0);
            Assert.Equal(new[] { (int)ComponentPermission.PaymentsView }, Permissions(userId));
        }

        [Fact]
        public void Saving_a_user_again_keeps_its_permissions()
        {
            int userId = AddUser("Anna");

            DlgUser dlg = new DlgUser(userId);
            dlg.LoadProperties(userId);
            Control<TextBox>(dlg, "tbDescription").Text = "Buchhaltung";
            Click(dlg, "btnOk_Click");

            Assert.Equal(DialogResult.OK, dlg.DialogResult);
            Assert.Equal(new[] { (int)ComponentPermission.PaymentsView }, Permissions(userId));
        }

        [Fact]
        public void A_mandator_without_a_name_is_not_saved()
        {
            DlgMandator dlg = new DlgMandator(0);
            dlg.PrepareAddEntity();
            Click(dlg, "btnOk_Click");

            Assert.NotEqual(DialogResult.OK, dlg.DialogResult);
            Assert.Equal(1, Mandator.CountMandators());
        }

        [Fact]
        public void A_new_mandator_is_added_with_its_users_and_can_be_edited()
        {
            int userId = AddUser("Anna");
            DlgMandator dlg = new DlgMandator(0);
            dlg.PrepareAddEntity();
            Control<TextBox>(dlg, "tbMandant").Text = "Verein Muster";
            Click(dlg, "btnMAllRight_Click");
            Click(dlg, "btnOk_Click");
            int mandatorId = Mandator.GetIdFromName("Verein Muster");
            Assert.True(mandatorId > 0);

            DlgMandator edit = new DlgMandator(mandatorId);
            edit.LoadProperties(mandatorId);
            Control<TextBox>(edit, "tbDescription").Text = "Turnverein";
            Click(edit, "btnOk_Click");

            Assert.Equal(DialogResult.OK, edit.DialogResult);
            Assert.Equal("Turnverein", Mandator.GetMandator(mandatorId).Description);
            Assert.NotNull(MandatorUserPermission.GetPermissionsForMandatorUser(mandatorId, userId));
            // a mandator of the local database is not counted as one on the SQL Server (that the backup leaves out)
            Assert.Equal(0, Mandator.CountSQLServerMandators());
        }

        [Fact]
        public void Saving_another_mandator_keeps_the_accounting_link_of_the_active_one()
        {
            // The active mandator is linked to the accounting, as the login reads it from its row.
            UserContext.Instance.CurrentMandatorFibuType = 1;
            DlgMandator dlg = new DlgMandator(0);
            dlg.PrepareAddEntity();
            Control<TextBox>(dlg, "tbMandant").Text = "Verein Muster";
            Click(dlg, "btnOk_Click");

            Assert.Equal(DialogResult.OK, dlg.DialogResult);
            Assert.Equal(1, UserContext.Instance.CurrentMandatorFibuType);
        }

        /// <summary>The grid row the user changed, as the property grid hands it to its handler.</summary>
        internal class ChangedRow : GridItem
        {
            private readonly string label;
            private readonly object value;
            public ChangedRow(string label, object value) { this.label = label; this.value = value; }
            public override GridItemCollection GridItems { get { return null; } }
            public override GridItemType GridItemType { get { return GridItemType.Property; } }
            public override string Label { get { return label; } }
            public override GridItem Parent { get { return null; } }
            public override System.ComponentModel.PropertyDescriptor PropertyDescriptor { get { return null; } }
            public override object Value { get { return value; } }
            public override bool Select() { return true; }
        }

        [Fact]
        public void A_changed_common_setting_is_read_again_at_the_next_start()
        {
            CommonApplicationProperties page = new CommonApplicationProperties();
            page.LoadProperties();
            page.GetType().GetMethod("SaveItem", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(page, new object[] { new ChangedRow(PCConfigStrings.String73, PCConfigStrings.String74) });
            ZalroRix.Shared.DAL.DalShared.DalDBManager.CloseAllConnections();

            CommonApplicationProperties next = new CommonApplicationProperties();
            next.LoadProperties();
            PropertyGridEx grid = Control<PropertyGridEx>(next, "propertyGridEx1");
            Assert.Equal(PCConfigStrings.String74, grid.Item[PCConfigStrings.String73].Value);
        }
    }
}
