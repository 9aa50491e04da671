/*
 * Plugs the e-document center settings into the configuration tree as an IConfigurationComponent.
 * It supplies a fixed component name, tree text, icons and navigation image. The properties panel,
 * its tool strip and settings reload are all handed to one CCEDocCenterProperties instance created
 * with the component. The static constructor runs the assembly evidence call once, before the type
 * is first used.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Init;

namespace ZalroRix.ConfigurationComponents.ConfigEDocCenter
{
	internal class CCEDocCenter : IConfigurationComponent
	{
		static CCEDocCenter()
		{
            AssemblyFactory.Instance.AssureAssemblyEvidenceForAppDomainFromCallingMethod();
        }

        public event PaymentComponentSignalHandler PaymentComponentSignalHandler ;
		protected virtual void OnPaymentComponentSignal(PaymentComponentSignalType signal, Object param)
		{
			this.PaymentComponentSignalHandler?.Invoke(signal, param);
		}

		/// <summary>
		/// The same panel instance is returned on every GetPropertiesPanel call, so GetToolStrip,
		/// RemoveAllToolStrips and ReloadSettings all act on the control the host is showing.
		/// </summary>
		private CCEDocCenterProperties properties = new CCEDocCenterProperties();

		public CCEDocCenter()
		{
		}

		#region IConfigurationComponent members
		public string GetComponentName()
		{
			return "EDOCCENTER" ;
		}

		public string GetTreeLeafText ()
		{
			return Strings.String1 ;
		}

		public Image GetTreeLeafIcon ()
		{
			return Images.edokument_center_16x16 ;
		}
		
		public Image GetNavigationImage ()
		{
			return InitEnvironment.GetProductResource(InitEnvironment.ProductImage.TreeNavigationImage) ;
		}

		public UserControl GetPropertiesPanel ()
		{
			return properties ;
		}

		public ToolStrip GetToolStrip()
		{
			return properties.GetToolStrip() ;
		}
		public void RemoveAllToolStrips ( ToolStripPanel panel )
		{
			properties.RemoveAllToolStrips(panel) ;
		}

		public void ReloadSettings()
		{
			this.properties.ReloadSettings() ; 
		}
		#endregion
	}
}
