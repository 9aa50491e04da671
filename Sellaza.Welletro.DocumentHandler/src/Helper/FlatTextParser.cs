/*
 * Parses typed fields out of flat text records. Tokenizers cut one field at a caller-owned
 * position passed by ref and advance that position. A field ends after a fixed length, at a stop
 * character, at a stop found after a minimum length, or at the end of the record. Typed readers
 * then parse the trimmed token. Readers without the R suffix report a bad value by throwing an
 * Exception naming the field and its data. Those ending in R return an ErrorResult subtype
 * carrying an Error code instead. Opt readers turn a blank token into null. Callers share one
 * position across consecutive reads, so fields must be read in record order.
 */
namespace Sellaza.Welletro.DocumentHandler.Helper
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    using Sellaza.Welletro.DocumentHandler.DataContracts;

    internal class FlatTextParser
    {
        /// <summary>
        /// Reads one character and advances iPos by one. Past the end it returns '\0' and leaves
        /// iPos unchanged, so repeated calls at the end keep returning '\0'.
        /// </summary>
        public static char CharToken(string record, ref int iPos)
        {
            if (iPos >= record.Length)
            {
                return '\0';
            }

            var c = record[iPos];

            iPos++;

            return c;
        }

        /// <summary>
        /// Takes exactly len characters from iPos, trimmed unless trim is false. If fewer than len
        /// characters remain, Substring throws before iPos is touched, so the position is unchanged
        /// on failure. Example: record "AB  12", iPos 0, len 4 gives "AB" and iPos 4.
        /// </summary>
        public static string StrToken(string record, int len, ref int iPos, bool trim = true)
        {
            var s = record.Substring(iPos, len);

            iPos += len;

            return trim ? s.Trim() : s;
        }

        /// <summary>
        /// Takes text from iPos up to, but not including, the next stop character, or the rest of
        /// the record when none follows. iPos advances by the untrimmed length, so it ends on the
        /// stop character and the caller must step past it before the next field. Example: "AB |CD"
        /// from 0 with stop '|' gives "AB" and iPos 3. At iPos equal to the record length the
        /// result is an empty string.
        /// </summary>
        public static string StrToken(string record, char stop, ref int iPos)
        {
            string s;

            var iPos2 = record.IndexOf(stop, iPos);

            if (iPos2 == -1)
            {
                s = record.Substring(iPos);
            }
            else
            {
                s = record.Substring(iPos, iPos2 - iPos);
            }

            iPos += s.Length;

            return s.Trim();
        }

        /// <summary>
        /// Like the stop overload, but the search for stop starts minLen characters past iPos, so
        /// stop characters inside the first minLen characters belong to the value. Example: "A|B|C"
        /// from 0 with minLen 2 and stop '|' gives "A|B" and iPos 3. If iPos plus minLen exceeds
        /// the record length, IndexOf throws ArgumentOutOfRangeException.
        /// </summary>
        public static string StrToken(string record, int minLen, char stop, ref int iPos)
        {
            string s;

            var iPos2 = record.IndexOf(stop, iPos + minLen);

            if (iPos2 == -1)
            {
                s = record.Substring(iPos);
            }
            else
            {
                s = record.Substring(iPos, iPos2 - iPos);
            }

            iPos += s.Length;

            return s.Trim();
        }

        /// <summary>
        /// Takes everything from iPos to the end, trimmed, and leaves iPos at the record length.
        /// </summary>
        public static string StrToken(string record, ref int iPos)
        {
            var s = record.Substring(iPos);

            iPos += s.Length;

            return s.Trim();
        }

        /// <summary>
        /// Reads lineCount consecutive fixed-length fields of lineLen characters each, every one
        /// trimmed. Zero returns null rather than an empty list, and a negative count makes the
        /// List constructor throw. Example: "ab  cd  " with lineCount 2 and lineLen 4 gives "ab",
        /// "cd" and moves iPos by 8.
        /// </summary>
        public static List<string> StrList(string record, int lineCount, int lineLen, ref int iPos)
        {
            if (lineCount == 0)
            {
                return null;
            }

            var l = new List<string>(lineCount);

            for (; lineCount > 0; lineCount--)
            {
                l.Add(StrToken(record, lineLen, ref iPos));
            }

            return l;
        }

        /// <summary>
        /// Zero lines returns null. The stop character between lines is stepped over; after the
        /// last line the position is left on the stop character, as with StrToken.
        /// </summary>
        public static List<string> StrList(string record, int lineCount, char stop, ref int iPos)
        {
            if (lineCount == 0)
            {
                return null;
            }

            var l = new List<string>(lineCount);

            for (; lineCount > 0; lineCount--)
            {
                l.Add(StrToken(record, stop, ref iPos));

                // The iPos bound check covers a token that ran to the record end; after that, any
                // remaining lines come back empty. Example: "a|b" with lineCount 3 gives "a", "b",
                // "" and ends with iPos 3.
                if (lineCount > 1 && iPos < record.Length && record[iPos] == stop)
                {
                    iPos++;
                }
            }

            return l;
        }

        /// <summary>
        /// Splits lines the same way as the stop overload, but each line's stop search begins
        /// minLineLen characters into that line, so a line may contain the stop character early on.
        /// A later line whose minimum reaches past the record end makes IndexOf throw.
        /// </summary>
        public static List<string> StrList(
            string record,
            int lineCount,
            int minLineLen,
            char stop,
            ref int iPos)
        {
            if (lineCount == 0)
            {
                return null;
            }

            var l = new List<string>(lineCount);

            for (; lineCount > 0; lineCount--)
            {
                l.Add(StrToken(record, minLineLen, stop, ref iPos));

                // As in the stop overload, only stop characters between lines are stepped over,
                // leaving the last one for the caller.
                if (lineCount > 1 && iPos < record.Length && record[iPos] == stop)
                {
                    iPos++;
                }
            }

            return l;
        }

        /// <summary>
        /// Positional overloads cut the token with the matching StrToken overload, so the text
        /// arrives trimmed, then defer to the string overload. iPos is advanced even when the value
        /// then fails to parse.
        /// </summary>
        public static bool BoolToken(string fieldName, string record, int len, ref int iPos)
        {
            return BoolToken(fieldName, StrToken(record, len, ref iPos));
        }

        public static bool BoolToken(string fieldName, string record, char stop, ref int iPos)
        {
            return BoolToken(fieldName, StrToken(record, stop, ref iPos));
        }

        public static bool BoolToken(string fieldName, string record, int minLen, char stop, ref int iPos)
        {
            return BoolToken(fieldName, StrToken(record, minLen, stop, ref iPos));
        }

        /// <summary>
        /// Accepts only the exact spellings listed, so "True", "yes" or an untrimmed " 1" throw,
        /// and so does null. The goto jumps over the throw for recognised values.
        /// </summary>
        public static bool BoolToken(string fieldName, string record)
        {
            var val = false;

            if (record != null)
            {
                switch (record)
                {
                    case "true":
                    case "TRUE":
                    case "t":
                    case "T":
                    case "1":
                        val = true;
                        goto OK;
                    case "false":
                    case "FALSE":
                    case "f":
                    case "F":
                    case "0":
                        val = false;
                        goto OK;
                }
            }

            throw
                new Exception(
                    $"Incorrect Format. Field '{fieldName}' is not a boolean value. Data: {record}");

            OK:
            return val;
        }

        /// <summary>
        /// Accepts the same spellings as BoolToken, but an unrecognised or null value yields Value
        /// false with an E1017 Error instead of throwing. Callers must check HasError before
        /// trusting a false.
        /// </summary>
        public static BoolResult BoolTokenR(string fieldName, string record)
        {
            var res = new BoolResult();

            res.Value = false;

            if (record != null)
            {
                switch (record)
                {
                    case "true":
                    case "TRUE":
                    case "t":
                    case "T":
                    case "1":
                        res.Value = true;
                        goto OK;
                    case "false":
                    case "FALSE":
                    case "f":
                    case "F":
                    case "0":
                        res.Value = false;
                        goto OK;
                }
            }

            res.Error = new Error(
                "E1017",
                $"Incorrect Format. Field '{fieldName}' is not a boolean value. Data: {record}",
                fieldName,
                record);

            OK:
            return res;
        }

        public static bool? OptBoolToken(string fieldName, string record, int len, ref int iPos)
        {
            return OptBoolToken(fieldName, StrToken(record, len, ref iPos));
        }

        public static bool? OptBoolToken(string fieldName, string record, char stop, ref int iPos)
        {
            return OptBoolToken(fieldName, StrToken(record, stop, ref iPos));
        }

        public static bool? OptBoolToken(string fieldName, string record, int minLen, char stop, ref int iPos)
        {
            return OptBoolToken(fieldName, StrToken(record, minLen, stop, ref iPos));
        }

        /// <summary>
        /// A token that IsNullOrWhiteSpace accepts means the field is absent and yields null.
        /// Anything else must be a valid boolean or BoolToken throws.
        /// </summary>
        public static bool? OptBoolToken(string fieldName, string record)
        {
            if (record.IsNullOrWhiteSpace())
            {
                return null;
            }

            return BoolToken(fieldName, record);
        }

        /// <summary>
        /// Returns null, not a BoolResult, for a blank value, so callers must null-check the result
        /// before reading HasError or Value.
        /// </summary>
        public static BoolResult OptBoolTokenR(string fieldName, string record)
        {
            if (record.IsNullOrWhiteSpace())
            {
                return null;
            }

            return BoolTokenR(fieldName, record);
        }

        /// <summary>
        /// Reads a fixed-length amount with an implied decimal point: the last centLen digits
        /// become the fraction. Example: "12345" with centLen 2 becomes "123.45" and parses to
        /// 123.45. A centLen of 0 or less parses the token as is. Any failure is rethrown as a
        /// format Exception, and iPos has already moved if the fixed-length cut succeeded.
        /// </summary>
        public static decimal DecTokenWithCents(
            string fieldName,
            string record,
            int len,
            ref int iPos,
            int centLen = 2)
        {
            try
            {
                var s = StrToken(record, len, ref iPos);

                if (centLen > 0)
                {
                    // The whole part is everything before the last centLen characters. A token of
                    // centLen characters or fewer fails, either in Substring or because int.Parse
                    // rejects an empty string. Leading zeros drop out, so "00123" gives whole 1
                    // and "1.23".
                    var whole = int.Parse(s.Substring(0, s.Length - centLen));

                    // Parsing "-0" as int loses the sign, so the minus is put back from the raw
                    // text when the whole part is zero. Example: "-050" gives whole 0, then
                    // "-0.50", parsing to -0.50. "-150" gives whole -1 and "-1.50".
                    s =
                        $"{(whole == 0 && s[0] == '-' ? "-" : "")}{whole}.{s.Substring(s.Length - centLen)}";
                }

                // Only the decimal separator is set; the other NumberFormatInfo properties keep
                // their invariant defaults, so this conversion does not follow the current
                // culture.
                var numberFormat = new NumberFormatInfo { NumberDecimalSeparator = "." };

                return Convert.ToDecimal(s, numberFormat);
            }
            catch
            {
                throw
                    new Exception(
                        $"Incorrect Format. Field '{fieldName}' is not a decimal value. Data: {record}");
            }
        }

        /// <summary>
        /// Handles cents the same way as DecTokenWithCents, but a failure produces an E1016 Error
        /// with Value 0 instead of an exception. iPos is advanced whenever the fixed-length cut
        /// succeeds, even if the amount then fails to parse.
        /// </summary>
        public static DecimalResult DecTokenWithCentsR(
            string fieldName,
            string record,
            int len,
            ref int iPos,
            int centLen = 2)
        {
            var res = new DecimalResult();

            try
            {
                var s = StrToken(record, len, ref iPos);

                if (centLen > 0)
                {
                    var whole = int.Parse(s.Substring(0, s.Length - centLen));

                    s =
                        $"{(whole == 0 && s[0] == '-' ? "-" : "")}{whole}.{s.Substring(s.Length - centLen)}";
                }

                var numberFormat = new NumberFormatInfo { NumberDecimalSeparator = "." };

                res.Value = Convert.ToDecimal(s, numberFormat);
            }
            catch
            {
                res.Error = new Error(
                    "E1016",
                    $"Field '{fieldName}' is not a decimal value. Data: {record}",
                    fieldName,
                    record);
            }

            return res;
        }

        public static decimal DecToken(string fieldName, string record, char decimalPoint, int len, ref int iPos)
        {
            return DecToken(fieldName, StrToken(record, len, ref iPos), decimalPoint);
        }

        public static decimal DecToken(string fieldName, string record, char decimalPoint, char stop, ref int iPos)
        {
            return DecToken(fieldName, StrToken(record, stop, ref iPos), decimalPoint);
        }

        public static decimal DecToken(
            string fieldName,
            string record,
            char decimalPoint,
            int minLen,
            char stop,
            ref int iPos)
        {
            return DecToken(fieldName, StrToken(record, minLen, stop, ref iPos), decimalPoint);
        }

        /// <summary>
        /// Parses with decimalPoint as the decimal separator and invariant defaults otherwise. With
        /// '.', "1234.5" reads as 1234.5. Malformed text is rethrown as a format Exception naming
        /// the field.
        /// </summary>
        public static decimal DecToken(string fieldName, string record, char decimalPoint)
        {
            try
            {
                var numberFormat = new NumberFormatInfo { NumberDecimalSeparator = decimalPoint.ToString() };

                return Convert.ToDecimal(record, numberFormat);
            }
            catch
            {
                throw
                    new Exception(
                        $"Incorrect Format. Field '{fieldName}' is not a decimal value. Data: {record}");
            }
        }

        public static DecimalResult DecTokenR(
            string fieldName,
            string record,
            char decimalPoint,
            int len,
            ref int iPos)
        {
            // The fixed-length cut runs first and moves iPos even if the decimal then fails, so
            // the caller can keep reading the following fields after an error.
            return DecTokenR(fieldName, StrToken(record, len, ref iPos), decimalPoint);
        }

        /// <summary>
        /// Takes '.' or ',' as decimal point (SWIFT amounts are written with ',', XML amounts with '.').
        /// </summary>
        public static DecimalResult DecTokenR(string fieldName, string record)
        {
            // Because every ',' becomes '.', the value must not carry ',' group separators. For
            // example, "1,000.50" turns into "1.000.50", which fails with E1016. A null record
            // passes through as null.
            return DecTokenR(fieldName, record?.Replace(',', '.'), '.');
        }

        /// <summary>
        /// On any conversion failure Value stays 0 and Error carries E1016 with the raw text. A
        /// null record is not an error, because Convert.ToDecimal returns 0 for null.
        /// </summary>
        public static DecimalResult DecTokenR(string fieldName, string record, char decimalPoint)
        {
            var res = new DecimalResult();

            try
            {
                var numberFormat = new NumberFormatInfo { NumberDecimalSeparator = decimalPoint.ToString() };

                res.Value = Convert.ToDecimal(record, numberFormat);
            }
            catch
            {
                res.Error = new Error(
                    "E1016",
                    $"Field '{fieldName}' is not a decimal value. Data: {record}",
                    fieldName,
                    record);
            }

            return res;
        }

        public static decimal? OptDecToken(
            string fieldName,
            string record,
            char decimalPoint,
            int len,
            ref int iPos)
        {
            return OptDecToken(fieldName, StrToken(record, len, ref iPos), decimalPoint);
        }

        public static decimal? OptDecToken(
            string fieldName,
            string record,
            char decimalPoint,
            char stop,
            ref int iPos)
        {
            return OptDecToken(fieldName, StrToken(record, stop, ref iPos), decimalPoint);
        }

        public static decimal? OptDecToken(
            string fieldName,
            string record,
            char decimalPoint,
            int minLen,
            char stop,
            ref int iPos)
        {
            return OptDecToken(fieldName, StrToken(record, minLen, stop, ref iPos), decimalPoint);
        }

        /// <summary>
        /// Blank text yields null. Otherwise the value must parse with decimalPoint as separator,
        /// or a format Exception is thrown.
        /// </summary>
        public static decimal? OptDecToken(string fieldName, string record, char decimalPoint)
        {
            try
            {
                if (record.IsNullOrWhiteSpace())
                {
                    return null;
                }

                var numberFormat = new NumberFormatInfo { NumberDecimalSeparator = decimalPoint.ToString() };

                return Convert.ToDecimal(record, numberFormat);
            }
            catch
            {
                throw
                    new Exception(
                        $"Incorrect Format. Field '{fieldName}' is not a decimal value. Data: {record}");
            }
        }

        /// <summary>
        /// Returns null rather than a DecimalResult for blank text, so callers must null-check
        /// before reading HasError. The default separator is '.'.
        /// </summary>
        public static DecimalResult OptDecTokenR(string fieldName, string record, char decimalPoint = '.')
        {
            var res = new DecimalResult();

            try
            {
                if (record.IsNullOrWhiteSpace())
                {
                    return null;
                }

                var numberFormat = new NumberFormatInfo { NumberDecimalSeparator = decimalPoint.ToString() };

                res.Value = Convert.ToDecimal(record, numberFormat);
            }
            catch
            {
                res.Error = new Error(
                    "E1016",
                    $"Field '{fieldName}' is not a decimal value. Data: {record}",
                    fieldName,
                    record);
            }

            return res;
        }

        public static double DoubleToken(string fieldName, string record, char decimalPoint, int len, ref int iPos)
        {
            return DoubleToken(fieldName, StrToken(record, len, ref iPos), decimalPoint);
        }

        public static double DoubleToken(string fieldName, string record, char decimalPoint, char stop, ref int iPos)
        {
            return DoubleToken(fieldName, StrToken(record, stop, ref iPos), decimalPoint);
        }

        public static double DoubleToken(
            string fieldName,
            string record,
            char decimalPoint,
            int minLen,
            char stop,
            ref int iPos)
        {
            return DoubleToken(fieldName, StrToken(record, minLen, stop, ref iPos), decimalPoint);
        }

        public static double DoubleToken(string fieldName, string record, char decimalPoint)
        {
            try
            {
                var numberFormat = new NumberFormatInfo { NumberDecimalSeparator = decimalPoint.ToString() };

                return Convert.ToDouble(record, numberFormat);
            }
            catch
            {
                throw
                    new Exception(
                        $"Incorrect Format. Field '{fieldName}' is not a floating point value. Data: {record}");
            }
        }

        public static short Int16Token(string fieldName, string record, int len, ref int iPos)
        {
            return Int16Token(fieldName, StrToken(record, len, ref iPos));
        }

        public static short Int16Token(string fieldName, string record, char stop, ref int iPos)
        {
            return Int16Token(fieldName, StrToken(record, stop, ref iPos));
        }

        public static short Int16Token(string fieldName, string record, int minLen, char stop, ref int iPos)
        {
            return Int16Token(fieldName, StrToken(record, minLen, stop, ref iPos));
        }

        /// <summary>
        /// Trims and converts using the current culture, so direct callers may pass padded text.
        /// Out-of-range values such as "40000" fail with an OverflowException, kept as the inner
        /// exception. A null record fails at Trim and is reported the same way.
        /// </summary>
        public static short Int16Token(string fieldName, string record)
        {
            try
            {
                return Convert.ToInt16(record.Trim());
            }
            catch (Exception exception)
            {
                throw
                    new Exception(
                        $"Invalid Format. Field '{fieldName}' should be a numeric value. Data: {record}",
                        exception);
            }
        }

        public static int Int32Token(string fieldName, string record, int len, ref int iPos)
        {
            return Int32Token(fieldName, StrToken(record, len, ref iPos));
        }

        public static int Int32Token(string fieldName, string record, char stop, ref int iPos)
        {
            return Int32Token(fieldName, StrToken(record, stop, ref iPos));
        }

        public static int Int32Token(string fieldName, string record, int minLen, char stop, ref int iPos)
        {
            return Int32Token(fieldName, StrToken(record, minLen, stop, ref iPos));
        }

        /// <summary>
        /// Works like Int16Token but for Int32. "2147483648" overflows and is rethrown with the
        /// original exception inside.
        /// </summary>
        public static int Int32Token(string fieldName, string record)
        {
            try
            {
                return Convert.ToInt32(record.Trim());
            }
            catch (Exception exception)
            {
                throw
                    new Exception(
                        $"Invalid Format. Field '{fieldName}' should be a numeric value. Data: {record}",
                        exception);
            }
        }

        public static IntResult Int32TokenR(string fieldName, string record, int len, ref int iPos)
        {
            return Int32TokenR(fieldName, StrToken(record, len, ref iPos));
        }

        /// <summary>
        /// Failures, including null, leave Value 0 and set an E1015 Error, so a 0 alone cannot tell
        /// a real zero from a failure; check HasError.
        /// </summary>
        public static IntResult Int32TokenR(string fieldName, string record)
        {
            var res = new IntResult();

            try
            {
                res.Value = Convert.ToInt32(record.Trim());
            }
            catch
            {
                res.Error = new Error(
                    "E1015",
                    $"Field '{fieldName}' should be a numeric value. Data: {record}",
                    fieldName,
                    record);
            }

            return res;
        }

        public static int? OptInt32Token(string fieldName, string record, int len, ref int iPos)
        {
            return OptInt32Token(fieldName, StrToken(record, len, ref iPos));
        }

        public static int? OptInt32Token(string fieldName, string record, char stop, ref int iPos)
        {
            return OptInt32Token(fieldName, StrToken(record, stop, ref iPos));
        }

        public static int? OptInt32Token(string fieldName, string record, int minLen, char stop, ref int iPos)
        {
            return OptInt32Token(fieldName, StrToken(record, minLen, stop, ref iPos));
        }

        public static int? OptInt32Token(string fieldName, string record)
        {
            try
            {
                // Trim runs before the blank check, so a null record throws and is reported as a
                // format Exception, while an empty or all-space token yields null.
                var s = record.Trim();

                if (string.IsNullOrEmpty(s))
                {
                    return null;
                }

                return Convert.ToInt32(s);
            }
            catch (Exception exception)
            {
                throw
                    new Exception(
                        $"Invalid Format. Field '{fieldName}' should be a numeric value. Data: {record}",
                        exception);
            }
        }

        public static IntResult OptInt32TokenR(string fieldName, string record)
        {
            var res = new IntResult();

            try
            {
                // Blank text returns null, not an IntResult. A null record makes Trim throw, which
                // is caught and reported as E1015.
                var s = record.Trim();

                if (string.IsNullOrEmpty(s))
                {
                    return null;
                }

                res.Value = Convert.ToInt32(s);
            }
            catch (Exception)
            {
                res.Error = new Error(
                    "E1015",
                    $"Field '{fieldName}' should be a numeric value. Data: {record}",
                    fieldName,
                    record);
            }

            return res;
        }

        public static ushort UInt16Token(string fieldName, string record, int len, ref int iPos)
        {
            return UInt16Token(fieldName, StrToken(record, len, ref iPos));
        }

        public static ushort UInt16Token(string fieldName, string record, char stop, ref int iPos)
        {
            return UInt16Token(fieldName, StrToken(record, stop, ref iPos));
        }

        public static ushort UInt16Token(string fieldName, string record, int minLen, char stop, ref int iPos)
        {
            return UInt16Token(fieldName, StrToken(record, minLen, stop, ref iPos));
        }

        /// <summary>
        /// Negative text such as "-1" is out of range for ushort and is rethrown as a format
        /// Exception; the upper limit is 65535.
        /// </summary>
        public static ushort UInt16Token(string fieldName, string record)
        {
            try
            {
                return Convert.ToUInt16(record.Trim());
            }
            catch (Exception exception)
            {
                throw
                    new Exception(
                        $"Invalid Format. Field '{fieldName}' should be a numeric value. Data: {record}",
                        exception);
            }
        }

        public static uint UInt32Token(string fieldName, string record, int len, ref int iPos)
        {
            return UInt32Token(fieldName, StrToken(record, len, ref iPos));
        }

        public static uint UInt32Token(string fieldName, string record, char stop, ref int iPos)
        {
            return UInt32Token(fieldName, StrToken(record, stop, ref iPos));
        }

        public static uint UInt32Token(string fieldName, string record, int minLen, char stop, ref int iPos)
        {
            return UInt32Token(fieldName, StrToken(record, minLen, stop, ref iPos));
        }

        /// <summary>
        /// Accepts 0 to 4294967295. Sign or overflow failures are wrapped with the original
        /// exception as inner.
        /// </summary>
        public static uint UInt32Token(string fieldName, string record)
        {
            try
            {
                return Convert.ToUInt32(record.Trim());
            }
            catch (Exception exception)
            {
                throw
                    new Exception(
                        $"Invalid Format. Field '{fieldName}' should be a numeric value. Data: {record}",
                        exception);
            }
        }

        public static uint? OptUInt32Token(string fieldName, string record, int len, ref int iPos)
        {
            return OptUInt32Token(fieldName, StrToken(record, len, ref iPos));
        }

        public static uint? OptUInt32Token(string fieldName, string record, char stop, ref int iPos)
        {
            return OptUInt32Token(fieldName, StrToken(record, stop, ref iPos));
        }

        public static uint? OptUInt32Token(string fieldName, string record, int minLen, char stop, ref int iPos)
        {
            return OptUInt32Token(fieldName, StrToken(record, minLen, stop, ref iPos));
        }

        /// <summary>
        /// Handles blank and null like OptInt32Token, with the unsigned range of UInt32Token.
        /// </summary>
        public static uint? OptUInt32Token(string fieldName, string record)
        {
            try
            {
                var s = record.Trim();

                if (string.IsNullOrEmpty(s))
                {
                    return null;
                }

                return Convert.ToUInt32(s);
            }
            catch (Exception exception)
            {
                throw
                    new Exception(
                        $"Invalid Format. Field '{fieldName}' should be a numeric value. Data: {record}",
                        exception);
            }
        }

        public static DateTime DateTimeToken(string fieldName, string record, string formatStr, int len, ref int iPos)
        {
            return DateTimeToken(fieldName, StrToken(record, len, ref iPos), formatStr);
        }

        public static DateTime DateTimeToken(string fieldName, string record, string formatStr, char stop, ref int iPos)
        {
            return DateTimeToken(fieldName, StrToken(record, stop, ref iPos), formatStr);
        }

        public static DateTime DateTimeToken(
            string fieldName,
            string record,
            string formatStr,
            int minLen,
            char stop,
            ref int iPos)
        {
            return DateTimeToken(fieldName, StrToken(record, minLen, stop, ref iPos), formatStr);
        }

        /// <summary>
        /// ParseExact needs the token to match formatStr exactly. It uses the current culture for
        /// month names and for the '/' and ':' separators, so the same text can parse differently
        /// under another thread culture.
        /// </summary>
        public static DateTime DateTimeToken(string fieldName, string record, string formatStr)
        {
            try
            {
                return DateTime.ParseExact(record, formatStr, CultureInfo.CurrentCulture);
            }
            catch (Exception exception)
            {
                throw
                    new Exception(
                        $"Incorrect Format. Field '{fieldName}' is not a datetime value (Format: {formatStr}). Data: {record}",
                        exception);
            }
        }

        public static DateTimeResult DateTimeTokenR(
            string fieldName,
            string record,
            string formatStr,
            int len,
            ref int iPos)
        {
            return DateTimeTokenR(fieldName, StrToken(record, len, ref iPos), formatStr);
        }

        /// <summary>
        /// A failure leaves Value at the DateTime default and sets E1013, with formatStr in the
        /// message.
        /// </summary>
        public static DateTimeResult DateTimeTokenR(string fieldName, string record, string formatStr)
        {
            var res = new DateTimeResult();

            try
            {
                res.Value = DateTime.ParseExact(record, formatStr, CultureInfo.CurrentCulture);
            }
            catch
            {
                res.Error = new Error(
                    "E1013",
                    $"Field '{fieldName}' is not a datetime value (Format: {formatStr}). Data: {record}",
                    fieldName,
                    record);
            }

            return res;
        }

        /// <summary>
        /// Without a format, Convert.ToDateTime parses by the current culture and cannot take hour
        /// 24. An end-of-day "24:00:00" is therefore moved to "23:59:59" of the same day, one
        /// second earlier than written, rather than to midnight of the next day.
        /// </summary>
        public static DateTime DateTimeToken(string fieldName, string record)
        {
            try
            {
                if (!record.IsNullOrWhiteSpace())
                {
                    record = record.Replace("24:00:00", "23:59:59");
                }

                return Convert.ToDateTime(record);
            }
            catch (Exception exception)
            {
                throw
                    new Exception(
                        $"Incorrect Format. Field '{fieldName}' is not a datetime value. Data: {record}",
                        exception);
            }
        }

        /// <summary>
        /// Applies the same 24:00:00 adjustment and culture as DateTimeToken. A failure sets E1013
        /// and leaves Value at its default.
        /// </summary>
        public static DateTimeResult DateTimeTokenR(string fieldName, string record)
        {
            var res = new DateTimeResult();

            try
            {
                if (!record.IsNullOrWhiteSpace())
                {
                    record = record.Replace("24:00:00", "23:59:59");
                }

                res.Value = Convert.ToDateTime(record);
            }
            catch
            {
                res.Error = new Error(
                    "E1013",
                    $"Field '{fieldName}' is not a datetime value. Data: {record}",
                    fieldName,
                    record);
            }

            return res;
        }

        /// <summary>
        /// Blank text yields null; the 24:00:00 adjustment is applied only to non-blank values.
        /// </summary>
        public static DateTime? OptDateTimeToken(string fieldName, string record)
        {
            try
            {
                if (record.IsNullOrWhiteSpace())
                {
                    return null;
                }

                record = record.Replace("24:00:00", "23:59:59");

                return Convert.ToDateTime(record);
            }
            catch (Exception exception)
            {
                throw
                    new Exception(
                        $"Incorrect Format. Field '{fieldName}' is not a datetime value. Data: {record}",
                        exception);
            }
        }

        /// <summary>
        /// Returns null, not a DateTimeResult, for blank text, so callers must null-check before
        /// reading HasError.
        /// </summary>
        public static DateTimeResult OptDateTimeTokenR(string fieldName, string record)
        {
            var res = new DateTimeResult();

            try
            {
                if (record.IsNullOrWhiteSpace())
                {
                    return null;
                }

                record = record.Replace("24:00:00", "23:59:59");

                res.Value = Convert.ToDateTime(record);
            }
            catch (Exception)
            {
                res.Error = new Error(
                    "E1013",
                    $"Field '{fieldName}' is not a datetime value. Data: {record}",
                    fieldName,
                    record);
            }

            return res;
        }

        /// <summary>
        /// After trimming, decodes pairs of hex digits in either case into bytes. Example: "1aF0"
        /// gives 0x1A then 0xF0. An empty string yields an empty array without error. An odd
        /// length, a non-hex character or a null record gives E1014.
        /// </summary>
        public static ByteArrayResult HexStringTokenR(string fieldName, string record)
        {
            var res = new ByteArrayResult();

            try
            {
                var s = record.Trim();

                // Odd length is rejected before allocating, since the last digit could never
                // complete a byte.
                if (s.Length % 2 != 0)
                {
                    res.Error = new Error(
                        "E1014",
                        $"Invalid Format. Field '{fieldName}' should be a hexadecimal string. Data: {record}",
                        fieldName,
                        record);

                    return res;
                }

                // Half the digit count gives the byte count, for example 4 digits give 2 bytes.
                res.Value = new byte[s.Length >> 1];

                var i = 0;
                var shift = true;
                byte b = 0;

                foreach (var c in s)
                {
                    switch (c)
                    {
                        case '0':
                            // ORing 0 leaves b unchanged; the case exists so '0' counts as a digit
                            // instead of reaching default.
                            b |= 0;
                            break;
                        case '1':
                            b |= 1;
                            break;
                        case '2':
                            b |= 2;
                            break;
                        case '3':
                            b |= 3;
                            break;
                        case '4':
                            b |= 4;
                            break;
                        case '5':
                            b |= 5;
                            break;
                        case '6':
                            b |= 6;
                            break;
                        case '7':
                            b |= 7;
                            break;
                        case '8':
                            b |= 8;
                            break;
                        case '9':
                            b |= 9;
                            break;
                        case 'A':
                        case 'a':
                            b |= 10;
                            break;
                        case 'B':
                        case 'b':
                            b |= 11;
                            break;
                        case 'C':
                        case 'c':
                            b |= 12;
                            break;
                        case 'D':
                        case 'd':
                            b |= 13;
                            break;
                        case 'E':
                        case 'e':
                            b |= 14;
                            break;
                        case 'F':
                        case 'f':
                            b |= 15;
                            break;
                        // On a bad character the result keeps the partly filled Value alongside
                        // the Error, so callers must test HasError rather than Value for null.
                        default:
                            res.Error = new Error(
                                "E1014",
                                $"Invalid Format. Field '{fieldName}' should be a hexadecimal string. Data: {record}",
                                fieldName,
                                record);

                            return res;
                    }

                    // shift alternates per character. While true, b holds the high digit and moves
                    // up four bits. While false, the low digit has been ORed in, so b is stored at
                    // i and reset for the next pair.
                    if (shift)
                    {
                        b <<= 4;
                        shift = false;
                    }
                    else
                    {
                        res.Value[i] = b;

                        b = 0;
                        i++;
                        shift = true;
                    }
                }
            }
            catch (Exception)
            {
                // This catch covers a null record, whose Trim throws before any decoding starts.
                res.Error = new Error(
                    "E1014",
                    $"Invalid Format. Field '{fieldName}' should be a hexadecimal string. Data: {record}",
                    fieldName,
                    record);
            }

            return res;
        }
    }
}
