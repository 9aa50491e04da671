/*
 * Reads a semicolon-separated text file line by line on top of LineReader. Each line is split into
 * values, and its first value is kept as an id for log rows. Columns can be addressed by index, or
 * by name through a header that is either taken from the first line or passed in. Instead of
 * throwing, the typed getters write a CSV row to LogText when a value can't be parsed. Lines
 * starting with "//" are remarks and "END" closes the data, as passed to the base reader.
 */
using System;
using System.Text;
using Sellaza.Welletro.DotNetExtensions;
using Sellaza.Welletro.DotNetExtensions.Exceptions;

namespace Sellaza.Welletro.Common.Service
{
	public class ColumnReader : LineReader
	{
		/// <summary>
		/// parser and values are set in field initializers, which run before the base constructor,
		/// so they already exist if the overridden Next is reached from there.
		/// </summary>
		private readonly TextParser parser = new TextParser();
		private readonly StringList values = new StringList();
		private StringList header;
		private const string remarkStart = "//";
		private const string endMark = "END";
		private string lineId;

		public ColumnReader(string path, Encoding encoding, bool hasHeader = true)
			: base(path, encoding, skipEmptyLines: true, remarkStart: remarkStart, endMark: endMark)
		{
			if (hasHeader)
			{
				// Nothing here reads a line, so values must already hold the first line once the
				// base constructor returns. An empty file or an empty first row is reported as an
				// error.
				if (End || (values.Count == 0))
				{
					Error("First line must contain the column names");
				}
				// values is cleared and refilled for every line, so the header needs its own copy.
				// Next then moves on to the first data line.
				header = (StringList) values.Clone();
				Next();
			}
		}

		public ColumnReader(string path, Encoding encoding, StringList header)
			: base(path, encoding, skipEmptyLines: true, remarkStart: remarkStart, endMark: endMark)
		{
			this.header = header;
			// header is assigned only after the base constructor, so the first line was parsed
			// while header was still null, and its column count is checked here instead.
			if (!End && (values.Count != header.Count))
			{
				LogLine("Line doesn't contain the same number of columns as the header");
			}
		}

		public StringList Header
		{
			get { return header; }
		}

		public override void Next()
		{
			base.Next();
			// Must do this after base.Next()
			lineId = string.Empty;
			if (Line != null)
			{
				parser.Text = Line;
				parser.LineNumber = LineNumber;
				ParseLine();
				if (values.Count > 0)
				{
					lineId = values[0];
				}
			}
		}

		public StringList Values
		{
			get { return values; }
		}

		public string this[string columnName]
		{
			get
			{
				var value = values[ColumnIndex(columnName)];
				return value;
			}
		}

		public string this[int columnIndex]
		{
			get
			{
				var value = values[columnIndex];
				return value;
			}
		}

		public int? GetInt(string columnName)
		{
			var index = ColumnIndex(columnName);
			var value = values[index];
			int? result = null;
			// An unparsable value adds a log row naming the column and its index, and whatever
			// TryParseNullable left in result is returned.
			if (!Ints.TryParseNullable(value, out result))
			{
				Log(lineId, columnName, LineNumber, index, string.Format("Invalid integer value \"{0}\"", value));
			}
			return result;
		}

		public int? GetInt(int columnIndex)
		{
			var value = this[columnIndex];
			int? result = null;
			if (!Ints.TryParseNullable(value, out result))
			{
				Log(lineId, columnIndex.ToString(), LineNumber, columnIndex, string.Format("Invalid integer value \"{0}\"", value));
			}
			return result;
		}

		public decimal? GetDecimal(string columnName)
		{
			var index = ColumnIndex(columnName);
			var value = values[index];
			decimal? result = null;
			if (!Decimals.TryParseNullable(value, out result))
			{
				Log(lineId, columnName, LineNumber, index, string.Format("Invalid decimal value \"{0}\"", value));
			}
			return result;
		}

		public decimal? GetDecimal(int columnIndex)
		{
			var value = this[columnIndex];
			decimal? result = null;
			if (!Decimals.TryParseNullable(value, out result))
			{
				Log(lineId, columnIndex.ToString(), LineNumber, columnIndex, string.Format("Invalid decimal value \"{0}\"", value));
			}
			return result;
		}

		public int ColumnIndex(string columnName)
		{
			// ColumnIndex needs a header, and an unknown column name throws rather than being
			// logged.
			Assertions.CheckObject("header", header);
			var value = header.IndexOf(columnName);
			if (value == -1)
			{
				throw new InvalidArgumentException("columnName", columnName);
			}
			return value;
		}

		private void ParseLine()
		{
			values.Clear();
			// The do-while always adds at least one value: "a;b;c" gives three values, and a line
			// without ";" gives one. Text left over that CsvString can't consume is logged as
			// invalid syntax, not thrown.
			do
			{
				values.Add(parser.CsvString(';'));
			}
			while (parser.CheckSymbol(";"));
			if (!parser.IsAtEndIgnoringWhitespace)
			{
				LogLine("Invalid line syntax");
			}
			if (header != null)
			{
				// A column count mismatch is only logged, and the parsed values are kept as they
				// are.
				if (values.Count != header.Count)
				{
					LogLine("Line doesn't contain the same number of columns as the header");
				}
			}
		}

		public string LineId
		{
			get { return lineId; }
		}

		public override void Log(int lineNumber, int columnNumber, string message)
		{
			Log(lineId, String.Empty, lineNumber, columnNumber, message);
		}

		public override void LogNewLine()
		{
			Log("", "", -1, -1, String.Empty);
		}

		public virtual void Log(string lineId, string columnName, int lineNumber, int columnNumber, string message)
		{
			// The column title row is written only while LogText is empty, that is, before the
			// first logged entry.
			if (LogText.Length == 0)
			{
				LogText.AppendLine("LineId;ColumnName;LineNumber;ColumnNumber;Message");
			}
			LogText.Append(CSV.ToString(lineId));
			LogText.Append(";");
			LogText.Append(CSV.ToString(columnName));
			LogText.Append(";");
			// A value of -1 leaves the line or column field empty, which LogNewLine uses to write
			// a row with no position.
			if (lineNumber != -1)
			{
				LogText.Append(lineNumber);
			}
			LogText.Append(";");
			if (columnNumber != -1)
			{
				LogText.Append(columnNumber);
			}
			LogText.Append(";");
			LogText.AppendLine(CSV.ToString(message));
		}
	}
}
