using System;
using System.IO;
using ZalroRix.Shared.Core;

namespace ZalroRix.Utilities.SharedUtilities.Data.AccountTransactions
{
    /// <summary>
    /// Object for holding a graphic object
    /// </summary>
    public class Picture
    {
        /// <summary>
        /// The filename of the picture
        /// </summary>
        public readonly string FileName = null;
        /// <summary>
        /// The image format of the picture.
        /// Example: "GIF", "TIFF", "BMP", "JPG", "PNG"
        /// </summary>
        public readonly string Format = null;
        /// <summary>
        /// The graphic image
        /// </summary>
        public readonly byte[] Image = null;

        /// <summary>
        /// Constructs a new object Picture
        /// </summary>
        /// <param name="fileName">The filename of the picture</param>
        /// <param name="format">
        /// The image format of the picture.
        /// Example: "GIF", "TIFF", "BMP", "JPG", "PNG"
        /// </param>
        /// <param name="image">The graphic image</param>
        public Picture(string fileName, string format, byte[] image)
        {
            // Only the name part is kept, so a path such as "C:\scans\a.png" is stored as "a.png"
            // and no folder information survives into the object.
            FileName = Path.GetFileName(fileName);

            Format = format;
            Image = image;

            // An explicit format always wins; the extension is consulted only when no format was
            // given and a file name exists.
            if (string.IsNullOrEmpty(Format) && !string.IsNullOrEmpty(FileName))
            {
                Format = Path.GetExtension(FileName);
                // Path.GetExtension returns "" for a name without an extension, and a name ending
                // in "." yields "."; both cases leave Format as null.
                if (Format.StartsWith(".") && Format.Length > 1)
                {
                    // The leading dot is dropped and the rest upper-cased, so "scan.png" gives
                    // "PNG", matching the documented format spellings.
                    Format = Format.Substring(1).ToUpper();
                }
                else
                {
                    Format = null;
                }
            }
        }

        /// <summary>
        /// ToString extended method
        /// </summary>
        /// <returns>A string that represents the current object</returns>
        public override string ToString()
        {
            string retVal = string.Empty;
            if (!string.IsNullOrEmpty(FileName)) retVal += string.Format("  FileName = \"{0}\"", FileName);
            if (!string.IsNullOrEmpty(Format)) retVal += string.Format("  Format = \"{0}\"", Format);
            if (Image != null)
            {
                retVal += string.Format("  FileSize = {0}", Image.Length);
            }
            else
            {
                retVal += "  (no image)";
            }
            // Each part is written with two leading spaces, so the trim removes the leading spaces
            // before the first part.
            retVal = retVal.Trim();
            return retVal;
        }
    }
}
