using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Globalization;
using System.Reflection;
using System.Collections.Generic;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.Payments;
using Sellaza.Welletro.DocumentHandler.Helper;

namespace Sellaza.Welletro.DocumentHandler.DocWriterImpl.Protocols
{
	/// <summary>
	/// generic writer base class
	/// </summary>
	internal abstract class Writer: IWriter, IPaymentReportCallbacks
	{
		/// <summary>
		/// buffer for the text-lines in the html-report
		/// </summary>
		public readonly StringBuilder stringBuilder;

		/// <summary>
		/// output stream
		/// </summary>
		public readonly Stream output;

        private bool curPosInTable;
        private bool curDescriptionStyle1;
        private bool curValueStyle1;

		/// <summary>
		/// construct an instance of this class
		/// </summary>
		/// <param name="output">the output stream</param>
		/// <param name="filename">the filename</param>
		/// <param name="culture">the culture for text-translation</param>
		/// <param name="fileType">the file type</param>
		public Writer(Stream output, string filename, string culture, string fileType)
		{
			this.stringBuilder = new StringBuilder();
			this.output = output;

			// Sets the culture for the whole calling thread. It drives both the resource language
			// and date formatting, and stays in effect after this writer is done. An unknown
			// culture name throws here.
			Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
			Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;

			// Runs from the base constructor, before any derived constructor body. It may use only
			// state that is already set above.
			WriteFileStart(filename, fileType);
		}

        public virtual void Document(PaymentReportDocument d, byte[] data)
		{
		}

        public virtual void Group(PaymentGroupReport g, byte[] data)
		{
		}

        public virtual void Payment(PaymentReport t, byte[] data)
		{
		}

		public virtual void Record(string record)
		{
		}

		public virtual void EndOfFile(List<Error> errorList = null)
		{
			// The closing tags must be appended before the buffer is flushed. After this call,
			// nothing more should be written.
			WriteFileEnd();

			// transform the memory stream to the output stream, but not close the output stream
			using (var stream = new NoCloseStreamWriter(this.output, new UTF8Encoding(false)))
			{
				// The whole report is buffered in memory and written once. The caller keeps
				// ownership of the output stream, which stays open.
				stream.Write(this.stringBuilder.ToString());
			}
		}

		private void WriteFileStart(string filename, string fileType)
		{
			stringBuilder.Append(string.Format("<!DOCTYPE html><html lang=\"en\"><head><meta charset=\"utf-8\">{0}</head><body>", LoadStyleSheet()));

			WriteHeader2(string.Format("{0}:", Resources.ProtocolResources.File));
			WriteTableEntry(Resources.ProtocolResources.FileType, fileType);
			// The file-name row is skipped when the name equals the file type, ignoring case.
			if (fileType.ToUpper() != filename.ToUpper())
			{
				WriteTableEntry(Resources.ProtocolResources.Filename, WebUtility.HtmlEncode(filename));
			}

			WriteLineBreak();
		}

		private void WriteFileEnd()
		{
			stringBuilder.Append("</body></html>");
		}

		/// <summary>
		/// write a H1 text
		/// </summary>
		/// <param name="value">the text to write</param>
		public void WriteHeader1(string value)
		{
			// A heading is never placed inside a table, so any open table is closed first.
			WriteTableEnd();

			stringBuilder.Append("<h1>");
			stringBuilder.Append(value);
			stringBuilder.Append("</h1>");
		}

		/// <summary>
		/// write a H2 text
		/// </summary>
		/// <param name="value">the text to write</param>
		public void WriteHeader2(string value)
		{
			WriteTableEnd();

			stringBuilder.Append("<h2>");
			stringBuilder.Append(value);
			stringBuilder.Append("</h2>");
		}

		/// <summary>
		/// write a table 2-columns table header
		/// </summary>
		/// <param name="value1">text for first column</param>
		/// <param name="value2">text for second column</param>
		public void WriteTableHeader(string value1, string value2)
		{
			WriteTableStart();

			stringBuilder.Append("<tr><td class=\"headerDescription\">");
			stringBuilder.Append(value1);
			stringBuilder.Append("</td><td class=\"headerValue\">");
			stringBuilder.Append(value2);
			stringBuilder.Append("</td></tr>");
		}

		/// <summary>
		/// write a table 1-columns table header
		/// </summary>
		/// <param name="value">text</param>
		public void WriteTableHeader(string value)
		{
			WriteTableStart();

			stringBuilder.Append("<tr><td class=\"headerDescription\">");
			stringBuilder.Append(value);
			stringBuilder.Append("</td><td class=\"headerValue\">");
			stringBuilder.Append("");
			stringBuilder.Append("</td></tr>");
		}

		/// <summary>
		/// write a table line with 2 columns
		/// </summary>
		/// <param name="label">text for the left column</param>
		/// <param name="value">text for the right column</param>
		public void WriteTableEntry(string label, string value)
		{
			// Rows open a table only if none is open. Consecutive entries share one table until a
			// heading, a line break or original content closes it.
			WriteTableStart();

			// Only "\r\n" becomes a break. The value is appended unencoded, so callers must encode
			// any external text first.
			value = value.Replace("\r\n", "<br/>");

			stringBuilder.Append(string.Format("<tr><td class=\"{0}\">", GetDescriptionStyle()));
			// A blank label leaves the left cell empty. The description style still toggles, so
			// the alternation continues.
			if (!label.IsNullOrWhiteSpace())
				stringBuilder.Append(label);

			stringBuilder.Append(string.Format("</td><td class=\"{0}\">", GetValueStyle()));
			stringBuilder.Append(value);
			stringBuilder.Append("</td></tr>");
        }

        /// <summary>
        /// write a table line spanning both columns
        /// </summary>
        /// <param name="value">text for the line</param>
        public void WriteTableEntry(string value)
        {
            WriteTableStart();

            value = value.Replace("\r\n", "<br/>");
            stringBuilder.Append(string.Format("<tr><td class=\"{0}\" colspan=\"2\">", GetValueStyle()));
            stringBuilder.Append(value);
            stringBuilder.Append("</td></tr>");
        }

		/// <summary>
		/// add an empty line
		/// </summary>
		public void WriteLineBreak()
		{
            // Outside a table a <br> is emitted. Inside one, closing the table is the separation.
            if (!curPosInTable)
            {
                stringBuilder.Append("<br>");
            }

			WriteTableEnd();
		}

		/// <summary>
		/// write the original content in a paragraph with Courier New font
		/// </summary>
		/// <param name="value">the text</param>
		public void WriteOrginalContent(string value)
		{
			WriteTableEnd();

			value = value.Replace("\r\n", "<br/>");

			stringBuilder.Append("<p class=\"original\">");
			stringBuilder.Append(value);
			stringBuilder.Append("</p>");
		}

		private void WriteTableEnd()
		{
            if (this.curPosInTable)
            {
                stringBuilder.Append("</table>");
                this.curPosInTable = false;
            }
		}

		private void WriteTableStart()
		{
            if (!this.curPosInTable)
            {
                // Each new table restarts the alternation, so its first row always uses
                // description1 and value1.
                stringBuilder.Append("<table>");
                this.curDescriptionStyle1 = false;
                this.curValueStyle1 = false;
                this.curPosInTable = true;
            }
		}

        private string LoadStyleSheet()
        {
            string result;

            var builtInCSS = "<style>body{margin:10px;}h1,h2,p,td {margin:0;font-family:Arial,sans-serif;font-size:13px;line-height:16px;color:#000;}h1,table{margin-bottom:40px;}h2{margin-bottom:10px;}p.original{margin-bottom:20px;font-family:Courier New,serif;}table{table-layout:fixed;width:100%;border-spacing:0;}td{padding:0;vertical-align:top;}td.description{width:250px;}</style>";

			try
			{
				// If the embedded stylesheet is missing, the resource stream is null and the
				// reader throws. That case, and an empty file, fall back to the built-in CSS.
				using (var sourceFile = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("Sellaza.Welletro.DocumentHandler.Resources.ProtocolStyles.css"), Encoding.Default))
			    {
				    result = sourceFile.ReadToEnd();
				    if (result.IsNullOrWhiteSpace())
				    {
				        return builtInCSS;
				    }
					else
					{
                        result = string.Format("<style>{0}</style>", result);
					}
			    }
			    return result;
			}
			catch (Exception)
			{
			    return builtInCSS;
			}
		}

        private string GetDescriptionStyle()
        {
            // Toggles on every call, so the rows of a table alternate: description1, description2,
            // description1 and so on.
            this.curDescriptionStyle1 = !this.curDescriptionStyle1;
            if (this.curDescriptionStyle1)
                return "description1";
            return "description2";
        }

        private string GetValueStyle()
        {
            this.curValueStyle1 = !this.curValueStyle1;
            if (this.curValueStyle1)
                return "value1";
            return "value2";
        }
    }
}
