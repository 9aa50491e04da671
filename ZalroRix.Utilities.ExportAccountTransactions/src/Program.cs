/*
 * Runs the export as a command-line program. Start parses the arguments, prepares the database and
 * user environment and lets the user pick a mandant. It then optionally starts a transaction
 * download and runs ExportTransactions. The outcome goes into Environment.ExitCode: 0 for success,
 * 1 for an exception or a caught startup error, 2 for unparsable arguments, 3 for no arguments and
 * 4 for account not found. When any arguments were given and a status path is set, that code is
 * written to the status file at the end.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using CommandLine;
using ZalroRix.Shared.Core.Init;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalWelletro;
using ZalroRix.Shared.Printing;

namespace ZalroRix.Utilities.ExportAccountTransactions
{
	internal class Program
	{
		internal static void Start(string[] args)
		{
			if (args.Length == 0)
			{
				MessageBox.Show(Strings.WrongPrgArgs);
				System.Environment.ExitCode = 3;
				return;
			}

			var options = new Options();

			try
			{
				if (new CommandLineParser().ParseArguments(args, options))
				{
					IWin32Window dialogOwner = null;
					if (options.ParentHandle != -1)
					{
						// Dialogs are then owned by the window whose handle came from --handle.
						dialogOwner = new WindowWrapper(new IntPtr(options.ParentHandle));
					}

					SetupEnvironment(dialogOwner);

					// SetupEnvironment reports a caught startup exception only through ExitCode,
					// so a non-zero code here skips mandant selection and the export.
					if (System.Environment.ExitCode == 0 && MainFormInitialization.SelectUserMandant(false, false, dialogOwner))
					{
						UserContext.Instance.MainWindowTitle = ProductInformation.GetMainWindowTitle();

						if (options.StartDownload)
						{
							TransactionDownload td = new TransactionDownload(dialogOwner);
							td.StartDownload();
						}

						ExportTransactions act = new ExportTransactions(options, dialogOwner);
						var result = act.Start();
						// The user has already seen the not-found message, so only the exit code
						// is added here.
						if (result == ExportResult.AccountNotFound)
						{
							System.Environment.ExitCode = 4;
						}
					}
				}
				else
				{
					MessageBox.Show(Strings.WrongPrgArgs);
					System.Environment.ExitCode = 2;
				}
			}
			catch (Exception ex)
			{
				GuiUtilities.LogAndShowException(ex, null, LogManager.LogLevel.Error, null);
				System.Environment.ExitCode = 1;
			}

			//Den Status immer melden, auch wenn Fehler aufgetreten sind (anders als "TransactionDownloadStarter")
			if (!string.IsNullOrEmpty(options.StatusPath))
			{
				try
				{
					// The file holds "[Status]" and then "ExitCode=" with the code;
					// FileMode.Create replaces any earlier status file.
					using (FileStream stream = File.Open(options.StatusPath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete))
					using (StreamWriter sw = new StreamWriter(stream, Encoding.Default))
					{
						sw.WriteLine("[Status]");
						sw.WriteLine("ExitCode=" + System.Environment.ExitCode.ToString());
						sw.Close();
					}
				}
				catch (Exception ex)
				{
					// A failure to write the status is logged and shown, but the exit code stays
					// unchanged.
					GuiUtilities.LogAndShowException(ex, null, LogManager.LogLevel.Error, null);
				}
			}
		}

		//Verwendet als Basis InitGui.InitCoreEnv: Es werden die Clients* nicht aufgebaut (CureAccountManager, Eppoc, ...)

		private static void SetupEnvironment(IWin32Window dialogOwner)
		{
			//InitEnvironment
			DalDBManager.AskUserToRetryLastOperation = new DalDBManager.AskUserToRetryLastOperationMethod(DlgRetryOperation.AskUserToRetryLastOperation);

			// When this check or EnsureDatabaseFiles fails, the method returns without changing
			// ExitCode, so Start goes on with the code it already had.
			if (!InitGui.ValidateCommonFolder())
			{
				return;
			}

			InitEnvironment.InitCoreEnv();

			//*******************************************************
			// Programm-Initialisierung, die nicht von der Logindatei abhängig sind
			try
			{
				InitEnvironment.CreateCoreEnv();

				// Neu muss auch der LockManager initialisiert werden, da dieser von den DialogenErstellungen verwendet wird.
				DefaultLockEnv.InitLockManager();

				DalDBManager.InitDal();

				bool doCreateSchema;

				if (!DatabaseEnvironment.EnsureDatabaseFiles(out doCreateSchema, true, null))
				{
					return;
				}

				GlobalSettings.SetUserContextFromGlobalSettings();
				UserContext.Instance.XmlLogWriter.ReorgLogPath();
				InitGui.ConfigureDefaultColorSettings();

				LLFunctions.InitPrinterWorkDirectory();

				DatabaseEnvironment.LoadSettingsFromDb();
			}
			catch (Exception ex)
			{
				GuiUtilities.LogAndShowException(Strings.StartupFailedCaption, ex, null, LogManager.LogLevel.Error, dialogOwner);
				System.Environment.ExitCode = 1;
				return;
			}
		}
	}
}
