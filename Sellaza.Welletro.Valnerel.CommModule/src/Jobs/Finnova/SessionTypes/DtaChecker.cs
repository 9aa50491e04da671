using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Finnova;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Finnova.SessionTypes
{
    /// <summary>
    /// Rewrites value dates in a payment file the bank rejected, treating each rejected date as a
    /// holiday and moving it to the next date the calendar allows.
    /// </summary>
    public class DtaChecker
    {
        private IValnerelLogManager _valnerelLogger;
        private LogType _logType;

        public DtaChecker(IValnerelLogManager valnerelLogger, LogType logType)
        {
            _valnerelLogger = valnerelLogger;
            _logType = logType;
        }

        /// <summary>
        /// Returns an empty string as soon as one error's reference is not found in any record,
        /// discarding corrections already made for earlier errors.
        /// </summary>
        public async Task<string> DoCorrection(
            HolidayCalendar calendar,
            string dtaContent,
            List<ErrPaym> errors)
        {
            /* Find all true dta chunk  row indexes */
            List<int> allIndexes = AllIndexesOf(dtaContent, "\r\n01");
            // Offsets are searched in the original content and applied to the copy, so every
            // replacement must keep the record length (six characters out, six in) or later
            // offsets would drift.
            string dtaCorrectedContent = dtaContent;

            /* Process errors one after other*/
            foreach (ErrPaym er in errors)
            {
                int selectedRowIndx = 0;
                int exactRowIndx = -1;

                /* Find specified error's end to end field.
                 * It is between payment and pid dta segments */
                foreach (int indx in allIndexes)
                {
                    // Skips the CR LF so the offset points at the record's leading "01"; every
                    // field offset below is relative to this position.
                    selectedRowIndx = indx + 2;

                    // Looks for the end-to-end reference only in a 16-character window starting 53
                    // characters into the record, so a reference that appears elsewhere in the
                    // file never counts as a match.
                    exactRowIndx = dtaContent.IndexOf(
                        er.PaymExtlRefNr,
                        selectedRowIndx + 53,
                        16,
                        StringComparison.Ordinal);

                    // The first record whose window holds the reference wins; after the loop,
                    // selectedRowIndx is the last record tried, which is only meaningful when a
                    // match was found.
                    if (exactRowIndx != -1)
                        break;
                }

                if (exactRowIndx == -1)
                    return String.Empty;

                /* extract date to the calendar via reaction to error */
                ExtractWrongValuta(calendar, selectedRowIndx, dtaContent);

                dtaCorrectedContent =
                    await ReplaceValuta(calendar, selectedRowIndx, dtaCorrectedContent, er);
            }

            return dtaCorrectedContent;
        }

        /// <summary>
        /// Returns every start offset of substr, overlapping matches included, because the search
        /// resumes one character past each hit; for example "aaa" with "aa" gives 0 and 1.
        /// </summary>
        public static List<int> AllIndexesOf(string str, string substr)
        {
            // Empty or whitespace-only input throws instead of returning an empty list.
            if (String.IsNullOrWhiteSpace(str) || String.IsNullOrWhiteSpace(substr))
            {
                throw new ArgumentException("String or substring is not specified.");
            }

            List<int> indexes = new List<int>();

            for (int index = 0; ; )
            {
                index = str.IndexOf(substr, index, StringComparison.Ordinal);

                if (index == -1)
                {
                    break;
                }
                indexes.Add(index++);
            }

            return indexes;
        }

        /// <summary>
        /// Returns the content unchanged for record types whose date it does not move, so
        /// corrections already made are kept.
        /// </summary>
        private Task<string> ReplaceValuta(
            HolidayCalendar calendar,
            int selectedRowIndx,
            string dtaContent,
            ErrPaym err)
        {
            /* desired Betragsart segment check */
            string pmtSttusText = dtaContent.Substring(selectedRowIndx + 48, 3);
            int pmtSttusRs = 0;

            // A non-numeric type code parses as 0 and falls through to the unchanged-content path.
            int.TryParse(pmtSttusText, out pmtSttusRs);

            int wValValuta = 0;

            switch (pmtSttusRs)
            {
                /* postings wiht wrong valuta */
                case 826: /* Wiederholte Ueberweisung */
                case 827: /* Daueraufrtr wiederh */
                    /* Ausf??hrungsdatum */
                    wValValuta = 2;
                    break;
                case 830: /* Nicht-Avis-Sammler */
                case 832: /* Avis-Empf??nger-Sammler */
                case 836: /* Blanko */
                    wValValuta = 93;
                    break;
                case 837: /* QR NA ZG */
                    wValValuta = 103;
                    break;
                case 828: /* Dauerauftrag */
                case 829: /* ESR NR */
                    /* get erfassung 000826/0019/170412 yyMMdd */
                    /* Valuta */
                case 831: /* Gutschrift */
                    /* Valuta */                    
                    break;
            }

            // Codes 828, 829 and 831, and any unknown code, keep offset 0, so no date is changed.
            if (wValValuta == 0) return Task.FromResult(dtaContent);

            // Dates are six characters in yyMMdd form at a fixed offset: 2 for 826/827, 93 for
            // 830/832/836, 103 for 837.
            string oldValuta = dtaContent.Substring(selectedRowIndx + wValValuta, 6);

            /* extract new valuta */
            string newValuta = calendar.GetNewDate(oldValuta);

            /* insert new valuta into the dta content */
            return Task.FromResult<string>(dtaContent
                .Remove(selectedRowIndx + wValValuta, 6)
                .Insert(selectedRowIndx + wValValuta, newValuta));
        }

        /// <summary>
        /// Uses the same type-code-to-offset table as ReplaceValuta; the two switches must be
        /// changed together.
        /// </summary>
        private void ExtractWrongValuta(HolidayCalendar calendar, int selectedRowIndx, string dtaContent)
        {
            /* desired Betragsart segment check */
            string pmtSttusText = dtaContent.Substring(selectedRowIndx + 48, 3);
            int pmtSttusRs = 0;

            int.TryParse(pmtSttusText, out pmtSttusRs);

            int wValValuta = 0;

            switch (pmtSttusRs)
            {
                /* postings wiht wrong valuta */
                case 826: /* Wiederholte Ueberweisung */
                case 827: /* Daueraufrtr wiederh */
                    /* Ausf??hrungsdatum */
                    wValValuta = 2;
                    break;
                case 830: /* Nicht-Avis-Sammler */
                case 832: /* Avis-Empf??nger-Sammler */
                case 836: /* Blanko */
                    wValValuta = 93;
                    break;
                case 837: /* QR NA ZG */
                    wValValuta = 103;
                    break;
                case 828: /* Dauerauftrag */
                case 829: /* ESR NR */
                    /* get erfassung 000826/0019/170412 yyMMdd */
                    /* Valuta */
                case 831: /* Gutschrift */
                    /* Valuta */
                    break;
            }

            if (wValValuta == 0) return;

            string oldValuta = dtaContent.Substring(selectedRowIndx + wValValuta, 6);

            // Throws FormatException when the six characters are not a valid yyMMdd date.
            DateTime wrongValuta = DateTime.ParseExact(
                oldValuta,
                "yyMMdd",
                CultureInfo.InvariantCulture);

            calendar.AddPublicHoliday(wrongValuta);
        }
    }
}
