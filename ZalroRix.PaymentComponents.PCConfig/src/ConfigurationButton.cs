/*
 * Adds the configuration area to the host as an IPaymentComponent. The constructor builds the bar
 * button, the view and navigation panels, and a list of configuration components loaded from
 * assemblies, and the navigation panel reads that same list. Every click event from the navigation
 * panel reaches the host as a ControlClosed signal, and only the download and upload signals from
 * loaded components are passed on. Host queries for captions, images, strips and menu items are
 * answered from the button or handed to the view. A reload rebuilds the tree, then reloads each
 * component's settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Controls.NavigationPane;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.Core.Init;


namespace ZalroRix.PaymentComponents.PCConfig
{
	public class ConfigurationButton : IPaymentComponent, IDisposable {

		private NavigateBarButton btn;
		private ConfigurationNavigation ctlNavigation;
		private ConfigurationView ctlView;

		private ArrayList ccItems = new ArrayList();
        public ArrayList CCItems
        {
            get { return ccItems; }
        }

		/// <summary>
		/// Runs once, before the first instance is built, so the evidence call is made before the
		/// constructor loads any Config*.dll assembly.
		/// </summary>
		static ConfigurationButton() {
			AssemblyFactory.Instance.AssureAssemblyEvidenceForAppDomainFromCallingMethod();
		}

		public ConfigurationButton(NavigateBar mainBar) {

			this.btn = new NavigateBarButton(Strings.String1);
			this.btn.Key = "CONFIG";
			this.btn.Name = this.btn.Key;
			this.btn.Cursor = Cursors.Hand;
			this.btn.Dock = DockStyle.Bottom;
			this.btn.IsSelected = false;
			this.btn.IsShowCaptionDescription = false;
			this.btn.IsShowCollapseScreenCaption = false;
			this.btn.Image = Images.konfiguration_24x24;
			this.btn.MouseOverImage = Images.konfiguration_24x24;
			this.btn.SelectedImage = Images.konfiguration_24x24;
			this.btn.CaptionDescription = null;
			this.btn.ToolTipText = Strings.String2;
         
			// The view is created first because the navigation constructor needs it, and the view
			// gets its NavigatePanel afterwards, so the two hold references to each other.
			ctlView = new ConfigurationView(this);
			// The navigation stores a reference to this still-empty ccItems list, not a copy, so
			// the components loaded and removed below show up in its tree.
			ctlNavigation = new ConfigurationNavigation(this, this.ctlView);
			ctlView.NavigatePanel = ctlNavigation;
			this.btn.RelatedControl = ctlNavigation;

			// All seven events go to one of the two ctlNavigation_CompClicked overloads, and only
			// ConfigurationComponentClicked passes a component name.
			ctlNavigation.UserClicked += new UserEventHandler(ctlNavigation_CompClicked);
			ctlNavigation.ContractClicked += new ContractEventHandler(ctlNavigation_CompClicked);
			ctlNavigation.MandatorClicked += new MandatorEventHandler(ctlNavigation_CompClicked);
			ctlNavigation.AccountMandatorClicked += new AccountMandatorEventHandler(ctlNavigation_CompClicked);
			ctlNavigation.CommonPropertiesClicked += new CommonPropertiesEventHandler(ctlNavigation_CompClicked);
            ctlNavigation.ConfigurationComponentClicked += new ConfigurationComponentEventHandler(ctlNavigation_CompClicked);
            ctlNavigation.ClientClicked += new ClientEventHandler(ctlNavigation_CompClicked);
            
            // load assemblies
			AssemblyLoader loader = new AssemblyLoader();
			// Each entry in ccItems is later cast to IConfigurationComponent, so anything else in
			// the list would throw in the foreach loops below.
			loader.LoadAssemblies("Config*.dll", "IConfigurationComponent", ccItems, null);

            // This runs before handlers are attached, so a removed cloud component is never
            // subscribed.
            HideCloudConfigurationIfNotEnabled();

            foreach (IConfigurationComponent x in this.CCItems)
			{
				x.PaymentComponentSignalHandler += new PaymentComponentSignalHandler(OnPaymentComponentSignal);
			}

		}

        /// <summary>
        /// Removes at most one entry, the first whose type name contains "CloudConfiguration". The
        /// removal happens after the loop because changing an ArrayList while a foreach walks it
        /// throws.
        /// </summary>
        private void HideCloudConfigurationIfNotEnabled()
        {
            if (!CloudFeature.IsEnabled)
            {
                object cloudComponent = null;
                foreach (IConfigurationComponent component in this.ccItems)
                {
                    if (component.GetType().Name.Contains("CloudConfiguration"))
                    {
                        cloudComponent = component;
                        break;
                    }
                }
                if (cloudComponent != null)
                {
                    this.ccItems.Remove(cloudComponent);
                }
            }
        }

        public object GetNavigateButton() {
			return this.btn;
		}

		public string GetCaption(){
			return this.btn.Caption;
		}

		public string GetCaptionDescription(){
			return this.btn.CaptionDescription;
		}

		public string GetMenuCaption(){
			return this.btn.Caption;
		}

		public string GetNavigateButtonKey() {
			return this.btn.Key;
		}

		public string GetNavigateButtonToolTipText() {
			return this.btn.ToolTipText;
		}

		public Bitmap GetNavigateButtonImage() {
			return (Bitmap)btn.Image;
		}

		public Bitmap GetNavigateButtonMouseOverImage() {
			return (Bitmap)btn.MouseOverImage;
		}

		public Bitmap GetNavigateButtonSelectedImage() {
			return (Bitmap)btn.SelectedImage;
		}

		protected delegate void InvokerDelegate();

		public UserControl GetNavigatePanel() {
			return this.ctlNavigation;
		}

		public UserControl GetViewPanel() {
			return this.ctlView;
		}

		public ToolStrip GetToolStrip() {
			ToolStrip toolStrip = this.ctlView.GetToolStrip();
			// The host puts the strip into a row of its ToolStripPanel. The node's strips are docked Top in their
			// pages (a ToolStrip's default); Mono keeps that dock in the panel and moves the strip below the row.
			if (toolStrip != null)
				toolStrip.Dock = DockStyle.None;
			return toolStrip;
		}

		public StatusStrip GetStatusStrip() {
			return this.ctlView.statusStrip1;
		}

		public int GetMenuStripItemCount() {
			return this.ctlView.GetMenuStripItemCount();
		}

		public ToolStripMenuItem GetMenuStripItem(int index) {
			return this.ctlView.GetMenuStripItem(index);
		}

		/// <summary>
		/// Off the UI thread, ReloadCCItems is marshalled onto the control's thread without
		/// checking NavigationIsLoaded. On the UI thread it runs only after Load has filled the
		/// tree. ReloadSettings then runs on the calling thread in either case.
		/// </summary>
		public void ReloadComponent() {

			if (ctlNavigation.InvokeRequired) {

				InvokerDelegate d = new InvokerDelegate(this.ctlNavigation.ReloadCCItems);
				this.ctlNavigation.Invoke(d);

			} else {
				if ( this.ctlNavigation.NavigationIsLoaded ) {
					this.ctlNavigation.ReloadCCItems();
				}
			}

            foreach (IConfigurationComponent x in this.CCItems)
			{
				x.ReloadSettings();
			}


        }

		public void PaintComponent() {
		}


		/// <summary>
		/// Takes the view's four fixed strips and its status strip out of the host panel, then lets
		/// the view remove the rest.
		/// </summary>
		public void RemoveAllToolStrips(ToolStripPanel panel) {
			panel.Controls.Remove(this.ctlView.toolStripUser);
			panel.Controls.Remove(this.ctlView.toolStripMandant);
			panel.Controls.Remove(this.ctlView.toolStripContract);
			panel.Controls.Remove(this.ctlView.toolStripClients);
			panel.Controls.Remove(this.ctlView.statusStrip1);
			this.ctlView.RemoveAllToolStrips(panel);
		}

		public void RestoreMenuItem(ToolStripItem item) {
			this.ctlView.RestoreMenuItem(item);
		}


		public void Activate() {
			ctlNavigation.Activate();
		}


		public void Dispose() {
			PaymentComponentHelper.DefaultDisposePCComponent(this);
		}

		public bool ApplicationCloseSignal() {
			return true;
		}


		/// <summary>
		/// Always returns 0, and any command other than these two is ignored.
		/// </summary>
		public int ProcessCommand(PaymentComponentCommandType cmd) {
			int rt = 0;

			switch (cmd) {
				case PaymentComponentCommandType.ReloadQueryAndAccountDesigns:
					this.ctlView.ReloadDesigns();
					break;
				case PaymentComponentCommandType.AddContract:
					// After the permission check, selecting the contract node fires AfterSelect,
					// which shows the contract container before it receives "NEW".
					if (MandatorUserPermission.PermissionGranted(ComponentPermission.ChangeContractssData, Strings.String63)) {
						this.ctlNavigation.SelectNode("nodeContract");
						this.ctlView.GetContractContainer().HandleCommand("NEW");
					}
					break;
			}
			return rt;
		}

		/// <summary>
		/// Whichever navigation node is clicked, the host gets ControlClosed with a null parameter,
		/// and the overload below ignores the component name.
		/// </summary>
		private void ctlNavigation_CompClicked() {
			if ( this.PaymentComponentSignalHandler != null ) {
				this.PaymentComponentSignalHandler(PaymentComponentSignalType.ControlClosed, null);
			}
		}

		private void ctlNavigation_CompClicked(string componentName)
		{
            if (this.PaymentComponentSignalHandler != null) {  
				this.PaymentComponentSignalHandler(PaymentComponentSignalType.ControlClosed, null);  
			}  
		}
  
		public event PaymentComponentSignalHandler PaymentComponentSignalHandler;



		/// <summary>
		/// Only download and upload update signals from loaded components reach the host; all
		/// others are dropped.
		/// </summary>
		private void OnPaymentComponentSignal(PaymentComponentSignalType signal, object param) {
			switch (signal) {
				case PaymentComponentSignalType.DownloadUpdateFiles:
				case PaymentComponentSignalType.UploadUpdateFiles:
					if (this.PaymentComponentSignalHandler != null) {
						this.PaymentComponentSignalHandler(signal, param);
					}
					break;
			}
		}

	}

}
