/*
 * Stacks the contract, user, mandator, account mandator, client and common settings panels, plus
 * one panel per component in the button's CCItems, in one area and shows one at a time through the
 * Show methods and HideComponents. Toolbar and menu items carry a command string in their Tag,
 * which the handlers pass to the visible container's HandleCommand. View and sort dropdowns go to
 * that container's list panel instead. The host asks for toolbars and menu items by the node
 * selected in NavigatePanel's tree, so NavigatePanel must be set first. Container events enable
 * edit and delete by selection count and make containers reload each other's lists.
 */
using System;
using System.Windows.Forms;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentComponents.PCConfig {
	/// <summary>
	/// 
	/// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	public class ConfigurationView : System.Windows.Forms.UserControl {
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Supplies CCItems, the configuration components that GetToolStrip, RemoveAllToolStrips
		/// and the Load handler walk; it is set once in the constructor.
		/// </summary>
		private ConfigurationButton myButton;
		private System.Windows.Forms.ToolStripButton toolStripButton1;
		/// <summary>
		/// Public so the host can reach it. The constructor hides it, and its Tag "Contract" is the
		/// key RestoreMenuItem uses to put items back here.
		/// </summary>
		public System.Windows.Forms.MenuStrip menuStripContract;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem menuItemToolStripMenuItem;
		public System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		private System.Windows.Forms.ToolStripMenuItem minumumMenuToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem menuItem1ToolStripMenuItem;
		private System.Windows.Forms.ToolStripButton toolStripButton2;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
		private System.Windows.Forms.ToolStripMenuItem ContractMenu1;
		private System.Windows.Forms.ToolStripMenuItem MVADD;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem MVEDIT;
		private System.Windows.Forms.ToolStripMenuItem MVDELETE;
		private System.Windows.Forms.ToolStripMenuItem PCMenu2;
		private System.Windows.Forms.ToolStripMenuItem VVIEW_LARGE;
		private System.Windows.Forms.ToolStripMenuItem VVIEW_SMALL;		
		private System.Windows.Forms.ToolStripMenuItem VVIEW_DETAILS;		
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem symboleAnordnenNachToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem VVIEW_CONTRACT;
		private System.Windows.Forms.ToolStripMenuItem VVIEW_BANK;
		private System.Windows.Forms.ToolStripMenuItem VVIEW_USER;
		private System.Windows.Forms.ToolStripMenuItem VVIEW_MANDANTEN;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripMenuItem VVIEW_GROUPS;
		private Controls.UserContainer userContainer1;
		private System.Windows.Forms.ToolStripMenuItem UserMenu1;
		private System.Windows.Forms.ToolStripMenuItem MUADD;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem MUEDIT;
		private System.Windows.Forms.ToolStripMenuItem MUDELETE;
		private System.Windows.Forms.ToolStripMenuItem UserMenu2;
		private System.Windows.Forms.ToolStripMenuItem UVIEW_LARGE;
		private System.Windows.Forms.ToolStripMenuItem UVIEW_SMALL;
		private System.Windows.Forms.ToolStripMenuItem UVIEW_DETAILS;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripMenuItem UserMenu2Sort;
		private System.Windows.Forms.ToolStripMenuItem UVIEW_NAME;
		private System.Windows.Forms.ToolStripMenuItem UVIEW_DESCRIPTION;
		private System.Windows.Forms.ToolStripMenuItem UVIEW_CONTRACTS;
		private System.Windows.Forms.ToolStripMenuItem UVIEW_MANDANTEN;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripMenuItem UVIEW_GROUPS;
		private System.Windows.Forms.ToolStripMenuItem MandantMenu1;
		/// <summary>
		/// Like menuStripContract, these strips are hidden in the constructor and matched by their
		/// Tags "User" and "Mandant" in RestoreMenuItem.
		/// </summary>
		public System.Windows.Forms.MenuStrip menuStripUser;
		public System.Windows.Forms.MenuStrip menuStripMandant;
		private System.Windows.Forms.ToolStripMenuItem MandantMenu2;
		private System.Windows.Forms.ToolStripMenuItem MMADD;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
		private System.Windows.Forms.ToolStripMenuItem MMEDIT;
		private System.Windows.Forms.ToolStripMenuItem MMDELETE;
		private System.Windows.Forms.ToolStripMenuItem MVIEW_LARGE;
		private System.Windows.Forms.ToolStripMenuItem MVIEW_SMALL;
		private System.Windows.Forms.ToolStripMenuItem MVIEW_DETAILS;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
		private System.Windows.Forms.ToolStripMenuItem MandantMenu2Sort;
		private System.Windows.Forms.ToolStripMenuItem MVIEW_MANDANT;
		private System.Windows.Forms.ToolStripMenuItem MVIEW_DESCRIPTION;
		private System.Windows.Forms.ToolStripMenuItem MVIEW_USER;
		private System.Windows.Forms.ToolStripMenuItem MVIEW_CONTRACT;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
		private System.Windows.Forms.ToolStripMenuItem MVIEW_GROUPS;
		private Controls.ContractContainer contractContainer1;
		private Controls.MandantContainer mandantContainer1;
		private Controls.CommonApplicationProperties commonProperties2;
		/// <summary>
		/// Switches help on or off for each control from the ShowHelp resource values read in
		/// InitializeComponent.
		/// </summary>
		private System.Windows.Forms.HelpProvider helpProvider;
		
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
		private System.Windows.Forms.ToolStripMenuItem MVIEW_REFRESH;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
		private System.Windows.Forms.ToolStripMenuItem BVIEW_REFRESH;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
		private System.Windows.Forms.ToolStripMenuItem VVIEW_REFRESH;
		private System.Windows.Forms.ToolStripMenuItem MVIEW_LIST;
		private System.Windows.Forms.ToolStripMenuItem UVIEW_LIST;
		private System.Windows.Forms.ToolStripMenuItem VVIEW_LIST;
		private Controls.AccountMandatorContainer accountMandatorContainer1;
		private Controls.ClientContainer clientContainer1;
		private ToolStripMenuItem MVIEW_NUMBER;		
		public System.Windows.Forms.MenuStrip menuStripClients;
		private ToolStripMenuItem ClientMenu1;
		private ToolStripMenuItem MCDELETE;
		private ToolStripMenuItem ClientMenu2;
		private ToolStripMenuItem CVIEW_LARGE;
		private ToolStripMenuItem CVIEW_SMALL;
		private ToolStripMenuItem CVIEW_LIST;
		private ToolStripMenuItem CVIEW_DETAILS;
		private ToolStripSeparator toolStripSeparator15;
		private ToolStripMenuItem ClientMenu2Sort;
		private ToolStripMenuItem toolStripMenuItem12;
		private ToolStripMenuItem toolStripMenuItem13;
		private ToolStripMenuItem toolStripMenuItem14;
		private ToolStripSeparator toolStripSeparator16;
		private ToolStripMenuItem toolStripMenuItem16;
		private ToolStripSeparator toolStripSeparator17;
		private ToolStripMenuItem CVIEW_REFRESH;		
		/// <summary>
		/// Removed from Controls in the constructor. GetToolStrip returns it for the
		/// nodeManageClients node, and toolStripClients_ItemClicked handles its only button.
		/// </summary>
		public System.Windows.Forms.ToolStrip toolStripClients;
		private ToolStripButton TCDELETE;
		public System.Windows.Forms.ToolStrip toolStripMandant;
		private ToolStripButton TMADD;
		private ToolStripButton TMEDIT;
		private ToolStripButton TMDELETE;
		public ToolStrip toolStripUser;
		private ToolStripButton TUADD;
		private ToolStripButton TUEDIT;
		private ToolStripButton TUDELETE;
		/// <summary>
		/// Its ItemClicked is wired to toolStrip1_ItemClicked, and GetToolStrip returns it for the
		/// nodeContract node.
		/// </summary>
		public System.Windows.Forms.ToolStrip toolStripContract;
		private ToolStripButton TVADD;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton TVEDIT;
		private ToolStripButton TVDELETE;
	
		/// <summary>
		/// Must be set by the host before GetToolStrip, GetMenuStripItemCount or GetMenuStripItem
		/// run, because each of them reads treeView1.SelectedNode through it with no null check.
		/// </summary>
		public ConfigurationNavigation NavigatePanel {
			get { return navigatePanel; }
			set { navigatePanel = value; }
		}

		
		
		private ConfigurationNavigation navigatePanel;

		
		/// <summary>
		/// Holds the properties panel of each CCItems component, added by the Load handler in
		/// CCItems order. The loops in HideComponents and ShowConfigurationComponent cast every
		/// entry to UserControl, so each panel must be one.
		/// </summary>
		private System.Collections.ArrayList propertiesControls = new System.Collections.ArrayList();
    
		/// <summary>
		/// Docks every built-in panel to fill the same area so only the one left visible is seen,
		/// and hides the area menu strips because the host takes their items through
		/// GetMenuStripItem.
		/// </summary>
		public ConfigurationView(ConfigurationButton button) 
		{
			

			// Must run first, because every field used below is created inside
			// InitializeComponent; a line moved above it would hit a null field.
			InitializeComponent();

			contractContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			// Set after InitializeComponent because the designer code assigns null to this
			// property; the contract container is the only one given a back reference here.
			contractContainer1.ConfigurationView = this;
			userContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			
			mandantContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			accountMandatorContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			commonProperties2.Dock = System.Windows.Forms.DockStyle.Fill;
			clientContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			menuStripContract.Visible = false;
			menuStripUser.Visible = false;
			menuStripMandant.Visible = false;
			menuStripClients.Visible = false;

			// Kept for later use: the Load handler and the default branch of GetToolStrip read its
			// CCItems, so a null button fails only when those run.
			myButton = button;

			// The area toolbars are taken out of this control so the host can place the one
			// returned by GetToolStrip into its own ToolStripPanel; while still parented here they
			// would also be drawn inside the view.
			Controls.Remove(toolStripUser);
			Controls.Remove(toolStripContract);
			Controls.Remove(toolStripMandant);
			Controls.Remove(toolStripClients);
  		}

		///<summary>
		/// Repaints all Components on this View
		/// </summary>
		public void PaintComponent()
		{
			// Only the common settings panel is repainted; the list containers are not touched.
			commonProperties2.PaintComponent();
		}


		/// <summary>
		/// It checks no visibility, because GetToolStrip hands out the contract toolbar only for
		/// the contract node.
		/// </summary>
		private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e) {
			// Resets the cursor before the command runs, so any wait cursor left from an earlier
			// command is cleared.
			this.Cursor=Cursors.Default;
			// Separators and other items without a Tag are ignored; the Tag holds the command name
			// such as NEW, EDIT or DELETE.
			if (e.ClickedItem.Tag != null)
				contractContainer1.HandleCommand(e.ClickedItem.Tag.ToString());
		}

		/// <summary>
		/// Handles the clients toolbar, whose only button TCDELETE carries the DELETE tag. Unlike
		/// the user and mandator toolbars, it leaves the cursor unchanged.
		/// </summary>
		private void toolStripClients_ItemClicked(object sender, ToolStripItemClickedEventArgs e) {
			if (e.ClickedItem.Tag != null)
				clientContainer1.HandleCommand(e.ClickedItem.Tag.ToString());
		}

		#region HandleCOntracts

		private void ContractMenu1_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e) {
			// The wait cursor covers the command only while the contract container is visible; the
			// merged menu may stay reachable while another area is shown, so commands go to the
			// container only when it is visible.
			this.Cursor=Cursors.WaitCursor;
			if (contractContainer1.Visible && e.ClickedItem.Tag != null)
				contractContainer1.HandleCommand(e.ClickedItem.Tag.ToString());
			this.Cursor=Cursors.Default;
		}

		private void ContractMenu2_Opening(object sender, System.EventArgs e) {
			// The cast holds because this handler is attached only to PCMenu2, a
			// ToolStripMenuItem. The items passed on are the view entries, the sort submenu and
			// the refresh entry.
			ToolStripDropDownItem ts = (ToolStripDropDownItem)sender;
			// The view dropdown is prepared by the list panel itself, so check marks reflect the
			// current list view only for the visible area.
			if (contractContainer1.Visible)
				contractContainer1.contractListPanel1.HandleViewDropDown(ts.DropDownItems);
		}

		/// <summary>
		/// The client command menu holds only MCDELETE, tagged DELETE, so this forwards at most
		/// that one command; no wait cursor is set.
		/// </summary>
		private void ClientMenu1_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e) {
			if (clientContainer1.Visible && e.ClickedItem.Tag != null)
				clientContainer1.HandleCommand(e.ClickedItem.Tag.ToString());
		}
		/// <summary>
		/// The raw click event goes to the list panel whether or not the item has a Tag, and the
		/// panel decides what the clicked view or refresh entry does.
		/// </summary>
		private void ContractMenu2_ItemClicked(object sender, ToolStripItemClickedEventArgs e) {
			if (contractContainer1.Visible)
				contractContainer1.contractListPanel1.HandleViewDropDownEvent(e);
		}

		/// <summary>
		/// Attached to the sort submenu inside PCMenu2, so the sender is that ToolStripMenuItem and
		/// its items are the contract sort entries.
		/// </summary>
		private void ContractMenu2Sort_Opening(object sender, System.EventArgs e) {
			ToolStripMenuItem ts = (ToolStripMenuItem)sender;
			if (contractContainer1.Visible)
				contractContainer1.contractListPanel1.HandleSortDropDown(ts.DropDownItems);
		}

		private void ContractMenu2Sort_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e) {
			if (contractContainer1.Visible)
				contractContainer1.contractListPanel1.HandleSortDropDownEvent(e);
		}

		#endregion

		/// <summary>
		/// Returns thr visible toolstrip component on this view
		/// </summary>
		/// <returns></returns>
		public ToolStrip GetToolStrip() {
			// navigatePanel must be assigned before this is called, or the tree access throws.
			// With no selected node the result is null.
			if (navigatePanel.treeView1.SelectedNode != null) {
				// Node names are compared exactly. For example, a node named nodeMandant returns
				// toolStripMandant, while nodeCommon asks the common settings panel for its own
				// toolbar.
				string node = navigatePanel.treeView1.SelectedNode.Name;
				switch (node) {
					case "nodeUser":
						return toolStripUser;
					case "nodeContract":
						return toolStripContract;
					case "nodeMandant":
						return toolStripMandant;
					case "nodeCommon":
						return commonProperties2.GetToolStrip();
					case "nodeManageClients":
						return toolStripClients;
					
					// Any other node is matched against the component names of the button's items;
					// the first match supplies the toolbar, and null is returned when nothing
					// matches.
					default:
						// When two components report the same name, the one that comes first in
						// CCItems decides the toolbar.
						foreach (IConfigurationComponent component in myButton.CCItems) {
							if (navigatePanel.treeView1.SelectedNode.Name == component.GetComponentName())
								return component.GetToolStrip();
						}
						return null;
				}
			}
			else
				return null;
		}

		/// <summary>
		/// Removes all toolstrips in all Configuration components
		/// </summary>
		/// <param name="panel"></param>
		public void RemoveAllToolStrips(ToolStripPanel panel) {
			// The common settings panel owns its own toolbars, so it removes them itself, then
			// every configuration component does the same for the given panel.
			commonProperties2.RemoveAllToolStrips(panel);
			// commonProperties
			// forach Items remove toolstrip

			foreach (IConfigurationComponent component in myButton.CCItems) {
				// Each component gets the same host panel and takes its own toolbars out of it.
				component.RemoveAllToolStrips(panel);
			}
		}

		public Controls.ContractContainer GetContractContainer() {
			return contractContainer1;
		}

		public void ShowContracts() {
			// The list-initialized flag is cleared before showing so the contract list is built
			// again on display; the null-conditional calls let this run even when the container or
			// its list panel is missing.
			contractContainer1?.ContractListPanel?.ClearListInitializedFlag();
			// HideComponents leaves the excluded panel as it is, so the Visible assignment after
			// it is what actually shows the contracts.
			HideComponents(contractContainer1);
			contractContainer1.Visible = true;
		}
		/// <summary>
		/// Uses the same hide-then-show order as ShowContracts. None of the other Show methods
		/// clears a list-initialized flag first.
		/// </summary>
		public void ShowUsers() {			
			HideComponents(userContainer1);
			userContainer1.Visible = true;

		}

		/// <summary>
		/// Shows the mandator list, whose toolbar and menu items are the ones GetToolStrip and
		/// GetMenuStripItem return for nodeMandant.
		/// </summary>
		public void ShowMandators() {
			HideComponents(mandantContainer1);
			mandantContainer1.Visible = true;
		}
		/// <summary>
		/// Shows the account mandator panel. None of the toolbars or menu strips in this control
		/// belongs to it, and its selection event does nothing.
		/// </summary>
		public void ShowAccountMandators() {
			HideComponents(accountMandatorContainer1);
			accountMandatorContainer1.Visible = true;
		}

		/// <summary>
		/// Clients have only a delete command, offered by TCDELETE on the toolbar and MCDELETE in
		/// the menu.
		/// </summary>
		public void ShowClients() {
			HideComponents(clientContainer1);
			clientContainer1.Visible = true;
		}

		/// <summary>
		/// Handler for all Buttons that are used to switch the MAin Panel (in the 'CommonPRoperty perspective)
		/// </summary>
		public void ShowCommonProperties() {			
			HideComponents(commonProperties2);
			commonProperties2.Visible = true;
		}

		// hides all Components in the Propertiew Area except the exclude
		private void HideComponents(UserControl exclude) {
			// Lists the six built-in panels by hand, so a new built-in panel must be added here or
			// it stays visible next to the chosen one.
			UserControl[] toExclude = {mandantContainer1, contractContainer1, userContainer1, accountMandatorContainer1, commonProperties2, clientContainer1 };
			// Exclusion compares references, so passing a panel that is not in this array, such as
			// a component panel, hides all six built-in panels.
			foreach (UserControl u in toExclude)
				if (u != exclude) u.Visible = false;
			// Component panels come from propertiesControls, which is only filled in the Load
			// handler; before Load they are not hidden.
			foreach (UserControl u in propertiesControls)
				if (u != exclude) u.Visible = false;
		}

		// Will be called for any configuration component in the configurationbutton collection

		/// <summary>
		/// Handler any Configuration Component in the Configuration Button collection
		/// </summary>
		/// <param name="componentName"></param>
		public void ShowConfigurationComponent(string componentName) {
			// When no panel's Name equals componentName, displayControl stays null and
			// HideComponents hides every panel, built-in and component alike, leaving the area
			// empty.
			UserControl displayControl = null;			
			// The names are compared with string equality, so the match is case-sensitive. If two
			// panels share the name, both become visible here and displayControl ends as the later
			// one. HideComponents then hides the earlier one again, so only the last match stays
			// shown.
			foreach (UserControl u in propertiesControls) {
				bool show = (u.Name == componentName);
				u.Visible = show;
				if (show) displayControl = u;
			}
			HideComponents(displayControl);
		}

		#region Users MenuStrips
		private void toolStripUser_ItemClicked(object sender, ToolStripItemClickedEventArgs e) {
			if (e.ClickedItem.Tag != null) {
				// The wait cursor is set only when a command will actually run.
				this.Cursor = Cursors.WaitCursor;
				// The Tag is one of NEW, EDIT or DELETE, coming from TUADD, TUEDIT and TUDELETE.
				userContainer1.HandleCommand(e.ClickedItem.Tag.ToString());
				this.Cursor = Cursors.Default;
			}
		}
		#endregion

		#region Mandatoren MenuStrips
		private void toolStripMandant_ItemClicked(object sender, ToolStripItemClickedEventArgs e) {
			if (e.ClickedItem.Tag != null) {
				this.Cursor = Cursors.WaitCursor;
				// The same three Tag strings come from TMADD, TMEDIT and TMDELETE on the mandator
				// toolbar.
				mandantContainer1.HandleCommand(e.ClickedItem.Tag.ToString());
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Restore ToolStripMenuItems. Restored MenuItem will be removed from ToolStripPanel
		/// </summary>
		/// <param name="item"></param>
		public void RestoreMenuItem(ToolStripItem item) {
			// holen wohin der Toolstrip gehört:
			string tag = item.Tag.ToString();
			// Mono's ToolStripItemCollection.Add leaves the item in the strip it came from (.NET moves it), so it is taken out first.
			item.Owner?.Items.Remove(item);
			// The switch cases must equal the Tag strings set on the area menu strips and their
			// top-level items; an item with any other tag is not added back anywhere. An item
			// without a Tag throws on ToString.
			switch (tag) {
				// Items.Add appends at the end, so the restore order sets later indices. Restoring
				// PCMenu2 before ContractMenu1 leaves PCMenu2 at index 0 for GetMenuStripItem.
				case "Contract":
					menuStripContract.Items.Add(item);
					break;
				case "User":
					menuStripUser.Items.Add(item);
					break;
				case "Mandant":
					menuStripMandant.Items.Add(item);
					break;
				case "Clients":
					menuStripClients.Items.Add(item);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// returns count of menuitems in main menustrip
		/// </summary>
		/// <returns></returns>
		public int GetMenuStripItemCount() {			
			// Only the four list areas have menu strips here; the common settings node and
			// component nodes report zero items.
			if (navigatePanel.treeView1.SelectedNode != null) {
				// In the designer layout each strip holds two top-level items, so nodeContract
				// gives 2 and so does nodeManageClients. Once the host moves an item into another
				// strip, the count drops.
				string node = navigatePanel.treeView1.SelectedNode.Name;
				switch (node) {
					case "nodeUser":
						return menuStripUser.Items.Count;
					case "nodeContract":
						return menuStripContract.Items.Count;
					case "nodeMandant":
						return menuStripMandant.Items.Count;
					case "nodeManageClients":
						return menuStripClients.Items.Count;
					default:
						return 0;
				}
			}
			else
				return 0;
		}

		/// <summary>
		/// Returns menuitem at index
		/// </summary>
		/// <param name="nIndex"></param>
		/// <returns></returns>
		public ToolStripMenuItem GetMenuStripItem(int nIndex) {
			// nIndex must be below GetMenuStripItemCount for the same selected node. The cast
			// holds because every top-level item in these strips is a ToolStripMenuItem.
			if (navigatePanel.treeView1.SelectedNode != null) {
				// For example, nodeUser with nIndex 1 returns UserMenu2. An index at or past the
				// count throws from the collection indexer instead of returning null.
				string node = navigatePanel.treeView1.SelectedNode.Name;
				switch (node) {
					case "nodeUser":
						return (ToolStripMenuItem)menuStripUser.Items[nIndex];
					case "nodeContract":
						return (ToolStripMenuItem)menuStripContract.Items[nIndex];
					case "nodeMandant":
						return (ToolStripMenuItem)menuStripMandant.Items[nIndex];
					case "nodeManageClients":
						return (ToolStripMenuItem)menuStripClients.Items[nIndex];
					default:
						return null;
				}
			}
			else
				return null;
		}

		/// <summary>
		/// Wired to MandantMenu1. Commands reach the mandator container only while it is visible,
		/// with the wait cursor set around the call.
		/// </summary>
		private void mandantenToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e) {
			this.Cursor = Cursors.WaitCursor;
			if (mandantContainer1.Visible && e.ClickedItem.Tag != null)
				mandantContainer1.HandleCommand(e.ClickedItem.Tag.ToString());
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// The mandator view and sort handlers below work like the contract ones and forward to
		/// mandantListPanel1 only while the mandator container is visible.
		/// </summary>
		private void MandantMenu2_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e) {
			if (mandantContainer1.Visible)
				mandantContainer1.mandantListPanel1.HandleViewDropDownEvent(e);
		}

		private void MandantMenu2_DropDownOpening(object sender, System.EventArgs e) {
			// The cast holds because this handler is attached only to MandantMenu2.
			ToolStripDropDownItem ts = (ToolStripDropDownItem)sender;
			if (mandantContainer1.Visible)
				mandantContainer1.mandantListPanel1.HandleViewDropDown(ts.DropDownItems);
		}

		private void MandantMenu2Sort_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e) {
			if (mandantContainer1.Visible)
				mandantContainer1.mandantListPanel1.HandleSortDropDownEvent(e);
		}

		private void MandantMenu2Sort_DropDownOpening(object sender, System.EventArgs e) {
			ToolStripMenuItem ts = (ToolStripMenuItem)sender;
			if (mandantContainer1.Visible)
				mandantContainer1.mandantListPanel1.HandleSortDropDown(ts.DropDownItems);
		}

		/// <summary>
		/// Wired to UserMenu1, whose items carry NEW, EDIT and DELETE; the separator has no Tag and
		/// is ignored.
		/// </summary>
		private void UserMenu1_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e) {
			this.Cursor=Cursors.WaitCursor;
			if (userContainer1.Visible && e.ClickedItem.Tag != null)
				userContainer1.HandleCommand(e.ClickedItem.Tag.ToString());
			this.Cursor=Cursors.Default;
		}

		/// <summary>
		/// The user view and sort handlers below forward to userListPanel1 under the same
		/// visibility rule.
		/// </summary>
		private void UserMenu2_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e) {
			if (userContainer1.Visible)
				userContainer1.userListPanel1.HandleViewDropDownEvent(e);
		}

		private void UserMenu2_DropDownOpening(object sender, System.EventArgs e) {
			ToolStripDropDownItem ts = (ToolStripDropDownItem)sender;
			if (userContainer1.Visible)
				userContainer1.userListPanel1.HandleViewDropDown(ts.DropDownItems);
		}

		private void UserMenu2Sort_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e) {
			if (userContainer1.Visible)
				userContainer1.userListPanel1.HandleSortDropDownEvent(e);
		}

		private void UserMenu2Sort_DropDownOpening(object sender, System.EventArgs e) {
			ToolStripMenuItem ts = (ToolStripMenuItem)sender;
			if (userContainer1.Visible)
				userContainer1.userListPanel1.HandleSortDropDown(ts.DropDownItems);
		}

		/// <summary>
		/// Will be called from container if the list must be refreshed
		/// </summary>
		private void anyContainer_RefreshContractList() {
			// Raised by the user and mandator containers after their changes affect contracts, so
			// the contract list stays current.
			contractContainer1.RefreshList();
		}
		/// <summary>
		/// Will be called from container if the list must be refreshed
		/// </summary>
		private void anyContainer_RefreshMandatorList() {
			// Raised by the contract and user containers after changes that affect mandators.
			mandantContainer1.RefreshList();
		}
		/// <summary>
		/// Will be called from container if the list must be refreshed
		/// </summary>
		private void anyContainer_RefreshUserList() {
			// Raised by the contract and mandator containers after changes that affect users.
			userContainer1.RefreshList();
		}

		#endregion

		/// <summary>
		/// Will be called after Main has been loaded. We need to do this here because the configurationview is run
		/// in the same thread as the UI thread so if the config view implements RICHClient in ou own assembly we would 
		/// expierence a deadlock if we call the fit sevrice befor the loading has been completed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ConfigurationView_Load(object sender, System.EventArgs e) {

			// Each component panel is added both to propertiesControls and to Controls, which
			// relies on GetPropertiesPanel returning the same instance on every call, since the
			// one in the list is the one later hidden or shown.
			foreach (IConfigurationComponent component in myButton.CCItems) {

				propertiesControls.Add(component.GetPropertiesPanel());

				Controls.Add(component.GetPropertiesPanel());
				// Fill docking sizes the panel to this view, the same area the built-in panels
				// cover after the constructor docks them.
				component.GetPropertiesPanel().Dock = System.Windows.Forms.DockStyle.Fill;
			}
		}

		public void ReloadDesigns() {
			// Reloads the common settings, which include the designs shown there.
			commonProperties2.LoadProperties();
		}

	
		#region ContainerCommonListSelChange
		#region UsersContainer

		private void userContainer1_CommonSelectionChanged(int count) {
			// Edit needs exactly one selected user, delete needs at least one. With three
			// selected, edit is off and delete is on.
			TUEDIT.Enabled = count == 1;
			TUDELETE.Enabled = count > 0;
		}
		#endregion
		#region MandantenContainer
		/// <summary>
		/// Same rule as for users: edit needs exactly one selected mandator and delete needs one or
		/// more, so zero disables both.
		/// </summary>
		private void mandantContainer1_CommonSelectionChanged(int count) {
			TMEDIT.Enabled = count == 1;
			TMDELETE.Enabled = count > 0;
		}
		#endregion

		#region ContractsContainer
		private void contractContainer1_CommonSelectionChanged(int count) {
			// Unlike users and mandators, contract delete also needs exactly one selected row;
			// with three selected both buttons are off.
			TVEDIT.Enabled=count == 1;
			TVDELETE.Enabled = count == 1;
		}
		#endregion

		#region ClientsContainer
		private void clientContainer1_CommonSelectionChanged(int count) {
			// Client delete, the only client command, is enabled for exactly one selected row.
			TCDELETE.Enabled = count == 1;
		}
		#endregion
		private void UserMenu1_DropDownOpening(object sender, EventArgs e) {
			if (userContainer1.Visible) {
				// Menu items are enabled when the dropdown opens, from the live selection count,
				// using the same rules as the toolbar buttons.
				MUEDIT.Enabled = userContainer1.SelectedItemsCount == 1;
				MUDELETE.Enabled = userContainer1.SelectedItemsCount > 0;
				
			}
		}
		private void ContractMenu1_DropDownOpening(object sender, EventArgs e) {
			if (contractContainer1.Visible) {
				MVEDIT.Enabled = contractContainer1.SelectedItemsCount == 1;
				// Matches the contract toolbar rule: edit and delete only for a single selection.
				MVDELETE.Enabled = contractContainer1.SelectedItemsCount == 1;
			}
		}

		/// <summary>
		/// Mandator menu items follow the mandator toolbar rule, using the live count read when the
		/// dropdown opens.
		/// </summary>
		private void MandantMenu1_DropDownOpening(object sender, EventArgs e) {
			if (mandantContainer1.Visible) {
				MMEDIT.Enabled = mandantContainer1.SelectedItemsCount == 1;
				MMDELETE.Enabled = mandantContainer1.SelectedItemsCount > 0;

			}
		}

		/// <summary>
		/// Uses the same single-selection rule as TCDELETE, so with two clients selected the menu
		/// entry is disabled.
		/// </summary>
		private void ClientMenu1_DropDownOpening(object sender, EventArgs e) {
			if (clientContainer1.Visible) {
				MCDELETE.Enabled = clientContainer1.SelectedItemsCount == 1;
			}
		}


		#endregion

		/// <summary>
		/// The account mandator container has no toolbar or menu commands here, so its selection
		/// changes need no handling.
		/// </summary>
		private void accountMandatorContainer1_CommonSelectionChanged(int count) {

		}

		// Control occupies ListPanel because the Container won't implement the view methodes

		private void ClientMenu2_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e) {
			if (clientContainer1.Visible)
				clientContainer1.ListPanel.HandleViewDropDownEvent(e);
		}

		private void ClientMenu2_DropDownOpening(object sender, EventArgs e) {
			// The cast holds because this handler is attached only to ClientMenu2.
			ToolStripDropDownItem ts = (ToolStripDropDownItem)sender;
			if (clientContainer1.Visible)
				clientContainer1.ListPanel.HandleViewDropDown(ts.DropDownItems);
		}

		private void ClientMenu2Sort_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e) {
			// Sorting is called on ListPanel directly, while the view dropdown handlers above need
			// the ListPanelParent cast.
			if (clientContainer1.Visible)
				clientContainer1.ListPanel.HandleSortDropDownEvent(e);
		}

		/// <summary>
		/// Attached only to ClientMenu2Sort, whose entries carry the Tags client, lastAccess,
		/// username and groups for the list panel to read.
		/// </summary>
		private void ClientMenu2Sort_DropDownOpening(object sender, EventArgs e) {
			ToolStripMenuItem ts = (ToolStripMenuItem)sender;
			if (clientContainer1.Visible)
				clientContainer1.ListPanel.HandleSortDropDown(ts.DropDownItems);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			// components is only disposed when disposing is true; the finalizer path must not
			// touch other managed objects.
			if (disposing && (components != null)) {
				components.Dispose();
			}
			// base.Dispose runs on both paths, so the UserControl's own cleanup still happens when
			// disposing is false.
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigurationView));
			this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
			this.menuStripContract = new System.Windows.Forms.MenuStrip();
			this.ContractMenu1 = new System.Windows.Forms.ToolStripMenuItem();
			this.MVADD = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.MVEDIT = new System.Windows.Forms.ToolStripMenuItem();
			this.MVDELETE = new System.Windows.Forms.ToolStripMenuItem();
			this.PCMenu2 = new System.Windows.Forms.ToolStripMenuItem();
			this.VVIEW_LARGE = new System.Windows.Forms.ToolStripMenuItem();
			this.VVIEW_SMALL = new System.Windows.Forms.ToolStripMenuItem();
			this.VVIEW_LIST = new System.Windows.Forms.ToolStripMenuItem();
			this.VVIEW_DETAILS = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.symboleAnordnenNachToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.VVIEW_CONTRACT = new System.Windows.Forms.ToolStripMenuItem();
			this.VVIEW_BANK = new System.Windows.Forms.ToolStripMenuItem();
			this.VVIEW_USER = new System.Windows.Forms.ToolStripMenuItem();
			this.VVIEW_MANDANTEN = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.VVIEW_GROUPS = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
			this.VVIEW_REFRESH = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.minumumMenuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
			this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
			this.menuStripUser = new System.Windows.Forms.MenuStrip();
			this.UserMenu1 = new System.Windows.Forms.ToolStripMenuItem();
			this.MUADD = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.MUEDIT = new System.Windows.Forms.ToolStripMenuItem();
			this.MUDELETE = new System.Windows.Forms.ToolStripMenuItem();
			this.UserMenu2 = new System.Windows.Forms.ToolStripMenuItem();
			this.UVIEW_LARGE = new System.Windows.Forms.ToolStripMenuItem();
			this.UVIEW_SMALL = new System.Windows.Forms.ToolStripMenuItem();
			this.UVIEW_LIST = new System.Windows.Forms.ToolStripMenuItem();
			this.UVIEW_DETAILS = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.UserMenu2Sort = new System.Windows.Forms.ToolStripMenuItem();
			this.UVIEW_NAME = new System.Windows.Forms.ToolStripMenuItem();
			this.UVIEW_DESCRIPTION = new System.Windows.Forms.ToolStripMenuItem();
			this.UVIEW_CONTRACTS = new System.Windows.Forms.ToolStripMenuItem();
			this.UVIEW_MANDANTEN = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.UVIEW_GROUPS = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
			this.BVIEW_REFRESH = new System.Windows.Forms.ToolStripMenuItem();
			this.menuStripMandant = new System.Windows.Forms.MenuStrip();
			this.MandantMenu1 = new System.Windows.Forms.ToolStripMenuItem();
			this.MMADD = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.MMEDIT = new System.Windows.Forms.ToolStripMenuItem();
			this.MMDELETE = new System.Windows.Forms.ToolStripMenuItem();
			this.MandantMenu2 = new System.Windows.Forms.ToolStripMenuItem();
			this.MVIEW_LARGE = new System.Windows.Forms.ToolStripMenuItem();
			this.MVIEW_SMALL = new System.Windows.Forms.ToolStripMenuItem();
			this.MVIEW_LIST = new System.Windows.Forms.ToolStripMenuItem();
			this.MVIEW_DETAILS = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.MandantMenu2Sort = new System.Windows.Forms.ToolStripMenuItem();
			this.MVIEW_MANDANT = new System.Windows.Forms.ToolStripMenuItem();
			this.MVIEW_DESCRIPTION = new System.Windows.Forms.ToolStripMenuItem();
			this.MVIEW_NUMBER = new System.Windows.Forms.ToolStripMenuItem();
			this.MVIEW_USER = new System.Windows.Forms.ToolStripMenuItem();
			this.MVIEW_CONTRACT = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
			this.MVIEW_GROUPS = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
			this.MVIEW_REFRESH = new System.Windows.Forms.ToolStripMenuItem();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.menuStripClients = new System.Windows.Forms.MenuStrip();
			this.ClientMenu1 = new System.Windows.Forms.ToolStripMenuItem();
			this.MCDELETE = new System.Windows.Forms.ToolStripMenuItem();
			this.ClientMenu2 = new System.Windows.Forms.ToolStripMenuItem();
			this.CVIEW_LARGE = new System.Windows.Forms.ToolStripMenuItem();
			this.CVIEW_SMALL = new System.Windows.Forms.ToolStripMenuItem();
			this.CVIEW_LIST = new System.Windows.Forms.ToolStripMenuItem();
			this.CVIEW_DETAILS = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
			this.ClientMenu2Sort = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem14 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem16 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
			this.CVIEW_REFRESH = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripClients = new System.Windows.Forms.ToolStrip();
			this.TCDELETE = new System.Windows.Forms.ToolStripButton();
			this.toolStripMandant = new System.Windows.Forms.ToolStrip();
			this.TMADD = new System.Windows.Forms.ToolStripButton();
			this.TMEDIT = new System.Windows.Forms.ToolStripButton();
			this.TMDELETE = new System.Windows.Forms.ToolStripButton();
			this.toolStripUser = new System.Windows.Forms.ToolStrip();
			this.TUADD = new System.Windows.Forms.ToolStripButton();
			this.TUEDIT = new System.Windows.Forms.ToolStripButton();
			this.TUDELETE = new System.Windows.Forms.ToolStripButton();
			this.toolStripContract = new System.Windows.Forms.ToolStrip();
			this.TVADD = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.TVEDIT = new System.Windows.Forms.ToolStripButton();
			this.TVDELETE = new System.Windows.Forms.ToolStripButton();
			this.clientContainer1 = new Controls.ClientContainer();
			this.accountMandatorContainer1 = new Controls.AccountMandatorContainer();
			this.commonProperties2 = new ZalroRix.PaymentComponents.PCConfig.Controls.CommonApplicationProperties();
			this.mandantContainer1 = new ZalroRix.PaymentComponents.PCConfig.Controls.MandantContainer();
			this.contractContainer1 = new ZalroRix.PaymentComponents.PCConfig.Controls.ContractContainer();
			this.userContainer1 = new ZalroRix.PaymentComponents.PCConfig.Controls.UserContainer();
			this.menuStripContract.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.menuStripUser.SuspendLayout();
			this.menuStripMandant.SuspendLayout();
			this.menuStripClients.SuspendLayout();
			this.toolStripClients.SuspendLayout();
			this.toolStripMandant.SuspendLayout();
			this.toolStripUser.SuspendLayout();
			this.toolStripContract.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStripButton1
			// 
			resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
			this.toolStripButton1.Name = "toolStripButton1";
			// 
			// menuStripContract
			// 
			this.menuStripContract.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ContractMenu1,
            this.PCMenu2});
			resources.ApplyResources(this.menuStripContract, "menuStripContract");
			this.menuStripContract.Name = "menuStripContract";
			this.helpProvider.SetShowHelp(this.menuStripContract, ((bool)(resources.GetObject("menuStripContract.ShowHelp"))));
			this.menuStripContract.Tag = "Contract";
			// 
			// ContractMenu1
			// 
			this.ContractMenu1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MVADD,
            this.toolStripSeparator2,
            this.MVEDIT,
            this.MVDELETE});
			this.ContractMenu1.Name = "ContractMenu1";
			resources.ApplyResources(this.ContractMenu1, "ContractMenu1");
			this.ContractMenu1.Tag = "Contract";
			this.ContractMenu1.DropDownOpening += new System.EventHandler(this.ContractMenu1_DropDownOpening);
			this.ContractMenu1.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ContractMenu1_DropDownItemClicked);
			// 
			// MVADD
			// 
			this.MVADD.Image = global::ZalroRix.Shared.Core.Images.page_add;
			this.MVADD.Name = "MVADD";
			resources.ApplyResources(this.MVADD, "MVADD");
			this.MVADD.Tag = "NEW";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			// 
			// MVEDIT
			// 
			this.MVEDIT.Image = global::ZalroRix.Shared.Core.Images.page_white_edit;
			this.MVEDIT.Name = "MVEDIT";
			resources.ApplyResources(this.MVEDIT, "MVEDIT");
			this.MVEDIT.Tag = "EDIT";
			// 
			// MVDELETE
			// 
			this.MVDELETE.Image = global::ZalroRix.Shared.Core.Images.page_del;
			this.MVDELETE.Name = "MVDELETE";
			resources.ApplyResources(this.MVDELETE, "MVDELETE");
			this.MVDELETE.Tag = "DELETE";
			// 
			// PCMenu2
			// 
			this.PCMenu2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.VVIEW_LARGE,
            this.VVIEW_SMALL,
            this.VVIEW_LIST,
            this.VVIEW_DETAILS,
            this.toolStripSeparator3,
            this.symboleAnordnenNachToolStripMenuItem1,
            this.toolStripSeparator13,
            this.VVIEW_REFRESH});
			this.PCMenu2.Name = "PCMenu2";
			resources.ApplyResources(this.PCMenu2, "PCMenu2");
			this.PCMenu2.Tag = "Contract";
			this.PCMenu2.DropDownOpening += new System.EventHandler(this.ContractMenu2_Opening);
			this.PCMenu2.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ContractMenu2_ItemClicked);
			// 
			// VVIEW_LARGE
			// 
			this.VVIEW_LARGE.Name = "VVIEW_LARGE";
			resources.ApplyResources(this.VVIEW_LARGE, "VVIEW_LARGE");
			// 
			// VVIEW_SMALL
			// 
			this.VVIEW_SMALL.Name = "VVIEW_SMALL";
			resources.ApplyResources(this.VVIEW_SMALL, "VVIEW_SMALL");
			// 
			// VVIEW_LIST
			// 
			this.VVIEW_LIST.CheckOnClick = true;
			this.VVIEW_LIST.Name = "VVIEW_LIST";
			resources.ApplyResources(this.VVIEW_LIST, "VVIEW_LIST");
			this.VVIEW_LIST.Tag = "VIEW_LIST";
			// 
			// VVIEW_DETAILS
			// 
			this.VVIEW_DETAILS.Name = "VVIEW_DETAILS";
			resources.ApplyResources(this.VVIEW_DETAILS, "VVIEW_DETAILS");
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
			// 
			// symboleAnordnenNachToolStripMenuItem1
			// 
			this.symboleAnordnenNachToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.VVIEW_CONTRACT,
            this.VVIEW_BANK,
            this.VVIEW_USER,
            this.VVIEW_MANDANTEN,
            this.toolStripSeparator5,
            this.VVIEW_GROUPS});
			this.symboleAnordnenNachToolStripMenuItem1.Name = "symboleAnordnenNachToolStripMenuItem1";
			resources.ApplyResources(this.symboleAnordnenNachToolStripMenuItem1, "symboleAnordnenNachToolStripMenuItem1");
			this.symboleAnordnenNachToolStripMenuItem1.DropDownOpening += new System.EventHandler(this.ContractMenu2Sort_Opening);
			this.symboleAnordnenNachToolStripMenuItem1.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ContractMenu2Sort_DropDownItemClicked);
			// 
			// VVIEW_CONTRACT
			// 
			this.VVIEW_CONTRACT.Name = "VVIEW_CONTRACT";
			resources.ApplyResources(this.VVIEW_CONTRACT, "VVIEW_CONTRACT");
			// 
			// VVIEW_BANK
			// 
			this.VVIEW_BANK.Name = "VVIEW_BANK";
			resources.ApplyResources(this.VVIEW_BANK, "VVIEW_BANK");
			// 
			// VVIEW_USER
			// 
			this.VVIEW_USER.Name = "VVIEW_USER";
			resources.ApplyResources(this.VVIEW_USER, "VVIEW_USER");
			// 
			// VVIEW_MANDANTEN
			// 
			this.VVIEW_MANDANTEN.Name = "VVIEW_MANDANTEN";
			resources.ApplyResources(this.VVIEW_MANDANTEN, "VVIEW_MANDANTEN");
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
			// 
			// VVIEW_GROUPS
			// 
			this.VVIEW_GROUPS.Name = "VVIEW_GROUPS";
			resources.ApplyResources(this.VVIEW_GROUPS, "VVIEW_GROUPS");
			// 
			// toolStripSeparator13
			// 
			this.toolStripSeparator13.Name = "toolStripSeparator13";
			resources.ApplyResources(this.toolStripSeparator13, "toolStripSeparator13");
			// 
			// VVIEW_REFRESH
			// 
			this.VVIEW_REFRESH.Image = global::ZalroRix.Shared.Core.Images.refresh16;
			this.VVIEW_REFRESH.Name = "VVIEW_REFRESH";
			resources.ApplyResources(this.VVIEW_REFRESH, "VVIEW_REFRESH");
			this.VVIEW_REFRESH.Tag = "VIEW_REFRESH";
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
			// 
			// menuItemToolStripMenuItem
			// 
			this.menuItemToolStripMenuItem.Name = "menuItemToolStripMenuItem";
			resources.ApplyResources(this.menuItemToolStripMenuItem, "menuItemToolStripMenuItem");
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel3});
			resources.ApplyResources(this.statusStrip1, "statusStrip1");
			this.statusStrip1.Name = "statusStrip1";
			this.helpProvider.SetShowHelp(this.statusStrip1, ((bool)(resources.GetObject("statusStrip1.ShowHelp"))));
			// 
			// toolStripStatusLabel3
			// 
			this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
			resources.ApplyResources(this.toolStripStatusLabel3, "toolStripStatusLabel3");
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
			// 
			// minumumMenuToolStripMenuItem
			// 
			this.minumumMenuToolStripMenuItem.Name = "minumumMenuToolStripMenuItem";
			resources.ApplyResources(this.minumumMenuToolStripMenuItem, "minumumMenuToolStripMenuItem");
			// 
			// menuItem1ToolStripMenuItem
			// 
			this.menuItem1ToolStripMenuItem.Name = "menuItem1ToolStripMenuItem";
			resources.ApplyResources(this.menuItem1ToolStripMenuItem, "menuItem1ToolStripMenuItem");
			// 
			// toolStripButton2
			// 
			resources.ApplyResources(this.toolStripButton2, "toolStripButton2");
			this.toolStripButton2.Name = "toolStripButton2";
			// 
			// toolStripStatusLabel2
			// 
			this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
			resources.ApplyResources(this.toolStripStatusLabel2, "toolStripStatusLabel2");
			// 
			// menuStripUser
			// 
			this.menuStripUser.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.UserMenu1,
            this.UserMenu2});
			resources.ApplyResources(this.menuStripUser, "menuStripUser");
			this.menuStripUser.Name = "menuStripUser";
			this.helpProvider.SetShowHelp(this.menuStripUser, ((bool)(resources.GetObject("menuStripUser.ShowHelp"))));
			this.menuStripUser.Tag = "User";
			// 
			// UserMenu1
			// 
			this.UserMenu1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MUADD,
            this.toolStripSeparator4,
            this.MUEDIT,
            this.MUDELETE});
			this.UserMenu1.Name = "UserMenu1";
			resources.ApplyResources(this.UserMenu1, "UserMenu1");
			this.UserMenu1.Tag = "User";
			this.UserMenu1.DropDownOpening += new System.EventHandler(this.UserMenu1_DropDownOpening);
			this.UserMenu1.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.UserMenu1_DropDownItemClicked);
			// 
			// MUADD
			// 
			this.MUADD.Image = global::ZalroRix.Shared.Core.Images.page_add;
			this.MUADD.Name = "MUADD";
			resources.ApplyResources(this.MUADD, "MUADD");
			this.MUADD.Tag = "NEW";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
			resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
			// 
			// MUEDIT
			// 
			this.MUEDIT.Image = global::ZalroRix.Shared.Core.Images.page_white_edit;
			this.MUEDIT.Name = "MUEDIT";
			resources.ApplyResources(this.MUEDIT, "MUEDIT");
			this.MUEDIT.Tag = "EDIT";
			// 
			// MUDELETE
			// 
			this.MUDELETE.Image = global::ZalroRix.Shared.Core.Images.page_del;
			this.MUDELETE.Name = "MUDELETE";
			resources.ApplyResources(this.MUDELETE, "MUDELETE");
			this.MUDELETE.Tag = "DELETE";
			// 
			// UserMenu2
			// 
			this.UserMenu2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.UVIEW_LARGE,
            this.UVIEW_SMALL,
            this.UVIEW_LIST,
            this.UVIEW_DETAILS,
            this.toolStripSeparator6,
            this.UserMenu2Sort,
            this.toolStripSeparator12,
            this.BVIEW_REFRESH});
			this.UserMenu2.Name = "UserMenu2";
			resources.ApplyResources(this.UserMenu2, "UserMenu2");
			this.UserMenu2.Tag = "User";
			this.UserMenu2.DropDownOpening += new System.EventHandler(this.UserMenu2_DropDownOpening);
			this.UserMenu2.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.UserMenu2_DropDownItemClicked);
			// 
			// UVIEW_LARGE
			// 
			this.UVIEW_LARGE.Name = "UVIEW_LARGE";
			resources.ApplyResources(this.UVIEW_LARGE, "UVIEW_LARGE");
			// 
			// UVIEW_SMALL
			// 
			this.UVIEW_SMALL.Name = "UVIEW_SMALL";
			resources.ApplyResources(this.UVIEW_SMALL, "UVIEW_SMALL");
			// 
			// UVIEW_LIST
			// 
			this.UVIEW_LIST.CheckOnClick = true;
			this.UVIEW_LIST.Name = "UVIEW_LIST";
			resources.ApplyResources(this.UVIEW_LIST, "UVIEW_LIST");
			this.UVIEW_LIST.Tag = "VIEW_LIST";
			// 
			// UVIEW_DETAILS
			// 
			this.UVIEW_DETAILS.Name = "UVIEW_DETAILS";
			resources.ApplyResources(this.UVIEW_DETAILS, "UVIEW_DETAILS");
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
			// 
			// UserMenu2Sort
			// 
			this.UserMenu2Sort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.UVIEW_NAME,
            this.UVIEW_DESCRIPTION,
            this.UVIEW_CONTRACTS,
            this.UVIEW_MANDANTEN,
            this.toolStripSeparator7,
            this.UVIEW_GROUPS});
			this.UserMenu2Sort.Name = "UserMenu2Sort";
			resources.ApplyResources(this.UserMenu2Sort, "UserMenu2Sort");
			this.UserMenu2Sort.DropDownOpening += new System.EventHandler(this.UserMenu2Sort_DropDownOpening);
			this.UserMenu2Sort.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.UserMenu2Sort_DropDownItemClicked);
			// 
			// UVIEW_NAME
			// 
			this.UVIEW_NAME.Name = "UVIEW_NAME";
			resources.ApplyResources(this.UVIEW_NAME, "UVIEW_NAME");
			// 
			// UVIEW_DESCRIPTION
			// 
			this.UVIEW_DESCRIPTION.Name = "UVIEW_DESCRIPTION";
			resources.ApplyResources(this.UVIEW_DESCRIPTION, "UVIEW_DESCRIPTION");
			// 
			// UVIEW_CONTRACTS
			// 
			this.UVIEW_CONTRACTS.Name = "UVIEW_CONTRACTS";
			resources.ApplyResources(this.UVIEW_CONTRACTS, "UVIEW_CONTRACTS");
			// 
			// UVIEW_MANDANTEN
			// 
			this.UVIEW_MANDANTEN.Name = "UVIEW_MANDANTEN";
			resources.ApplyResources(this.UVIEW_MANDANTEN, "UVIEW_MANDANTEN");
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
			// 
			// UVIEW_GROUPS
			// 
			this.UVIEW_GROUPS.Name = "UVIEW_GROUPS";
			resources.ApplyResources(this.UVIEW_GROUPS, "UVIEW_GROUPS");
			// 
			// toolStripSeparator12
			// 
			this.toolStripSeparator12.Name = "toolStripSeparator12";
			resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
			// 
			// BVIEW_REFRESH
			// 
			this.BVIEW_REFRESH.Image = global::ZalroRix.Shared.Core.Images.refresh16;
			this.BVIEW_REFRESH.Name = "BVIEW_REFRESH";
			resources.ApplyResources(this.BVIEW_REFRESH, "BVIEW_REFRESH");
			this.BVIEW_REFRESH.Tag = "VIEW_REFRESH";
			// 
			// menuStripMandant
			// 
			this.menuStripMandant.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MandantMenu1,
            this.MandantMenu2});
			resources.ApplyResources(this.menuStripMandant, "menuStripMandant");
			this.menuStripMandant.Name = "menuStripMandant";
			this.helpProvider.SetShowHelp(this.menuStripMandant, ((bool)(resources.GetObject("menuStripMandant.ShowHelp"))));
			this.menuStripMandant.Tag = "Mandant";
			// 
			// MandantMenu1
			// 
			this.MandantMenu1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MMADD,
            this.toolStripSeparator8,
            this.MMEDIT,
            this.MMDELETE});
			this.MandantMenu1.Name = "MandantMenu1";
			resources.ApplyResources(this.MandantMenu1, "MandantMenu1");
			this.MandantMenu1.Tag = "Mandant";
			this.MandantMenu1.DropDownOpening += new System.EventHandler(this.MandantMenu1_DropDownOpening);
			this.MandantMenu1.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.mandantenToolStripMenuItem_DropDownItemClicked);
			// 
			// MMADD
			// 
			this.MMADD.Image = global::ZalroRix.Shared.Core.Images.page_add;
			this.MMADD.Name = "MMADD";
			resources.ApplyResources(this.MMADD, "MMADD");
			this.MMADD.Tag = "NEW";
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
			resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
			// 
			// MMEDIT
			// 
			this.MMEDIT.Image = global::ZalroRix.Shared.Core.Images.page_white_edit;
			this.MMEDIT.Name = "MMEDIT";
			resources.ApplyResources(this.MMEDIT, "MMEDIT");
			this.MMEDIT.Tag = "EDIT";
			// 
			// MMDELETE
			// 
			this.MMDELETE.Image = global::ZalroRix.Shared.Core.Images.page_del;
			this.MMDELETE.Name = "MMDELETE";
			resources.ApplyResources(this.MMDELETE, "MMDELETE");
			this.MMDELETE.Tag = "DELETE";
			// 
			// MandantMenu2
			// 
			this.MandantMenu2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MVIEW_LARGE,
            this.MVIEW_SMALL,
            this.MVIEW_LIST,
            this.MVIEW_DETAILS,
            this.toolStripSeparator9,
            this.MandantMenu2Sort,
            this.toolStripSeparator11,
            this.MVIEW_REFRESH});
			this.MandantMenu2.Name = "MandantMenu2";
			resources.ApplyResources(this.MandantMenu2, "MandantMenu2");
			this.MandantMenu2.Tag = "Mandant";
			this.MandantMenu2.DropDownOpening += new System.EventHandler(this.MandantMenu2_DropDownOpening);
			this.MandantMenu2.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.MandantMenu2_DropDownItemClicked);
			// 
			// MVIEW_LARGE
			// 
			this.MVIEW_LARGE.Name = "MVIEW_LARGE";
			resources.ApplyResources(this.MVIEW_LARGE, "MVIEW_LARGE");
			// 
			// MVIEW_SMALL
			// 
			this.MVIEW_SMALL.Name = "MVIEW_SMALL";
			resources.ApplyResources(this.MVIEW_SMALL, "MVIEW_SMALL");
			// 
			// MVIEW_LIST
			// 
			this.MVIEW_LIST.CheckOnClick = true;
			this.MVIEW_LIST.Name = "MVIEW_LIST";
			resources.ApplyResources(this.MVIEW_LIST, "MVIEW_LIST");
			this.MVIEW_LIST.Tag = "VIEW_LIST";
			// 
			// MVIEW_DETAILS
			// 
			this.MVIEW_DETAILS.Name = "MVIEW_DETAILS";
			resources.ApplyResources(this.MVIEW_DETAILS, "MVIEW_DETAILS");
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
			// 
			// MandantMenu2Sort
			// 
			this.MandantMenu2Sort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MVIEW_MANDANT,
            this.MVIEW_DESCRIPTION,
            this.MVIEW_NUMBER,
            this.MVIEW_USER,
            this.MVIEW_CONTRACT,
            this.toolStripSeparator10,
            this.MVIEW_GROUPS});
			this.MandantMenu2Sort.Name = "MandantMenu2Sort";
			resources.ApplyResources(this.MandantMenu2Sort, "MandantMenu2Sort");
			this.MandantMenu2Sort.DropDownOpening += new System.EventHandler(this.MandantMenu2Sort_DropDownOpening);
			this.MandantMenu2Sort.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.MandantMenu2Sort_DropDownItemClicked);
			// 
			// MVIEW_MANDANT
			// 
			this.MVIEW_MANDANT.Name = "MVIEW_MANDANT";
			resources.ApplyResources(this.MVIEW_MANDANT, "MVIEW_MANDANT");
			// 
			// MVIEW_DESCRIPTION
			// 
			this.MVIEW_DESCRIPTION.Name = "MVIEW_DESCRIPTION";
			resources.ApplyResources(this.MVIEW_DESCRIPTION, "MVIEW_DESCRIPTION");
			// 
			// MVIEW_NUMBER
			// 
			this.MVIEW_NUMBER.Name = "MVIEW_NUMBER";
			resources.ApplyResources(this.MVIEW_NUMBER, "MVIEW_NUMBER");
			// 
			// MVIEW_USER
			// 
			this.MVIEW_USER.Name = "MVIEW_USER";
			resources.ApplyResources(this.MVIEW_USER, "MVIEW_USER");
			// 
			// MVIEW_CONTRACT
			// 
			this.MVIEW_CONTRACT.Name = "MVIEW_CONTRACT";
			resources.ApplyResources(this.MVIEW_CONTRACT, "MVIEW_CONTRACT");
			// 
			// toolStripSeparator10
			// 
			this.toolStripSeparator10.Name = "toolStripSeparator10";
			resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
			// 
			// MVIEW_GROUPS
			// 
			this.MVIEW_GROUPS.Name = "MVIEW_GROUPS";
			resources.ApplyResources(this.MVIEW_GROUPS, "MVIEW_GROUPS");
			// 
			// toolStripSeparator11
			// 
			this.toolStripSeparator11.Name = "toolStripSeparator11";
			resources.ApplyResources(this.toolStripSeparator11, "toolStripSeparator11");
			// 
			// MVIEW_REFRESH
			// 
			this.MVIEW_REFRESH.Image = global::ZalroRix.Shared.Core.Images.refresh16;
			this.MVIEW_REFRESH.Name = "MVIEW_REFRESH";
			resources.ApplyResources(this.MVIEW_REFRESH, "MVIEW_REFRESH");
			this.MVIEW_REFRESH.Tag = "VIEW_REFRESH";
			// 
			// menuStripClients
			// 
			this.menuStripClients.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ClientMenu1,
            this.ClientMenu2});
			resources.ApplyResources(this.menuStripClients, "menuStripClients");
			this.menuStripClients.Name = "menuStripClients";
			this.helpProvider.SetShowHelp(this.menuStripClients, ((bool)(resources.GetObject("menuStripClients.ShowHelp"))));
			this.menuStripClients.Tag = "Clients";
			// 
			// ClientMenu1
			// 
			this.ClientMenu1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MCDELETE});
			this.ClientMenu1.Name = "ClientMenu1";
			resources.ApplyResources(this.ClientMenu1, "ClientMenu1");
			this.ClientMenu1.Tag = "Clients";
			this.ClientMenu1.DropDownOpening += new System.EventHandler(this.ClientMenu1_DropDownOpening);
			this.ClientMenu1.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ClientMenu1_DropDownItemClicked);
			// 
			// MCDELETE
			// 
			this.MCDELETE.Image = global::ZalroRix.Shared.Core.Images.page_del;
			this.MCDELETE.Name = "MCDELETE";
			resources.ApplyResources(this.MCDELETE, "MCDELETE");
			this.MCDELETE.Tag = "DELETE";
			// 
			// ClientMenu2
			// 
			this.ClientMenu2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CVIEW_LARGE,
            this.CVIEW_SMALL,
            this.CVIEW_LIST,
            this.CVIEW_DETAILS,
            this.toolStripSeparator15,
            this.ClientMenu2Sort,
            this.toolStripSeparator17,
            this.CVIEW_REFRESH});
			this.ClientMenu2.Name = "ClientMenu2";
			resources.ApplyResources(this.ClientMenu2, "ClientMenu2");
			this.ClientMenu2.Tag = "Clients";
			this.ClientMenu2.DropDownOpening += new System.EventHandler(this.ClientMenu2_DropDownOpening);
			this.ClientMenu2.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ClientMenu2_DropDownItemClicked);
			// 
			// CVIEW_LARGE
			// 
			this.CVIEW_LARGE.Name = "CVIEW_LARGE";
			resources.ApplyResources(this.CVIEW_LARGE, "CVIEW_LARGE");
			// 
			// CVIEW_SMALL
			// 
			this.CVIEW_SMALL.Name = "CVIEW_SMALL";
			resources.ApplyResources(this.CVIEW_SMALL, "CVIEW_SMALL");
			// 
			// CVIEW_LIST
			// 
			this.CVIEW_LIST.CheckOnClick = true;
			this.CVIEW_LIST.Name = "CVIEW_LIST";
			resources.ApplyResources(this.CVIEW_LIST, "CVIEW_LIST");
			this.CVIEW_LIST.Tag = "VIEW_LIST";
			// 
			// CVIEW_DETAILS
			// 
			this.CVIEW_DETAILS.Name = "CVIEW_DETAILS";
			resources.ApplyResources(this.CVIEW_DETAILS, "CVIEW_DETAILS");
			// 
			// toolStripSeparator15
			// 
			this.toolStripSeparator15.Name = "toolStripSeparator15";
			resources.ApplyResources(this.toolStripSeparator15, "toolStripSeparator15");
			// 
			// ClientMenu2Sort
			// 
			this.ClientMenu2Sort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem12,
            this.toolStripMenuItem13,
            this.toolStripMenuItem14,
            this.toolStripSeparator16,
            this.toolStripMenuItem16});
			this.ClientMenu2Sort.Name = "ClientMenu2Sort";
			resources.ApplyResources(this.ClientMenu2Sort, "ClientMenu2Sort");
			this.ClientMenu2Sort.DropDownOpening += new System.EventHandler(this.ClientMenu2Sort_DropDownOpening);
			this.ClientMenu2Sort.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ClientMenu2Sort_DropDownItemClicked);
			// 
			// toolStripMenuItem12
			// 
			this.toolStripMenuItem12.Name = "toolStripMenuItem12";
			resources.ApplyResources(this.toolStripMenuItem12, "toolStripMenuItem12");
			this.toolStripMenuItem12.Tag = "client";
			// 
			// toolStripMenuItem13
			// 
			this.toolStripMenuItem13.Name = "toolStripMenuItem13";
			resources.ApplyResources(this.toolStripMenuItem13, "toolStripMenuItem13");
			this.toolStripMenuItem13.Tag = "lastAccess";
			// 
			// toolStripMenuItem14
			// 
			this.toolStripMenuItem14.Name = "toolStripMenuItem14";
			resources.ApplyResources(this.toolStripMenuItem14, "toolStripMenuItem14");
			this.toolStripMenuItem14.Tag = "username";
			// 
			// toolStripSeparator16
			// 
			this.toolStripSeparator16.Name = "toolStripSeparator16";
			resources.ApplyResources(this.toolStripSeparator16, "toolStripSeparator16");
			// 
			// toolStripMenuItem16
			// 
			this.toolStripMenuItem16.Name = "toolStripMenuItem16";
			resources.ApplyResources(this.toolStripMenuItem16, "toolStripMenuItem16");
			this.toolStripMenuItem16.Tag = "groups";
			// 
			// toolStripSeparator17
			// 
			this.toolStripSeparator17.Name = "toolStripSeparator17";
			resources.ApplyResources(this.toolStripSeparator17, "toolStripSeparator17");
			// 
			// CVIEW_REFRESH
			// 
			this.CVIEW_REFRESH.Image = global::ZalroRix.Shared.Core.Images.refresh16;
			this.CVIEW_REFRESH.Name = "CVIEW_REFRESH";
			resources.ApplyResources(this.CVIEW_REFRESH, "CVIEW_REFRESH");
			this.CVIEW_REFRESH.Tag = "VIEW_REFRESH";
			// 
			// toolStripClients
			// 
			this.toolStripClients.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TCDELETE});
			resources.ApplyResources(this.toolStripClients, "toolStripClients");
			this.toolStripClients.Name = "toolStripClients";
			this.helpProvider.SetShowHelp(this.toolStripClients, ((bool)(resources.GetObject("toolStripClients.ShowHelp"))));
			this.toolStripClients.Stretch = true;
			this.toolStripClients.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripClients_ItemClicked);
			// 
			// TCDELETE
			// 
			this.TCDELETE.Image = global::ZalroRix.Shared.Core.Images.page_del;
			resources.ApplyResources(this.TCDELETE, "TCDELETE");
			this.TCDELETE.Name = "TCDELETE";
			this.TCDELETE.Tag = "DELETE";
			// 
			// toolStripMandant
			// 
			this.toolStripMandant.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TMADD,
            this.TMEDIT,
            this.TMDELETE});
			resources.ApplyResources(this.toolStripMandant, "toolStripMandant");
			this.toolStripMandant.Name = "toolStripMandant";
			this.helpProvider.SetShowHelp(this.toolStripMandant, ((bool)(resources.GetObject("toolStripMandant.ShowHelp"))));
			this.toolStripMandant.Stretch = true;
			this.toolStripMandant.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripMandant_ItemClicked);
			// 
			// TMADD
			// 
			this.TMADD.Image = global::ZalroRix.Shared.Core.Images.page_add;
			resources.ApplyResources(this.TMADD, "TMADD");
			this.TMADD.Name = "TMADD";
			this.TMADD.Tag = "NEW";
			// 
			// TMEDIT
			// 
			this.TMEDIT.Image = global::ZalroRix.Shared.Core.Images.page_white_edit;
			resources.ApplyResources(this.TMEDIT, "TMEDIT");
			this.TMEDIT.Name = "TMEDIT";
			this.TMEDIT.Tag = "EDIT";
			// 
			// TMDELETE
			// 
			this.TMDELETE.Image = global::ZalroRix.Shared.Core.Images.page_del;
			resources.ApplyResources(this.TMDELETE, "TMDELETE");
			this.TMDELETE.Name = "TMDELETE";
			this.TMDELETE.Tag = "DELETE";
			// 
			// toolStripUser
			// 
			this.toolStripUser.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TUADD,
            this.TUEDIT,
            this.TUDELETE});
			resources.ApplyResources(this.toolStripUser, "toolStripUser");
			this.toolStripUser.Name = "toolStripUser";
			this.helpProvider.SetShowHelp(this.toolStripUser, ((bool)(resources.GetObject("toolStripUser.ShowHelp"))));
			this.toolStripUser.Stretch = true;
			this.toolStripUser.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripUser_ItemClicked);
			// 
			// TUADD
			// 
			this.TUADD.Image = global::ZalroRix.Shared.Core.Images.page_add;
			resources.ApplyResources(this.TUADD, "TUADD");
			this.TUADD.Name = "TUADD";
			this.TUADD.Tag = "NEW";
			// 
			// TUEDIT
			// 
			this.TUEDIT.Image = global::ZalroRix.Shared.Core.Images.page_white_edit;
			resources.ApplyResources(this.TUEDIT, "TUEDIT");
			this.TUEDIT.Name = "TUEDIT";
			this.TUEDIT.Tag = "EDIT";
			// 
			// TUDELETE
			// 
			this.TUDELETE.Image = global::ZalroRix.Shared.Core.Images.page_del;
			resources.ApplyResources(this.TUDELETE, "TUDELETE");
			this.TUDELETE.Name = "TUDELETE";
			this.TUDELETE.Tag = "DELETE";
			// 
			// toolStripContract
			// 
			this.toolStripContract.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TVADD,
            this.toolStripSeparator1,
            this.TVEDIT,
            this.TVDELETE});
			resources.ApplyResources(this.toolStripContract, "toolStripContract");
			this.toolStripContract.Name = "toolStripContract";
			this.helpProvider.SetShowHelp(this.toolStripContract, ((bool)(resources.GetObject("toolStripContract.ShowHelp"))));
			this.toolStripContract.Stretch = true;
			this.toolStripContract.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
			// 
			// TVADD
			// 
			this.TVADD.Image = global::ZalroRix.Shared.Core.Images.page_add;
			resources.ApplyResources(this.TVADD, "TVADD");
			this.TVADD.Name = "TVADD";
			this.TVADD.Tag = "NEW";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// TVEDIT
			// 
			this.TVEDIT.Image = global::ZalroRix.Shared.Core.Images.page_white_edit;
			resources.ApplyResources(this.TVEDIT, "TVEDIT");
			this.TVEDIT.Name = "TVEDIT";
			this.TVEDIT.Tag = "EDIT";
			// 
			// TVDELETE
			// 
			this.TVDELETE.Image = global::ZalroRix.Shared.Core.Images.page_del;
			resources.ApplyResources(this.TVDELETE, "TVDELETE");
			this.TVDELETE.Name = "TVDELETE";
			this.TVDELETE.Tag = "DELETE";
			// 
			// clientContainer1
			// 
			this.clientContainer1.ConfigurationView = null;
			resources.ApplyResources(this.clientContainer1, "clientContainer1");
			this.clientContainer1.Name = "clientContainer1";
			this.helpProvider.SetShowHelp(this.clientContainer1, ((bool)(resources.GetObject("clientContainer1.ShowHelp"))));
			this.clientContainer1.CommonSelectionChanged += new ZalroRix.PaymentComponents.PCConfig.Controls.CommonListSelChangeHandler(this.clientContainer1_CommonSelectionChanged);
			// 
			// accountMandatorContainer1
			// 
			this.accountMandatorContainer1.ConfigurationView = null;
			resources.ApplyResources(this.accountMandatorContainer1, "accountMandatorContainer1");
			this.accountMandatorContainer1.Name = "accountMandatorContainer1";
			this.helpProvider.SetShowHelp(this.accountMandatorContainer1, ((bool)(resources.GetObject("accountMandatorContainer1.ShowHelp"))));
			this.accountMandatorContainer1.CommonSelectionChanged += new ZalroRix.PaymentComponents.PCConfig.Controls.CommonListSelChangeHandler(this.accountMandatorContainer1_CommonSelectionChanged);
			// 
			// commonProperties2
			// 
			resources.ApplyResources(this.commonProperties2, "commonProperties2");
			this.commonProperties2.Name = "commonProperties2";
			this.helpProvider.SetShowHelp(this.commonProperties2, ((bool)(resources.GetObject("commonProperties2.ShowHelp"))));
			// 
			// mandantContainer1
			// 
			resources.ApplyResources(this.mandantContainer1, "mandantContainer1");
			this.mandantContainer1.Name = "mandantContainer1";
			this.helpProvider.SetShowHelp(this.mandantContainer1, ((bool)(resources.GetObject("mandantContainer1.ShowHelp"))));
			this.mandantContainer1.CommonSelectionChanged += new ZalroRix.PaymentComponents.PCConfig.Controls.CommonListSelChangeHandler(this.mandantContainer1_CommonSelectionChanged);
			this.mandantContainer1.RefreshUserList += new ZalroRix.PaymentComponents.PCConfig.Controls.RefreshUserList(this.anyContainer_RefreshUserList);
			this.mandantContainer1.RefreshContractList += new ZalroRix.PaymentComponents.PCConfig.Controls.RefreshContractList(this.anyContainer_RefreshContractList);
			// 
			// contractContainer1
			// 
			this.contractContainer1.ConfigurationView = null;
			resources.ApplyResources(this.contractContainer1, "contractContainer1");
			this.contractContainer1.Name = "contractContainer1";
			this.helpProvider.SetShowHelp(this.contractContainer1, ((bool)(resources.GetObject("contractContainer1.ShowHelp"))));
			this.contractContainer1.CommonSelectionChanged += new ZalroRix.PaymentComponents.PCConfig.Controls.CommonListSelChangeHandler(this.contractContainer1_CommonSelectionChanged);
			this.contractContainer1.RefreshUserList += new ZalroRix.PaymentComponents.PCConfig.Controls.RefreshUserList(this.anyContainer_RefreshUserList);
			this.contractContainer1.RefreshMandatorList += new ZalroRix.PaymentComponents.PCConfig.Controls.RefreshMandatorList(this.anyContainer_RefreshMandatorList);
			// 
			// userContainer1
			// 
			resources.ApplyResources(this.userContainer1, "userContainer1");
			this.userContainer1.Name = "userContainer1";
			this.helpProvider.SetShowHelp(this.userContainer1, ((bool)(resources.GetObject("userContainer1.ShowHelp"))));
			this.userContainer1.CommonSelectionChanged += new ZalroRix.PaymentComponents.PCConfig.Controls.CommonListSelChangeHandler(this.userContainer1_CommonSelectionChanged);
			this.userContainer1.RefreshContractList += new ZalroRix.PaymentComponents.PCConfig.Controls.RefreshContractList(this.anyContainer_RefreshContractList);
			this.userContainer1.RefreshMandatorList += new ZalroRix.PaymentComponents.PCConfig.Controls.RefreshMandatorList(this.anyContainer_RefreshMandatorList);
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.toolStripClients);
			this.Controls.Add(this.toolStripMandant);
			this.Controls.Add(this.toolStripUser);
			this.Controls.Add(this.toolStripContract);
			this.Controls.Add(this.menuStripClients);
			this.Controls.Add(this.clientContainer1);
			this.Controls.Add(this.accountMandatorContainer1);
			this.Controls.Add(this.commonProperties2);
			this.Controls.Add(this.mandantContainer1);
			this.Controls.Add(this.contractContainer1);
			this.Controls.Add(this.userContainer1);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.menuStripContract);
			this.Controls.Add(this.menuStripUser);
			this.Controls.Add(this.menuStripMandant);
			this.Name = "ConfigurationView";
			this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.Load += new System.EventHandler(this.ConfigurationView_Load);
			this.menuStripContract.ResumeLayout(false);
			this.menuStripContract.PerformLayout();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.menuStripUser.ResumeLayout(false);
			this.menuStripUser.PerformLayout();
			this.menuStripMandant.ResumeLayout(false);
			this.menuStripMandant.PerformLayout();
			this.menuStripClients.ResumeLayout(false);
			this.menuStripClients.PerformLayout();
			this.toolStripClients.ResumeLayout(false);
			this.toolStripClients.PerformLayout();
			this.toolStripMandant.ResumeLayout(false);
			this.toolStripMandant.PerformLayout();
			this.toolStripUser.ResumeLayout(false);
			this.toolStripUser.PerformLayout();
			this.toolStripContract.ResumeLayout(false);
			this.toolStripContract.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
