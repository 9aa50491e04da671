/*
 * Converts Fibu booking data between WinFibuData objects and JSON text, and opens the WinFibu
 * booking dialog for a payment. The JSON helpers let booking data be stored as a string on a
 * standing order. The standing-order overload of ReadFibuData parses that string back. The payment
 * overload reads an existing booking through WinFibu and returns it as JSON. EnableFibuUpdate and
 * NeedsFibuUpdate decide whether booking updates apply, using the standing order's own flag or
 * else global settings. All members are static and share no state.
 */
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.PayMaker32Interface;
using System;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using ZalroRix.Shared.Core;

namespace ZalroRix.PaymentComponents.PCPayments.Managers
{
    public static class WinFibuDataManager
    {
        /// <summary>
        /// Returns null for a null object instead of serializing it, so callers can pass an unset
        /// value straight through.
        /// </summary>
        public static string ToJson(this WinFibuData fibuData)
        {
            if (fibuData != null)
            {
                var serializer = new JavaScriptSerializer();
                return serializer.Serialize(fibuData);
            }
            return null;
        }

        /// <summary>
        /// Blank input and any parse failure both yield null. The empty catch swallows every
        /// exception from Deserialize, so malformed stored JSON never reaches the caller as an
        /// exception.
        /// </summary>
        public static WinFibuData ToWinFibuData(this string json)
        {
            if (!string.IsNullOrWhiteSpace(json))
            {
                try
                {
                    var serializer = new JavaScriptSerializer();
                    return serializer.Deserialize<WinFibuData>(json);
                }
                catch { }
            }
            return null;
        }
        /// <summary>
        /// Öffnet den Fibu-Dialog, und liest bei Bestätigung die WinFibu-Daten.
        /// </summary>
        /// <param name="fibudata">WinFibu-Daten die überprüft bzw. ergänzt werden sollen</param>
        /// <param name="parent">Parent Windows Form</param>
        /// <param name="currency">Währung</param>
        /// <param name="amount">Zahlungsbetrag</param>
        /// <param name="paymentDueDate">Fälligkeitsdatum</param>
        /// <param name="winFibuDefaultText">Standard-Buchungstext</param>
        /// <param name="winFibuPeriodeId">FB-Periode</param>
        public static void OpenFibuDialog(ref WinFibuData fibudata, Form parent, string currency, double amount, DateTime paymentDueDate, string winFibuDefaultText, int winFibuPeriodeId)
        {
            // Only the exact code "CHF" counts as possible. Any other currency, including null,
            // shows a warning but still opens the dialog, with the negated flag passed to
            // WFBookingDlg.
            bool winFibuPossible = currency == "CHF";
            if (!winFibuPossible)
            {
                MessageBox.Show(Strings.String171, null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            fibudata.dTotalBetrag = amount;
            // When the second amount slot is zero, the whole amount goes into the first slot. For
            // example, amount 250 with dBetrag[1] equal to 0 sets dBetrag[0] to 250, while an
            // existing split is kept.
            if (fibudata.dBetrag[1] == 0) { fibudata.dBetrag[0] = amount; }

            // The defaults are set before the dialog opens. The due date is passed as text with a
            // two-digit day, a two-digit month and a four-digit year, separated by dots.
            WinFibu.WFSetDefaultBookingDate(ref fibudata, paymentDueDate.ToString("dd.MM.yyyy"));
            WinFibu.WFSetDefaultBookingText(ref fibudata, winFibuDefaultText);
            WinFibu.WFBookingDlg(ref fibudata, parent, !winFibuPossible, winFibuPeriodeId);
        }
        /// <summary>
        /// Gibt an ob der neu Fibu-Buchungsvorgang bei Änderungen erfolgen muss
        /// </summary>
        /// <param name="standingOrderId">Dauerauftrag-ID</param>
        public static bool EnableFibuUpdate(Guid standingOrderId)
        {
            // A found standing order's UpdateFibu value decides the result, and an unset value
            // means false rather than falling back to the setting. Only an empty id or a standing
            // order that is not found falls back to the global booking mode.
            if (standingOrderId != Guid.Empty)
            {
                var standingOrder = StandingOrder.Get(standingOrderId);
                if (standingOrder != null)
                {
                    if (standingOrder.UpdateFibu.HasValue)
                    {
                        return (bool)standingOrder.UpdateFibu;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return Settings.GetFibuBookingMode() == ZalroRix.Shared.Core.Defaults.FibuBookingMode.OnPaymentGeneration;
        }
        /// <summary>
        /// Nachführung und Update für den neuen Fibu-Buchungsvorgang erfolgen kann
        /// </summary>
        /// <param name="standingOrderId">Dauerauftrag-ID</param>
        public static bool NeedsFibuUpdate(Guid standingOrderId)
        {
            if (standingOrderId != Guid.Empty)
            {
                var standingOrder = StandingOrder.Get(standingOrderId);
                if (standingOrder != null)
                {
                    if (standingOrder.UpdateFibu.HasValue)
                    {
                        return (bool)standingOrder.UpdateFibu;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            // Reaching this line, EnableFibuUpdate can only return the global booking-mode check,
            // because its standing-order branch would already have returned here. That check is
            // combined with the WinFibuNachfuehren profile value.
            return EnableFibuUpdate(standingOrderId) && Settings.GetProfileBool("IxsaTro", "WinFibuNachfuehren", true);
        }
        /// <summary>
        /// Liest die Fibu-Daten aus der Dauerauftrag-Tabelle und überschreibt die Felder im "fibudata"-Parameter
        /// </summary>
        /// <param name="standingOrderId">Dauerauftrag-ID</param>
        /// <param name="fibudata">WinFibu-Daten</param>
        public static void ReadFibuData(Guid standingOrderId, ref WinFibuData fibudata)
        {
            // fibudata is left untouched if the id is empty, the order is missing, its stored text
            // is blank, or the JSON fails to parse. In each of these cases the caller keeps its
            // current data.
            if (standingOrderId != Guid.Empty)
            {
                var standingOrder = StandingOrder.Get(standingOrderId);
                if (standingOrder != null && !string.IsNullOrWhiteSpace(standingOrder.FibuData))
                {
                    var fibu = standingOrder.FibuData.ToWinFibuData();
                    if (fibu != null)
                    {
                        fibudata = fibu;
                    }
                }
            }
        }
        /// <summary>
        /// Liest die FB-Buchung bei existierender FB-Buchungs-ID und gibt einen neuen FB-Buchungsvorgang zurück, oder NULL
        /// </summary>
        public static string ReadFibuData(Payment payment, Form parent)
        {
            if (payment != null)
            {
                // A null booking id returns null at once. Zero or negative ids also end with null,
                // through the final return.
                if (payment.CMBookingId == null)
                {
                    return null;
                }
                // The conditions short-circuit left to right, so WFVerifyFIBU runs only after a
                // positive booking id, a period id and the enabled Fibu feature are confirmed.
                if (payment.CMBookingId > 0 
                    && payment.CMPeriodeId.HasValue
                    && UserContext.Instance.IsEnabled(Feature.Fibu)
                    && WinFibu.WFVerifyFIBU()
                    )
                {
                    var fibu = new WinFibuData();
                    fibu.lBookID = payment.CMBookingId.Value;
                    fibu.szFIBU = payment.CMFibuName;
                    var ok = WinFibu.WFReadBooking(ref fibu, payment.CMPeriodeId.Value, parent);
                    if (ok)
                    {
                        // After a successful read, the id and name are cleared. The returned JSON
                        // then carries the old booking's content as a new booking, not a reference
                        // to the existing one.
                        fibu.lBookID = 0;
                        fibu.szFIBU = string.Empty;
                        return fibu.ToJson();
                    }
                    
                }
            }
            // A failed WFReadBooking call also ends here with null.
            return null;
        }
    }
}
