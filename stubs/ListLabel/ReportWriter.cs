// Stand-in for List & Label's report output (an internal helper of this stand-in, no List & Label type): writes a
// report's variables and records as an HTML table, a PDF (through PdfPig) or plain text, with the columns the template
// lists (every field when it lists none); a PDF line wider than the page goes on in the next line. It lays out nothing
// else.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;

namespace combit.Reporting
{
    internal static class ReportWriter
    {
        internal static void Write(string path, string format, string title, List<KeyValuePair<string, object>> variables,
            List<List<KeyValuePair<string, object>>> records, List<KeyValuePair<string, string>> columns)
        {
            if (columns.Count > 0)
            {
                // Only the listed fields, under their headings (else the program's Column<field> variable, else the name).
                List<string> headings = columns.Select(c => c.Value.Length > 0 ? c.Value
                    : Text(variables.LastOrDefault(v => v.Key == "Column" + c.Key).Value ?? c.Key)).ToList();
                records = records.Select(r => columns.Select((c, i) => new KeyValuePair<string, object>(headings[i],
                    r.LastOrDefault(f => f.Key == c.Key).Value)).ToList()).ToList();
            }
            if (format == "HTML" || format == "HTM")
                File.WriteAllText(path, Html(title, variables, records), Encoding.UTF8);
            else if (format == "PDF")
                File.WriteAllBytes(path, Pdf(Lines(title, variables, records, columns.Count > 0)));
            else
                File.WriteAllLines(path, Lines(title, variables, records, columns.Count > 0), Encoding.UTF8);
        }

        private static string Text(object value)
        {
            return value == null || value is DBNull ? string.Empty : Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        private static string Html(string title, List<KeyValuePair<string, object>> variables,
            List<List<KeyValuePair<string, object>>> records)
        {
            var html = new StringBuilder();
            html.AppendLine("<!DOCTYPE html>");
            html.AppendLine("<html><head><meta charset=\"utf-8\"><title>" + WebUtility.HtmlEncode(title) + "</title></head><body>");
            html.AppendLine("<h1>" + WebUtility.HtmlEncode(title) + "</h1>");
            html.AppendLine("<table class=\"variables\">");
            foreach (KeyValuePair<string, object> variable in variables)
                html.AppendLine("<tr><th>" + WebUtility.HtmlEncode(variable.Key) + "</th><td>" + WebUtility.HtmlEncode(Text(variable.Value)) + "</td></tr>");
            html.AppendLine("</table>");

            // One column per field name, in the order the names first appear.
            List<string> columns = records.SelectMany(r => r.Select(f => f.Key)).Distinct().ToList();
            html.AppendLine("<table class=\"records\">");
            html.AppendLine("<tr>" + string.Concat(columns.Select(c => "<th>" + WebUtility.HtmlEncode(c) + "</th>")) + "</tr>");
            foreach (List<KeyValuePair<string, object>> record in records)
            {
                html.Append("<tr>");
                foreach (string column in columns)
                    html.Append("<td>" + WebUtility.HtmlEncode(Text(record.LastOrDefault(f => f.Key == column).Value)) + "</td>");
                html.AppendLine("</tr>");
            }
            html.AppendLine("</table></body></html>");
            return html.ToString();
        }

        /// <summary>
        /// The title, the variables, then each record as "name: value" lines with a blank line between; with the template's
        /// columns a table instead: the headings, then one line per record, the values parted by " | ".
        /// </summary>
        private static List<string> Lines(string title, List<KeyValuePair<string, object>> variables,
            List<List<KeyValuePair<string, object>>> records, bool table)
        {
            var lines = new List<string> { title, string.Empty };
            lines.AddRange(variables.Select(v => v.Key + ": " + Text(v.Value)));
            if (table && records.Count > 0)
            {
                lines.Add(string.Empty);
                lines.Add(string.Join(" | ", records[0].Select(f => f.Key)));
                lines.AddRange(records.Select(r => string.Join(" | ", r.Select(f => Text(f.Value)))));
                return lines;
            }
            foreach (List<KeyValuePair<string, object>> record in records)
            {
                lines.Add(string.Empty);
                lines.AddRange(record.Select(f => f.Key + ": " + Text(f.Value)));
            }
            return lines;
        }

        /// <summary>A TrueType font of the system (Arial on Windows, DejaVu Sans on Debian), else null.</summary>
        private static string SystemFontFile()
        {
            string[] candidates =
            {
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "arial.ttf"),
                "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf"
            };
            return candidates.FirstOrDefault(File.Exists);
        }

        private static byte[] Pdf(List<string> lines)
        {
            const double FontSize = 9, LineHeight = 11, Margin = 40;
            var builder = new PdfDocumentBuilder();
            string fontFile = SystemFontFile();
            PdfDocumentBuilder.AddedFont font = fontFile != null
                ? builder.AddTrueTypeFont(File.ReadAllBytes(fontFile))
                : builder.AddStandard14Font(Standard14Font.Helvetica);
            PdfPageBuilder page = null;
            double y = 0;
            foreach (string line in lines)
            {
                // The built-in font writes plain ASCII only; other characters are shown as '?'.
                string text = new string(line.Select(c => char.IsControl(c) || (fontFile == null && c > '~') ? '?' : c).ToArray());
                do
                {
                    if (page == null || y < Margin)
                    {
                        page = builder.AddPage(PageSize.A4);
                        y = page.PageSize.Height - Margin;
                    }
                    // A line wider than the page goes on in the next line, broken at the last space that fits.
                    int fits = page.MeasureText(text, FontSize, new PdfPoint(Margin, y), font)
                        .TakeWhile(l => l.EndBaseLine.X <= page.PageSize.Width - Margin).Count();
                    int cut = text.Length;
                    if (fits < text.Length)
                    {
                        cut = text.LastIndexOf(' ', fits) + 1;
                        if (cut == 0)
                            cut = Math.Max(fits, 1);
                    }
                    string part = text.Substring(0, cut).TrimEnd();
                    if (part.Length > 0)
                        page.AddText(part, FontSize, new PdfPoint(Margin, y), font);
                    text = text.Substring(cut);
                    y -= LineHeight;
                }
                while (text.Length > 0);
            }
            return builder.Build();
        }
    }
}
