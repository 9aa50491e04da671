/*
 * Exposes the household area to the host through IPaymentComponent by combining a navigation-bar
 * button, a HouseholdNavigation tree and a HouseholdView. The constructor creates the navigation
 * first, then the view (which receives the navigation), then links the navigation back to the view
 * and attaches the navigation to the button. Most interface getters read from the button or pass
 * straight to the view. The Show methods only change the selected tree node, and the navigation's
 * selection handler then switches the view.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls.NavigationPane;
using ZalroRix.PaymentComponents.PCHousehold;

namespace ZalroRix.PaymentComponents.PCHouseHold
{
	public class HouseholdButton : IPaymentComponent, IDisposable
	{
		private NavigateBarButton btn;
		private HouseholdNavigation ctlNavigation;
		private HouseholdView ctlView;

		/// <summary>
		/// Runs once, before the first instance is created or any static member is used.
		/// </summary>
		static HouseholdButton()
		{
			AssemblyFactory.Instance.AssureAssemblyEvidenceForAppDomainFromCallingMethod();
		}

		public HouseholdButton(NavigateBar mainBar)
		{
			btn = new NavigateBarButton(Strings.LiquidityPlanning);
			// The same key serves as the control Name and as the value GetNavigateButtonKey
			// returns.
			btn.Key = "HOUSEHOLD";
			btn.Name = btn.Key;
			btn.Cursor = Cursors.Hand;
			btn.Dock = DockStyle.Bottom;
			btn.IsSelected = false;
			btn.IsShowCaptionDescription = false;
			btn.IsShowCollapseScreenCaption = false;
			btn.Image = Images.Finance24x24;
			btn.MouseOverImage = Images.Finance24x24;
			btn.SelectedImage = Images.Finance24x24;
			// GetCaptionDescription returns null until something assigns a caption description.
			btn.CaptionDescription = null;
			btn.ToolTipText = Strings.String70;
			ctlNavigation = new HouseholdNavigation();
			// The order matters: the navigation calls ViewPanel methods without a null check when
			// a node is selected, including the one its Load handler selects, so ViewPanel must be
			// set before the navigation is loaded.
			ctlView = new HouseholdView(ctlNavigation);
			ctlNavigation.ViewPanel = ctlView;
			btn.RelatedControl = ctlNavigation;
		}

		private void ctlNavigation_SetSubTitle(string text)
		{	
			btn.CaptionDescription = text;
		}

		
		#region IPaymentComponent Members
		public event PaymentComponentSignalHandler PaymentComponentSignalHandler;

		protected virtual void OnPaymentComponentSignal(PaymentComponentSignalType signal, object param)
		{
			if(PaymentComponentSignalHandler!=null)
				PaymentComponentSignalHandler(signal, param);
		}

		public object GetNavigateButton()
		{
			return btn;
		}

		public string GetCaption()
		{
			return btn.Caption;
		}

		public string GetCaptionDescription()
		{
			return btn.CaptionDescription;
		}

		/// <summary>
		/// Menu caption and button caption are the same string.
		/// </summary>
		public string GetMenuCaption()
		{
			return btn.Caption;
		}

		public string GetNavigateButtonKey()
		{
			return btn.Key;
		}

		public string GetNavigateButtonToolTipText()
		{
			return btn.ToolTipText;
		}

		/// <summary>
		/// The cast throws InvalidCastException if the image is a non-Bitmap Image, and returns
		/// null if no image is set.
		/// </summary>
		public Bitmap GetNavigateButtonImage()
		{
			return (Bitmap) btn.Image;
		}

		public Bitmap GetNavigateButtonMouseOverImage()
		{
			return (Bitmap) btn.MouseOverImage;
		}

		public Bitmap GetNavigateButtonSelectedImage()
		{
			return (Bitmap) btn.SelectedImage;
		}

		public UserControl GetNavigatePanel()
		{
			return ctlNavigation;
		}

		public UserControl GetViewPanel()
		{
			return ctlView;
		}

		public ToolStrip GetToolStrip()
		{
			return ctlView.GetToolStrip();
		}

		public StatusStrip GetStatusStrip()
		{
			return ctlView.statusStrip1;
		}

		public int GetMenuStripItemCount()
		{
			return ctlView.GetMenuStripItemCount();
		}

		public ToolStripMenuItem GetMenuStripItem(int index)
		{
			return ctlView.GetMenuStripItem(index);
		}

		/// <summary>
		/// The navigation reloads its cost-center list before the view reloads.
		/// </summary>
		public void ReloadComponent()
		{
			ctlNavigation.ReloadComponent();
			ctlView.ReloadComponent();
		}

		public void PaintComponent()
		{
		}

		public void Dispose()
		{
			PaymentComponentHelper.DefaultDisposePCComponent(this);
		}

		public void Activate()
		{
		}

		/// <summary>
		/// Returning true means this component never blocks closing the application.
		/// </summary>
		public bool ApplicationCloseSignal()
		{
			return true;
		}

		/// <summary>
		/// Returns 0 for every command.
		/// </summary>
		public int ProcessCommand(PaymentComponentCommandType cmd)
		{
			return 0;
		}

		public void RemoveAllToolStrips(ToolStripPanel panel)
		{
			ctlView.RemoveAllToolStrips(panel);
		}

		public void RestoreMenuItem(ToolStripItem item)
		{
			ctlView.RestoreMenuItem(item);
		}

		#endregion

		public void ShowBalanceHistory()
		{
			// The navigation handler ignores its account-id argument, so null is passed.
			if(ctlNavigation != null)
				ctlNavigation.EventCenter_FocusOnBalances(null);
		}

		public void ShowScheduledMovements()
		{
			if(ctlNavigation != null)
				ctlNavigation.EventCenter_FocusOnPlanning();
		}

		public void ShowFinanceManagement()
		{
			if(ctlNavigation != null && ctlView != null)
			{
				// When the selection changes, the navigation's AfterSelect handler calls
				// ShowLiquidity, and ShowCashPool is then called on the view.
				ctlNavigation.EventCenter_FocusOnFinanceManagement();
				ctlView.ShowCashPool();
			}
		}
	}
}
