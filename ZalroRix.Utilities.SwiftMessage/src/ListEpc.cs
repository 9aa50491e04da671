/*
 * Loads a semicolon-separated table of codes and their descriptions from Epc.csv in the program
 * directory, once, on first access to the shared instance. ReplaceEpc uses that table to rewrite
 * the start of a field 86 line. It checks that the line begins with a four-character code that
 * StringEx.IsNumeric accepts, then "?", then two more characters that StringEx.IsNumeric accepts.
 * It looks the code up through GetEpcText and puts the description in the user's language in place
 * of the first seven characters. GetListEpc skips the file's first line and turns each later line
 * into an Epc through GetEpc, dropping rows that do not split into exactly five fields.
 */
using ZalroRix.Shared.Core;
using static ZalroRix.Shared.Core.Constants;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ZalroRix.Utilities.SwiftMessage
{
    /// <summary>
    /// One table row: a code and its description in German, English, French and Italian, fixed at
    /// construction.
    /// </summary>
    internal class Epc
    {
        /// <summary>
        /// Compared by plain string equality with the first four characters of a field 86 line, so
        /// it must match exactly, leading zeros included, after the surrounding quotes are trimmed.
        /// </summary>
        public readonly string ExtendedProductCode;
        public readonly string descriptionGerman;
        public readonly string descriptionEnglish;
        public readonly string descriptionFrench;
        public readonly string descriptionItalian;

        internal Epc(
            string extendedProductCode,
            string descriptionGerman,
            string descriptionEnglish,
            string descriptionFrench,
            string descriptionItalian)
        {
            ExtendedProductCode = extendedProductCode;
            this.descriptionGerman = descriptionGerman;
            this.descriptionEnglish = descriptionEnglish;
            this.descriptionFrench = descriptionFrench;
            this.descriptionItalian = descriptionItalian;
        }
    }

    internal class ListEpc
    {
        /// <summary>
        /// Stays null, not empty, when the file is missing or yields no valid row; GetEpcText
        /// checks for that, and lines then pass through unchanged.
        /// </summary>
        private List<Epc> listEpc;

        private const string DefaultCharset = "ISO-8859-1";
        /// <summary>
        /// Each byte of the file maps to one character, so accented descriptions in a Latin-1 file
        /// are read as intended.
        /// </summary>
        static Encoding DefaultFileEncoding = Encoding.GetEncoding(DefaultCharset);
        private const string EpcFileName = "Epc.csv";
        /// <summary>
        /// Quotes around fields are trimmed, but a separator inside a quoted field still splits it,
        /// so such a row gives more than five parts and is dropped.
        /// </summary>
        private const char EpcSeparatorInList = ';';
        private const string EpcSeparatorInText = "?";

        /// <summary>
        /// thread-safe singleton pattern, see https://csharpindepth.com/articles/singleton
        /// </summary>
        class Nested
        {
            /// <summary>
            /// Created on the first read of Instance, which is when the file is read and
            /// UserContext.Instance.ProgramPath is consulted.
            /// </summary>
            internal static readonly ListEpc instance = new ListEpc();
        }
        internal static ListEpc Instance
        {
            get
            {
                return Nested.instance;
            }
        }

        /// <summary>
        /// Singleton
        /// </summary>
        internal ListEpc()
        {
            // The table is read only here, so later edits to Epc.csv are not seen by an existing
            // instance.
            this.listEpc = GetListEpc();
        }

        /// <summary>
        /// MT940 Beispiel von Postfinance:
        /// :86:9001?34?40?21?22?30?30??3307??????????????Avis?Zahlun??60001?Zurich
        /// EPC:
        /// 9001
        ///
        /// </summary>
        /// <param name="field86Line"></param>
        internal void ReplaceEpc(ref string field86Line)
        {
            // Seven is the minimum length: a four-character code, the separator, and two more
            // characters.
            if (!string.IsNullOrEmpty(field86Line) && field86Line.Length >= 7)
            {
                var part1 = field86Line.Substring(0, 4);
                var part2 = field86Line.Substring(4, 1);
                var part3 = field86Line.Substring(5, 2);

                // Example: "9001?34?40?21..." gives part1 "9001", part2 "?" and part3 "34", and on
                // a match the line becomes "<description> ?40?21...", so the two characters after
                // the separator are dropped too.
                if (StringEx.IsNumeric(part1) && part2 == EpcSeparatorInText && StringEx.IsNumeric(part3))
                {
                    var epcText = GetEpcText(part1);
                    // An unknown code or an empty description leaves the line as it was.
                    if (!string.IsNullOrEmpty(epcText))
                    {
                        field86Line = $"{epcText} {field86Line.Substring(7)}";
                    }
                }
            }
        }

        private static List<Epc> GetListEpc()
        {
            List<Epc> listEpc = null;
            string epcFilePath = Path.Combine(UserContext.Instance.ProgramPath, EpcFileName);
            if (File.Exists(epcFilePath))
            {
                string[] listEpcLines = File.ReadAllLines(epcFilePath, DefaultFileEncoding);
                if (listEpcLines != null)
                {
                    // The first line is treated as a header and skipped whatever it holds.
                    bool firstLine = true;
                    foreach (var epcLine in listEpcLines)
                    {
                        if (firstLine)
                        {
                            firstLine = false;
                        }
                        else
                        {
                            var epc = GetEpc(epcLine);
                            if (epc != null)
                            {
                                if (listEpc == null)
                                {
                                    listEpc = new List<Epc>();
                                }
                                listEpc.Add(epc);
                            }
                        }
                    }
                }
            }
            return listEpc;
        }

        private static Epc GetEpc(string epcLine)
        {
            Epc epc = null;
            // Split keeps empty fields, so a valid row needs exactly four separators.
            var epcParts = epcLine.Split(EpcSeparatorInList);
            if (epcParts != null && epcParts.Length == 5)
            {
                epc = new Epc(
                    epcParts[0].Trim(new char[] { '"' }),
                    epcParts[1].Trim(new char[] { '"' }),
                    epcParts[2].Trim(new char[] { '"' }),
                    epcParts[3].Trim(new char[] { '"' }),
                    epcParts[4].Trim(new char[] { '"' })
                );
            }
            return epc;
        }

        private string GetEpcText(string extendedProductCode)
        {
            string epcText = null;
            if (!string.IsNullOrEmpty(extendedProductCode) && this.listEpc != null)
            {
                // The loop does not stop at a match, so if a code appears in several rows the last
                // one wins.
                foreach (var epc in this.listEpc)
                {
                    if (extendedProductCode == epc.ExtendedProductCode)
                    {
                        // The language is read on every lookup, so a change applies to later
                        // calls; any language other than English, French or Italian gets the
                        // German text.
                        switch (UserContext.Instance.Language)
                        {
                            case UserLanguage.English:
                                epcText = epc.descriptionEnglish;
                                break;
                            case UserLanguage.French:
                                epcText = epc.descriptionFrench;
                                break;
                            case UserLanguage.Italian:
                                epcText = epc.descriptionItalian;
                                break;
                            default:
                                epcText = epc.descriptionGerman;
                                break;
                        }
                    }
                }
            }
            return epcText;
        }
    }
}
