/*
 * Hosts the archived-payment list panel under a toolbar and a menu strip, and turns item clicks
 * into command strings that are posted to the panel to run later. Most items carry their command
 * in Tag and share one click handler; the export items send fixed commands from their own Click
 * handlers, and the print split button's main part runs whatever print command its Tag holds. When
 * the panel reports a list change, the container sets button states from the user's ChangeState
 * permission and the listed and selected counts, then forwards the event outward. Permission-based
 * button states are applied on Load and again whenever the static EventCenter reports changed
 * permissions; the constructor subscribes to that event and Dispose unsubscribes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using ZalroRix.Shared.GUI.Controls.NavigationPane;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Printing;

namespace ZalroRix.PaymentComponents.PCPayments.Controls
{
	/// <summary>
	/// Hosts the archived-payment list with its toolbar and menu. Item Tags are the command strings
	/// passed to ArchivListPanel.HandleCommand, so a renamed Tag changes which command runs.
	/// </summary>
	public class ArchivContainer : System.Windows.Forms.UserControl
	{
		#region Properties

		/// <summary>
		/// Gives callers the inner panel itself, so they can reach members that have no wrapper
		/// here.
		/// </summary>
		public ArchivListPanel ArchivListPanel
		{
			get { return archivListPanel1;}
		}

		#endregion

		#region Events

		/// <summary>
		/// Raised only after the toolbar buttons have been updated for the same change, with the
		/// panel's four values passed on unchanged.
		/// </summary>
		public event PaymentViewArchiveChanged ArchiveChanged;
        /// <summary>
        /// Relayed from the panel with no arguments of its own.
        /// </summary>
        public event ArchivContainerPendentUpdated PendentUpdated;
        public event F8PressedHandler F8Pressed;
 
		#endregion

		#region Ctor

        public ArchivContainer()
        {
            InitializeComponent();

            // Both print drop-downs go through the same designer-access handling, so the toolbar
            // and menu print entries stay consistent; items tagged LLDESIGNEROPTION belong to this
            // handling.
            LLFunctions.HandleListLabelDesignerAccess(TPRINT.DropDownItems, false);
            LLFunctions.HandleListLabelDesignerAccess(mPrinter.DropDownItems, false);
            // A null command here sets the initial state of the print split button before any
            // print item has been clicked.
            LLFunctions.HandlePrintTool(null, "IxsaTro", "ArchivedPaymentsPrintTool", TPRINT, TPRINTER, TPREVIEW, TPDF, THTML);

            // Skipped in the designer so no static EventCenter subscription is made at design
            // time; Dispose removes the handler again.
            if (!Utilities.DesignMode())
                EventCenter.PermissionsModified += new EventCenter.PermissionsModifiedHandler(EventCenter_PermissionsModified);
        }     
 
		#endregion

		#region Public Methods

		/// <summary>
		/// Forwards the identifier to the panel unchanged; the list's contents and its
		/// ArchiveChanged report come from there.
		/// </summary>
		public void RefreshList(Guid lDSN)
		{
			archivListPanel1.RefreshList(lDSN);
		}

		/// <summary>
		/// Lets a host place toolStrip1 in its own ToolStripPanel; RemoveAllToolStrips takes it out
		/// again.
		/// </summary>
		public ToolStrip GetToolStrip()
		{
			return toolStrip1;
		}

		/// <summary>
		/// Removes only toolStrip1 from the given panel, whatever else that panel holds.
		/// </summary>
		public void RemoveAllToolStrips(ToolStripPanel panel)
		{
			panel.Controls.Remove(toolStrip1);
		}

		/// <summary>
		/// Appends to the end of menuStrip1, so an item taken out and put back lands last rather
		/// than at its former index.
		/// </summary>
		public void RestoreMenuItem(ToolStripItem item)
		{			
			menuStrip1.Items.Add(item);
		}

		/// <summary>
		/// Read live on each call, so the count drops while a host has moved items elsewhere.
		/// </summary>
		public int GetMenuStripItemCount()
		{
			return menuStrip1.Items.Count;
		}

		public ToolStripMenuItem GetMenuStripItem(int nIndex)
		{
			// Only the upper bound is checked, so a negative index still throws; an index at or
			// past the end returns null. The cast throws if the item at that index is not a
			// ToolStripMenuItem.
			if (nIndex < menuStrip1.Items.Count)
			{
				return (ToolStripMenuItem)menuStrip1.Items[nIndex];
			}       
			else
				return null;
		}
 
        #endregion

        #region Private Methods    

        #region Event Handler  

        /// <summary>
        /// Resets BREACTIV and BDELETE from the permission alone, so until the next ArchiveChanged
        /// they can be enabled with nothing selected.
        /// </summary>
        private void EventCenter_PermissionsModified()
        {
            SetToolbarPermissions();
        }                                                       

        /// <summary>
        /// Runs on every paint and replaces the designer splitter colours with the navigation bar's
        /// separator colours. If no NavigateBar is set, the designer colours stay; the cast throws
        /// if the bar is of another type.
        /// </summary>
        private void ArchivContainer_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if (UserContext.Instance.NavigateBar != null)
            {
                mtSplitter1.SplitterLightColor = ((NavigateBar)UserContext.Instance.NavigateBar).NavigateBarColorTable.SeparatorLight;
                mtSplitter1.SplitterDarkColor = ((NavigateBar)UserContext.Instance.NavigateBar).NavigateBarColorTable.SeparatorDark;
            }
        }

        /// <summary>
        /// Shared by the toolbar and by every drop-down and menu that has no handler of its own.
        /// Items with a null Tag, such as the export drop-down and its entries, are ignored here
        /// because their Click handlers send the command instead. TPRINT is skipped so a click on
        /// the split button's main part is handled only by TPRINT_ButtonClick.
        /// </summary>
        private void OnToolStripItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if ((e.ClickedItem.Tag != null) && (e.ClickedItem != TPRINT))
            {
                // HandlePrintTool receives the clicked Tag before the command runs.
                // TPRINT_ButtonClick later reads TPRINT.Tag and falls back to "PRINTER" when it is
                // empty.
                LLFunctions.HandlePrintTool(e.ClickedItem.Tag.ToString(), "IxsaTro", "ArchivedPaymentsPrintTool", TPRINT, TPRINTER, TPREVIEW, TPDF, THTML);
                InvokeArchivListCommand(e.ClickedItem.Tag.ToString());
            }
        }

        /// <summary>
        /// Passes the panel's event straight through; nothing here depends on it.
        /// </summary>
        private void archivListPanel1_PendentUpdated()
        {
            PendentUpdated?.Invoke();
        }

        /// <summary>
        /// Forwarded with no handling of the key here.
        /// </summary>
        private void archivListPanel1_F8Pressed()
        {
            F8Pressed?.Invoke();
        }

        private void archivListPanel1_ArchiveChanged(int count, decimal amount, int selCount, decimal selAmount)
        {
            // Without the ChangeState permission, none of the three buttons is touched here, so
            // they keep the state SetToolbarPermissions gave them. TPRINT is enabled or disabled
            // only for users who have this permission.
            bool b = Shared.DAL.DalUserData.MandatorUserPermission.PermissionGranted(ComponentPermission.PaymentManagement_ChangeState);

            // Keeps the filter button's checked state in step with the filter on every list
            // change, whatever the user's permissions.
            BFILTER.Checked = archivListPanel1.PaymentFilter.FilterSet;

            if (b)
            {
                // Reactivate and delete need at least one selected payment; printing needs at
                // least one listed payment.
                BREACTIV.Enabled = selCount > 0;
                BDELETE.Enabled = selCount > 0;
                TPRINT.Enabled = count > 0;
            }
            // Example with the permission granted: count 5, selCount 0 disables BREACTIV and
            // BDELETE and enables TPRINT, and subscribers then see that state.
            if (ArchiveChanged != null)
                ArchiveChanged(count, amount, selCount, selAmount);
        }

        private void OnToolStripDropDownOpening(object sender, EventArgs e)
        {
            // Only attached to drop-down items, so the cast holds; the panel sets the check and
            // enable state of the entries just before they are shown.
            ToolStripDropDownItem ddItem = (ToolStripDropDownItem)sender;

            // Shared by TPRINT, BVIEW, BVIEWSORT, mPrinter, toolStripMenuItem1 and
            // toolStripMenuItem5; zahlungenToolStripMenuItem uses its own opening handler instead.
            archivListPanel1.HandleDropDownOpening(ddItem.DropDownItems);
        }

        /// <summary>
        /// Bypasses OnToolStripItemClicked and HandlePrintTool and runs TPRINT's current Tag as the
        /// command.
        /// </summary>
        private void TPRINT_ButtonClick(object sender, System.EventArgs e)
        {
            // TPRINT's Tag starts as Strings.EmptyString, so a click on the main part before any
            // print item has been chosen falls back to printing.
            if (TPRINT.Tag == null || TPRINT.Tag.ToString() == string.Empty)
            {                
                // Written into the Tag itself, so later clicks find a value and skip this
                // fallback.
                TPRINT.Tag = "PRINTER";                
            }

            InvokeArchivListCommand(TPRINT.Tag.ToString());
        }

        #endregion

        /// <summary>
        /// The command is posted through BeginInvoke and runs after the current click handler
        /// returns, so nothing that follows this call can rely on it having finished.
        /// </summary>
        private void InvokeArchivListCommand(string cmd)
        {
            //Async due to blocking UI behaviorof datatable printing with ll on main thread
            this.BeginInvoke(new ArchivListPanel.HandleCommandDelegate(archivListPanel1.HandleCommand), new object[] { cmd });
        }

        /// <summary>
        /// Unlike the other drop-downs, this one does not pass its items to HandleDropDownOpening.
        /// Example: with the permission and SelectedCount 0, both items are disabled; with
        /// SelectedCount 2 both are enabled.
        /// </summary>
        private void zahlungenToolStripMenuItem_DropDownOpening(object sender, System.EventArgs e)
        {
            bool b = Shared.DAL.DalUserData.MandatorUserPermission.PermissionGranted(ComponentPermission.PaymentManagement_ChangeState);
            // The menu is checked again each time it opens because its items receive no
            // ArchiveChanged updates.
            MREACTIV.Enabled = b && (archivListPanel1.SelectedCount > 0);
            MDELETE.Enabled = b && (archivListPanel1.SelectedCount > 0);
        }


        /// <summary>
        /// sets the current user permissions
        /// </summary>
        private void SetToolbarPermissions()
        {
            // In the designer the buttons keep their designer state, and no permission lookup is
            // made.
            if (Utilities.DesignMode())
                return;

            bool b = Shared.DAL.DalUserData.MandatorUserPermission.PermissionGranted(ComponentPermission.PaymentManagement_ChangeState);
            // Sets the buttons from the permission alone. The selection check in
            // archivListPanel1_ArchiveChanged narrows this on the next list change.
            this.BREACTIV.Enabled = b;
            this.BDELETE.Enabled = b;
        }

        /// <summary>
        /// Permissions are applied on Load rather than in the constructor, so the buttons reflect
        /// them once the control is loaded.
        /// </summary>
        private void ArchivContainer_Load(object sender, System.EventArgs e)
        {
            SetToolbarPermissions();
        }

        /// <summary>
        /// handles event for a menu item click on Export to Excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void excelToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Also wired to nachExcelToolStripMenuItem, so the toolbar and menu export entries
            // send the same command.
            InvokeArchivListCommand("EXCEL");            
        }

        /// <summary>
        /// handles event for a menu item click on Export to csv
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void csvToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Also wired to nachCSVToolStripMenuItem, matching the Excel pair.
            InvokeArchivListCommand("CSV");            
        }

        #endregion

        /// <summary>
        /// Removing with a new delegate instance works because delegates compare equal by target
        /// and method.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing)
            {
                // Pairs with the constructor subscription. A static event otherwise keeps a
                // reference to the disposed control and keeps calling into it.
                EventCenter.PermissionsModified -= new EventCenter.PermissionsModifiedHandler(EventCenter_PermissionsModified);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds both strips and sets the Tag strings that OnToolStripItemClicked forwards as
        /// commands. The toolbar and menu share command strings, for example BREACTIV and MREACTIV
        /// both carry REACTIV, so both run the same panel command. It also wires the panel's three
        /// events to the relays above.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArchivContainer));
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.archivListPanel1 = new ZalroRix.PaymentComponents.PCPayments.Controls.ArchivListPanel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.BREACTIV = new System.Windows.Forms.ToolStripButton();
            this.BDELETE = new System.Windows.Forms.ToolStripButton();
            this.BFILTER = new System.Windows.Forms.ToolStripButton();
            this.TPRINT = new System.Windows.Forms.ToolStripSplitButton();
            this.TPRINTER = new System.Windows.Forms.ToolStripMenuItem();
            this.TPREVIEW = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.TPDF = new System.Windows.Forms.ToolStripMenuItem();
            this.THTML = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.druckvolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButtonArchivExport = new System.Windows.Forms.ToolStripDropDownButton();
            this.nachExcelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nachCSVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.BVIEW = new System.Windows.Forms.ToolStripDropDownButton();
            this.BVIEW_LARGE = new System.Windows.Forms.ToolStripMenuItem();
            this.BVIEW_SMALL = new System.Windows.Forms.ToolStripMenuItem();
            this.BVIEW_DETAILS = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.BVIEWSORT = new System.Windows.Forms.ToolStripMenuItem();
            this.BVIEW_BEG = new System.Windows.Forms.ToolStripMenuItem();
            this.BVIEW_TERMIN = new System.Windows.Forms.ToolStripMenuItem();
            this.BVIEW_ARCHIV = new System.Windows.Forms.ToolStripMenuItem();
            this.BVIEW_BETRAG = new System.Windows.Forms.ToolStripMenuItem();
            this.BVIEW_BEGKONTO = new System.Windows.Forms.ToolStripMenuItem();
            this.BVIEW_LASTKONTO = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.BVIEW_GROUPS = new System.Windows.Forms.ToolStripMenuItem();
            this.TDTAPROTOCOL = new System.Windows.Forms.ToolStripButton();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.zahlungenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MREACTIV = new System.Windows.Forms.ToolStripMenuItem();
            this.MDELETE = new System.Windows.Forms.ToolStripMenuItem();
            this.mnFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.mPrinter = new System.Windows.Forms.ToolStripMenuItem();
            this.druckerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.druckvorschauToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.pDFErstellenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hTMLErstellenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.druckvorlageGestaltenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.archivierteZahlungenToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.zahlungenExportierenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.excelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.csvToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.AVIEW_LARGE = new System.Windows.Forms.ToolStripMenuItem();
            this.AVIEW_SMALL = new System.Windows.Forms.ToolStripMenuItem();
            this.AVIEW_LIST = new System.Windows.Forms.ToolStripMenuItem();
            this.AVIEW_DETAILS = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.AVIEW_BEG = new System.Windows.Forms.ToolStripMenuItem();
            this.AVIEW_TERMIN = new System.Windows.Forms.ToolStripMenuItem();
            this.AVIEW_ARCHIV = new System.Windows.Forms.ToolStripMenuItem();
            this.AVIEW_BETRAG = new System.Windows.Forms.ToolStripMenuItem();
            this.AVIEW_BEGKONTO = new System.Windows.Forms.ToolStripMenuItem();
            this.AVIEW_LASTKONTO = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.AVIEW_GROUPS = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.MVIEW_REFRESH = new System.Windows.Forms.ToolStripMenuItem();
            this.mtSplitter1 = new ZalroRix.Shared.GUI.Controls.NavigationPane.MTSplitter();
            this.statistikDruckenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.Controls.Add(this.label1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.archivListPanel1);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // archivListPanel1
            // 
            this.archivListPanel1.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.archivListPanel1, "archivListPanel1");
            this.archivListPanel1.Name = "archivListPanel1";
            this.archivListPanel1.ArchiveChanged += new ZalroRix.PaymentComponents.PCPayments.PaymentViewArchiveChanged(this.archivListPanel1_ArchiveChanged);
            this.archivListPanel1.PendentUpdated += new ZalroRix.PaymentComponents.PCPayments.Controls.ArchivContainerPendentUpdated(this.archivListPanel1_PendentUpdated);
            this.archivListPanel1.F8Pressed += new ZalroRix.PaymentComponents.PCPayments.Controls.F8PressedHandler(this.archivListPanel1_F8Pressed);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BREACTIV,
            this.BDELETE,
            this.BFILTER,
            this.TPRINT,
            this.toolStripDropDownButtonArchivExport,
            this.toolStripSeparator14,
            this.BVIEW,
            this.TDTAPROTOCOL});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Stretch = true;
            this.toolStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnToolStripItemClicked);
            // 
            // BREACTIV
            // 
            this.BREACTIV.Image = global::ZalroRix.Shared.Core.Images.pendenteZahlung;
            resources.ApplyResources(this.BREACTIV, "BREACTIV");
            this.BREACTIV.Name = "BREACTIV";
            this.BREACTIV.Tag = "REACTIV";
            // 
            // BDELETE
            // 
            this.BDELETE.Image = global::ZalroRix.Shared.Core.Images.page_del;
            resources.ApplyResources(this.BDELETE, "BDELETE");
            this.BDELETE.Name = "BDELETE";
            this.BDELETE.Tag = "DELETE";
            // 
            // BFILTER
            // 
            this.BFILTER.Image = global::ZalroRix.Shared.Core.Images.filter;
            resources.ApplyResources(this.BFILTER, "BFILTER");
            this.BFILTER.Name = "BFILTER";
            this.BFILTER.Tag = "FILTER";
            // 
            // TPRINT
            // 
            this.TPRINT.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TPRINTER,
            this.TPREVIEW,
            this.toolStripSeparator1,
            this.TPDF,
            this.THTML,
            this.toolStripSeparator3,
            this.druckvolToolStripMenuItem});
            this.TPRINT.Image = global::ZalroRix.Shared.Core.Images.printer;
            resources.ApplyResources(this.TPRINT, "TPRINT");
            this.TPRINT.Name = "TPRINT";
            this.TPRINT.Tag = Strings.EmptyString;
            this.TPRINT.ButtonClick += new System.EventHandler(this.TPRINT_ButtonClick);
            this.TPRINT.DropDownOpening += new System.EventHandler(this.OnToolStripDropDownOpening);
            this.TPRINT.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnToolStripItemClicked);
            // 
            // TPRINTER
            // 
            this.TPRINTER.Image = global::ZalroRix.Shared.Core.Images.printer;
            this.TPRINTER.Name = "TPRINTER";
            resources.ApplyResources(this.TPRINTER, "TPRINTER");
            this.TPRINTER.Tag = "PRINTER";
            // 
            // TPREVIEW
            // 
            this.TPREVIEW.Image = global::ZalroRix.Shared.Core.Images.druckvorschau;
            this.TPREVIEW.Name = "TPREVIEW";
            resources.ApplyResources(this.TPREVIEW, "TPREVIEW");
            this.TPREVIEW.Tag = "PREVIEW";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // TPDF
            // 
            this.TPDF.Name = "TPDF";
            resources.ApplyResources(this.TPDF, "TPDF");
            this.TPDF.Tag = "PDF";
            // 
            // THTML
            // 
            this.THTML.Name = "THTML";
            resources.ApplyResources(this.THTML, "THTML");
            this.THTML.Tag = "HTML";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            this.toolStripSeparator3.Tag = "LLDESIGNEROPTION";
            // 
            // druckvolToolStripMenuItem
            // 
            this.druckvolToolStripMenuItem.Name = "druckvolToolStripMenuItem";
            resources.ApplyResources(this.druckvolToolStripMenuItem, "druckvolToolStripMenuItem");
            this.druckvolToolStripMenuItem.Tag = "LLDESIGNEROPTION";
            // 
            // toolStripDropDownButtonArchivExport
            // 
            this.toolStripDropDownButtonArchivExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.nachExcelToolStripMenuItem,
            this.nachCSVToolStripMenuItem});
            this.toolStripDropDownButtonArchivExport.Image = global::ZalroRix.Shared.Core.Images.export;
            resources.ApplyResources(this.toolStripDropDownButtonArchivExport, "toolStripDropDownButtonArchivExport");
            this.toolStripDropDownButtonArchivExport.Name = "toolStripDropDownButtonArchivExport";
            // 
            // nachExcelToolStripMenuItem
            // 
            this.nachExcelToolStripMenuItem.Name = "nachExcelToolStripMenuItem";
            resources.ApplyResources(this.nachExcelToolStripMenuItem, "nachExcelToolStripMenuItem");
            this.nachExcelToolStripMenuItem.Click += new System.EventHandler(this.excelToolStripMenuItem_Click);
            // 
            // nachCSVToolStripMenuItem
            // 
            this.nachCSVToolStripMenuItem.Name = "nachCSVToolStripMenuItem";
            resources.ApplyResources(this.nachCSVToolStripMenuItem, "nachCSVToolStripMenuItem");
            this.nachCSVToolStripMenuItem.Click += new System.EventHandler(this.csvToolStripMenuItem_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            resources.ApplyResources(this.toolStripSeparator14, "toolStripSeparator14");
            // 
            // BVIEW
            // 
            this.BVIEW.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BVIEW_LARGE,
            this.BVIEW_SMALL,
            this.BVIEW_DETAILS,
            this.toolStripSeparator15,
            this.BVIEWSORT});
            this.BVIEW.Image = global::ZalroRix.Shared.Core.Images.appl_view;
            resources.ApplyResources(this.BVIEW, "BVIEW");
            this.BVIEW.Name = "BVIEW";
            this.BVIEW.DropDownOpening += new System.EventHandler(this.OnToolStripDropDownOpening);
            this.BVIEW.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnToolStripItemClicked);
            // 
            // BVIEW_LARGE
            // 
            this.BVIEW_LARGE.Name = "BVIEW_LARGE";
            resources.ApplyResources(this.BVIEW_LARGE, "BVIEW_LARGE");
            this.BVIEW_LARGE.Tag = "VIEW_LARGE";
            // 
            // BVIEW_SMALL
            // 
            this.BVIEW_SMALL.Name = "BVIEW_SMALL";
            resources.ApplyResources(this.BVIEW_SMALL, "BVIEW_SMALL");
            this.BVIEW_SMALL.Tag = "VIEW_SMALL";
            // 
            // BVIEW_DETAILS
            // 
            this.BVIEW_DETAILS.Name = "BVIEW_DETAILS";
            resources.ApplyResources(this.BVIEW_DETAILS, "BVIEW_DETAILS");
            this.BVIEW_DETAILS.Tag = "VIEW_DETAILS";
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            resources.ApplyResources(this.toolStripSeparator15, "toolStripSeparator15");
            // 
            // BVIEWSORT
            // 
            this.BVIEWSORT.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BVIEW_BEG,
            this.BVIEW_TERMIN,
            this.BVIEW_ARCHIV,
            this.BVIEW_BETRAG,
            this.BVIEW_BEGKONTO,
            this.BVIEW_LASTKONTO,
            this.toolStripSeparator16,
            this.BVIEW_GROUPS});
            this.BVIEWSORT.Name = "BVIEWSORT";
            resources.ApplyResources(this.BVIEWSORT, "BVIEWSORT");
            this.BVIEWSORT.DropDownOpening += new System.EventHandler(this.OnToolStripDropDownOpening);
            this.BVIEWSORT.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnToolStripItemClicked);
            // 
            // BVIEW_BEG
            // 
            this.BVIEW_BEG.Name = "BVIEW_BEG";
            resources.ApplyResources(this.BVIEW_BEG, "BVIEW_BEG");
            this.BVIEW_BEG.Tag = "VIEW_BEG";
            // 
            // BVIEW_TERMIN
            // 
            this.BVIEW_TERMIN.Name = "BVIEW_TERMIN";
            resources.ApplyResources(this.BVIEW_TERMIN, "BVIEW_TERMIN");
            this.BVIEW_TERMIN.Tag = "VIEW_TERMIN";
            // 
            // BVIEW_ARCHIV
            // 
            this.BVIEW_ARCHIV.Name = "BVIEW_ARCHIV";
            resources.ApplyResources(this.BVIEW_ARCHIV, "BVIEW_ARCHIV");
            this.BVIEW_ARCHIV.Tag = "VIEW_ARCHIV";
            // 
            // BVIEW_BETRAG
            // 
            this.BVIEW_BETRAG.Name = "BVIEW_BETRAG";
            resources.ApplyResources(this.BVIEW_BETRAG, "BVIEW_BETRAG");
            this.BVIEW_BETRAG.Tag = "VIEW_BETRAG";
            // 
            // BVIEW_BEGKONTO
            // 
            this.BVIEW_BEGKONTO.Name = "BVIEW_BEGKONTO";
            resources.ApplyResources(this.BVIEW_BEGKONTO, "BVIEW_BEGKONTO");
            this.BVIEW_BEGKONTO.Tag = "VIEW_BEGKONTO";
            // 
            // BVIEW_LASTKONTO
            // 
            this.BVIEW_LASTKONTO.Name = "BVIEW_LASTKONTO";
            resources.ApplyResources(this.BVIEW_LASTKONTO, "BVIEW_LASTKONTO");
            this.BVIEW_LASTKONTO.Tag = "VIEW_LASTKONTO";
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            resources.ApplyResources(this.toolStripSeparator16, "toolStripSeparator16");
            // 
            // BVIEW_GROUPS
            // 
            this.BVIEW_GROUPS.Name = "BVIEW_GROUPS";
            resources.ApplyResources(this.BVIEW_GROUPS, "BVIEW_GROUPS");
            this.BVIEW_GROUPS.Tag = "VIEW_GROUPS";
            // 
            // TDTAPROTOCOL
            // 
            this.TDTAPROTOCOL.Image = global::ZalroRix.Shared.Core.Images.page_white_get;
            resources.ApplyResources(this.TDTAPROTOCOL, "TDTAPROTOCOL");
            this.TDTAPROTOCOL.Name = "TDTAPROTOCOL";
            this.TDTAPROTOCOL.Tag = "DTAPROTOCOL";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zahlungenToolStripMenuItem,
            this.toolStripMenuItem1});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Tag = "Archiv";
            // 
            // zahlungenToolStripMenuItem
            // 
            this.zahlungenToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MREACTIV,
            this.MDELETE,
            this.mnFilter,
            this.statistikDruckenToolStripMenuItem,
            this.toolStripSeparator11,
            this.mPrinter,
            this.zahlungenExportierenToolStripMenuItem});
            this.zahlungenToolStripMenuItem.Name = "zahlungenToolStripMenuItem";
            resources.ApplyResources(this.zahlungenToolStripMenuItem, "zahlungenToolStripMenuItem");
            this.zahlungenToolStripMenuItem.Tag = "Archiv";
            this.zahlungenToolStripMenuItem.DropDownOpening += new System.EventHandler(this.zahlungenToolStripMenuItem_DropDownOpening);
            this.zahlungenToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnToolStripItemClicked);
            // 
            // MREACTIV
            // 
            this.MREACTIV.Image = global::ZalroRix.Shared.Core.Images.pendenteZahlung;
            this.MREACTIV.Name = "MREACTIV";
            resources.ApplyResources(this.MREACTIV, "MREACTIV");
            this.MREACTIV.Tag = "REACTIV";
            // 
            // MDELETE
            // 
            this.MDELETE.Image = global::ZalroRix.Shared.Core.Images.page_del;
            this.MDELETE.Name = "MDELETE";
            resources.ApplyResources(this.MDELETE, "MDELETE");
            this.MDELETE.Tag = "DELETE";
            // 
            // mnFilter
            // 
            this.mnFilter.Image = global::ZalroRix.Shared.Core.Images.filter;
            this.mnFilter.Name = "mnFilter";
            resources.ApplyResources(this.mnFilter, "mnFilter");
            this.mnFilter.Tag = "FILTER";
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            resources.ApplyResources(this.toolStripSeparator11, "toolStripSeparator11");
            // 
            // mPrinter
            // 
            this.mPrinter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.druckerToolStripMenuItem,
            this.druckvorschauToolStripMenuItem,
            this.toolStripSeparator4,
            this.pDFErstellenToolStripMenuItem,
            this.hTMLErstellenToolStripMenuItem,
            this.toolStripSeparator6,
            this.druckvorlageGestaltenToolStripMenuItem});
            this.mPrinter.Name = "mPrinter";
            resources.ApplyResources(this.mPrinter, "mPrinter");
            this.mPrinter.Tag = Strings.EmptyString;
            this.mPrinter.DropDownOpening += new System.EventHandler(this.OnToolStripDropDownOpening);
            this.mPrinter.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnToolStripItemClicked);
            // 
            // druckerToolStripMenuItem
            // 
            this.druckerToolStripMenuItem.Image = global::ZalroRix.Shared.Core.Images.printer;
            this.druckerToolStripMenuItem.Name = "druckerToolStripMenuItem";
            resources.ApplyResources(this.druckerToolStripMenuItem, "druckerToolStripMenuItem");
            this.druckerToolStripMenuItem.Tag = "PRINTER";
            // 
            // druckvorschauToolStripMenuItem
            // 
            this.druckvorschauToolStripMenuItem.Image = global::ZalroRix.Shared.Core.Images.druckvorschau;
            this.druckvorschauToolStripMenuItem.Name = "druckvorschauToolStripMenuItem";
            resources.ApplyResources(this.druckvorschauToolStripMenuItem, "druckvorschauToolStripMenuItem");
            this.druckvorschauToolStripMenuItem.Tag = "PREVIEW";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // pDFErstellenToolStripMenuItem
            // 
            this.pDFErstellenToolStripMenuItem.Name = "pDFErstellenToolStripMenuItem";
            resources.ApplyResources(this.pDFErstellenToolStripMenuItem, "pDFErstellenToolStripMenuItem");
            this.pDFErstellenToolStripMenuItem.Tag = "PDF";
            // 
            // hTMLErstellenToolStripMenuItem
            // 
            this.hTMLErstellenToolStripMenuItem.Name = "hTMLErstellenToolStripMenuItem";
            resources.ApplyResources(this.hTMLErstellenToolStripMenuItem, "hTMLErstellenToolStripMenuItem");
            this.hTMLErstellenToolStripMenuItem.Tag = "HTML";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            this.toolStripSeparator6.Tag = "LLDESIGNEROPTION";
            // 
            // druckvorlageGestaltenToolStripMenuItem
            // 
            this.druckvorlageGestaltenToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.archivierteZahlungenToolStripMenuItem1});
            this.druckvorlageGestaltenToolStripMenuItem.Name = "druckvorlageGestaltenToolStripMenuItem";
            resources.ApplyResources(this.druckvorlageGestaltenToolStripMenuItem, "druckvorlageGestaltenToolStripMenuItem");
            this.druckvorlageGestaltenToolStripMenuItem.Tag = "LLDESIGNEROPTION";
            this.druckvorlageGestaltenToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnToolStripItemClicked);
            // 
            // archivierteZahlungenToolStripMenuItem1
            // 
            this.archivierteZahlungenToolStripMenuItem1.Name = "archivierteZahlungenToolStripMenuItem1";
            resources.ApplyResources(this.archivierteZahlungenToolStripMenuItem1, "archivierteZahlungenToolStripMenuItem1");
            this.archivierteZahlungenToolStripMenuItem1.Tag = "LLDESIGN2";
            // 
            // zahlungenExportierenToolStripMenuItem
            // 
            this.zahlungenExportierenToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.excelToolStripMenuItem,
            this.csvToolStripMenuItem});
            this.zahlungenExportierenToolStripMenuItem.Image = global::ZalroRix.Shared.Core.Images.export;
            this.zahlungenExportierenToolStripMenuItem.Name = "zahlungenExportierenToolStripMenuItem";
            resources.ApplyResources(this.zahlungenExportierenToolStripMenuItem, "zahlungenExportierenToolStripMenuItem");
            // 
            // excelToolStripMenuItem
            // 
            this.excelToolStripMenuItem.Name = "excelToolStripMenuItem";
            resources.ApplyResources(this.excelToolStripMenuItem, "excelToolStripMenuItem");
            this.excelToolStripMenuItem.Click += new System.EventHandler(this.excelToolStripMenuItem_Click);
            // 
            // csvToolStripMenuItem
            // 
            this.csvToolStripMenuItem.Name = "csvToolStripMenuItem";
            resources.ApplyResources(this.csvToolStripMenuItem, "csvToolStripMenuItem");
            this.csvToolStripMenuItem.Click += new System.EventHandler(this.csvToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AVIEW_LARGE,
            this.AVIEW_SMALL,
            this.AVIEW_LIST,
            this.AVIEW_DETAILS,
            this.toolStripSeparator12,
            this.toolStripMenuItem5,
            this.toolStripSeparator2,
            this.MVIEW_REFRESH});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            this.toolStripMenuItem1.Tag = "Archiv";
            this.toolStripMenuItem1.DropDownOpening += new System.EventHandler(this.OnToolStripDropDownOpening);
            this.toolStripMenuItem1.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnToolStripItemClicked);
            // 
            // AVIEW_LARGE
            // 
            this.AVIEW_LARGE.Name = "AVIEW_LARGE";
            resources.ApplyResources(this.AVIEW_LARGE, "AVIEW_LARGE");
            this.AVIEW_LARGE.Tag = "VIEW_LARGE";
            // 
            // AVIEW_SMALL
            // 
            this.AVIEW_SMALL.Name = "AVIEW_SMALL";
            resources.ApplyResources(this.AVIEW_SMALL, "AVIEW_SMALL");
            this.AVIEW_SMALL.Tag = "VIEW_SMALL";
            // 
            // AVIEW_LIST
            // 
            this.AVIEW_LIST.CheckOnClick = true;
            this.AVIEW_LIST.Name = "AVIEW_LIST";
            resources.ApplyResources(this.AVIEW_LIST, "AVIEW_LIST");
            this.AVIEW_LIST.Tag = "VIEW_LIST";
            // 
            // AVIEW_DETAILS
            // 
            this.AVIEW_DETAILS.Name = "AVIEW_DETAILS";
            resources.ApplyResources(this.AVIEW_DETAILS, "AVIEW_DETAILS");
            this.AVIEW_DETAILS.Tag = "VIEW_DETAILS";
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AVIEW_BEG,
            this.AVIEW_TERMIN,
            this.AVIEW_ARCHIV,
            this.AVIEW_BETRAG,
            this.AVIEW_BEGKONTO,
            this.AVIEW_LASTKONTO,
            this.toolStripSeparator13,
            this.AVIEW_GROUPS});
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
            this.toolStripMenuItem5.DropDownOpening += new System.EventHandler(this.OnToolStripDropDownOpening);
            this.toolStripMenuItem5.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnToolStripItemClicked);
            // 
            // AVIEW_BEG
            // 
            this.AVIEW_BEG.Name = "AVIEW_BEG";
            resources.ApplyResources(this.AVIEW_BEG, "AVIEW_BEG");
            this.AVIEW_BEG.Tag = "VIEW_BEG";
            // 
            // AVIEW_TERMIN
            // 
            this.AVIEW_TERMIN.Name = "AVIEW_TERMIN";
            resources.ApplyResources(this.AVIEW_TERMIN, "AVIEW_TERMIN");
            this.AVIEW_TERMIN.Tag = "VIEW_TERMIN";
            // 
            // AVIEW_ARCHIV
            // 
            this.AVIEW_ARCHIV.Name = "AVIEW_ARCHIV";
            resources.ApplyResources(this.AVIEW_ARCHIV, "AVIEW_ARCHIV");
            this.AVIEW_ARCHIV.Tag = "VIEW_ARCHIV";
            // 
            // AVIEW_BETRAG
            // 
            this.AVIEW_BETRAG.Name = "AVIEW_BETRAG";
            resources.ApplyResources(this.AVIEW_BETRAG, "AVIEW_BETRAG");
            this.AVIEW_BETRAG.Tag = "VIEW_BETRAG";
            // 
            // AVIEW_BEGKONTO
            // 
            this.AVIEW_BEGKONTO.Name = "AVIEW_BEGKONTO";
            resources.ApplyResources(this.AVIEW_BEGKONTO, "AVIEW_BEGKONTO");
            this.AVIEW_BEGKONTO.Tag = "VIEW_BEGKONTO";
            // 
            // AVIEW_LASTKONTO
            // 
            this.AVIEW_LASTKONTO.Name = "AVIEW_LASTKONTO";
            resources.ApplyResources(this.AVIEW_LASTKONTO, "AVIEW_LASTKONTO");
            this.AVIEW_LASTKONTO.Tag = "VIEW_LASTKONTO";
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            resources.ApplyResources(this.toolStripSeparator13, "toolStripSeparator13");
            // 
            // AVIEW_GROUPS
            // 
            this.AVIEW_GROUPS.Name = "AVIEW_GROUPS";
            resources.ApplyResources(this.AVIEW_GROUPS, "AVIEW_GROUPS");
            this.AVIEW_GROUPS.Tag = "VIEW_GROUPS";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // MVIEW_REFRESH
            // 
            this.MVIEW_REFRESH.Image = global::ZalroRix.Shared.Core.Images.refresh16;
            this.MVIEW_REFRESH.Name = "MVIEW_REFRESH";
            resources.ApplyResources(this.MVIEW_REFRESH, "MVIEW_REFRESH");
            this.MVIEW_REFRESH.Tag = "VIEW_REFRESH";
            // 
            // mtSplitter1
            // 
            this.mtSplitter1.Cursor = System.Windows.Forms.Cursors.SizeNS;
            resources.ApplyResources(this.mtSplitter1, "mtSplitter1");
            this.mtSplitter1.DrawBorder = false;
            this.mtSplitter1.Name = "mtSplitter1";
            this.mtSplitter1.SplitterBorderColor = System.Drawing.Color.Transparent;
            this.mtSplitter1.SplitterDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(140)))), ((int)(((byte)(203)))));
            this.mtSplitter1.SplitterLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.mtSplitter1.SplitterPaintAngle = 90F;
            this.mtSplitter1.TabStop = false;
            // 
            // statistikDruckenToolStripMenuItem
            // 
            this.statistikDruckenToolStripMenuItem.Name = "statistikDruckenToolStripMenuItem";
            resources.ApplyResources(this.statistikDruckenToolStripMenuItem, "statistikDruckenToolStripMenuItem");
            this.statistikDruckenToolStripMenuItem.Tag = "STATISTICS";
            // 
            // ArchivContainer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.mtSplitter1);
            this.Controls.Add(this.panel1);
            this.Name = "ArchivContainer";
            this.Load += new System.EventHandler(this.ArchivContainer_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ArchivContainer_Paint);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region Components

        private System.ComponentModel.IContainer components;
		/// <summary>
		/// Receives every command posted by InvokeArchivListCommand and is the source of the
		/// ArchiveChanged counts.
		/// </summary>
		private ArchivListPanel archivListPanel1;
		private System.Windows.Forms.Panel panel1;
		private MTSplitter mtSplitter1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ToolStrip toolStrip1;
		/// <summary>
		/// Enabled from the permission on Load and on permission changes, then narrowed to selCount
		/// greater than zero on each list change.
		/// </summary>
		private System.Windows.Forms.ToolStripButton BREACTIV;
		/// <summary>
		/// Follows the same permission and selection rule as BREACTIV.
		/// </summary>
		private System.Windows.Forms.ToolStripButton BDELETE;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
		private System.Windows.Forms.ToolStripDropDownButton BVIEW;
		private System.Windows.Forms.ToolStripMenuItem BVIEW_LARGE;
		private System.Windows.Forms.ToolStripMenuItem BVIEW_SMALL;
		private System.Windows.Forms.ToolStripMenuItem BVIEW_DETAILS;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
		private System.Windows.Forms.ToolStripMenuItem BVIEWSORT;
		private System.Windows.Forms.ToolStripMenuItem BVIEW_BEG;
		private System.Windows.Forms.ToolStripMenuItem BVIEW_TERMIN;
		private System.Windows.Forms.ToolStripMenuItem BVIEW_ARCHIV;
		private System.Windows.Forms.ToolStripMenuItem BVIEW_BETRAG;
		private System.Windows.Forms.ToolStripMenuItem BVIEW_BEGKONTO;
		private System.Windows.Forms.ToolStripMenuItem BVIEW_LASTKONTO;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator16;
		private System.Windows.Forms.ToolStripMenuItem BVIEW_GROUPS;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem zahlungenToolStripMenuItem;
		/// <summary>
		/// Enabled only at menu opening, from the permission and the panel's SelectedCount at that
		/// moment.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem MREACTIV;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
		private System.Windows.Forms.ToolStripMenuItem MDELETE;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem AVIEW_LARGE;
		private System.Windows.Forms.ToolStripMenuItem AVIEW_SMALL;
		private System.Windows.Forms.ToolStripMenuItem AVIEW_DETAILS;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
		private System.Windows.Forms.ToolStripMenuItem AVIEW_BEG;
		private System.Windows.Forms.ToolStripMenuItem AVIEW_TERMIN;
		private System.Windows.Forms.ToolStripMenuItem AVIEW_ARCHIV;
		private System.Windows.Forms.ToolStripMenuItem AVIEW_BETRAG;
		private System.Windows.Forms.ToolStripMenuItem AVIEW_BEGKONTO;
		private System.Windows.Forms.ToolStripMenuItem AVIEW_LASTKONTO;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
		private System.Windows.Forms.ToolStripMenuItem AVIEW_GROUPS;
		/// <summary>
		/// Its checked state mirrors the panel's filter on every ArchiveChanged, so a click does
		/// not toggle it directly.
		/// </summary>
		private System.Windows.Forms.ToolStripButton BFILTER;
		/// <summary>
		/// Its Tag holds the print command the main button part runs; it starts empty and falls
		/// back to PRINTER.
		/// </summary>
		private System.Windows.Forms.ToolStripSplitButton TPRINT;
		private System.Windows.Forms.ToolStripMenuItem TPRINTER;
		private System.Windows.Forms.ToolStripMenuItem TPREVIEW;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem TPDF;
		private System.Windows.Forms.ToolStripMenuItem THTML;
		private System.Windows.Forms.ToolStripMenuItem mnFilter;
		/// <summary>
		/// Its drop-down gets the same designer-access handling and click routing as TPRINT's, so
		/// the menu offers the same print commands.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem mPrinter;
		private System.Windows.Forms.ToolStripMenuItem druckerToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem druckvorschauToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem pDFErstellenToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem druckvolToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem hTMLErstellenToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		/// <summary>
		/// The only menu parent whose drop-down routes clicks to the shared handler without an
		/// opening handler; its child sends LLDESIGN2.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem druckvorlageGestaltenToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem archivierteZahlungenToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem zahlungenExportierenToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem excelToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem csvToolStripMenuItem;
		/// <summary>
		/// Has no Tag, so the shared click handler ignores it and its two children send their
		/// commands through Click handlers.
		/// </summary>
		private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonArchivExport;
        private ToolStripMenuItem nachExcelToolStripMenuItem;
        private ToolStripMenuItem nachCSVToolStripMenuItem;
        private ToolStripButton TDTAPROTOCOL;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem MVIEW_REFRESH;
        /// <summary>
        /// The only item set to CheckOnClick, so it toggles its own check when clicked; the toolbar
        /// view drop-down has no matching item.
        /// </summary>
        private ToolStripMenuItem AVIEW_LIST;
        /// <summary>
        /// Sends STATISTICS through the shared handler of the zahlungen menu.
        /// </summary>
        private ToolStripMenuItem statistikDruckenToolStripMenuItem;
        #endregion

    }
}
