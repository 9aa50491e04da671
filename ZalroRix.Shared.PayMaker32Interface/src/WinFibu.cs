/*
 * Wraps a native 32-bit ledger kernel DLL. Each wrapper resolves an export by name with
 * GetProcAddress32, turns it into a delegate and calls it against the job handle kept in the
 * UserContext.Instance singleton. LoadKernel only returns the library handle and does not store
 * it. Every wrapper reads the handle from UserContext.Instance.WinFibuKernel, so WFInit must open
 * a job there before the booking, account and dialog calls do anything. Booking calls copy a
 * WinFibuData into a CCBookingDataSmall struct, pass it by reference, then copy the struct back.
 * WFStartWinFibu and WFStartWinFaktura launch the two external executables with command lines
 * built from the current mandator and the feature masks.
 */
using System;

using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Diagnostics;
using ZalroRix.Shared.DAL.DalShared;
using SELLAZA.CoreLib;
using ZalroRix.Shared.SDK;
using ZalroRix.Shared.DAL.DalUserData;
using DalUserData = ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.Core;
using static ZalroRix.Shared.Core.Log.LogManager;
using static ZalroRix.Shared.Core.Constants;

namespace ZalroRix.Shared.PayMaker32Interface {


	/// <summary>
	/// Holds no instance state: all static methods share the kernel handle, job number and VAT
	/// accounting kind stored on UserContext.Instance, and WFDeinit resets the last two.
	/// </summary>
	public class WinFibu {

		public const int MAX_NUMBER_OF_SUB_BOOKINGS = 30;

		/// <summary>
		/// Values written by WFSetCommonLanguage; German is used for any UserLanguage it does not
		/// map explicitly.
		/// </summary>
		private const string PM32LanguageGerman = "german";
		private const string PM32LanguageFrench = "french";
		private const string PM32LanguageItalian = "italian";
		private const string PM32LanguageEnglish = "english";

		// CCPeAb settings
		private const string PM32LanguageSection = "Language";
		/// <summary>
		/// WFSetCommonLanguage writes this section and key into PM32MainSettingsFile, found in the
		/// Settings folder under RootDataPath.
		/// </summary>
		private const string PM32LanguageKey = "CurrentLanguage";
		private const string PM32MainSettingsFile = "PeAbGlobal.cci";

		// CCFibu features
		private const int FEATURE_BM		= 0x0001;
		/// <summary>
		/// Each flag is a distinct power of two, so WFGetFeatures can OR them into one mask without
		/// overlap.
		/// </summary>
		private const int FEATURE_AXL		= 0x0002;
		private const int FEATURE_AXL_STV	= 0x0004;
		private const int FEATURE_AXL_SSV	= 0x0008;
		private const int FEATURE_AXL_SKVT	= 0x0010;
		private const int FEATURE_YELLOWBILL = 0x0020;
		private const int FEATURE_DEMO		= 0x0040;
		private const int FEATURE_CMP		= 0x0080;

		// CCFakt features
		private const int B_FEATURE_BRIRITOR		= 0x0001;
		/// <summary>
		/// Distinct single bits that WFGetBankAssistants ORs together, independent of the FEATURE_
		/// values above.
		/// </summary>
		private const int B_FEATURE_POST	= 0x0002;
		private const int B_FEATURE_OwnBank = 0x0004;
		private const int B_FEATURE_OwnBankMsg = 0x0008;
		private const int B_FEATURE_ALSARIA		= 0x0010;
		private const int B_FEATURE_RBA		= 0x0020;
		private const int B_FEATURE_AGI		= 0x0040;
		private const int B_FEATURE_RAIFF		= 0x0080;

		#region DLLImports
		/// <summary>
		/// Each delegate mirrors one kernel export with the stdcall convention; a StringBuilder
		/// parameter is an output buffer whose size is passed in the int that follows it.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		internal delegate bool CCWF_BookingDlgMWSt(int nJob, ref CCBookingDataSmall data, IntPtr parent, bool bEditAmount);

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		internal delegate bool CCWF_BookingJournal(int job, bool addMode, IntPtr parent);

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		internal delegate double CCWF_CalcMWSTAmount(int nJob, ref CCBookingDataSmall data);

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		internal delegate int CCWF_CheckBookingMWSt(int nJob, ref CCBookingDataSmall data);

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		internal delegate void CCWF_CloseFIBU(int job);

		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		internal delegate bool CCWF_DeleteBooking(int nJob, int lBookID, StringBuilder sbFIBU);

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		internal delegate bool CCWF_DoBookingMWSt(int nJob, ref CCBookingDataSmall data);

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		internal delegate void CCWF_EditAccounts(int nJob, IntPtr parent);

		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		internal delegate void CCWF_GetBookingPeriodStart(int nJob, StringBuilder sbPeriod, int periodLen);

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		internal delegate void CCWF_GetDefaultDateMWSt(int nJob, ref CCBookingDataSmall data, int nDatum, StringBuilder sbTermin);

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		internal delegate bool CCWF_GetFIBUTitle(int job, StringBuilder sbRoot, int rootLen, StringBuilder sbTitle, int titleLen);

		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		internal delegate void CCWF_GetKSTCodeFromKonto(int nJob, string szKonto, StringBuilder sbCode, int nSize);

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		internal delegate int CCWF_GetMWStAbrechnungsart(int nJob);

		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		internal delegate void CCWF_GetMWStCodeFromKonto(int nJob, int lKonto, StringBuilder sbCode, int codeLen, ref double satz, ref double basis);

		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		internal delegate int CCWF_Init(string mandantDir, int featureMask);

		/// <summary>
		/// Returns the job number of the opened ledger; WFInit treats any value above zero as
		/// success and stores it as WinFibuJob.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		internal delegate int CCWF_OpenFIBUEx(IntPtr parent, int hLLJob, int nMandant, string mandant, string path, string password, bool bCallerHasOwnDBJob, bool bUseDefault, bool bSilent);

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		internal delegate bool CCWF_ReadBookingMWSt(int nJob, ref CCBookingDataSmall data);

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		internal delegate bool CCWF_SelectAccount(int nJob, System.Text.StringBuilder sbKonto, int kontoSize, System.Text.StringBuilder sbName/*[out]*/, int nameSize, int nTyp, IntPtr parent);

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		internal delegate bool CCWF_SetLanguage(int job, int language);

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		internal delegate void CCWF_ShowAccounts(int nJob, IntPtr parent);


		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		internal delegate bool CCWF_VerifyAccount(int nJob, string szKonto, StringBuilder sbName, int nameSize, bool bShowError);
		#endregion DLLImports

		/// <summary>
		/// Appends the extensions32 folder to this process's PATH before loading, so DLLs that the
		/// kernel depends on in that folder can be found by the Windows loader. Each call appends
		/// it again.
		/// </summary>
		public static IntPtr LoadKernel(bool ShowError) {
			string wfKern;

			wfKern = UserContext.Instance.ProgramPath;
			wfKern = Path.Combine(wfKern, "extensions32");
			string pathStr = Environment.GetEnvironmentVariable("PATH");
			pathStr += ";" + wfKern;
			Environment.SetEnvironmentVariable("PATH", pathStr);

			wfKern = Path.Combine(wfKern, "SELLAZA.WinFibuKernel.dll");
			try {
				// Only ApplicationException from the loader is caught here; any other exception
				// type reaches the caller.
				return Win32Functions.LoadWin32Library(wfKern);
			}
			catch (ApplicationException e) {
				if (ShowError) {
					MessageBox.Show(e.Message, "Error during DLL loading", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				// A zero handle means failure. If it is stored as WinFibuKernel, WFVerifyFIBU
				// returns false and every wrapper becomes a no-op.
				return IntPtr.Zero;
			}
		}

		/// <summary>
		/// Both conditions are needed: a loaded kernel with a job of zero or less means no ledger
		/// is open, including after a failed WFInit or after WFDeinit.
		/// </summary>
		public static bool WFVerifyFIBU() {
			if (UserContext.Instance.WinFibuKernel == IntPtr.Zero) {
				return false;
			}
			if (UserContext.Instance.WinFibuJob <= 0) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// Clears the job and VAT kind first, so any early exit or failed open leaves the shared
		/// state reading as closed. The return value is true only if CCWF_OpenFIBUEx produced a
		/// positive job.
		/// </summary>
		public static bool WFInit(Form parent, bool bTakeDefault, bool bSilent) {
			UserContext.Instance.WinFibuJob = 0;
			UserContext.Instance.WinFibuMWStArt = WinFibuMWStArt.Null;

			string path = UserContext.Instance.CurrentMandatorPath;

			if (!Directory.Exists(path)) {
				// try to create it first
				Directory.CreateDirectory(path);
			}

			// Migrate old mandator
			if (UserContext.Instance.CurrentMandatorCMOldMandatorNumber > 0) {
				var wpi = new WinPayPaymentImport(PayMaker32Tools.GetUserDataPath());
				wpi.ImportWinFibuDatabases(UserContext.Instance.CurrentMandatorCMPassword, UserContext.Instance.CurrentMandatorCMOldMandatorNumber.ToString());
				wpi.ImportWinFakturaDatabases(UserContext.Instance.CurrentMandatorCMPassword, UserContext.Instance.CurrentMandatorCMOldMandatorNumber.ToString());

				UserContext.Instance.CurrentMandatorCMOldMandatorNumber = 0;
				UserContext.Instance.CurrentMandatorCMPassword = String.Empty;

				DalUserData.Mandator.RemoveOldCMInfo(UserContext.Instance.CurrentMandatorId);
			}

			// Runs before CCWF_Init and CCWF_OpenFIBUEx, so any ledger file rename and winfibu.cci
			// update is finished before the kernel is pointed at this folder.
			CorrectDemoDbError(path);

			if (UserContext.Instance.WinFibuKernel != IntPtr.Zero) {
				if (path.Length > 0) {
					if (Directory.Exists(path)) {

						// Initialisieren
						IntPtr pFunc = Win32Functions.GetProcAddress32(UserContext.Instance.WinFibuKernel, "CCWF_Init");
						// A missing export is skipped silently, and the int returned by CCWF_Init
						// is not checked; only the open result decides success.
						if (pFunc != IntPtr.Zero) {
							((CCWF_Init)Marshal.GetDelegateForFunctionPointer(pFunc, typeof(CCWF_Init))).Invoke(path, WFGetFeatures());
						}

						// FIBU oeffnen
						pFunc = Win32Functions.GetProcAddress32(UserContext.Instance.WinFibuKernel, "CCWF_OpenFIBUEx");
						if (pFunc != IntPtr.Zero) {
							CCWF_OpenFIBUEx openFIBU = (CCWF_OpenFIBUEx)Marshal.GetDelegateForFunctionPointer(pFunc, typeof(CCWF_OpenFIBUEx));
							// Passes 0 as hLLJob and false for CallerHasOwnDBJob; bTakeDefault and
							// bSilent are forwarded unchanged.
							UserContext.Instance.WinFibuJob = openFIBU(parent.Handle, 0, UserContext.Instance.CurrentMandatorNumber, UserContext.Instance.CurrentMandatorName, path, UserContext.Instance.CurrentMandatorCMPassword, /*CallerHasOwnDBJob*/ false, /*takeDefault*/ bTakeDefault, bSilent);
							if (UserContext.Instance.WinFibuJob > 0) {
								// MWST-Art lesen
								UserContext.Instance.WinFibuMWStArt = WFGetMWStAbrechnungsart();
							}
						}
					}
				}
			}

			return UserContext.Instance.WinFibuJob > 0;
		}

		/// <summary>
		/// Closes the job only when the kernel is loaded and a job is open. The job and VAT kind
		/// are reset in every case, while the kernel library itself stays loaded.
		/// </summary>
		public static void WFDeinit() {
			if (UserContext.Instance.WinFibuKernel != IntPtr.Zero) {
				if (UserContext.Instance.WinFibuJob > 0) {
					IntPtr pFunc = Win32Functions.GetProcAddress32(UserContext.Instance.WinFibuKernel, "CCWF_CloseFIBU");
					if (pFunc != IntPtr.Zero) {
						((CCWF_CloseFIBU)Marshal.GetDelegateForFunctionPointer(pFunc, typeof(CCWF_CloseFIBU))).Invoke(UserContext.Instance.WinFibuJob);
					}
				}
			}

			UserContext.Instance.WinFibuJob = 0;
			UserContext.Instance.WinFibuMWStArt = WinFibuMWStArt.Null;
		}

		public static void WFShowJournal(Form parent) {
			// A null parent makes this a no-op. The journal opens with addMode false.
			if (parent != null) {
				if (!WFVerifyFIBU()) {
					return;
				}

				IntPtr pFunc = Win32Functions.GetProcAddress32(UserContext.Instance.WinFibuKernel, "CCWF_BookingJournal");
				if (pFunc != IntPtr.Zero) {
					((CCWF_BookingJournal)Marshal.GetDelegateForFunctionPointer(pFunc, typeof(CCWF_BookingJournal))).Invoke(UserContext.Instance.WinFibuJob, false, parent.Handle);
				}
			}
		}

		public static void WFShowKontenplan(Form parent) {
			if (!WFVerifyFIBU()) {
				return; 
			}

			// parent.Handle is read unguarded, so parent must not be null here. The same applies
			// to WFShowAccounts, WFBookingDlg and SelectAccount.
			IntPtr pFunc = Win32Functions.GetProcAddress32(UserContext.Instance.WinFibuKernel, "CCWF_EditAccounts");
			if (pFunc != IntPtr.Zero) {
				((CCWF_EditAccounts)Marshal.GetDelegateForFunctionPointer(pFunc, typeof(CCWF_EditAccounts))).Invoke(UserContext.Instance.WinFibuJob, parent.Handle);
			}
		}

		public static void WFShowAccounts(Form parent) {
			if (!WFVerifyFIBU()) {
				return;
			}

			IntPtr pFunc = Win32Functions.GetProcAddress32(UserContext.Instance.WinFibuKernel, "CCWF_ShowAccounts");
			if (pFunc != IntPtr.Zero) {
				((CCWF_ShowAccounts)Marshal.GetDelegateForFunctionPointer(pFunc, typeof(CCWF_ShowAccounts))).Invoke(UserContext.Instance.WinFibuJob, parent.Handle);
			}
		}

		public static void WFSetLanguage() {
			if (!WFVerifyFIBU()) {
				return;
			}

			IntPtr pFunc = Win32Functions.GetProcAddress32(UserContext.Instance.WinFibuKernel, "CCWF_SetLanguage");
			if (pFunc != IntPtr.Zero) {
				((CCWF_SetLanguage)Marshal.GetDelegateForFunctionPointer(pFunc, typeof(CCWF_SetLanguage))).Invoke(UserContext.Instance.WinFibuJob, (int)UserContext.Instance.Language);
			}
		}

		public static bool WFGetFibuTitle(ref string title) {
			if (!WFVerifyFIBU()) {
				return false;
			}

			// The first 128-character buffer receives the root path, which is discarded; only the
			// second buffer, the title, is used.
			System.Text.StringBuilder sb0 = new System.Text.StringBuilder(128);
			System.Text.StringBuilder sb1 = new System.Text.StringBuilder(128);
			bool result = false;
			IntPtr pFunc = Win32Functions.GetProcAddress32(UserContext.Instance.WinFibuKernel, "CCWF_GetFIBUTitle");
			if (pFunc != IntPtr.Zero) {
				((CCWF_GetFIBUTitle)Marshal.GetDelegateForFunctionPointer(pFunc, typeof(CCWF_GetFIBUTitle))).Invoke(
					UserContext.Instance.WinFibuJob, sb0, sb0.Capacity, sb1, sb1.Capacity
				);
				// The native bool result is ignored; success means a non-empty title, and title
				// keeps its old value otherwise.
				if (sb1.Length > 0) {
					title = sb1.ToString();
					result = true;
				}
			}

			return result;
		}

		public static bool WFGetFibuPeriod(ref string Period) {
			if (!WFVerifyFIBU()) {
				return false;
			}

			System.Text.StringBuilder sb = new System.Text.StringBuilder(128);

			IntPtr pFunc = Win32Functions.GetProcAddress32(UserContext.Instance.WinFibuKernel, "CCWF_GetBookingPeriodStart");
			if (pFunc != IntPtr.Zero) {
				((CCWF_GetBookingPeriodStart)Marshal.GetDelegateForFunctionPointer(pFunc, typeof(CCWF_GetBookingPeriodStart))).Invoke(UserContext.Instance.WinFibuJob, sb, sb.Capacity);
				// The kernel writes the period start as eight digits, year then month then day.
				// Any other length returns false.
				string PeriodFrom = sb.ToString();

				if (PeriodFrom.Length == 8) {
					try {
						int iYear, iMonth, iDay;
						// A failed TryParse leaves 0, which makes the DateTime constructor throw;
						// the catch below then turns that into false.
						int.TryParse(PeriodFrom.Substring(0, 4), out iYear);
						int.TryParse(PeriodFrom.Substring(4, 2), out iMonth);
						int.TryParse(PeriodFrom.Substring(6, 2), out iDay);
						DateTime dtPeriodFrom = new DateTime(iYear, iMonth, iDay);
						// The period is taken as one year less a day: a start on day d of month m
						// in year y ends the day before day d of month m in year y+1.
						DateTime dtPeriodTo = new DateTime(iYear + 1, iMonth, iDay).AddDays(-1);
						// Both ends are formatted with ToShortDateString, so the text follows the
						// current culture.
						Period = String.Format("{0} - {1}", dtPeriodFrom.ToShortDateString(), dtPeriodTo.ToShortDateString());
						return true;
					}
					catch {
						return false;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Returns the started Process without waiting for it, or null when the mandator path is
		/// empty or starting fails.
		/// </summary>
		public static Process WFStartWinFibu() {
			string Path = UserContext.Instance.CurrentMandatorPath;
			Process process = null;
			if (!string.IsNullOrEmpty(Path)) {
				string extensions = UserContext.Instance.ProgramPath;
				extensions = System.IO.Path.Combine(extensions, "extensions32");
				string RootPath = UserContext.Instance.RootDataPath;
				char[] trimChars = { '\\' };
				// Trailing backslashes are trimmed because a quoted argument ending in \" would
				// escape its closing quote under Windows command-line parsing.
				string Program = Path.TrimEnd(trimChars);
				RootPath.TrimEnd(trimChars);
				// Double quotes in the window title become single quotes so the title stays one
				// quoted argument.
				string Folder = UserContext.Instance.MainWindowTitle.Replace("\"", "'");

				string winfibuExe = System.IO.Path.Combine(extensions, "SELLAZA.WinFibu.exe");
				string comLine = "\"" + Program + "\" \"" + Folder + "\"";
				// Argument order after the quoted mandator path and title: quoted password,
				// mandator number, feature mask from WFGetFeatures, then the log settings
				// arguments.
				comLine += String.Format(" \"{0}\" {1} {2} {3}", UserContext.Instance.CurrentMandatorCMPassword, UserContext.Instance.CurrentMandatorNumber, WFGetFeatures(), UserContext.Instance.XmlLogWriter.SettingsAsCmdArguments);

				// Language. 
				WFSetCommonLanguage();

				try {
					process = new System.Diagnostics.Process();
					System.Diagnostics.ProcessStartInfo processStartInfo = new ProcessStartInfo() {
						WorkingDirectory = extensions,
						FileName = winfibuExe,
						Arguments = comLine,
						UseShellExecute = true
					};
					process.StartInfo = processStartInfo;
					// The process object is logged before Start, and both catch blocks below log
					// the exception at Info level and return null.
					LogManager.Instance.WriteLogMsg(LogLevel.Info, LogType.IdcBti, process);
					process.Start();
				}
				catch (System.ComponentModel.Win32Exception e) {
					LogManager.Instance.WriteLogMsg(LogLevel.Info, LogType.IdcBti, e);
					process = null;
				}
				catch (Exception e) {
					LogManager.Instance.WriteLogMsg(LogLevel.Info, LogType.IdcBti, e);
					process = null;
				}
			}

			return process;
		}

		/// <summary>
		/// Called by both start methods just before launching, so the language value is written
		/// before the external process starts.
		/// </summary>
		public static void WFSetCommonLanguage() {
			string setFile = System.IO.Path.Combine(UserContext.Instance.RootDataPath, "Settings");
			setFile = System.IO.Path.Combine(setFile, PM32MainSettingsFile);


			string val = PM32LanguageGerman;
			switch (UserContext.Instance.Language) {
				case UserLanguage.French: val = PM32LanguageFrench; break;
				case UserLanguage.Italian: val = PM32LanguageItalian; break;
				case UserLanguage.English: val = PM32LanguageEnglish; break;
			}
			// Writes the language under the Language section and CurrentLanguage key of
			// PeAbGlobal.cci.
			Win32Functions.WriteValue(PM32LanguageSection, PM32LanguageKey, val, setFile);
		}


		/// <summary>
		/// Builds the feature bit mask passed to CCWF_Init and to both programs on the command
		/// line. Each bit comes from one licence binding or product check, so bits combine, e.g.
		/// Melbetra plus demo mode gives 0x0002 | 0x0040 = 0x0042.
		/// </summary>
		public static int WFGetFeatures() {
			int features = 0;

			// Binding related features
			features |= UserContext.Instance.IsBindingEnabled(Feature.WinFibu, "Melbetra") ? FEATURE_AXL : 0;
			features |= UserContext.Instance.IsBindingEnabled(Feature.WinFibu, "STV") ? FEATURE_AXL_STV : 0;
			features |= UserContext.Instance.IsBindingEnabled(Feature.WinFibu, "SSV") ? FEATURE_AXL_SSV : 0;
			features |= UserContext.Instance.IsBindingEnabled(Feature.WinFibu, "SKVT") ? FEATURE_AXL_SKVT : 0;
			features |= UserContext.Instance.IsEnabled(Feature.PM32ESR) ? FEATURE_YELLOWBILL : 0;

			// Product specific features
			if (UserContext.Instance.ProductId == 1048576) {
				features |= FEATURE_BM;
			}
			else if (UserContext.Instance.ProductId == 17179869184 || UserContext.Instance.ProductId == 4398046511104) {
				features |= FEATURE_CMP;
			}

			features |= UserContext.Instance.DemoMode ? FEATURE_DEMO : 0;

			return features;
		}

		/// <summary>
		/// Bank-assistant bit mask passed to the invoicing program. One bit per enabled WinFaktura
		/// binding, e.g. BRIRITOR and POST give 0x0003.
		/// </summary>
		public static int WFGetBankAssistants() {
			int banks = 0;

			// Binding related features
			banks |= UserContext.Instance.IsBindingEnabled(Feature.WinFaktura, "BRIRITOR") ? B_FEATURE_BRIRITOR : 0;
			banks |= UserContext.Instance.IsBindingEnabled(Feature.WinFaktura, "POST") ? B_FEATURE_POST : 0;
			banks |= UserContext.Instance.IsBindingEnabled(Feature.WinFaktura, "Bank") ? B_FEATURE_OwnBank : 0;
			banks |= UserContext.Instance.IsBindingEnabled(Feature.WinFaktura, "BankMessage") ? B_FEATURE_OwnBankMsg : 0;

			banks |= UserContext.Instance.IsBindingEnabled(Feature.WinFaktura, "ALSARIA") ? B_FEATURE_ALSARIA : 0;
			banks |= UserContext.Instance.IsBindingEnabled(Feature.WinFaktura, "RBA") ? B_FEATURE_RBA : 0;
			banks |= UserContext.Instance.IsBindingEnabled(Feature.WinFaktura, "AGI") ? B_FEATURE_AGI : 0;
			banks |= UserContext.Instance.IsBindingEnabled(Feature.WinFaktura, "RAIFF") ? B_FEATURE_RAIFF : 0;
			return banks;
		}

		/// <summary>
		/// Returns null without launching when the BaseData.mdb check or copy fails; the error is
		/// logged and shown in a message box.
		/// </summary>
		public static Process WFStartWinFaktura() {

			try {
				string _dblog = System.IO.Path.Combine(UserContext.Instance.UserDataPath, "BaseData.mdb");
				if (!File.Exists(_dblog)) {
					// Copies the template only when the user data copy is missing, so an existing
					// database is left untouched.
					File.Copy(System.IO.Path.Combine(UserContext.Instance.ProgramPath, @"Template\BaseData.mdb"), System.IO.Path.Combine(UserContext.Instance.UserDataPath, "BaseData.mdb"));
				}
			}
			catch (Exception e) {
				Utilities.LogException(e);
				MessageBox.Show(e.Message);
				return null;
			}

			// Runs before the executable starts, on every launch.
			PostalCodeAndCityCSVFileManager.TryExport();

			Process process = null;
			string Path = UserContext.Instance.CurrentMandatorPath;
			if (!string.IsNullOrEmpty(Path)) {
				string extensions = UserContext.Instance.ProgramPath;
				extensions = System.IO.Path.Combine(extensions, "extensions32");
				string RootPath = UserContext.Instance.RootDataPath;
				char[] trimChars = { '\\' };
				string Program = Path.TrimEnd(trimChars);
				RootPath.TrimEnd(trimChars);
				string Folder = UserContext.Instance.MainWindowTitle.Replace("\"", "'");

				string winfaktExe = System.IO.Path.Combine(extensions, "SELLAZA.WinFakt.exe");
				string comLine = "\"" + Program + "\" \"" + Folder + "\"";
				// Extends the WFStartWinFibu argument list by the bank assistant mask after the
				// feature mask, then the log arguments, a literal true or false for the address
				// service, and the mandator id.
				comLine += String.Format(" \"{0}\" {1} {2} {3} {4} {5} {6}", UserContext.Instance.CurrentMandatorCMPassword, UserContext.Instance.CurrentMandatorNumber, WFGetFeatures(),
					WFGetBankAssistants(), UserContext.Instance.XmlLogWriter.SettingsAsCmdArguments, UserContext.Instance.HasAddressService() ? "true" : "false", UserContext.Instance.CurrentMandatorId);

				// Language. 
				WFSetCommonLanguage();

				try {
					process = new System.Diagnostics.Process();
					System.Diagnostics.ProcessStartInfo processStartInfo = new ProcessStartInfo() {
						WorkingDirectory = extensions,
						FileName = winfaktExe,
						Arguments = comLine,
						UseShellExecute = true
					};
					process.StartInfo = processStartInfo;
					LogManager.Instance.WriteLogMsg(LogLevel.Info, LogType.IdcBti, process);
					process.Start();
				}
				catch (System.ComponentModel.Win32Exception e) {
					LogManager.Instance.WriteLogMsg(LogLevel.Info, LogType.IdcBti, e);
					process = null;
				}
				catch (Exception e) {
					LogManager.Instance.WriteLogMsg(LogLevel.Info, LogType.IdcBti, e);
					process = null;
				}
			}

			return process;
		}

		/// <summary>
		/// The kernel returns the recomputed VAT amount. It is written into slot 0 of dMWStBetrag
		/// before ConvertFromW32, so CSdata receives it through the normal copy back.
		/// </summary>
		public static void WFRecalcMWStAmount(ref WinFibuData CSdata) {
			if (!WFVerifyFIBU()) {
				return;
			}

			IntPtr pFunc = Win32Functions.GetProcAddress32(UserContext.Instance.WinFibuKernel, "CCWF_CalcMWSTAmount");
			if (pFunc != IntPtr.Zero) {
				CCWF_CalcMWSTAmount calMWSTAmount = (CCWF_CalcMWSTAmount)Marshal.GetDelegateForFunctionPointer(pFunc, typeof(CCWF_CalcMWSTAmount));
				CCBookingDataSmall data = new CCBookingDataSmall();
				CSdata.ConvertToW32(ref data);
				data.dMWStBetrag[0] = calMWSTAmount(UserContext.Instance.WinFibuJob, ref data);
				CSdata.ConvertFromW32(ref data);
			}
		}

		/// <summary>
		/// Returns the kernel's integer check code unchanged. It also returns 0 when no ledger is
		/// open or the export is missing.
		/// </summary>
		public static int WFCheckBooking(ref WinFibuData CSdata) {
			if (!WFVerifyFIBU()) {
				return 0;
			}

			int result = 0;
			IntPtr pFunc = Win32Functions.GetProcAddress32(UserContext.Instance.WinFibuKernel, "CCWF_CheckBookingMWSt");
			if (pFunc != IntPtr.Zero) {
				CCWF_CheckBookingMWSt checkBooking = (CCWF_CheckBookingMWSt)Marshal.GetDelegateForFunctionPointer(pFunc, typeof(CCWF_CheckBookingMWSt));
				CCBookingDataSmall data = new CCBookingDataSmall();
				CSdata.ConvertToW32(ref data);
				result = checkBooking(UserContext.Instance.WinFibuJob, ref data);
				CSdata.ConvertFromW32(ref data);
			}

			return result;
		}

		/// <summary>
		/// The first native argument is dsnPeriode rather than WinFibuJob. On failure the user is
		/// asked whether to open the booking journal, which then uses WFShowJournal's own checks.
		/// </summary>
		public static bool WFReadBooking(ref WinFibuData CSdata, int dsnPeriode, Form parent) {
			if (!WFVerifyFIBU()) {
				return false;
			}

			bool result = false;
			IntPtr pFunc = Win32Functions.GetProcAddress32(UserContext.Instance.WinFibuKernel, "CCWF_ReadBookingMWSt");
			if (pFunc != IntPtr.Zero) {
				CCWF_ReadBookingMWSt readBooking = (CCWF_ReadBookingMWSt)Marshal.GetDelegateForFunctionPointer(pFunc, typeof(CCWF_ReadBookingMWSt));
				CCBookingDataSmall data = new CCBookingDataSmall();
				CSdata.ConvertToW32(ref data);
				// The name is saved before the call because ConvertFromW32 overwrites
				// CSdata.szFIBU with whatever the kernel left in the struct.
				string szFIBU = CSdata.szFIBU;
				result = readBooking(dsnPeriode, ref data);
				CSdata.ConvertFromW32(ref data);
				if (!result) {
					if (MessageBox.Show(Strings.String1, Strings.String2, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
						WFShowJournal(parent);
					}
				}
				else {
					// Aktualisiere Typ & FIBU, da DLL evtl die interne FIBU anstatt die aktive FIBU setzt.
					CSdata.nTyp = (int)WinFibuMWStTyp.Booked;
					if (CSdata.szFIBU.Length == 0) {
						CSdata.szFIBU = szFIBU;
					}
				}

			}

			return result;
		}

		/// <summary>
		/// dsnPeriode is passed by reference, so the caller sees the value chosen below. For
		/// example, with dsnPeriode 0, szFIBU non-empty and lBookID 5, it becomes 2. With szFIBU
		/// empty, it becomes the current job.
		/// </summary>
		public static bool WFDoBooking(ref WinFibuData CSdata, ref int dsnPeriode) {
			if (!WFVerifyFIBU()) {
				return false;
			}

			bool result = false;

			// WinPay enthaelt io. WinFibu. Sollte also eine bereits gebuchte Buchung, die andere FIBU haben (DsnPeriode Benutzereggabe),
			// so den Namen berichtigen, und unter der richtigen WinFibu-DSN arbeiten.
			if (dsnPeriode <= 0) {
				// szFIBU.Length is read directly, so szFIBU must not be null here, unlike
				// WFBookingDlg, which uses IsNullOrEmpty.
				if (CSdata.szFIBU.Length > 0 && CSdata.lBookID > 0) {
					dsnPeriode = 2;
				}
				else {
					dsnPeriode = UserContext.Instance.WinFibuJob;
				}
			}

			IntPtr pFunc = Win32Functions.GetProcAddress32(UserContext.Instance.WinFibuKernel, "CCWF_DoBookingMWSt");
			if (pFunc != IntPtr.Zero) {
				CCWF_DoBookingMWSt bookBooking = (CCWF_DoBookingMWSt)Marshal.GetDelegateForFunctionPointer(pFunc, typeof(CCWF_DoBookingMWSt));
				CCBookingDataSmall data = new CCBookingDataSmall();
				CSdata.ConvertToW32(ref data);
				result = bookBooking(dsnPeriode, ref data);
				CSdata.ConvertFromW32(ref data);

				if (result && dsnPeriode == 0) {
					dsnPeriode = UserContext.Instance.WinFibuJob;
				}
			}

			return result;
		}

		/// <summary>
		/// A non-positive booking id returns false before any native call. dsnPeriode is passed
		/// through as given, without the defaulting that WFDoBooking applies.
		/// </summary>
		public static bool WFDeleteBooking(int lBookId, string fibuName, int dsnPeriode) {
			if (!WFVerifyFIBU()) {
				return false;
			}
			if (lBookId <= 0) {
				return false;
			}

			bool result = false;
			IntPtr pFunc = Win32Functions.GetProcAddress32(UserContext.Instance.WinFibuKernel, "CCWF_DeleteBooking");
			if (pFunc != IntPtr.Zero) {
				CCWF_DeleteBooking deleteBooking = (CCWF_DeleteBooking)Marshal.GetDelegateForFunctionPointer(pFunc, typeof(CCWF_DeleteBooking));
				// The ledger name is copied into a StringBuilder because the export declares an
				// ANSI output buffer for it.
				StringBuilder sb = new StringBuilder(50);
				sb.Append(fibuName);
				result = deleteBooking(dsnPeriode, lBookId, sb);
			}

			return result;
		}

		// WinFibu-Abrechnungsart bestimmen
		private static WinFibuMWStArt WFGetMWStAbrechnungsart() {
			WinFibuMWStArt result = WinFibuMWStArt.Null;
			if (WFVerifyFIBU()) {
				IntPtr pFunc = Win32Functions.GetProcAddress32(UserContext.Instance.WinFibuKernel, "CCWF_GetMWStAbrechnungsart");
				if (pFunc != IntPtr.Zero) {
					result = (WinFibuMWStArt)((CCWF_GetMWStAbrechnungsart)Marshal.GetDelegateForFunctionPointer(pFunc, typeof(CCWF_GetMWStAbrechnungsart))).Invoke(UserContext.Instance.WinFibuJob);
				}
			}

			return result;
		}

		// Termin/Buchungsdatum als Default-Datum setzen
		public static void WFSetDefaultBookingDate(ref WinFibuData CSdata, string strTermin) {
			int nDatum;
			if (UserContext.Instance.WinFibuMWStArt == WinFibuMWStArt.Null) {
				nDatum = DalUserData.Settings.GetProfileInt("WinFibu", "DefaultBookingDate", (int)WinFibuDefaultBookingDate.TerminDate);
			}
			else {
				if (DalUserData.Settings.GetProfileInt("IxsaTro", "WinFibuBuchungsdatum", 0) == 1) {
					nDatum = (int)WinFibuDefaultBookingDate.TerminDate;
				}
				else {
					nDatum = (int)WinFibuDefaultBookingDate.ValutaDate;
				}
			}

			// If no ledger is open, nothing is computed and CSdata is left unchanged.
			if (WFVerifyFIBU()) {
				IntPtr pFunc = Win32Functions.GetProcAddress32(UserContext.Instance.WinFibuKernel, "CCWF_GetDefaultDateMWSt");
				if (pFunc != IntPtr.Zero) {
					CCBookingDataSmall data = new CCBookingDataSmall();
					CSdata.ConvertToW32(ref data);
					CCWF_GetDefaultDateMWSt defDate = (CCWF_GetDefaultDateMWSt)Marshal.GetDelegateForFunctionPointer(pFunc, typeof(CCWF_GetDefaultDateMWSt));
					if (strTermin.Length > 0) {
						data.tBookDate = 0; // ungültig machen, so dass Termin neu berechnet wird
					}
					// The termin string goes to the kernel in a buffer created with a capacity of
					// 16 characters.
					StringBuilder sbk = new StringBuilder(16);
					sbk.Append(strTermin);
					defDate(UserContext.Instance.WinFibuJob, ref data, nDatum, sbk);
					CSdata.ConvertFromW32(ref data);
				}
			}
		}

		/// <summary>
		/// strText is assigned as given, even if null or empty, and only to the first text line;
		/// the other lines are left unchanged.
		/// </summary>
		public static void WFSetDefaultBookingText(ref WinFibuData CSdata, string strText) {
			// Standardtext 1, falls leer
			if (CSdata == null || CSdata.szText == null || CSdata.szText.Length == 0) {
				return;
			}

			if (String.IsNullOrEmpty(CSdata.szText[0])) {
				CSdata.szText[0] = strText;
			}
		}

		/// <summary>
		/// Uses the same ledger selection as WFDoBooking, but lDSNPeriode is passed by value, so
		/// the caller does not see the chosen value.
		/// </summary>
		public static bool WFBookingDlg(ref WinFibuData CSdata, Form parent, bool bEditAmount, int lDSNPeriode) {
			if (!WFVerifyFIBU()) {
				return false;
			}

			bool result = false;

			// WinPay enthaelt io. WinFibu. Sollte also eine bereits gebuchte Buchung, die andere FIBU haben (DsnPeriode Benutzereggabe),
			// so den Namen berichtigen, und unter der richtigen WinFibu-DSN arbeiten.
			if (lDSNPeriode <= 0) {
				if (!string.IsNullOrEmpty(CSdata.szFIBU) && CSdata.lBookID > 0) {
					lDSNPeriode = 2;
				}
				else {
					lDSNPeriode = UserContext.Instance.WinFibuJob;
				}
			}

			CCBookingDataSmall data = new CCBookingDataSmall();
			// The struct is filled before the export lookup, but CSdata is only updated from it
			// when the export exists and the dialog has run.
			CSdata.ConvertToW32(ref data);
			IntPtr pFunc = Win32Functions.GetProcAddress32(UserContext.Instance.WinFibuKernel, "CCWF_BookingDlgMWSt");
			if (pFunc != IntPtr.Zero) {
				result = ((CCWF_BookingDlgMWSt)Marshal.GetDelegateForFunctionPointer(pFunc, typeof(CCWF_BookingDlgMWSt))).Invoke(lDSNPeriode, ref data, parent.Handle, bEditAmount);
				CSdata.ConvertFromW32(ref data);
			}

			return result;
		}

		public static string WFGetMWStCode(int lKonto) {
			if (!WFVerifyFIBU()) {
				return String.Empty;
			}

			IntPtr pFunc = Win32Functions.GetProcAddress32(UserContext.Instance.WinFibuKernel, "CCWF_GetMWStCodeFromKonto");
			// The kernel also returns a rate and a base through the ref doubles. They are
			// discarded, and only the code text from a 32-character buffer is returned.
			if (pFunc != IntPtr.Zero) {
				StringBuilder sbCode = new StringBuilder(32);
				double satz = 0;
				double basis = 0;
				((CCWF_GetMWStCodeFromKonto)Marshal.GetDelegateForFunctionPointer(pFunc, typeof(CCWF_GetMWStCodeFromKonto))).Invoke(UserContext.Instance.WinFibuJob, lKonto, sbCode, sbCode.Capacity, ref satz, ref basis);

				return sbCode.ToString();
			}

			return string.Empty;
		}

		public static string WFGetCostCenter(int lKonto) {
			if (!WFVerifyFIBU()) {
				return String.Empty;
			}

			IntPtr pFunc = Win32Functions.GetProcAddress32(UserContext.Instance.WinFibuKernel, "CCWF_GetKSTCodeFromKonto");
			if (pFunc != IntPtr.Zero) {
				StringBuilder sbCode = new StringBuilder(16);
				((CCWF_GetKSTCodeFromKonto)Marshal.GetDelegateForFunctionPointer(pFunc, typeof(CCWF_GetKSTCodeFromKonto))).Invoke(UserContext.Instance.WinFibuJob, lKonto.ToString(), sbCode, sbCode.Capacity);

				return sbCode.ToString();
			}

			return string.Empty;
		}

		/// <summary>
		/// konto pre-fills the account buffer as the dialog's starting value. konto and name are
		/// updated only when the dialog returns true.
		/// </summary>
		public static bool SelectAccount(ref string konto, int nTyp, ref string name, Form parent) {
			if (!WFVerifyFIBU()) {
				return false;
			}

			StringBuilder sbKonto = new StringBuilder(32);
			StringBuilder sbName = new StringBuilder(160);
			sbKonto.Append(konto);

			IntPtr pFunc = Win32Functions.GetProcAddress32(UserContext.Instance.WinFibuKernel, "CCWF_SelectAccount");
			if (pFunc != IntPtr.Zero) {
				if (((CCWF_SelectAccount)Marshal.GetDelegateForFunctionPointer(pFunc, typeof(CCWF_SelectAccount))).Invoke(UserContext.Instance.WinFibuJob, sbKonto, sbKonto.Capacity, sbName, sbName.Capacity, nTyp, parent.Handle)) {
					konto = sbKonto.ToString();
					name = sbName.ToString();

					return true;
				}
			}

			return false;
		}

		public static bool VerifyAccount(string konto, ref string name) {
			if (!WFVerifyFIBU()) {
				return false;
			}

			StringBuilder sbName = new StringBuilder(160);
			IntPtr pFunc = Win32Functions.GetProcAddress32(UserContext.Instance.WinFibuKernel, "CCWF_VerifyAccount");
			if (pFunc != IntPtr.Zero) {
				// bShowError false asks the kernel not to show its own error. name changes only
				// when the account is valid.
				if (((CCWF_VerifyAccount)Marshal.GetDelegateForFunctionPointer(pFunc, typeof(CCWF_VerifyAccount))).Invoke(UserContext.Instance.WinFibuJob, konto, sbName, sbName.Capacity, false)) {
					name = sbName.ToString();

					return true;
				}
			}

			return false;
		}

		public static void CorrectDemoDbError(string path) {

			// Renames a ledger database whose file name does not follow the expected "<name>.WinFIBU.mdb" pattern
			// and updates the reference in winfibu.cci accordingly.

			try {
				string cci = System.IO.Path.Combine(path, "winfibu.cci");
				string dbName = Kernel32.GetPrivateProfileString("CurrentFIBU", "Name", cci);
				if(string.IsNullOrEmpty(dbName)) {
					return;
				}
				string corrName;
				// The suffix search is case-insensitive, so a name like ledger.winfibu.MDB is
				// matched and left as it is.
				int idx = dbName.ToLower().IndexOf(".winfibu.mdb");
				// A suffix found after position 8 means the base name is longer than 8 characters.
				// For example, LongLedgerName.WinFIBU.mdb (idx 14) becomes LongLedg.WinFIBU.mdb.
				if(idx > 8) {
					corrName = dbName.Substring(0, 8) + ".WinFIBU.mdb";
				}
				else if(idx < 0) {
					int i = dbName.IndexOf('.');
					if(i <= 0) {
						i = dbName.Length;
					}
					if(i > 8) {
						i = 8;
					}
					corrName = dbName.Substring(0, i) + ".WinFIBU.mdb";
				}
				else {
					// Suffix found at position 0 to 8 means the name already fits the pattern, so
					// nothing changes.
					return;
				}
				// The file is moved before winfibu.cci is updated. If the move throws, the
				// reference keeps the old name.
				File.Move(System.IO.Path.Combine(path, dbName), System.IO.Path.Combine(path, corrName));
				Kernel32.WritePrivateProfileString("CurrentFIBU", "Name", corrName, cci);
			}
			catch(Exception e) {
				// Errors are logged but not rethrown, so WFInit continues to open the ledger after
				// a failed correction.
				LogManager.Instance.WriteLogMsg(LogLevel.Error, LogType.File, string.Format(Strings.String4, path), e);
			}
		}
	}
}
