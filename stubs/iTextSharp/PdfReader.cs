// Stand-in for iTextSharp 5's iTextSharp.text.pdf.PdfReader: opens the PDF with PdfPig and offers
// the document information dictionary (Info) and the XMP metadata stream (Metadata).
using System;
using System.Collections.Generic;
using System.IO;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Tokens;

namespace iTextSharp.text.pdf
{
    public class PdfReader : IDisposable
    {
        internal PdfDocument Document { get; private set; }

        public PdfReader(byte[] pdfIn)
        {
            Document = PdfDocument.Open(pdfIn);
        }

        public PdfReader(Stream isp)
        {
            Document = PdfDocument.Open(isp);
        }

        /// <summary>The entries of the document information dictionary as text; a missing key throws.</summary>
        public Dictionary<string, string> Info
        {
            get
            {
                var info = new Dictionary<string, string>();
                var dictionary = Document.Information.DocumentInformationDictionary;
                if (dictionary == null)
                {
                    return info;
                }
                foreach (var entry in dictionary.Data)
                {
                    var token = entry.Value is IndirectReferenceToken reference ? Document.Structure.GetObject(reference.Data)?.Data : entry.Value;
                    switch (token)
                    {
                        case StringToken s:
                            info[entry.Key] = s.Data;
                            break;
                        case HexToken h:
                            info[entry.Key] = h.Data;
                            break;
                        case NameToken n:
                            info[entry.Key] = n.Data;
                            break;
                        case null:
                            break;
                        default:
                            info[entry.Key] = token.ToString();
                            break;
                    }
                }
                return info;
            }
        }

        /// <summary>The raw XMP metadata stream of the catalog, or null if the document has none.</summary>
        public byte[] Metadata
        {
            get
            {
                XmpMetadata xmp;
                return Document.TryGetXmpMetadata(out xmp) ? xmp.GetXmlBytes().ToArray() : null;
            }
        }

        public int NumberOfPages
        {
            get { return Document.NumberOfPages; }
        }

        public void Close()
        {
            Document.Dispose();
        }

        public void Dispose()
        {
            Close();
        }
    }
}
