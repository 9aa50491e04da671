/*
 * Parses a line-oriented, fixed-width bank master file into BankMasterDataItem records and hands
 * each one to an IBankMasterCallbacks object. ReadStream decodes the stream with the ISO-8859-1
 * charset and signals the start with Document(null). It then turns every line into one item by
 * reading fields in a fixed sequence through a shared column position, and signals the end with
 * EndOfFile(null). Coded one- and two-character fields are mapped to enums, with a fallback value
 * for any code not listed. The reader is disposed in a finally block, so the input stream is
 * closed even when parsing or a callback throws.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;

using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Interfaces;
using static Sellaza.Welletro.DocumentHandler.Resources.BankMasterData;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl
{
    ///-----------------------------------------------------------------------------
    /// Project:      Document Handler
    /// File:         BankMasterReader.cs
    /// 
    /// <summary>
    /// This class reads Bankstamm files and calls back for each contained bank master data entry
    /// </summary>
    ///-----------------------------------------------------------------------------

    public class BankMasterReader : IReader
    {
        /// <summary>
        /// Single-byte Latin-1 charset name used to build the static encoding at the bottom of the
        /// class; each byte decodes to exactly one character.
        /// </summary>
        private const string CharsetBankenstamm = "ISO-8859-1";
        /// <summary>
        /// The one and unique callback object
        /// </summary>
        private readonly IBankMasterCallbacks callbacks;

        /// <summary>
        /// Create a reader that calls back to the supplied callback object.
        /// </summary>
        /// <param name="bankMasterCallbacks">callback object</param>
         public BankMasterReader(IBankMasterCallbacks bankMasterCallbacks)
        {
            // Stored without a null check; a null argument only surfaces as an exception at the
            // first callback call inside ReadStream.
            callbacks = bankMasterCallbacks;
        }

        /// <summary>
        /// Parses the specified input stream with Bankenstamm data.
        /// </summary>
        /// <param name="input">The input to parse.</param>
        /// <param name="rewind">If set to <c>true</c> the input supports rewinding.</param>
        /// <param name="fileName">filename of the input. It is optionally used as a hint for charset detection if the charset was not specified in the input</param>
        /// <param name="culture">culture used for parsing. If not specified, the default culture is used</param>
        /// <param name="defaultClearingNumber">Clearing Number. ex "F00" for Viseca Card Services, or "P01" for PostFinance card center.</param>

        public void ReadStream(Stream input, bool rewind, string fileName = null, string culture = null, string defaultClearingNumber = null)
        {
            string temp;
            // The reader owns the input from here on: it is disposed in the finally block below,
            // and that also closes the caller's stream.
            var theDataInput = new StreamReader(input, EncodingBankenstamm);
            try
            {
                // The start signal goes out before any line is read, so the receiver gets Document
                // even for an empty stream, followed directly by EndOfFile.
                callbacks.Document(null);
                // Peek returns -1 only at end of stream, so every remaining line, including a
                // blank one, is parsed as a record.
                while (theDataInput.Peek() >= 0)
                {
                    string ln = theDataInput.ReadLine();
                    // Column position shared by reference with every token call below; it restarts
                    // at zero for each line. The order and widths of the calls define the record
                    // layout, so reordering a call or changing a width shifts all later fields.
                    int p = 0;

                    // A fresh item per line keeps values of the previous record from leaking into
                    // fields left unset, such as ValidDate when the date does not parse.
                    var bankMasterDataItem = new BankMasterDataItem();

                    // Two-character group code; 04 and 05 map to the same group, and any unlisted
                    // code, including an empty one, falls back to Reserve just like 03.
                    temp = FlatTextParser.StrToken(ln, 2, ref p, true);
                    switch (temp)
                    {
                        case "01":
                            bankMasterDataItem.Groupe = GroupeType.SNB;
                            break;
                        case "02":
                            bankMasterDataItem.Groupe = GroupeType.BRIRITOR;
                            break;
                        case "03":
                            bankMasterDataItem.Groupe = GroupeType.Reserve;
                            break;
                        case "04":
                        case "05":
                            bankMasterDataItem.Groupe = GroupeType.CreditSuisse;
                            break;
                        case "06":
                            bankMasterDataItem.Groupe = GroupeType.RegionalBanks;
                            break;
                        case "07":
                            bankMasterDataItem.Groupe = GroupeType.CantonalBanks;
                            break;
                        case "08":
                            bankMasterDataItem.Groupe = GroupeType.RaiffeisenBanks;
                            break;
                        case "09":
                            bankMasterDataItem.Groupe = GroupeType.PostFinance;
                            break;
                        default:
                            bankMasterDataItem.Groupe = GroupeType.Reserve;
                            break;
                    }

                    // BC_NR, BRANCH_BC and BC_MAIN use the plain Int32 token while NEW_BC uses the
                    // optional variant; each numeric field passes its label string to the parser
                    // along with its width.
                    bankMasterDataItem.BcNumber = FlatTextParser.Int32Token("BC_NR", ln, 5, ref p);
                    bankMasterDataItem.BranchId = FlatTextParser.Int32Token("BRANCH_BC", ln, 4, ref p);
                    bankMasterDataItem.BcNumberNew = FlatTextParser.OptInt32Token("NEW_BC", ln, 5, ref p);
                    bankMasterDataItem.SicNumber = FlatTextParser.StrToken(ln, 6, ref p, true);
                    bankMasterDataItem.BcNumberHQ = FlatTextParser.Int32Token("BC_MAIN", ln, 5, ref p);
                    // One-character type code 1, 2 or 3; any other value is treated as
                    // Headquarter, the same as 1.
                    temp = FlatTextParser.StrToken(ln, 1, ref p, true);
                    switch (temp)
                    {
                        case "1":
                            bankMasterDataItem.BcNumberType = BcType.Headquarter;
                            break;
                        case "2":
                            bankMasterDataItem.BcNumberType = BcType.MainBranch;
                            break;
                        case "3":
                            bankMasterDataItem.BcNumberType = BcType.Branch;
                            break;
                        default:
                            bankMasterDataItem.BcNumberType = BcType.Headquarter;
                            break;
                    }

                    // Eight characters parsed as four-digit year, two-digit month and two-digit
                    // day with invariant culture; if parsing fails the assignment is skipped and
                    // ValidDate keeps the value a new item starts with.
                    temp = FlatTextParser.StrToken(ln, 8, ref p, true);
                    if (DateTime.TryParseExact(temp, "yyyyMMdd", Provider, DateTimeStyles.None, out DateTime date))
                    {
                        bankMasterDataItem.ValidDate = date;
                    }

                    // SIC participation code 0 to 4; anything else falls back to NoParticipation.
                    temp = FlatTextParser.StrToken(ln, 1, ref p, true);
                    switch (temp)
                    {
                        case "0":
                            bankMasterDataItem.SicType = SicType.NoParticipation;
                            break;
                        case "1":
                            bankMasterDataItem.SicType = SicType.ParticipationLSV;
                            break;
                        case "2":
                            bankMasterDataItem.SicType = SicType.ParticipationWithout;
                            break;
                        case "3":
                            bankMasterDataItem.SicType = SicType.ParticipationSIC;
                            break;
                        case "4":
                            bankMasterDataItem.SicType = SicType.ParticipationQR;
                            break;
                        default:
                            bankMasterDataItem.SicType = SicType.NoParticipation;
                            break;
                    }

                    // The Euro SIC code accepts 0, 1, 3 and 4; a 2 or any other value ends up as
                    // NoParticipation.
                    temp = FlatTextParser.StrToken(ln, 1, ref p, true);
                    switch (temp)
                    {
                        case "0":
                            bankMasterDataItem.EuroSicType = EuroSicType.NoParticipation;
                            break;
                        case "1":
                            bankMasterDataItem.EuroSicType = EuroSicType.ParticipationLSV;
                            break;
                        case "3":
                            bankMasterDataItem.EuroSicType = EuroSicType.ParticipationEuroSix;
                            break;
                        case "4":
                            bankMasterDataItem.EuroSicType = EuroSicType.ParticipationQR;
                            break;
                        default:
                            bankMasterDataItem.EuroSicType = EuroSicType.NoParticipation;
                            break;
                    }

                    // Language code 1, 2 or 3; unknown values default to German, the same as 1.
                    temp = FlatTextParser.StrToken(ln, 1, ref p, true);
                    switch (temp)
                    {
                        case "1":
                            bankMasterDataItem.Language = LanguageType.German;
                            break;
                        case "2":
                            bankMasterDataItem.Language = LanguageType.French;
                            break;
                        case "3":
                            bankMasterDataItem.Language = LanguageType.Italian;
                            break;
                        default:
                            bankMasterDataItem.Language = LanguageType.German;
                            break;
                    }

                    // Text fields follow in fixed order; the widths of all fields before ShortName
                    // add up to 39 characters, and the widths through SwiftAddress add up to 298.
                    bankMasterDataItem.ShortName = FlatTextParser.StrToken(ln, 15, ref p, true);
                    bankMasterDataItem.BankName = FlatTextParser.StrToken(ln, 60, ref p, true);
                    bankMasterDataItem.Domicile = FlatTextParser.StrToken(ln, 35, ref p, true);
                    bankMasterDataItem.Street = FlatTextParser.StrToken(ln, 35, ref p, true);
                    bankMasterDataItem.ZipCode = FlatTextParser.StrToken(ln, 10, ref p, true);
                    bankMasterDataItem.City = FlatTextParser.StrToken(ln, 35, ref p, true);
                    bankMasterDataItem.Phone = FlatTextParser.StrToken(ln, 18, ref p, true);
                    bankMasterDataItem.Fax = FlatTextParser.StrToken(ln, 18, ref p, true);
                    bankMasterDataItem.DailingCode = FlatTextParser.StrToken(ln, 5, ref p, true);
                    bankMasterDataItem.CountryCode = FlatTextParser.StrToken(ln, 2, ref p, true);
                    bankMasterDataItem.PostalAccount = FlatTextParser.StrToken(ln, 12, ref p, true);
                    bankMasterDataItem.SwiftAddress = FlatTextParser.StrToken(ln, 14, ref p, true);

                    // One callback per line, made before the next line is read, so the receiver
                    // handles records as they stream in.
                    callbacks.Bank(bankMasterDataItem, null);
                }

                // Reached only when the loop finishes; if a line or a callback throws, EndOfFile
                // is not called and only the disposal in finally runs.
                callbacks.EndOfFile(null);
            }
            finally
            {
                theDataInput.Dispose();
            }
        }

        /// <summary>
        /// Bankstamm format culture info. Will be invariant culture.
        /// </summary>
        static CultureInfo Provider => CultureInfo.InvariantCulture;

        /// <summary>
        /// Built once for the type from the charset constant and shared by every ReadStream call.
        /// </summary>
        static Encoding EncodingBankenstamm = Encoding.GetEncoding(CharsetBankenstamm);
    }
}
