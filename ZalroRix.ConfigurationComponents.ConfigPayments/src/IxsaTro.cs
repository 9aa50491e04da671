/*
 * Describes the payments configuration component to its host: a fixed name, localized tree text,
 * icons and a navigation image from the product resources. Panel, toolbar and reload requests all
 * go to one properties panel that it holds.
 */
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Init;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI;

namespace ZalroRix.ConfigurationComponents.ConfigPayments
{
	public class IxsaTro : IConfigurationComponent
	{
		/// <summary>
		/// A static constructor runs once, before the first instance is created or a static member
		/// is used, so the evidence call happens before any component work.
		/// </summary>
		static IxsaTro()
		{
			AssemblyFactory.Instance.AssureAssemblyEvidenceForAppDomainFromCallingMethod();
		}
		
		public event PaymentComponentSignalHandler PaymentComponentSignalHandler;
		protected virtual void OnPaymentComponentSignal( PaymentComponentSignalType signal, object param )
		{
			// Copying the delegate first means an unsubscribe between the null check and the call
			// cannot cause a null invocation.
			PaymentComponentSignalHandler handler = PaymentComponentSignalHandler;
			if( handler != null )
				handler( signal, param );
		}

		/// <summary>
		/// Created with the component, so every GetPropertiesPanel call returns this same control.
		/// </summary>
		private IxsaTroProperties properties = new IxsaTroProperties();
		public string GetComponentName()
		{
			// Fixed identifier that does not vary with language, unlike the localized leaf text.
			return "PAYMENTS";
		}
		public string GetTreeLeafText()
		{
			return Strings._payments;
		}
		public Image GetTreeLeafIcon()
		{
			return Images.zahlungen_16x16;
		}
		public Image GetNavigationImage()
		{
			return InitEnvironment.GetProductResource( InitEnvironment.ProductImage.ItBusinessMenu );
		}
		public UserControl GetPropertiesPanel()
		{
			return properties;
		}
		public ToolStrip GetToolStrip()
		{
			return properties.GetToolStrip();
		}
		public void RemoveAllToolStrips( ToolStripPanel panel )
		{
			properties.RemoveAllToolStrips( panel );
		}
		public void ReloadSettings()
		{
			properties.ReloadSettings();
		}
	}
}
