/*
 * Imports payment and master data from an older installation. It reads native dBase-style files
 * through functions exported by cm32db.dll, and it copies Access databases and settings files into
 * the current mandator folder. InitDBase must succeed before any Import method runs, because the
 * native delegates stay null until it binds them. Each record-based import opens one file
 * read-only and counts its records. It then rewinds and reads each record into a Hashtable through
 * GetFields. Each record goes to a data-layer Add method, and the Imported and Ignored counters
 * and the progress event are updated along the way. The missingAccounts table lives as long as the
 * instance, so a debit account that could not be resolved is only offered to the add-account
 * handler once. CleanUp, or failing that the finalizer, closes the job and frees the library.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using SELLAZA.CoreLib;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using static ZalroRix.Shared.Core.Constants;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.Shared.PayMaker32Interface
{
	public class WinPayPaymentImport
	{
		/// <summary>
		/// Raised once per record with the 1-based record number and the total from RecCount. It
		/// fires for imported, ignored and failed records alike.
		/// </summary>
		public event WinPayPaymentImportProgressHandler WinPayPaymentImportProgress;
		/// <summary>
		/// VerifyDebitAccount calls this handler with the raw LASTKONTO value when the account is
		/// not in the lookup table. The Guid it returns is used as the account id, and Guid.Empty
		/// means the record is ignored.
		/// </summary>
		public event WinPayPaymentImportAddDebitAccountHandler WinPayPaymentImportAddDebitAccount;

		/// <summary>
		/// Only stores the root path. The native library is loaded later by InitDBase.
		/// </summary>
		public WinPayPaymentImport(string dataRootPath)
		{
			this.dataRootPath = dataRootPath;
		}

		/// <summary>
		/// Reset at the start of each record-based import. It counts only records whose Add call
		/// returned a non-empty Guid.
		/// </summary>
		public int Imported
		{
			get { return this.imported; }
		}

		/// <summary>
		/// Counts records rejected by field count, unresolved account or list, or an exception.
		/// Types that the switch in ImportWinPayBase skips are counted in neither counter.
		/// </summary>
		public int Ignored
		{
			get { return this.ignored; }
		}

		/// <summary>
		/// The steps run in a fixed order: load the library, bind every export, open the job, open
		/// the files, then set session options. Any exception here is logged and reported as
		/// InitDllFailed. A zero export address is one such case, because
		/// GetDelegateForFunctionPointer throws for it.
		/// </summary>
		public PayMaker32InterfaceError InitDBase()
		{
			try
			{				
				combitDll = Win32Functions.LoadWin32Library("cm32db.dll");

				// A zero handle means the library could not be loaded, so nothing else is
				// attempted.
				if (combitDll == IntPtr.Zero)
					return PayMaker32InterfaceError.CannotLoadDll;

				// Exports that take or return strings are bound by their names ending in A. The
				// delegates below declare matching signatures.
				db_use = (xdb_use) Marshal.GetDelegateForFunctionPointer(Win32Functions.GetProcAddress32(combitDll, "db_useA"), typeof(xdb_use));
				db_set_password = (xdb_set_password) Marshal.GetDelegateForFunctionPointer(Win32Functions.GetProcAddress32(combitDll, "db_set_passwordA"), typeof(xdb_set_password));
				db_job_open = (xdb_job_open) Marshal.GetDelegateForFunctionPointer(Win32Functions.GetProcAddress32(combitDll, "db_job_open"), typeof(xdb_job_open));
				db_job_close = (xdb_job_close) Marshal.GetDelegateForFunctionPointer(Win32Functions.GetProcAddress32(combitDll, "db_job_close"), typeof(xdb_job_close));
				db_files_open = (xdb_files_open) Marshal.GetDelegateForFunctionPointer(Win32Functions.GetProcAddress32(combitDll, "db_files_open"), typeof(xdb_files_open));
				db_set_deleted = (xdb_set_deleted) Marshal.GetDelegateForFunctionPointer(Win32Functions.GetProcAddress32(combitDll, "db_set_deleted"), typeof(xdb_set_deleted));
				db_set_exclusive = (xdb_set_exclusive) Marshal.GetDelegateForFunctionPointer(Win32Functions.GetProcAddress32(combitDll, "db_set_exclusive"), typeof(xdb_set_exclusive));
				db_set_exact = (xdb_set_exact) Marshal.GetDelegateForFunctionPointer(Win32Functions.GetProcAddress32(combitDll, "db_set_exact"), typeof(xdb_set_exact));
				db_set_dateformat = (xdb_set_dateformat) Marshal.GetDelegateForFunctionPointer(Win32Functions.GetProcAddress32(combitDll, "db_set_dateformat"), typeof(xdb_set_dateformat));
				db_eof = (xdb_eof) Marshal.GetDelegateForFunctionPointer(Win32Functions.GetProcAddress32(combitDll, "db_eof"), typeof(xdb_eof));
				db_close = (xdb_close) Marshal.GetDelegateForFunctionPointer(Win32Functions.GetProcAddress32(combitDll, "db_close"), typeof(xdb_close));
				db_skip = (xdb_skip) Marshal.GetDelegateForFunctionPointer(Win32Functions.GetProcAddress32(combitDll, "db_skip"), typeof(xdb_skip));
				db_goto = (xdb_goto) Marshal.GetDelegateForFunctionPointer(Win32Functions.GetProcAddress32(combitDll, "db_goto"), typeof(xdb_goto));
				db_fcount = (xdb_fcount) Marshal.GetDelegateForFunctionPointer(Win32Functions.GetProcAddress32(combitDll, "db_fcount"), typeof(xdb_fcount));
				db_get_fieldname = (xdb_get_fieldname) Marshal.GetDelegateForFunctionPointer(Win32Functions.GetProcAddress32(combitDll, "db_get_fieldnameA"), typeof(xdb_get_fieldname));
				db_get_contents = (xdb_get_contents) Marshal.GetDelegateForFunctionPointer(Win32Functions.GetProcAddress32(combitDll, "db_get_contentsA"), typeof(xdb_get_contents));

				// The job must be open before the files can be opened. A negative result aborts
				// the initialisation.
				if (db_job_open() < 0)
					return PayMaker32InterfaceError.InitDllFailed;

				// Unlike db_job_open, a result of zero counts as failure here.
				if (db_files_open() <= 0)
					return PayMaker32InterfaceError.InitDllFailed;

				// These options are set only after both open calls have succeeded, so an early
				// failure leaves them unset.
				db_set_exclusive(0);
				db_set_deleted(1);
				db_set_exact(0);
				db_set_dateformat(3);

				return PayMaker32InterfaceError.OK;
			}
			catch (Exception ex)
			{
				Utilities.LogException(ex);
				return PayMaker32InterfaceError.InitDllFailed;
			}
		}

		/// <summary>
		/// Returns false only when oldMandNumber is not an integer. If the file cannot be opened,
		/// it still returns true with both counters at zero. A record is accepted when its field
		/// count lies inside the inclusive range. For example, with 20 to 22 a record with 21
		/// fields passes, while one with 19 is ignored and logged.
		/// </summary>
		public bool ImportWinPayPaymentsFile(Hashtable accounts, string password, string oldMandNumber, string filename, int fieldCountFrom, int fieldCountTo)
		{
			this.imported = 0;
			this.ignored = 0;

			int old;

			if (!int.TryParse(oldMandNumber, out old))
				return false;			

			string path = PayMaker32Tools.GetCMMandatorPath(dataRootPath, old);
			path = Path.Combine(path, filename);

			// A result above zero means the file was opened. Otherwise the loop is skipped and
			// db_close is not called.
			if (db_use(path, 0x10, "wpay", 3) > 0)  // nur lesen + WP32
			{
				System.Collections.Hashtable fields = new System.Collections.Hashtable();

				// The password is applied after the file is opened and before any record is read.
				db_set_password(1, password);

				// RecCount walks to the end of the file, so db_goto(0) below is needed to read
				// from the first record again.
				int total = RecCount();
				int n = 0;

				db_goto(0);

				while (db_eof() == 0)
				{
					n++;

					try
					{
						// The same Hashtable is cleared and refilled for every record. false keeps
						// the values in their stored character set.
						int count = GetFields(fields, false);

						if (count >= fieldCountFrom && count <= fieldCountTo)
						{
							// A record without a LASTKONTO field throws inside VerifyDebitAccount
							// and ends up in the catch as ignored.
							Guid accountId = VerifyDebitAccount(accounts, fields);

							if (accountId != Guid.Empty)
							{
								if (Payment.AddFromHashtable(accountId, fields) != Guid.Empty)
									imported++;
							}
							else
							{
								// The raw account string is remembered so that VerifyDebitAccount
								// skips the add-account handler for it on later records and later
								// imports.
								if (missingAccounts[fields["LASTKONTO"].ToString()] == null)
									missingAccounts.Add(fields["LASTKONTO"].ToString(), true);

								ignored++;
							}
						}
						else
						{
							ignored++;
							Utilities.LogUserError(Strings.String5 + " (fieldCount doesn't match)");
						}
					}
					catch (Exception ex)
					{
						// A failing record is logged and counted, and the loop goes on with the
						// next one.
						ignored++;
						Utilities.LogException(ex);
						LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.DB, Strings.String5, ex);
					}

					if (WinPayPaymentImportProgress != null)
						WinPayPaymentImportProgress(n, total);

					// Moves to the next record. The loop stops once db_eof reports a nonzero
					// value.
					db_skip(1);
				}

				db_close(0);
			}

			return true;
		}

		/// <summary>
		/// Works like ImportWinPayPaymentsFile, with three differences: values are converted from
		/// OEM to ANSI, the field count must match exactly, and each record needs both a debit
		/// account and a payment list. The list cache is local, so it holds only lists created
		/// during this call.
		/// </summary>
		public bool ImportWinPayPreparedPayments(Hashtable accounts, string password, string oldMandNumber, string filename, int fieldCount)
		{
			this.imported = 0;
			this.ignored = 0;

			int old;

			if (!int.TryParse(oldMandNumber, out old))
				return false;

			string path = PayMaker32Tools.GetCMMandatorPath(dataRootPath, old);
			path = Path.Combine(path, filename);


			if (db_use(path, 0x10, "wpay", 3) > 0)  // nur lesen + WP32
			{
				System.Collections.Hashtable fields = new System.Collections.Hashtable();
				System.Collections.Hashtable lists = new System.Collections.Hashtable();

				db_set_password(1, password);

				int total = RecCount();
				int n = 0;

				db_goto(0);

				while (db_eof() == 0)
				{
					n++;

					try
					{
						int count = GetFields(fields, true);

						if (count == fieldCount)
						{
							Guid accountId = VerifyDebitAccount(accounts, fields);
							// Resolves or creates the payment list named in LISTE, as in
							// VerifyPaymentList.
							Guid listId = VerifyPaymentList(lists, fields);

							if (accountId != Guid.Empty && listId != Guid.Empty)
							{
								if (PaymentListItem.AddFromHashtable(accountId, listId, fields) != Guid.Empty)
									imported++;
							}
							else
							{
								if (fields["LASTKONTO"] != null && missingAccounts[fields["LASTKONTO"].ToString()] == null)
									missingAccounts.Add(fields["LASTKONTO"].ToString(), true);

								ignored++;
							}
						}
						else
							ignored++;
					}
					catch (Exception ex)
					{
						ignored++;
						Utilities.LogException(ex);
						LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.DB, Strings.String8, ex);
					}

					if (WinPayPaymentImportProgress != null)
						WinPayPaymentImportProgress(n, total);

					db_skip(1);
				}

				db_close(0);
			}

			return true;
		}

		/// <summary>
		/// Imports payment lists without a password and without OEM conversion. Each record with
		/// exactly fieldCount fields goes to PaymentList.AddListFromHashtable.
		/// </summary>
		public bool ImportWinPayPaymentList(string oldMandNumber, string dBaseName, int fieldCount)
		{
			this.imported = 0;
			this.ignored = 0;

			int old;

			if (!int.TryParse(oldMandNumber, out old))
				return false;

			string path = PayMaker32Tools.GetCMMandatorPath(dataRootPath, old);
			path = Path.Combine(path, dBaseName);

			if (db_use(path, 0x10, "wpay", 3) > 0)  // nur lesen + WP32
			{
				System.Collections.Hashtable fields = new System.Collections.Hashtable();

				int total = RecCount();
				int n = 0;

				db_goto(0);

				while (db_eof() == 0)
				{
					n++;

					try
					{
						if (GetFields(fields, false) == fieldCount)
						{
							if (PaymentList.AddListFromHashtable(fields) != Guid.Empty)
								imported++;
						}
						else
							ignored++;
					}
					catch (Exception ex)
					{
						ignored++;
						Utilities.LogException(ex);
						LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.DB, Strings.String6, ex);
					}

					if (WinPayPaymentImportProgress != null)
						WinPayPaymentImportProgress(n, total);

					db_skip(1);
				}

				db_close(0);
			}

			return true;
		}

		/// <summary>
		/// Imports master data such as booking texts and beneficiaries. type decides which Add
		/// method receives each record with the expected field count.
		/// </summary>
		public bool ImportWinPayBase(string oldMandNumber, string dBaseName, int fieldCount, PaymentType type)
		{
			this.imported = 0;
			this.ignored = 0;

			int old;

			if (!int.TryParse(oldMandNumber, out old))
				return false;
			
			// The value read here is a flag, not a file name. With the default "1", files are read
			// from the shared Mandant folder under the data root. Any other value, for example
			// "0", switches to the old mandator's own folder.
			string fileName = PayMaker32Tools.GetWinPayProfileString("Options", "StammCentralized", "1", this.dataRootPath);			
			
			string path = Path.Combine(this.dataRootPath, "Mandant");

			if (fileName != "1")
				path = PayMaker32Tools.GetCMMandatorPath(this.dataRootPath, old);
			
			path = Path.Combine(path, dBaseName);
			
			if (db_use(path, 0x10, "wpay", 3) > 0)  // nur lesen + WP32
			{
				System.Collections.Hashtable fields = new System.Collections.Hashtable();

				int total = RecCount();
				int n = 0;

				db_goto(0);

				while (db_eof() == 0)
				{
					n++;

					try
					{
						if (GetFields(fields, true) == fieldCount)
						{
							// LSV, DDA, PData, PPP, BESR and unknown types do nothing. Their
							// records raise neither counter, so Imported plus Ignored can be less
							// than the record total.
							switch (type)
							{
								case PaymentType.BOOKINGTEXT:
									if (BookingText.AddFromHashtable(fields) != Guid.Empty)
										imported++;
									break;

								case PaymentType.ESR:
									if (Beneficiary.AddESRFromHashtable(fields) != Guid.Empty)
										imported++;
									break;

								case PaymentType.ES:
									if (Beneficiary.AddESFromHashtable(fields) != Guid.Empty)
										imported++;
									break;

								case PaymentType.IPI:
									if (Beneficiary.AddIPIFromHashtable(fields) != Guid.Empty)
										imported++;
									break;

								case PaymentType.LSV:
									break;
							
								case PaymentType.BANK:
									if (Beneficiary.AddBankFromHashtable(fields) != Guid.Empty)
										imported++;
									break;

								case PaymentType.ESRI:
									if (Beneficiary.AddESRIFromHashtable(fields) != Guid.Empty)
										imported++;
									break;

								case PaymentType.DDA:
									break;
							
								case PaymentType.PGI:
									if (Beneficiary.AddPGIFromHashtable(fields) != Guid.Empty)
										imported++;
									break;

								case PaymentType.PData:
									break;

								case PaymentType.PPP:
									break;

								case PaymentType.ZA:
									if (Beneficiary.AddZAFromHashtable(fields) != Guid.Empty)
										imported++;
									break;

								case PaymentType.BESR:
									break;

								case PaymentType.WIRDIR:
									if (Beneficiary.AddWIRDIRFromHashtable(fields) != Guid.Empty)
										imported++;
									break;

								default:
									break;
							}
						}
						else
							ignored++;
					}
					catch (Exception ex)
					{
						ignored++;
						Utilities.LogException(ex);
						LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.DB, Strings.String7, ex);
					}

					if (WinPayPaymentImportProgress != null)
						WinPayPaymentImportProgress(n, total);

					db_skip(1);
				}

				db_close(0);
			}

			return true;
		}

		/// <summary>
		/// First tries the given password, then the empty password once, and after that prompts
		/// through EventCenter until removal succeeds or the user cancels. For example, "x" fails,
		/// "" fails, the first prompt gets passwordIncorrect false, and every later prompt gets
		/// true. If the given password is empty, it goes straight to prompting. A cancel deletes
		/// the file and returns false.
		/// </summary>
		private bool RemoveAccessPassword(string destPath, string password)
		{
            bool passwordIncorrect = false;
            bool standardPasswordTried = false;

            // Versuchen das Access Passwort aus der Datei zu entfernen
            // Am Anfang wird versucht das im Program hinterlegte Passwort zu verwenden
            // Wenn das nicht funktioniert wird das Standard Password verwendet
            while (!AccessDBFunctions.RemoveDatabasePassword(destPath, password))
            {
                // Falsches Passwort => Standard Passwort oder nicht angegeben
                if (!String.IsNullOrEmpty(password) && !standardPasswordTried)
                {
                    password = String.Empty;
                    standardPasswordTried = true;
                }
                else   // Passwort verlangen
				{					
                    if (!EventCenter.FireAskForAccessPassword(destPath, passwordIncorrect, ref password))
                    {
                        // Datenbank löschen
                        File.Delete(destPath);

                        return false;
                    }

                    // Set only after a prompt, so the next prompt can tell the user the last entry
                    // was wrong.
                    passwordIncorrect = true;
                }
            }

            return true;
        }

        /// <summary>
        /// Reads each entry of the section from the ini file in the current mandator folder. When a
        /// value names an existing file, that file is copied into the mandator folder, overwriting
        /// any copy there, and the entry is rewritten to the new path. When the file is missing, a
        /// "Labels" entry (compared case-insensitively) is deleted and any other key raises a
        /// warning box. The ini file is saved afterwards, and every path that returns gives true.
        /// </summary>
        private bool RescueModifiedPrinterTemplates(string configFilename, string sectionName)
        {
            // Verlorene Vorlagen retten
            string fullConfigPath = Path.Combine(UserContext.Instance.CurrentMandatorPath, configFilename);

            if (!File.Exists(fullConfigPath))
                return true;

            IniParser iniFile = new IniParser(fullConfigPath);
            string[] itemKeys = iniFile.EnumSection(sectionName);

            for (int i = 0; i < itemKeys.Length; i++)
            {
                string itemValue = iniFile.GetSetting(sectionName, itemKeys[i]);

                // Values shorter than three characters are left unchanged.
                if (itemValue.Length >= 3)
                {
                    if (File.Exists(itemValue))
                    {
                        // Spezielle Vorlage
                        string destFileName = Path.Combine(UserContext.Instance.CurrentMandatorPath, Path.GetFileName(itemValue));

                        try
                        {
                            // If the copy fails, the entry keeps its old path and the user is
                            // warned.
                            File.Copy(itemValue, destFileName, true);
                            iniFile.AddSetting(sectionName, itemKeys[i], destFileName);
                        }
                        catch (Exception ex)
                        {
                            Utilities.LogException(ex);

                            string errMsg = String.Format(Strings.String9, itemValue);
                            errMsg += String.Format(Strings.String11, ex.Message);

                            MessageBox.Show(errMsg, Strings.String10, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.WARNING, LogManager.LogType.DB, errMsg);
                        }
                    }
                    else
                    {
                        if (StringComparer.CurrentCultureIgnoreCase.Compare(itemKeys[i], "Labels") == 0)
                            iniFile.DeleteSetting(sectionName, itemKeys[i]);
                        else
                            MessageBox.Show(String.Format(Strings.String9, itemValue), Strings.String10, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }

            iniFile.SaveSettings();

            return true;
        }

        /// <summary>
        /// Copies a global settings file from the old settings folder into the Settings folder
        /// under the current data root. A file that already exists at the destination is never
        /// overwritten. An exception, for example from a missing Settings folder, is logged and
        /// returned as false.
        /// </summary>
        private bool ImportSettingsFile(string settingsFilename)
        {
            try
            {
                string destFileName = Path.Combine(UserContext.Instance.RootDataPath, "Settings");
                destFileName = Path.Combine(destFileName, settingsFilename);
                string sourceFileName = PayMaker32Tools.GetCMSettingsPath(this.dataRootPath);
                sourceFileName = Path.Combine(sourceFileName, settingsFilename);

                if (File.Exists(sourceFileName) && !File.Exists(destFileName))
                {
                    File.Copy(sourceFileName, destFileName, true);
                }

                return true;
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Copies a settings file from sourcePath into the current mandator folder, creating that
        /// folder first. Nothing is copied when the source is absent or the destination already
        /// exists. Both of those cases return true.
        /// </summary>
        private bool ImportMandatorSettingsFile(string sourcePath, string settingsFilename)
        {
            try
            {
                sourcePath = Path.Combine(sourcePath, settingsFilename);

                if (!File.Exists(sourcePath))
                    return true;

                string destFileName = Path.Combine(UserContext.Instance.CurrentMandatorPath, settingsFilename);

                if (File.Exists(sourcePath) && !File.Exists(destFileName))
                {					
					Directory.CreateDirectory(UserContext.Instance.CurrentMandatorPath);
					File.Copy(sourcePath, destFileName, true);
                }

                return true;
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Returns false only for a non-numeric mandator number, and true when there is no
        /// lsvplus.mdb to copy. The copy overwrites an existing database. This method has no catch,
        /// so IO errors reach the caller.
        /// </summary>
        public bool ImportLsvPlusDatabase(string password, string oldMandNumber)
        {
			int old;

			if (!int.TryParse(oldMandNumber, out old))
				return false;
			
			string sourcePath = PayMaker32Tools.GetCMMandatorPath(dataRootPath, old);

			string sourceFileName = Path.Combine(sourcePath, "lsvplus.mdb");

			if (!File.Exists(sourceFileName))
				return true;

			string destFileName = Path.Combine(UserContext.Instance.CurrentMandatorPath, "lsvplus.mdb");

			Directory.CreateDirectory(UserContext.Instance.CurrentMandatorPath);
			File.Copy(sourceFileName, destFileName, true);

			// Datenbank Passwort entfernen
			if (!String.IsNullOrEmpty(password))	// Eventuell ist keine Passwort gesetzt
            {
	            // If the password cannot be removed, the copied database is deleted. File.Delete
	            // does not throw when RemoveAccessPassword has already removed the file.
	            if (!RemoveAccessPassword(destFileName, password))
	            {
		            // Datenbank löschen
		            File.Delete(destFileName);
	            }
            }            

			// The settings files are copied even when the database was deleted.
			ImportMandatorSettingsFile(sourcePath, "lsvdata.cci");
            ImportSettingsFile("PeLsSettings.cci");
            
            return true;
		}		

        /// <summary>
        /// Unlike ImportLsvPlusDatabase, a non-numeric mandator number returns true here. Every
        /// file matching *.WinFIBU.mdb is copied and unlocked as in ImportLsvPlusDatabase. A
        /// missing source folder makes Directory.GetFiles throw, which is returned as false.
        /// </summary>
        public bool ImportWinFibuDatabases(string password, string oldMandNumber)
        {
            try
            {
				int old;

				if (!int.TryParse(oldMandNumber, out old))
					return true;
				
				string sourcePath = PayMaker32Tools.GetCMMandatorPath(dataRootPath, old);
				
				string[] files = Directory.GetFiles(sourcePath, "*.WinFIBU.mdb");
                
				foreach (string srcFileName in files)
				{
					if (File.Exists(srcFileName))
					{
						string destFileName = Path.Combine(UserContext.Instance.CurrentMandatorPath, Path.GetFileName(srcFileName));

						Directory.CreateDirectory(UserContext.Instance.CurrentMandatorPath);
						File.Copy(srcFileName, destFileName, true);

						// Datenbank Passwort entfernen
						if (!String.IsNullOrEmpty(password))	// Eventuell ist keine Passwort gesetzt
						{
							if (!RemoveAccessPassword(destFileName, password))
							{
								// Datenbank löschen
								File.Delete(destFileName);
                            }
                        }
                    }
				}

                ImportMandatorSettingsFile(sourcePath, "winfibu.cci");
                ImportMandatorSettingsFile(sourcePath, "FIAdoListCtrlWinFIBUKernelSettings.cci");

                ImportSettingsFile("PeFiSettings.cci");
                ImportSettingsFile("PeFkSettings.cci");

                return true;
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// A missing wfadata20.mdb makes File.Copy throw, so the method logs it and returns false
        /// before any settings file is copied.
        /// </summary>
        public bool ImportWinFakturaDatabases(string password, string oldMandNumber)
        {
            try
            {
				int old;

				if (!int.TryParse(oldMandNumber, out old))
					return true;
				
				string sourcePath = PayMaker32Tools.GetCMMandatorPath(dataRootPath, old);
				
				string srcFileName = Path.Combine(sourcePath, "wfadata20.mdb");
				string destFileName = Path.Combine(UserContext.Instance.CurrentMandatorPath, "wfadata20.mdb");

				Directory.CreateDirectory(UserContext.Instance.CurrentMandatorPath);
				File.Copy(srcFileName, destFileName, true);

				// Datenbank Passwort entfernen
				if (!String.IsNullOrEmpty(password))	// Eventuell ist keine Passwort gesetzt
				{
					if (!RemoveAccessPassword(destFileName, password))
					{
						// Datenbank löschen
						File.Delete(destFileName);
                    }
                }

                // wfadata.ini must be in the mandator folder before RescueModifiedPrinterTemplates
                // reads it from there.
                ImportMandatorSettingsFile(sourcePath, "wfadata.ini");
                RescueModifiedPrinterTemplates("wfadata.ini", "Vorlage");
                ImportMandatorSettingsFile(sourcePath, "FIAdoListCtrlWinFaktSettings.cci");
                ImportSettingsFile("PeFaSettings.cci");

                return true;
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                return false;
            }
        }

		/// <summary>
		/// Normalises LASTKONTO before the lookup. An IBAN is converted with TransferFormat, a
		/// value containing exactly two '-' characters is converted with TransferFormatPK, and any
		/// other value is used as it is. The accounts table is keyed by the normalised id, while
		/// missingAccounts and the add-account handler use the raw value. The method returns
		/// Guid.Empty when the id is blank, or when the id is unknown and no handler is called or
		/// the handler returns Empty.
		/// </summary>
		public Guid VerifyDebitAccount(Hashtable accounts, Hashtable fields)
		{
			string dbRaw = fields["LASTKONTO"].ToString();
			string dbId = fields["LASTKONTO"].ToString();

			if (IBANFunc.IsIBAN(dbRaw, true) == IBANType.IBAN)
				dbId = IBANFunc.TransferFormat(dbRaw);
			else if (Utilities.CountChar(dbRaw, '-') == 2)
				dbId = ESRFunc.TransferFormatPK(dbRaw);

			Guid dbXId = Guid.Empty;

			if (dbId != null && dbId.Trim().Length > 0 && accounts[dbId] != null)
				dbXId = (Guid)accounts[dbId];

			if (dbId != null && dbId.Trim().Length > 0 && dbXId == Guid.Empty && missingAccounts[dbRaw] == null && this.WinPayPaymentImportAddDebitAccount != null)
				dbXId = this.WinPayPaymentImportAddDebitAccount(dbRaw, accounts, fields);

			return dbXId;
		}

		/// <summary>
		/// Looks for the list name first in the per-call cache, then among existing lists by name,
		/// and creates the list as a last resort. A blank LISTE is replaced by the default name in
		/// Strings.String3. Only newly created lists are added to the cache, so a list found by
		/// name is looked up again for every record that names it.
		/// </summary>
		public Guid VerifyPaymentList(Hashtable lists, Hashtable fields)
		{
			string list = fields["LISTE"].ToString();
			Guid listId = Guid.Empty;

			if (list != null && lists[list] != null)
				listId = (Guid) lists[list];
			
			if (listId == Guid.Empty)
			{
				if (String.IsNullOrEmpty(list))
					list = Strings.String3;

				listId = PaymentList.GetIdFromName(list);

				if (listId == Guid.Empty)
				{
					listId = PaymentList.UpdateList(Guid.Empty, list, String.Empty, String.Empty, String.Empty, false);

					if (listId != Guid.Empty)
						lists.Add(list, listId);
				}
			}

			return listId;
		}

		/// <summary>
		/// Fields are numbered from 1 to db_fcount(). A field is skipped when its name or its
		/// contents call returns zero or less, so the returned count can be lower than db_fcount().
		/// The callers' field-count checks depend on this. Names are read into a 16-character
		/// buffer and contents into a 256-character buffer. Values are trimmed. A repeated field
		/// name makes Hashtable.Add throw, and the caller counts that record as ignored.
		/// </summary>
		private int GetFields(Hashtable fields, bool oemToAnsi)
		{
			fields.Clear();

			StringBuilder sb1 = new StringBuilder(16);
			StringBuilder sb2 = new StringBuilder(256);

			for (int field_cnt = 1; field_cnt <= db_fcount(); field_cnt++)
			{
				if (db_get_fieldname(field_cnt, sb1, sb1.Capacity) > 0)
				{
					if (db_get_contents(sb1.ToString(), sb2, sb2.Capacity) > 0)
					{
						if (oemToAnsi)
						{
							string trans = Win32Functions.OemToCharEx(sb2.ToString());

							fields.Add(sb1.ToString(), trans.Trim());
						}
						else
						{
							fields.Add(sb1.ToString(), sb2.ToString().Trim());
						}
					}
				}
			}

			// hack Speicherverwaltung
			GC.Collect();
			// Together with the collection above, this runs once per record and adds a full
			// collection to the cost of every record read.
			GC.WaitForPendingFinalizers();

			return fields.Count;
		}

		/// <summary>
		/// Counts records by walking the whole file, so each import reads the file twice. The
		/// cursor is left at the end, and callers must rewind afterwards.
		/// </summary>
		private int RecCount()
		{
			int cnt = 0;

			db_goto(0);

			// If the file reports end-of-file right after the rewind, the count stays 0.
			if (db_eof() != 1)
			{
				while (db_eof() == 0)
				{
					cnt++;
					db_skip(1);
				}
			}

			return cnt;
		}

		/// <summary>
		/// Frees the native library if the owner never called CleanUp.
		/// </summary>
		~WinPayPaymentImport()
		{	
			CleanUp();
		}

		/// <summary>
		/// Closes the job and frees the library, then zeroes the handle so a second call does
		/// nothing. Exceptions are swallowed, which also covers calls from the finalizer. InitDBase
		/// must run again before another import.
		/// </summary>
		public void CleanUp()
		{
			try
			{
				if (combitDll != IntPtr.Zero)
				{
					if (db_job_close != null)
						db_job_close();

					Win32Functions.FreeLibrary(combitDll);
					combitDll = IntPtr.Zero;
				}
			}
			catch (Exception)
			{}
		}

		#region DLLImports

		/// <summary>
		/// Each delegate mirrors the signature of one export bound in InitDBase.
		/// </summary>
		internal delegate int xdb_use(string path, int flags, string alias, int type);
		internal delegate int xdb_set_password(int func, string password);
		internal delegate int xdb_job_open();
		internal delegate void xdb_job_close();
		internal delegate int xdb_files_open();
		internal delegate int xdb_set_deleted(int flag);
		internal delegate int xdb_set_exclusive(int flag);
		internal delegate int xdb_set_exact(int flag);
		internal delegate int xdb_set_dateformat(int flag);
		internal delegate int xdb_eof();
		internal delegate int xdb_close(int flag);
		internal delegate int xdb_skip(int ldiff);
		internal delegate int xdb_goto(int ldiff);
		internal delegate int xdb_fcount();
		internal delegate int xdb_get_fieldname(int index, StringBuilder field, int len);
		internal delegate int xdb_get_contents(string fieldname, StringBuilder field, int len);
		internal delegate int xdb_reccount(string fieldname, StringBuilder field, int len);
 
		private xdb_use db_use = null;
		private xdb_set_password db_set_password = null;
		private xdb_job_open db_job_open = null;
		private xdb_job_close db_job_close = null;
		private xdb_files_open db_files_open = null;
		private xdb_set_deleted db_set_deleted = null;
		private xdb_set_exclusive db_set_exclusive = null;
		private xdb_set_exact db_set_exact = null;
		private xdb_set_dateformat db_set_dateformat = null;
		private xdb_eof db_eof = null;
		private xdb_close db_close = null;
		private xdb_skip db_skip = null;
		private xdb_goto db_goto = null;
		private xdb_fcount db_fcount = null;
		private xdb_get_fieldname db_get_fieldname = null;
		private xdb_get_contents db_get_contents = null;

		#endregion

		#region private Members

		/// <summary>
		/// Zero means the library is not loaded or has already been freed. CleanUp checks it before
		/// doing anything.
		/// </summary>
		private IntPtr	combitDll = IntPtr.Zero;
		private int		ignored;
		private int		imported;
		private string	dataRootPath;
		/// <summary>
		/// Raw LASTKONTO values that could not be resolved. The table is never cleared, so it spans
		/// every import on this instance.
		/// </summary>
		private Hashtable missingAccounts = new Hashtable();

		#endregion
	}
}
