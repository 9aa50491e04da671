using System.Reflection;
using System.Resources;
using Tests.Shared;
using Xunit;
using ZalroRix.ConfigurationComponents.ConfigPayments;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls.PropertyGrid;

namespace PCConfig.Tests
{
    /// <summary>
    /// A settings page the Configuration pane loads from Config*.dll (ConfigPayments, the payment defaults).
    /// </summary>
    [Collection("UserContext")]
    public class SettingsPageTests : Installation
    {
        private static readonly ResourceManager Texts = new ResourceManager("ZalroRix.ConfigurationComponents.ConfigPayments.Strings", typeof(IxsaTroProperties).Assembly);

        [Fact]
        public void The_due_date_chosen_for_new_payments_is_stored_and_opens_its_number_of_days()
        {
            IxsaTroProperties page = new IxsaTroProperties();
            page.ReloadSettings();
            PropertyGridEx grid = Control<PropertyGridEx>(page, "propertyGridEx1");
            Assert.False(grid.Item[Texts.GetString("String17")].Visible);

            page.GetType().GetMethod("SaveItem", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(page, new object[] { new ConfigurationTests.ChangedRow(Texts.GetString("String9"), Texts.GetString("String13")) });

            Assert.Equal(1, Settings.GetProfileInt("IxsaTro", "DefaultDueDate", 4));
            Assert.True(grid.Item[Texts.GetString("String17")].Visible);
        }
    }
}
