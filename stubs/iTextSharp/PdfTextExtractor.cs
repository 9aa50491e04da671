// Stand-in for iTextSharp 5's iTextSharp.text.pdf.parser.PdfTextExtractor: the text of one page in
// reading order, one line per text line, taken from PdfPig.
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;

namespace iTextSharp.text.pdf.parser
{
    public static class PdfTextExtractor
    {
        /// <param name="pageNumber">1-based page number.</param>
        public static string GetTextFromPage(PdfReader reader, int pageNumber)
        {
            return ContentOrderTextExtractor.GetText(reader.Document.GetPage(pageNumber));
        }
    }
}
