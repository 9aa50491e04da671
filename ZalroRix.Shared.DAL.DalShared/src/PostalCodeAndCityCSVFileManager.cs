/*
 * Writes a tab-separated file of postal codes and cities, built from the PM_SHARED database's
 * PlzOrt records, into that database's folder. TryExport writes it when it is missing or older
 * than the database file. TryUpdate rewrites it only when it already exists. Both log exceptions
 * as warnings and return false.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;


namespace ZalroRix.Shared.DAL.DalShared
{
	public class PostalCodeAndCityCSVFileManager
	{
		private const string PLZ_FILE_NAME = "PostalCodeCity.csv";

		public static bool TryExport()
		{
			try
			{
				PostalCodeAndCityCSVFileManager plzMgr = new PostalCodeAndCityCSVFileManager();
				if (plzMgr.NeedToCreatePlzFileName)
				{
					return plzMgr.Export();
				}
			}
			catch (Exception ex)
			{
				LogManager.Instance?.WriteLogMsg(LogManager.LogLevel.WARN, LogManager.LogType.DB, "Could not export postalcodes and cities csv file", ex);
			}
			return false;
		}

		public static bool TryUpdate()
		{
			try
			{
				var plzMgr = new PostalCodeAndCityCSVFileManager();
				if (File.Exists(plzMgr.PlzFileName))
				{
					return plzMgr.Export();
				}
			}
			catch (Exception ex)
			{
				LogManager.Instance?.WriteLogMsg(LogManager.LogLevel.WARN, LogManager.LogType.DB, "Could not update postalcodes and cities csv file", ex);
			}
			return false;
		}


		private string PmSharedDatabaseFileName
		{
			get { return DalDBManager.GetDBFilePath(KindOfDB.PM_SHARED); }
		}

		private string PlzFileName
		{
			// The file lives beside the database, in the folder of the path that DalDBManager
			// returns.
			get { return Path.Combine(Path.GetDirectoryName(PmSharedDatabaseFileName), PLZ_FILE_NAME); }
		}

		private bool NeedToCreatePlzFileName
		{
			get
			{
				var plzFile = PlzFileName;
				if (!File.Exists(plzFile))
				{
					return true;
				}

				var dbFile = PmSharedDatabaseFileName;
				var dbFileCreationDate = File.GetLastWriteTimeUtc(dbFile);
				var buildDate = File.GetCreationTimeUtc(dbFile);
				var plzCreationDate = File.GetCreationTimeUtc(plzFile);

				// Regenerates when the file's UTC creation time is earlier than either the
				// database's creation time or its last write time.
				return plzCreationDate.CompareTo(buildDate) < 0 || plzCreationDate.CompareTo(dbFileCreationDate) < 0;
			}
		}

		private bool Export()
		{
			var plzFile = PlzFileName;
			if (!string.IsNullOrEmpty(plzFile) && Directory.Exists(Path.GetDirectoryName(plzFile)))
			{
				PlzOrtCollection plzOrte = new PlzOrtCollection(KindOfDB.PM_SHARED);
				// When LoadAll fails nothing is written and false is returned.
				if (plzOrte.LoadAll())
				{
					var i = 0;
					var sb = new StringBuilder();
					// Rows are sorted by Plz and numbered from 0. For example, the first row holds
					// 0, 10, the code, 00, an empty field, the city and the canton.
					foreach (var plz in plzOrte.OrderBy(c => c.Plz))
					{
						sb.Append($"{i++}\t10\t{plz.Plz}\t00\t\t{plz.Ort}\t{plz.Kanton}{Environment.NewLine}");
					}

					// Written in ISO-8859-1 and replaces any existing file.
					File.WriteAllText(plzFile, sb.ToString(), Encoding.GetEncoding("iso-8859-1"));
					return true;
				}
			}
			return false;
		}
	}
}
