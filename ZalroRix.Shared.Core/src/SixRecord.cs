/*
 * Splits one line of the bank master file into named fields using a fixed-width layout table. Each
 * field is cut from the front of the remaining text by its width. It is stored, trimmed, as a new
 * SixRecordFieldType that carries the layout's order, width and name.
 */
using System.Collections.Generic;
using ZalroRix.Shared.Core.Log;

namespace ZalroRix.Shared.Core
{
    internal class SixRecord
    {
        #region Members

        /// <summary>
        /// The widths add up to 298 characters, and text past that is ignored. The order of the
        /// entries fixes each field's offset, so inserting or reordering entries shifts every later
        /// field and index.
        /// </summary>
        private static SixRecordFieldType[] ArraySixBankenstammFields =
        {
            new SixRecordFieldType( 1,  2, "Bankengruppe"    ),
            new SixRecordFieldType( 2,  5, "BCNummer"        ),
            new SixRecordFieldType( 3,  4, "FilialId"        ),
            new SixRecordFieldType( 4,  5, "BCNummerNeu"     ),
            new SixRecordFieldType( 5,  6, "SICNummer"       ),
            new SixRecordFieldType( 6,  5, "Hauptsitz"       ),
            new SixRecordFieldType( 7,  1, "BCArt"           ),
            new SixRecordFieldType( 8,  8, "RecordGueltigAb" ),
            new SixRecordFieldType( 9,  1, "TeilnahmeCodeCHF"),
            new SixRecordFieldType(10,  1, "TeilnahmeCodeEUR"),
            new SixRecordFieldType(11,  1, "SprachCode"      ),
            new SixRecordFieldType(12, 15, "Kurzbezeichnung" ),
            new SixRecordFieldType(13, 60, "Bankinstitut"    ),
            new SixRecordFieldType(14, 35, "DomizilQuartier" ),
            new SixRecordFieldType(15, 35, "Postadresse"     ),
            new SixRecordFieldType(16, 10, "Plz"             ),
            new SixRecordFieldType(17, 35, "Ort"             ),
            new SixRecordFieldType(18, 18, "Telefon"         ),
            new SixRecordFieldType(19, 18, "Fax"             ),
            new SixRecordFieldType(20,  5, "LandesVorwahl"   ),
            new SixRecordFieldType(21,  2, "Landcode"        ),
            new SixRecordFieldType(22, 12, "Postkonto"       ),
            new SixRecordFieldType(23, 14, "SwiftAdresse"    )
        };

        #endregion Members

        #region Properties

        /// <summary>
        /// RecordGueltigAb is the eighth layout entry, so it sits at list index 7 when all earlier
        /// fields were read, and its text starts at character offset 28.
        /// </summary>
        public static int RecordGueltigAbColumnIndex => 7;

        #endregion Properties

        #region Methods

        /// <summary>
        /// Liest die Bankinfo ein aus dem übergebenen Bankenstamm-Record
        /// </summary>
        /// <param name="sixRecordText"></param>
        /// <param name="sixBankenstammFilename"></param>
        /// <param name="lineNo"></param>
        /// <param name="isLastRecord"></param>
        /// <returns>Bankinfo als Liste mit Bezeichnung und Inhalt der einzelnen Felder</returns>
        internal static List<SixRecordFieldType> GetBankInfo(string sixRecordText, string sixBankenstammFilename, int lineNo, bool isLastRecord)
        {
            List<SixRecordFieldType> sixRecord = null;
            // Only an empty last line is skipped silently, returning null. An empty line anywhere
            // else goes through the loop, logs a message for each field, and also returns null.
            if (sixRecordText != string.Empty || !isLastRecord)
            {
                foreach (var sixRecordField in ArraySixBankenstammFields)
                {
                    // When the remaining text is shorter than the field, the field is logged and
                    // left out. The text is not advanced, so later fields are cut from the same
                    // remaining text and the list ends up shorter than the layout.
                    if (sixRecordText.Length >= sixRecordField.LenField)
                    {
                        string fieldValue = sixRecordText.Substring(0, sixRecordField.LenField);
                        sixRecordText = sixRecordText.Substring(sixRecordField.LenField);
                        if (sixRecord == null)
                        {
                            sixRecord = new List<SixRecordFieldType>();
                        }
                        SixRecordFieldType bankingRecordField = new SixRecordFieldType(sixRecordField.FieldOrder, sixRecordField.LenField, sixRecordField.FieldName, fieldValue);
                        sixRecord.Add(bankingRecordField);
                    }
                    else
                    {
                        var text = @"Fehler beim SIX Bankenstamm einlesen";
                        var info = string.Format(@"Datei ""{0}"", Zeile {1}: Feld ""{2}"" ist nicht resp. nicht vollständig vorhanden", sixBankenstammFilename, lineNo, sixRecordField.FieldName);
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.Technical, text, info);
                    }
                }
            }

            return sixRecord;
        }

        #endregion Methods
    }
}
