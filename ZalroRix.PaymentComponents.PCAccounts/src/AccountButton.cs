/*
 * Wraps the accounts screen as a payment component. The constructor builds an AccountView, then an
 * AccountNavigation bound to it, then a navigation bar button whose RelatedControl is that
 * navigation panel. The host gets the button, panels, tool strip, status strip and menu items
 * through getter methods, most of which pass straight through to the view or the button. Busy and
 * Ready signals travel outward through PaymentComponentSignalHandler, fed by the view's transfer
 * events and by signals the navigation panel raises. The three PC API methods drive the account
 * list directly.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.NavigationPane;
using ZalroRix.PaymentComponents.PCAccounts;
using Microsoft.Win32;
using ZalroRix.PaymentComponents.PCAccounts.Controls;

namespace ZalroRix.PaymentComponents.PCAccounts
{
	public class AccountButton : IPaymentComponent, IDisposable
	{
		private NavigateBarButton btn = null;

		private AccountNavigation	  ctlNavigation = null;
		private AccountView			 ctlView = null;

		public AccountListPanel AccountListPanel
		{
			get 
			{ 
				return ctlNavigation?.AccountListPanel;
			}
		}

		/// <summary>
		/// Runs once, before the first instance is created or any static member is used, so the
		/// assembly call happens ahead of every constructor.
		/// </summary>
		static AccountButton()
		{
			AssemblyFactory.Instance.AssureAssemblyEvidenceForAppDomainFromCallingMethod();
		}

		public AccountButton( NavigateBar mainBar )
		{
			btn = new NavigateBarButton( Strings.IDS_STRING_4 );
			// The view must exist first: AccountNavigation's constructor reads view.ListPanel, and
			// the view's transfer events are forwarded as Busy and Ready signals.
			ctlView = new AccountView();
			ctlView.TransferStarted += TransferStarted;
			ctlView.TransferStopped += TransferStopped;

			ctlNavigation = new AccountNavigation( ctlView );

			ctlNavigation.PaymentComponentSignal += new PaymentComponentSignalHandler( ctlNavigation_PaymentComponentSignal );
			// Gives the view its back-reference so its account-list-modified handler can reload
			// the navigation panel; until this line runs, the view's NavigatePanel is null.
			ctlView.NavigatePanel = ctlNavigation;

			btn.RelatedControl = ctlNavigation;
			btn.CaptionDescription = Strings.IDS_STRING_5;
			btn.Key = "ACCOUNTS";
			btn.ToolTipText = Strings.String136;
			btn.Image = Images.konten_24x24;
			btn.MouseOverImage = Images.konten_24x24;
			btn.SelectedImage = Images.konten_24x24;
			btn.Cursor = Cursors.Hand;
			btn.Dock = DockStyle.Bottom;
			btn.IsSelected = false;
			btn.IsShowCaptionDescription = false;
			btn.IsShowCollapseScreenCaption = false;
			// The control name is the same string as Key, which GetNavigateButtonKey returns.
			btn.Name = btn.Key;
			btn.Size = new System.Drawing.Size(220, 32);
		}

		/// <summary>
		/// Raises Busy with a null payload; TransferStopped mirrors it with Ready.
		/// </summary>
		public void TransferStarted()
		{
			PaymentComponentSignalHandler?.Invoke( PaymentComponentSignalType.Busy, null );
		}

		public void TransferStopped()
		{
			PaymentComponentSignalHandler?.Invoke( PaymentComponentSignalType.Ready, null );
		}

		public event PaymentComponentSignalHandler PaymentComponentSignalHandler;

		public object GetNavigateButton()
		{
			return btn;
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

		public void ReloadComponent()
		{			
			ctlView.ReloadComponent();
			ctlNavigation.ReloadComponent();
		}

		public void PaintComponent()
		{
		}

		public void RestoreMenuItem(ToolStripItem item)
		{
			ctlView.RestoreMenuItem(item);
		}

		public void RemoveAllToolStrips(ToolStripPanel panel)
		{
			ctlView.RemoveAllToolStrips(panel);
			panel.Controls.Remove(ctlView.GetToolStrip());
			panel.Controls.Remove(ctlView.statusStrip1);
		}

		public int GetMenuStripItemCount()
		{
			return ctlView.GetMenuStripItemCount();
		}

		public ToolStripMenuItem GetMenuStripItem(int index)
		{
			return ctlView.GetMenuStripItem(index);
		}

		public string GetCaption()
		{
			return btn.Caption;
		}

		public string GetCaptionDescription()
		{
			return btn.CaptionDescription;
		}

		public string GetMenuCaption()
		{
			return Strings.IDS_STRING_1;
		}

		public string GetNavigateButtonKey()
		{
			return btn.Key;
		}

		public string GetNavigateButtonToolTipText()
		{
			return btn.ToolTipText;
		}

		public Bitmap GetNavigateButtonImage()
		{
			// The cast throws InvalidCastException if the stored Image is not a Bitmap; the same
			// holds for the two image getters below.
			return (Bitmap)btn.Image;
		}

		public Bitmap GetNavigateButtonMouseOverImage()
		{
			return (Bitmap)btn.MouseOverImage;
		}

		public Bitmap GetNavigateButtonSelectedImage()
		{
			return (Bitmap)btn.SelectedImage;				
		}

		public void Activate()
		{			
		}

		public void Dispose()
		{
			PaymentComponentHelper.DefaultDisposePCComponent(this);
		}

		public bool ApplicationCloseSignal()
		{
			return true;
		}

		public int ProcessCommand(PaymentComponentCommandType cmd)
		{
			return 0;
		}

		#region Events
		private void ctlNavigation_PaymentComponentSignal(
			PaymentComponentSignalType type, object obj)
		{
			if ( PaymentComponentSignalHandler != null ) 
				PaymentComponentSignalHandler( type, obj );
		}

		#endregion


		#region PC API

		/// <summary>
		/// Each PC API method does nothing when the navigation panel yields no list panel, because
		/// of the null-conditional call.
		/// </summary>
		public void AddNewAccount()
		{
			AccountListPanel?.AddAccount();
		}

		public void ImportAccountStatements()
		{
			// Calls the event handler directly with a null sender and null arguments, as if the
			// matching UI action had been taken.
			AccountListPanel?.OnMt940Import( null, null );
		}

		public void CategoryAllocationRules()
		{
			AccountListPanel?.TsbRoules_Click( null, null );
		}

		#endregion
	}
}
