using System;
using System.Windows.Forms;

namespace ZalroRix.Shared.Core
{
	/// <summary>
	/// What the panes share when the main window lets them go (missing from the tree; written from its callers, the
	/// Dispose of every IPaymentComponent). The main window has taken the pane's view panel and navigation button out
	/// of its own controls before; the helper disposes what the pane handed out.
	/// </summary>
	public static class PaymentComponentHelper
	{
		public static void DefaultDisposePCComponent(IPaymentComponent component)
		{
			if (component == null)
				return;
			DisposeControl(component.GetToolStrip());
			DisposeControl(component.GetStatusStrip());
			DisposeControl(component.GetNavigatePanel());
			DisposeControl(component.GetViewPanel());
			IDisposable button = component.GetNavigateButton() as IDisposable;
			if (button != null)
				button.Dispose();
		}

		private static void DisposeControl(Control control)
		{
			if (control != null && !control.IsDisposed)
				control.Dispose();
		}
	}
}
