/*
 * Static extension helpers for the document handler. They cover a reflection-based round trip
 * between IIdentifier objects and a shared XML "Document" string, and character transliteration
 * into the SWIFT/ISO 20022 set and the Din6603 set. They also handle fixed-width flat-text records
 * and whitespace, convert between strings, streams and byte arrays, and format decimals with a
 * fixed separator. Serialize and Deserialize pair up: Serialize writes each non-null public
 * property as a child element under an element named after the runtime type, and Deserialize reads
 * those children back by name. Both Convert families map character by character through a private
 * allow-list check and a switch that falls back to ".". The two decimal formatters share one
 * NumberFormatInfo guarded by a lock.
 */
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.Interfaces;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml.Linq;

namespace Sellaza.Welletro.DocumentHandler.Helper
{
	public static class ExtensionMethods
	{
        /// <summary>
        /// Builds or updates an XML string of the form
        /// &lt;Document&gt;&lt;TypeName&gt;&lt;Prop&gt;value&lt;/Prop&gt;&lt;/TypeName&gt;&lt;/Document&gt;.
        /// For a type named T with Id = 7 and Name = null the result holds
        /// &lt;T&gt;&lt;Id&gt;7&lt;/Id&gt;&lt;/T&gt;, since null properties are left out. Any
        /// exception yields null instead of propagating.
        /// </summary>
        public static string Serialize(this IIdentifier obj, string source = null)
        {
            try
            {
                if (obj == null)
                {
                    return null;
                }

                XDocument doc = null;
                XElement root = null;

                if (source != null)
                {
                    // An unparseable source, or one whose root is not named Document, leaves root
                    // null so that a fresh document is started below, and anything else in that
                    // source is not carried over.
                    try
                    {
                        doc = XDocument.Parse(source);
                        root = doc.Element("Document");
                    }
                    catch
                    {
                    }
                }

                if (root == null)
                {
                    doc = new XDocument();
                    root = new XElement("Document");
                    doc.Add(root);
                }

                // Removing the earlier element of the same type name keeps one entry per type in a
                // Document, so serializing again replaces the entry instead of duplicating it.
                if (root.Element(obj.GetType().Name) != null)
                {
                    root.Element(obj.GetType().Name).Remove();
                }

                XElement el = new XElement(obj.GetType().Name);
                // All public properties are read via reflection and written with ToString, so
                // numbers and other values follow each type's ToString and, where that applies,
                // the current culture.
                foreach (PropertyInfo prop in obj.GetType().GetProperties())
                {
                    if (prop.GetValue(obj, null) != null)
                    {
                        el.Add(new XElement(prop.Name, prop.GetValue(obj, null).ToString()));
                    }
                }
                root.Add(el);
                // The whole document is returned, including elements of other types that were kept
                // from source.
                return doc.ToString();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Fills obj from XML written by Serialize. Returns false for null input, unparseable XML,
        /// or when no element named after the runtime type exists anywhere in the tree. Because
        /// Descendants is searched, the Document wrapper or any other enclosing element works, and
        /// the first match is used.
        /// </summary>
        public static bool Deserialize(this IIdentifier obj, string value)
        {
            try
            {
                if (obj == null)
                    return false;

                if (value == null)
                    return false;

                XElement temp = XDocument.Parse(value).Descendants(obj.GetType().Name).FirstOrDefault();
                if (temp == null)
                    return false;

                // Each child element is matched to a public property of the same name, and
                // unmatched children are skipped, so true can be returned with nothing assigned.
                // The value is always passed as a string; a property of another type makes
                // SetValue throw, which returns false after earlier properties were already set.
                foreach (XElement el in temp.Elements())
                {
                    PropertyInfo prop = obj.GetType().GetProperty(el.Name.ToString());

                    if (prop != null)
                    {
                        prop.SetValue(obj, el.Value, null);
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Parses with the current culture's number rules; null or empty input yields false.
        /// </summary>
        public static bool IsNumeric(this string value)
		{
			double num;
			return double.TryParse(value, out num);
		}

		/// <summary>
		/// Truncates to at most length characters; null becomes an empty string so that calls can
		/// be chained.
		/// </summary>
		public static string Cut(this string value, int length)
		{
			if (value == null)
			{
				return string.Empty;
			}
			if (value.Length > length)
			{
				return value.Substring(0, length);
			}
			return value;
		}

		/// <summary>
		/// Next fixed-width field of a flat-text record, see FlatTextParser.StrToken.
		/// </summary>
		public static string StrToken(this string record, int len, ref int iPos, bool trim = true)
		{
			return FlatTextParser.StrToken(record, len, ref iPos, trim);
		}

		public static string StrToken(this string record, ref int iPos)
		{
			// Overload without a length or trim flag; how the field ends is decided by
			// FlatTextParser.
			return FlatTextParser.StrToken(record, ref iPos);
		}

		/// <summary>
		/// Works on a null receiver: null, empty and strings that Trim reduces to empty all count
		/// as blank.
		/// </summary>
		public static bool IsNullOrWhiteSpace(this string value)
		{
			if (value == null)
			{
				return true;
			}
			return string.IsNullOrEmpty(value.Trim());
		}

		/// <summary>
		/// Collapses runs of the space character to one space, leaving tabs and other whitespace
		/// alone, so "a   b  c" becomes "a b c". With trim false, a leading or trailing run still
		/// leaves one space.
		/// </summary>
		public static string RemoveDoubleWhiteSpaces(this string value, bool trim = false)
		{
			if (value == null)
			{
				return string.Empty;
			}
			if (trim)
			{
				value = value.Trim();
			}
			StringBuilder output = new StringBuilder();
			char previous = '\0';
			// previous only advances when a character is appended, so it tracks the last emitted
			// character; starting at '\0' lets a first space through.
			foreach (char c in value)
			{
				if (c != ' ' || previous != ' ')
				{
					output.Append(c);
					previous = c;
				}
			}
			return output.ToString();
		}

		public static string RemoveSpaces(this string value)
		{
			return value.Replace(" ", "");
		}

		/// <summary>
		/// Lazily yields chunks of count characters, the last one shorter when the length is not a
		/// multiple: "abcdefg" with 3 gives "abc", "def", "g". Null yields nothing.
		/// </summary>
		public static IEnumerable<string> Split(this string value, int count)
		{
			if (value == null)
			{
				yield break;
			}
			int i = 0;
			int iMax = value.Length;
			while (i < iMax)
			{
				yield return value.Substring(i, Math.Min(count, iMax - i));
				i += count;
			}
		}

		/// <summary>
		/// Turns line-separated text into one string of fixed-width records: each non-empty line is
		/// padded with spaces to recordSize and the results are concatenated. For "AB\r\nC" and 4
		/// the result is "AB  C   ". Lines longer than recordSize are kept whole, and text without
		/// any line break is returned unpadded.
		/// </summary>
		public static string RemoveCrLf(this string value, int recordSize)
		{
			StringBuilder output = new StringBuilder();
			// \r\n is handled before bare \n and \r so that a CR-LF pair counts as one separator,
			// not two; RemoveEmptyEntries drops blank lines.
			if (value.Contains("\r\n"))
			{
				foreach (string record in value.Split(new string[]
				{
					"\r\n"
				}, StringSplitOptions.RemoveEmptyEntries))
				{
					output.Append(record.PadRight(recordSize));
				}
				value = output.ToString();
			}
			// Only runs when bare \n remains after the first pass, as with LF-only or mixed
			// endings; output is cleared because it still holds the first pass's result.
			if (value.Contains("\n"))
			{
				output.Clear();
				foreach (string record2 in value.Split(new string[]
				{
					"\n"
				}, StringSplitOptions.RemoveEmptyEntries))
				{
					output.Append(record2.PadRight(recordSize));
				}
				value = output.ToString();
			}
			if (value.Contains("\r"))
			{
				output.Clear();
				foreach (string record3 in value.Split(new string[]
				{
					"\r"
				}, StringSplitOptions.RemoveEmptyEntries))
				{
					output.Append(record3.PadRight(recordSize));
				}
				value = output.ToString();
			}
			return value;
		}

        /// <summary>
        /// Maps each character through ConvertToIso20022Char, so the result can grow when umlauts
        /// expand: "Müller &amp; Co" becomes "Mueller + Co". Null gives an empty string.
        /// </summary>
        public static string ConvertToIso20022(this string value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            StringBuilder convertedValue = new StringBuilder();
            foreach (char c in value)
            {
                convertedValue.Append(ConvertToIso20022Char(c));
            }
            return convertedValue.ToString();
        }

        /// <summary>
        /// Unlike the string overload, a null list is returned as null; null elements become empty
        /// strings.
        /// </summary>
        public static List<string> ConvertToIso20022(this List<string> value)
        {
            if (value == null)
            {
                return value;
            }
            List<string> result = new List<string>();
            value.ForEach(x => result.Add(ConvertToIso20022(x)));
            return result;
        }

        /// <summary>
        /// Upper-cases with the current culture before mapping, so letters from the allowed set
        /// come out in upper case and umlauts map to two capitals: "Müller" becomes "MUELLER".
        /// </summary>
        public static string ConvertToDin6603(this string value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            value = value.ToUpper();

            StringBuilder convertedValue = new StringBuilder();
            foreach (char c in value)
            {
                convertedValue.Append(ConvertToDin6603Char(c));
            }
            return convertedValue.ToString();
        }

        public static List<string> ConvertToDin6603(this List<string> value)
        {
            if (value == null)
            {
                return value;
            }
            List<string> result = new List<string>();
            value.ForEach(x => result.Add(ConvertToDin6603(x)));
            return result;
        }

        /// <summary>
        /// Joins the entries that are not null or blank with delemiter, so no empty fields appear:
        /// ["a", " ", "b"] with ";" gives "a;b". The final Trim only touches the ends of the joined
        /// string.
        /// </summary>
        public static string ToStringExt(this List<string> value, string delemiter)
		{
			StringBuilder sb = new StringBuilder();
			if (value == null)
			{
				return string.Empty;
			}
			foreach (string str in value)
			{
				if (!str.IsNullOrWhiteSpace())
				{
					if (sb.Length > 0)
					{
						sb.Append(delemiter);
					}
					sb.Append(str);
				}
			}
			return sb.ToString().Trim();
		}

		/// <summary>
		/// Writes the whole string into a new MemoryStream and rewinds it so the caller reads from
		/// the start. The writer is not disposed, which leaves the stream open for the caller.
		/// Without an encoding, Encoding.Default is used, whose value depends on the platform.
		/// </summary>
		public static Stream ToStream(this string value, Encoding encoding = null)
		{
			MemoryStream stream = new MemoryStream();
			if (encoding == null)
			{
				encoding = Encoding.Default;
			}
			StreamWriter writer = new StreamWriter(stream, encoding);
			writer.Write(value);
			writer.Flush();
			stream.Position = 0L;
			return stream;
		}

		/// <summary>
		/// Reads the whole stream into an exactly sized array. A seekable stream is read from
		/// position 0 and its position is restored afterwards, even on failure; a non-seekable
		/// stream is read from its current position.
		/// </summary>
		public static byte[] ToArray(this Stream value)
		{
			long originalPosition = 0L;
			if (value.CanSeek)
			{
				originalPosition = value.Position;
				value.Position = 0L;
			}
			byte[] result;
			try
			{
				byte[] readBuffer = new byte[4096];
				int totalBytesRead = 0;
				int bytesRead;
				// Each Read fills the rest of the buffer starting at totalBytesRead. When the
				// buffer is full, one probe ReadByte shows whether more data exists; if so the
				// buffer doubles and the probed byte is stored. For 5000 bytes: 4096 fill the
				// buffer, the probe reads byte 4097, the buffer grows to 8192, and the remaining
				// 903 bytes follow.
				while ((bytesRead = value.Read(readBuffer, totalBytesRead, readBuffer.Length - totalBytesRead)) > 0)
				{
					totalBytesRead += bytesRead;
					if (totalBytesRead == readBuffer.Length)
					{
						int lastByte = value.ReadByte();
						if (lastByte != -1)
						{
							byte[] array = new byte[readBuffer.Length * 2];
							Buffer.BlockCopy(readBuffer, 0, array, 0, readBuffer.Length);
							Buffer.SetByte(array, totalBytesRead, (byte)lastByte);
							readBuffer = array;
							totalBytesRead++;
						}
					}
				}
				byte[] buffer = readBuffer;
				// Copies to an exact-length array unless the data filled the buffer exactly.
				if (readBuffer.Length != totalBytesRead)
				{
					buffer = new byte[totalBytesRead];
					Buffer.BlockCopy(readBuffer, 0, buffer, 0, totalBytesRead);
				}
				result = buffer;
			}
			finally
			{
				if (value.CanSeek)
				{
					value.Position = originalPosition;
				}
			}
			return result;
		}

		public static List<byte[]> ToArrayList(this List<Stream> value)
		{
			List<byte[]> result = new List<byte[]>();
			// Each stream goes through ToArray, so seekable streams keep their positions.
			foreach (Stream stream in value)
			{
				result.Add(stream.ToArray());
			}
			return result;
		}

		/// <summary>
		/// Null encodes as an empty string, giving an empty array rather than an exception; the
		/// default encoding is chosen as in ToStream.
		/// </summary>
		public static byte[] ToArray(this string value, Encoding encoding = null)
		{
			if (encoding == null)
			{
				encoding = Encoding.Default;
			}
			if (value == null)
			{
				return encoding.GetBytes(string.Empty);
			}
			return encoding.GetBytes(value);
		}

		/// <summary>
		/// Parses with the exact format and the current culture; any failure, including null input,
		/// gives null instead of throwing.
		/// </summary>
		public static DateTime? ToDateTime(this string value, string format)
		{
			DateTime? result;
			try
			{
				result = new DateTime?(DateTime.ParseExact(value, format, CultureInfo.CurrentCulture));
			}
			catch (Exception)
			{
				result = null;
			}
			return result;
		}

		/// <summary>
		/// Shared by both decimal formatters, which set the separator before each use while
		/// holding a lock on it.
		/// </summary>
		private static NumberFormatInfo nfi = new NumberFormatInfo();

		/// <summary>
		/// Formats with "." as the decimal separator whatever the culture. With the default -1 the
		/// value keeps its own scale, so 1.50m gives "1.50". Otherwise the F format rounds to that
		/// many places without group separators, so 1234.567m with 2 gives "1234.57".
		/// </summary>
		public static string ToStringWithPoint(this decimal value, int numberOfDecimal = -1)
		{
			// The lock covers both setting the separator and formatting, so a concurrent
			// ToStringWithComma cannot switch it in between.
			lock (ExtensionMethods.nfi)
			{
			ExtensionMethods.nfi.NumberDecimalSeparator = ".";
			if (numberOfDecimal == -1)
			{
				return value.ToString(ExtensionMethods.nfi);
			}
			return value.ToString(string.Format("F{0}", numberOfDecimal.ToString()), ExtensionMethods.nfi);
			}
		}

		/// <summary>
		/// Same as ToStringWithPoint but with "," as the separator: 1234.567m with 2 gives
		/// "1234,57".
		/// </summary>
		public static string ToStringWithComma(this decimal value, int numberOfDecimal = -1)
		{
			lock (ExtensionMethods.nfi)
			{
			ExtensionMethods.nfi.NumberDecimalSeparator = ",";
			if (numberOfDecimal == -1)
			{
				return value.ToString(ExtensionMethods.nfi);
			}
			return value.ToString(string.Format("F{0}", numberOfDecimal.ToString()), ExtensionMethods.nfi);
			}
		}

		/// <summary>
		/// Drops the fractional part toward zero: 12.9m gives 12 and -12.9m gives -12. Any
		/// exception is rethrown as a plain Exception carrying the value.
		/// </summary>
		public static decimal GetIntegral(this decimal value)
		{
			decimal result;
			try
			{
				result = Math.Truncate(value);
			}
			catch (Exception)
			{
				throw new Exception(string.Format("Part of currency cannot be written! [{0}]", value));
			}
			return result;
		}

		/// <summary>
		/// Returns the first digits fractional digits as a non-negative whole number, truncated
		/// rather than rounded. For 12.345m with 2 this gives 34, and -12.345m also gives 34,
		/// because for negatives integral minus value is used. A power of ten that does not fit
		/// into decimal makes the cast throw, which is rewrapped as in GetIntegral.
		/// </summary>
		public static decimal GetFractual(this decimal value, int digits)
		{
			decimal result;
			try
			{
				decimal integral = Math.Truncate(value);
				decimal powDigits = (decimal)Math.Pow(10.0, digits);
				if (value < 0m)
				{
					result = Math.Truncate((integral - value) * powDigits);
				}
				else
				{
					result = Math.Truncate((value - integral) * powDigits);
				}
			}
			catch (Exception)
			{
				throw new Exception(string.Format("Part of currency cannot be written! [{0}]", value));
			}
			return result;
		}

		/// <summary>
		/// Scales to cents and formats with no decimal places: 12.34m gives "1234".
		/// </summary>
		public static string ToStringInCents(this decimal value)
		{
			return string.Format("{0:0}", value * 100m);
		}

		/// <summary>
		/// Compares two objects by their BinaryFormatter output: both null counts as equal, exactly
		/// one null as not equal, and otherwise the byte arrays must match in length and in every
		/// byte. Types that are not serializable make Serialize throw, and that exception
		/// propagates.
		/// </summary>
		public static bool IsBinaryEqualTo(this object obj, object cmp)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				if (obj == null || cmp == null)
				{
					if (obj == null && cmp == null)
					{
						return true;
					}
					return false;
				}
				else
				{
					BinaryFormatter formatter = new BinaryFormatter(null, new StreamingContext(StreamingContextStates.Clone));
					formatter.Serialize(ms, obj);
					byte[] byteObject1 = ms.ToArray();
					// Truncating the stream lets it be reused for the second object without mixing
					// in the first object's bytes.
					ms.SetLength(0L);
					formatter.Serialize(ms, cmp);
					byte[] byteObject2 = ms.ToArray();
					if (byteObject1.Length != byteObject2.Length)
					{
						return false;
					}
					for (int i = 0; i < byteObject1.Length; i++)
					{
						if (byteObject1[i] != byteObject2[i])
						{
							return false;
						}
					}
					return true;
				}
			}
        }

        /// <summary>
        /// Check if an agent contains any information.
        /// </summary>
        /// <param name="agt">Reference to an <see cref="Agent" />-object.</param>
        /// <returns>True if an agent contains at least one value.</returns>
        public static bool HasData(this Agent agt)
		{
			if (agt == null)
			{
				return false;
			}
			// Any one of the five fields is enough; Address and Other count as soon as they are
			// non-null, whatever they contain.
			bool hasData = false;
			if (!agt.Name.IsNullOrWhiteSpace())
			{
				hasData = true;
			}
			if (agt.Address != null)
			{
				hasData = true;
			}
			if (!agt.Csi.IsNullOrWhiteSpace())
			{
				hasData = true;
			}
			if (!agt.Bic.IsNullOrWhiteSpace())
			{
				hasData = true;
			}
			if (agt.Other != null)
			{
				hasData = true;
			}
			return hasData;
        }

        /// <summary>
        /// Checks if a character is SWIFT relevant.
        /// </summary>
        /// <param name="value"><see cref="char"/> to check.</param>
        /// <returns>True if the value contains valid SWIFT characters.</returns>
        private static bool IsSwiftChar(char value)
        {
            // The pass-through set: ConvertToIso20022Char keeps characters found here unchanged.
            return ".,:'+-/()? abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789".IndexOf(value) != -1;
        }

        private static bool IsIso20022SpecialChar(char value)
        {
            // Characters found here are sent to the transliteration switch; those without a case
            // in it, and any character in neither set, become ".".
            return "&!\"#$%*;<=>@[]\\^_`{}|~¡¢£¤¥¦§¨©ª«¬®¯°±²³´μ¶·¸¹º»¼½¾¿Ð×ØÞð÷øþ&ÀÁÂÃÅàáâãåÄÆäæÇçÈÉÊËèéêëÌÍÎÏìíîïÑñÒÓÔÕòóôõÖößÙÚÛùúûÜüÝýÿ".IndexOf(value) != -1;
        }

        /// <summary>
        /// Maps one character into the pass-through set. Allowed characters stay as they are and
        /// '&amp;' becomes '+'. Accented letters lose their accent, Ä, Æ, Ö, Ü and their lower-case
        /// forms become two letters, and ß becomes "ss". Everything else becomes ".".
        /// </summary>
        private static string ConvertToIso20022Char(char value)
        {
            if (IsSwiftChar(value))
            {
                return value.ToString();
            }

            if (IsIso20022SpecialChar(value))
            {
                switch (value)
                {
                    case '&':
                        {
                            return "+";
                        }
                    case 'À':
                    case 'Á':
                    case 'Â':
                    case 'Ã':
                    case 'Å':
                        {
                            return "A";
                        }
                    case 'à':
                    case 'á':
                    case 'â':
                    case 'ã':
                    case 'å':
                        {
                            return "a";
                        }
                    case 'Ä':
                    case 'Æ':
                        {
                            return "Ae";
                        }
                    case 'ä':
                    case 'æ':
                        {
                            return "ae";
                        }
                    case 'Ç':
                        {
                            return "C";
                        }
                    case 'ç':
                        {
                            return "c";
                        }
                    case 'È':
                    case 'É':
                    case 'Ê':
                    case 'Ë':
                        {
                            return "E";
                        }
                    case 'è':
                    case 'é':
                    case 'ê':
                    case 'ë':
                        {
                            return "e";
                        }
                    case 'Ì':
                    case 'Í':
                    case 'Î':
                    case 'Ï':
                        {
                            return "I";
                        }
                    case 'ì':
                    case 'í':
                    case 'î':
                    case 'ï':
                        {
                            return "i";
                        }
                    case 'Ñ':
                        {
                            return "N";
                        }
                    case 'ñ':
                        {
                            return "n";
                        }
                    case 'Ò':
                    case 'Ó':
                    case 'Ô':
                    case 'Õ':
                        {
                            return "O";
                        }
                    case 'ò':
                    case 'ó':
                    case 'ô':
                    case 'õ':
                        {
                            return "o";
                        }
                    case 'Ö':
                        {
                            return "Oe";
                        }
                    case 'ö':
                        {
                            return "oe";
                        }
                    case 'ß':
                        {
                            return "ss";
                        }
                    case 'Ù':
                    case 'Ú':
                    case 'Û':
                        {
                            return "U";
                        }
                    case 'ù':
                    case 'ú':
                    case 'û':
                        {
                            return "u";
                        }
                    case 'Ü':
                        {
                            return "Ue";
                        }
                    case 'ü':
                        {
                            return "ue";
                        }
                    case 'Ý':
                        {
                            return "Y";
                        }
                    case 'ý':
                    case 'ÿ':
                        {
                            return "y";
                        }
                    default:
                        {
                            return ".";
                        }
                }
            }
            return ".";
        }

        private static bool IsDin6603Char(char value)
        {
            return " .,&-/+*$%*abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789".IndexOf(value) != -1;
        }

        /// <summary>
        /// Same scheme as ConvertToIso20022Char, but every replacement is upper case to match
        /// ConvertToDin6603's upper-casing. Characters such as '&amp;', '*', '$' and '%' pass
        /// through, and with no separate special set, every character that is neither allowed nor
        /// listed becomes ".".
        /// </summary>
        private static string ConvertToDin6603Char(char value)
        {
            if (IsDin6603Char(value))
            {
                return value.ToString();
            }

            switch (value)
            {
                case 'À':
                case 'Á':
                case 'Â':
                case 'Ã':
                case 'Å':
                    {
                        return "A";
                    }
                case 'à':
                case 'á':
                case 'â':
                case 'ã':
                case 'å':
                    {
                        return "A";
                    }
                case 'Ä':
                case 'Æ':
                    {
                        return "AE";
                    }
                case 'ä':
                case 'æ':
                    {
                        return "AE";
                    }
                case 'Ç':
                    {
                        return "C";
                    }
                case 'ç':
                    {
                        return "C";
                    }
                case 'È':
                case 'É':
                case 'Ê':
                case 'Ë':
                    {
                        return "E";
                    }
                case 'è':
                case 'é':
                case 'ê':
                case 'ë':
                    {
                        return "E";
                    }
                case 'Ì':
                case 'Í':
                case 'Î':
                case 'Ï':
                    {
                        return "I";
                    }
                case 'ì':
                case 'í':
                case 'î':
                case 'ï':
                    {
                        return "I";
                    }
                case 'Ñ':
                    {
                        return "N";
                    }
                case 'ñ':
                    {
                        return "N";
                    }
                case 'Ò':
                case 'Ó':
                case 'Ô':
                case 'Õ':
                    {
                        return "O";
                    }
                case 'ò':
                case 'ó':
                case 'ô':
                case 'õ':
                    {
                        return "O";
                    }
                case 'Ö':
                    {
                        return "OE";
                    }
                case 'ö':
                    {
                        return "OE";
                    }
                case 'ß':
                    {
                        return "SS";
                    }
                case 'Ù':
                case 'Ú':
                case 'Û':
                    {
                        return "U";
                    }
                case 'ù':
                case 'ú':
                case 'û':
                    {
                        return "U";
                    }
                case 'Ü':
                    {
                        return "UE";
                    }
                case 'ü':
                    {
                        return "UE";
                    }
                case 'Ý':
                    {
                        return "Y";
                    }
                case 'ý':
                case 'ÿ':
                    {
                        return "Y";
                    }
                default:
                    {
                        return ".";
                    }
            }
        }
    }
}
