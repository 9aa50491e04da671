/*
 * Copies an exported file into the folder named by the AutoExportPath app setting, but only when
 * the file's format code appears in the AutoExportFormat setting. The stream overload buffers the
 * stream into memory and hands the bytes to the byte overload, which builds a unique name and
 * writes the file. Both overloads catch every exception and log it when a logger is given, so an
 * export failure never reaches the caller.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Text;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DotNetExtensions.Interfaces;

namespace Sellaza.Welletro.Common.Service
{
	/// <summary>
	/// Copy exported files for virus check, document archiving or software test/development purposes
	/// </summary>
	public class FileExportHandler
	{
		private const char Delimiter = '.';

		public static void Write(Stream stream, FileFormat format, string mandator, string iid, ILogger logger)
		{
			try
			{
				using (var ms = new MemoryStream())
				{
					// CopyTo reads from the stream's current position to its end, and the caller's
					// stream is left open.
					stream.CopyTo(ms);
					Write(ms.ToArray(), format, mandator, iid, logger);
				}
			}
			catch (Exception ex)
			{
				if (logger != null) logger.Error("Can't export file!", ex);
			}
		}

		public static void Write(byte[] file, FileFormat format, string mandator, string iid, ILogger logger)
		{
			try
			{
				var exportPath = ConfigurationManager.AppSettings.Get("AutoExportPath");
				var exportFormats = ConfigurationManager.AppSettings.Get("AutoExportFormat");
				// Nothing is written unless both settings are present.
				if (string.IsNullOrEmpty(exportFormats) || string.IsNullOrEmpty(exportPath)) return; // Skip
				string primaryFormatName;
				switch (format)
				{
					case FileFormat.DtaMulti1Key8:
					case FileFormat.DtaMulti2Key12:
						primaryFormatName = "M94";
						break;

					case FileFormat.DtaMultiBankwareK5:
						primaryFormatName = "C52";
						break;

					case FileFormat.DtaMultiBankwareK7:
						primaryFormatName = "C53";
						break;

					case FileFormat.DtaMultiBankwareK8:
						primaryFormatName = "C54";
						break;

					case FileFormat.PostchipIso:
						primaryFormatName = "P01";
						break;

					case FileFormat.PostchipPayNet:
						primaryFormatName = "P02";
						break;

					case FileFormat.PostchipLineLT:
						primaryFormatName = "P08";
						break;

					case FileFormat.Esr:
						primaryFormatName = "ESR";
						break;

					case FileFormat.Dta:
						primaryFormatName = "DTA";
						break;

					case FileFormat.Lsv:
						primaryFormatName = "LSV";
						break;

					case FileFormat.Ezag:
						primaryFormatName = "EZG";
						break;

					case FileFormat.Zvr:
						primaryFormatName = "ZVR";
						break;

					default:
						// Formats without their own case use their enum name in upper case.
						primaryFormatName = format.ToString().ToUpper();
						break;
				}
				var formats = exportFormats.Split(';');
				// The match is a case-insensitive substring search over the whole setting, so
				// "DTA;ESR" accepts both DTA and ESR.
				if (exportFormats.IndexOf(primaryFormatName, StringComparison.InvariantCultureIgnoreCase) == -1) return; // Skip
				// CreateDirectory also returns the directory when it already exists.
				var directory = Directory.CreateDirectory(exportPath);
				if ((directory == null) || !directory.Exists) return; // Skip
				var stringBuilder = new StringBuilder();
				stringBuilder.Append("NOVA");
				stringBuilder.Append(Delimiter);
				stringBuilder.Append(primaryFormatName);
				stringBuilder.Append(Delimiter);
				if (string.IsNullOrWhiteSpace(mandator)) stringBuilder.Append("UNKNOWN");
				else {
					// FormD splits accented letters into a base letter plus a combining mark, and
					// only letters and digits are kept, so "Zürich AG" becomes "ZurichAG".
					var mandatorString = mandator.Normalize(NormalizationForm.FormD);
					for (var i = 0; i < mandatorString.Length; i++)
					{
						var character = mandatorString[i];
						if (Char.IsLetterOrDigit(character)) stringBuilder.Append(character);
					}
				}
				stringBuilder.Append(Delimiter);
				stringBuilder.Append(string.IsNullOrWhiteSpace(iid) ? "0" : iid);
				stringBuilder.Append(Delimiter);		// Don't forget to also append this at the end!
				stringBuilder.Append(DateTime.Now.ToString("yyMMddHHmmss"));
				var exportNumber = 0;
				var filePath = stringBuilder.ToString();
				// The name reads NOVA.<code>.<mandator>.<iid>.<yyMMddHHmmss>.<counter>, where the
				// counter is eight hex digits starting at 00000000.
				var absoluteFilePath = Path.Combine(directory.FullName, String.Format("{0}{1}{2:X8}", filePath, Delimiter, exportNumber));
				// Only .exp names are checked, and the counter climbs until a free one is found,
				// for example to 00000001 when the first name exists.
				while (File.Exists(String.Format("{0}.exp", absoluteFilePath)))
				{
					exportNumber++;
					absoluteFilePath = Path.Combine(directory.FullName, String.Format("{0}{1}{2:X8}", filePath, Delimiter, exportNumber));
				}
				var fileName = String.Format("{0}.tmp", absoluteFilePath);
				// The data is written under a .tmp name and only then renamed to .exp, so an .exp
				// file appears only after it has been fully written.
				using (var fileStream = File.Create(fileName))
				{
					fileStream.Write(file, 0, file.Length);
				}
				File.Move(fileName, String.Format("{0}.exp", absoluteFilePath));
			}
			catch (Exception ex)
			{
				if (logger != null) logger.Error("Can't export file!", ex);
			}
		}
	}
}
