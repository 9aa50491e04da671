/*
 * Provides helpers for VistaDB database files: building connection strings, re-encrypting a file
 * by packing it under a new password, running scripts split on blank lines, detecting corruption
 * from an exception chain, and repairing a file. Packing and repairing both clear the connection
 * pools first, so no pooled connection holds the file.
 */
using System;
using System.Text;
using System.IO;
using System.ComponentModel;
using VistaDB.DDA;
using VistaDB.Diagnostic;
using VistaDB.Provider;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;


namespace ZalroRix.Shared.DAL.DalShared
{
	public enum VistaDbOpenMode
	{
		NonExclusiveReadWrite,
		NonExclusiveReadOnly,
		ExclusiveReadWrite,
		ExclusiveReadOnly,
		SharedReadOnly,
	}


	public static class VistaDBFunctions
	{
		#region Support Functions

		/// <summary>
		/// Maps ReadOnly to NonExclusiveReadOnly and ReadWrite to NonExclusiveReadWrite, and throws
		/// for any other mode. The enum name is upper-cased, for example "NONEXCLUSIVEREADWRITE".
		/// Pooling uses 3 to 8 connections.
		/// </summary>
		public static string BuildConnectionString(DbOpenMode dbOpenMode, string pathName, string password)
		{
			VistaDbOpenMode openMode;
			switch (dbOpenMode)
			{
				case DbOpenMode.ReadOnly: openMode = VistaDbOpenMode.NonExclusiveReadOnly; break;
				case DbOpenMode.ReadWrite: openMode = VistaDbOpenMode.NonExclusiveReadWrite; break;
				default: throw new InvalidEnumValueException("dbOpenMode", dbOpenMode);
			}

            string openModeUpper = openMode.ToString().ToUpper();

			return string.Format("Data Source={0};Password={1};Pooling=true;Min Pool Size=3;Max Pool Size=8;Open Mode={2}", pathName, password, openModeUpper);
		}

		#endregion

		public static void CipherDatabase(int nMandantNr, string oldPassword, string newPassword, ProgressChangedEventHandler pgEventHandler)
		{
			// For mandant 7 this gives "<UserDataPath>Mand007\PmMandator.vdb4". UserDataPath is
			// concatenated directly, so it must end with a separator.
			var dataDirMandator = string.Format("{0}Mand{1:000}\\", UserContext.Instance.UserDataPath, nMandantNr);
			CipherDatabase(string.Format("{0}{1}", dataDirMandator, "PmMandator.vdb4"), oldPassword, newPassword, pgEventHandler);
		}

		public static void CipherDatabase(string databaseFilePath, string oldPassword, string newPassword, ProgressChangedEventHandler pgEventHandler)
		{
			// Empty passwords become null for the pack call. For example, "" becomes null, while "
			// " stays as it is.
			if(oldPassword != null && oldPassword.Length == 0)
			{
				oldPassword = null;
			}

			if(newPassword != null && newPassword.Length == 0)
			{
				newPassword = null;
			}

			CloseAllConnections();
			var vistaDBDDA = VistaDBEngine.Connections.OpenDDA();

			OperationCallbackDelegate operationCallback = hookInfo =>
			{
				// Negative progress values are dropped. The handler gets hookInfo both as the
				// sender and as the user state.
				if (hookInfo.Progress < 0) return;

				var percentComplete = hookInfo.Progress;
				if (pgEventHandler != null)
				{
					pgEventHandler(hookInfo, new ProgressChangedEventArgs(percentComplete, hookInfo));
				}
			};

			vistaDBDDA.PackDatabase(databaseFilePath, oldPassword, newPassword, 0, 0, false, false, operationCallback);

			LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.Database, string.Format(Strings.CipherDbToFile, databaseFilePath), string.Empty);
		}

		public static void CloseAllConnections()
		{
			VistaDB.Provider.VistaDBConnection.ClearAllPools();
		}

		public static void ExecuteVistaDBScript(string version, string vistaDBScript, VistaDBConnection connection, KindOfDB kindOfDb)
		{
			// A blank or whitespace-only line ends the current batch. Each batch goes to
			// CallVistaDB, and the text left after the last blank line is sent once the loop ends.
			// Consecutive blank lines pass an empty batch.
			StringBuilder sbSql = new StringBuilder();
			var sr = new StringReader(vistaDBScript);

			string line;
			while ((line = sr.ReadLine()) != null)
			{
				if(line.Length == 0 || line.Trim().Length == 0)
				{
					CallVistaDB(version, connection, kindOfDb, sbSql.ToString());
					sbSql.Length = 0;
					continue;
				}

				sbSql.AppendLine(line);
			}

			CallVistaDB(version, connection, kindOfDb, sbSql.ToString());
		}

        public static void CallVistaDB(string version, VistaDBConnection connection, KindOfDB kindOfDb, string sqlCommand)
		{
			if(sqlCommand.IsInvisible()) return;

			try
			{
				// VistaDB specific: no ";" at end
				using (var command = new VistaDBCommand(sqlCommand, connection))
				{
					command.ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{
                // Adds the database kind and the failing SQL to the exception's data. Then it logs
                // and rethrows with "throw;", so the original stack trace is kept.
                ex.AddData("kindOfDb", kindOfDb);
                ex.AddData("sqlCommand", sqlCommand);

				LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.Database, string.Format(Strings.ExceptionExecutingCommandInScript, version), ex);
				throw;
			}
		}

		/// <summary>
		/// Walks the exception and its inner exceptions. It returns true at the first
		/// VistaDBException with code 105, 309 or 455, or at the first ArgumentException raised
		/// inside VistaDB's BlowFish decryption. VistaDB errors with other codes move on to the
		/// next inner exception.
		/// </summary>
		public static bool IsDatabaseCorrupt(this Exception ex)
		{
			bool isDbCorrupt = false;
			for (Exception exception = ex; exception != null; exception = exception.InnerException)
			{
				var vistaDbException = exception as VistaDBException;
				if (vistaDbException != null)
				{
					int errorCode = vistaDbException.ErrorCode;
					if (errorCode == 105 || errorCode == 309 || errorCode == 455)
					{
						isDbCorrupt = true;
						break;
					}

					continue;
				}

				if (exception is ArgumentException)
				{
					string stackTrace = exception.StackTrace;
					if (stackTrace != null && stackTrace.Contains("VistaDB.Engine.Core.Cryptography.BlowFishEncryption.OnDecrypt"))
					{	// try to find the BlowFish decryption bug 
						isDbCorrupt = true;
						break;
					}
				}
			}

			return isDbCorrupt;
		}

		public static void RepairDatabase(string databaseFilePath, string encryptionKey)
		{
			// Pools are cleared before the repair so that no pooled connection still has the file
			// open.
			CloseAllConnections();

			LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.Database, "Repairing Database " + databaseFilePath);

			VistaDBConnection.RepairDatabase(databaseFilePath, encryptionKey, null);
		}
	}
}
