/*
 * Turns one XML status record into rows of the inherited HTML report: a general-information
 * heading, then the BANK value, a translated STATUS code, the ERR_MSG and INFO_MSG texts, and an
 * ERRZLGLIST block that becomes a two-column table of sequence numbers and error texts. Each
 * lookup passes the serialized document to XmlTextHelper.GetXElement, and a null result skips the
 * row. Every element except BANK is also skipped when its text is blank. Free text is HTML-encoded
 * before it reaches WriteTableEntry, while the status cell is built only from the trimmed code and
 * a resource text.
 */
using System;
using System.Net;
using System.Xml.Linq;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Resources;

namespace Sellaza.Welletro.DocumentHandler.DocWriterImpl.Protocols
{
	/// <summary>
	/// writer implementation
	/// </summary>
	internal class AutoPtkFinWriter : Writer
	{
		/// <summary>
		/// construct an instance of this class
		/// </summary>
		/// <param name="output">output stream</param>
		/// <param name="filename">xml-filename</param>
		/// <param name="culture">culture</param>
		public AutoPtkFinWriter(System.IO.Stream output, string filename, string culture) : base(output, filename, culture, ProtocolResources.FileTypeAutoPkFin)
		{
        }

		/// <summary>
		/// read the input string and write the transaction in the output stream
		/// </summary>
		/// <param name="record">input string with xml-data</param>
		public override void Record(string record)
		{
			XElement xItem = null;

			// Malformed XML makes Parse throw, and nothing here catches it, so the exception
			// reaches the caller before any row for this record is written.
			XDocument xDoc = System.Xml.Linq.XDocument.Parse(record);

			// WriteHeader2 closes any table that is still open, so the rows below start a new
			// table with the alternating row styles reset.
			WriteHeader2(string.Format("{0}:", ProtocolResources.GeneralInformation));

			xItem = XmlTextHelper.GetXElement(xDoc.ToString(), "BANK");
			if (xItem != null)
			{
				// BANK is written even when its text is empty, unlike the elements checked below.
				WriteTableEntry(ProtocolResources.GeneratedBy, WebUtility.HtmlEncode(xItem.Value));
			}

			xItem = XmlTextHelper.GetXElement(xDoc.ToString(), "STATUS");
            if (xItem != null && !xItem.Value.IsNullOrWhiteSpace())
			{
                WriteState(xItem.Value);
			}

			xItem = XmlTextHelper.GetXElement(xDoc.ToString(), "ERR_MSG");
            if (xItem != null && !xItem.Value.IsNullOrWhiteSpace())
			{
                WriteTableEntry(ProtocolResources.Error, WebUtility.HtmlEncode(xItem.Value));
			}

			xItem = XmlTextHelper.GetXElement(xDoc.ToString(), "INFO_MSG");
			if (xItem != null && !xItem.Value.IsNullOrWhiteSpace())
			{
				WriteTableEntry(ProtocolResources.Message, WebUtility.HtmlEncode(xItem.Value));
			}

			xItem = XmlTextHelper.GetXElement(xDoc.ToString(), "ERRZLGLIST");
			if (xItem != null && !xItem.Value.IsNullOrWhiteSpace())
			{
				WriteErrorList(xItem.Value);
			}
		}

		/// <summary>
		/// Trims the code and formats a known one as the code plus a resource text, e.g. " E9998 "
		/// becomes "E9998 - (" + BankNotAuthorized + ")". An unknown code leaves statusText empty,
		/// but the Status row is still written with an empty value.
		/// </summary>
		private void WriteState(string innerText)
		{
			string statusText = string.Empty;
			innerText = innerText.Trim();
			switch (innerText)
			{
				case "I0000":
					statusText = string.Format("{0} - ({1})", innerText, "OK");
					break;
				case "E0000":
					statusText = string.Format("{0} - ({1})", innerText, ProtocolResources.GeneralErrorAbort);
					break;
				case "E9995": // 99- interne Fehler
					statusText = string.Format("{0} - ({1})", innerText, ProtocolResources.FatalError);
					break;
				case "E9996":
					statusText = string.Format("{0} - ({1})", innerText, ProtocolResources.UnknownFunction);
					break;
				case "E9997": // Sessionfehler Initbank
					statusText = string.Format("{0} - ({1})", innerText, ProtocolResources.SessionError);
					break;
				case "E9998":
					statusText = string.Format("{0} - ({1})", innerText, ProtocolResources.BankNotAuthorized);
					break;
				case "E9989":
					statusText = string.Format("{0} - ({1})", innerText, ProtocolResources.DatabaseServerNotAvailable);
					break;
				case "I1002":
					statusText = string.Format("{0} - ({1})", innerText, ProtocolResources.PartiallyProcessed);
					break;
				case "E0001":
					statusText = string.Format("{0} - ({1})", innerText, ProtocolResources.PossibleDuplicateTransmission);
					break;
				case "E0002":
					statusText = string.Format("{0} - ({1})", innerText, ProtocolResources.FunctionIsDeactivated);
					break;
			}

            WriteTableEntry(ProtocolResources.Status, statusText);
		}

        private void WriteErrorList(string innerText)
        {
            WriteLineBreak();
            WriteHeader2(string.Format("{0}:", ProtocolResources.DetailsErroneous));
            WriteTableHeader(ProtocolResources.SequenceNumber, ProtocolResources.Error);

            // Every line ending becomes a single '\n'. "\r\n" must be replaced before a lone "\r":
            // in the other order "\r\n" would become "\n\n", adding an empty word that shifts
            // every later sequence/text pair.
            innerText = innerText.Replace("\r\n", "\n");
            innerText = innerText.Replace("\n\r", "\n");
            innerText = innerText.Replace("\r", "\n");

            bool result = false;
            int index = 0;
            // Reads pair number index until a pair is incomplete. For example, "1;Bad\n2;Late"
            // gives the rows (1, Bad) and (2, Late), while a trailing '\n' adds a lone empty word
            // that is dropped.
            do
            {
                string seqNummer;
                string errorText;

                result = GetOneErrorLineData(innerText, index, out seqNummer, out errorText);
                if (!result)
                {
                    break;
                }

                WriteTableEntry(WebUtility.HtmlEncode(seqNummer), WebUtility.HtmlEncode(errorText));
                index++;
            } while (result);
        }

        /// <summary>
        /// Splits the whole text on '\n' and ';' on every call and takes words 2*index and
        /// 2*index+1. Index 1 needs at least 4 words; with fewer, the method returns false and both
        /// outputs stay empty.
        /// </summary>
        private static bool GetOneErrorLineData(string innerText, int index, out string seqNummer, out string errorText)
        {
            seqNummer = errorText = string.Empty;

            var separator = new char[] { '\n', ';' };
            var words = innerText.Split(separator);
            if (words.Length < ((index + 1) * 2))
            {
                return false;
            }

            seqNummer = words[index * 2];
            errorText = words[index * 2 + 1];

            return true;
        }
    }
}
