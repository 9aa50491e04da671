/*
 * Hosts the main window of a payment application. It loads payment components from plug-in
 * assemblies and shows one component's view panel, menus, toolbar and status strip at a time,
 * while routing global events and component signals to the components. ReloadPCComponents fills
 * PCItems and the navigation bar, and SetPermissions and EnableDisablePcComponents then enable or
 * remove components. SwitchPanel and SetMenuAndToolbar move the chosen component's UI into the
 * shared menu strip and tool strip container, and record that component in currentPCItem. Closing
 * first asks every component, may run a backup asynchronously and re-enter closing, then cleans
 * up; a background license check can flag the application to exit on the next idle tick.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Init;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalWelletro;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.NavigationPane;
using ZalroRix.PaymentStudio.Controls;
using ZalroRix.PaymentStudio.Classes;
using ZalroRix.PaymentStudio.Forms;
using ZalroRix.PaymentStudio.Favorit;
using ZalroRix.Shared.GUI.Forms;
using System.Reflection;
using ZalroRix.PaymentComponents.PCPayments.Managers;
using ZalroRix.Shared.PayMaker32Interface;
using ZalroRix.PaymentComponents.PCSearch.Managers;
using ZalroRix.PaymentComponents.PCSearch;
using ZalroRix.NovaCloud.NAXGUI;
using ZalroRix.Utilities.SellazaWfBesr2;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalUserData.Extensions;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL;
using System.Resources;
using ZalroRix.Shared.GUI.Classes;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Win32;
using static ZalroRix.Shared.Core.Init.InitEnvironment;
using ZalroRix.Shared.SDK;
using ZalroRix.Shared.Core.BankHolidays;
using ZalroRix.Shared.Core.Locking;
using ZalroRix.Shared.Core.LockAreas;
using Size = System.Drawing.Size;
using Image = System.Drawing.Image;
using ZalroRix.Shared.Core.Extensions;

namespace ZalroRix.PaymentStudio.Forms
{
	public class MainForm : System.Windows.Forms.Form, IPaymentComponentManager, IMandatorSelector
	{
		#region ==================== fields ======================================================
		/// <summary>
		/// Plug-in components filled by AssemblyLoader in ReloadPCComponents; every use casts the
		/// items to IPaymentComponent. A component left off the navigation bar by the product or
		/// feature checks still stays in this list, and EnableDisablePcComponents is the place that
		/// removes entries.
		/// </summary>
		private readonly ArrayList PCItems = new ArrayList(); // IPaymentComponent|ISearchableComponent
		/// <summary>
		/// The component whose view panel is visible and whose menu items currently sit in
		/// menuStrip1. SetMenuAndToolbar and RemovePCMenues use it to know whether component items
		/// must be taken out of the strip first; it is reset to null whenever components are
		/// reloaded.
		/// </summary>
		private IPaymentComponent currentPCItem;
		/// <summary>
		/// Records whether the log panel was already open before ShowUserLogViewer opened it, so
		/// HideUserLogViewer closes only a panel it opened itself.
		/// </summary>
		private bool logPanelWasVisible = false;
		/// <summary>
		/// Static so InitSplash can create it before any MainForm exists. The constructor,
		/// AssemblyLoaderProgress and MainForm_Shown use it without a null check, so InitSplash
		/// must run first.
		/// </summary>
		private static SplashScreen splash;
		/// <summary>
		/// Set by DlgSaveData_SaveCompleted once the automatic backup on exit has finished; the
		/// Close it triggers then skips the backup branch and goes straight to CleanUp.
		/// </summary>
		private bool nowYouCanTerminate = false;
		/// <summary>
		/// External accounting and invoicing processes started from this form; FormClosing asks
		/// each of them to close its main window.
		/// </summary>
		private Process winFibuProcess, winFaktProcess;

		/// <summary>
		/// When true, FormClosing returns at once, with no component veto, no backup and no
		/// CleanUp. It is set before closing after a failed migration, a failed import or a failed
		/// forced login.
		/// </summary>
		private bool forceShutdown = false;
        /// <summary>
        /// Wait cursor held while a transfer runs; OnTransferStarted creates it only if none
        /// exists, and OnTransferStopped disposes it.
        /// </summary>
        private ShowWaitCursor _transferWaitCursor;
		#endregion

		#region ==================== constructor & delegates =====================================
		/// <summary>
		/// The order matters. The EventCenter and the component manager receive this form before
		/// any component loads, the WinFibu kernel is loaded before WinFibuInitMandator tests its
		/// handle, and ReloadPCComponents must fill PCItems before SelectDefaultPCComponent
		/// searches them. The navigation bar settings file name is set only after the buttons
		/// exist.
		/// </summary>
		public MainForm()
		{
			InitializeComponent();

			// Send defined Controls to EventCenter to allow dynamic Control-Add in global scope
			EventCenter.MainControl = this;
			PaymentComponentsManager.Instance = new PaymentComponentsManager(this);

			// Fibu8-CH-Integration: Programmtitel und Icon setzen
			Icon = UserContext.Instance.ProgramIcon;

			UpdateWindowTitle();
			// Default-Einstellung für PersistWindowState:
			persistWindowState1.AllowSaveMinimized = true;
			persistWindowState1.MaximizedByDefault = true;

			UserContext.Instance.NavigateBar = navigateBar;

			EventCenter.ReloadMenuAndToolbar += new EventCenter.ReloadMenuAndToolbarHandler(EventCenter_ReloadMenuAndToolbar);
			EventCenter.IsPaymentComponentAvailable += new EventCenter.IsPaymentComponentAvailableHandler(EventCenter_IsPaymentComponentAvailable);
			EventCenter.ThemeChanged += new EventCenter.ThemeChangedHandler(EventCenter_ThemeChanged);
			EventCenter.FocusOnBalances += new EventCenter.FocusOnBalancesHandler(EventCenter_FocusOnBalances);
			EventCenter.FocusOnFinanceManagement += EventCenter_FocusOnFinanceManagement;
			EventCenter.FocusOnStatements += EventCenter_FocusOnStatements;
			EventCenter.LoginLogoutFromWinFibu += EventCenter_LoginLogoutFromWinFibu;
			EventCenter.PCComponentSwitched += EventCenter_PCComponentSwitched;

			// WinFibuInitMandator below reads the kernel handle stored here and hides the
			// accounting menu when the handle is IntPtr.Zero.
			if (UserContext.Instance.IsEnabled(Feature.Winfibu))
				UserContext.Instance.WinFibuKernel = WinFibu.LoadKernel(false);  // load fibu-library

			WinFibuInitMandator();                                  	// init winfibu mandator
			ReloadPCComponents();

			navigateBar.SettingsFileName = Path.Combine(UserContext.Instance.RootDataPath, "CCNavigation.xml");
			SelectDefaultPCComponent();

			// Reports that the constructor has finished; the splash itself is closed in
			// MainForm_Shown.
			splash.SetStatus = Strings.String4;
		}

		/// <summary>
		/// Switches to the HOUSEHOLD component. If no such component is loaded,
		/// PerformNavigateButtonClickByKey returns false and nothing changes.
		/// </summary>
		private void EventCenter_FocusOnFinanceManagement()
		{
			PerformNavigateButtonClickByKey("HOUSEHOLD");
		}

		/// <summary>
		/// Re-runs the mandator setup so the accounting menu and the WINFIBU and WINFAKTURA
		/// components follow the current login state.
		/// </summary>
		private void EventCenter_LoginLogoutFromWinFibu()
		{
			WinFibuInitMandator();
		}

		/// <summary>
		/// The account ids are not used. This handler only selects the ACCOUNTS component through
		/// its navigation button, and the balances handler below does the same for HOUSEHOLD.
		/// </summary>
		private void EventCenter_FocusOnStatements(Guid[] accountIds)
		{
			PerformNavigateButtonClickByKey("ACCOUNTS");
		}

		private void EventCenter_FocusOnBalances(Guid[] accountIds)
		{
			PerformNavigateButtonClickByKey("HOUSEHOLD");
		}

		/// <summary>
		/// Falls es konfiguriert ist wird die StartPage (DefaultNavigationButton) ausgewählt
		/// </summary>
		private void SelectDefaultPCComponent()
		{
			// Matches the configured value against the component's class name, not its navigation
			// key. If the matching component has no NavigateBarButton the search stops and the bar
			// keeps its current selection; an empty setting also leaves the selection unchanged.
			string DefaultNavigationButton = UserContext.Instance.DefaultNavigationButton;
			if (!String.IsNullOrEmpty(DefaultNavigationButton))
			{
				foreach (IPaymentComponent item in PCItems)
				{
					if (item.GetType().Name == DefaultNavigationButton)
					{
						object navButton = item.GetNavigateButton();
						if (navButton == null || !(navButton is NavigateBarButton))
							break;
						navigateBar.SelectedButton = (NavigateBarButton)navButton;
                        return;
					}
				}
			}
		}

		/// <summary>
		/// Creates and shows the static splash screen. It must be called before the MainForm
		/// constructor, which writes status text to it. Pure red in the background image is used as
		/// the transparency key.
		/// </summary>
		public static void InitSplash()
		{
			splash = new SplashScreen();
			splash.Icon = UserContext.Instance.ProgramIcon;
			splash.SetBackgroundImage = InitEnvironment.GetProductResource(ProductImage.splashScreen);
			splash.SetTransparentKey = System.Drawing.Color.FromArgb(255, 0, 0);
			splash.SetInfo = string.Format("{0}: {1}", Strings.IDS_STRING_6, UserContext.Instance.ProgramVersion);
			splash.SetStatus = Strings.String3;
			splash.SetTitle = ProductInformation.GetFullProductTitle();
			splash.ShowSplashScreen();
		}

		/// <summary>
		/// Answers EventCenter availability queries. It returns true only when a component with the
		/// given navigation key exists and its button is enabled, which SetPermissions decides;
		/// unknown keys give false.
		/// </summary>
		private bool EventCenter_IsPaymentComponentAvailable(string componentId)
		{
			foreach (IPaymentComponent pc in PCItems)
			{
				if ((string)pc.GetNavigateButtonKey() == componentId && ((NavigateBarButton)pc.GetNavigateButton()).Enabled)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Copies the navigation bar's current color table into the splitters and into the global
		/// ColorSettings, then fires ColorsChanged. The globals are set before the event so that
		/// listeners repaint from the new values.
		/// </summary>
		private void EventCenter_ThemeChanged()
		{
			mtSplitter1.SplitterLightColor = navigateBar.NavigateBarColorTable.SeparatorLight;
			mtSplitter1.SplitterDarkColor = navigateBar.NavigateBarColorTable.SeparatorDark;
			mtSplitter2.SplitterLightColor = navigateBar.NavigateBarColorTable.SeparatorLight;
			mtSplitter2.SplitterDarkColor = navigateBar.NavigateBarColorTable.SeparatorDark;
			toolStripContainer.Invalidate(true);
			ColorSettings.GlobalBackColor = navigateBar.NavigateBarColorTable.DialogBackgroundColor;
			ColorSettings.GlobalPanelBackColor = navigateBar.NavigateBarColorTable.PanelBackgroundColor;
			ColorSettings.GlobalBorderColor = navigateBar.NavigateBarColorTable.BorderColor;
			ColorSettings.GlobalButtonBackground = navigateBar.NavigateBarColorTable.ButtonDialogBack;
			ColorSettings.GlobalTextColor = navigateBar.NavigateBarColorTable.TextColor;
			ColorSettings.GlobalButtonInnerBorder = navigateBar.NavigateBarColorTable.ButtonDialogInnerBorder;
			ColorSettings.GlobalButtonOuterBorder = navigateBar.NavigateBarColorTable.ButtonDialogOuterBorder;
			ColorSettings.GlobalGrouperBorder = navigateBar.NavigateBarColorTable.GrouperBorder;
			ColorSettings.GlobalGrouperTitleBack = navigateBar.NavigateBarColorTable.GrouperTitleBack;

			BackColor = ColorSettings.GlobalBackColor;
			this.Invalidate(true);
			EventCenter.FireColorsChanged();
		}

		/// <summary>
		/// This SuspendLayout is balanced by the ResumeLayout at the end of SetMenuAndToolbar.
		/// Passing false rebuilds the menus and toolbars without calling Activate on the component
		/// again.
		/// </summary>
		private void EventCenter_ReloadMenuAndToolbar()
		{
			toolStripContainer.SuspendLayout();
			NavigateBarButton navButton = navigateBar.SelectedButton;
			SetMenuAndToolbar(navButton, false);
		}
		#endregion

		#region ==================== MainForm-Events =============================================
		/// <summary>
		/// Forwards assembly loading progress to the splash; it is hooked only while
		/// ReloadPCComponents runs.
		/// </summary>
		private void AssemblyLoaderProgress(string text)
		{
			splash.SetStatus = text;
		}

		private void OnLoad(object sender, EventArgs e)
		{
			LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Verbose, LogManager.LogType.User, "Start OnLoad");

			// NewPaymentFormRuntime messy fixes for ISO-Changes
			Contract.FixForIso20022();

			// Loads the stored design name, falling back to the default theme, and sizes the
			// overflow panel and buttons from that skin's color table. A bar narrower than 245
			// pixels is widened to 245.
			string skinName = GlobalSettings.GetProfileString("CommonApplicationProperties", "DesignName", UserContext.Instance.DefaultThemeName);
			navigateBar.NavigateBarColorTable = NavigateBarRemoteControl.CreateColorTable(skinName);
			navigateBar.OverFlowPanelHeight = navigateBar.NavigateBarColorTable.OverflowPanelHeight;
			navigateBar.NavigateBarButtonHeight = navigateBar.NavigateBarColorTable.ButtonHeight;
			if (navigateBar.Width < 245)
				navigateBar.Width = 245;
			navigateBar.Invalidate();

			// strangely the mainform and the panel sometimes have different background colors
			// e.g. when the program starts up for the 2nd time programmatically
			BackColor = ColorSettings.GlobalBackColor;

			mtSplitter1.SplitterLightColor = navigateBar.NavigateBarColorTable.SeparatorLight;
			mtSplitter1.SplitterDarkColor = navigateBar.NavigateBarColorTable.SeparatorDark;
			mtSplitter2.SplitterLightColor = navigateBar.NavigateBarColorTable.SeparatorLight;
			mtSplitter2.SplitterDarkColor = navigateBar.NavigateBarColorTable.SeparatorDark;
			foreach (IPaymentComponent obj in PCItems)
				if (obj.GetViewPanel() != null)
					obj.GetViewPanel().Dock = DockStyle.Fill;

			// relevant for CTRL+Shift+E - Export Reports
			Application.Idle += new EventHandler(OnApplicationIdle);			// wg. Shutdown über Menü (CTRL+Shift+E - Export)

			Activate();
			// The log panel and its splitter start hidden. They are shown by the menu toggle, by
			// EventCenter requests and during transfers.
			mtSplitter2.Visible = false;
			logPanel.Visible = false;
			logViewerUser.Dock = DockStyle.Fill;

			// These three subscriptions are removed again on FormClosing's normal path.
			EventCenter.ChangeLogViewerVisible += new EventCenter.ChangeLogViewerVisibleHandler(OnChangeLogViewerVisible);
			EventCenter.TransferStarted += new EventCenter.TransferStartedHandler(OnTransferStarted);
			EventCenter.TransferStopped += new EventCenter.TransferStoppedHandler(OnTransferStopped);

			// set rights
			SetPermissions();
			// SetPermissions has just built the first component's UI through SwitchPanel.
			// Components whose required feature is off are now removed from the bar and from
			// PCItems.
			EnableDisablePcComponents();

			// Init Favorite Menu.
			FavoriteMenuItemManager.Configure(favoriteToolStripMenuItem);
			// Called again in spracheClicked after the menu texts have been reset.
			NovaCloudManager.Configure(this, menuStrip1, favoriteToolStripMenuItem, cloudToolStripMenuItem);

			AdditionalFunctionRegistrations();

			// begin to cache online validations from previous days and the current day
			Task.Factory.StartNew(() => ValnerelFinancialBusinessFunctions.PreCacheAllContracts());

			// The contract precache task started above is not awaited; OnLoad finishes while it is
			// still running.
			LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Verbose, LogManager.LogType.User, "End OnLoad");
		}

		/// <summary>
		/// Registers three delegates with the country code manager rather than passing data. The
		/// country lists and the postal code table are produced when the manager invokes these
		/// delegates.
		/// </summary>
		private void AdditionalFunctionRegistrations()
		{
			ZalroRix.Shared.Core.StructuredAddress.CountryCodeManager.Initialize(
				() => EzgLandManager.GetCountryCodes(),
				() => EzgLandManager.GetCountryCodeByUpperCaseNameLookupTable(),
				() => PlzOrt.GetAllPlzOrt());
		}

		private void SetHelpProvider()
		{
		}

		private void ResetHelpProvider()
		{
		}

		/// <summary>
		/// Polled on every idle tick once OnLoad has hooked it. When TerminateApplication has been
		/// set, for example by CheckLicense or CheckLicenseBlockState, the application exits at the
		/// next idle moment instead of from inside that code.
		/// </summary>
		private void OnApplicationIdle(object sender, EventArgs e)
		{
			if (UserContext.Instance.TerminateApplication)
			{
				Application.Exit();
			}
		}

		/// <summary>
		/// Handles EventCenter requests to show or hide the log viewer, using the same show and
		/// hide pair that transfers use.
		/// </summary>
		private void OnChangeLogViewerVisible(bool makeVisible)
		{
			if (makeVisible)
			{
				ShowUserLogViewer();
			}
			else
			{
				HideUserLogViewer();
			}
		}

		/// <summary>
		/// Both branches first call WFDeinit and reset WinFibuJob to 0, so any earlier accounting
		/// session is closed before the mandator's state is applied. Without a kernel handle, or
		/// with fibu type 0, the accounting menu is hidden and the WINFIBU and WINFAKTURA
		/// components are signalled as disabled. Otherwise the menu is shown, and the connection
		/// and login window are opened when the AutoOpen setting is on, which is its default.
		/// </summary>
		public void WinFibuInitMandator()
		{
			// init the winfibu-mandator
			if (UserContext.Instance.WinFibuKernel == IntPtr.Zero || UserContext.Instance.CurrentMandatorFibuType == 0)       // keine winfibu-datenbank-verbindung
			{
				WinFibu.WFDeinit();
				UserContext.Instance.WinFibuJob = 0;

				winFibuMenu.Visible = false;
				EventCenter.FirePCComponentEnableDisable("WINFIBU", false);
				EventCenter.FirePCComponentEnableDisable("WINFAKTURA", false);

				return;
			}
			else   // winfibu-verbindung ok
			{
				WinFibu.WFDeinit();
				winFibuMenu.Visible = true;  // winfibu-menü anzeigen

				UserContext.Instance.WinFibuJob = 0;            // keine Buchung erstellen (winfibu-export-to-slip über mtPayableSettled)
				UserContext.Instance.WinFibuMWStArt = WinFibuMWStArt.MWST_Keine;
				if (Settings.GetProfileBool("WinFibu", "AutoOpen", true))  // WinFibu laden + Login-Fenster zeigen
				{
					WinFibu.WFInit(this, true, true);     // Verbindung herstellen und Login-Fenster anzeigen
					WinFibu.WFSetLanguage();
				}

				EventCenter.FirePCComponentEnableDisable("WINFIBU", true);
				EventCenter.FirePCComponentEnableDisable("WINFAKTURA", true);
			}
		}
		#endregion

		#region ==================== UI-Events ===================================================

		/// <summary>
		/// The menu item's Name is the component's navigation key, set in ReloadPCComponents, so
		/// the click is forwarded to the matching navigation button. An entry whose component is no
		/// longer loaded does nothing.
		/// </summary>
		private void OnDMItem_Click(object sender, EventArgs e)
		{
			NavigateBarButton button = FindNavigateButtonByKey(((ToolStripMenuItem)sender).Name);
			if (button != null)
			{
				button.PerformClick();
			}
		}

		private void OnPCSwitch(NavigateBarButtonEventArgs e)
		{
			SwitchPanel(e);
		}

		/// <summary>
		/// Blocks the menu and the content panel while a transfer runs, and shows the log viewer so
		/// its messages are visible. The wait cursor is created only once, even if the start signal
		/// repeats.
		/// </summary>
		private void OnTransferStarted()
		{
            menuStrip1.Enabled = false;
			toolStripContainer.ContentPanel.Enabled = false;
			ShowUserLogViewer();
            if (_transferWaitCursor == null)
                _transferWaitCursor = new ShowWaitCursor(this);
        }

		/// <summary>
		/// Undoes OnTransferStarted. HideUserLogViewer closes the log panel only if it was closed
		/// before the transfer started.
		/// </summary>
		private void OnTransferStopped()
		{
            if (_transferWaitCursor != null)
            {
                _transferWaitCursor.Dispose();
                _transferWaitCursor = null;
            }

            menuStrip1.Enabled = true;
			toolStripContainer.ContentPanel.Enabled = true;
			HideUserLogViewer();
		}

		/// <summary>
		/// Every signal from a component goes through this switch, and unknown signals are ignored.
		/// Reload requests go to the CONFIG or PAYMENTS component, found by its key, and do nothing
		/// when that component is not loaded.
		/// </summary>
		private void OnPaymentComponentSignal(PaymentComponentSignalType signal, object param)
		{
			switch (signal)
			{
				case PaymentComponentSignalType.TransferStarted:
					OnTransferStarted();
					break;

				case PaymentComponentSignalType.TransferStopped:
					OnTransferStopped();
					break;

				case PaymentComponentSignalType.ReloadDMConfigFieldEnumTemplateCommand:
					{
						IPaymentComponent cfgComponent = FindPaymentComponentByNavigateButtonKey("CONFIG");
						if (cfgComponent != null)
							cfgComponent.ReloadComponent();
					}
					break;

				case PaymentComponentSignalType.ReloadMenuAndToolbar:
					{
						toolStripContainer.SuspendLayout();
						NavigateBarButton navButton = navigateBar.SelectedButton;
						SetMenuAndToolbar(navButton, false);
						break;
					}

				case PaymentComponentSignalType.ReloadPaymentList:
				case PaymentComponentSignalType.ReloadPaymentTemplates:
					{
						IPaymentComponent cfgComponent = FindPaymentComponentByNavigateButtonKey("PAYMENTS");
						if (cfgComponent != null)
						{
							cfgComponent.ReloadComponent();
						}
					}
					break;

				default:
					break;
			}
		}

		private void OnBeenden_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void OnAktuellerBenutzerClick(object sender, EventArgs e)
		{
			DlgContext dlgContext = new DlgContext();      // dialog self-selects "Context" or "Mandator" page
			dlgContext.ShowDialog();
		}
		#endregion

		#region ==================== functions ===================================================

		private void OnBenutzerMandantWechselnClick(object sender, EventArgs e)
		{
			SwitchUserAndMandator(false, true);
		}

		/// <summary>
		/// Returns false only when migrating the user data database fails while a mandator is
		/// selected (id above 0); the callers then suppress the save on exit. Otherwise it reloads
		/// every component behind a wait window and reapplies permissions. Application.DoEvents
		/// keeps the wait window painted between the steps.
		/// </summary>
		private bool RefreshDataAfterUserMandantChange()
		{
			// migrate Userdata if needed
			if (UserContext.Instance.CurrentMandatorId > 0)
				if (!DBMigration.MigrateDatabase(KindOfDB.SHARED_USERDATA))
					return false;
			UpdateWindowTitle();
			// init winfibu mandator
			WinFibuInitMandator();

			using (var waitForm = new DlgWaitWindow())
			{
				waitForm.Show();
				Application.DoEvents();

				// NewPaymentFormRuntime reinit the Caches defined in IsoFilter
				ZalroRix.Shared.GUI.Classes.IsoFilter.Reset();

				// Progress is divided by PCItems.Count + 1, which leaves one step for the
				// permission pass. With 4 components the bar shows 20, 40, 60 and 80, then 100
				// just before SetPermissions.
				int cntDone = 0;
				foreach (IPaymentComponent pc in PCItems)
				{
					cntDone++;
					waitForm.SetWaitText(string.Format(Strings.String41, pc.GetCaption()));
					waitForm.SetProgress(cntDone * 100 / (PCItems.Count + 1));
					pc.ReloadComponent();
					Application.DoEvents();
				}
				cntDone++;
				waitForm.SetWaitText(Strings.String42);
				waitForm.SetProgress(cntDone * 100 / (PCItems.Count + 1));
				Application.DoEvents();

				// SetPermissions closes the wait window itself when ACCOUNTS ends up selected,
				// before it calls SwitchPanel.
				SetPermissions(waitForm);

				Clipboard.Clear();
				waitForm.Close();
			}
			return true;
		}

		/// <summary>
		/// Builds the UI for the chosen button. WINFIBU and WINFAKTURA start external programs
		/// instead and set foundPC to the current component, so the menus and toolbar of the
		/// component already shown are rebuilt and its key is fired as switched; if no component is
		/// current yet, the WINFIBU or WINFAKTURA button itself is passed on. With e null the bar's
		/// current selection is used. The SuspendLayout here is matched by the ResumeLayout in
		/// SetMenuAndToolbar.
		/// </summary>
		public void SwitchPanel(NavigateBarButtonEventArgs e)
		{
			toolStripContainer.SuspendLayout();    // Carefully! Move after logic of Switch-Personentität ???
			IPaymentComponent foundPC = null;
			var buttonToActivate = navigateBar.SelectedButton;
			if (e != null)
			{
				if (e.NavigateBarButton.Key == "WINFIBU")
				{
					menuWinFibuStarten_Click(null, null);
					foundPC = currentPCItem;
				}
				else if (e.NavigateBarButton.Key == "WINFAKTURA")
				{
					WinFakturaStarten();
					foundPC = currentPCItem;
				}
				buttonToActivate = e.NavigateBarButton;
			}
			if (foundPC == null)
			{
				SetMenuAndToolbar(buttonToActivate, true);
				EventCenter.FirePCComponentSwitched(buttonToActivate.Key);
			}
			else
			{
				SetMenuAndToolbar((NavigateBarButton)foundPC.GetNavigateButton(), true);
				EventCenter.FirePCComponentSwitched(((NavigateBarButton)foundPC.GetNavigateButton()).Key);
			}
		}

		/// <summary>
		/// With a null button, only the search tool strip is configured and layout is resumed.
		/// Otherwise the current component's menus are handed back, every component's tool strips
		/// are removed from all four panels, and only the component whose key equals the button's
		/// key keeps a visible view panel. That component becomes currentPCItem and gets its tool
		/// strip, menu items and status strip placed; Activate is called only when
		/// activateComponent is true.
		/// </summary>
		private void SetMenuAndToolbar(NavigateBarButton naviButton, bool activateComponent)
		{
			if (naviButton != null)
			{
				if (currentPCItem != null)
				{
					// Component menus are inserted at index 1, right after the File menu, so the
					// items starting at index 1 belong to the current component until the first
					// item tagged "MainMenuStatic" (the WinFibu menu, which keeps its tag even
					// while hidden). Each item is taken out of the strip before it goes back to the
					// component (Mono's ToolStripItemCollection.Add does not move it as .NET does),
					// or this loop never ends.
					while (menuStrip1.Items[1].Tag == null || menuStrip1.Items[1].Tag.ToString() != "MainMenuStatic")
					{
						ToolStripItem componentMenuItem = menuStrip1.Items[1];
						menuStrip1.Items.RemoveAt(1);
						currentPCItem.RestoreMenuItem(componentMenuItem);
					}
				}
				foreach (IPaymentComponent item in PCItems)
				{
					item.RemoveAllToolStrips(toolStripContainer.TopToolStripPanel);
					item.RemoveAllToolStrips(toolStripContainer.LeftToolStripPanel);
					item.RemoveAllToolStrips(toolStripContainer.RightToolStripPanel);
					item.RemoveAllToolStrips(toolStripContainer.BottomToolStripPanel);

					if (item.GetViewPanel() != null)
						item.GetViewPanel().Visible = naviButton.Key == item.GetNavigateButtonKey();

					if (item.GetViewPanel() != null && item.GetViewPanel().Visible)
					{
						if (activateComponent)
							item.Activate();
						currentPCItem = item;
						if (item.GetToolStrip() != null)
							toolStripContainer.TopToolStripPanel.Controls.Add(item.GetToolStrip());
						// Items are inserted at index 1 from the last to the first, so they end up
						// in the component's own order. For three items A, B and C, C goes in
						// first, then B in front of it, then A, giving File, A, B, C, WinFibu.
						// Each item is taken out of the component's strip first, as .NET's Insert does
						// and Mono's does not.
						for (int idxMenuStripItem = item.GetMenuStripItemCount() - 1; idxMenuStripItem >= 0; idxMenuStripItem--)
						{
							ToolStripItem componentMenuItem = item.GetMenuStripItem(idxMenuStripItem);
							if (componentMenuItem != null)
							{
								componentMenuItem.Owner?.Items.Remove(componentMenuItem);
								menuStrip1.Items.Insert(1, componentMenuItem);
							}
						}
						StatusStrip statusStrip = item.GetStatusStrip();
						if (statusStrip != null)
						{
							// A new renderer built from the navigation bar colors becomes the
							// global ToolStripManager renderer and is used for the status strip,
							// so the status strip follows the current theme.
							ToolStripManager.Renderer = new ToolStripProfessionalRenderer(new CustomProfessionalColors(navigateBar));
							statusStrip.Renderer = ToolStripManager.Renderer;
							toolStripContainer.BottomToolStripPanel.Controls.Add(statusStrip);
						}
					}
				}
			}
			// Runs on every call, with or without a button, after all component strips have been
			// placed in the top panel.
			FulltextSearchToolStripManager.ConfigureSearchToolStrip(toolStripContainer.TopToolStripPanel);
			toolStripContainer.ResumeLayout();
		}

		/// <summary>
		/// The title comes from ProductInformation and is stored in UserContext.MainWindowTitle
		/// without the user part. When a user name is set, the window shows it in brackets: title T
		/// and user U give "T [U]".
		/// </summary>
		private void UpdateWindowTitle()
		{
			UserContext.Instance.MainWindowTitle = ProductInformation.GetMainWindowTitle();
			Text = UserContext.Instance.MainWindowTitle;
			if (!String.IsNullOrEmpty(UserContext.Instance.UserName))
			{
				Text += " [";
				Text += UserContext.Instance.UserName;
				Text += "]";
			}
		}

		/// <summary>
		/// Starts the invoicing program whenever a switch event carries the key WINFAKTURA,
		/// whichever sender fires it.
		/// </summary>
		private void EventCenter_PCComponentSwitched(string key)
		{
			if (key == "WINFAKTURA")
			{
				WinFakturaStarten();
			}
		}
		#endregion

		#region ==================== rights functions ============================================

		private void SetPermissions()
		{
			SetPermissions(null);
		}

		/// <summary>
		/// Maps each component's navigation key to a permission. ACCOUNTS, PAYMENTS, HOUSEHOLD and
		/// EDOCCENTER use mandator user permissions, WINFIBU and WINFAKTURA need the feature plus a
		/// fibu type above 0, BROWSER needs a selected mandator, and any other key stays enabled.
		/// The result enables or disables both the navigation button and the File menu entry named
		/// after the key.
		/// </summary>
		private void SetPermissions(DlgWaitWindow waitwnd)
		{
			bool permGranted_ACCOUNTS = MandatorUserPermission.PermissionGranted(ComponentPermission.Accounts);
			bool permGranted_PAYMENTS = MandatorUserPermission.PermissionGranted(ComponentPermission.Transfers);
			bool permGranted_HOUSEHOLD = MandatorUserPermission.PermissionGranted(ComponentPermission.Budget);
			bool permGranted_EDOCCENTER = MandatorUserPermission.PermissionGranted(ComponentPermission.EDocCenter);
			bool permGranted_WINFIBUbasic = UserContext.Instance.IsEnabled(Feature.Winfibu) && UserContext.Instance.CurrentMandatorFibuType > 0;
			bool isMandatorSelected = UserContext.Instance.CurrentMandatorId > 0;

			// Items[0] is the File menu. ReloadPCComponents names its component entries by
			// navigation key, which is how the lookup below finds them; a component without a menu
			// caption has no entry, and the lookup then gives null.
			ToolStripMenuItem menuMain = (ToolStripMenuItem)menuStrip1.Items[0];
			foreach (IPaymentComponent pcItem in PCItems)
			{
				NavigateBarButton naviButton = (NavigateBarButton)pcItem.GetNavigateButton();
				ToolStripItem dmMenuItem = menuMain.DropDownItems[pcItem.GetNavigateButtonKey()];
				bool permGranted = true;
				switch (pcItem.GetNavigateButtonKey())
				{
					case "ACCOUNTS":
						permGranted = permGranted_ACCOUNTS;
						break;
					case "PAYMENTS":
						permGranted = permGranted_PAYMENTS;
						break;
					case "HOUSEHOLD":
						permGranted = permGranted_HOUSEHOLD;
						break;
					case "EDOCCENTER":
						permGranted = permGranted_EDOCCENTER;
						break;
					case "WINFIBU":
						permGranted = permGranted_WINFIBUbasic;
						break;
					case "WINFAKTURA":
						permGranted = permGranted_WINFIBUbasic;
						break;
					case "BROWSER":
						// Wenn ein Mandant, dann ist der Browser aktiv, sonst nicht
						permGranted = isMandatorSelected;
						break;
					default:
						break;
				}
				if (naviButton != null)
				{
					naviButton.Enabled = permGranted;
				}
				if (dmMenuItem != null)
				{
					dmMenuItem.Enabled = permGranted;
				}
			}
			// When no button is selected, nothing is switched. If the selected button is disabled,
			// the first enabled button takes its place; if every button is disabled, the disabled
			// selection is kept, and SwitchPanel then rebuilds the UI for whatever is selected.
			if (navigateBar.SelectedButton != null)
			{
				if (!navigateBar.SelectedButton.Enabled)
				{
					foreach (NavigateBarButton button in navigateBar.NavigateBarButtons)
					{
						if (button.Enabled)
						{
							navigateBar.SelectedButton = button;
							break;
						}
					}
				}
				if (waitwnd != null && navigateBar.SelectedButton.Key == "ACCOUNTS")
				{
					waitwnd.Close();
				}
				SwitchPanel(new NavigateBarButtonEventArgs(navigateBar.SelectedButton));
			}
		}

		/// <summary>
		/// Ticks the language entry whose Tag, "1" to "4" as set in InitializeComponent, equals the
		/// text of the current language value's hash code.
		/// </summary>
		private void spracheToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
		{
			foreach (ToolStripMenuItem lang in spracheToolStripMenuItem.DropDownItems)
			{
				lang.Checked = lang.Tag.ToString() == UserContext.Instance.Language.GetHashCode().ToString();
			}
		}

		/// <summary>
		/// A Tag that does not parse does nothing. The thread UI culture is set first so that the
		/// resource lookups and the components reloaded below pick up the new language; then the
		/// choice is saved to the XML config and to the user context. Menu texts are reset by
		/// reflection, the components are rebuilt, and permissions, the WinFibu language, listeners
		/// and the title are updated.
		/// </summary>
		private void spracheClicked(object sender, EventArgs e)
		{
			int lang;
			if (int.TryParse(((ToolStripMenuItem)sender).Tag.ToString(), out lang))
			{
				((Constants.UserLanguage)lang).SetCurrentThreadUICulture();

				ZalroRix.Shared.Core.Utilities.WriteProfileString("Options", "Language", lang.ToString(), UserContext.Instance.XmlConfig);
				UserContext.Instance.Language = (Constants.UserLanguage)Enum.ToObject(typeof(Constants.UserLanguage), lang);

				// In Menüs und in Dialogformularen direkt eingebettete Ressourcen mit Laufzeitinstanzen aktualisieren => 
				ResourceManager resources = new ResourceManager(typeof(MainForm));
				ResetObject(this, resources);
				ReloadPCComponents();
				SelectDefaultPCComponent();
				SetPermissions();
				EnableDisablePcComponents();
				WinFibu.WFSetLanguage();
				EventCenter.FireLanguageChanged();
				UpdateWindowTitle();
				new ValnerelFinancialBusinessFunctions().UnloadValnerel();

				NovaCloudManager.Configure(this, menuStrip1, favoriteToolStripMenuItem, cloudToolStripMenuItem);
			}
		}

		/// <summary>
		/// PaymentComponents neu einlesen.
		/// Wird aufgerufen wenn aktuell Mandant oder Benutzer geändert werden oder manuell in der Konfiguration 
		/// (Personen, Konten, Vorlagen, Feld-Enum-Vorlagen oder Ersetzungen)
		/// </summary>
		private void ReloadPCComponents()
		{
			// Listeners are told before anything is torn down. The old component menus, toolbars,
			// File menu entries, view panels, buttons and components are removed and disposed
			// before AssemblyLoader loads fresh instances.
			EventCenter.FireReloadPCComponents();

			RemovePCMenues();
			RemovePCToolbars();

			// nach dem Separator alle DM-Menüs entfernen
			ToolStripItem firstItem = menuFile.DropDownItems[0];
			while (firstItem.GetType() != typeof(ToolStripSeparator))
			{
				menuFile.DropDownItems.Remove(firstItem);
				firstItem.Dispose();
				firstItem = menuFile.DropDownItems[0];
			}
			RemovePCItems();
			currentPCItem = null;

			// extend search-dir for assemblies to all sub-directories
			AssemblyLoader assemblyLoader = new AssemblyLoader(PayMaker32Tools.SellazaWinFibuInstalled());
			assemblyLoader.AssemblyLoadProgressChanged += new AssemblyLoadProgressChangedHandler(AssemblyLoaderProgress);
			assemblyLoader.LoadAssemblies("PC*.dll", "IPaymentComponent", PCItems, new object[] { navigateBar });
			foreach (IPaymentComponent pcItem in PCItems)
			{
				// Product id 11 keeps the QRINVOICE and BUDGET components off the bar and panels.
				// WINFIBU and WINFAKTURA stay off unless the feature is on and the accounting
				// software is installed. Components kept off remain in PCItems and still get
				// ReloadComponent below.
				if (UserContext.Instance.ProductId == 11L)
				{
					string navKey = ((NavigateBarButton)pcItem.GetNavigateButton()).Key;
					if (navKey == "QRINVOICE" ||
						navKey == "BUDGET")
					{
						continue;
					}
				}
				if ((((NavigateBarButton)pcItem.GetNavigateButton()).Key == "WINFIBU")
					|| (((NavigateBarButton)pcItem.GetNavigateButton()).Key == "WINFAKTURA"))
				{
					if (!UserContext.Instance.IsEnabled(Feature.Winfibu) || !PayMaker32Tools.SellazaWinFibuInstalled())
						continue;
				}

				((NavigateBarButton)pcItem.GetNavigateButton()).OnNavigateBarButtonSelected += new NavigateBarButton.OnNavigateBarButtonSelectedEventHandler(OnPCSwitch);
				pcItem.PaymentComponentSignalHandler += new PaymentComponentSignalHandler(OnPaymentComponentSignal);

				navigateBar.NavigateBarButtons.Add((NavigateBarButton)pcItem.GetNavigateButton());
				navigateBar.NavigateBarDisplayedButtonCount += 1; // muss vor AddButton stehen, wird dort ausgewertet
				navigateBar.DisplayedButtonCount++;
				mainPanel.Controls.Add(pcItem.GetViewPanel());

				pcItem.GetViewPanel().Dock = DockStyle.Fill;

				if (pcItem.GetMenuCaption() != null)
				{
					// Each File menu entry is named by the navigation key, which OnDMItem_Click
					// and SetPermissions rely on. It is inserted just before toolStripSeparator1,
					// so the removal loop above finds it on the next reload.
					ToolStripMenuItem dmItem = new ToolStripMenuItem(pcItem.GetMenuCaption());
					dmItem.Click += new EventHandler(OnDMItem_Click);
					dmItem.Name = pcItem.GetNavigateButtonKey();
					dmItem.Image = pcItem.GetNavigateButtonImage();
					menuFile.DropDownItems.Insert(menuFile.DropDownItems.IndexOf(toolStripSeparator1), dmItem);
				}
			}
			// Every loaded component, including those kept off the bar, loads its data only after
			// the bar and panels are filled.
			foreach (object pcItem in PCItems)
			{
				((IPaymentComponent)pcItem).ReloadComponent();
			}
			// Unsubscribing with a new delegate instance works because delegate removal compares
			// target and method.
			assemblyLoader.AssemblyLoadProgressChanged -= new AssemblyLoadProgressChangedHandler(AssemblyLoaderProgress);
		}

		/// <summary>
		/// Resets texts by reflection over every instance field of obj, whether public or not. Only
		/// fields whose declared type is exactly one of the six listed types are touched;
		/// subclasses are not. The resource key is the field name plus ".Text", so the field
		/// menuFile reads "menuFile.Text".
		/// </summary>
		private void ResetObject(object obj, ResourceManager resources)
		{
			FieldInfo[] components = obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			foreach (FieldInfo component in components)
			{
				if (typeof(ToolStripMenuItem) == component.FieldType)
				{
					((ToolStripMenuItem)component.GetValue(obj)).Text = resources.GetString(component.Name + ".Text");
				}
				else if (typeof(Label) == component.FieldType)
				{
					((Label)component.GetValue(obj)).Text = resources.GetString(component.Name + ".Text");
				}
				else if (typeof(Button) == component.FieldType)
				{
					((Button)component.GetValue(obj)).Text = resources.GetString(component.Name + ".Text");
				}
				else if (typeof(RadioButton) == component.FieldType)
				{
					((RadioButton)component.GetValue(obj)).Text = resources.GetString(component.Name + ".Text");
				}
				else if (typeof(GlassButton) == component.FieldType)
				{
					((GlassButton)component.GetValue(obj)).Text = resources.GetString(component.Name + ".Text");
				}
				else if (typeof(TreeNode) == component.FieldType)
				{
					((TreeNode)component.GetValue(obj)).Text = resources.GetString(component.Name + ".Text");
				}
			}
		}

		/// <summary>
		/// Removes and disposes everything between the File menu and the first item tagged
		/// MainMenuStatic. Unlike SetMenuAndToolbar it does not hand the items back to the
		/// component, since the components are disposed right after. It runs only when a component
		/// is current, because otherwise no component items are in the strip.
		/// </summary>
		private void RemovePCMenues()
		{
			if (currentPCItem != null)
			{
				while (menuStrip1.Items[1].Tag == null || menuStrip1.Items[1].Tag.ToString() != "MainMenuStatic")
				{
					ToolStripItem item = menuStrip1.Items[1];
					menuStrip1.Items.RemoveAt(1);
					item.Dispose();
				}
			}
		}

		private void RemovePCToolbars()
		{
			DisposeControlCollection(toolStripContainer.TopToolStripPanel.Controls);
			DisposeControlCollection(toolStripContainer.LeftToolStripPanel.Controls);
			DisposeControlCollection(toolStripContainer.RightToolStripPanel.Controls);
			DisposeControlCollection(toolStripContainer.BottomToolStripPanel.Controls);
		}

		/// <summary>
		/// Disposes each control in the collection and then clears the collection, leaving the
		/// panel empty.
		/// </summary>
		private void DisposeControlCollection(Control.ControlCollection coll)
		{
			foreach (Control ctrl in coll)
				ctrl.Dispose();
			coll.Clear();
		}

		/// <summary>
		/// Empties the main panel and the top tool strip panel, and removes buttons from the bar
		/// from the last index down while unhooking OnPCSwitch. It then clears the button list,
		/// disposes each component and empties PCItems.
		/// </summary>
		private void RemovePCItems()
		{
			while (mainPanel.Controls.Count > 0)
			{
				mainPanel.Controls.RemoveAt(0);
			}

			// Entfernt alle ToolStrips besser ???
			while (toolStripContainer.TopToolStripPanel.Controls.Count > 0)
			{
				toolStripContainer.TopToolStripPanel.Controls.RemoveAt(0);
			}

			for (int idx = navigateBar.NavigateBarButtons.Count; idx > 0;)
			{
				idx--;

				navigateBar.RemoveButton(idx);
				NavigateBarButton bar = navigateBar.NavigateBarButtons[idx];
				if (bar != null)
					bar.OnNavigateBarButtonSelected -= new NavigateBarButton.OnNavigateBarButtonSelectedEventHandler(OnPCSwitch);
			}

			while (navigateBar.NavigateBarButtons.Count > 0)
			{
				navigateBar.NavigateBarButtons.RemoveAt(0);
			}

			foreach (IPaymentComponent pcItem in PCItems)
			{
				DisposePCItem(pcItem);
			}
			PCItems.RemoveRange(0, PCItems.Count);

			currentPCItem = null;
		}

		/// <summary>
		/// Unhooks the signal handler and disposes the component. Any exception, including a failed
		/// cast when a component does not implement IDisposable, is logged as a warning, so the
		/// remaining components are still disposed.
		/// </summary>
		private void DisposePCItem(IPaymentComponent pcItem)
		{
			try
			{
				pcItem.PaymentComponentSignalHandler -= new PaymentComponentSignalHandler(OnPaymentComponentSignal);
				((IDisposable)pcItem).Dispose();
			}
			catch (Exception ex)
			{
				LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.User,
					"Disposing failed for:" + (pcItem != null ? pcItem.GetType().ToString() : "null"), ex);
			}
		}

		/// <summary>
		/// Manual toggle: the panel and its splitter flip together, and the log viewer is attached
		/// as a log sink only while the panel is visible.
		/// </summary>
		private void logViewerToolStripMenuItem_Click(object sender, EventArgs e)
		{
			mtSplitter2.Visible = !mtSplitter2.Visible;
			logPanel.Visible = !logPanel.Visible;
			if (logPanel.Visible)
			{
				LogManager.Instance.AddLogSink(logViewerUser.WriteLog);
			}
			else
			{
				LogManager.Instance.RemoveSink(logViewerUser.WriteLog);
			}
		}

		private delegate void ShowUserLogViewerDelegate();
		/// <summary>
		/// Marshals to the UI thread with Invoke when needed, so callers on any thread can use it.
		/// It remembers the previous visibility, clears old entries and attaches the viewer as a
		/// sink.
		/// </summary>
		private void ShowUserLogViewer()
		{
			if (mtSplitter2.InvokeRequired)
			{
				var method = new ShowUserLogViewerDelegate(ShowUserLogViewer);
				mtSplitter2.Invoke(method);
				return;
			}
			logPanelWasVisible = logPanel.Visible;
			if (!logPanel.Visible)
			{
				mtSplitter2.Visible = true;
				logPanel.Visible = true;
			}
			logViewerUser.ClearLogs();
			LogManager.Instance.AddLogSink(logViewerUser.WriteLog);
		}

		private delegate void HideUserLogViewerDelegate();
		/// <summary>
		/// Detaches the sink and hides the panel only if ShowUserLogViewer opened it; a panel the
		/// user had opened stays visible.
		/// </summary>
		private void HideUserLogViewer()
		{
			if (mtSplitter2.InvokeRequired)
			{
				var method = new HideUserLogViewerDelegate(HideUserLogViewer);
				mtSplitter2.Invoke(method);
				return;
			}
			LogManager.Instance.RemoveSink(logViewerUser.WriteLog);
			if (!logPanelWasVisible && logPanel.Visible)
			{
				mtSplitter2.Visible = false;
				logPanel.Visible = false;
			}
		}

		/// <summary>
		/// Used with BeginInvoke in the accounting open handler to call OnAktuellerBenutzerClick
		/// later.
		/// </summary>
		private delegate void ShowUserInfoDelegate(object s, EventArgs e);

		/// <summary>
		/// Syncs the log viewer check mark. The bank holiday entry is shown only when the Aba
		/// feature is on and the PAYMENTS component is available with its button enabled.
		/// </summary>
		private void MainMenuEXTRAS_DropDownOpening(object sender, EventArgs e)
		{
			menuItemLogViewer.Checked = logPanel.Visible;

			bankfeiertageToolStripMenuItem.Visible = UserContext.Instance.IsEnabled(Feature.Aba) && EventCenter.FireIsPaymentComponentAvailable("PAYMENTS");
		}

		/// <summary>
		/// When the about dialog reports a change, components are reloaded, permissions are
		/// reapplied and the license is checked again. The title is refreshed in every case.
		/// </summary>
		private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (DlgAbout.Display(this))
			{
				ReloadPCComponents();
				SetPermissions();
				CheckLicense();
			}
			UpdateWindowTitle();
		}

		private void bankfeiertageToolStripMenuItem_Click(object sender, EventArgs e)
		{
			using (DlgBankHolidays dlg = new DlgBankHolidays())
			{
				dlg.ShowDialog();
			}
		}

		/// <summary>
		/// Maps a DayOfWeek value to a localized name: 1 to 6 are Monday to Saturday, while 0
		/// (Sunday) and any other value fall to the default string.
		/// </summary>
		public string Wochentag(int wochenTag)
		{
			switch (wochenTag)
			{
				case 1:
					return Strings.String30;
				case 2:
					return Strings.String31;
				case 3:
					return Strings.String32;
				case 4:
					return Strings.String33;
				case 5:
					return Strings.String34;
				case 6:
					return Strings.String35;
				default:
					return Strings.String29;
			}
		}

		/// <summary>
		/// Shows a hint listing the bank holidays from today through seven days ahead, and returns
		/// true only if it showed one. It returns false without showing anything when the hint is
		/// hidden, the Aba feature is off, PAYMENTS is unavailable, or no holiday in range
		/// qualifies. Only days off are listed unless the Holidays InfoMessageAll setting is on.
		/// </summary>
		public bool ShowFeiertage()
		{
			if (GlobalSettings.GetProfileBool("MsgBoxCheck", "HideHolidays", false) == true)	// Hint ausgeblendet
			{
				return false;
			}

			if (!UserContext.Instance.IsEnabled(Feature.Aba))
			{
				return false;
			}

			if (!EventCenter.FireIsPaymentComponentAvailable("PAYMENTS"))
			{
				return false;
			}

			bool showFeiertageAll = GlobalSettings.GetProfileBool("Holidays", 
				"InfoMessageAll", false).Value;
			string feiertage = string.Empty;
			string feiertag = string.Empty;
			DateTime from = DateTime.Today;
			DateTime until = from.AddDays(7);
			int tt;

			// Covers the current year, and the next year too only when the seven-day window
			// crosses into it. The first pass uses from.Year; if until.Year is the same it stops
			// there, otherwise a second pass uses until.Year and then stops.
			for (tt = from.Year; true; tt = until.Year)
			{
				BankHolidays holidays = new BankHolidays(tt);

				holidays.UpdateDayOffFromGlobalSettings();

				for (int zz = 0; zz < holidays.Count; zz++)
				{
					BankHoliday holiday = (BankHoliday)holidays[zz];
					if (((from <= holiday.Date) && (until >= holiday.Date)) == true)	// innerhalb einer Woche
					{
						if (showFeiertageAll || holiday.DayOff)
						{
							// Each line reads "name (weekday, short date)" and is followed by a
							// newline.
							feiertag = String.Format("{0} ({1}, {2})", holiday.Name, Wochentag((int)holiday.Date.DayOfWeek),
								holiday.Date.ToShortDateString());
							feiertage += feiertag;
							feiertage += "\n";
						}
					}
				}
				if (tt == until.Year)	// restliche Feiertage bis zum nächsten Jahreswechsel sind uninteressant
				{
					break;
				}
				tt = until.Year;
			}

			if (feiertage.Length > 0)
			{
				feiertag = Strings.String36;
				feiertag += feiertage;
				// Shown under the key HideHolidays, the same key name checked at the start of this
				// method.
				new MsgBoxCheck().Show("HideHolidays", DialogResult.No, Strings.String9, feiertag,
					Strings.String10, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Runs when the window is first shown. The splash is closed, online transactions are
		/// allowed and the license is checked if enabled. The holiday hint is skipped when the
		/// mandator may see balances, has no accounts and the ACCOUNTS panel is showing, and also
		/// when the form has been disposed meanwhile.
		/// </summary>
		private void MainForm_Shown(object sender, EventArgs e)
		{
			LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Verbose, LogManager.LogType.User, "Start MainForm_Shown");
			splash.CloseSplashScreen();

            UserContext.Instance.OnlineTransactionsAllowed = true;

			if( UserContext.Instance.LicenseCheckEnabled)
				CheckLicense();

			EventCenter.FireMainFormOpened(MainPanel.Size);

			bool accountNoData = false;
			if (UserContext.Instance.CurrentMandatorId > 0)
			{
				if (MandatorUserPermission.PermissionGranted(ComponentPermission.Balances))
				{
					AccountCollection collAccounts = Account.GetCollection(KindOfDB.SHARED_USERDATA);
					if (collAccounts == null || collAccounts.Count == 0)
					{
						IPaymentComponent PCAccounts = FindPaymentComponentByNavigateButtonKey("ACCOUNTS");
						if (PCAccounts != null && (PCAccounts.GetViewPanel() != null && PCAccounts.GetViewPanel().Visible))
						{
							accountNoData = true;
						}
					}
				}
			}
			if (!accountNoData)
			{
				if (!IsDisposed)
				{
				ShowFeiertage();
				}
			}

			GenerateStandingOrderManager.GeneratwelleTrosFromStandingOrders(this);

			LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Verbose, LogManager.LogType.User, "End MainForm_Shown");

			// Testing V5 #63184: The Welcome popup is also some kind of an promotion.
			// Therefore it should be only displayed, when no expensive update prompt and no InAppPromotion prompt will be shown
			DlgWelcomeV5.ShowIfNeverShownBefore();

			DlgWelcomeV5Promotion.ShowPopup();

			DlgWelcomeV5Generic.ShowPopup();
		}

		/// <summary>
		/// After confirmation, writes a null key with an empty value to the MsgBoxCheck section,
		/// which is the section ShowFeiertage reads its HideHolidays flag from.
		/// </summary>
		private void verborgeneHinweistexteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show(Strings.String11, Strings.String12,
				MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				GlobalSettings.WriteProfileString("MsgBoxCheck", null, String.Empty);
			}
		}
		#endregion

		#region ==================== Programmende ================================================
		/// <summary>
		/// Returns true when there is no process, when it has exited, or when CloseMainWindow
		/// succeeded; it only asks the process to close and does not wait. An
		/// InvalidOperationException is logged and the result stays true.
		/// </summary>
		private bool CloseSubProcess(Process process, string internalFailMsg)
		{
			bool result = true;
			if ((process != null) && (process.HasExited == false))
			{
				try
				{
					result = process.CloseMainWindow();
				}
				catch (System.InvalidOperationException ex)
				{
					ZalroRix.Shared.Core.Utilities.LogException(internalFailMsg, ex);
				}
			}
			return result;
		}

		/// <summary>
		/// The closing path runs twice when the backup is automatic. The first pass starts the save
		/// and cancels; the save completion sets nowYouCanTerminate and calls Close; the second
		/// pass asks the components again and then only runs CleanUp. Any component returning false
		/// from ApplicationCloseSignal cancels the close, and SuppressSafeOnExit skips the backup
		/// step.
		/// </summary>
		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (forceShutdown)
			{
				return;
			}

			foreach (object pcItem in PCItems)
			{
				if (((IPaymentComponent)pcItem).ApplicationCloseSignal() == false)
				{
					e.Cancel = true;
					return;
				}
			}
			CloseSubProcess(winFibuProcess, "Could not stop SELLAZA.WinFIBU-Process");
			CloseSubProcess(winFaktProcess, "Could not stop SELLAZA.WinFakt-Process");

			// Warum bricht das Programm nicht sofort ab??? Warum nochmal OnFormClosing
			if (nowYouCanTerminate)
			{
				CleanUp();
			}
			else
			{
				// Only this first pass removes the handlers added in OnLoad and in the
				// constructor; the pass after an automatic backup skips this branch.
				EventCenter.ChangeLogViewerVisible -= new EventCenter.ChangeLogViewerVisibleHandler(OnChangeLogViewerVisible);
				EventCenter.TransferStarted -= new EventCenter.TransferStartedHandler(OnTransferStarted);
				EventCenter.TransferStopped -= new EventCenter.TransferStoppedHandler(OnTransferStopped);
				EventCenter.FocusOnBalances -= new EventCenter.FocusOnBalancesHandler(EventCenter_FocusOnBalances);
				EventCenter.FocusOnStatements -= EventCenter_FocusOnStatements;
				EventCenter.LoginLogoutFromWinFibu -= EventCenter_LoginLogoutFromWinFibu;

				if (UserContext.Instance.SuppressSafeOnExit == false)
				{
					CreateBackupOnExit createBackupOnExit = GlobalSettings.GetCreateBackupOnExit(null);
					if (createBackupOnExit != CreateBackupOnExit.NoBackup)
					{
						using (DlgSaveData dlg = new DlgSaveData(true, this))
						{
							if (createBackupOnExit == CreateBackupOnExit.BackupAskOnExit)
							{
								if (dlg.ShowDialog(this) == DialogResult.Cancel)
								{
									e.Cancel = true;
									return;
								}
							}
							else
							{
								// 3 * 1024 * 1024 * 1024 = 3,221,225,472 bytes, that is 3 GiB. A
								// low-space warning is shown, but the backup still starts.
								long minimumAvailableDiskSpace = 3L * 1024 * 1024 * 1024;
								if (ZalroRix.Shared.Core.Utilities.TryCheckIsFreeDiskSpaceTooLowWithin3Seconds(dlg.FinalSavePath, minimumAvailableDiskSpace))
								{
									MessageBox.Show(this,
										String.Format(Strings.LowDiskSpaceMessage, dlg.FinalSavePath),
										Strings.LowDiskSpace,
										MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
								// The save runs asynchronously. The close is cancelled now and
								// repeated from DlgSaveData_SaveCompleted, whatever the save
								// result.
								dlg.SaveCompleted += new SaveCompletedHandler(DlgSaveData_SaveCompleted);
								dlg.CreateSave(false);
								e.Cancel = true;
								return;
							}
						}
					}
				}
				CleanUp();
			}
		}

		/// <summary>
		/// Stops the pen helper, unloads VALNEREL, fires the shutdown event, empties the temp
		/// folder and disposes the lock manager, in that order.
		/// </summary>
		private void CleanUp()
		{
			StopPen();

			new ValnerelFinancialBusinessFunctions().UnloadValnerel();

			// Listeners get the shutdown event after VALNEREL is unloaded and before the temp folder is
			// emptied.
			EventCenter.FireApplicationShutDown();

			ZalroRix.Shared.Core.Utilities.EmptyFolder(new DirectoryInfo(UserContext.Instance.TempDataPath));

			if (UserContext.Instance != null && UserContext.Instance.LockManager != null)
				UserContext.Instance.LockManager.Dispose();
		}

		/// <summary>
		/// Acts only when CCPen200.ini exists in the Windows directory. It starts the program named
		/// by StartAtEntry in the StartOptions section with the argument /Quit and does not wait
		/// for it. Any failure is logged as a warning, and shutdown goes on.
		/// </summary>
		private void StopPen()
		{
			try
			{
				string path = Environment.GetEnvironmentVariable("windir");
				path = System.IO.Path.Combine(path, "CCPen200.ini");
				if (!System.IO.File.Exists(path))
				{
					return;
				}
				Process proc = new System.Diagnostics.Process();
				proc.StartInfo.FileName = Kernel32.GetPrivateProfileString("StartOptions", "StartAtEntry", path);
				proc.StartInfo.Arguments = "/Quit";
				proc.Start();
			}
			catch (Exception ex)
			{
				LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.User, Strings.StopPenFailed, ex);
			}
		}

		/// <summary>
		/// Called when the save on exit finishes, whether it succeeded or not.
		/// </summary>
		private void DlgSaveData_SaveCompleted(bool saveSucceeded)
		{
			nowYouCanTerminate = true;
			Close();
		}

		private void OnLogClick(object sender, EventArgs e)
		{
			DlgLog dlg = new DlgLog(Path.Combine(UserContext.Instance.RootDataPath, "Support"));
			dlg.ShowDialog(this);
		}

		private void datenbestandSichernToolStripMenuItem_Click(object sender, EventArgs e)
		{
			DlgSaveData dlgSaveData = new DlgSaveData(false, this);
			dlgSaveData.ShowDialog(this);
		}

		private void OnHelpClicked(object sender, EventArgs e)
		{
			OnlineFAQManager.ShowFAQ(this);
		}

		/// <summary>
		/// Takes the exclusive database lock, retrying for one second; without the lock nothing
		/// happens. All database connections and the accounting link are closed before the restore
		/// dialog opens. After a successful restore the user data database is migrated and the
		/// Access databases may be compacted after asking; in every case except a failed migration,
		/// the user must then log in again.
		/// </summary>
		private void datenbestandWiederherstellenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var restoreLockArea = new ExclusiveDBLockArea();
			using (var lck = UserContext.Instance.LockManager.LockWithRetry(this, TimeSpan.FromSeconds(1), restoreLockArea))
			{
				if (lck == null)
					return;

				DalDBManager.CloseAllConnections();

				// should be closed first in order to avoid access-denied situtation
				WinFibu.WFDeinit();

				DialogResult result;
				using (DlgRestoreData dlg = new DlgRestoreData())
				{
					result = dlg.ShowDialog(this);
				}
				if (result == DialogResult.OK)
				{
					// NOTE: there is a 2nd MigratePmUserDataDB for MenuItem "datenübernahme" which uses this methode
					if (!MigratePmUserDataDB(true))
					{
						return;
					}

					// The compact question is handed to TryCompactAllAccessDB as a delegate rather
					// than asked here.
					Func<bool> compactDbPrompter = () => 
						(MessageBox.Show(
							this,
							Strings.AccessDbShouldCompactQuestion,
							Strings.AccessDb,
							MessageBoxButtons.YesNo, MessageBoxIcon.Question)) == DialogResult.Yes;

					AccessDatabaseHelper.TryCompactAllAccessDB(UserContext.Instance.UserDataPath, compactDbPrompter);
				}
				// At this time the newly fetched Backup should be completely included from the AppPath
				// If no Restore occured it's no problem to restore settings from given path in any case
				SwitchUserAndMandator(true, false);
			}
		}

		/// <summary>
		/// Ensures the database files exist and migrates SHARED_USERDATA. A false result, or any
		/// exception (which is logged and shown), sets forceShutdown and closes the form, so backup
		/// and CleanUp are skipped. During a restore, EnsureDatabaseFiles is told that no login
		/// prompt is expected.
		/// </summary>
		private bool MigratePmUserDataDB(bool isRestore)
		{
			bool status;
			try
			{
				bool pmMigrated;
				// if is Restore only prompt when user is already logged in

				bool loginPromptExpected = !isRestore;

				if (DatabaseEnvironment.EnsureDatabaseFiles(out pmMigrated, loginPromptExpected, null))
				{
					status = DBMigration.MigrateDatabase(KindOfDB.SHARED_USERDATA);
				}
				else
					status = false;
			}
			catch (Exception ex)
			{
				GuiUtilities.LogAndShowException(Strings.MigrationPmUserDataFailed, ex, logLevel: LogManager.LogLevel.Error);
				status = false;
			}
			if (!status)
			{
				forceShutdown = true;
				Close();
			}
			return status;
		}

		/// <summary>
		/// F8 opens a new transfer in PAYMENTS, selecting its button first if needed, unless that
		/// button is disabled; the key still goes on to the base handler. F1 opens the online FAQ
		/// and is marked as handled.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.F8)
			{
				foreach (IPaymentComponent pcItem in this.PCItems)
				{
					if (pcItem.GetNavigateButtonKey() == "PAYMENTS")
					{
						NavigateBarButton navButton = (NavigateBarButton)pcItem.GetNavigateButton();
						if (!navButton.Enabled) 
						{
							break;
						}
						if (!navButton.IsSelected) 
						{
							navButton.PerformClick();
						}
						pcItem.ProcessCommand(PaymentComponentCommandType.CreateTransferScreen);
						break;
					}
				}
			}
			else if (keyData == Keys.F1)
			{
				OnlineFAQManager.ShowFAQ(this);
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
		#endregion

		#region ==================== winfibu =====================================================

		private void infoÜberBuchhaltungToolStripMenuItem_Click(object sender, EventArgs e)
		{
			OnAktuellerBenutzerClick(null, new EventArgs());
		}

		/// <summary>
		/// Does anything only when a kernel is loaded. Each failed WFInit asks the user: No tries
		/// again, while Yes stops and turns AutoOpen off. On success the language is set, the user
		/// information dialog is queued through BeginInvoke so it opens after this handler returns,
		/// and AutoOpen is turned on.
		/// </summary>
		private void buchhaltungÖffnenverknüpfenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (UserContext.Instance.WinFibuKernel == IntPtr.Zero)
				return;

			WinFibu.WFDeinit();

			do
			{
				if (WinFibu.WFInit(this, false, false))
				{
					WinFibu.WFSetLanguage();
					BeginInvoke(new ShowUserInfoDelegate(OnAktuellerBenutzerClick), new object[] { null, new EventArgs() });
					Settings.WriteProfileBool("WinFibu", "AutoOpen", true);
					return;
				}
			}
			while (MessageBox.Show(Strings.String15, Strings.String16, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes);
			Settings.WriteProfileBool("WinFibu", "AutoOpen", false);
		}

		/// <summary>
		/// The four accounting views are enabled only while WinFibuJob is above 0;
		/// WinFibuInitMandator resets it to 0.
		/// </summary>
		private void winFibuMenu_DropDownOpening(object sender, EventArgs e)
		{
			ToolStripDropDownItem ddItem = (ToolStripDropDownItem)sender;
			ddItem.DropDownItems["menuWinFibuInfo"].Enabled = (UserContext.Instance.WinFibuJob > 0);
			ddItem.DropDownItems["menuWinFibuJournal"].Enabled = (UserContext.Instance.WinFibuJob > 0);
			ddItem.DropDownItems["menuWinFibuKontoblaetter"].Enabled = (UserContext.Instance.WinFibuJob > 0);
			ddItem.DropDownItems["menuWinFibuKontenplan"].Enabled = (UserContext.Instance.WinFibuJob > 0);
		}

		private void menuWinFibuJournal_Click(object sender, EventArgs e)
		{
			WinFibu.WFShowJournal(this);
		}

		private void menuWinFibuKontenplan_Click(object sender, EventArgs e)
		{
			WinFibu.WFShowKontenplan(this);
		}

		private void menuWinFibuKontoblaetter_Click(object sender, EventArgs e)
		{
			WinFibu.WFShowAccounts(this);
		}

		/// <summary>
		/// Saves the environment and unloads VALNEREL before starting the external accounting
		/// program. The process is stored only when none is stored or the stored one has exited, so
		/// that FormClosing can close it. An ApplicationException from the start is shown as a
		/// warning.
		/// </summary>
		private void menuWinFibuStarten_Click(object sender, EventArgs e)
		{
			try
			{ 
				// Buchhaltung starten
				new SellazaPayMakerEnvironment().SaveEnvironment();
				new ValnerelFinancialBusinessFunctions().UnloadValnerel();
				Process proc = WinFibu.WFStartWinFibu();

				if ((proc != null) && (proc.HasExited == false))
				{
					if ((winFibuProcess == null) || (winFibuProcess.HasExited)) // Winfibu kann sowohl vom C# Doc mit SellazaWinFibu.Init als auch von WinFibu.WFInit gestartet werden
						winFibuProcess = proc;	// SELLAZA.DocMng hat kein eigenes FibuWindow. Die DM vorhandene Methode DeInit ausgeführt werden kann.
				}
			}
			catch (ApplicationException applicationException)
			{
				MessageBox.Show(applicationException.Message, Strings.String16, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Follows the same flow as the accounting start, preceded by the country field migration
		/// for the invoicing database, and keeps the process in winFaktProcess.
		/// </summary>
		private void WinFakturaStarten()
		{
			try
			{
				WinFakturaDBMigration.MigrateCountryFieldCH(this); 
				new SellazaPayMakerEnvironment().SaveEnvironment();
				new ValnerelFinancialBusinessFunctions().UnloadValnerel();
				Process proc = WinFibu.WFStartWinFaktura();

				if ((proc != null) && (proc.HasExited == false))
				{
					if ((winFaktProcess == null) || (winFaktProcess.HasExited)) // Winfibu kann sowohl vom C# Doc mit SellazaWinFibu.Init als auch von WinFibu.WFInit gestartet werden
						winFaktProcess = proc;	// SELLAZA.DocMng hat kein eigenes FibuWindow. Die DM vorhandene Methode DeInit ausgeführt werden kann.
				}
			}
			catch (ApplicationException applicationException)
			{
				MessageBox.Show(applicationException.Message, Strings.String43, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		#endregion

		#region ==================== import ======================================================
		/// <summary>
		/// Lets the user pick an import source. A 1.6 data folder or a V6 data folder ends, when
		/// the import succeeds, in a forced re-login through SwitchUserAndMandator. A V5 zip file
		/// returns without that and may open the new contract dialog instead. The V5 and V6 imports
		/// run under the exclusive database lock and return silently when the lock cannot be taken.
		/// </summary>
		private void datenübernahmeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			bool status = false;

			// flag to indicate if we need to switch the user and mandator firstly
			bool needToSwitchUserAndMandator = false;

			using (DlgImportDataSwitch dlgSwitchImportProduct = new DlgImportDataSwitch(false, true, false, false, true))
			{
				if (dlgSwitchImportProduct.ShowDialog() == DialogResult.Cancel)
					return;

				switch (dlgSwitchImportProduct.SelectedDataImportType)
				{
					case DlgImportDataSwitch.DataImportType.PaymentStudio16:

						// A: user chose a PaymentStudio 1.6 dataDir                                 
						status = MigratePM16DataDir(
							 dlgSwitchImportProduct.SelectedProductName,
							 dlgSwitchImportProduct.SelectedProductIcon);
						break;

					case DlgImportDataSwitch.DataImportType.PaymentStudioV5:

						// B: user chose a PaymentStudioV5 zip-File
						if (openFileDialog1.ShowDialog() != DialogResult.OK)
							return;

						var mpm32LockArea = new ExclusiveDBLockArea();
						using (var lck = UserContext.Instance.LockManager.LockWithRetry(this, TimeSpan.FromSeconds(1), mpm32LockArea))
						{
							if (lck == null)
								return;

							using (DlgMigratePayMaker32 dlg = new DlgMigratePayMaker32(false, openFileDialog1.FileName))
							{
								// if status ==> DialogResult.Yes, the user prompt can't  be discarded
								// but if DialogResult.No was pressed a user prompt isn't wated
								if (dlg.ShowDialog() == DialogResult.No)
									return;

								needToSwitchUserAndMandator = dlg.CreateNewContract;
							}
						}

						if (needToSwitchUserAndMandator)
							ShowNewContractDialog();
						return;

					case DlgImportDataSwitch.DataImportType.PaymentStudioV6:

						// C: import a regular PaymentStudio V6 DataDir
						var importer = new PaymentstudioDataImport(dlgSwitchImportProduct.PMImportInfo.dataDir, false);

						var pmu6LockArea = new ExclusiveDBLockArea();
						using (var lck = UserContext.Instance.LockManager.LockWithRetry(this, TimeSpan.FromSeconds(1), pmu6LockArea))
						{
							if (lck == null)
								return;

							// The three steps run in order, each only if the previous one
							// succeeded. Any failure closes the form with forceShutdown.
							status = importer.StartImport();
							if (status)
							{
								status = MigratePmUserDataDB(false);
								if (status)
								{
									status = PaymentstudioDataImport.ImportCmBmLsvDatabases(PayMaker32Tools.GetUserDataPath());
								}
							}
						}

						if (!status)
						{
							forceShutdown = true;
							Close();
							break;
						}
						break;

					default:
						LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.User, "Invalid selection from DlgImportDataSwitch. Unsupported ImportType.");
						break;
				}
			}

			if (status)
				SwitchUserAndMandator(true, false);
		}

		/// <summary>
		/// Opens the CONFIG component through its button and sends it AddContract. If that button
		/// is missing or disabled, or no CONFIG component is loaded, nothing happens.
		/// </summary>
		private void ShowNewContractDialog()
		{
			foreach (IPaymentComponent pcItem in PCItems)
			{
				if (pcItem.GetNavigateButtonKey() == "CONFIG")
				{
					NavigateBarButton navButton = (NavigateBarButton)pcItem.GetNavigateButton();
					if (navButton == null || !navButton.Enabled)
						break;
					navButton.PerformClick();
					pcItem.ProcessCommand(PaymentComponentCommandType.AddContract);
					return;
				}
			}
		}
		#endregion

		#region ==================== private functions ===========================================

		/// <summary>
		/// Returns true unless the lock could not be taken or the migration dialog ended with No.
		/// The new contract dialog follows only when data was imported and the dialog asked for a
		/// new contract.
		/// </summary>
		private bool MigratePM16DataDir(string productName, Image productIcon)
		{
			// Upgrade from PaymentStudio 1.6
			bool pm16DataImported = false;
			bool pm16NeedsToCreateNewContract;

			var mpm32LockArea = new ExclusiveDBLockArea();
			using (var lck = UserContext.Instance.LockManager.LockWithRetry(this, TimeSpan.FromSeconds(1), mpm32LockArea))
			{
				if (lck == null)
					return false;

				using (DlgMigratePayMaker32 dlg = new DlgMigratePayMaker32(false, productName, productIcon))
				{
					DialogResult dlgStatus = dlg.ShowDialog();
					pm16NeedsToCreateNewContract = dlg.CreateNewContract;
					pm16DataImported = !(dlgStatus == DialogResult.No);
				}
			}

			if (pm16DataImported && pm16NeedsToCreateNewContract)
			{
				ShowNewContractDialog();
			}

			return pm16DataImported;
		}

		private void digitaleToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Cryptui.ShowUiDlgSignerInfo(Assembly.GetExecutingAssembly().Location, this.Handle);
		}

		/// <summary>
		/// The new password is stored with trailing whitespace removed. The user context copy is
		/// updated only when the database write succeeds.
		/// </summary>
		private void OnBenutzerPasswortÄndern(object sender, EventArgs e)
		{
			using (DlgPassword dlg = new DlgPassword(UserContext.Instance.UserPassword,
				UserContext.Instance.IsEnabled(Feature.Complex), DlgPassword.PasswordType.User, UserContext.Instance.UserName, false, false))
			{
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					// NOTE: no rights needed
					if (ZalroRix.Shared.DAL.DalUserData.User.SetUserPassword(UserContext.Instance.UserId, dlg.NewPassword.TrimEnd()))
						UserContext.Instance.UserPassword = dlg.NewPassword.TrimEnd();
				}
			}
		}
		#endregion

		#region ==================== elektronische unterschrift  ==================================
		/// <summary>
		/// Disabled components are collected first and removed from PCItems in a second loop,
		/// because an ArrayList cannot be changed while it is being enumerated. Their buttons and
		/// File menu entries are hidden, the components are disposed and the earlier selection is
		/// restored. The import menu shows when any of the three import features is enabled; this
		/// method runs from OnLoad and at the end of the license check continuation.
		/// </summary>
		private void EnableDisablePcComponents()
		{
			NavigateBarButton naviButton = navigateBar.SelectedButton;
			List<IPaymentComponent> removeButtons = new List<IPaymentComponent>();
			foreach (IPaymentComponent pcItem in PCItems)
			{
				if (!IsComponentEnabled(pcItem))
				{
					NavigateBarButton nb = (NavigateBarButton)pcItem.GetNavigateButton();
					// Remove NavigateBarButton
					RemoveNavigateButton(nb);
					SetToolStripMenuItemInvisible(pcItem.GetMenuCaption());
					removeButtons.Add(pcItem);
				}
			}
			foreach (IPaymentComponent pcItem in removeButtons)
			{
				PCItems.Remove(pcItem);
				DisposePCItem(pcItem);
			}
			navigateBar.SelectedButton = naviButton;

			// denovo forgetten the auswertung der DisplayedButtonCount löst hier eine Neuberechnung
			navigateBar.Refresh();

			menuImport.Visible =
				UserContext.Instance.IsEnabled(Feature.PmV5Import) ||
				UserContext.Instance.IsEnabled(Feature.PmV6Import) ||
				UserContext.Instance.IsEnabled(Feature.CsvImport);
		}

		/// <summary>
		/// Enables or disables navigation buttons depending on the required features
		/// </summary>
		/// <param name="objBtn">Efectt button or navigation button</param>
		/// <returns>Returns true if the button is activted (if not required features are missing)</returns>
		private bool IsComponentEnabled(IPaymentComponent objBtn)
		{
			// The check is on the component's class name. BrowserButton is always removed, five
			// other names depend on a feature each, and any other name is kept.
			bool status;

			if (objBtn.GetType().Name == "EDocCenterButton")
			{
				status = UserContext.Instance.IsEnabled(Feature.EdocCenter);
			}
			else if (objBtn.GetType().Name == "ESRDownload")
			{
				status = UserContext.Instance.IsEnabled(Feature.Esr);
			}
			else if (objBtn.GetType().Name == "BrowserButton")
			{
				status = false;
			}
			else if (objBtn.GetType().Name == "DebtorButton")
			{
				status = UserContext.Instance.IsEnabled(Feature.Debitoren);
			}
			else if (objBtn.GetType().Name == "HouseholdButton")
			{
				status = UserContext.Instance.IsEnabled(Feature.Budget);
			}
			else if (objBtn.GetType().Name == "PaymentButton")
			{
				status = UserContext.Instance.IsEnabled(Feature.Aba);
			}
			else
			{
				status = true;
			}

			return status;
		}

		/// <summary>
		/// Removes button from Navigation bar and updates the number of items
		/// </summary>
		/// <param name="nbb">Navigation Bar button</param>
		private void RemoveNavigateButton(NavigateBarButton nbb)
		{
			// Decrements both displayed-count properties that ReloadPCComponents incremented for
			// each added button.
			nbb.Enabled = false;
			nbb.Visible = false;
			nbb.IsDisplayed = false;
			navigateBar.NavigateBarButtons.Remove(nbb);
			navigateBar.NavigateBarDisplayedButtonCount -= 1;
			navigateBar.DisplayedButtonCount -= 1;
		}

		/// <summary>
		/// Sets a ToolStripMenuItem invisible
		/// </summary>
		/// <param name="text">Text of the ToolStripMenuItem</param>
		private void SetToolStripMenuItemInvisible(string text)
		{
			// Matches by visible text, so every File menu item with that text is hidden.
			foreach (ToolStripItem tsmi in menuFile.DropDownItems)
			{
				if (tsmi.Text == text)
					tsmi.Visible = false;
			}
		}

		/// <summary>
		/// Acts only when there is no license key. The demo dialog gets the days left: the demo
		/// length (60 when unset) minus the days since installation, or 0 once that length is
		/// exceeded; a missing install date counts as today. For example, installed 10 days ago
		/// with no stored length gives 50. Returns true only when the dialog returns Abort.
		/// </summary>
		public static bool ShowDemoDialog()
		{
			ProductInformation.SetGUID();
			ProductInformation.SetInstallDate();

			ProductInformation prodInfo = ProductInformation.Get(DbOpenMode.ReadOnly);

			bool terminateApplication = false;

			if (prodInfo.LicenseKey == null)
			{
				DateTime installDate = prodInfo.InstallDate ?? DateTime.Today;
				TimeSpan elapsed = DateTime.Today - installDate;

				int nbDemoDays = prodInfo.NbDemoDays ?? 60; // If NbDemoDays is NULL, then it's likely that totally 60 days of demo are allowed

				InfoDemoTime dial;
				if (elapsed.TotalDays > nbDemoDays)
				{
					dial = new InfoDemoTime(0);
				}
				else
				{
					dial = new InfoDemoTime((int)(nbDemoDays - elapsed.TotalDays));
				}

				if (dial.ShowDialog() == DialogResult.Abort)
				{
					terminateApplication = true;
				}
			}

			return terminateApplication;
		}

		/// <summary>
		/// Acts only when there is a license key. The online check runs on a worker thread, and
		/// only when an internet connection is found. The continuation runs on the synchronization
		/// context captured here, so this method must be called from the UI thread. Without a
		/// result the web service is logged as unavailable, and the block and maintenance checks
		/// still run.
		/// </summary>
		private void CheckLicense()
		{
			// licensekeychecker
			var prodInfo = ProductInformation.Get(DbOpenMode.ReadOnly);


			if (prodInfo.LicenseKey == null)
				return;

			int daysBeforeRequiredOnlineCheck = -1;
			LicenseKeyChecker.LicenseStatus? tmpLicenseStatus = null;
			Task.Factory.StartNew(() =>
			{
				LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Verbose, LogManager.LogType.User, "Start CheckLicense");
				if (InternetConnection.CheckInternetConnection())
				{
					if (prodInfo.LicenseKey != null)
					{
						LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Verbose, LogManager.LogType.Full, Strings.CheckLicense);
						tmpLicenseStatus = LicenseKeyChecker.CheckLicenseOnlineAndUpdateLocalProductInformation(
							prodInfo.LicenseKey, CheckOnlineUpdate.GetCallbackHandler(), out daysBeforeRequiredOnlineCheck);
					}
				}
			}).ContinueWith((t) => // ContinueWith im UI Context laufen lassen, da sonst der SplashScreen verschwindet
			{
				// daysBeforeRequiredOnlineCheck starts at -1, so the warning appears only when the
				// online check set it to 0 or more.
				if (daysBeforeRequiredOnlineCheck >= 0)
				{
					MessageBox.Show(
						String.Format(Strings.OnlineCheckRequiredWarning, daysBeforeRequiredOnlineCheck), 
						Strings.LICENSEKEY_CHECK, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				if (t.Exception != null)
				{
					CheckOnlineUpdate.ProcessOnlineUpdateException(Strings.CheckLicenseError, t.Exception, this);
				}
				else if (tmpLicenseStatus == null)
				{
					LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Full, Strings.WebServiceNotAvailable);
				}
				else
				{
					LicenseKeyChecker.LicenseStatus status = tmpLicenseStatus.Value;
					bool termination = false;

					// Each failing status shows its message and then the license info dialog; if
					// that dialog returns true, the status is treated as OK and startup goes on. A
					// temporary block shows its message without the dialog, so it always ends the
					// application, and a trial status counts as OK. Any status still not OK
					// suppresses the backup on exit and sets TerminateApplication, which
					// OnApplicationIdle acts on.
					switch (status)
					{
						case LicenseKeyChecker.LicenseStatus.LICENSE_EXPIRED:
							LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Verbose, LogManager.LogType.Full, Strings.LICENSEKEY_EXPIRED);
							MessageBox.Show(Strings.LICENSEKEY_EXPIRED, Strings.LICENSEKEY_CHECK,
								MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
							termination = DlgAbout.DisplayLicenseInfo();
							break;
						case LicenseKeyChecker.LicenseStatus.LICENSE_LOCKED:
							LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Verbose, LogManager.LogType.Full, Strings.LICENSEKEY_LOCKED);
							MessageBox.Show(Strings.LICENSEKEY_LOCKED, Strings.LICENSEKEY_CHECK,
								MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
							termination = DlgAbout.DisplayLicenseInfo();
							break;
						case LicenseKeyChecker.LicenseStatus.LICENSE_WRONG_PRODUCT:
							LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Verbose, LogManager.LogType.Full, Strings.LICENSEKEY_WRONG_PRODUCT);
							MessageBox.Show(Strings.LICENSEKEY_WRONG_PRODUCT, Strings.LICENSEKEY_CHECK,
								MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
							termination = DlgAbout.DisplayLicenseInfo();
							break;
						case LicenseKeyChecker.LicenseStatus.LICENSE_INVALID_CHECKSUM:
							LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Verbose, LogManager.LogType.Full, Strings.LICENSEKEY_INVALID_CHECKSUM);
							MessageBox.Show(Strings.LICENSEKEY_INVALID_CHECKSUM, Strings.LICENSEKEY_CHECK,
								MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
							termination = DlgAbout.DisplayLicenseInfo();
							break;
						case LicenseKeyChecker.LicenseStatus.LICENSE_IS_TRIAL:
							// Trial-Lizenz gibt es nicht mehr, deshalb sollte LICENSE_IS_TRIAL auch nicht mehr vom Server zurückkommen
							// Falls dies doch vorkäme, ignoriere die Trial-Lizenz
							status = LicenseKeyChecker.LicenseStatus.LICENSE_OK;	
							break;
						case LicenseKeyChecker.LicenseStatus.LICENSE_WRONG_PRG_VERSION:
							LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Verbose, LogManager.LogType.Full, Strings.LICENSEKEY_WRONG_PRGVERSION);
							MessageBox.Show(Strings.LICENSEKEY_WRONG_PRGVERSION, Strings.LICENSEKEY_CHECK,
								MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
							termination = DlgAbout.DisplayLicenseInfo();
							break;
						case LicenseKeyChecker.LicenseStatus.LICENSE_temporarily_blocked:
							LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Verbose, LogManager.LogType.Full, LicenseKeyChecker.GetMessageText(LicenseKeyChecker.LicenseStatus.LICENSE_temporarily_blocked));
							MessageBox.Show(LicenseKeyChecker.GetMessageText(LicenseKeyChecker.LicenseStatus.LICENSE_temporarily_blocked), Strings.LICENSEKEY_CHECK,
								MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
							break;
						case LicenseKeyChecker.LicenseStatus.LICENSE_OK:
							break;
						default:
							LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Verbose, LogManager.LogType.Full, Strings.LICENSEKEY_UNKNOWN);
							MessageBox.Show(Strings.LICENSEKEY_UNKNOWN, Strings.LICENSEKEY_CHECK,
								MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
							termination = DlgAbout.DisplayLicenseInfo();
							break;
					}

					if (status != LicenseKeyChecker.LicenseStatus.LICENSE_OK && termination)
					{
						status = LicenseKeyChecker.LicenseStatus.LICENSE_OK;
					}

					if (status != LicenseKeyChecker.LicenseStatus.LICENSE_OK)
					{
						UserContext.Instance.SuppressSafeOnExit = true;
						UserContext.Instance.TerminateApplication = true;
						return;
					}
				}

				// 00459: Meldungen, Produkt nicht mehr einsatzfähig, bzw. Wartungsende
				if (!CheckLicenseBlockState())
				{
					return;
				}
				// The maintenance end and address checks run only when no block is in force.
				CheckLicenseMaintEnd();

				LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Verbose, LogManager.LogType.Full, Strings.LicenceOk);

				// read again the Productinformation to see if the customerid has been updated for SHARED_USERDATA
				prodInfo = ProductInformation.Get(DbOpenMode.ReadOnly); 

				// 00575: kundenadresse holen
				if (!string.IsNullOrEmpty(LicenseKeyChecker.WebshopCustomerId) &&
					LicenseKeyChecker.WebshopCustomerId == "0" && prodInfo.LicenseKey != null)
				{
					// Reached only when the web shop customer id is exactly "0" and the freshly
					// re-read product information has a license key.
					AddressUpdate(prodInfo.LicenseKey);
				}

				EnableDisablePcComponents();

			}, TaskScheduler.FromCurrentSynchronizationContext());
		}

		/// <summary>
		/// Builds the dialog id from "DlgMaintEnd", the end date as yyyyMMdd when known, and the
		/// Base64 MD5 hash of the message XML, so a new date or changed content gives a new id for
		/// DlgBrowserMessage.DisplayDialogEnabled. Nothing is shown without license info or message
		/// content.
		/// </summary>
		private void CheckLicenseMaintEnd()
		{
			var licenseInfo = LicenseKeyChecker.GetCurrentLicenseInfo();
			if (licenseInfo == null)
				return;

			if (licenseInfo.MaintenanceEndMessage == null)
				return;
			if (licenseInfo.MaintenanceEndMessage.Content == null)
				return;

			var maintEndMsg = licenseInfo.MaintenanceEndMessage;
			string dlgMaintEndId = "DlgMaintEnd";
			if (licenseInfo.MaintenanceEnd.HasValue)
				dlgMaintEndId += licenseInfo.MaintenanceEnd.Value.ToString("yyyyMMdd");

			if (maintEndMsg.Content != null)
			{
				var md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
				using (var msContent = new MemoryStream())
				{
					var xmlWriter = System.Xml.XmlWriter.Create(msContent);
					maintEndMsg.Content.WriteTo(xmlWriter);
					xmlWriter.Flush();
					string hashBase64 = Convert.ToBase64String(md5.ComputeHash(msContent.ToArray()));
					dlgMaintEndId += hashBase64;
				}
			}
			if (DlgBrowserMessage.DisplayDialogEnabled(dlgMaintEndId))
			{
				using (var dlgMaintEnd = new DlgBrowserMessage(maintEndMsg.Content, ".html", null, false, dlgMaintEndId))
				{
					dlgMaintEnd.ShowDialog(this);
				}
			}
		}

		/// <summary>
		/// Returns false only when the block date has passed; it then shows the block message on a
		/// topmost form and flags the application to terminate without a backup. Between the
		/// pre-block date and the block date it shows the pre-block message and returns true. No
		/// license info, or no block date, also gives true.
		/// </summary>
		private static bool CheckLicenseBlockState()
		{
			var licenseInfo = LicenseKeyChecker.GetCurrentLicenseInfo();
			if (licenseInfo == null)
				return true;
			var blockDate = licenseInfo.BlockDate;
			if (blockDate == null)
				return true;
			var preBlockDate = licenseInfo.PreBlockDate;
			var preBlockMessage = licenseInfo.PreBlockMessage;
			var blockMessage = licenseInfo.BlockMessage;

			// 59999-12-31 / DateTime.MaxValue wird vom Server in UTC umgerechnet an DateTimeMaxValue ist der 31.12.9999 23:59 UTC, (am 31.12.4000).
			// in der lokalen Zeitzone von GL kann DateTimeMaxValue sich also auf den 1.1.4000 beziehen. 
			// Alles damit < 4000-01-01 ist deshalb irrelevant
			if (blockDate == new DateTime(4000, 1, 1, 0, 0, 0, DateTimeKind.Utc) &&
				blockMessage != null)
			{
				// MsgId enthält die Versionsnummer des Programmes und das Ablaufdatum der Blockade, wird dies geblockt.
				var idxIdStart = blockMessage.IndexOf('-');
				// The version id is the text between the first and second '-' in the block
				// message: for "a-b-c" it is "b". If it differs from the running program version,
				// the far-future block date is ignored and true is returned.
				if (idxIdStart >= 0 && idxIdStart < blockMessage.Length + 1)
				{
					idxIdStart += 1; // noch '-' überspringen 
					int idxIdEnd = blockMessage.IndexOf('-', idxIdStart);
					if (idxIdEnd > idxIdStart)
					{
						string versionId = blockMessage.Substring(idxIdStart, idxIdEnd - idxIdStart);
						if (UserContext.Instance.ProgramVersion != versionId)
						{
							// Nicht für diese Version blockiert??? Wirklich nicht, im Ernst, kann nur vorkommen, wenn
							// versehentlich der 1.1.4000 als Block-Datum gespeichert wird.
							return true;
						}
					}
				}
			}
			
			var nowUtc = DateTime.UtcNow;

			if (preBlockDate != null && nowUtc >= preBlockDate && nowUtc < blockDate)
			{
				MessageBox.Show(
					new Form { TopMost = true }, preBlockMessage,
					Strings.LICENSEKEY_CHECK, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return true;
			}

			if (nowUtc >= blockDate)
			{
				MessageBox.Show(
					new Form { TopMost = true }, blockMessage,
					Strings.LICENSEKEY_CHECK, MessageBoxButtons.OK, MessageBoxIcon.Information);
				UserContext.Instance.SuppressSafeOnExit = true;
				UserContext.Instance.TerminateApplication = true;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Runs only for a non-blank key. The customer address is fetched on a worker thread and
		/// the result is handled on the UI context: a failure is logged, and a null result shows
		/// the unknown address dialog with the stored license key and product title.
		/// </summary>
		private void AddressUpdate(string licenseKey)
		{
			if (string.IsNullOrWhiteSpace(licenseKey))
				return;   // it can be null in exceptional situations

			Task.Factory.StartNew(() => CheckOnlineUpdate.GetCustomerAddress(licenseKey))
				.ContinueWith(t => // Context muss im UI Thread sein, sonst könnte ggf. die MessageBox unter dem SplashScreen verschwinden 
				{
					if (t.Exception != null)
					{
						LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.User,
							Strings.AddressUpdateError, t.Exception);
					}
					else if (t.Result == null)
					{
						// adresse fehlt in server-datenbank
						InfoAddressUnknown.Display(ProductInformation.Get(DbOpenMode.ReadOnly).LicenseKey,
							ProductInformation.GetProductTitle());
					}
				}, TaskScheduler.FromCurrentSynchronizationContext());
		}
		#endregion

		private void navigateBar_OnNavigateBarButtonSelecting(NavigateBarButtonCancelEventArgs e)
		{
			// Verhinden, dass die winfibu und winfaktura Navibuttons zu echten Perstisenten (Registerkarten) gewechselt werden
			if (e.Selected.Key == "WINFIBU")
			{
				e.Cancel = true;
			}
			if (e.Selected.Key == "WINFAKTURA")
			{
				e.Cancel = true;
			}
		}

		private void mandantWechselnToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SwitchMandator();
		}

		/// <summary>
		/// On a failed selection or refresh, saving on exit is suppressed. With userMUSTLogin the
		/// form is also force-closed, skipping backup and CleanUp; otherwise the form stays open.
		/// </summary>
		public void SwitchUserAndMandator(bool userMUSTLogin, bool saveListViewSettings)
		{
			if (MainFormInitialization.SelectUserMandant(userMUSTLogin, saveListViewSettings, null))
			{
				if (RefreshDataAfterUserMandantChange() == false)
				{
					UserContext.Instance.SuppressSafeOnExit = true;

					if (userMUSTLogin)
					{
						forceShutdown = true;
						Close();
					}
				}
			}
			else
			{
				UserContext.Instance.SuppressSafeOnExit = true;

				if (userMUSTLogin)
				{
					forceShutdown = true;
					Close();
				}
			}
		}

		/// <summary>
		/// Unlike SwitchUserAndMandator, the selection result is not checked. A failed refresh
		/// suppresses the save and closes through the normal closing path, where components may
		/// still cancel.
		/// </summary>
		public void SwitchMandator()
		{
			MainFormInitialization.SelectMandator(true);
			if (RefreshDataAfterUserMandantChange() == false)
			{
				UserContext.Instance.SuppressSafeOnExit = true;
				Close();
			}
		}

		private void teamViewerToolStripMenuItem_Click(object sender, EventArgs e)
		{
			new TeamViewerDownloadManager().TryToDownloadAndStartTeamViewer();
		}

		/// <summary>
		/// Finds the registered PaymentComponent of this mainform with the given navigate button key
		/// </summary>
		/// <returns>the matching Payment component or null</returns>
		public IPaymentComponent FindPaymentComponentByNavigateButtonKey(string navigateButtonKey)
		{
			// Returns the first component with that key; a blank key or an empty list gives null.
			if (!String.IsNullOrWhiteSpace(navigateButtonKey) && PCItems != null && PCItems.Count > 0)
			{
				foreach (IPaymentComponent PCItem in PCItems)
				{
					if (PCItem.GetNavigateButtonKey() == navigateButtonKey)
					{
						return PCItem;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns null when no component has the key or its button is not a NavigateBarButton.
		/// </summary>
		public NavigateBarButton FindNavigateButtonByKey(string navigateButtonKey)
		{
			NavigateBarButton result = null;
			IPaymentComponent pc = FindPaymentComponentByNavigateButtonKey(navigateButtonKey);
			if (pc != null)
			{
				result = pc.GetNavigateButton() as NavigateBarButton;
			}
			return result;
		}

		/// <summary>
		/// Returns true only when a button was found and clicked.
		/// </summary>
		public bool PerformNavigateButtonClickByKey(string navigateButtonKey)
		{
			NavigateBarButton navigateButton = FindNavigateButtonByKey(navigateButtonKey);
			if (navigateButton != null)
			{
				navigateButton.PerformClick();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Exposes mainPanel, whose size MainForm_Shown passes along with the opened event.
		/// </summary>
		public Panel MainPanel
		{
			get { return mainPanel; }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
			this.toolStripContainer = new System.Windows.Forms.ToolStripContainer();
			this.mainPanel = new System.Windows.Forms.Panel();
			this.mtSplitter2 = new ZalroRix.Shared.GUI.Controls.NavigationPane.MTSplitter();
			this.logPanel = new System.Windows.Forms.Panel();
			this.logViewerUser = new ZalroRix.Shared.Core.Log.LogViewer();
			this.mtSplitter1 = new ZalroRix.Shared.GUI.Controls.NavigationPane.MTSplitter();
			this.navigateBar = new ZalroRix.Shared.GUI.Controls.NavigationPane.NavigateBar();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.menuFile = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.mandantWechselnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.benutzerMandantWechselnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.benutzerpasswortÄndernToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aktuellerBenutzerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.menuImport = new System.Windows.Forms.ToolStripMenuItem();
			this.datenbestandSichernToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.datenbestandWiederherstellenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.beendenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.winFibuMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.menuWinFibuInfo = new System.Windows.Forms.ToolStripMenuItem();
			this.menuWinFibuOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.menuWinFibuJournal = new System.Windows.Forms.ToolStripMenuItem();
			this.menuWinFibuKontenplan = new System.Windows.Forms.ToolStripMenuItem();
			this.menuWinFibuKontoblaetter = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.menuWinFibuStarten = new System.Windows.Forms.ToolStripMenuItem();
			this.MainMenuEXTRAS = new System.Windows.Forms.ToolStripMenuItem();
			this.bankfeiertageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.verborgeneHinweistexteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.spracheToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deutschToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.françaisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.italianoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.englishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.teamViewerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemLogViewer = new System.Windows.Forms.ToolStripMenuItem();
			this.digitaleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.favoriteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.logToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.hilfeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.cloudToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.persistWindowState1 = new ZalroRix.PaymentStudio.Controls.PersistWindowState();
			this.toolStripContainer.ContentPanel.SuspendLayout();
			this.toolStripContainer.SuspendLayout();
			this.logPanel.SuspendLayout();
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStripContainer
			// 
			this.helpProvider.SetShowHelp(this.toolStripContainer.BottomToolStripPanel, ((bool)(resources.GetObject("toolStripContainer.BottomToolStripPanel.ShowHelp"))));
			// 
			// toolStripContainer.ContentPanel
			// 
			this.toolStripContainer.ContentPanel.Controls.Add(this.mainPanel);
			this.toolStripContainer.ContentPanel.Controls.Add(this.mtSplitter2);
			this.toolStripContainer.ContentPanel.Controls.Add(this.logPanel);
			this.toolStripContainer.ContentPanel.Controls.Add(this.mtSplitter1);
			this.toolStripContainer.ContentPanel.Controls.Add(this.navigateBar);
			this.helpProvider.SetShowHelp(this.toolStripContainer.ContentPanel, ((bool)(resources.GetObject("toolStripContainer.ContentPanel.ShowHelp"))));
			resources.ApplyResources(this.toolStripContainer.ContentPanel, "toolStripContainer.ContentPanel");
			resources.ApplyResources(this.toolStripContainer, "toolStripContainer");
			// 
			// toolStripContainer.LeftToolStripPanel
			// 
			this.helpProvider.SetShowHelp(this.toolStripContainer.LeftToolStripPanel, ((bool)(resources.GetObject("toolStripContainer.LeftToolStripPanel.ShowHelp"))));
			this.toolStripContainer.Name = "toolStripContainer";
			// 
			// toolStripContainer.RightToolStripPanel
			// 
			this.helpProvider.SetShowHelp(this.toolStripContainer.RightToolStripPanel, ((bool)(resources.GetObject("toolStripContainer.RightToolStripPanel.ShowHelp"))));
			this.helpProvider.SetShowHelp(this.toolStripContainer, ((bool)(resources.GetObject("toolStripContainer.ShowHelp"))));
			// 
			// toolStripContainer.TopToolStripPanel
			// 
			this.helpProvider.SetShowHelp(this.toolStripContainer.TopToolStripPanel, ((bool)(resources.GetObject("toolStripContainer.TopToolStripPanel.ShowHelp"))));
			// 
			// mainPanel
			// 
			resources.ApplyResources(this.mainPanel, "mainPanel");
			this.mainPanel.Name = "mainPanel";
			this.helpProvider.SetShowHelp(this.mainPanel, ((bool)(resources.GetObject("mainPanel.ShowHelp"))));
			// 
			// mtSplitter2
			// 
			this.mtSplitter2.Cursor = System.Windows.Forms.Cursors.SizeNS;
			resources.ApplyResources(this.mtSplitter2, "mtSplitter2");
			this.mtSplitter2.DrawBorder = false;
			this.mtSplitter2.Name = "mtSplitter2";
			this.helpProvider.SetShowHelp(this.mtSplitter2, ((bool)(resources.GetObject("mtSplitter2.ShowHelp"))));
			this.mtSplitter2.SplitterBorderColor = System.Drawing.Color.Transparent;
			this.mtSplitter2.SplitterDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(140)))), ((int)(((byte)(203)))));
			this.mtSplitter2.SplitterLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
			this.mtSplitter2.SplitterPaintAngle = 90F;
			this.mtSplitter2.TabStop = false;
			// 
			// logPanel
			// 
			this.logPanel.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.logPanel.Controls.Add(this.logViewerUser);
			resources.ApplyResources(this.logPanel, "logPanel");
			this.logPanel.Name = "logPanel";
			this.helpProvider.SetShowHelp(this.logPanel, ((bool)(resources.GetObject("logPanel.ShowHelp"))));
			// 
			// logViewerUser
			// 
			resources.ApplyResources(this.logViewerUser, "logViewerUser");
			this.logViewerUser.LogTypeVisible = false;
			this.logViewerUser.Name = "logViewerUser";
			this.helpProvider.SetShowHelp(this.logViewerUser, ((bool)(resources.GetObject("logViewerUser.ShowHelp"))));
			this.logViewerUser.ShowUserMessagesOnly = true;
			this.logViewerUser.TimeVisible = false;
			// 
			// mtSplitter1
			// 
			this.mtSplitter1.Cursor = System.Windows.Forms.Cursors.SizeWE;
			this.mtSplitter1.DrawBorder = false;
			resources.ApplyResources(this.mtSplitter1, "mtSplitter1");
			this.mtSplitter1.Name = "mtSplitter1";
			this.helpProvider.SetShowHelp(this.mtSplitter1, ((bool)(resources.GetObject("mtSplitter1.ShowHelp"))));
			this.mtSplitter1.SplitterBorderColor = System.Drawing.Color.Transparent;
			this.mtSplitter1.SplitterDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(140)))), ((int)(((byte)(203)))));
			this.mtSplitter1.SplitterLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
			this.mtSplitter1.SplitterPaintAngle = 0F;
			this.mtSplitter1.TabStop = false;
			// 
			// navigateBar
			// 
			this.navigateBar.AlwaysUseSystemColors = false;
			this.navigateBar.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.navigateBar.CollapsibleWidth = 240;
			this.navigateBar.DisplayedButtonCount = 0;
			resources.ApplyResources(this.navigateBar, "navigateBar");
			this.navigateBar.IsShowCollapsibleScreen = true;
			this.navigateBar.Name = "navigateBar";
			this.navigateBar.NavigateBarColorTable = ((ZalroRix.Shared.GUI.Controls.NavigationPane.NavigateBarColorTable)(resources.GetObject("navigateBar.NavigateBarColorTable")));
			this.navigateBar.NavigateBarDisplayedButtonCount = 0;
			this.navigateBar.SaveAndRestoreSettings = true;
			this.navigateBar.SelectedButton = null;
			this.navigateBar.SettingsFileName = "";
			this.helpProvider.SetShowHelp(this.navigateBar, ((bool)(resources.GetObject("navigateBar.ShowHelp"))));
			this.navigateBar.OnNavigateBarButtonSelecting += new ZalroRix.Shared.GUI.Controls.NavigationPane.NavigateBar.OnNavigateBarButtonSelectingEventHandler(this.navigateBar_OnNavigateBarButtonSelecting);
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFile,
            this.winFibuMenu,
            this.MainMenuEXTRAS,
            this.digitaleToolStripMenuItem,
            this.favoriteToolStripMenuItem,
            this.toolStripMenuItem1});
			resources.ApplyResources(this.menuStrip1, "menuStrip1");
			this.menuStrip1.Name = "menuStrip1";
			this.helpProvider.SetShowHelp(this.menuStrip1, ((bool)(resources.GetObject("menuStrip1.ShowHelp"))));
			// 
			// menuFile
			// 
			this.menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator1,
            this.mandantWechselnToolStripMenuItem,
            this.benutzerMandantWechselnToolStripMenuItem,
            this.benutzerpasswortÄndernToolStripMenuItem,
            this.aktuellerBenutzerToolStripMenuItem,
            this.toolStripSeparator5,
            this.menuImport,
            this.datenbestandSichernToolStripMenuItem,
            this.datenbestandWiederherstellenToolStripMenuItem,
            this.toolStripSeparator3,
            this.beendenToolStripMenuItem});
			this.menuFile.Name = "menuFile";
			resources.ApplyResources(this.menuFile, "menuFile");
			this.menuFile.Tag = "MainMenuStatic";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// mandantWechselnToolStripMenuItem
			// 
			this.mandantWechselnToolStripMenuItem.Image = global::ZalroRix.PaymentStudio.Images.mandant_wechseln;
			this.mandantWechselnToolStripMenuItem.Name = "mandantWechselnToolStripMenuItem";
			resources.ApplyResources(this.mandantWechselnToolStripMenuItem, "mandantWechselnToolStripMenuItem");
			this.mandantWechselnToolStripMenuItem.Click += new System.EventHandler(this.mandantWechselnToolStripMenuItem_Click);
			// 
			// benutzerMandantWechselnToolStripMenuItem
			// 
			this.benutzerMandantWechselnToolStripMenuItem.Image = global::ZalroRix.PaymentStudio.Images.benutzer_wechseln;
			this.benutzerMandantWechselnToolStripMenuItem.Name = "benutzerMandantWechselnToolStripMenuItem";
			resources.ApplyResources(this.benutzerMandantWechselnToolStripMenuItem, "benutzerMandantWechselnToolStripMenuItem");
			this.benutzerMandantWechselnToolStripMenuItem.Click += new System.EventHandler(this.OnBenutzerMandantWechselnClick);
			// 
			// benutzerpasswortÄndernToolStripMenuItem
			// 
			this.benutzerpasswortÄndernToolStripMenuItem.Image = global::ZalroRix.PaymentStudio.Images.passwort_aendern;
			this.benutzerpasswortÄndernToolStripMenuItem.Name = "benutzerpasswortÄndernToolStripMenuItem";
			resources.ApplyResources(this.benutzerpasswortÄndernToolStripMenuItem, "benutzerpasswortÄndernToolStripMenuItem");
			this.benutzerpasswortÄndernToolStripMenuItem.Click += new System.EventHandler(this.OnBenutzerPasswortÄndern);
			// 
			// aktuellerBenutzerToolStripMenuItem
			// 
			this.aktuellerBenutzerToolStripMenuItem.Image = global::ZalroRix.PaymentStudio.Images.user;
			this.aktuellerBenutzerToolStripMenuItem.Name = "aktuellerBenutzerToolStripMenuItem";
			resources.ApplyResources(this.aktuellerBenutzerToolStripMenuItem, "aktuellerBenutzerToolStripMenuItem");
			this.aktuellerBenutzerToolStripMenuItem.Click += new System.EventHandler(this.OnAktuellerBenutzerClick);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
			// 
			// menuImport
			// 
			this.menuImport.Name = "menuImport";
			resources.ApplyResources(this.menuImport, "menuImport");
			this.menuImport.Click += new System.EventHandler(this.datenübernahmeToolStripMenuItem_Click);
			// 
			// datenbestandSichernToolStripMenuItem
			// 
			this.datenbestandSichernToolStripMenuItem.Image = global::ZalroRix.PaymentStudio.Images.datenbestand_sichern;
			this.datenbestandSichernToolStripMenuItem.Name = "datenbestandSichernToolStripMenuItem";
			resources.ApplyResources(this.datenbestandSichernToolStripMenuItem, "datenbestandSichernToolStripMenuItem");
			this.datenbestandSichernToolStripMenuItem.Click += new System.EventHandler(this.datenbestandSichernToolStripMenuItem_Click);
			// 
			// datenbestandWiederherstellenToolStripMenuItem
			// 
			this.datenbestandWiederherstellenToolStripMenuItem.Image = global::ZalroRix.PaymentStudio.Images.datenbestand_wiederherstellen;
			this.datenbestandWiederherstellenToolStripMenuItem.Name = "datenbestandWiederherstellenToolStripMenuItem";
			resources.ApplyResources(this.datenbestandWiederherstellenToolStripMenuItem, "datenbestandWiederherstellenToolStripMenuItem");
			this.datenbestandWiederherstellenToolStripMenuItem.Click += new System.EventHandler(this.datenbestandWiederherstellenToolStripMenuItem_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
			// 
			// beendenToolStripMenuItem
			// 
			this.beendenToolStripMenuItem.Name = "beendenToolStripMenuItem";
			resources.ApplyResources(this.beendenToolStripMenuItem, "beendenToolStripMenuItem");
			this.beendenToolStripMenuItem.Click += new System.EventHandler(this.OnBeenden_Click);
			// 
			// winFibuMenu
			// 
			this.winFibuMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuWinFibuInfo,
            this.menuWinFibuOpen,
            this.toolStripSeparator6,
            this.menuWinFibuJournal,
            this.menuWinFibuKontenplan,
            this.menuWinFibuKontoblaetter,
            this.toolStripSeparator7,
            this.menuWinFibuStarten});
			this.winFibuMenu.Name = "winFibuMenu";
			resources.ApplyResources(this.winFibuMenu, "winFibuMenu");
			this.winFibuMenu.Tag = "MainMenuStatic";
			this.winFibuMenu.DropDownOpening += new System.EventHandler(this.winFibuMenu_DropDownOpening);
			// 
			// menuWinFibuInfo
			// 
			this.menuWinFibuInfo.Name = "menuWinFibuInfo";
			resources.ApplyResources(this.menuWinFibuInfo, "menuWinFibuInfo");
			this.menuWinFibuInfo.Click += new System.EventHandler(this.infoÜberBuchhaltungToolStripMenuItem_Click);
			// 
			// menuWinFibuOpen
			// 
			this.menuWinFibuOpen.Name = "menuWinFibuOpen";
			resources.ApplyResources(this.menuWinFibuOpen, "menuWinFibuOpen");
			this.menuWinFibuOpen.Click += new System.EventHandler(this.buchhaltungÖffnenverknüpfenToolStripMenuItem_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
			// 
			// menuWinFibuJournal
			// 
			this.menuWinFibuJournal.Name = "menuWinFibuJournal";
			resources.ApplyResources(this.menuWinFibuJournal, "menuWinFibuJournal");
			this.menuWinFibuJournal.Click += new System.EventHandler(this.menuWinFibuJournal_Click);
			// 
			// menuWinFibuKontenplan
			// 
			this.menuWinFibuKontenplan.Name = "menuWinFibuKontenplan";
			resources.ApplyResources(this.menuWinFibuKontenplan, "menuWinFibuKontenplan");
			this.menuWinFibuKontenplan.Click += new System.EventHandler(this.menuWinFibuKontenplan_Click);
			// 
			// menuWinFibuKontoblaetter
			// 
			this.menuWinFibuKontoblaetter.Name = "menuWinFibuKontoblaetter";
			resources.ApplyResources(this.menuWinFibuKontoblaetter, "menuWinFibuKontoblaetter");
			this.menuWinFibuKontoblaetter.Click += new System.EventHandler(this.menuWinFibuKontoblaetter_Click);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
			// 
			// menuWinFibuStarten
			// 
			this.menuWinFibuStarten.Name = "menuWinFibuStarten";
			resources.ApplyResources(this.menuWinFibuStarten, "menuWinFibuStarten");
			this.menuWinFibuStarten.Click += new System.EventHandler(this.menuWinFibuStarten_Click);
			// 
			// MainMenuEXTRAS
			// 
			this.MainMenuEXTRAS.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bankfeiertageToolStripMenuItem,
            this.verborgeneHinweistexteToolStripMenuItem,
            this.spracheToolStripMenuItem,
            this.teamViewerToolStripMenuItem,
            this.toolStripSeparator2,
            this.menuItemLogViewer});
			this.MainMenuEXTRAS.Name = "MainMenuEXTRAS";
			resources.ApplyResources(this.MainMenuEXTRAS, "MainMenuEXTRAS");
			this.MainMenuEXTRAS.Tag = "MainMenuStatic";
			this.MainMenuEXTRAS.DropDownOpening += new System.EventHandler(this.MainMenuEXTRAS_DropDownOpening);
			// 
			// bankfeiertageToolStripMenuItem
			// 
			this.bankfeiertageToolStripMenuItem.Name = "bankfeiertageToolStripMenuItem";
			resources.ApplyResources(this.bankfeiertageToolStripMenuItem, "bankfeiertageToolStripMenuItem");
			this.bankfeiertageToolStripMenuItem.Click += new System.EventHandler(this.bankfeiertageToolStripMenuItem_Click);
			// 
			// verborgeneHinweistexteToolStripMenuItem
			// 
			this.verborgeneHinweistexteToolStripMenuItem.Name = "verborgeneHinweistexteToolStripMenuItem";
			resources.ApplyResources(this.verborgeneHinweistexteToolStripMenuItem, "verborgeneHinweistexteToolStripMenuItem");
			this.verborgeneHinweistexteToolStripMenuItem.Click += new System.EventHandler(this.verborgeneHinweistexteToolStripMenuItem_Click);
			// 
			// spracheToolStripMenuItem
			// 
			this.spracheToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deutschToolStripMenuItem,
            this.françaisToolStripMenuItem,
            this.italianoToolStripMenuItem,
            this.englishToolStripMenuItem});
			this.spracheToolStripMenuItem.Name = "spracheToolStripMenuItem";
			resources.ApplyResources(this.spracheToolStripMenuItem, "spracheToolStripMenuItem");
			this.spracheToolStripMenuItem.DropDownOpening += new System.EventHandler(this.spracheToolStripMenuItem_DropDownOpening);
			// 
			// deutschToolStripMenuItem
			// 
			this.deutschToolStripMenuItem.Name = "deutschToolStripMenuItem";
			resources.ApplyResources(this.deutschToolStripMenuItem, "deutschToolStripMenuItem");
			this.deutschToolStripMenuItem.Tag = "1";
			this.deutschToolStripMenuItem.Click += new System.EventHandler(this.spracheClicked);
			// 
			// françaisToolStripMenuItem
			// 
			this.françaisToolStripMenuItem.Name = "françaisToolStripMenuItem";
			resources.ApplyResources(this.françaisToolStripMenuItem, "françaisToolStripMenuItem");
			this.françaisToolStripMenuItem.Tag = "2";
			this.françaisToolStripMenuItem.Click += new System.EventHandler(this.spracheClicked);
			// 
			// italianoToolStripMenuItem
			// 
			this.italianoToolStripMenuItem.Name = "italianoToolStripMenuItem";
			resources.ApplyResources(this.italianoToolStripMenuItem, "italianoToolStripMenuItem");
			this.italianoToolStripMenuItem.Tag = "3";
			this.italianoToolStripMenuItem.Click += new System.EventHandler(this.spracheClicked);
			// 
			// englishToolStripMenuItem
			// 
			this.englishToolStripMenuItem.Name = "englishToolStripMenuItem";
			resources.ApplyResources(this.englishToolStripMenuItem, "englishToolStripMenuItem");
			this.englishToolStripMenuItem.Tag = "4";
			this.englishToolStripMenuItem.Click += new System.EventHandler(this.spracheClicked);
			// 
			// teamViewerToolStripMenuItem
			// 
			this.teamViewerToolStripMenuItem.Name = "teamViewerToolStripMenuItem";
			resources.ApplyResources(this.teamViewerToolStripMenuItem, "teamViewerToolStripMenuItem");
			this.teamViewerToolStripMenuItem.Click += new System.EventHandler(this.teamViewerToolStripMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			// 
			// menuItemLogViewer
			// 
			this.menuItemLogViewer.Name = "menuItemLogViewer";
			resources.ApplyResources(this.menuItemLogViewer, "menuItemLogViewer");
			this.menuItemLogViewer.Tag = "menuItemLogViewer";
			this.menuItemLogViewer.Click += new System.EventHandler(this.logViewerToolStripMenuItem_Click);
			// 
			// digitaleToolStripMenuItem
			// 
			this.digitaleToolStripMenuItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			resources.ApplyResources(this.digitaleToolStripMenuItem, "digitaleToolStripMenuItem");
			this.digitaleToolStripMenuItem.Name = "digitaleToolStripMenuItem";
			this.digitaleToolStripMenuItem.Click += new System.EventHandler(this.digitaleToolStripMenuItem_Click);
			// 
			// favoriteToolStripMenuItem
			// 
			this.favoriteToolStripMenuItem.Name = "favoriteToolStripMenuItem";
			resources.ApplyResources(this.favoriteToolStripMenuItem, "favoriteToolStripMenuItem");
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.logToolStripMenuItem,
            this.toolStripSeparator8,
            this.hilfeToolStripMenuItem,
            this.toolStripSeparator4,
            this.aboutToolStripMenuItem});
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
			this.toolStripMenuItem1.Tag = "MainMenuStatic";
			// 
			// logToolStripMenuItem
			// 
			this.logToolStripMenuItem.Name = "logToolStripMenuItem";
			resources.ApplyResources(this.logToolStripMenuItem, "logToolStripMenuItem");
			this.logToolStripMenuItem.Click += new System.EventHandler(this.OnLogClick);
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
			// 
			// hilfeToolStripMenuItem
			// 
			this.hilfeToolStripMenuItem.Name = "hilfeToolStripMenuItem";
			resources.ApplyResources(this.hilfeToolStripMenuItem, "hilfeToolStripMenuItem");
			this.hilfeToolStripMenuItem.Click += new System.EventHandler(this.OnHelpClicked);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
			// 
			// aboutToolStripMenuItem
			// 
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
			this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
			// 
			// cloudToolStripMenuItem
			// 
			this.cloudToolStripMenuItem.Name = "cloudToolStripMenuItem";
			resources.ApplyResources(this.cloudToolStripMenuItem, "cloudToolStripMenuItem");
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.DefaultExt = "zip";
			resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
			this.openFileDialog1.RestoreDirectory = true;
			// 
			// persistWindowState1
			// 
			this.persistWindowState1.Parent = this;
			// 
			// MainForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.toolStripContainer);
			this.Controls.Add(this.menuStrip1);
			this.DoubleBuffered = true;
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "MainForm";
			this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.Load += new System.EventHandler(this.OnLoad);
			this.Shown += new System.EventHandler(this.MainForm_Shown);
			this.toolStripContainer.ContentPanel.ResumeLayout(false);
			this.toolStripContainer.ResumeLayout(false);
			this.toolStripContainer.PerformLayout();
			this.logPanel.ResumeLayout(false);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Stays null because InitializeComponent never assigns it, so Dispose skips
		/// components.Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ToolStripContainer toolStripContainer;
		private ZalroRix.Shared.GUI.Controls.NavigationPane.MTSplitter mtSplitter1;
		/// <summary>
		/// Public, unlike the other control fields; the constructor also hands it to UserContext as
		/// NavigateBar.
		/// </summary>
		public ZalroRix.Shared.GUI.Controls.NavigationPane.NavigateBar navigateBar;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem menuFile;
		private System.Windows.Forms.ToolStripMenuItem MainMenuEXTRAS;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem beendenToolStripMenuItem;
		private ZalroRix.PaymentStudio.Controls.PersistWindowState persistWindowState1;
		private System.Windows.Forms.ToolStripMenuItem aktuellerBenutzerToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem benutzerMandantWechselnToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem spracheToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem deutschToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem françaisToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem italianoToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem englishToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem menuItemLogViewer;
		private ZalroRix.Shared.GUI.Controls.NavigationPane.MTSplitter mtSplitter2;
		private System.Windows.Forms.Panel logPanel;
		private System.Windows.Forms.Panel mainPanel;
		private ZalroRix.Shared.Core.Log.LogViewer logViewerUser;
		private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem bankfeiertageToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem verborgeneHinweistexteToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem logToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripMenuItem datenbestandSichernToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem hilfeToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem datenbestandWiederherstellenToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem winFibuMenu;
		private System.Windows.Forms.ToolStripMenuItem menuWinFibuInfo;
		private System.Windows.Forms.ToolStripMenuItem menuWinFibuOpen;
		private System.Windows.Forms.ToolStripMenuItem menuWinFibuJournal;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripMenuItem menuWinFibuKontenplan;
		private System.Windows.Forms.ToolStripMenuItem menuWinFibuKontoblaetter;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripMenuItem menuWinFibuStarten;
		private System.Windows.Forms.ToolStripMenuItem menuImport;
		private System.Windows.Forms.ToolStripMenuItem digitaleToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem benutzerpasswortÄndernToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
		private System.Windows.Forms.ToolStripMenuItem mandantWechselnToolStripMenuItem;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.HelpProvider helpProvider;
		private System.Windows.Forms.ToolStripMenuItem teamViewerToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem favoriteToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem cloudToolStripMenuItem;
	}
}
