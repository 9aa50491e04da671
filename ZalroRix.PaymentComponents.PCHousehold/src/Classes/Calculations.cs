/*
 * Helpers for the household views. They scale a budget for one period up to a year, colour the
 * negative cells and the current or future month cells of an ObjectListView row, and turn a
 * planned transaction's period number into a label and its next due date as text. The methods are
 * static and share no state.
 */
using System;
using System.Linq;
using ZalroRix.PaymentComponents.PCHousehold.Controls;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalUserData.Extensions;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.NavigationPane;
using System.Collections.Generic;
using ZalroRix.Shared.GUI;
using ZalroRix.Shared.Core;


namespace ZalroRix.PaymentComponents.PCHousehold.Classes
{
    public class Calculations
    {

        
        /// <summary>
        /// Returns zero when either argument is null, and also for a period number outside 0 to 9,
        /// because value keeps its default. Otherwise the budget is multiplied by the factor for
        /// the period, and periods 0 and 1 both leave it unchanged. Example: a budget of 250 with
        /// period 6 gives 250 × 12 = 3000, and with period 9 it gives 91250.
        /// </summary>
        public static decimal CalcAnnualBudget(decimal? budget, int? periodeArt, bool formatString)
        {
            if (!budget.HasValue || !periodeArt.HasValue)
            {
                return decimal.Zero;
            }
            decimal value = default(decimal);
            if (periodeArt.HasValue)
            {
                switch (periodeArt.GetValueOrDefault())
                {
                    case 0:
                    case 1:
                        value = budget.Value;
                        break;
                    case 2:
                        value = budget.Value * 2m;
                        break;
                    case 3:
                        value = budget.Value * 3m;
                        break;
                    case 4:
                        value = budget.Value * 4m;
                        break;
                    case 5:
                        value = budget.Value * 6m;
                        break;
                    case 6:
                        value = budget.Value * 12m;
                        break;
                    case 7:
                        value = budget.Value * 28m;
                        break;
                    case 8:
                        value = budget.Value * 52m;
                        break;
                    case 9:
                        value = budget.Value * 365m;
                        break;
                }
            }

            return value;
        }

        /// <summary>
        /// Calls the overload below with no first month, so only the colouring of negative values
        /// applies.
        /// </summary>
        public static void SetFontForNegativeItem(ObjectListView olv, OLVListItem olvi, OLVColumn item)
        {
            SetFontForNegativeItem(olv, olvi, item, default(DateTime?));
           
        }  
        /// <summary>
        /// Works on the cell at the column's DisplayIndex, so the display order must match the
        /// sub-item order. An index outside the row's sub-items leaves the row untouched.
        /// </summary>
        public static void SetFontForNegativeItem(ObjectListView olv, OLVListItem olvi, OLVColumn item, DateTime? dtFirstMonth)
        {

            int index = item.DisplayIndex;
            if (index < 0)
            {
                 return;
            }
            if (index >= olvi.SubItems.Count)
            {
                return;
            }

            string val = olvi.SubItems[index].Text;
            decimal x = 0;
            System.Drawing.FontStyle fStyle;
            // The text is parsed with the current culture. Text that is not a number skips the red
            // colouring but still reaches the month check.
            if (decimal.TryParse(val, out x))
            {
                if (x < 0)
                {
                    olvi.SubItems[index].ForeColor = System.Drawing.Color.Red;
                    fStyle = System.Drawing.FontStyle.Regular;
                    olvi.SubItems[index].Font = new System.Drawing.Font(olvi.SubItems[index].Font, fStyle);                    
                }
            }
            if (dtFirstMonth == null)
            {
                return;
            }
            // Display index 2 maps to dtFirstMonth itself, and each later column adds one month.
            // Example: if the first month is March, DisplayIndex 5 gives June, and the cell gets
            // the alternate background while today is in June or earlier.
            DateTime itemDate = dtFirstMonth.Value.AddMonths(item.DisplayIndex - 2);
            var mydate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            if (mydate <= itemDate)
            {
                olvi.SubItems[index].BackColor = ((NavigateBar)UserContext.Instance.NavigateBar).NavigateBarColorTable.AlternateData;
            }
        }

        public static string GetPeriodeText(VWPlannedTransaction row)
        {
            var periodeId = row.Periode.GetSafeInt();
            switch (periodeId)
            {
                case 0: return Strings.String30;
                case 1: return Strings.String31;
                case 2: return Strings.String32;
                case 3: return Strings.String33;
                case 4: return Strings.String34;
                case 5: return Strings.String35;
                case 6: return Strings.String36;
                case 7: return Strings.String37;
                case 8: return Strings.String38;
                default: return Strings.String39;

            }

        }

        /// <summary>
        /// A DateTime.MinValue result gives an empty string. Any other date is shown in the current
        /// culture's short date form.
        /// </summary>
        public static string GetNextTimeText(VWPlannedTransaction row)
        {
            var periodeId = row.Periode.GetSafeInt();
            var firstEvent = row.FirstEvent;
            var nextEvent = PlannedTransaction.CalcNextEvent(periodeId, firstEvent, System.DateTime.Today); ;
            if (nextEvent != System.DateTime.MinValue)
            {
                return nextEvent.ToShortDateString();
            }
            return string.Empty;

        }

        


        
    }
}
