/*
 * Reads an INI-style contract file from the folder named by a base path and a contract id, keeps
 * its text in memory and then deletes the file from disk, optionally keeping a renamed copy first.
 * Lookups are two-level: BC1 is read from the SWOX section, and its value is then used as the
 * section name for every other key. Most getters store the trimmed, upper-cased value in a field
 * on first use; a key that is absent leaves the field null, so it is looked up again on each call.
 * If the constructor could not build the path or load the file, fileContent stays null and every
 * query returns null or false.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using System;
using System.IO;
using System.Text;
using System.Diagnostics;

namespace ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL
{
	/// <summary>
	/// Represents a VALNEREL standard .ini file.
	/// </summary>
	internal class SwoxContractDat
	{
		internal const string SwoxContractFileName = "SwoxContract.dat";
		private const string SwoxContractFileNameDeleted = "SwoxContract [FILE DELETED].dat";  // not existing in DTADLL, SwoxGen. Only used to help detection of sensitive files

		internal readonly string ValnerelContractId;
		/// <summary>
		/// Static, so every instance reads the file as Latin-1.
		/// </summary>
		private static Encoding DefaultFileEncoding = Encoding.GetEncoding("ISO-8859-1");

		/// <summary>
		/// True only when the file existed, was read without an exception and had non-empty
		/// content.
		/// </summary>
		private bool fileDidExistOnHarddisk;
		private string fileContent;
		private string swoxContractPath;
		private string swoxContractPathFileName;
		private string swoxContractPathFileNameDeleted;

		/// <summary>
		/// The cached key values below use null for "not yet resolved or key absent", which is why
		/// each getter tests for null before reading.
		/// </summary>
		private string bankClearingNo;
		private string contractName;
		private string options;
		private string directBanking;
		private string sellazaSentinel;
		private string dataLink;
		private string eFinance;
		private string mammutSbsV5;
		private string sobaco;
		private string valnerelSessionType_PN1_OUT;
		private string valnerelSessionType_PN2_IN;

		private const string DefaultCharset = "ISO-8859-1";

		private const string Section_Swox = "SWOX";
		private const string Key_BC1 = "BC1";
		private const string Key_Contract = "Contract";
		private const string Key_Options = "OPTIONS";
		private const string Key_DirectBanking = "DIRECTBANKING";
		private const string Key_SellazaSentinel = "SELLAZA.SENTINEL";
		private const string Key_DataLink = "DataLink";
		private const string Key_EFinance = "EFinance";
		private const string Key_MammutSbsV5 = "SBS-V5";
		private const string Key_Sobaco = "Sobaco";
		private const string Value_1 = "1";
		private const string Value_Y = "Y";

		/// <summary>
		/// SetFileName must run first because LoadIniFile uses the paths it sets; with an empty
		/// base path or id the file is never loaded.
		/// </summary>
		internal SwoxContractDat(string valnerelContractBasePath, string valnerelContractId)
		{
			this.ValnerelContractId = valnerelContractId;
			this.fileDidExistOnHarddisk = false;
			if (this.SetFileName(valnerelContractBasePath, valnerelContractId))
			{
				this.fileDidExistOnHarddisk = this.LoadIniFile();
			}
		}

		private bool LoadIniFile()
		{
			bool loadIniFileResult = false;

			if (File.Exists(this.swoxContractPathFileName))
			{
				try
				{
					// On a read failure the method returns before any delete, so the file stays on
					// disk and the instance reports that it did not exist.
					this.fileContent = File.ReadAllText(this.swoxContractPathFileName, DefaultFileEncoding);
				}
				catch (Exception ex)
				{
					ex.AddData("swoxContractPathFileName", this.swoxContractPathFileName);
					string message = string.Format("Error reading from file \"{0}\"", this.swoxContractPathFileName);
					LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Unknown, message, ex);
					return false;
				}
				// The section and key searches below split lines on '\n' alone.
				StringEx.NormalizeLineBreaks(ref this.fileContent);

				// An empty file is treated the same as a missing one.
				loadIniFileResult = !string.IsNullOrEmpty(this.fileContent);

				// Clears any copy left by an earlier load, since File.Copy without overwrite
				// throws when the destination already exists.
				File.Delete(this.swoxContractPathFileNameDeleted);
				if(ValnerelApi.Instance.RenameDontDeleteSensitiveTemporaryValnerelData && File.Exists(this.swoxContractPathFileName))
				File.Copy(this.swoxContractPathFileName, this.swoxContractPathFileNameDeleted);

				// After a successful read the original is always removed, so a second instance for
				// the same id finds no file and only this object holds the content.
				File.Delete(this.swoxContractPathFileName);
			}
			return loadIniFileResult;
		}

		internal bool FileDidExistOnHarddisk()
		{
			return this.fileDidExistOnHarddisk;
		}

		/// <summary>
		/// True only when the contract folder exists and has at least one file directly inside it;
		/// the contract file itself has already been deleted by then, so other files decide the
		/// result.
		/// </summary>
		internal bool PathExistsOnHarddisk()
		{
			bool atLeastOneFileExists = false;
			if (Directory.Exists(this.swoxContractPath) 
				&& Directory.GetFiles(this.swoxContractPath, "*.*", SearchOption.TopDirectoryOnly).Length > 0)
			{
				atLeastOneFileExists = true;
			}
			if (!atLeastOneFileExists)
			{
				Trace.Write(string.Format("SwoxContractPath '{0}' doesn't exist\n", this.swoxContractPath), "Error");
			}
			return atLeastOneFileExists;
		}

		internal string GetFileContent()
		{
			return this.fileContent;
		}

		/// <summary>
		/// The clearing number is the section name used by every other getter, so an empty BC1
		/// makes them all return null or false.
		/// </summary>
		internal string GetBankClearingNo()
		{
			if (this.bankClearingNo == null)
			{
				this.bankClearingNo = this.GetKeyValue(Section_Swox, Key_BC1);
			}
			return this.bankClearingNo;
		}

		/// <summary>
		/// Whole-key matching keeps "Contract" from being satisfied by a "ContractType" or
		/// "ContractName" line in the same section.
		/// </summary>
		internal string GetContractNumber()
		{
			if (this.contractName == null)
			{
				string bankClearingNo = this.GetBankClearingNo();
				if (!string.IsNullOrEmpty(bankClearingNo))
				{
					this.contractName = this.GetKeyValue(bankClearingNo, Key_Contract);
				}
			}
			return this.contractName;
		}

		internal bool AreOptionsSupported()
		{
			if (this.options == null)
			{
				string bankClearingNo = this.GetBankClearingNo();
				if (!string.IsNullOrEmpty(bankClearingNo))
				{
					this.options = this.GetKeyValue(bankClearingNo, Key_Options);
					if (this.options != null)
					{
						// Normalized so that, for example, "OPTIONS= y " yields "Y" and counts as
						// supported.
						this.options = this.options.Trim().ToUpper();
					}
				}
			}
			return (this.options == Value_Y);
		}

		internal bool IsDirectBankingContract()
		{
			if (this.directBanking == null)
			{
				string bankClearingNo = this.GetBankClearingNo();
				if (!string.IsNullOrEmpty(bankClearingNo))
				{
					this.directBanking = this.GetKeyValue(bankClearingNo, Key_DirectBanking);
					if (this.directBanking != null)
					{
						this.directBanking = this.directBanking.Trim().ToUpper();
					}
				}
			}
			// Unlike OPTIONS, this flag is compared with "1", not "Y".
			return (this.directBanking == Value_1);
		}

		internal bool IsInternetBankingContract()
		{
			// Anything that is not direct banking counts as internet banking, including a missing
			// file or key.
			return !IsDirectBankingContract();
		}

		internal bool IsSellazaSentinelSupported()
		{
			if (this.sellazaSentinel == null)
			{
				string bankClearingNo = this.GetBankClearingNo();
				if (!string.IsNullOrEmpty(bankClearingNo))
				{
					this.sellazaSentinel = this.GetKeyValue(bankClearingNo, Key_SellazaSentinel);
					if (this.sellazaSentinel != null)
					{
						this.sellazaSentinel = this.sellazaSentinel.Trim().ToUpper();
					}
				}
			}
			return (this.sellazaSentinel == Value_Y);
		}

		internal bool IsPain001Supported()
		{
			if (this.valnerelSessionType_PN1_OUT == null)
			{
				string bankClearingNo = this.GetBankClearingNo();
				if (!string.IsNullOrEmpty(bankClearingNo))
				{
					// The session name of the outgoing session type is the key; unlike
					// IsFunctionSupported, the result is cached.
					this.valnerelSessionType_PN1_OUT = this.GetKeyValue(bankClearingNo, ValnerelSessionType.ValnerelSessionType_PN1_OUT.SessionName);
					if (this.valnerelSessionType_PN1_OUT != null)
					{
						this.valnerelSessionType_PN1_OUT = this.valnerelSessionType_PN1_OUT.Trim().ToUpper();
					}
				}
			}
			return (this.valnerelSessionType_PN1_OUT == Value_1);
		}

		internal bool IsPain002Supported()
		{
			if (this.valnerelSessionType_PN2_IN == null)
			{
				string bankClearingNo = this.GetBankClearingNo();
				if (!string.IsNullOrEmpty(bankClearingNo))
				{
					this.valnerelSessionType_PN2_IN = this.GetKeyValue(bankClearingNo, ValnerelSessionType.ValnerelSessionType_PN2_IN.SessionName);
					if (this.valnerelSessionType_PN2_IN != null)
					{
						this.valnerelSessionType_PN2_IN = this.valnerelSessionType_PN2_IN.Trim().ToUpper();
					}
				}
			}
			return (this.valnerelSessionType_PN2_IN == Value_1);
		}

		internal string GetContractType()
		{
			string bankClearingNo = this.GetBankClearingNo();
			// Not cached; read from the file text on every call.
			return this.GetKeyValue(bankClearingNo, "ContractType");
		}

		internal string GetContractName()
		{
			string bankClearingNo = this.GetBankClearingNo();
			return this.GetKeyValue(bankClearingNo, "ContractName");
		}

		/// <summary>
		/// Checks four keys in a fixed order and the first one equal to "Y" wins, because
		/// CheckBankConnectionType does nothing once a type is set. Example: DataLink=N,
		/// EFinance=Y, Sobaco=Y gives PostEFinance. Clearing number "230" with DIRECTBANKING=1 then
		/// overrides whatever was found.
		/// </summary>
		internal ValnerelFinancialBusinessFunctions.BankConnectionType GetBankConnectionType()
		{
			ValnerelFinancialBusinessFunctions.BankConnectionType bankConnectionType = ValnerelFinancialBusinessFunctions.BankConnectionType.Unknown;
			this.CheckBankConnectionType(ref bankConnectionType, ref this.dataLink, SwoxContractDat.Key_DataLink, SwoxContractDat.Value_Y, ValnerelFinancialBusinessFunctions.BankConnectionType.ZHKBDataLink);
			this.CheckBankConnectionType(ref bankConnectionType, ref this.eFinance, SwoxContractDat.Key_EFinance, SwoxContractDat.Value_Y, ValnerelFinancialBusinessFunctions.BankConnectionType.PostEFinance);
			this.CheckBankConnectionType(ref bankConnectionType, ref this.mammutSbsV5, SwoxContractDat.Key_MammutSbsV5, SwoxContractDat.Value_Y, ValnerelFinancialBusinessFunctions.BankConnectionType.MammutDirectConnection);
			this.CheckBankConnectionType(ref bankConnectionType, ref this.sobaco, SwoxContractDat.Key_Sobaco, SwoxContractDat.Value_Y, ValnerelFinancialBusinessFunctions.BankConnectionType.Sobaco);

			if (this.GetBankClearingNo() == "230" && this.IsDirectBankingContract())
			{
				bankConnectionType = ValnerelFinancialBusinessFunctions.BankConnectionType.BriritorKeyDirect;
			}

			return bankConnectionType;
		}

		/// <summary>
		/// The cache field is passed by ref so the normalized value is stored in it; keys after the
		/// first match are never read and their fields stay null.
		/// </summary>
		private void CheckBankConnectionType(ref ValnerelFinancialBusinessFunctions.BankConnectionType bankConnectionType, ref string entry, string key, string value, ValnerelFinancialBusinessFunctions.BankConnectionType bankConnectionTypeToCheck)
		{
			if (bankConnectionType == ValnerelFinancialBusinessFunctions.BankConnectionType.Unknown)
			{
				if (entry == null)
				{
					string bankClearingNo = this.GetBankClearingNo();
					if (!string.IsNullOrEmpty(bankClearingNo))
					{
						entry = this.GetKeyValue(bankClearingNo, key);
						if (entry != null)
						{
							entry = entry.Trim().ToUpper();
						}
					}
				}
				if (entry == value)
				{
					bankConnectionType = bankConnectionTypeToCheck;
				}
			}
		}

		/// <summary>
		/// DTA is returned both when the DTA session is supported and when neither session is; EZAG
		/// only when DTA is not supported and EZG is.
		/// </summary>
		internal PaymentFormat GetSupportedPaymentFormat()
		{
			PaymentFormat paymentFormat = PaymentFormat.DTA;
			string bankClearingNo = this.GetBankClearingNo();
			if (IsFunctionSupported(ValnerelSessionType.ValnerelSessionType_DTA_OUT))
			{
				paymentFormat = PaymentFormat.DTA;
			}
			else if (IsFunctionSupported(ValnerelSessionType.ValnerelSessionType_EZG_OUT))
			{
				paymentFormat = PaymentFormat.EZAG;
			}
			return paymentFormat;
		}


		/// <summary>
		/// Not cached and not upper-cased: the trimmed value must be exactly "1". Any exception
		/// during the lookup is traced and yields false.
		/// </summary>
		internal bool IsFunctionSupported(ValnerelSessionType valnerelSessionType)
		{
			bool functionSupported = false;
			try
			{
				string bankClearingNo = this.GetBankClearingNo();
				if (!string.IsNullOrEmpty(bankClearingNo))
				{
					string functionSupportedValue = this.GetKeyValue(bankClearingNo, valnerelSessionType.SessionName);
					if (functionSupportedValue != null)
					{
						functionSupportedValue = functionSupportedValue.Trim();
					}
					functionSupported = functionSupportedValue == Value_1;

					// An EBI_IN session marked "1" is still refused unless the clearing number is
					// "1" with UI_YELLOWBILLS_FETCH enabled or "3" with UI_EBILL_FETCH enabled.
					// Example: BC1=3, EBI_IN=1 and UI_EBILL_FETCH off gives false.
					if (functionSupported && valnerelSessionType.SessionType == ValnerelSessionType.ValnerelSessionType_EBI_IN.SessionType
						&& !(bankClearingNo == "1" && UserContext.Instance.IsEnabled(Feature.UI_YELLOWBILLS_FETCH))
						&& !(bankClearingNo == "3" && UserContext.Instance.IsEnabled(Feature.UI_EBILL_FETCH)))
					{
						functionSupported = false;
					}

				}
			}
			catch (Exception ex)
			{
				functionSupported = false;
				Trace.Write(ex.Message + "\n", "Error trying to read " + SwoxContractFileName);
			}
			return functionSupported;
		}

		/// <summary>
		/// Returns null when there is no content, the section is missing or empty, or the key is
		/// not found.
		/// </summary>
		private string GetKeyValue(string sectionName, string keyName)
		{
			string keyValue = null;

			string currentSectionKeys = this.GetCurrentSectionKeys(sectionName);
			if (!string.IsNullOrEmpty(currentSectionKeys))
			{
				keyValue = this.GetCurrentKeyValue(currentSectionKeys, keyName);
			}
			return keyValue;
		}

		/// <summary>
		/// Returns the raw text between the header and the next '['. Example: for
		/// "[SWOX]\nBC1=230\n[230]..." the "\n[SWOX]" search fails, the file-start check matches,
		/// the start becomes 6, the next '[' is at 15, and the result is "\nBC1=230\n".
		/// </summary>
		private string GetCurrentSectionKeys(string sectionName)
		{
			string currentSectionKeys = null;

			if (!string.IsNullOrEmpty(this.fileContent))
			{
				// The leading '\n' limits matches to headers at the start of a line; the fallback
				// below covers a header on the very first line.
				string sectionStartLine = string.Format("\n[{0}]", sectionName);

				int sectionStartPos = this.fileContent.IndexOf(sectionStartLine);
				if (sectionStartPos < 0)
				{
					sectionStartLine = string.Format("[{0}]", sectionName);
					if (this.fileContent.StartsWith(sectionStartLine))
					{
						sectionStartPos = 0;
					}
				}
				if (sectionStartPos >= 0)
				{
					sectionStartPos += sectionStartLine.Length;
					// The section ends at the next '[' anywhere after the header, so a value
					// containing '[' also ends it at that point.
					int sectionKeysEndPos = this.fileContent.IndexOf("[", sectionStartPos);
					if (sectionKeysEndPos > 0)
					{
						sectionKeysEndPos--;
					}
					else
					{
						// No later '[' found: the section runs to the end of the text.
						sectionKeysEndPos = this.fileContent.Length - 1;
					}
					currentSectionKeys = this.fileContent.Substring(sectionStartPos, sectionKeysEndPos - sectionStartPos + 1);
				}
			}
			return currentSectionKeys;
		}

		/// <summary>
		/// Matches the first line whose key is exactly keyName, optionally surrounded by spaces
		/// and followed by "=". For example, "Contract" does not match "ContractType".
		/// </summary>
		private string GetCurrentKeyValue(string currentSectionKeys, string keyName)
		{
			string currentKeyValue = null;

			if (!string.IsNullOrEmpty(currentSectionKeys))
			{
				// Partial hits such as a key name inside another key or a value are skipped until
				// a whole-key line is found.
				int keyStartPos = currentSectionKeys.IndexOf(keyName);
				while (keyStartPos >= 0 && !IsWholeKeyAt(currentSectionKeys, keyStartPos, keyName))
				{
					keyStartPos = currentSectionKeys.IndexOf(keyName, keyStartPos + 1);
				}
				if (keyStartPos >= 0)
				{
					keyStartPos += keyName.Length;
					// The value ends before the next line break, or at the end of the section
					// text.
					int keyEndPos = currentSectionKeys.IndexOf("\n", keyStartPos);
					if (keyEndPos > 0)
					{
						keyEndPos--;
					}
					else
					{
						keyEndPos = currentSectionKeys.Length - 1;
					}

					keyStartPos = currentSectionKeys.IndexOf("=", keyStartPos);
					if (keyStartPos >= 0)
					{
						keyStartPos++;
					}

					// Rejects an empty value: for "BC1=\n" the start lands on the '\n' and the end
					// is one before it, so null is returned rather than "". Example: "Contract =
					// 12345 \n" gives "12345" after the trim.
					if (keyStartPos >= 0 && keyStartPos <= keyEndPos)
					{
						currentKeyValue = currentSectionKeys.Substring(keyStartPos, keyEndPos - keyStartPos + 1);
						if (currentKeyValue != null)
						{
							currentKeyValue = currentKeyValue.Trim();
						}
					}
				}
			}
			return currentKeyValue;
		}

		/// <summary>
		/// True when only whitespace precedes the key on its line and only non-newline whitespace
		/// separates it from '='. LastIndexOf returns -1 on the first line, so the check then
		/// starts at index 0. The trailing loop stops at '\n' because char.IsWhiteSpace counts it
		/// as whitespace.
		/// </summary>
		private static bool IsWholeKeyAt(string text, int pos, string keyName)
		{
			int lineStart = text.LastIndexOf('\n', pos);
			for (int i = lineStart + 1; i < pos; i++)
			{
				if (!char.IsWhiteSpace(text[i]))
				{
					return false;
				}
			}
			int afterKey = pos + keyName.Length;
			while (afterKey < text.Length && text[afterKey] != '\n' && char.IsWhiteSpace(text[afterKey]))
			{
				afterKey++;
			}
			return afterKey < text.Length && text[afterKey] == '=';
		}

		/// <summary>
		/// Builds basePath/id/SwoxContract.dat and the sibling name for the kept copy; returns
		/// false and leaves every path null when either argument is null or empty.
		/// </summary>
		private bool SetFileName(string valnerelContractBasePath, string valnerelContractId)
		{
			bool success = false;
			if (!string.IsNullOrEmpty(valnerelContractBasePath) && !string.IsNullOrEmpty(valnerelContractId))
			{
				this.swoxContractPath = Path.Combine(valnerelContractBasePath, valnerelContractId);
				this.swoxContractPathFileName = Path.Combine(this.swoxContractPath, SwoxContractFileName);
				this.swoxContractPathFileNameDeleted = Path.Combine(this.swoxContractPath, SwoxContractFileNameDeleted);
				success = true;
			}
			return success;
		}
	}
}
