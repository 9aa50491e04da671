/*
 * Static helpers for files, XML and SHA-256 hashes. The save methods write byte arrays to disk and
 * create folders as needed. The XML helpers load a byte array with no external resolver and return
 * the inner text of the first matching element, or pretty-print text for display. The hash helpers
 * hash each file, hash the concatenated raw hashes, and turn the last 8 hex digits of that result
 * into a 10-digit decimal string. Most methods catch their own exceptions, log them through
 * LoggerCS and report failure by a false return or a null out value.
 */
using System.Windows;
using System.Windows.Controls;
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.Security.Cryptography;
using XHelper;
using System.Net.Http;
using System.Net.Http.Headers;

namespace XHelper.Mbsip
{
	public static class MbsUtil
    {
		/// <summary>
		/// Writes Data into newDirectory under the old file's name and extension. If that file
		/// already exists, a timestamp is added before the extension, so report.xml becomes
		/// report_yyyy.MM.dd-HH.mm.ss.xml. newFileNameFullPath stays null when Data is null or the
		/// write fails.
		/// </summary>
		public static void SaveBytesIntoFileWithUniqueName(string newDirectory, string OldFilePathAndName, byte[] Data, out string newFileNameFullPath)
		{
			newFileNameFullPath = null;
			try
			{
				// The trailing backslash makes GetDirectoryName return newDirectory itself instead
				// of its parent: C:\a\b becomes C:\a\b\, which yields C:\a\b.
				newDirectory = newDirectory + "\\";

				if (Data != null)
				{
					string dir3 = System.IO.Path.GetDirectoryName(newDirectory);
					string fn3 = System.IO.Path.GetFileNameWithoutExtension(OldFilePathAndName);
					string ext3 = System.IO.Path.GetExtension(OldFilePathAndName);
					string fn3_8dot3 = fn3 + ext3;
					string fullPath3 = System.IO.Path.Combine(dir3, fn3_8dot3);

					if (System.IO.File.Exists(fullPath3) == false)
					{
						string directory3 = System.IO.Path.GetDirectoryName(fullPath3);
						if (System.IO.Directory.Exists(directory3) == false)
						{
							System.IO.Directory.CreateDirectory(directory3);
						}

						System.IO.FileStream fs = System.IO.File.Create(fullPath3);
						fs.Write(Data, 0, Data.Length);
						fs.Close();
						newFileNameFullPath = fullPath3;
					}
					else
					{
						DateTime dtu = DateTime.Now;
						string sdtu = System.String.Format("{0:yyyy.MM.dd-HH.mm.ss}", dtu);

						string dirn = System.IO.Path.GetDirectoryName(fullPath3);
						if (System.IO.Directory.Exists(dirn) == false)
						{
							System.IO.Directory.CreateDirectory(dirn);
						}

						string fnn = System.IO.Path.GetFileNameWithoutExtension(fullPath3);
						string extn = System.IO.Path.GetExtension(fullPath3);
						string fnn_dtu = fnn + "_" + sdtu + extn;
						string fullPathn = System.IO.Path.Combine(dirn, fnn_dtu);

						System.IO.FileStream fs = System.IO.File.Create(fullPathn);
						fs.Write(Data, 0, Data.Length);
						fs.Close();
						newFileNameFullPath = fullPathn;
					}

				}
			}
			catch (Exception exc)
			{
				LoggerCS.Logs_Exception(exc.ToString());
			}
		}

		/// <summary>
		/// Creates the file or overwrites it; a null Data writes nothing. The folder is created
		/// only when the file does not exist yet, since an existing file already has its folder.
		/// </summary>
		public static void SaveBytesIntoFileWithOverwrite(string FilePathAndName, byte[] Data)
		{
			try
			{
				if (Data != null)
				{
					if (System.IO.File.Exists(FilePathAndName) == false)
					{
						string directory3 = System.IO.Path.GetDirectoryName(FilePathAndName);
						if (System.IO.Directory.Exists(directory3) == false)
						{
							System.IO.Directory.CreateDirectory(directory3);
						}
					}

					System.IO.FileStream fs = System.IO.File.Create(FilePathAndName);
					fs.Write(Data, 0, Data.Length);
					fs.Close();
				}
			}
			catch (Exception exc)
			{
				LoggerCS.Logs_Exception(exc.ToString());
			}
		}

		/// <summary>
		/// For each name and byte array, appends a banner line carrying the name, then the bytes
		/// decoded as UTF-8 and pretty-printed when they parse as XML, then a closing rule. Items
		/// past the end of the shorter list are ignored. A null byte array throws, and the method
		/// returns false with a null text.
		/// </summary>
		public static bool CreateCustomTestOuputList(List <byte[]> listOfFileBytes, List<string> listOfFileNames, out string NiceOutputText)
		{
			bool isValid = false;
			NiceOutputText = null;

			StringBuilder sb = new StringBuilder();

			try
			{
				for (int i = 0; i < listOfFileBytes.Count && i < listOfFileNames.Count; i++)
				{
					string fapath = listOfFileNames[i];
					byte[] fabytes = listOfFileBytes[i];

					string simpleTxt = fapath;
					var decoder = System.Text.Encoding.UTF8.GetDecoder();
					int bytedex = fabytes.Length;
					// A buffer the size of the byte count always suffices, because UTF-8 never
					// yields more chars than bytes. Unused slots stay '\0' and are turned into
					// spaces before pretty-printing.
					char[] chars = new char[bytedex];
					decoder.GetChars(fabytes, 0, bytedex, chars, 0);

					string inputXml = new string(chars);
					string wrtnXml = MbsUtil.PrettyXml(inputXml.Replace('\x0', ' '));

					sb.Append("\r\n+++++" + simpleTxt + "++++++++++++++++++++++++++++++++++++++++\r\n");
					sb.Append(wrtnXml);
					sb.Append("\r\n+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++");
				}


				isValid = true;
				NiceOutputText = sb.ToString();
			}
			catch (Exception exc)
			{
				LoggerCS.Logs_Exception(exc.ToString());
				isValid = false;
			}

			return isValid;
		}


		/// <summary>
		/// XDocument.ToString returns an indented form without the XML declaration. Any parse
		/// failure returns the input unchanged, without logging.
		/// </summary>
		public static string PrettyXml(string xml)
		{
			try
			{
				return System.Xml.Linq.XDocument.Parse(xml).ToString();
			}
			catch (Exception)
			{
				return xml;
			}
		}

		/// <summary>
		/// Matches by qualified name at any depth below the root element, but not the root itself,
		/// and takes the first match's InnerText. Returns false when there is no match or when the
		/// bytes fail to load as XML.
		/// </summary>
		public static bool ParseTextFromFirstTagInXml(byte[] inputFile, out string TextInElement, string ElementTagName)
		{
			TextInElement = null;
			bool isValid = false;
			try
			{
				XmlDocument doc = new XmlDocument();
				// With no resolver, external DTDs and entities are not fetched during loading.
				doc.XmlResolver = null;
				MemoryStream fs = new MemoryStream(inputFile);
				doc.Load(fs);
				fs.Close();
				fs = null;
				XmlNodeList nl = doc.DocumentElement.GetElementsByTagName(ElementTagName);
				if (nl.Count > 0)
				{
					if (nl.Item(0) is XmlElement)
					{
						XmlElement el = (XmlElement)nl.Item(0);
						TextInElement = el.InnerText;
						isValid = true;
					}
				}
			}
			catch (Exception exc)
			{
				LoggerCS.Logs_Exception(exc.ToString());
				isValid = false;
			}

			return isValid;
		}

		/// <summary>
		/// statusText and statusNumber come from the first StsTxt and StsNb nested inside the
		/// first MBS_Status_Responses element, the root or below it. True only means the outer
		/// element exists; either out value may still be null.
		/// </summary>
		public static bool ParseTextFromResponseFailureXml(byte[] inputFile, out string statusText, out string statusNumber)
		{
			statusText = null;
			statusNumber = null;
			bool isValid = false;
			const string StatusIndicationTag = "MBS_Status_Responses";
			const string StatusTextIndicationTag = "StsTxt";
			const string StatusNumberIndicationTag = "StsNb";
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				MemoryStream fs = new MemoryStream(inputFile);
				doc.Load(fs);
				fs.Close();
				fs = null;
				XmlNodeList rootnl = doc.GetElementsByTagName(StatusIndicationTag);
				if (rootnl.Count > 0)
				{
					if (rootnl.Item(0) is XmlElement)
					{
						XmlElement rootel = (XmlElement)rootnl.Item(0);

						XmlNodeList subtnl = rootel.GetElementsByTagName(StatusTextIndicationTag);
						if (subtnl.Count > 0)
						{
							if (subtnl.Item(0) is XmlElement)
							{
								XmlElement el = (XmlElement)subtnl.Item(0);
								statusText = el.InnerText;
							}
						}

						XmlNodeList subnl = rootel.GetElementsByTagName(StatusNumberIndicationTag);
						if (subnl.Count > 0)
						{
							if (subnl.Item(0) is XmlElement)
							{
								XmlElement el = (XmlElement)subnl.Item(0);
								statusNumber = el.InnerText;
							}
						}

						isValid = true;
					}
				}
			}
			catch (Exception exc)
			{
				LoggerCS.Logs_Exception(exc.ToString());
				isValid = false;
			}

			return isValid;
		}

		/// <summary>
		/// The hex form is uppercase with two digits per byte, so a 32-byte hash gives 64
		/// characters and byte 0x0A becomes "0A". A null inputFile makes ComputeHash throw, which
		/// is logged, and the method returns false with both outs null.
		/// </summary>
		public static bool CalculateSha256Hash(byte[] inputFile, out byte[] hashValueBytes, out string hashValueString)
		{
			hashValueBytes = null;
			hashValueString = null;
			bool isValid = false;

			try
			{
				var hasher = System.Security.Cryptography.SHA256.Create();
				hashValueBytes = hasher.ComputeHash(inputFile);

				StringBuilder sb = new StringBuilder();
				if (hashValueBytes != null)
				{
					for (int i = 0; i < hashValueBytes.Length; i++)
					{
						sb.Append(String.Format("{0:X2}", hashValueBytes[i]));
					}
				}
				hashValueString = sb.ToString();

				isValid = true;
			}
			catch (Exception Exc)
			{
				LoggerCS.Logs_Exception(Exc.ToString());
				isValid = false;
			}

			return isValid;
		}

		/// <summary>
		/// Individual hashes come back as hex strings in input order. The cumulative hash is
		/// SHA-256 over the raw 32-byte hashes laid end to end, not over their hex text; three
		/// files, for example, give a 96-byte buffer.
		/// </summary>
		public static bool CalculateHashesForGroupOfFiles(List<byte[]> filesBytes, out List<string> listOfIndividualHashes, 
			out string CumulativeHash, out string Last10DecimalDigitsOfCumulativeHash)
		{
			bool isValid = false;

			listOfIndividualHashes = new List<string>();
			CumulativeHash = "";
			Last10DecimalDigitsOfCumulativeHash = "";

			try
			{
				List<byte[]> individualHashesBytes = new List<byte[]>();
				foreach (byte[] bytes in filesBytes)
				{
					string hashString = null;
					byte[] hashBytes = null;
					CalculateSha256Hash(bytes, out hashBytes, out hashString);
					listOfIndividualHashes.Add(hashString);
					individualHashesBytes.Add(hashBytes);
				}

				CalculateCumulativeSha256Hash(individualHashesBytes, out CumulativeHash);

				CalculateLast10DigitalDIgitsOfCumulativeHash(CumulativeHash, out Last10DecimalDigitsOfCumulativeHash);

				isValid = true;
			}
			catch (Exception exc)
			{
				isValid = false;
				LoggerCS.Logs_Exception(exc.ToString());
			}

			return isValid;
		}

		private static bool CalculateCumulativeSha256Hash(List<byte[]> filesBytes, out string CumulativeHash)
		{
			bool isValid = false;

			CumulativeHash = "";

			try
			{
				// Hashes are concatenated in list order, so reordering the files changes the
				// cumulative hash.
				MemoryStream ms = new MemoryStream();
				foreach (byte[] bytes in filesBytes)
				{
					ms.Write(bytes, 0, bytes.Length);
				}
				byte[] bufferCumulativeBytes = ms.ToArray();
				ms.Close();

				byte[] hashBytesDummy = null;
				CalculateSha256Hash(bufferCumulativeBytes, out hashBytesDummy, out CumulativeHash);

				isValid = true;
			}
			catch (Exception exc)
			{
				isValid = false;
				LoggerCS.Logs_Exception(exc.ToString());
			}

			return isValid;
		}

		/// <summary>
		/// Reads the last 8 hex digits, which are 32 bits, as an unsigned number and pads it to 10
		/// decimal digits, the width of UInt32.MaxValue 4294967295. For example, a hash ending in
		/// 000000FF gives 0000000255. Input shorter than 8 characters leaves the result empty and
		/// returns false.
		/// </summary>
		private static bool CalculateLast10DigitalDIgitsOfCumulativeHash(string CumulativeHash, out string Last10DecimalDigitsOfCumulativeHash)
		{
			bool isValid = false;

			Last10DecimalDigitsOfCumulativeHash = "";

			try
			{
				if (!string.IsNullOrEmpty(CumulativeHash))
				{
					if (CumulativeHash.Length >= 8)
					{
						int startPos = CumulativeHash.Length - 8;
						UInt32 decVal = System.Convert.ToUInt32(CumulativeHash.Substring(startPos, 8), 16);
						Last10DecimalDigitsOfCumulativeHash = String.Format("{0:0000000000}", decVal);

						isValid = true;
					}
				}
			}
			catch (Exception exc)
			{
				isValid = false;
				LoggerCS.Logs_Exception(exc.ToString());
			}


			return isValid;
		}

	}


}
