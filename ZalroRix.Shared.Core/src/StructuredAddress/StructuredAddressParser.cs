/*
 * Turns loose address text into StructuredAddress fields by matching regular expressions against a
 * working list of lines and removing each line once it has been assigned. Parse runs a fixed
 * cascade: country code first, then post code and town, then a strict street-and-number pass, then
 * the name, then looser street patterns, then single-line and name-merging fallbacks. Each step
 * runs only while its target field is empty and lines remain. SetStreetNameAndBuildingNumber runs
 * the street part of that cascade on one line and keeps the result only if the line is fully
 * consumed. Country codes, name hints and Swiss post code checks come from CountryCodeManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace ZalroRix.Shared.Core.StructuredAddress
{
    /// <summary>
    /// Every member is static and the shared data are read-only fields, so callers need no
    /// instance, and the only call order is the one Parse imposes on its own steps.
    /// </summary>
    public class StructuredAddressParser
    {
        /// <summary>
        /// Formatted with an empty string, so {0} disappears and the street-name class allows
        /// letters, the listed accented vowels, hyphen, dot, comma, space and apostrophe, but no
        /// digits. The lazy +? lets the building-number part appended later claim as much of the
        /// tail as it can, and ',? ?' eats one separator.
        /// </summary>
        private static readonly string StreetName = string.Format("^(?<StrNm>[-a-zA-Z{0}., öäüáâãàÁÂÃÀèêéÈÉÊóôõòÓÔÕÒúûùÚÛÙíîìÍÎÌ']+?),? ?", string.Empty);
        /// <summary>
        /// Same class with {0} filled by 0-9, so the street name itself may contain digits.
        /// </summary>
        private static readonly string StreetNameWithNumber = string.Format("^(?<StrNm>[-a-zA-Z{0}., öäüáâãàÁÂÃÀèêéÈÉÊóôõòÓÔÕÒúûùÚÛÙíîìÍÎÌ']+?),? ?", "0-9");

        //every name except regular numbers following the post codes
        private static readonly Regex NameStrictReg = new Regex(@"^\D{3,}$", RegexOptions.Compiled);
        // all except regular numbers and semi-colon and alike in front and no interpunction, except
        // apostrophe like in Grand 'Connection
        private static readonly Regex SwissPostCodeTownNameWithAdditionalReg = new Regex(@"^(?<PstCd>[1-9][0-9]{3})[ ]+(?<TwnName>[^0-9,; ]{2,}).*$", RegexOptions.Compiled);
        // all except regular numbers and semi-colon and alike
        private static readonly Regex PostCodeTownNameWithNumberReg = new Regex(@"^(?<PstCd>[1-9][0-9]{3})[ ]+(?<TwnName>[^0-9,;]{2,}( [1-9][0-9]?)?)(?<CountryCode>[,][ ][A-Z]{2})?$", RegexOptions.Compiled);

        /// <summary>
        /// Post code glued to the town, e.g. '8001Zürich' gives PstCd '8001' and TwnName 'Zürich'.
        /// The town needs two or more characters with no digit, comma or semicolon, running to the
        /// end of the line.
        /// </summary>
        private static readonly Regex PostCodeTownNameRegWithoutSpace = new Regex(@"^(?<PstCd>[1-9][0-9]{3})(?<TwnName>[^0-9,;]{2,})$", RegexOptions.Compiled);


        //proper-post code-levels foreign zip codes
        private static readonly Regex PostCode5DigitsTownNameReg = new Regex(@"^(?<PstCd>[1-9][0-9]{4})[ ]+(?<TwnName>[^0-9,]{2,})(?<CountryCode>[,][ ][A-Z]{2})?$", RegexOptions.Compiled);
        /// <summary>
        /// Not anchored at the start, so text before the digits is skipped: 'AT-1010 Wien' gives
        /// PstCd '1010' and TwnName 'Wien'. Needs four or more digits (a leading 0 allowed),
        /// spaces, then a town without digits or commas to the end, optionally followed by ', XX'.
        /// </summary>
        private static readonly Regex ForeignPostCodeTownNameReg = new Regex(@"(?<PstCd>[0-9][0-9]{3,})[ ]+(?<TwnName>[^0-9,]{2,})(?<CountryCode>[,][ ][A-Z]{2})?$", RegexOptions.Compiled);
        //everything goes - highest chance for bad address
        private static readonly Regex ForeignPostCodeTownNameAllPassReg = new Regex(@"^(?<PstCd>[0-9a-zA-Z]{3,})[ ]+(?<TwnName>[^0-9,;]{2,}( [1-9][0-9]?)?)", RegexOptions.Compiled);

        /// <summary>
        /// Street name, optional comma and space, then a building number starting 1-9 with an
        /// optional trailing comma. 'Bahnhofstrasse 12' gives StrNm 'Bahnhofstrasse' and BldNr
        /// '12'; a number starting with 0 does not match.
        /// </summary>
        private static readonly Regex StreetNameBuildingNumberReg = new Regex(StreetName+@"(?<BldNr>[1-9][0-9]*),?$", RegexOptions.Compiled);
        /// <summary>
        /// Building number made of two or more numbers joined by '-', '/' or a backslash: 'Hauptweg
        /// 12-14' gives BldNr '12-14'.
        /// </summary>
        private static readonly Regex StreetNameBuildingNumberWithMultipleNumbersReg = new Regex(StreetName + @"(?<BldNr>([1-9][0-9]*[-/\\])+[1-9][0-9]*)$", RegexOptions.Compiled);
        /// <summary>
        /// Number plus at most one letter, optionally after one space, such as '7a' or '7 a'.
        /// Because the letter is optional, every line StreetNameBuildingNumberReg accepts without a
        /// trailing comma also matches here.
        /// </summary>
        private static readonly Regex StreetNameBuildingNumberWithLetterOneReg = new Regex(StreetName + @"(?<BldNr>[1-9][0-9]*[ ]?[a-zA-Z]?)$", RegexOptions.Compiled);
        /// <summary>
        /// Like StreetNameBuildingNumberReg, but with digits allowed in the street name and no
        /// trailing comma. 'Avenue 14 Juillet 3' gives StrNm 'Avenue 14 Juillet' and BldNr '3',
        /// because the lazy name only stops where a number reaches the end of the line.
        /// </summary>
        private static readonly Regex StreetNameWithNumberBuildingNumberReg = new Regex(StreetNameWithNumber + @"(?<BldNr>[1-9][0-9]*)$", RegexOptions.Compiled);
        /// <summary>
        /// Digit-tolerant street name followed by a number with an optional letter.
        /// </summary>
        private static readonly Regex StreetNameWithNumberBuildingNumberWithLetterOneReg = new Regex(StreetNameWithNumber + @"(?<BldNr>[1-9][0-9]*[ ]?[a-zA-Z]?)$", RegexOptions.Compiled);
        /// <summary>
        /// Digit-tolerant street name followed by joined numbers such as '3-5'.
        /// </summary>
        private static readonly Regex StreetNameWithNumberBuildingNumberWithMultipleNumbersReg = new Regex(StreetNameWithNumber + @"(?<BldNr>([1-9][0-9]*[-/\\])+[1-9][0-9]*)$", RegexOptions.Compiled);
        /// <summary>
        /// Case-insensitive keyword hints for street or post box lines. Most street keywords need a
        /// trailing space, so 'Bahnhofstrasse 12' hits 'strasse ' while a bare 'Bahnhofstrasse'
        /// does not. 'via ' counts only at the start of the line.
        /// </summary>
        private static readonly Regex PossibleStreetNameReg = new Regex("strasse |str[.] |weg |rue |^via |rua |strada |postfach|casella postale|postbox|case postale", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        /// <summary>
        /// Needs two ASCII letters anywhere in the line; accented letters do not count. The street
        /// steps check it so that a line such as '12 12', which the digit-tolerant patterns would
        /// split into StrNm '12' and BldNr '12', is rejected.
        /// </summary>
        private static readonly Regex ContainsAtLeast2Letters = new Regex(@"[a-zA-Z].*[a-zA-Z]");

        /// <summary>
        /// Substring hints for large Swiss towns. A town matching one of these keeps the country as
        /// CH even when CountryCodeManager does not confirm the post code and town pair.
        /// </summary>
        private static readonly Regex PossibleSwissTownNames = new Regex("Zürich|Basel|Luzern|Genf", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        /// <summary>
        /// Number-first street form, used for US and CA and in a later fallback. '123 Main Street'
        /// gives BldNr '123' and StrNm 'Main Street'. '.?' may swallow one character after the
        /// digits, and the name runs to the end of the line.
        /// </summary>
        private static readonly Regex NumberStreetNameReg = new Regex("^(?<BldNr>[1-9][0-9]*).?,? ?(?<StrNm>[-a-zA-Z{0}., öäüáâãàÁÂÃÀèêéÈÉÊóôõòÓÔÕÒúûùÚÛÙíîìÍÎÌ']+?)$", RegexOptions.Compiled);
        /// <summary>
        /// Any run of digits; AppendName uses it to hold back lines that carry a number.
        /// </summary>
        private static readonly Regex NumberReg = new Regex(@"\d+", RegexOptions.Compiled);
        /// <summary>
        /// Lowercase post box terms. Callers lowercase the line first and test either exact
        /// equality or substring containment, depending on the step.
        /// </summary>
        private static readonly List<string> PostBoxNames = new List<string>() { "postfach", "casella postale", "case postale", "postbox", "po box", "mail box" };

        private const string PureStreetNamePattern = @"(?<StrNm>[-a-zA-Z{0}., öäüáâãàÁÂÃÀèêéÈÉÊóôõòÓÔÕÒúûùÚÛÙíîìÍÎÌ']+?)";
        private const string StreetNamePattern = @"^(?<StrNm>[-a-zA-Z{0}., öäüáâãàÁÂÃÀèêéÈÉÊóôõòÓÔÕÒúûùÚÛÙíîìÍÎÌ']+?),? ?";

        /// <summary>
        /// Parses one address line into the StreetName and BuildingNumber of an existing address.
        /// Returns false for a blank line or a null address. It also returns false when no street
        /// step consumed the line, and then the previous StreetName and BuildingNumber are put
        /// back. 'Bahnhofstrasse 12' returns true with 'Bahnhofstrasse' and '12'; 'Im Dorf' matches
        /// nothing and returns false.
        /// </summary>
        public static bool SetStreetNameAndBuildingNumber(string unstructuredAddressLine, StructuredAddress structuredAddress)
        {
            if (!string.IsNullOrWhiteSpace(unstructuredAddressLine) && structuredAddress != null)
            {
                // Previous values are set aside and the fields cleared, because every following
                // step runs only while StreetName is empty. Without clearing, an address that
                // already had a street would skip the whole cascade.
                var tmpStrNm = structuredAddress.StreetName;
                var tmpBldNr = structuredAddress.BuildingNumber;
                structuredAddress.StreetName = string.Empty;
                structuredAddress.BuildingNumber = string.Empty;

                var addressLines = new List<string>();
                addressLines.Add(unstructuredAddressLine.Trim());

                // Order: plain number without post box terms, number with letter, plain number
                // with post box terms allowed, joined numbers, then the digit-tolerant plain and
                // letter variants. A matching step removes the only line, which empties the list
                // and stops the rest.
                SetStreetNameAndBuildingNumberByStrictRule(structuredAddress, addressLines, false);

                if (string.IsNullOrEmpty(structuredAddress.StreetName) && addressLines.Any())
                {
                    SetStreetNameAndBuildingNumberWithOneLetter(structuredAddress, addressLines);
                }

                if (string.IsNullOrEmpty(structuredAddress.StreetName) && addressLines.Any())
                {
                    SetStreetNameAndBuildingNumberByStrictRule(structuredAddress, addressLines, true);
                }

                if (string.IsNullOrEmpty(structuredAddress.StreetName) && addressLines.Any())
                {
                    SetStreetNameAndBuildingNumberWithMultipleNumbers(structuredAddress, addressLines);

                }

                if (string.IsNullOrEmpty(structuredAddress.StreetName) && addressLines.Any())
                {
                    SetStreetNameWithNumberAndBuildingNumberByStrictRule(structuredAddress, addressLines);
                }

                if (string.IsNullOrEmpty(structuredAddress.StreetName) && addressLines.Any())
                {
                    SetStreetNameWithNumberAndBuildingNumberWithOneLetter(structuredAddress, addressLines);
                }

                // A line left over means no step matched, so the address goes back to its earlier
                // state.
                if (addressLines.Any())
                {
                    structuredAddress.StreetName = tmpStrNm;
                    structuredAddress.BuildingNumber = tmpBldNr;
                }
                else
                {
                    structuredAddress.EnforceFieldLengths();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds a new StructuredAddress from the given lines; a null input yields an empty
        /// address that still passes through EnforceFieldLengths. checkAddressWithoutNum enables a
        /// step that accepts a street line with no building number.
        /// </summary>
        public static StructuredAddress Parse(UnstructuredAddress unstructuredAddress, bool checkAddressWithoutNum = false)
        {
            var structuredAddress = new StructuredAddress();

            if (unstructuredAddress != null)
            {
                // Steps below remove lines from this list as they assign them, so each later step
                // only sees what earlier steps left.
                var addressLines = unstructuredAddress.AddressLines;

                // A country line is looked for and removed first so it cannot be read as a name or
                // a town. If none is found, the country is looked up from substrings of the
                // remaining lines.
                var countryCode = CountryCodeManager.FindAndRemoveCountryCodeLine(addressLines, true);

                if (string.IsNullOrWhiteSpace(countryCode))
                {
                    countryCode = CountryCodeManager.FindCountryNameByAddressLineSubstring(addressLines);
                }

                if (!string.IsNullOrWhiteSpace(countryCode))
                {
                    structuredAddress.CountryCode = countryCode;
                }

                if (addressLines.Any())
                {
                    // Post code and town are taken first, reading lines from the bottom, so that
                    // line is gone before any street or name pattern is tried.
                    SetPostCodeAndTownName(structuredAddress, addressLines);

                    // Strict pass with post box lines excluded, run before SetName so a clear
                    // 'street number' line is claimed first. The looser street passes run only
                    // after the name has been picked.
                    SetStreetNameAndBuildingNumberByStrictRule(structuredAddress, addressLines, false);

                    // The name passes accept only digit-free lines, unless exactly one line
                    // remains, so lines with building numbers stay available for the later street
                    // steps.
                    SetName(structuredAddress, addressLines);

                    if (string.IsNullOrEmpty(structuredAddress.StreetName) && addressLines.Any())
                    {
                        SetStreetNameAndBuildingNumberWithOneLetter(structuredAddress, addressLines);
                    }

                    if (string.IsNullOrEmpty(structuredAddress.StreetName) && addressLines.Any())
                    {
                        SetStreetNameAndBuildingNumberByStrictRule(structuredAddress, addressLines, true);
                    }

                    if (string.IsNullOrEmpty(structuredAddress.StreetName) && addressLines.Any())
                    {
                        SetStreetNameAndBuildingNumberWithMultipleNumbers(structuredAddress, addressLines);
                    }

                    if (string.IsNullOrEmpty(structuredAddress.StreetName) && addressLines.Any())
                    {
                        // Only a line consisting solely of a post box term, such as 'Postfach', is
                        // taken here. Post box lines with a number were already open to the
                        // earlier number passes.
                        SetPostBoxWithoutNumber(structuredAddress, addressLines);
                    }

                    // Opt-in step: a line made only of letters, digits, dots, hyphens, spaces and
                    // apostrophes becomes the street. Without this step such a line would fall
                    // through to the name fallbacks.
                    if (checkAddressWithoutNum && string.IsNullOrEmpty(structuredAddress.StreetName) && addressLines.Any())
                    {
                        SetStreetNameWithoutBuildingNumber(structuredAddress, addressLines);
                    }

                    if (string.IsNullOrEmpty(structuredAddress.StreetName) && addressLines.Any())
                    {
                        SetStreetNameWithNumberAndBuildingNumberByStrictRule(structuredAddress, addressLines);
                    }

                    if (string.IsNullOrEmpty(structuredAddress.StreetName) && addressLines.Any())
                    {
                        SetStreetNameWithNumberAndBuildingNumberWithOneLetter(structuredAddress, addressLines);
                    }

                    if (string.IsNullOrEmpty(structuredAddress.StreetName) && addressLines.Any())
                    {
                        SetStreetNameWithNumberAndBuildingNumberWithMultipleNumbers(structuredAddress, addressLines);
                    }

                    //specific rule for only-building-and-street-number-case for US and CA
                    if (string.IsNullOrEmpty(structuredAddress.StreetName) && !string.IsNullOrWhiteSpace(structuredAddress.CountryCode))
                    {
                        // These lines put the number before the street, which none of the
                        // street-then-number patterns accept. The first matching line in list
                        // order is used.
                        if (structuredAddress.CountryCode == "US" || structuredAddress.CountryCode == "CA")
                        {
                            if (addressLines.Any(a => NumberStreetNameReg.IsMatch(a)))
                            {
                                var numberStreetLine = addressLines.First(a => NumberStreetNameReg.IsMatch(a));

                                var matchNumberStreet = NumberStreetNameReg.Match(numberStreetLine);

                                if (matchNumberStreet != null && matchNumberStreet.Success)
                                {
                                    structuredAddress.StreetName = matchNumberStreet.Groups["StrNm"].Value;
                                    structuredAddress.BuildingNumber = matchNumberStreet.Groups["BldNr"].Value;

                                    addressLines.Remove(numberStreetLine);
                                }
                            }
                        }
                    }

                    //extra rule to check address line after remove of post code
                    if (addressLines.Any() && string.IsNullOrEmpty(structuredAddress.StreetName) && string.IsNullOrWhiteSpace(structuredAddress.BuildingNumber) && !string.IsNullOrWhiteSpace(structuredAddress.PostCode) && !string.IsNullOrWhiteSpace(structuredAddress.TownName) && !string.IsNullOrWhiteSpace(structuredAddress.Name))
                    {
                        // Same number-first parse for any country. It runs only once post code,
                        // town and name are known and neither street nor building number is set,
                        // so a remaining line is likely to be the street.
                        if (addressLines.Any(a => NumberStreetNameReg.IsMatch(a)))
                        {

                            var numberStreetLine = addressLines.First(a => NumberStreetNameReg.IsMatch(a));

                            var matchNumberStreet = NumberStreetNameReg.Match(numberStreetLine);

                            if (matchNumberStreet != null && matchNumberStreet.Success)
                            {
                                structuredAddress.StreetName = matchNumberStreet.Groups["StrNm"].Value;
                                structuredAddress.BuildingNumber = matchNumberStreet.Groups["BldNr"].Value;

                                addressLines.Remove(numberStreetLine);
                            }
                        }
                    }

                    // With no name and exactly one line left, that line becomes the name if it has
                    // no street or post box keyword and has at least two ASCII letters.
                    if (string.IsNullOrEmpty(structuredAddress.Name) && addressLines.Any() && IEnumerables.Count(addressLines) == 1
                        && !PossibleStreetNameReg.IsMatch(addressLines[0].Trim())
                        && ContainsAtLeast2Letters.IsMatch(addressLines[0].Trim()))
                    {
                        structuredAddress.Name = addressLines[0].Trim();
                        addressLines.Clear();
                    }

                    // A single leftover line with a street keyword is taken whole as the street,
                    // with no building number split off.
                    if (string.IsNullOrEmpty(structuredAddress.StreetName) && addressLines.Any() && IEnumerables.Count(addressLines) == 1
                        && PossibleStreetNameReg.IsMatch(addressLines[0].Trim()))
                    {
                        structuredAddress.StreetName = addressLines[0].Trim();
                        addressLines.Clear();
                    }

                    // Reached with a name still missing when the line was street-like but a street
                    // was already set, so the keyword check is dropped here.
                    if (string.IsNullOrEmpty(structuredAddress.Name) && addressLines.Any() && IEnumerables.Count(addressLines) == 1
                        && ContainsAtLeast2Letters.IsMatch(addressLines[0].Trim()))
                    {
                        structuredAddress.Name = addressLines[0].Trim();
                        addressLines.Clear();
                    }

                    // A remaining line may continue the name when it was directly above or below
                    // the name line in the original order.
                    if (addressLines.Any())
                    {
                        AppendName(structuredAddress, addressLines, unstructuredAddress);
                    }

                    // Retries post code and town, now with the Swiss pattern that tolerates
                    // trailing text. The method does nothing when either field is already set.
                    if (addressLines.Any())
                    {
                        SetPostCodeAndTownName(structuredAddress, addressLines, true);
                    }
                }
            }

            // Runs on every path, including a null input.
            structuredAddress.EnforceFieldLengths();

            return structuredAddress;
        }

        /// <summary>
        /// The street steps share one shape. They scan lines from the top, trim each one, require
        /// the pattern and two ASCII letters, assign both fields from the named groups, then remove
        /// the line and return at once. Returning right after RemoveAt means no shifted index is
        /// read again, and only the first matching line is used.
        /// </summary>
        private static void SetStreetNameWithNumberAndBuildingNumberWithMultipleNumbers(StructuredAddress structuredAddress, List<string> addressLines)
        {
            if (addressLines != null && addressLines.Any())
            {
                for (int i = 0; i < IEnumerables.Count(addressLines); i++)
                {
                    var currentLine = addressLines[i].Trim();

                    var matchStreetNameWithNumberBuildingNumberWithMultipleNumbersReg = StreetNameWithNumberBuildingNumberWithMultipleNumbersReg.Match(currentLine);

                    if (matchStreetNameWithNumberBuildingNumberWithMultipleNumbersReg != null && matchStreetNameWithNumberBuildingNumberWithMultipleNumbersReg.Success && ContainsAtLeast2Letters.IsMatch(currentLine))
                    {
                        structuredAddress.StreetName = matchStreetNameWithNumberBuildingNumberWithMultipleNumbersReg.Groups["StrNm"].Value;
                        structuredAddress.BuildingNumber = matchStreetNameWithNumberBuildingNumberWithMultipleNumbersReg.Groups["BldNr"].Value;

                        addressLines.RemoveAt(i);

                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Digit-tolerant name with a number and optional letter: 'Avenue 14 Juillet 3b' gives
        /// 'Avenue 14 Juillet' and '3b'.
        /// </summary>
        private static void SetStreetNameWithNumberAndBuildingNumberWithOneLetter(StructuredAddress structuredAddress, List<string> addressLines)
        {
            if (addressLines != null && addressLines.Any())
            {
                for (int i = 0; i < IEnumerables.Count(addressLines); i++)
                {
                    var currentLine = addressLines[i].Trim();

                    var matchStreetNameWithNumberBuildingNumberWithLetterOneReg = StreetNameWithNumberBuildingNumberWithLetterOneReg.Match(currentLine);

                    if (matchStreetNameWithNumberBuildingNumberWithLetterOneReg != null && matchStreetNameWithNumberBuildingNumberWithLetterOneReg.Success && ContainsAtLeast2Letters.IsMatch(currentLine))
                    {
                        structuredAddress.StreetName = matchStreetNameWithNumberBuildingNumberWithLetterOneReg.Groups["StrNm"].Value;
                        structuredAddress.BuildingNumber = matchStreetNameWithNumberBuildingNumberWithLetterOneReg.Groups["BldNr"].Value;

                        addressLines.RemoveAt(i);

                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Digit-tolerant counterpart of the strict rule; it does no post box or CH-/LI- filtering.
        /// </summary>
        private static void SetStreetNameWithNumberAndBuildingNumberByStrictRule(StructuredAddress structuredAddress, List<string> addressLines)
        {
            if (addressLines != null && addressLines.Any())
            {
                for (int i = 0; i < IEnumerables.Count(addressLines); i++)
                {
                    var currentLine = addressLines[i].Trim();

                    var matchStreetNameWithNumber = StreetNameWithNumberBuildingNumberReg.Match(currentLine);

                    if (matchStreetNameWithNumber != null && matchStreetNameWithNumber.Success && ContainsAtLeast2Letters.IsMatch(currentLine))
                    {
                        structuredAddress.StreetName = matchStreetNameWithNumber.Groups["StrNm"].Value;
                        structuredAddress.BuildingNumber = matchStreetNameWithNumber.Groups["BldNr"].Value;

                        addressLines.RemoveAt(i);

                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Joined building numbers after a digit-free street name: 'Hauptweg 12-14' gives
        /// 'Hauptweg' and '12-14'.
        /// </summary>
        private static void SetStreetNameAndBuildingNumberWithMultipleNumbers(StructuredAddress structuredAddress, List<string> addressLines)
        {
            if (addressLines != null && addressLines.Any())
            {
                for (int i = 0; i < IEnumerables.Count(addressLines); i++)
                {
                    var currentLine = addressLines[i].Trim();

                    var matchStreetNameBuildingNumberWithMultipleNumbersReg = StreetNameBuildingNumberWithMultipleNumbersReg.Match(currentLine);

                    if (matchStreetNameBuildingNumberWithMultipleNumbersReg != null && matchStreetNameBuildingNumberWithMultipleNumbersReg.Success && ContainsAtLeast2Letters.IsMatch(currentLine))
                    {
                        structuredAddress.StreetName = matchStreetNameBuildingNumberWithMultipleNumbersReg.Groups["StrNm"].Value;
                        structuredAddress.BuildingNumber = matchStreetNameBuildingNumberWithMultipleNumbersReg.Groups["BldNr"].Value;

                        addressLines.RemoveAt(i);

                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Number with an optional letter. Since the letter is optional, this also accepts plain
        /// numbers, and unlike the strict rule it applies no post box or CH-/LI- filter.
        /// </summary>
        private static void SetStreetNameAndBuildingNumberWithOneLetter(StructuredAddress structuredAddress, List<string> addressLines)
        {
            if (addressLines != null && addressLines.Any())
            {
                for (int i = 0; i < IEnumerables.Count(addressLines); i++)
                {
                    var currentLine = addressLines[i].Trim();

                    var matchStreetNameBuildingNumberWithLetterOneReg = StreetNameBuildingNumberWithLetterOneReg.Match(currentLine);

                    if (matchStreetNameBuildingNumberWithLetterOneReg != null && matchStreetNameBuildingNumberWithLetterOneReg.Success && ContainsAtLeast2Letters.IsMatch(currentLine))
                    {
                        structuredAddress.StreetName = matchStreetNameBuildingNumberWithLetterOneReg.Groups["StrNm"].Value;
                        structuredAddress.BuildingNumber = matchStreetNameBuildingNumberWithLetterOneReg.Groups["BldNr"].Value;

                        addressLines.RemoveAt(i);

                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Accepts a line with no separate building number and leaves BuildingNumber untouched: 'Im
        /// Dorf' becomes StreetName 'Im Dorf'. Digits may appear, but a comma only at the end,
        /// where ',? ?' strips it.
        /// </summary>
        private static void SetStreetNameWithoutBuildingNumber(StructuredAddress structuredAddress, List<string> addressLines)
        {
            if (addressLines != null && addressLines.Any())
            {
                for (int i = 0; i < IEnumerables.Count(addressLines); i++)
                {
                    var currentLine = addressLines[i].Trim();

                    var streetNamePattern = @"^(?<StrNm>[-0-9-a-zA-Z. öäüáâãàÁÂÃÀèêéÈÉÊóôõòÓÔÕÒúûùÚÛÙíîìÍÎÌ']+?),? ?$";

                    var streetNameRegEx = new Regex(streetNamePattern, RegexOptions.Compiled);

                    var matchStreetName = streetNameRegEx.Match(currentLine);

                    if (matchStreetName != null && matchStreetName.Success && ContainsAtLeast2Letters.IsMatch(currentLine))
                    {
                        structuredAddress.StreetName = matchStreetName.Groups["StrNm"].Value;

                        addressLines.RemoveAt(i);

                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Plain 'street number' rule. With allowPostBox false, any line containing a post box term
        /// is skipped; with true, 'Postfach 123' can become a street. A match whose street part is
        /// exactly 'CH-' or 'LI-' is also skipped, since 'CH-8001' would otherwise become street
        /// 'CH-' and number '8001'. Skipped lines stay and the scan moves on.
        /// </summary>
        private static void SetStreetNameAndBuildingNumberByStrictRule(StructuredAddress structuredAddress, List<string> addressLines, bool allowPostBox)
        {
            if (addressLines != null && addressLines.Any())
            {
                for (int i = 0; i < IEnumerables.Count(addressLines); i++)
                {
                    var currentLine = addressLines[i].Trim();

                    var matchStreetNameBuildingNumber = StreetNameBuildingNumberReg.Match(currentLine);

                    if (matchStreetNameBuildingNumber != null && matchStreetNameBuildingNumber.Success && ContainsAtLeast2Letters.IsMatch(currentLine))
                    {
                        // Substring test on the lowercased line, so 'Postfach 12' and 'PO Box 5'
                        // are both excluded in the first pass.
                        if (allowPostBox || !PostBoxNames.Any(p=> currentLine.ToLower().Contains(p)))
                        {
                            if (matchStreetNameBuildingNumber.Groups["StrNm"].Value != "CH-" && matchStreetNameBuildingNumber.Groups["StrNm"].Value != "LI-")
                            {
                                structuredAddress.StreetName = matchStreetNameBuildingNumber.Groups["StrNm"].Value;
                                structuredAddress.BuildingNumber = matchStreetNameBuildingNumber.Groups["BldNr"].Value;

                                addressLines.RemoveAt(i);

                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes a line that, trimmed and lowercased, equals a post box term exactly, and stores it
        /// with its original casing.
        /// </summary>
        private static void SetPostBoxWithoutNumber(StructuredAddress structuredAddress, List<string> addressLines)
        {
            if (string.IsNullOrWhiteSpace(structuredAddress.StreetName))
            {
                if (addressLines != null && addressLines.Any())
                {
                    for (int i = 0; i < IEnumerables.Count(addressLines); i++)
                    {
                        var currentLine = addressLines[i].Trim().ToLower();

                        if (PostBoxNames.Any(p=>currentLine == p))
                        {
                            structuredAddress.StreetName = addressLines[i].Trim();

                            addressLines.RemoveAt(i);

                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Picks the name from the remaining lines in passes of falling strictness. Each pass takes
        /// the first qualifying line from the top and removes it. Every pattern pass requires
        /// NameStrictReg: the whole trimmed line, at least three characters, with no digit.
        /// </summary>
        private static void SetName(StructuredAddress structuredAddress, List<string> addressLines)
        {
            if (string.IsNullOrWhiteSpace(structuredAddress.Name) && addressLines != null && addressLines.Any())
            {
                //first try to find a name matching the possible name patterns
                for (int i = 0; i < IEnumerables.Count(addressLines); i++)
                {
                    var currentLine = addressLines[i].Trim();

                    var matchNameStrict = NameStrictReg.Match(currentLine);

                    // Pass one also needs CountryCodeManager.PossibleNameReg to match. The line
                    // must not carry a street keyword or be exactly a post box term.
                    if (matchNameStrict != null && matchNameStrict.Success && CountryCodeManager.PossibleNameReg.IsMatch(currentLine) && !PossibleStreetNameReg.IsMatch(currentLine.ToLower())
                        && !PostBoxNames.Contains(currentLine.ToLower()))
                    {
                        structuredAddress.Name = matchNameStrict.Value;

                        addressLines.RemoveAt(i);
                        break;
                    }
                }

                //second try to find the first name by common characteristics

                if (string.IsNullOrWhiteSpace(structuredAddress.Name))
                {
                    for (int i = 0; i < IEnumerables.Count(addressLines); i++)
                    {
                        var currentLine = addressLines[i].Trim();

                        var matchNameStrict = NameStrictReg.Match(currentLine);

                        // Pass two drops the PossibleNameReg requirement but keeps the street and
                        // post box exclusions.
                        if (matchNameStrict != null && matchNameStrict.Success && !PossibleStreetNameReg.IsMatch(currentLine.ToLower()) && !PostBoxNames.Contains(currentLine.ToLower()))
                        {
                            structuredAddress.Name = matchNameStrict.Value;

                            addressLines.RemoveAt(i);
                            break;
                        }
                    }
                }

                //third try to find the first name by common characteristics

                if (string.IsNullOrWhiteSpace(structuredAddress.Name))
                {
                    for (int i = 0; i < IEnumerables.Count(addressLines); i++)
                    {
                        var currentLine = addressLines[i].Trim();

                        var matchNameStrict = NameStrictReg.Match(currentLine);

                        // Pass three needs PossibleNameReg again but no longer excludes
                        // street-like or post box lines.
                        if (matchNameStrict != null && matchNameStrict.Success
                            && CountryCodeManager.PossibleNameReg.IsMatch(currentLine))
                        {
                            structuredAddress.Name = matchNameStrict.Value;

                            addressLines.RemoveAt(i);
                            break;
                        }
                    }
                }

                // forth try to find the first name with strict rules

                if (string.IsNullOrWhiteSpace(structuredAddress.Name))
                {
                    for (int i = 0; i < IEnumerables.Count(addressLines); i++)
                    {
                        var currentLine = addressLines[i].Trim();

                        var matchNameStrict = NameStrictReg.Match(currentLine);

                        // Pass four accepts any digit-free line of three or more characters.
                        if (matchNameStrict != null && matchNameStrict.Success)
                        {
                            structuredAddress.Name = matchNameStrict.Value;

                            addressLines.RemoveAt(i);
                            break;
                        }
                    }
                }

                if (string.IsNullOrWhiteSpace(structuredAddress.Name))
                {
                    // A lone remaining line is taken even if it has digits or fewer than three
                    // characters.
                    if (addressLines.Count == 1)
                    {
                        structuredAddress.Name = addressLines[0].Trim();
                        addressLines.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Merges one leftover line into Name when it sits directly next to the name line in
        /// unstructuredAddress.AddressLines. Name and country must be set, and only addressLines[0]
        /// is considered. That line must be non-blank and free of post box terms.
        /// </summary>
        private static void AppendName(StructuredAddress structuredAddress, List<string> addressLines, UnstructuredAddress unstructuredAddress)
        {
            if (structuredAddress != null && unstructuredAddress != null && addressLines != null && addressLines.Any() &&
                !string.IsNullOrWhiteSpace(structuredAddress.Name) && !string.IsNullOrWhiteSpace(structuredAddress.CountryCode) &&
                 !string.IsNullOrWhiteSpace(addressLines[0]) && !PostBoxNames.Any(p=>addressLines[0].ToLower().Contains(p)))
            {
                var possibleSecondLine = addressLines[0];
                string newName = null;

                var tmpAddresses = unstructuredAddress.AddressLines;

                var currentIndex = tmpAddresses.IndexOf(structuredAddress.Name);

                var possibleNameIndex = tmpAddresses.IndexOf(possibleSecondLine);

                // With no street found yet, a candidate is left alone if it is not first in the
                // original list, does not fit PossibleNameReg, and carries a street keyword or any
                // digit, since it may still be the street.
                if (string.IsNullOrWhiteSpace(structuredAddress.StreetName))
                {
                    if (possibleNameIndex > 0 && !CountryCodeManager.PossibleNameReg.IsMatch(possibleSecondLine))
                    {
                        if (PossibleStreetNameReg.IsMatch(possibleSecondLine.ToLower()) || NumberReg.IsMatch(possibleSecondLine))
                        {
                            return;
                        }
                    }
                }

                // Merging needs one of three things: the name was the first original line, the
                // candidate is first, or the candidate is digit-free with three or more
                // characters.
                if (currentIndex == 0 || possibleNameIndex == 0 || NameStrictReg.IsMatch(possibleSecondLine))
                {
                    // Order follows the original lines. Name at 0 and candidate at 1 gives 'name
                    // candidate'; candidate at 0 and name at 1 gives 'candidate name'. IndexOf
                    // returns -1 for an absent string, so with the name absent and the candidate
                    // first, 0 == -1 + 1 still takes this branch.
                    if (possibleNameIndex == currentIndex + 1)
                    {
                        newName = structuredAddress.Name.Trim() + " " + possibleSecondLine.Trim();
                    }
                    else if (possibleNameIndex + 1 == currentIndex)
                    {
                        newName = possibleSecondLine.Trim() + " " + structuredAddress.Name.Trim();
                    }

                    if (!string.IsNullOrWhiteSpace(newName))
                    {
                        // The merged name is cut to 70 characters: a 75-character result keeps its
                        // first 70.
                        if (newName.Length >70)
                        {
                            newName = newName.Substring(0, 70);
                        }

                        structuredAddress.Name = newName;
                        // Remove drops the first equal string, which is addressLines[0] itself.
                        addressLines.Remove(possibleSecondLine);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the optional ', XX' suffix captured by a post code pattern and returns 'XX' if
        /// CountryCodeManager accepts it, otherwise an empty string. ', DE' gives 'DE'. A pattern
        /// without a CountryCode group yields an unsuccessful group with an empty value, so the
        /// result is empty.
        /// </summary>
        private static string RetrieveOptionalCountryCode(Match match)
        {
            if (match != null)
            {
                var countryCodeGroup = match.Groups["CountryCode"];

                if (countryCodeGroup != null && !string.IsNullOrWhiteSpace(countryCodeGroup.Value) && CountryCodeManager.IsAValidCountryCode(countryCodeGroup.Value.Replace(", ", string.Empty)))
                {
                    return countryCodeGroup.Value.Replace(", ", string.Empty);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Sets PostCode and TownName from the first line, counting from the bottom, that fits one
        /// of four patterns, and may adjust CountryCode. Runs only while both fields are empty.
        /// With forceSwiss, a looser Swiss pattern is tried first when exactly one line remains and
        /// the country is CH or LI.
        /// </summary>
        private static void SetPostCodeAndTownName(StructuredAddress structuredAddress, List<string> addressLines, bool forceSwiss = false)
        {
            if (string.IsNullOrWhiteSpace(structuredAddress.PostCode) && string.IsNullOrWhiteSpace(structuredAddress.TownName))
            {
                if (addressLines != null && addressLines.Any())
                {
                    if (forceSwiss && IEnumerables.Count(addressLines) == 1 && !string.IsNullOrWhiteSpace(structuredAddress.CountryCode))
                    {
                        if (structuredAddress.CountryCode == "CH" || structuredAddress.CountryCode == "LI")
                        {
                            var curLine = addressLines[0].Trim();

                            // Four digits starting 1-9, spaces, then a town word without digits,
                            // commas, semicolons or spaces; anything after it is ignored. '8001
                            // Zürich Kreis 1' gives '8001' and 'Zürich'.
                            var match_swiss_postcode_townname_add = SwissPostCodeTownNameWithAdditionalReg.Match(curLine);

                            if (match_swiss_postcode_townname_add != null && match_swiss_postcode_townname_add.Success)
                            {
                                structuredAddress.PostCode = match_swiss_postcode_townname_add.Groups["PstCd"].Value;
                                structuredAddress.TownName = match_swiss_postcode_townname_add.Groups["TwnName"].Value;
                                addressLines.RemoveAt(0);
                            }
                        }
                    }



                    // Scans bottom-up. Each line is tried against the patterns in order: 4 digits
                    // with a space, 5 digits, any run of 4+ digits, then 4 digits glued to the
                    // town. The first hit ends the method.
                    for (int i = IEnumerables.Count(addressLines) - 1; i >= 0; i--)
                    {
                        var currentLine = addressLines[i].Trim();

                        // Four digits starting 1-9, spaces, a town without digits, commas or
                        // semicolons, an optional number from 1 to 99 kept as part of the town,
                        // and an optional ', XX'. '8001 Zürich 1' gives TwnName 'Zürich 1'; '8001
                        // Zürich, CH' gives 'Zürich'.
                        var matchPostCodeTownNameWithNumber = PostCodeTownNameWithNumberReg.Match(currentLine);

                        if (matchPostCodeTownNameWithNumber != null && matchPostCodeTownNameWithNumber.Success)
                        {
                            structuredAddress.PostCode = matchPostCodeTownNameWithNumber.Groups["PstCd"].Value;
                            structuredAddress.TownName = matchPostCodeTownNameWithNumber.Groups["TwnName"].Value;

                            addressLines.RemoveAt(i);

                            // Rebuilt as post code, space, town for the CountryCodeManager
                            // lookups.
                            var lineComposition = structuredAddress.PostCode.Trim() + " " + structuredAddress.TownName.Trim();

                            // For CH, a pair that CountryCodeManager does not confirm, with a town
                            // not in PossibleSwissTownNames, moves to LI when recognised as Vaduz.
                            // Otherwise it moves to a valid ', XX' suffix country. With neither,
                            // CH stays.
                            if (!string.IsNullOrWhiteSpace(structuredAddress.CountryCode) && structuredAddress.CountryCode == "CH")
                            {
                                if (!CountryCodeManager.IsSwissPostCodeAndTownName(lineComposition) && !PossibleSwissTownNames.IsMatch(structuredAddress.TownName))
                                {
                                    if (CountryCodeManager.IsTownNameAndPostalCodeVaduz(lineComposition))
                                    {
                                        structuredAddress.CountryCode = "LI";

                                    }
                                    else
                                    {
                                        var temporaryCountryCode = RetrieveOptionalCountryCode(matchPostCodeTownNameWithNumber);

                                        if (!string.IsNullOrWhiteSpace(temporaryCountryCode))
                                        {
                                            structuredAddress.CountryCode = temporaryCountryCode;
                                        }
                                    }
                                }
                            }
                            else if (structuredAddress.CountryCode == "CH" && CountryCodeManager.IsTownNameAndPostalCodeVaduz(lineComposition))
                            {
                                structuredAddress.CountryCode = "LI";
                            }

                            return;
                        }

                        // Five-digit post codes land here: '80331 München' fails the 4-digit
                        // pattern because a space must follow the fourth digit.
                        matchPostCodeTownNameWithNumber = PostCode5DigitsTownNameReg.Match(currentLine);

                        //special for germany
                        if (matchPostCodeTownNameWithNumber != null && matchPostCodeTownNameWithNumber.Success)
                        {
                            structuredAddress.PostCode = matchPostCodeTownNameWithNumber.Groups["PstCd"].Value;
                            structuredAddress.TownName = matchPostCodeTownNameWithNumber.Groups["TwnName"].Value;

                            // A CH country is replaced by the suffix country. That value is empty
                            // when the line had no valid ', XX', so CountryCode is cleared in that
                            // case.
                            if (!string.IsNullOrWhiteSpace(structuredAddress.CountryCode) && structuredAddress.CountryCode == "CH")
                            {
                                var optionalCountryCode = RetrieveOptionalCountryCode(matchPostCodeTownNameWithNumber);

                                structuredAddress.CountryCode = optionalCountryCode;
                            }

                            addressLines.RemoveAt(i);

                            return;
                        }

                        // Catches post codes with a leading zero, more than five digits, or text
                        // before them.
                        matchPostCodeTownNameWithNumber = ForeignPostCodeTownNameReg.Match(currentLine);

                        //special for for foreign
                        if (matchPostCodeTownNameWithNumber != null && matchPostCodeTownNameWithNumber.Success)
                        {
                            structuredAddress.PostCode = matchPostCodeTownNameWithNumber.Groups["PstCd"].Value;
                            structuredAddress.TownName = matchPostCodeTownNameWithNumber.Groups["TwnName"].Value;

                            // Unless the line starts with 'CH', a CH country is replaced by the
                            // first of: a valid ', XX' suffix, a valid two-letter prefix before a
                            // hyphen ('AT-1010 Wien' gives 'AT'), or an empty string.
                            if (!string.IsNullOrWhiteSpace(structuredAddress.CountryCode) && structuredAddress.CountryCode == "CH")
                            {
                                if (!currentLine.StartsWith("CH"))
                                {
                                    var optionalCountryCode = RetrieveOptionalCountryCode(matchPostCodeTownNameWithNumber);

                                    if (string.IsNullOrWhiteSpace(optionalCountryCode) && Regex.IsMatch(currentLine, @"^[A-Z]{2} ?[-]") && CountryCodeManager.IsAValidCountryCode(currentLine.Substring(0, 2)))
                                    {
                                        optionalCountryCode = currentLine.Substring(0, 2);
                                    }

                                    structuredAddress.CountryCode = optionalCountryCode;
                                }
                            }

                            addressLines.RemoveAt(i);

                            return;
                        }

                        // Covers the '8001Zürich' form; the CH and LI handling below follows the
                        // same rules as for the 4-digit pattern with a space.
                        matchPostCodeTownNameWithNumber = PostCodeTownNameRegWithoutSpace.Match(currentLine);

                        //special for for regaulr cases
                        if (matchPostCodeTownNameWithNumber != null && matchPostCodeTownNameWithNumber.Success)
                        {
                            structuredAddress.PostCode = matchPostCodeTownNameWithNumber.Groups["PstCd"].Value;
                            structuredAddress.TownName = matchPostCodeTownNameWithNumber.Groups["TwnName"].Value;
                            addressLines.RemoveAt(i);

                            var lineComposition = structuredAddress.PostCode.Trim() + " " + structuredAddress.TownName.Trim();
                            if (!string.IsNullOrWhiteSpace(structuredAddress.CountryCode) && structuredAddress.CountryCode == "CH")
                            {
                                if (!CountryCodeManager.IsSwissPostCodeAndTownName(lineComposition) && !PossibleSwissTownNames.IsMatch(structuredAddress.TownName))
                                {
                                    if (CountryCodeManager.IsTownNameAndPostalCodeVaduz(lineComposition))
                                    {
                                        structuredAddress.CountryCode = "LI";

                                    }
                                    else
                                    {
                                        var temporaryCountryCode = RetrieveOptionalCountryCode(matchPostCodeTownNameWithNumber);

                                        if (!string.IsNullOrWhiteSpace(temporaryCountryCode))
                                        {
                                            structuredAddress.CountryCode = temporaryCountryCode;
                                        }
                                    }
                                }
                            }
                            else if (structuredAddress.CountryCode == "CH" && CountryCodeManager.IsTownNameAndPostalCodeVaduz(lineComposition))
                            {
                                structuredAddress.CountryCode = "LI";
                            }

                            return;
                        }
                    }
                }
            }
        }
    }
}
