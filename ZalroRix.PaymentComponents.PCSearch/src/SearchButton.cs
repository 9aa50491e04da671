/*
 * Wraps the search feature as a payment component for the host's navigation bar. The constructor
 * builds a button keyed "SEARCH", creates one SearchView and a SearchNavigation that holds both
 * this object and that view, and attaches the navigation control to the button. The host then
 * reads the button, captions, images, panels, strips and menu items through the interface getters;
 * the panel and strip getters return these same instances each time. A shared event hub can enable
 * or disable the button by key, and Dispose removes that subscription again.
 */
using ZalroRix.PaymentComponents.PCSearch;
using ZalroRix.PaymentComponents.PCSearch.Classes;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL;
using ZalroRix.Shared.GUI;
using ZalroRix.Shared.GUI.Controls.NavigationPane;

using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalroRix.PaymentComponents.PCSearch
{
	public class SearchButton : IPaymentComponent, IDisposable
	{
		/// <summary>
		/// A static constructor runs once, before the first instance or static member is used, so
		/// this assembly-factory call has happened before any button is built.
		/// </summary>
		static SearchButton()
		{
			ZalroRix.Shared.Core.AssemblyFactory.Instance.AssureAssemblyEvidenceForAppDomainFromCallingMethod();
		}

		private ZalroRix.Shared.GUI.Controls.NavigationPane.NavigateBarButton btn;
		private SearchNavigation ctlNavigation;
		private SearchView ctlView;

		#region Membership

		public SearchButton(NavigateBar mainBar)
		{
			//Zeichne ganz normal deinen Button im NavilBar
			btn = new NavigateBarButton(Strings.SearchResults);
			// This key is what the enable/disable handler compares against and what
			// GetNavigateButtonKey reports; Name is kept equal to it.
			btn.Key = "SEARCH";
			btn.Name = btn.Key;
			btn.Cursor = Cursors.Hand;
			btn.Dock = DockStyle.Bottom;
			btn.IsSelected = false;
			btn.IsShowCaptionDescription = true;
			btn.IsShowCollapseScreenCaption = false;
			btn.Image = ZalroRix.Shared.Core.Images.search24;
			btn.MouseOverImage = ZalroRix.Shared.Core.Images.search24;
			btn.SelectedImage = ZalroRix.Shared.Core.Images.search24;
			btn.CaptionDescription = string.Empty;
			btn.ToolTipText = Strings.ComponentToolTip;

			// Der Button bekommt alle Posten an Informationen für seine Ansicht
			ctlView = new SearchView();

			// Der Button bekommt alle Posten an Informationen für die Übersichtsliste
			ctlNavigation = new SearchNavigation(this, ctlView);
			btn.RelatedControl = ctlNavigation;

			//register for events
			EventCenter.PCComponentEnableDisable += new EventCenter.PCComponentEnableDisableHandler(EventCenter_PCComponentEnableDisable);
		}

		/// <summary>
		/// Every component gets this broadcast, so only a key equal to this button's key changes
		/// its Enabled state; other keys are ignored.
		/// </summary>
		private void EventCenter_PCComponentEnableDisable(string key, bool enable)
		{
			//set enable or disable for button
			if (key == btn.Key)
				btn.Enabled = enable;
		}

		public event PaymentComponentSignalHandler PaymentComponentSignalHandler;
		protected virtual void OnPaymentComponentSignal(PaymentComponentSignalType signal, Object param)
		{
			PaymentComponentSignalHandler?.Invoke(signal, param);
		}

		#endregion Membership

		#region IPaymentComponent Members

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

		public Bitmap GetNavigateButtonImage()
		{
			// The explicit cast throws InvalidCastException if the stored image is not a Bitmap;
			// the same holds for the two image getters below.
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
			return ctlView.toolStrip1;
		}

		public StatusStrip GetStatusStrip()
		{
			return ctlView.statusStrip1;
		}

		public int GetMenuStripItemCount()
		{
			return ctlView.menuStrip1.Items.Count;
		}

		public ToolStripMenuItem GetMenuStripItem(int index)
		{
			// An index at or past the item count returns null instead of throwing; the cast throws
			// if the item at that index is another ToolStripItem type.
			if (index < ctlView.menuStrip1.Items.Count)
				return (ToolStripMenuItem)ctlView.menuStrip1.Items[index];

			return null;
		}

		public void ReloadComponent()
		{
		}

		public void PaintComponent()
		{
		}

		/// <summary>
		/// Only detaches the view's tool strip and status strip from the host panel; the controls
		/// themselves stay alive and GetToolStrip and GetStatusStrip return them again.
		/// </summary>
		public void RemoveAllToolStrips(ToolStripPanel panel)
		{
			panel.Controls.Remove(ctlView.toolStrip1);
			panel.Controls.Remove(ctlView.statusStrip1);
		}

		public void RestoreMenuItem(ToolStripItem item)
		{
			ctlView.menuStrip1.Items.Add(item);
		}

		/// <summary>
		/// Only makes both panels visible; a search is run separately through StartSearch.
		/// </summary>
		public void Activate()
		{
			ctlNavigation.Show();
			ctlView.Show();
		}

		public void StartSearch()
		{
			ctlView.StartSearch();
		}

		/// <summary>
		/// Removal with a new delegate instance still works because delegates compare equal by
		/// target and method, so this drops the handler added in the constructor.
		/// </summary>
		public void Dispose()
		{
			//unregister from events
			ZalroRix.Shared.Core.EventCenter.PCComponentEnableDisable -= new ZalroRix.Shared.Core.EventCenter.PCComponentEnableDisableHandler(EventCenter_PCComponentEnableDisable);
			//clean up psc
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

		#endregion IPaymentComponent Members
	}
}
