/*
 * Corrects value dates in DTA payment text for payments the bank has reported as wrong.
 * DoCorrection finds each payment's record by its "\r\n01" start and its reference, records the
 * old date as a public holiday in the HolidayCalendar, and then replaces that date with the
 * calendar's new date. The first of these two steps must run before the second so the calendar
 * knows to skip the old date. If any reported payment cannot be found, an empty string is returned
 * and no corrected text is given back.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.MiroTroBanking;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;


using System.Runtime.ExceptionServices;

using Sellaza.Welletro.Valnerel.CommModule.Common.Util;


using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;

using Sellaza.Welletro.Valnerel.CommModule.Common.IO;



using System.Globalization;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.MiroTroBanking.SessionTypes
{
	public class DtaChecker
	{
        private IValnerelLogManager _valnerelLogger;
        private LogType _logType;

        public DtaChecker(IValnerelLogManager valnerelLogger, LogType logType)
        {
            _valnerelLogger = valnerelLogger;
            _logType = logType;
        }

        public async Task<string> DoCorrection(HolidayCalendar calendar, string dtaContent, List<ErrPaym> errors)
        {
            // Record starts are taken from the unchanged input. Records are searched in
            // dtaContent, while the edits build up in newText.
            List<int> indexes = AllIndexesOf(dtaContent, "\r\n01");
            string newText = dtaContent;
            foreach (var paym in errors)
            {
                int selectedRowIndx = 0;
                int searchIdx = -1;
                foreach (var varIdx in indexes)
                {
                    // The +2 skips the "\r\n", so selectedRowIndx points at the "01" of the
                    // record.
                    selectedRowIndx = varIdx + 2;
                    // Looks for the payment reference only within the 16 characters starting at
                    // offset 53 of the record. Each record must reach offset 69, or IndexOf
                    // throws.
                    searchIdx = dtaContent.IndexOf(paym.PaymExtlRefNr, selectedRowIndx + 53, 16, StringComparison.Ordinal);
                    if (searchIdx != -1)
                        break;
                }
                // if we don't find it that means current banking/xls prefix is wrongly handle and we should change it. 
                if (searchIdx == -1)
                    return string.Empty;

                // The old date is read from the unchanged dtaContent and marked as a holiday
                // before ReplaceValuta asks the calendar for a new date.
                ExtractWrongValuta(calendar, selectedRowIndx, dtaContent);
                newText = await ReplaceValuta(calendar, selectedRowIndx, newText, paym);
            }
            return newText;
        }
        /// <summary>
        /// Returns overlapping matches, because the search goes on one character past each hit.
        /// Example: "aaa" with "aa" gives [0, 1]. A null, empty or whitespace-only argument throws
        /// ArgumentException.
        /// </summary>
        public static List<int> AllIndexesOf(string str, string substr)
        {
            if (string.IsNullOrWhiteSpace(str) || string.IsNullOrWhiteSpace(substr))
            {
                throw new ArgumentException("String or substring is not specified.");
            }
            List<int> indexes = new List<int>();
            int index = 0;
            while ((index = str.IndexOf(substr, index, StringComparison.Ordinal)) != -1)
            {
                indexes.Add(index++);
            }
            return indexes;
        }
        private Task<string> ReplaceValuta(HolidayCalendar calendar, int selectedRowIndx, string dtaContent, ErrPaym err)
        {
            // The three-digit code at offset 48 picks the value date column. For codes 828, 829
            // and 831, or when parsing fails, nothing is replaced and the content is returned
            // unchanged.
            string swiftPmtCode = dtaContent.Substring(selectedRowIndx + 48, 3);
            int swiftCode = 0;
            int.TryParse(swiftPmtCode, out swiftCode);

            int startValutaIndx = 0;
            switch (swiftCode)
            {
                case 826:
                case 827:
                    startValutaIndx = selectedRowIndx + 2;
                    break;
                case 830:
                case 832:
                case 836:
                    startValutaIndx = selectedRowIndx + 93;
                    break;
                case 837:
                    startValutaIndx = selectedRowIndx + 103;
                    break;
                case 829:
                    break;
                case 828:
                    break;
                case 831:
                    break;
            }

            if (startValutaIndx == 0)
                return Task.FromResult(dtaContent);

            // The date is 6 characters in yyMMdd form. Example: for a record at 100 with code 830,
            // the code is at 148 to 150 and the date at 193 to 198.
            string dateInFile = dtaContent.Substring(startValutaIndx, 6);
            string neVal = calendar.GetNewDate(dateInFile);
            // Works synchronously and returns a completed task. The 6-character date is swapped
            // for whatever GetNewDate gives.
            return Task.FromResult(dtaContent.Remove(startValutaIndx, 6).Insert(startValutaIndx, neVal));
            
        }
        // extract last b01 where an error is trigered
        private void ExtractWrongValuta(HolidayCalendar calendar, int selectedRowIndx, string dtaContent)
        {
            // Uses the same code-to-offset table as ReplaceValuta, so both methods read the same
            // date position.
            string swiftPmtCode = dtaContent.Substring(selectedRowIndx + 48, 3);
            int swiftCode = 0;
            int.TryParse(swiftPmtCode, out swiftCode);

            int startValutaIndx = 0;
            switch (swiftCode)
            {
                case 826:
                case 827:
                    startValutaIndx = selectedRowIndx + 2;
                    break;
                case 830:
                case 832:
                case 836:
                    startValutaIndx = selectedRowIndx + 93;
                    break;
                case 837:
                    startValutaIndx = selectedRowIndx + 103;
                    break;
                case 829:
                    break;
                case 828:
                    break;
                case 831:
                    break;
            }

            if (startValutaIndx == 0)
                return;

            string dateInFile = dtaContent.Substring(startValutaIndx, 6);
            // A date that is not valid yyMMdd throws FormatException, and the exception goes up
            // through DoCorrection.
            DateTime dt = DateTime.ParseExact(dateInFile, "yyMMdd", CultureInfo.InvariantCulture);
            calendar.AddPublicHoliday(dt);
        }
	}
}
