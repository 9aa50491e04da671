/*
 * Shows the payment settings stored in the "IxsaTro" profile section as an editable property grid
 * and writes each edit straight back to that section. LoadAllProperties rebuilds the grid in four
 * steps: it refills the choice lists, clears the grid and the two tracking lists, and then calls
 * one loader per setting. Loaders that run later are given flags taken from the results of earlier
 * ones, so that dependent entries are enabled or hidden. An edit raises PropertyValueChanged and
 * passes ValidateItem. SaveItem then writes it by matching its label against the tracked yes/no
 * and string entries or a fixed set of choice labels. Some saves also reload dependent entries,
 * update UserContext and fire EventCenter notifications.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI;
using ZalroRix.Shared.GUI.Controls.Panels;
using ZalroRix.Shared.GUI.Controls.PropertyGrid;

namespace ZalroRix.ConfigurationComponents.ConfigPayments
{
	/// <summary>
	/// User control that holds the grid, its title panel and the reset toolbar. All setting keys it
	/// reads and writes sit under the "IxsaTro" section.
	/// </summary>
	public class IxsaTroProperties : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Designer container that owns contextMenuStrip1; Dispose releases it.
        /// </summary>
        System.ComponentModel.IContainer components;
		protected PanelTitle panelTitle1;
		private ContextMenuStrip contextMenuStrip1;
		private ToolStripMenuItem itemReset;
        /// <summary>
        /// The grid being edited. Its Item collection is cleared and refilled by LoadAllProperties,
        /// and single entries are removed and re-added by the individual loaders.
        /// </summary>
        private PropertyGridEx propertyGridEx1;
        /// <summary>
        /// Toolbar holding the reset button. The host can take it through GetToolStrip and
        /// RemoveAllToolStrips.
        /// </summary>
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButton1;

        //Hilfsarrays um die Variablen "INI", "Label", and "Hilfetext" für yesNoToggle-Eigenschaften zu speichern.
        ArrayList yesNoProperty = new ArrayList();
        /// <summary>
        /// Tracks the CustomProperty of each free-text entry, so SaveStringProperty can find an
        /// edited label and write it under the key stored in the item's Tag.
        /// </summary>
        ArrayList stringProperty = new ArrayList();
        /// <summary>
        /// Yes/no choice list. SaveItem and SaveYesNoProperty treat a value equal to
        /// Strings.String2, its first entry, as true and any other value as false.
        /// </summary>
        ArrayList arrYesno = new ArrayList();
        /// <summary>
        /// Due-date choices. The stored DefaultDueDate is an index into this list, and index 1 and
        /// index 3 enable the TodayPlusDays and DayOfMonth entries.
        /// </summary>
        ArrayList arrTermin = new ArrayList();
		/// <summary>
		/// Shift choices, shared by the ShiftDate and StandingOrderShiftDate entries; each stores
		/// its own index into this list.
		/// </summary>
		ArrayList arrShift = new ArrayList();
		/// <summary>
		/// Default-account choices. The stored DefaultAccount index 1 is the choice that makes the
		/// single-account entry editable.
		/// </summary>
		ArrayList arrAccount = new ArrayList();
		/// <summary>
		/// Account objects offered for the default account. Their ToString text is what the grid
		/// shows and what SaveItem maps back to an account id.
		/// </summary>
		ArrayList arrSingleAccounts = new ArrayList();
		ArrayList arrWinFibuBuchungsdatum = new ArrayList();
        /// <summary>
        /// Day counts offered for standing-order generation. Unlike the other choice lists, the
        /// setting stores the number itself and not a list position.
        /// </summary>
        ArrayList arrSONumberDaysInAdvance = new ArrayList();
        /// <summary>
        /// Booking-mode choices. A mode's integer value is used directly as its index into this
        /// list.
        /// </summary>
        ArrayList arrWinFibuModes = new ArrayList();

        /// <summary>
        /// MainTitle and Caption are set after InitializeComponent because the designer code sets
        /// them to false and "". Setting them earlier would be overwritten.
        /// </summary>
        public IxsaTroProperties()
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            InitializeComponent();

            panelTitle1.MainTitle = true;
			panelTitle1.Caption = Strings.String1;
        }
		
		/// <summary>
		/// Alle Elemente anpassen
		/// </summary>
		public void PaintComponent()
		{
			// Applies the global colour settings to the grid. It is called on every Paint of the
			// control, so colour changes show up on the next repaint.
			propertyGridEx1.BackColor = ColorSettings.GlobalBackColor;
			propertyGridEx1.HelpBackColor = ColorSettings.GlobalBackColor;
			propertyGridEx1.LineColor = ColorSettings.GlobalPanelBackColor;
		}

        /// <summary>
        /// Lets the host place this control's reset toolbar in its own tool area.
        /// </summary>
        public ToolStrip GetToolStrip()
        {
            return toolStrip1;
        }

        /// <summary>
        /// Only toolStrip1 is removed from the given panel; no other strips are touched.
        /// </summary>
        public void RemoveAllToolStrips(ToolStripPanel panel)
        {
            panel.Controls.Remove(toolStrip1);
        }

        /// <summary>
        /// Public entry point for a full grid rebuild from the stored settings.
        /// </summary>
        public void ReloadSettings()
        {
            LoadAllProperties();
        }

        #region Eigene Methoden

        /// <summary>
        /// Alle properties auflisten
        /// </summary>
        private void LoadAllProperties()
        {
            // With no current mandator (id zero or below) the method returns before touching
            // anything, so the grid keeps whatever it showed before.
            if (UserContext.Instance.CurrentMandatorId <= 0)
            {
                return;
            }

            // Lade Yes/No Eigenschaften
            arrYesno.Clear();
			// The choice lists are refilled before any loader runs, because the loaders index into
			// them by stored position. An empty list would throw on the first lookup.
			arrYesno.Add(Strings.String2);
			arrYesno.Add(Strings.String3);

            // Lade DueDate Eigenschaften
            arrTermin.Clear();
			arrTermin.Add(Strings.String12);
			arrTermin.Add(Strings.String13);
			arrTermin.Add(Strings.String14);
			arrTermin.Add(Strings.String15);
			arrTermin.Add(Strings.String16);

            // Lade ShiftDate Eigenschaften
            arrShift.Clear();
			arrShift.Add(Strings.String23);
			arrShift.Add(Strings.String24);
			
			// Lade nb of days auto generation std order
			arrSONumberDaysInAdvance.Clear();
			// The choices are the strings "30" and "60", so a stored day count of 30 or 60 matches
			// a choice exactly when it is shown.
			arrSONumberDaysInAdvance.Add(30.ToString());
			arrSONumberDaysInAdvance.Add(60.ToString());

            // Lade SingleAccounts Eigenschaften
            arrSingleAccounts.Clear();
            // Rebuilt on each load, so accounts added elsewhere appear after the next reload. A
            // null collection leaves the list empty, which hides the single-account entry.
            AccountCollection mycol = Account.GetFilteredCollection();
			if ( mycol != null )
			{
				foreach (Account acc in mycol)
				{
					arrSingleAccounts.Add(acc);
                }
            }

            //Lade arrAccount Eigenschaften
            arrAccount.Clear();
			arrAccount.Add(Strings.String28);
			arrAccount.Add(Strings.String29);
			arrAccount.Add(Strings.DebitAccountDefaultNone);

            // Lade WinFibuBuchungsdatum Eigenschaften
            arrWinFibuBuchungsdatum.Clear();
			arrWinFibuBuchungsdatum.Add(Strings.String48);
			arrWinFibuBuchungsdatum.Add(Strings.String49);

            arrWinFibuModes.Clear();
            arrWinFibuModes.Add(Strings.WinFibuBookingMode_Payment);
            arrWinFibuModes.Add(Strings.WinFibuBookingMode_AccountMovement);
            arrWinFibuModes.Add(Strings.WinFibuBookingMode_None);

            // Clearing the grid and both tracking lists first keeps every label once in each list.
            // The per-loader Remove calls find nothing on this path and only matter when SaveItem
            // reloads a single entry.
            this.propertyGridEx1.Item.Clear();
            this.yesNoProperty.Clear();
            this.stringProperty.Clear();
            //Lade die Eigenschaften
            LoadShowOverdue();
			LoadShowPaymentTypeTools();
			LoadShowWirPaymentTools();
            LoadShowHistory();
			// Example: a stored DefaultDueDate of 1 enables TodayPlusDays and disables DayOfMonth;
			// 3 does the reverse; 0, 2 or 4 (the default) enables neither.
			int iDueDateIndex = LoadDueDate();
			LoadTodayPlusDays( iDueDateIndex == 1 );
			LoadDayOfMonth( iDueDateIndex == 3 );
			LoadShiftDate();
			// The account flag is only true when accounts exist. Example: with no accounts, a
			// stored DefaultAccount of 1 falls back to 0, so the single-account entry stays
			// hidden.
			int iAccountIndex = LoadAccount(arrSingleAccounts.Count > 0);
			LoadAccountNumbers(iAccountIndex == 1 && arrSingleAccounts.Count > 0);
            LoadRoundAmount();
            LoadXferJournal();
            LoadXferAutomatic();
            LoadAbsenderID();
            LoadAuftraggeberID();
			LoadFilenameMask();
			// The accounting entries are only built when a WinFibu kernel handle is present.
			// Without one, none of the WinFibu labels exist in the grid or in the tracking lists.
			if ( UserContext.Instance.WinFibuKernel != IntPtr.Zero )
			{
                // The mode decides the rest. None hides the display, date and text entries, and
                // only Payment adds the Nachfuehren entry at all.
                Defaults.FibuBookingMode winFibuBookingMode = LoadWinFibuMode();
				bool visible = winFibuBookingMode != Defaults.FibuBookingMode.None;
                LoadWinFibuNachfuehren(winFibuBookingMode == Defaults.FibuBookingMode.Payment);
                LoadWinFibuAnzeigen(visible);
				LoadWinFibuBuchungsdatum(visible);
				LoadWinFibuBuchungstext(visible);
			}
            // The standing-order entries are added last, after the conditional accounting block,
            // whether or not that block ran.
            LoadDaysInFutureGenerationStandingOrder();
            LoadStandingOrderShiftDate();

            // Any exception from Refresh is swallowed, so a failed redraw leaves the loaded items
            // in place instead of aborting the load.
            try
			{
				// Das Property Grid nicht auf invalid setzen (da können zVisible/zInvisible Animations-Fehler entstehen)
				propertyGridEx1.Refresh();
			}
			catch {}
		}

		/// <summary>
		/// LoadStandingOrderShiftDate
		/// </summary>
        private int LoadStandingOrderShiftDate()
        {
			// Letzten property löschen
			this.propertyGridEx1.Item.Remove(Strings.StandingOrderShiftDay);

            // Default 0 is the first shift choice. The stored value must be 0 or 1, because it is
            // used directly as an index into arrShift.
            int shiftDateVal = Settings.GetProfileInt("IxsaTro", "StandingOrderShiftDate"
                , 0/*default value*/, null, false);

			// The entry is added with the first choice and then given the choice list and the
			// stored selection through the last item in the collection, the same pattern every
			// choice loader uses.
			propertyGridEx1.Item.Add(Strings.StandingOrderShiftDay, arrShift[0], false, Strings.StandingOrder, Strings.String25, true);
			propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Choices = new CustomChoices(arrShift, false);
			propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Value = arrShift[shiftDateVal].ToString();

			return shiftDateVal;
		}

		/// <summary>
		/// LoadDaysInFutureGenerationStandingOrder
		/// </summary>
        private void LoadDaysInFutureGenerationStandingOrder()
        {
            int StandingOrderDaysInAdvance
                = Settings.GetProfileInt("IxsaTro", "StandingOrderDaysInAdvance", 30, null, false);

			// Letzten property löschen
			this.propertyGridEx1.Item.Remove(Strings.NbDaysInFutureGenerationSO);

            // Despite its name, this holds the stored day count (default 30) and not a list
            // position, and it becomes the shown value as a string.
            int selectedIndex = Settings.GetProfileInt("IxsaTro", "StandingOrderDaysInAdvance", 30, null, false);

			// An empty description string is passed here, unlike the other choice entries.
			propertyGridEx1.Item.Add(Strings.NbDaysInFutureGenerationSO, arrSONumberDaysInAdvance[0].ToString(), false, Strings.StandingOrder, "", true);
			propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Choices = new CustomChoices(arrSONumberDaysInAdvance, false);
			propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Value = selectedIndex.ToString();
		}

        /// <summary>
        /// Lade ShowOverdue Eigenschaft
        /// </summary>
        private void LoadShowOverdue()
        {
            bool ShowOverdue
                = Settings.GetProfileBool("IxsaTro", "ShowOverdue"
                , true/*default value*/, null, false);

            // The helper returns the grid index of the new item, which is added to yesNoProperty.
            // Tracking it there is what lets SaveYesNoProperty write later edits under the
            // "ShowOverdue" key.
            int idx = CustomPropertyFunction.LoadYesNoProperty(this.propertyGridEx1, Strings.String4, Strings.String5, Strings.String6, "ShowOverdue", ShowOverdue, true, true);
            this.yesNoProperty.Add(this.propertyGridEx1.Item[idx]);
        }

        /// <summary>
        /// Lade ShowPaymentTypeTools Eigenschaft
        /// </summary>
        private void LoadShowPaymentTypeTools()
        {
            // Default false. The reset button sets PaymentsShowPaymentTypeTools to the same value,
            // so the two places have to stay in step.
            bool showPaymentTypeTools
                = Settings.GetProfileBool("IxsaTro", "ShowPaymentTypeTools"
                , false/*default value*/, null, false);

            int idx = CustomPropertyFunction.LoadYesNoProperty(this.propertyGridEx1, Strings.String59, Strings.String10, Strings.String60, "ShowPaymentTypeTools", showPaymentTypeTools, false, true);
            this.yesNoProperty.Add(this.propertyGridEx1.Item[idx]);
        }

        /// <summary>
        /// Lade ShowWirPaymentTools Eigenschaft
        /// </summary>
        private void LoadShowWirPaymentTools()
        {
            // The default comes from Defaults.DefaultShowWirPaymentTools, the same constant the
            // reset button assigns to UserContext.
            bool showWirPaymentTools
                = Settings.GetProfileBool("IxsaTro", "ShowWirPaymentTools"
                , Defaults.DefaultShowWirPaymentTools/*default value*/, null, false);

            int idx = CustomPropertyFunction.LoadYesNoProperty(this.propertyGridEx1, Strings.String61, Strings.String10, Strings.String62, "ShowWirPaymentTools", showWirPaymentTools, Defaults.DefaultShowWirPaymentTools, true);
            this.yesNoProperty.Add(this.propertyGridEx1.Item[idx]);
        }

        /// <summary>
        /// Lade ShowHistory Eigenschaft
        /// </summary>
        private void LoadShowHistory()
        {
            // The local variable named ShowOverdue holds the ShowHistory setting here. Its default
            // true matches the reset button.
            bool ShowOverdue
                = Settings.GetProfileBool("IxsaTro", "ShowHistory"
                , true/*default value*/, null, false);

            int idx = CustomPropertyFunction.LoadYesNoProperty(this.propertyGridEx1, Strings.String57, Strings.String5, Strings.String58, "ShowHistory", ShowOverdue, true, true);
            this.yesNoProperty.Add(this.propertyGridEx1.Item[idx]);
        }

        /// <summary>
        /// Lade DueDate Eigenschaft
        /// Gibt den Iundex der selektierten Eigenschaft zurück
        /// </summary>
        private int LoadDueDate()
        {
			// Letzten property löschen
			this.propertyGridEx1.Item.Remove(Strings.String9);
	
			// Default 4 selects the last due-date choice, which enables neither dependent entry. A
			// stored value outside 0..4 would make the arrTermin lookup below throw.
			int iDefaultDueDate
				= Settings.GetProfileInt("IxsaTro", "DefaultDueDate"
				, 4/*default value*/, null, false);

			propertyGridEx1.Item.Add(Strings.String9, arrTermin[4], false, Strings.String10, Strings.String11, true);
			propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Choices = new CustomChoices(arrTermin, false);
			propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Value = arrTermin[iDefaultDueDate].ToString();

            // The returned index is what LoadAllProperties uses to enable TodayPlusDays (index 1)
            // or DayOfMonth (index 3).
            return iDefaultDueDate;
        }

        /// <summary>
        /// Lade ShiftDate Eigenschaft
        /// Gibt den Index der selektierten Eigenschaft zurück
        /// </summary>
        private int LoadShiftDate()
        {
			// Letzten property löschen
			this.propertyGridEx1.Item.Remove(Strings.String22);

            // The stored index must be 0 or 1 for the arrShift lookup below.
            int iShiftDate
                = Settings.GetProfileInt("IxsaTro", "ShiftDate"
                , 0/*default value*/, null, false);

			propertyGridEx1.Item.Add(Strings.String22, arrShift[0], false, Strings.String10, Strings.String25, true);
			propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Choices = new CustomChoices(arrShift, false);
			propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Value = arrShift[iShiftDate].ToString();

            return iShiftDate;
        }

        /// <summary>
        /// Lade TodayPlusDays Eigenschaft
        /// </summary>
        private void LoadTodayPlusDays( bool enabled )
        {
			// The entry is removed from both the grid and stringProperty because SaveItem calls
			// this loader alone after a due-date change. Without the removal the grid would gain a
			// second TodayPlusDays item on each change.
			this.propertyGridEx1.Item.Remove(Strings.String17);
			this.RemovePropertyFromArray(this.stringProperty, Strings.String17);
            int TodayPlusDays
                = Settings.GetProfileInt("IxsaTro", "TodayPlusDays"
                , 30/*default value*/, null, false);
	
			// Stored as an integer but edited as text. ValidateItem limits edits to 0..90, and the
			// value is saved through SaveStringProperty as the typed string.
			int idx = CustomPropertyFunction.LoadStringProperty(this.propertyGridEx1, Strings.String17, Strings.String10, Strings.String18, "TodayPlusDays", TodayPlusDays.ToString(), "30", enabled );
            this.stringProperty.Add(this.propertyGridEx1.Item[idx]);
        }

        /// <summary>
        /// Lade DayOfMonth Eigenschaft
        /// </summary>
        private void LoadDayOfMonth( bool enabled )
        {
			// Removed first for the same reason as TodayPlusDays: SaveItem reloads this entry
			// alone when the due date changes.
			this.propertyGridEx1.Item.Remove(Strings.String19);
			this.RemovePropertyFromArray(this.stringProperty, Strings.String19);
            int DayOfMonth
                = Settings.GetProfileInt("IxsaTro", "DayOfMonth"
                , 30/*default value*/, null, false);

			// ValidateItem accepts 1..31 for this entry. The stored default of 30 lies in that
			// range.
			int idx = CustomPropertyFunction.LoadStringProperty(this.propertyGridEx1, Strings.String19, Strings.String10, Strings.String20, "DayOfMonth", DayOfMonth.ToString(), "30", enabled );
            this.stringProperty.Add(this.propertyGridEx1.Item[idx]);
        }

        /// <summary>
        /// Lade Account Eigenschaft
        /// Gibt den Index der selektierten Eigenschaft zurück
        /// </summary>
        private int LoadAccount(bool accountsAvailable)
        {
			//Letzten property löschen
			this.propertyGridEx1.Item.Remove(Strings.String26);

            // Default 0. The value is kept as read except for the two adjustments below, and the
            // unadjusted value is returned to the caller.
            int DefaultAccount
                = Settings.GetProfileInt("IxsaTro", "DefaultAccount"
                , 0/*default value*/, null, false);
			
			// Example: no single accounts and a stored 1 gives 0, so the grid shows the first
			// choice and the account-number entry stays hidden.
			if (!accountsAvailable && DefaultAccount == 1)
			{
				// Release 6.0: Keine Kasse/Bankomat verfügbar
				DefaultAccount = 0;
			}

			propertyGridEx1.Item.Add(Strings.String26, arrAccount[0], false, Strings.String10, Strings.String27, true);
			propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Choices = new CustomChoices(arrAccount, false);
			// Release 6.0: Index-Fehler vermeiden
			if (DefaultAccount < arrAccount.Count)
			{
				propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Value = arrAccount[DefaultAccount].ToString();
			}
			else
			{
				propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Value = arrAccount[0].ToString();
			}

			return DefaultAccount;
        }

        /// <summary>
        /// Lade AccountNumbers Eigenschaft
        /// </summary>
        private void LoadAccountNumbers(bool visible)
        {
			//Letzten property löschen
			this.propertyGridEx1.Item.Remove(Strings.String31);
			
			// An empty or unparsable stored id leaves DefaultAccountId at Guid.Empty, which later
			// triggers the write-back below.
			Guid DefaultAccountId = Guid.Empty;
			Utilities.GuidTryParse(Settings.GetProfileString("IxsaTro", "DefaultAccountId", "", null, false), out DefaultAccountId );
			
			//Account for ID holen
			string acc = Account.GetAccountFromID(DefaultAccountId, true);
			string firstAcc = string.Empty;
			if (arrSingleAccounts.Count > 0)
			{
				firstAcc = arrSingleAccounts[0].ToString();
			}
			if (acc == string.Empty)
			{
				acc = firstAcc;
			}

			// Eigenschaft setzen
			propertyGridEx1.Item.Add(Strings.String31, firstAcc, false, Strings.String10, Strings.String32, arrSingleAccounts.Count > 0 && visible);
			propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Choices = new CustomChoices(arrSingleAccounts, false);
			propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Value = acc;

			// GUID in settings aktualisieren falls leder.
			if (visible && DefaultAccountId == Guid.Empty)
			{
				Guid id = Utilities.GetSafeGuid(Account.GetIDFromAccount( KindOfDB.UserData, firstAcc, true, false ));
				if( id != Guid.Empty )
				{
					Settings.WriteProfileString( "IxsaTro", "DefaultAccountId", id.ToString() );
				}
			}
        }

        /// <summary>
        /// Lade RoundAmount Eigenschaft
        /// </summary>
        private void LoadRoundAmount()
        {
            // The settings key is "RoundCHFAmount", which SaveYesNoProperty uses through the
            // item's Tag.
            bool roundAmount
                = Settings.GetProfileBool("IxsaTro", "RoundCHFAmount"
                , true/*default value*/, null, false);

            int idx = CustomPropertyFunction.LoadYesNoProperty(this.propertyGridEx1, Strings.String33, Strings.String10, Strings.String34, "RoundCHFAmount", roundAmount, true, true);
            this.yesNoProperty.Add(this.propertyGridEx1.Item[idx]);
        }

        /// <summary>
        /// Lade XferJournal Eigenschaft
        /// </summary>
        private void LoadXferJournal()
        {
            bool printJournal
                = Settings.GetProfileBool("IxsaTro", "PrintJournal"
                , true/*default value*/, null, false);

            int idx = CustomPropertyFunction.LoadYesNoProperty(this.propertyGridEx1, Strings.String40, Strings.String37, Strings.String41, "PrintJournal", printJournal, true, true);
            this.yesNoProperty.Add(this.propertyGridEx1.Item[idx]);
        }

        /// <summary>
        /// Lade XferArchive Eigenschaft
        /// </summary>
        private void LoadXferArchive()
        {
            // Yes/no entry for the "ArchivwelleTros" key, default true, filed under the same
            // category as the transfer settings.
            bool archivwelleTros
                = Settings.GetProfileBool("IxsaTro", "ArchivwelleTros"
                , true/*default value*/, null, false);

            int idx = CustomPropertyFunction.LoadYesNoProperty(this.propertyGridEx1, Strings.String39, Strings.String37, Strings.String42, "ArchivwelleTros", archivwelleTros, true, true);
            this.yesNoProperty.Add(this.propertyGridEx1.Item[idx]);
        }

        /// <summary>
        /// Lade XferAutomatic Eigenschaft
        /// </summary>
        private void LoadXferAutomatic()
        {
            bool transferAutomatic
                = Settings.GetProfileBool("IxsaTro", "AutoTransfer"
                , true/*default value*/, null, false);

            int idx = CustomPropertyFunction.LoadYesNoProperty(this.propertyGridEx1, Strings.String38, Strings.String37, Strings.String43, "AutoTransfer", transferAutomatic, true, true);
            this.yesNoProperty.Add(this.propertyGridEx1.Item[idx]);
        }
		
		/// <summary>
		/// Lade Iso20022Option Eigenschaft
		/// </summary>
		private void LoadIso20022Option()
		{
			// Yes/no entry for "Iso20022Option". The same Defaults constant is passed as both the
			// stored default and the reset default.
			bool iso20022Option = Settings.GetProfileBool( "IxsaTro", "Iso20022Option",
				Defaults.DefaultIso20022Option, null, false );

			int idx = CustomPropertyFunction.LoadYesNoProperty( this.propertyGridEx1,
				Strings.String65, Strings.String37, Strings.String66, "Iso20022Option",
				iso20022Option, Defaults.DefaultIso20022Option, true );
	
			this.yesNoProperty.Add( propertyGridEx1.Item[idx] );
		}

        /// <summary>
        /// Lade AbsenderID Eigenschaft
        /// </summary>
        private void LoadAbsenderID()
        {
			// Default "CLXPM". ValidateItem trims edits of this entry and requires exactly five
			// characters or an empty value.
			string sAbsenderID = Settings.GetProfileString("IxsaTro", "AbsenderID", "CLXPM", null, false);

			int idx = CustomPropertyFunction.LoadStringProperty(this.propertyGridEx1, Strings.String44, Strings.String37, Strings.String46, "AbsenderID", sAbsenderID, "CLXPM", true);
            this.stringProperty.Add(this.propertyGridEx1.Item[idx]);
        }

        /// <summary>
        /// Lade AuftraggeberID Eigenschaft
        /// </summary>
        private void LoadAuftraggeberID()
        {
			// Same default and the same five-character-or-empty rule as AbsenderID, applied in a
			// separate branch of ValidateItem.
			string sAuftraggeberID = Settings.GetProfileString("IxsaTro", "AuftraggeberID", "CLXPM", null, false);

			int idx = CustomPropertyFunction.LoadStringProperty(this.propertyGridEx1, Strings.String45, Strings.String37, Strings.String47, "AuftraggeberID", sAuftraggeberID, "CLXPM", true);
            this.stringProperty.Add(this.propertyGridEx1.Item[idx]);
        }

		private void LoadFilenameMask()
		{
			// The default mask comes from Defaults and is also given to the helper as the reset
			// default. ValidateItem requires 1..50 characters and valid filename characters.
			string mask = ZalroRix.Shared.DAL.DalUserData.Settings.GetProfileString( "IxsaTro", "PaymentFilenameMask",
				ZalroRix.Shared.Core.Defaults.defaultPaymentFilenameMask, null, false );

			int idx = ZalroRix.Shared.GUI.Controls.PropertyGrid.CustomPropertyFunction.LoadStringProperty(
				this.propertyGridEx1, Strings.String63, Strings.String37, Strings.String64,
				"PaymentFilenameMask", mask, ZalroRix.Shared.Core.Defaults.defaultPaymentFilenameMask, true );

			stringProperty.Add( propertyGridEx1.Item[idx] );
		}

        /// <summary>
        /// Lade WinFibuNachfuehren Eigenschaft
        /// </summary>
        private bool LoadWinFibuNachfuehren(bool visible)
        {
			//Letzten property löschen
			this.propertyGridEx1.Item.Remove(Strings.String50);
			// The entry is removed from the grid and from yesNoProperty because SaveItem reloads
			// it when the booking mode changes.
			this.RemovePropertyFromArray(this.yesNoProperty, Strings.String50);
			
			bool winFibuNachfuehren
				= Settings.GetProfileBool("IxsaTro", "WinFibuNachfuehren"
				, true/*default value*/, null, false);
            // Unlike the other WinFibu entries, this one is only added when shown. Outside Payment
            // mode it is absent from the grid, but the stored value is still read and returned.
            if (visible)
            {
                int idx = CustomPropertyFunction.LoadYesNoProperty(this.propertyGridEx1, Strings.String50, Strings.String21, Strings.String51, "WinFibuNachfuehren", winFibuNachfuehren, true, true);
                this.yesNoProperty.Add(this.propertyGridEx1.Item[idx]);
            }
			return winFibuNachfuehren;
        }

        /// <summary>
        /// Lade WinFibuAnzeigen Eigenschaft
        /// </summary>
        private void LoadWinFibuAnzeigen(bool visible)
        {
			//Letzten property löschen
			this.propertyGridEx1.Item.Remove(Strings.String55);
			this.RemovePropertyFromArray(this.yesNoProperty, Strings.String55);
			
			bool winFibuAnzeigen
				= Settings.GetProfileBool("IxsaTro", "WinFibuAnzeigen"
				, true/*default value*/, null, false);

			// Always re-added. The visibility flag is passed as the last argument, so the entry
			// exists in the grid even when accounting is off.
			int idx = CustomPropertyFunction.LoadYesNoProperty(this.propertyGridEx1, Strings.String55, Strings.String21, Strings.String56, "WinFibuAnzeigen", winFibuAnzeigen, true, visible);
			this.yesNoProperty.Add(this.propertyGridEx1.Item[idx]);
        }

		private Defaults.FibuBookingMode LoadWinFibuMode()
		{
			//Letzten property löschen
			this.propertyGridEx1.Item.Remove(Strings.WinFibuBookingMode);

			// The mode's integer value is used as an index into arrWinFibuModes. The list order
			// (Payment, AccountMovement, None) therefore has to follow the enum's numbering, and
			// SaveItem stores the chosen list index under WinFibuMode.
			int winFibuMode = (int) Settings.GetFibuBookingMode();

            propertyGridEx1.Item.Add(Strings.WinFibuBookingMode, arrWinFibuModes[0], false, Strings.String21, Strings.WinFibuBookingMode_Description, true);
            propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Choices = new CustomChoices(arrWinFibuModes, false);
			propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Value = arrWinFibuModes[winFibuMode].ToString();

			// The same integer is cast back to the enum, so LoadAllProperties can decide which
			// dependent entries to show.
			return (Defaults.FibuBookingMode) winFibuMode;
		}

        /// <summary>
        /// Lade WinFibuBuchungsdatum Eigenschaft
        /// </summary>
        private void LoadWinFibuBuchungsdatum(bool visible)
        {
			//Letzten property löschen
			this.propertyGridEx1.Item.Remove(Strings.String30);

            // Despite its name, idx is the stored list position, 0 or 1, used below as an index
            // into arrWinFibuBuchungsdatum.
            int idx
                = Settings.GetProfileInt("IxsaTro", "WinFibuBuchungsdatum"
                , 0/*default value*/, null, false);

            // Not removed from any tracking list, because choice entries are saved by label in
            // SaveItem and not through stringProperty or yesNoProperty.
            propertyGridEx1.Item.Add(Strings.String30, arrWinFibuBuchungsdatum[0], false, Strings.String21, Strings.String52, visible);
			propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Choices = new CustomChoices(arrWinFibuBuchungsdatum, false);
			propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Value = arrWinFibuBuchungsdatum[idx].ToString();
        }

        /// <summary>
        /// Lade WinFibuBuchungstext Eigenschaft
        /// </summary>
        private void LoadWinFibuBuchungstext(bool visible)
        {
			//Letzten property löschen
			this.propertyGridEx1.Item.Remove(Strings.String53);
			// The default text is given twice: once as the fallback when nothing is stored, and
			// once as the value the reset menu restores.
			this.RemovePropertyFromArray(this.stringProperty, Strings.String53);
			
			String winFibuBuchungstext
				= Settings.GetProfileString("IxsaTro", "WinFibuBuchungstext"
				, "%BT - %BE1, %BE4"/*default value*/, null, false);

			int idx = CustomPropertyFunction.LoadStringProperty(this.propertyGridEx1, Strings.String53, Strings.String21, Strings.String54, "WinFibuBuchungstext", winFibuBuchungstext, "%BT - %BE1, %BE4", visible);
			this.stringProperty.Add(this.propertyGridEx1.Item[idx]);
		}

		/// <summary>
		/// Entfernt die aktuelle Property mit dem übergebenen Namen aus dem entsprechenden Array.
		/// </summary>
		private void RemovePropertyFromArray(ArrayList array, string propertyName)
		{
			// Only the first entry with a matching name is removed.
			foreach (CustomProperty property in array)
			{
				if (property.Name == propertyName)
				{
					// Property aus Liste entfernen
					array.Remove(property);
					// Returning right after Remove is required: changing an ArrayList while a
					// foreach enumerates it makes the next step of the enumeration throw
					// InvalidOperationException.
					return;
				}
			}
		}
        #endregion

        #region Event Handling

        /// <summary>
        /// Returns false when the changed entry breaks its rule, and then PropertyValueChanged
        /// skips saving. Labels with no rule here are always accepted.
        /// </summary>
        private bool ValidateItem(PropertyValueChangedEventArgs e)
        {
            // TodayPlusDays must lie in 0..90 days.
            if (e.ChangedItem.Label == Strings.String17)
            {
                // ValidateItemRange
                if (!CustomPropertyFunction.ValidateItemRange(this.propertyGridEx1, e, 0, 90))
                {
                    return false;
                }
            }
            else
            {
                // DayOfMonth must lie in 1..31.
                if (e.ChangedItem.Label == Strings.String19)
                {
                    // ValidateItemRange
                    if (!CustomPropertyFunction.ValidateItemRange(this.propertyGridEx1, e, 1, 31))
                    {
                        return false;
                    }
                }
                else
                {
                    if (e.ChangedItem.Label == Strings.String44)
                    {
                        // Leerzeichen am Anfang und Ende entfernen
                        string newTrimmedValue = e.ChangedItem.Value.ToString().Trim();
                        e.ChangedItem.PropertyDescriptor.SetValue(this.propertyGridEx1.SelectedObject, newTrimmedValue);

                        // ValidateItemLength
                        if (!CustomPropertyFunction.ValidateItemLength(this.propertyGridEx1, e, 5/*Min*/, 5/*Max*/, true/*AllowEmpty*/))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // AuftraggeberID gets the same trim and five-character-or-empty rule as
                        // AbsenderID.
                        if (e.ChangedItem.Label == Strings.String45)
                        {
                            // Leerzeichen am Anfang und Ende entfernen
                            string newTrimmedValue = e.ChangedItem.Value.ToString().Trim();
                            e.ChangedItem.PropertyDescriptor.SetValue(this.propertyGridEx1.SelectedObject, newTrimmedValue);

                            // ValidateItemLength
                            if (!CustomPropertyFunction.ValidateItemLength(this.propertyGridEx1, e, 5/*Min*/, 5/*Max*/, true/*AllowEmpty*/))
                            {
                                return false;
                            }
                        }
                        else if (e.ChangedItem.Label == Strings.String63)
                        {
                            // Leerzeichen am Anfang und Ende entfernen
                            string newTrimmedValue = e.ChangedItem.Value.ToString().Trim();
                            e.ChangedItem.PropertyDescriptor.SetValue(this.propertyGridEx1.SelectedObject, newTrimmedValue);

                            // ValidateItemLength
                            if (!CustomPropertyFunction.ValidateItemLength(this.propertyGridEx1, e, 1/*Min*/, 50/*Max*/, false/*AllowEmpty*/))
                            {
                                return false;
                            }                            
                            // Validate filename characters
                            if (!CustomPropertyFunction.ValidateFilenameCharacters(this.propertyGridEx1, e))
							{
								return false;
							}
                        }                  
                   }              
                }
            }
            return true;
        }

        /// <summary>
        /// Speichere/Validiere Eigenschaft
        /// </summary>
        private void SaveItem(GridItem e)
        {
	   		// Yes/no entries are checked first, then free-text entries, then the fixed choice
	   		// labels. A label found in yesNoProperty is saved there and none of the later branches
	   		// run for it.
	   		if(this.SaveYesNoProperty(e))
			{
				if (e.Label == Strings.String4)
				{
                    // Besides the stored flag, four yes/no entries also update the matching
                    // UserContext flag and fire an EventCenter notification, so open views change
                    // without a reload. Other yes/no entries are only written.
                    UserContext.Instance.PaymentsShowOverdue = e.Value.ToString() == Strings.String2;
					EventCenter.FirePendingPaymentsChanged(Guid.Empty);
					return;
				}
				if (e.Label == Strings.String59)
				{
                    UserContext.Instance.PaymentsShowPaymentTypeTools = e.Value.ToString() == Strings.String2;
					EventCenter.FireRefreshPendingPaymentsToolbar();
					return;
				}
				if (e.Label == Strings.String61)
				{
                    UserContext.Instance.PaymentsShowWirPaymentTools = e.Value.ToString() == Strings.String2;
					EventCenter.FireRefreshPendingPaymentsToolbar();
					return;
				}
				if (e.Label == Strings.String57)
				{
                    UserContext.Instance.PaymentsShowHistory = e.Value.ToString() == Strings.String2;
					EventCenter.FirwelleTroHistoryVisibleChanged();
					return;
				}
				return;
			}
			
			// A label tracked in stringProperty has been written under its Tag key by this call,
			// and nothing else is needed.
			if(this.SaveStringProperty(e))
			{
				return;
			}
			
			//Next yearly runing to generate Soid
			if (e.Label == Strings.StandingOrderShiftDay)
			{
				// The list position, not the text, is stored under StandingOrderShiftDate,
				// matching what LoadStandingOrderShiftDate reads back.
				int selectedIndex = arrShift.IndexOf(e.Value.ToString());
				Settings.WriteProfileInt("IxsaTro", "StandingOrderShiftDate", selectedIndex);
				return;
			}

			//Days in future to gererate standing order runings 
			if (e.Label == Strings.NbDaysInFutureGenerationSO)
			{
				// The chosen text is stored as a number. With the choices "30" and "60" the parse
				// yields that number; a failed parse would leave days at 0, and 0 would be
				// written.
				int days;
				int.TryParse((String)e.Value, out days );
				Settings.WriteProfileInt("IxsaTro", "StandingOrderDaysInAdvance", days);
				return;
			}

			if (e.Label == Strings.String9)
			{
				// The due-date index is stored, and the two dependent entries are rebuilt at once
				// with the new flags. Example: choosing index 3 disables TodayPlusDays and enables
				// DayOfMonth.
				int selectedIndex = arrTermin.IndexOf(e.Value.ToString());
				Settings.WriteProfileInt("IxsaTro", "DefaultDueDate", selectedIndex);
				// Die Eigenschaften anpassen
				LoadTodayPlusDays( selectedIndex == 1 );
				LoadDayOfMonth( selectedIndex == 3 );
				// Und zeichnen
				this.propertyGridEx1.Refresh();
				return;
			}

			if (e.Label == Strings.String22)
			{
				// The index into arrShift is stored under ShiftDate; no other entries depend on
				// it.
				int selectedIndex = arrShift.IndexOf(e.Value.ToString());
				Settings.WriteProfileInt("IxsaTro", "ShiftDate", selectedIndex);
				return;
			}

			if (e.Label == Strings.String26)
			{
				// Storing the index and reloading the account-number entry keeps it editable only
				// for index 1 and only when accounts exist.
				int selectedIndex = arrAccount.IndexOf(e.Value.ToString());
				Settings.WriteProfileInt("IxsaTro", "DefaultAccount", selectedIndex);
				//Account Numbers anpassen
				LoadAccountNumbers(selectedIndex == 1 && arrSingleAccounts.Count > 0);
				// Und zeichnen
				this.propertyGridEx1.Refresh();
				return;
			}
			
            if (e.Label == Strings.String31)
            {
				// The displayed account text is mapped back to its id, and the id is stored, which
				// is what LoadAccountNumbers parses on the next load.
				Guid newAcountID = Account.GetIDFromAccount(KindOfDB.UserData, e.Value.ToString(), true, false).Value;
				Settings.WriteProfileString("IxsaTro", "DefaultAccountId", newAcountID.ToString());
				return;
            }
			
            if (e.Label == Strings.String30)
            {
                // The booking-date choice is stored as its list position, 0 or 1.
                int selectedIndex = arrWinFibuBuchungsdatum.IndexOf(e.Value.ToString());
                Settings.WriteProfileInt("IxsaTro", "WinFibuBuchungsdatum", selectedIndex);
                this.propertyGridEx1.Refresh();	// Damit Buchungstext/Buchungsdatum angezeigt oder verborgen wird
                return;
            }

            if (e.Label == Strings.String50)
            {
                // This branch stores the flag and rebuilds the display, date and text entries from
                // the current booking mode. The date entry also depends on the kernel handle.
                bool binValue = (e.Value.ToString() == Strings.String2);
                Settings.WriteProfileBool("IxsaTro", "WinFibuNachfuehren", binValue);
				Boolean showAccounting = (Settings.GetFibuBookingMode() != Defaults.FibuBookingMode.None);
				LoadWinFibuAnzeigen(showAccounting);
				LoadWinFibuBuchungsdatum(showAccounting && UserContext.Instance.WinFibuKernel != IntPtr.Zero);
				LoadWinFibuBuchungstext(showAccounting);
				propertyGridEx1.Refresh();	// Damit Buchungstext/Buchungsdatum angezeigt oder verborgen wird
				return;
			}

			if (e.Label == Strings.WinFibuBookingMode)
			{
				// The list position is stored as the mode, which relies on arrWinFibuModes
				// following the enum's numbering.
				int selectedIndex = arrWinFibuModes.IndexOf(e.Value.ToString());
                Settings.WriteProfileInt("IxsaTro", "WinFibuMode", selectedIndex);

				// Accounting entries are shown for every mode except None, and Nachfuehren is
				// re-added only when the Payment entry is chosen.
				bool showAccounting = (int) Defaults.FibuBookingMode.None != selectedIndex;
				LoadWinFibuNachfuehren(selectedIndex == arrWinFibuModes.IndexOf(Strings.WinFibuBookingMode_Payment));
				LoadWinFibuAnzeigen(showAccounting);
				LoadWinFibuBuchungsdatum(showAccounting && UserContext.Instance.WinFibuKernel != IntPtr.Zero);
				LoadWinFibuBuchungstext(showAccounting);
				propertyGridEx1.Refresh();	// Damit Buchungstext/Buchungsdatum angezeigt oder verborgen wird
			}
        }

		/// <summary>
		/// Speichere yes/no toggle properties
        /// </summary>
        private bool SaveYesNoProperty(GridItem e)
        {
            // Each tracked yes/no item is compared by label. A match writes true only when the
            // value equals Strings.String2, under the key held in the item's Tag.
            foreach (CustomProperty item in this.yesNoProperty)
            {
                if (e.Label == item.Name)
                {
                    //Sicherstellen, dass der Wert in der GUI geändert wird
                    bool newValue = e.Value.ToString() == Strings.String2;
                    Settings.WriteProfileBool("IxsaTro", item.Tag.ToString(), newValue);
                    return true;
                }
            }
            // False tells SaveItem to keep looking among the string and choice entries.
            return false;
        }

        /// <summary>
        /// Speichere String Eigenschaft
        /// </summary>
        private bool SaveStringProperty(GridItem e)
        {
            // As with yes/no items, Tag supplies the settings key under "IxsaTro".
            foreach (CustomProperty item in this.stringProperty)
            {
                // The first tracked string item with the same label wins, and its value is written
                // unchanged as text.
                if (e.Label == item.Name)
                {
                    //Sicherstellen, dass der Wert in der GUI geändert wird
                    string newValue = e.Value.ToString();
                    Settings.WriteProfileString("IxsaTro", item.Tag.ToString(), newValue);
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Vom Komponenten Designer generierter Code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only managed components are released when disposing. The base class handles the rest
            // in both cases.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
		

        #region Windows.Forms-Klassen-Designer-generierter Code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IxsaTroProperties));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemReset = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.propertyGridEx1 = new ZalroRix.Shared.GUI.Controls.PropertyGrid.PropertyGridEx();
            this.panelTitle1 = new ZalroRix.Shared.GUI.Controls.Panels.PanelTitle();
            this.contextMenuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemReset});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
			resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // itemReset
            // 
            this.itemReset.Name = "itemReset";
			resources.ApplyResources(this.itemReset, "itemReset");
            this.itemReset.Click += new System.EventHandler(this.zurücksetzenToolStripMenuItem_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1});
			resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Stretch = true;
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Image = Images.reset;
			resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // propertyGridEx1
            // 
            this.propertyGridEx1.ContextMenuStrip = this.contextMenuStrip1;
            // 
            // 
            // 
            this.propertyGridEx1.DocCommentDescription.AccessibleName = resources.GetString("propertyGridEx1.DocCommentDescription.AccessibleName");
            this.propertyGridEx1.DocCommentDescription.AutoEllipsis = true;
            this.propertyGridEx1.DocCommentDescription.Cursor = System.Windows.Forms.Cursors.Default;
            this.propertyGridEx1.DocCommentDescription.Location = ((System.Drawing.Point)(resources.GetObject("propertyGridEx1.DocCommentDescription.Location")));
            this.propertyGridEx1.DocCommentDescription.Name = "";
            this.propertyGridEx1.DocCommentDescription.Size = ((System.Drawing.Size)(resources.GetObject("propertyGridEx1.DocCommentDescription.Size")));
            this.propertyGridEx1.DocCommentDescription.TabIndex = ((int)(resources.GetObject("propertyGridEx1.DocCommentDescription.TabIndex")));
            this.propertyGridEx1.DocCommentImage = null;
            // 
            // 
            // 
            this.propertyGridEx1.DocCommentTitle.Cursor = System.Windows.Forms.Cursors.Default;
            this.propertyGridEx1.DocCommentTitle.Font = ((System.Drawing.Font)(resources.GetObject("propertyGridEx1.DocCommentTitle.Font")));
            this.propertyGridEx1.DocCommentTitle.Location = ((System.Drawing.Point)(resources.GetObject("propertyGridEx1.DocCommentTitle.Location")));
            this.propertyGridEx1.DocCommentTitle.Name = "";
            this.propertyGridEx1.DocCommentTitle.Size = ((System.Drawing.Size)(resources.GetObject("propertyGridEx1.DocCommentTitle.Size")));
            this.propertyGridEx1.DocCommentTitle.TabIndex = ((int)(resources.GetObject("propertyGridEx1.DocCommentTitle.TabIndex")));
            this.propertyGridEx1.DocCommentTitle.UseMnemonic = false;
			resources.ApplyResources(this.propertyGridEx1, "propertyGridEx1");
            this.propertyGridEx1.DrawFlatToolbar = true;
            this.propertyGridEx1.Name = "propertyGridEx1";
            this.propertyGridEx1.SelectedObject = resources.GetObject("propertyGridEx1.SelectedObject");
            this.propertyGridEx1.ShowCustomProperties = true;
            // 
            // 
            // 
            this.propertyGridEx1.ToolStrip.AccessibleName = resources.GetString("propertyGridEx1.ToolStrip.AccessibleName");
            this.propertyGridEx1.ToolStrip.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.propertyGridEx1.ToolStrip.AllowMerge = false;
            this.propertyGridEx1.ToolStrip.AutoSize = ((bool)(resources.GetObject("propertyGridEx1.ToolStrip.AutoSize")));
            this.propertyGridEx1.ToolStrip.CanOverflow = false;
            this.propertyGridEx1.ToolStrip.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("propertyGridEx1.ToolStrip.Dock")));
            this.propertyGridEx1.ToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.propertyGridEx1.ToolStrip.Location = ((System.Drawing.Point)(resources.GetObject("propertyGridEx1.ToolStrip.Location")));
            this.propertyGridEx1.ToolStrip.Name = "";
            this.propertyGridEx1.ToolStrip.Padding = ((System.Windows.Forms.Padding)(resources.GetObject("propertyGridEx1.ToolStrip.Padding")));
            this.propertyGridEx1.ToolStrip.Size = ((System.Drawing.Size)(resources.GetObject("propertyGridEx1.ToolStrip.Size")));
            this.propertyGridEx1.ToolStrip.TabIndex = ((int)(resources.GetObject("propertyGridEx1.ToolStrip.TabIndex")));
            this.propertyGridEx1.ToolStrip.TabStop = true;
            this.propertyGridEx1.ToolStrip.Text = resources.GetString("propertyGridEx1.ToolStrip.Text");
            this.propertyGridEx1.VisibleChanged += new System.EventHandler(this.propertyGridEx1_VisibleChanged);
            this.propertyGridEx1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGridEx1_PropertyValueChanged);
            // 
            // panelTitle1
            // 
            this.panelTitle1.Caption = "";
			resources.ApplyResources(this.panelTitle1, "panelTitle1");
            this.panelTitle1.DrawBorder = true;
            this.panelTitle1.LeftMargin = 8;
            this.panelTitle1.MainTitle = false;
            this.panelTitle1.Name = "panelTitle1";
            this.panelTitle1.TabStop = false;
            // 
            // IxsaTroProperties
            // 
			resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.propertyGridEx1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.panelTitle1);
            this.Name = "IxsaTroProperties";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.IxsaTroProperties_Paint);
            this.contextMenuStrip1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		/// <summary>
		/// Colours are reapplied on every paint of the control.
		/// </summary>
		private void IxsaTroProperties_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			PaintComponent();
		}

		/// <summary>
		/// The reset menu restores the selected entry's default and saves it through SaveItem.
		/// ValidateItem is not called on this path.
		/// </summary>
		private void zurücksetzenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			//Den selektierten wert auf seine default eigenschaft zurücksetzen
			this.propertyGridEx1.ResetSelectedProperty();
			//Geänderten Wert in Ini-Datei ändern
			GridItem item = this.propertyGridEx1.SelectedGridItem;
			// The selected item is read after the reset, so SaveItem writes the restored default
			// and not the old value.
			SaveItem(item);
		}

		/// <summary>
		/// The validation result gates the save: an edit that ValidateItem rejects is never
		/// written.
		/// </summary>
		private void propertyGridEx1_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e)
		{
			if (ValidateItem(e))
			{
				//Geänderten Wert in Ini-Datei ändern
				SaveItem(e.ChangedItem);
			}
		}

		/// <summary>
		/// Although this handles the grid's VisibleChanged event, it tests the control's own
		/// Visible flag. The full reload therefore runs only while the control is shown, and picks
		/// up settings changed elsewhere.
		/// </summary>
		private void propertyGridEx1_VisibleChanged(object sender, System.EventArgs e)
		{
            if (this.Visible)
            {
			    LoadAllProperties();
            }
		}
		#endregion
		#endregion

        /// <summary>
        /// The reset button asks for confirmation first. Any answer other than Yes leaves all
        /// settings untouched.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(Strings.String7, Strings.String8, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            // All "IxsaTro" settings are cleared through this call. The in-memory flags below
            // are then set to the same defaults the loaders use, and listeners are refreshed
            // before the grid reloads.
            Settings.WriteProfileString("IxsaTro", null, null);

            // These values repeat the loaders' defaults (true, false, the Defaults constant,
            // true). If a loader default changes, these lines have to change too, or the views
            // will disagree with the grid after a reset.
            UserContext.Instance.PaymentsShowOverdue = true;
            UserContext.Instance.PaymentsShowPaymentTypeTools = false;
            UserContext.Instance.PaymentsShowWirPaymentTools = Defaults.DefaultShowWirPaymentTools;
            UserContext.Instance.PaymentsShowHistory = true;
            EventCenter.FirePendingPaymentsChanged(Guid.Empty);
            EventCenter.FirwelleTroHistoryVisibleChanged();
            EventCenter.FireRefreshPendingPaymentsToolbar();
            LoadAllProperties();
        }
	}
}
