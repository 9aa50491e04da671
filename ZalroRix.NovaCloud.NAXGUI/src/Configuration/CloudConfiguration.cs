/*
 * Plugs a cloud settings component into a host configuration tree, supplying a fixed component
 * name, a tree label, two images and a properties panel. The panel is one NovaUserContainer, built
 * once per instance from the cloud manager's service locator. Toolbar lookup, toolbar removal and
 * settings reload are all passed on to that same panel, so they act on whatever GetPropertiesPanel
 * returned.
 */
namespace ZalroRix.NovaCloud.NAXGUI.Configuration
{
    using System.Windows.Forms;

    using ZalroRix.Shared.Core;
    using ZalroRix.Shared.Core.Init;

    public class CloudConfiguration : IConfigurationComponent
    {
        static CloudConfiguration()
        {
            // An explicit static constructor runs once, before the first instance exists, so this
            // call completes before the field initializer below builds the panel.
            AssemblyFactory.Instance.AssureAssemblyEvidenceForAppDomainFromCallingMethod();
        }

        /// <summary>
        /// Created with the instance and never replaced, so every panel-related method works on
        /// this one object.
        /// </summary>
        NovaUserContainer properties = new NovaUserContainer(NovaCloudManager.GetServiceLocator());
        public event PaymentComponentSignalHandler PaymentComponentSignalHandler;
        protected virtual void OnPaymentComponentSignal(PaymentComponentSignalType signal, object param)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a NullReferenceException.
            PaymentComponentSignalHandler handler = this.PaymentComponentSignalHandler;
            if (handler != null)
                handler.Invoke(signal, param);
        }

        public string GetComponentName()
        {
            return "WEB";
        }

        public string GetTreeLeafText()
        {
            return Strings.CloudConfigurationTreeLeafText;
        }

        public System.Drawing.Image GetTreeLeafIcon()
        {
            return NAXGUI.Images.Cloud;
        }

        public System.Drawing.Image GetNavigationImage()
        {
            return InitEnvironment.GetProductResource(InitEnvironment.ProductImage.LogoConfig);
        }

        public UserControl GetPropertiesPanel()
        {
            return properties;
        }

        public ToolStrip GetToolStrip()
        {
            return this.properties.GetToolStrip();
        }

        public void RemoveAllToolStrips(ToolStripPanel panel)
        {
            this.properties.RemoveAllToolStrips(panel);
        }

        public void ReloadSettings()
        {
            this.properties.ReloadSettings();
        }
    }
}
