/*
 * Brings the component's settings file into line with the current user, the enabled features and
 * the program version. InitializeSwoxIni creates one SwoxIni for the program folder and runs a
 * fixed series of setters. Each setter turns its input into one or more section and key values and
 * passes them to SetValue, which reads the stored text and writes only when it differs. Every
 * setter returns success and reports through an out flag whether it changed anything; the entry
 * point combines the results into one success value and one changed flag. The license key is
 * compared last, and LogFile separately copies the whole file into the log.
 */
using ZalroRix.Shared.Core;
using static ZalroRix.Shared.Core.Constants;
using ZalroRix.Shared.Core.Log;
using System;
using System.IO;
using ZalroRix.Shared.DAL.DalWelletro;
using ZalroRix.Shared.SDK;
using System.Reflection;  

namespace ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL
{

	/// <summary>
	/// Represents the &quot;Swox.Ini&quot; file
	/// </summary>
	internal class SwoxIni
	{
		/// <summary>
		/// Full path of the settings file, set once by the constructor; the class keeps nothing
		/// else, so each SetValue call reads and writes the file on disk through this path.
		/// </summary>
		private string swoxPathFileName;
		private const string SwoxFileName = "Swox.Ini";

		/// <summary>
		/// Fixed software codes written under the SoftwareCode key of a bank section; the entry
		/// point passes them to SetSoftwareCodeAndVersion unchanged.
		/// </summary>
		private const string SoftwareIdentification_PostEFinance = "500";
		private const string SoftwareIdentification_CreditSuisse_NetBanking = "rO0ABXQACkNTUGF5bWFrZXI=";
		private const string SoftwareIdentification_CreditSuisse_PayMaker = "rO0ABXQACFBheW1ha2Vy";
		private const string SoftwareIdentification_BriritorPhoenixOfx = "VALNEREL";

		/// <summary>
		/// Section and key names as they appear in the file. Each Value_ constant is the exact text
		/// SetValue compares and writes, so changing its letter case makes the next run rewrite the
		/// key and report a change.
		/// </summary>
		private const string Section_SwoxGen = "SwoxGen";
		private const string Key_LangSupport = "LangSupport";
		private const string Key_HttpsOnly = "HTTPSonly";
		private const string Value_HttpsOnly_WithInternet = "Y";
		private const string Value_HttpsOnly_WithoutInternet = "N";
		private const string Key_Net = "Net";
		private const string Value_Net_WithoutDirect = "Y";
		private const string Value_Net_WithDirect = "N";
		private const string Key_HideTcpIpDetailPage = "HideTcpIpDetailPage";
		private const string Value_HideTcpIpDetailPage = "Y";
		private const string Key_HideDisabledCtrls = "HideDisabledCtrls";
		private const string Value_HideDisabledCtrls = "Y";
		private const string Key_DisplPwdWarning = "DisplPwdWarning";
		private const string Value_DisplPwdWarning = "Y";

		private const string Section_Text = "Text";
		private const string Key_ApplName = "ApplName";
		private const string Key_Caption = "Caption";

		private const string Section_AccStatement = "AccStatement";
		private const string Key_UseDocHandler = "UseDocHandler";
		private const string Value_UseDocHandler = "Y";
		private const string Key_TransactionNumber = "TransactionNumber";
		private const string Value_TransactionNumber = "YES";
		private const string Key_Month = "Month";
		private const string Value_Month = "6";
		private const string Key_LineDelimiter = "LineDelimiter";
		/// <summary>
		/// The doubled backslash makes this the two characters backslash and n, not a line break.
		/// </summary>
		private const string Value_LineDelimiter = "\\n";

		private const string Section_Sbs5 = "SBS5";
		private const string Key_DeleteInvalidDta = "DeleteInvalidDta";
		private const string Value_DeleteInvalidDta = "N";

		private const string Section_SwoxJobList = "SwoxJobList";
		private const string Key_XmlExport = "XMLExport";
		private const string Value_XmlExport = "YES";

		/// <summary>
		/// Bank sections that receive a software code; SetSoftwareCodeAndVersion maps each
		/// SoftwareIdentification value to one of them.
		/// </summary>
		private const string Section_EFinance = "E-Finance";
		private const string Section_DirectNet = "DirectNet";
		private const string Section_BriritorPhoenixOfx = "BRIRITOR Phoenix OFX";
		private const string Section_Alsaria = "ALSARIA";
		private const string Section_ZKBELink = "E-Link";
		private const string Section_Avaloq = "Avaloq";

		private const string Key_SoftwareCode = "SoftwareCode";
		private const string Key_SoftwareVersion = "SoftwareVersion";

		private const string Section_Billing = "Billing";
		private const string Key_LoadYellowbillAndPaynet = "LoadYellowbillAndPaynet";
		/// <summary>
		/// The enabled value is "P", not "Y"; EnableEBillContractSelection writes one of these two
		/// values.
		/// </summary>
		private const string Value_LoadYellowbillAndPaynet_No = "N";
		private const string Value_LoadYellowbillAndPaynet_Yes = "P";
		private const string Key_ExpandPayNetContractInfo = "ExpandPayNetContractInfo";
		private const string Value_ExpandPayNetContractInfo = "Y";

		private const string Section_Briritor = "BRIRITOR";
		private const string Key_SaveOfxOrig = "SaveOfxOrig";
		private const string Value_SaveOfxOrig_Yes = "YES";
		private const string Key_ActivateUacLog = "ActivateUACLog";
		private const string Value_ActivateUacLog_Yes = "YES";
		private const string Key_DeleteESRHeaderTrailer = "DeleteESRHeaderTrailer";
		private const string Value_DeleteESRHeaderTrailer_Yes = "Y";

		private const string Key_ES01TargetPath = "ES01TargetPath";

		private const string Key_EnableTemplateContract = "EnableTemplateContract";
		private const string Value_EnableTemplateContract_Yes = "Y";

		/// <summary>
		/// Section for the exit codes the caller passes in; SetDefaultSettingsCommunication writes
		/// them as decimal text.
		/// </summary>
		private const string Section_SwoxBatch = "SwoxBatch";
		private const string Key_RetCode_NoData = "RetCode_NoData";
		private const string Key_RetCode_UserCancel = "RetCode_UserCancel";

		/// <summary>
		/// Selects the section in SetSoftwareCodeAndVersion; the numbers are only switched on and
		/// never written to the file.
		/// </summary>
		private enum SoftwareIdentification
		{
			PostEFinance = 1,
			CreditSuisseDirectNet = 2,
			BRIRITORPhoenixOfx = 3,
			Alsaria = 4,
			ZKBELink = 5,
			Avaloq = 6,
		}

		/// <summary>
		/// Only builds the path; the file is neither read nor created here.
		/// </summary>
		internal SwoxIni(string valnerelProgramPath)
		{
			// A null program path makes Path.Combine throw here; an empty one leaves just the file
			// name, resolved against the current directory.
			this.swoxPathFileName = Path.Combine(valnerelProgramPath, SwoxFileName);
		}

		/// <summary>
		/// Logs the whole file at Info level. A missing file still gives a log entry, with the null
		/// content formatted as empty text; read errors are not caught here and reach the caller.
		/// </summary>
		internal void LogFile()
		{
			string fileContent = null;
			if (File.Exists(this.swoxPathFileName))
			{
				fileContent = File.ReadAllText(this.swoxPathFileName, FileEx.DefaultFileEncoding);
			}
			string message = string.Format(Resource1.ValnerelSettingsFile, Path.GetFileName(this.swoxPathFileName));
			string details = string.Format(Resource1.ValnerelSettingsFileContent, this.swoxPathFileName, fileContent);
			LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.Unknown, message, details);
		}

		/// <summary>
		/// Applies every setting even when an earlier one fails; the return value is false if any
		/// write failed. anyValueChanged is set when any key was rewritten or the license key
		/// differs, so the caller can tell that the settings changed.
		/// </summary>
		internal static bool InitializeSwoxIni(int valnerelReturnCodeNoData, int valnerelReturnCodeUserCancel, ref string licenseKey, out bool anyValueChanged)
		{
			bool successSwoxIni = true;

			// A new instance on each call, holding only the path, so nothing read from the file is
			// kept between calls.
			SwoxIni swoxIni = new SwoxIni(UserContext.Instance.ValnerelProgramPath);
			anyValueChanged = false;

			// valueChanged is reused for every step. Each setter assigns its out parameter before
			// returning, so a true from an earlier step never carries into a later check.
			bool valueChanged = false;
			if (swoxIni.SetLangSupport(UserContext.Instance.Language, out valueChanged) == false)
			{
				successSwoxIni = false;
			}
			if (valueChanged)
			{
				anyValueChanged = true;
			}

			// ApplName and Caption both get the main window title, so one title change marks two
			// keys as changed.
			if (swoxIni.SetApplName(UserContext.Instance.MainWindowTitle, out valueChanged) == false)
			{
				successSwoxIni = false;
			}
			if (valueChanged)
			{
				anyValueChanged = true;
			}

			if (swoxIni.SetCaption(UserContext.Instance.MainWindowTitle, out valueChanged) == false)
			{
				successSwoxIni = false;
			}
			if (valueChanged)
			{
				anyValueChanged = true;
			}


			// The default-settings steps write fixed constants, so after a run that succeeded they
			// report no change unless the file was edited or replaced in between.
			if (swoxIni.SetDefaultSettingsAccountStatements(out valueChanged) == false)
			{
				successSwoxIni = false;
			}
			if (valueChanged)
			{
				anyValueChanged = true;
			}


			if (swoxIni.SetDefaultSettingsPayments(out valueChanged) == false)
			{
				successSwoxIni = false;
			}
			if (valueChanged)
			{
				anyValueChanged = true;
			}


			if (swoxIni.SetDefaultSettingsJobList(out valueChanged) == false)
			{
				successSwoxIni = false;
			}
			if (valueChanged)
			{
				anyValueChanged = true;
			}


			if (swoxIni.SetDefaultSettingsTcpIpDetails(out valueChanged) == false)
			{
				successSwoxIni = false;
			}
			if (valueChanged)
			{
				anyValueChanged = true;
			}


			if (swoxIni.SetDefaultSettingsDisabledCtrls(out valueChanged) == false)
			{
				successSwoxIni = false;
			}
			if (valueChanged)
			{
				anyValueChanged = true;
			}


			// Besides writing keys, this step empties the temporary document folder; a folder
			// error makes it return false while its keys are still written.
			if (swoxIni.SetDefaultSettingsCommunication(valnerelReturnCodeNoData, valnerelReturnCodeUserCancel, out valueChanged) == false)
			{
				successSwoxIni = false;
			}
			if (valueChanged)
			{
				anyValueChanged = true;
			}

			if (swoxIni.SetDefaultSettingsContracts(out valueChanged) == false)
			{
				successSwoxIni = false;
			}
			if (valueChanged)
			{
				anyValueChanged = true;
			}

			// The entry assembly's version is written as the software version for every bank
			// section that takes one.
			string epass2003Version = Assembly.GetEntryAssembly().GetName().Version.ToString();
			if (swoxIni.SetSoftwareCodeAndVersion(SoftwareIdentification.PostEFinance, SoftwareIdentification_PostEFinance, epass2003Version, out valueChanged) == false)
			{
				successSwoxIni = false;
			}
			if (valueChanged)
			{
				anyValueChanged = true;
			}


			// The code for the DirectNet section comes from a helper that returns a fixed
			// constant.
			string creditSuisseSoftwareIdentification = GetSoftwareIdentificationCreditSuisse();
			if (swoxIni.SetSoftwareCodeAndVersion(SoftwareIdentification.CreditSuisseDirectNet, creditSuisseSoftwareIdentification, epass2003Version, out valueChanged) == false)
			{
				successSwoxIni = false;
			}
			if (valueChanged)
			{
				anyValueChanged = true;
			}

			if (swoxIni.SetSoftwareCodeAndVersion(SoftwareIdentification.BRIRITORPhoenixOfx, SoftwareIdentification_BriritorPhoenixOfx, epass2003Version, out valueChanged) == false)
			{
				successSwoxIni = false;
			}
			if (valueChanged)
			{
				anyValueChanged = true;
			}

			// The dots in the program version are replaced by commas. For example, "5.2.1" becomes
			// "5,2,1".
			string alsariaSoftwareIdentification = string.Format("{0} (Ver: {1})", UserContext.Instance.ProductTitle, UserContext.Instance.ProgramVersion.Replace('.', ','));
			// The ALSARIA section gets only a software code; its version key is never written.
			if (swoxIni.SetSoftwareCodeAndVersion(SoftwareIdentification.Alsaria, alsariaSoftwareIdentification, null, out valueChanged) == false)
			{
				successSwoxIni = false;
			}
			if (valueChanged)
			{
				anyValueChanged = true;
			}

			// ZKBELink and Avaloq get the product title as their code instead of a fixed constant;
			// the "{0}" format yields the title itself, or empty text for a null title.
			string zkbelinkSoftwareIdentification = string.Format("{0}", UserContext.Instance.ProductTitle);
			if (swoxIni.SetSoftwareCodeAndVersion(SoftwareIdentification.ZKBELink, zkbelinkSoftwareIdentification, epass2003Version, out valueChanged) == false)
			{
				successSwoxIni = false;
			}
			if (valueChanged)
			{
				anyValueChanged = true;
			}

			string softwareIdentificationAvaloq = string.Format("{0}", UserContext.Instance.ProductTitle);
			if (swoxIni.SetSoftwareCodeAndVersion(SoftwareIdentification.Avaloq, softwareIdentificationAvaloq, epass2003Version, out valueChanged) == false)
			{
				successSwoxIni = false;
			}
			if (valueChanged)
			{
				anyValueChanged = true;
			}

			// Example: internet on and direct off writes HTTPSonly=Y and Net=Y; both on writes
			// HTTPSonly=Y and Net=N.
			if (swoxIni.SetSupportedBankConnections(
				UserContext.Instance.IsEnabled(Feature.UI_INTERFACE_INTERNET),
				UserContext.Instance.IsEnabled(Feature.UI_INTERFACE_DIRECT),
				out valueChanged) == false)
			{
				successSwoxIni = false;
			}
			if (valueChanged)
			{
				anyValueChanged = true;
			}

			// Either billing feature is enough: LoadYellowbillAndPaynet becomes "P" when at least
			// one is on and "N" only when both are off.
			bool allowEBillContractSelection = 
				UserContext.Instance.IsEnabled(Feature.UI_EBILL_FETCH) || UserContext.Instance.IsEnabled(Feature.UI_YELLOWBILLS_FETCH);
			if (swoxIni.EnableEBillContractSelection(allowEBillContractSelection, out valueChanged) == false)
			{
				successSwoxIni = false;
			}
			if (valueChanged)
			{
				anyValueChanged = true;
			}

			if (swoxIni.SetDirectNetContratName(out valueChanged) == false)
			{
				successSwoxIni = false;
			}
			if (valueChanged)
			{
				anyValueChanged = true;
			}

			// Opened read-only; only the license key is taken from it.
			ProductInformation productInformation = ProductInformation.Get(DbOpenMode.ReadOnly);
			// licenseKey is both input and output: the caller passes the last known key and
			// receives the current one back.
			if (licenseKey != productInformation.LicenseKey)
			{
			    // license keys may be an empty string so do not catch this case
			    if(licenseKey != null)
			    {
                    string message = "license key has changed -> reload VALNEREL";
			        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.UserAct, message, "");
			    }

				// Reached for any difference, including null against empty; a null incoming key is
				// replaced and flagged as changed without the log entry above.
				licenseKey = productInformation.LicenseKey;
				anyValueChanged = true;
			}

			return successSwoxIni;
		}

		/// <summary>
		/// Writes the code, and the version where one applies, into the section for the given bank.
		/// An identification not listed in the switch writes nothing and returns false.
		/// </summary>
		private bool SetSoftwareCodeAndVersion(SoftwareIdentification softwareIdentification, string softwareCode, string softwareVersion, out bool valueChanged)
		{
			valueChanged = false;
			string section = null;
			string keyCode = null;
			string keyVersion = null;

			bool supportedSoftwareIdentification = true;
			switch (softwareIdentification)
			{
				case SoftwareIdentification.PostEFinance:
					section = Section_EFinance;
					keyCode = Key_SoftwareCode;
					keyVersion = Key_SoftwareVersion;
					break;
				case SoftwareIdentification.CreditSuisseDirectNet:
					section = Section_DirectNet;
					keyCode = Key_SoftwareCode;
					keyVersion = Key_SoftwareVersion;
					break;
				case SoftwareIdentification.BRIRITORPhoenixOfx:
					section = Section_BriritorPhoenixOfx;
					keyCode = Key_SoftwareCode;
					keyVersion = Key_SoftwareVersion;
					break;
				case SoftwareIdentification.Alsaria:
					section = Section_Alsaria;
					keyCode = Key_SoftwareCode;
					keyVersion = null;
					break;
				case SoftwareIdentification.ZKBELink:
					section = Section_ZKBELink;
					keyCode = Key_SoftwareCode;
					keyVersion = Key_SoftwareVersion;
					break;
				case SoftwareIdentification.Avaloq:
					section = Section_Avaloq;
					keyCode = Key_SoftwareCode;
					keyVersion = Key_SoftwareVersion;
					break;
				default:
					supportedSoftwareIdentification = false;
					break;
			}

			bool returnValue = true;
			if (supportedSoftwareIdentification)
			{
				// valueChanged1 is shared by both writes; SetValue resets it on each call, so the
				// version check sees only its own result.
				bool valueChanged1 = false;
				if (! string.IsNullOrEmpty(keyCode))
				{
					if (this.SetValue(section, keyCode, softwareCode, out valueChanged1) == false)
					{
						returnValue = false;
					}
					if (valueChanged1)
					{
						valueChanged = true;
					}
				}
				// A null keyVersion, as for ALSARIA, skips the version write, so the
				// softwareVersion argument has no effect for that section.
				if (! string.IsNullOrEmpty(keyVersion))
				{
					if (this.SetValue(section, keyVersion, softwareVersion, out valueChanged1) == false)
					{
						returnValue = false;
					}
					if (valueChanged1)
					{
						valueChanged = true;
					}
				}
			}
			else
			{
				returnValue = false;
			}

			return returnValue;
		}

		/// <summary>
		/// Maps the user language to the component's numeric code: French 1, German 2, English 3,
		/// Italian 4. Any other language falls back to French.
		/// </summary>
		private bool SetLangSupport(UserLanguage language, out bool valueChanged)
		{
			string langSupport = "1";
			switch (language)
			{
				case UserLanguage.French:
					langSupport = "1";
					break;
				case UserLanguage.German:
					langSupport = "2";
					break;
				case UserLanguage.Italian:
					langSupport = "4";
					break;
				case UserLanguage.English:
					langSupport = "3";
					break;
				default:
					langSupport = "1";
					break;
			}

			return this.SetValue(Section_SwoxGen, Key_LangSupport, langSupport, out valueChanged);
		}

		private bool SetApplName(string applName, out bool valueChanged)
		{
			return this.SetValue(Section_Text, Key_ApplName, applName, out valueChanged);
		}

		private bool SetCaption(string caption, out bool valueChanged)
		{
			return this.SetValue(Section_Text, Key_Caption, caption, out valueChanged);
		}

		private bool SetDefaultSettingsAccountStatements(out bool valueChanged)
		{
			valueChanged = false;
			bool returnValue = true;

			bool valueItemChanged = false;
			if (! this.SetValue(Section_AccStatement, Key_UseDocHandler, Value_UseDocHandler, out valueItemChanged))
			{
				returnValue = false;
			}
			if (valueItemChanged)
			{
				valueChanged = true;
			}

			return returnValue;
		}

		private bool SetDefaultSettingsPayments(out bool valueChanged)
		{
			valueChanged = false;
			bool returnValue = true;

			bool valueItemChanged = false;
			// DeleteInvalidDta is kept at "N" under the SBS5 section on each run.
			if (!this.SetValue(Section_Sbs5, Key_DeleteInvalidDta, Value_DeleteInvalidDta, out valueItemChanged))
			{
				returnValue = false;
			}
			if (valueItemChanged)
			{
				valueChanged = true;
			}
			return returnValue;
		}

		private bool SetDefaultSettingsJobList(out bool valueChanged)
		{
			return this.SetValue(Section_SwoxJobList, Key_XmlExport, Value_XmlExport, out valueChanged);
		}

		/// <summary>
		/// This setter and the next write into SwoxGen, as do LangSupport, HTTPSonly, Net and
		/// DisplPwdWarning. SetValue reads the file before each write, so setters that share a
		/// section do not overwrite each other's keys.
		/// </summary>
		private bool SetDefaultSettingsTcpIpDetails(out bool valueChanged)
		{
			return this.SetValue(Section_SwoxGen, Key_HideTcpIpDetailPage, Value_HideTcpIpDetailPage, out valueChanged);
		}

		private bool SetDefaultSettingsDisabledCtrls(out bool valueChanged)
		{
			return this.SetValue(Section_SwoxGen, Key_HideDisabledCtrls, Value_HideDisabledCtrls, out valueChanged);
		}

		private bool SetDefaultSettingsCommunication(int valnerelReturnCodeNoData, int valnerelReturnCodeUserCancel, out bool valueChanged)
		{
			valueChanged = false;
			bool returnValue = true;

			bool valueItemChanged = false;
			if (! this.SetValue(Section_Briritor, Key_SaveOfxOrig, Value_SaveOfxOrig_Yes, out valueItemChanged))
			{
				returnValue = false;
			}
			if (valueItemChanged)
			{
				valueChanged = true;
			}

			if (! this.SetValue(Section_Briritor, Key_DeleteESRHeaderTrailer, Value_DeleteESRHeaderTrailer_Yes, out valueItemChanged))
			{
				returnValue = false;
			}
			if (valueItemChanged)
			{
				valueChanged = true;
			}

			if (! this.SetValue(Section_Briritor, Key_ActivateUacLog, Value_ActivateUacLog_Yes, out valueItemChanged))
			{
				returnValue = false;
			}
			if (valueItemChanged)
			{
				valueChanged = true;
			}

			// The target folder is emptied of files on each initialization so documents from an
			// earlier run are not picked up again. Subfolders are left in place.
			string tempEs01Path = Path.Combine(UserContext.Instance.TempDataPath, "UBSEDocs");
			// Only IOException and UnauthorizedAccessException are caught. Either one makes the
			// step fail, yet ES01TargetPath is still written below with the same folder path.
			try
			{
				if (! Directory.Exists(tempEs01Path))
				{
					// CreateDirectory also creates any missing parent folders of TempDataPath.
					Directory.CreateDirectory(tempEs01Path);
				}
				else
				{
					// Files are deleted one at a time; if one deletion throws, the files after it
					// stay in place and the catch marks the step as failed.
					Array.ForEach(Directory.GetFiles(tempEs01Path), File.Delete);
				}
			}
			catch (IOException)
			{
				returnValue = false;
			}
			catch (UnauthorizedAccessException)
			{
				returnValue = false;
			}

			if (! this.SetValue(Section_Briritor, Key_ES01TargetPath, tempEs01Path, out valueItemChanged))
			{
				returnValue = false;
			}
			if (valueItemChanged)
			{
				valueChanged = true;
			}

			// The component uses these exit codes to report no data or a user cancel; they must
			// match the codes the caller checks.
			if (! this.SetValue(Section_SwoxBatch, Key_RetCode_NoData, valnerelReturnCodeNoData.ToString(), out valueItemChanged))
			{
				returnValue = false;
			}
			if (valueItemChanged)
			{
				valueChanged = true;
			}

			if (! this.SetValue(Section_SwoxBatch, Key_RetCode_UserCancel, valnerelReturnCodeUserCancel.ToString(), out valueItemChanged))
			{
				returnValue = false;
			}
			if (valueItemChanged)
			{
				valueChanged = true;
			}

			return returnValue;
		}

		private bool SetDefaultSettingsContracts(out bool valueChanged)
		{
			valueChanged = false;
			bool returnValue = true;

			bool valueItemChanged = false;
			// DisplPwdWarning and ExpandPayNetContractInfo are each set to "Y", in different
			// sections; a failure on the first does not stop the second.
			if (! this.SetValue(Section_SwoxGen, Key_DisplPwdWarning, Value_DisplPwdWarning, out valueItemChanged))
			{
				returnValue = false;
			}
			if (valueItemChanged)
			{
				valueChanged = true;
			}

			if (!this.SetValue(Section_Billing, Key_ExpandPayNetContractInfo, Value_ExpandPayNetContractInfo, out valueItemChanged))
			{
				returnValue = false;
			}
			if (valueItemChanged)
			{
				valueChanged = true;
			}

			return returnValue;
		}

		/// <summary>
		/// HTTPSonly is "Y" when the internet interface is enabled, otherwise "N". Net is "N" when
		/// the direct interface is enabled, otherwise "Y".
		/// </summary>
		private bool SetSupportedBankConnections(bool internetInterfaceEnabled, bool directInterfaceEnabled, out bool valueChanged)
		{
			valueChanged = false;
			bool returnValue = true;

			// The starting values stand for both interfaces off: HTTPSonly "N" and Net "Y". Each
			// flag then changes only its own key.
			string httpsOnly = Value_HttpsOnly_WithoutInternet;
			string net = Value_Net_WithoutDirect;

			if (internetInterfaceEnabled)
			{
				httpsOnly = Value_HttpsOnly_WithInternet;
			}

			if (directInterfaceEnabled)
			{
				net = Value_Net_WithDirect;
			}

			bool valueItemChanged = false;
			if (this.SetValue(Section_SwoxGen, Key_HttpsOnly, httpsOnly, out valueItemChanged) == false)
			{
				returnValue = false;
			}
			if (valueItemChanged)
			{
				valueChanged = true;
			}

			if (this.SetValue(Section_SwoxGen, Key_Net, net, out valueItemChanged) == false)
			{
				returnValue = false;
			}
			if (valueItemChanged)
			{
				valueChanged = true;
			}

			return returnValue;
		}

		/// <summary>
		/// A single key under Billing; the caller decides the flag from the two billing features.
		/// </summary>
		private bool EnableEBillContractSelection(bool enableEBillContractSelection, out bool valueChanged)
		{
			string yellowbillAndPaynet = Value_LoadYellowbillAndPaynet_No;
			if (enableEBillContractSelection)
			{
				yellowbillAndPaynet = Value_LoadYellowbillAndPaynet_Yes;
			}
			return this.SetValue(Section_Billing, Key_LoadYellowbillAndPaynet, yellowbillAndPaynet, out valueChanged);
		}

		/// <summary>
		/// Writes only when the stored value differs, so valueChanged stays false for a key that
		/// already holds the value. A missing key is read as empty. A null value compares as
		/// different and is always written.
		/// </summary>
		private bool SetValue(string sectionName, string keyName, string value, out bool valueChanged)
		{
			valueChanged = false;
			// The comparison is exact, ordinal and case-sensitive: a stored "y" for a wanted "Y",
			// or " Y" with a space, is rewritten and reported as changed.
			string currentValue = Kernel32.GetPrivateProfileString(sectionName, keyName, this.swoxPathFileName);
			if (currentValue == null)
			{
				currentValue = string.Empty;
			}
			bool success = true;
			if (! currentValue.Equals(value))
			{
				success = Kernel32.WritePrivateProfileString(sectionName, keyName, value, this.swoxPathFileName);
				// valueChanged is set even when the write fails, so a caller can get true for
				// changed together with a false return.
				valueChanged = true;
			}

			return success;
		}

		private bool SetDirectNetContratName(out bool valueChanged)
		{
			valueChanged = false;
			return SetValue(Section_DirectNet, Key_EnableTemplateContract, Value_EnableTemplateContract_Yes, out valueChanged);
		}

		/// <summary>
		/// Supplies the code for the DirectNet section; it returns a fixed constant and reads no
		/// other state.
		/// </summary>
		private static string GetSoftwareIdentificationCreditSuisse()
		{
			return SoftwareIdentification_CreditSuisse_PayMaker;
		}
	}
}
