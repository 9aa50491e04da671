/*
 * Plugs the accounts settings into the configuration host. It reports a fixed component name, a
 * tree label and icons, and returns the one CCAccountsProperties panel created with the component.
 * Toolstrip and reload calls are passed on to that panel.
 */
using System.Windows.Forms;
using System.Security.Permissions;
using System.Drawing;
using ZalroRix.Shared.GUI.Controls.PropertyGrid;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.Core;
using Init = ZalroRix.Shared.Core.Init;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.ConfigurationComponents.ConfigAccounts
{
    internal class CCAccounts : IConfigurationComponent
    {
        private CCAccountsProperties properties = new CCAccountsProperties();

        public event PaymentComponentSignalHandler PaymentComponentSignalHandler;

        public string GetComponentName()
        {
            return "ACCOUNTS";
        }

        public string GetTreeLeafText()
        {
            // The label is chosen on each call, so a change to the export feature shows the next
            // time the tree asks.
            if (UserContext.Instance.IsEnabled(Feature.ExportFunction))
                return Strings.String1;
            else
                return Strings.String22;
        }

        public Image GetTreeLeafIcon()
        {
            return Images.Konten16;
        }

        public Image GetNavigationImage()
        {
            return Init.InitEnvironment.GetProductResource(Init.InitEnvironment.ProductImage.ConfigAccounts);
        }

        public UserControl GetPropertiesPanel()
        {
            // Every call returns the same panel, so its grid state persists between calls.
            return properties;
        }

        public ToolStrip GetToolStrip()
        {
            return properties.GetToolStrip();
        }

        public void RemoveAllToolStrips(ToolStripPanel panel)
        {
            properties.RemoveAllToolStrips(panel);
        }

        public void ReloadSettings()
        {
            properties.ReloadSettings();
        }

        static CCAccounts()
        {
            // A static constructor, so this runs once, before the type is first used.
            AssemblyFactory.Instance.AssureAssemblyEvidenceForAppDomainFromCallingMethod();
        }

        public CCAccounts()
        {

        }

        private void properties_RefreshPayments()
        {
            // The null check skips raising when nothing is subscribed; the second argument is
            // always 0.
            if (PaymentComponentSignalHandler != null)
                PaymentComponentSignalHandler(PaymentComponentSignalType.RefreshPayments, 0);
        }
    }
}
