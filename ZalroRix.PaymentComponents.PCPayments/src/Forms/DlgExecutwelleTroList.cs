/*
 * Shows the items of a payment list in a grid, lets the user push a common amount, due date,
 * booking text or message onto every row, and then turns each row into a payment. Load builds one
 * row per item and keeps the item itself in the Tag of the row's first cell; the OK handler and
 * ValidateData read it back from there. The Modified flags of the common text boxes and the
 * commonDateTime snapshot record common inputs that were not yet applied, and btnOK_Click checks
 * them before anything runs. On OK, every row is validated, then each row with a positive amount
 * may get a FIBU booking and always becomes a payment, followed by change events and a summary.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using SELLAZA.CoreLib;

using ZalroRix.Shared.Core;
using static ZalroRix.Shared.Core.Constants;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.Core.BankHolidays;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalUserData.Extensions;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.TextBoxes;
using ZalroRix.Shared.PayMaker32Interface;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    public partial class DlgExecutwelleTroList : DlgParent
    {
        /// <summary>
        /// Column positions in dataGridView1; the values match the order in which the designer adds
        /// the columns, so the two unnamed text columns at 6 and 7 hold booking text and message.
        /// </summary>
        public enum PaymentListGridColumn
        {
            Type = 0,
            Beneficiary = 1,
            Currency = 2,
            Amount = 3,
            DueDate = 4,
            Reference = 5,
            BookText = 6,
            Message = 7,
        }

        #region private fields

        private string listName = string.Empty;
        private Guid paymentListId = Guid.Empty;
        private VWPaymentListItemCollection collection;
        /// <summary>
        /// Filled by PaymentList.GetInfo in Load and cleared there when the DTA transmission
        /// feature is off.
        /// </summary>
        private string dtaAuf = string.Empty;						// DTAUF8
        private string dtaAbs = string.Empty;						// DTAABS8
        /// <summary>
        /// Common due date that was last applied to the grid; btnOK_Click compares it with the
        /// picker to detect an unapplied date change.
        /// </summary>
        private DateTime commonDateTime = DateTime.MinValue;
        /// <summary>
        /// Bank holiday table for a single year, built on demand by ValidateDueDate and rebuilt
        /// whenever a date from another year is checked.
        /// </summary>
        private BankHolidays holidays;

        #endregion

        #region constructor

        /// <summary>
        /// The collection may be null or empty; Load then leaves the grid without rows.
        /// </summary>
        public DlgExecutwelleTroList(Guid paymentListId, VWPaymentListItemCollection collection)
        {
            InitializeComponent();
            this.collection = collection;
            this.paymentListId = paymentListId;
        }

        #endregion

        #region private methods

        #region form event handler

        /// <summary>
        /// Every row starts with the default due date from DefaultItemFunctions, not a date stored
        /// in the item, so the grid and the common date picker begin with the same value.
        /// </summary>
        private void DlgExecutwelleTroList_Load(object sender, EventArgs e)
        {
            int rowIndex = 0;
            DateTime dueDate = Classes.DefaultItemFunctions.GetDefaultDueDate();
            this.dtCommonDueDate.Value = dueDate;

            // zuerst Daten der Zahlungsliste ermitteln
            PaymentList.GetInfo(this.paymentListId, out this.listName, out this.dtaAuf, out this.dtaAbs);

            // wenn die Option nicht aktiviert ist, dann DTA-Übermittlungszeiten löschen
            if (!UserContext.Instance.IsEnabled(Feature.DTAUebermittlungAnpassen))
                this.dtaAuf = this.dtaAbs = string.Empty;

            // Each item becomes one row; cell 0 gets an icon and the item as Tag, and the other
            // cells receive the display values that the user may edit.
            if (this.collection != null && this.collection.Count > 0)
            {
                foreach (VWPaymentListItem item in this.collection)
                {
                    // Daten in das DataGridView schreiben
                    rowIndex = this.dataGridView1.Rows.Add();

					// now fill columns
					// Symbol
					int paymentTypeId = Utilities.GetSafeInt(item.PaymentType);
					// Maps the payment type to an image index in imageList1: types 0 to 5 use
					// their own number, the listed types get fixed indexes, 16 reuses index 3, and
					// any other type falls back to index 0.
					int idx = 0;
					if (paymentTypeId >= 0 && paymentTypeId <= 5)
					{
						idx = paymentTypeId;
					}
					else if (paymentTypeId == 8)
					{
						idx = 6;
					}
					else if (paymentTypeId == 10)
					{
						idx = 7;
					}
					else if (paymentTypeId == 9)
					{
						idx = 8;
					}
					else if (paymentTypeId == 7)
					{
						idx = 9;
					}
					else if (paymentTypeId == 11)
					{
						idx = 10;
					}
					else if (paymentTypeId == 12)
					{
						idx = 11;
					}
					else if (paymentTypeId == 13)
					{
						idx = 12;
					}
					else if (paymentTypeId == 18 ||
						paymentTypeId == 19 ||
						paymentTypeId == 20)
					{
						idx = 13;
					}
					else if (paymentTypeId == 16)
					{
						idx = 3;
					}

					// The Tag holds the source item; ValidateData and btnOK_Click cast it back, so
					// every row must keep it.
					this.dataGridView1.Rows[rowIndex].Cells[0].Value = this.imageList1.Images[idx];
                    this.dataGridView1.Rows[rowIndex].Cells[0].Tag = item;
                    // Beneficiary
                    this.dataGridView1.Rows[rowIndex].Cells[1].Value = item.GetBeneficiaryAddress().ToDisplayText(", ");
					// Currency
					this.dataGridView1.Rows[rowIndex].Cells[2].Value = item.Currency;
					// Betrag
					this.dataGridView1.Rows[rowIndex].Cells[3].Value = Utilities.GetSafeDecimal(item.Amount);
					// Fälligkeit
					this.dataGridView1.Rows[rowIndex].Cells[4].Value = dueDate;						// Fälligkeit aus dem Ausführungsfenster übernehmen
					// Referenz
					this.dataGridView1.Rows[rowIndex].Cells[5].Value = ESRFunc.DisplayFormatRN(item.ComReference);
                    // Booking text and message go into the two unnamed columns at positions 6 and
                    // 7.
                    this.dataGridView1.Rows[rowIndex].Cells[6].Value = item.Bookingtext;
                    this.dataGridView1.Rows[rowIndex].Cells[7].Value = item.Message;
                }                
            }
            // Text set during setup can raise TextChanged and mark the amount box as modified, so
            // all flags are cleared and the date snapshot is taken only after the grid is full;
            // btnOK_Click then reacts only to later edits.
            this.tbCommonAmount.Modified = false;
            this.tbCommonBooktext.Modified = false;
            this.tbCommonMessage.Modified = false;
            this.commonDateTime = this.dtCommonDueDate.Value;
        }

        #endregion

        #region private methods

        /// <summary>
        /// The snapshot is updated before validation, so even when validation fails the picker no
        /// longer counts as an unapplied change in btnOK_Click.
        /// </summary>
        private void btnDueDate_Click(object sender, EventArgs e)
        {
            var commonDate = this.dtCommonDueDate.Value;

            this.commonDateTime = commonDate;
            // Fälligkeitsdatum validieren
            string message = string.Empty;
            // ValidateDueDate may move the date to a work day through the ref argument; on success
            // that adjusted date is written back to the picker and the snapshot.
            if (!this.ValidateDueDate(ref commonDate, ref message))			// fehlgeschlagen
            {
                if (message.Length > 0)		// Datum liegt innerhalb vergangenem Zeitraum => kann dennoch übernommen werden
                {
                    Balloon.Instance.ShowBalloonMessage(this, Strings.String209, message, ToolTipIcon.Warning, this.dtCommonDueDate, true);
                }
                // A failure with an empty message comes from the work-day adjustment being
                // refused, and no balloon is shown then.
                return;													// komplett fehlgeschlagen => abbrechen
            }
            else
            {
                this.commonDateTime = commonDate;
                this.dtCommonDueDate.Value = commonDate;
            }
            // Overwrites the due date of every row, including rows the user changed by hand.
            foreach (DataGridViewRow row in this.dataGridView1.Rows)
            {
                row.Cells[(int)PaymentListGridColumn.DueDate].Value = this.dtCommonDueDate.Value;
            }
        }

        /// <summary>
        /// Copies the text of the common amount box into every amount cell and clears its Modified
        /// flag, so OK no longer asks about it.
        /// </summary>
        private void btnAmount_Click(object sender, EventArgs e)
        {
            this.tbCommonAmount.Modified = false;
            foreach (DataGridViewRow row in this.dataGridView1.Rows)
            {
                row.Cells[(int)PaymentListGridColumn.Amount].Value = this.tbCommonAmount.Text;
            }
        }

        /// <summary>
        /// A pending common input is either applied to the grid and the handler returns, so the
        /// user sees the new values and presses OK again, or it is dropped and execution goes on
        /// with the values already in the grid.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            //Achtung: Wenn man in der Dlg die Werte verändert, ohne auf Button zu gehen, gelten bei OK nicht dei Werte im Grid

            if (this.tbCommonAmount.Modified || this.tbCommonBooktext.Modified || this.tbCommonMessage.Modified ||
                this.commonDateTime != this.dtCommonDueDate.Value)
            {
                if (MessageBox.Show(Strings.String278, Strings.String208, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    // PerformClick runs the matching apply handler, which also clears the Modified
                    // flag or updates the date snapshot.
                    if (this.tbCommonAmount.Modified)
                    {
                        this.btnAmount.PerformClick();
                    }
                    if (this.tbCommonBooktext.Modified)
                    {
                        this.btnBooktext.PerformClick();
                    }
                    if (this.tbCommonMessage.Modified)
                    {
                        this.btnMessage.PerformClick();
                    }
                    if (this.commonDateTime != this.dtCommonDueDate.Value)
                    {
                        this.btnDueDate.PerformClick();
                    }
                    return;
                }
                else
                {
                    // Eingaben nicht übernehmen, aber es wird dennoch das Ausführen der Liste versucht
                }
            }

            // All rows are checked before any payment is created, so a failing row stops the whole
            // run with nothing written.
            if (!this.ValidateData())
                return;

            Guid paymentID = Guid.Empty;
            int anzahl = 0;
            decimal betrag = 0;
            int fibuCount = 0, fibuErrors = 0;

            // Per row: skip amounts of zero or less, optionally post a FIBU booking, then add a
            // payment; anzahl and betrag sum only the processed rows for the summary.
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                var item = (VWPaymentListItem)row.Cells[0].Tag;
                decimal amount;

                // The cell value is parsed as text; if parsing fails, amount becomes 0 and the row
                // is skipped.
                decimal.TryParse(row.Cells[3].Value.ToString(), out amount);

                if (amount <= 0)				// bei null und negativen Beträgen die Verarbeitung dieses Eintahinglos überspringen
                    continue;

                // The FIBU interface takes a double, so the same cell text is parsed a second time
                // as double.
                double bridgeAmount;
                double.TryParse(row.Cells[3].Value.ToString(), out bridgeAmount);

                anzahl++;
                betrag += amount;
                // FIBU-Buchung vorbereiten und durchführen
                string fibuString = string.Empty;
                int bookID = 0;
                int jur = 0;
                int bookingJur = 0;
                // A booking is attempted only when the FIBU is available and the item has both a
                // debit and a credit account; otherwise the payment is created with an empty FIBU
                // string, jurisdiction 0 and booking id 0.
                if (WinFibu.WFVerifyFIBU() && item.CMFibuSoll.Length > 0 && item.CMFibuHaben.Length > 0)
                {
                    fibuCount++;

                    // The full row amount goes into the first split and into the total.
                    var winFibu = new WinFibuData
                    {
                        dBetrag =
                        {
                            [0] = bridgeAmount
                        },
                        dTotalBetrag = bridgeAmount,
                        lGegenkonto = 0
                    };
                    // Account numbers that do not parse leave the field at 0, because int.TryParse
                    // writes 0 on failure.
                    int.TryParse(item.CMFibuSoll, out winFibu.lGegenkonto);

                    winFibu.lSplitkonto[0] = 0;
                    int.TryParse(item.CMFibuHaben, out winFibu.lSplitkonto[0]);

                    // The booking text from column 6 goes into the template of
                    // GetWinFibuDefaultText.
                    winFibu.szText[0] = this.GetWinFibuDefaultText(item, Convert.ToString(row.Cells[6].Value));
                    winFibu.tBookDate = (DateTime)row.Cells[4].Value;			// Fälligkeit als Buchungsdatum verwenden
                    winFibu.szFIBU = string.Empty;

                    // For missing required data or a currency other than CHF, the FIBU dialog is
                    // shown first; if the user cancels it, the row still becomes a payment but
                    // without a booking, and it counts as a FIBU error.
                    bool doBooking = true;

                    // Prüfen, ob alle Pflichteingaben vorhanden sind
                    if (WinFibu.WFCheckBooking(ref winFibu) != 0 || item.Currency != "CHF")
                    {
                        // Da Pflichteingaben fehlen, wird der FIBU-Dialog angezeigt
                        if (!WinFibu.WFBookingDlg(ref winFibu, this, true, UserContext.Instance.WinFibuJob))
                        {
                            doBooking = false;
							fibuErrors++;
                        }
                    }

                    // Checked again because the dialog may have changed the booking; the booking
                    // id, jurisdiction and FIBU string are kept only after a successful
                    // WFDoBooking.
                    if (doBooking && WinFibu.WFCheckBooking(ref winFibu) == 0)		// hier kommen wir auch noch hin, wenn zuvor OK im FibuDialog gedrückt wurde, so kann das Buchungsdatum anders sein
                    {
                        if (WinFibu.WFDoBooking(ref winFibu, ref bookingJur))
                        {
                            bookID = winFibu.lBookID;
                            jur = bookingJur;
                            fibuString = winFibu.szFIBU;
                        }
                        else
						{
                            fibuErrors++;
						}
                    }
                }
                // Werte in die Tabelle PAYMENT kopieren
                var sReference = (string)row.Cells[(int)PaymentListGridColumn.Reference].Value;
                var sBookingtext = (string)row.Cells[(int)PaymentListGridColumn.BookText].Value;
                var sMessage = (string)row.Cells[(int)PaymentListGridColumn.Message].Value;

                // The payment uses the edited grid values for amount, due date, reference, booking
                // text and message, not the values stored in the item.
                var pID = Payment.AddPaymentFromPaymentList(item, row.Cells[(int)PaymentListGridColumn.Amount].Value.ToString(),
                    (DateTime)row.Cells[(int)PaymentListGridColumn.DueDate].Value, 
                    sReference,
                    sBookingtext, sMessage,
                    fibuString, jur, bookID
                );
                // Only the id of the first created payment is kept and passed to
                // FirePendingPaymentsChanged; if no row had a positive amount, Guid.Empty is
                // passed.
                if (paymentID == Guid.Empty)
                {
                    paymentID = pID;
                }
            }
            ZalroRix.Shared.Core.EventCenter.FirePendingPaymentsChanged(paymentID);
			ZalroRix.Shared.Core.EventCenter.FirwelleTroDataChanged(); // some invoices might have been executed

			// The summary reports the number of processed rows and their total; with three rows of
			// 100, 0 and 50, it shows 2 and 150.
			var mbc = new MsgBoxCheck();
            mbc.Show("ShowPaymentListExecuteResult", DialogResult.OK, Strings.String104, String.Format(Strings.String211, anzahl, betrag), Strings.String208, MessageBoxButtons.OK, MessageBoxIcon.Information);
			// The FIBU warning appears only when at least one attempted booking was cancelled or
			// failed, and it shows both the attempt count and the error count.
			if (fibuErrors > 0)
			{
				MessageBox.Show(String.Format(Strings.String215, fibuCount, fibuErrors), Strings.String208,  MessageBoxButtons.OK, MessageBoxIcon.Warning);				
			}
			
			this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Builds the FIBU booking text from the template in the IxsaTro profile, which defaults to
        /// "%BT - %BE1, %BE4".
        /// </summary>
        private string GetWinFibuDefaultText(VWPaymentListItem item, string booktext)
        {
            string szDefaultText;

            // The placeholders %ZA, %BT and %KO are replaced here, and the rest are handled by the
            // beneficiary address. The default text comes from the IxsaTro profile.
            szDefaultText = Settings.GetProfileString("IxsaTro", "WinFibuBuchungstext", "%BT - %BE1, %BE4", null, false);

            // %ZA becomes a type-specific label; types not listed get a common fallback label.
            switch ((PaymentType)item.PaymentType.Value)
            {
				case PaymentType.Giro:
					szDefaultText = szDefaultText.Replace("%ZA", Strings.String173);
					break;
				case PaymentType.PAIN:
					szDefaultText = szDefaultText.Replace("%ZA", Strings.String214);
					break;
				case PaymentType.DauerInv:
					szDefaultText = szDefaultText.Replace("%ZA", Strings.String172);
					break;
				case PaymentType.WIRPayment:
					szDefaultText = szDefaultText.Replace("%ZA", Strings.String174);
					break;
				default:
					szDefaultText = szDefaultText.Replace("%ZA", Strings.String175);
					break;
            }

            // With the default template and booking text "Rent", the text becomes "Rent - %BE1,
            // %BE4" here, and the address then fills in the remaining placeholders.
            szDefaultText = szDefaultText.Replace("%BT", booktext);
            szDefaultText = szDefaultText.Replace("%KO", item.BenAccount);
            szDefaultText = item.GetBeneficiaryAddress().ReplaceFibuDefaultText(szDefaultText);

            return szDefaultText;
        }

        /// <summary>
        /// Returns false on the first due date or reference that fails; a warning balloon then
        /// points at the cell when a message is available.
        /// </summary>
        private bool ValidateData()
        {
            decimal amount;
            DateTime dueDate;
            string message;
            VWPaymentListItem item;
            bool zeroAmountAccepted = false;
            foreach (DataGridViewRow row in this.dataGridView1.Rows)
            {
                decimal.TryParse(row.Cells[3].Value.ToString(), out amount);
                // On the first amount that is zero or negative, OK means skip such rows and go on.
                // The other rows are still checked for due date and reference, and
                // btnOK_Click only skips rows with such amounts.
                if (amount <= 0)
                {
                    // Once the user accepts a zero or negative amount, later rows of that kind are
                    // skipped without asking again.
                    if (zeroAmountAccepted || MessageBox.Show(Strings.String293, Strings.String208, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                    {
                        zeroAmountAccepted = true;
                        continue;
                    }

                    return false;
                }
                // Rows with a positive amount must carry a DateTime in the due date cell, because
                // the value is cast directly.
                dueDate = (DateTime)row.Cells[4].Value;
                message = string.Empty;
                if (!this.ValidateDueDate(ref dueDate, ref message))
                {
                    if (message.Length > 0)		// Datum liegt innerhalb vergangenem Zeitraum => kann dennoch übernommen werden
                    {
                        Point pt = this.CalcCellPosition(row.Index, (int)PaymentListGridColumn.DueDate);
                        pt = this.dataGridView1.PointToClient(pt);
                        Balloon.Instance.ShowBalloonMessage(this, Strings.String209, message, ToolTipIcon.Warning, this.dataGridView1, pt , true);
                    }
                    return false;
                }
                else
                {
                    // Writes back a date that ValidateDueDate moved to a work day, so btnOK_Click
                    // books and pays with the adjusted date.
                    row.Cells[4].Value = dueDate;
                }

                item = (VWPaymentListItem)row.Cells[0].Tag;
                // Only payment types 0 and 12 have their reference checked against the beneficiary
                // account; other types skip the check.
                if (Utilities.GetSafeInt(item.PaymentType) != 0 && Utilities.GetSafeInt(item.PaymentType) != 12)
                    continue;

                string reference = (string)row.Cells[(int)PaymentListGridColumn.Reference].Value;
                // An empty cell is checked as an empty reference.
                if (reference == null)
                    reference = "";
                if (!TBReferenz.Validate(item.BenAccount, reference, out message))
                {
                    Point pt = this.CalcCellPosition(row.Index, (int)PaymentListGridColumn.Reference);
                    pt = this.dataGridView1.PointToClient(pt);
                    Balloon.Instance.ShowBalloonMessage(this, Strings.String209, message, ToolTipIcon.Warning, this.dataGridView1, pt , true);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Prüft das Fälligkeitsdatum
        /// </summary>
        /// <param name="dueDate">Fälligkeitsdatum</param>
        /// <param name="message">Nachricht bei nicht gültigem Datum</param>
        /// <returns>true bei gültigem Datum, ansonsten false</returns>
        private bool ValidateDueDate(ref DateTime dueDate, ref string message)
        {
            // A date before today fails with a message, which callers show as a balloon.
            if (dueDate < DateTime.Today.Date)
            {
                message = Strings.String57;
                return false;
            }
            DateTime adjustedDate = dueDate;
            // Keeps the holiday table as long as dates from the same year are checked.
            if (this.holidays == null || this.holidays.Year != adjustedDate.Year)
                this.holidays = new BankHolidays(adjustedDate.Year);
            // AdjustToWorkDay gets the window handle and may ask the user; any result other than
            // OK fails with an empty message, and an adjusted date is passed back through dueDate
            // only on OK.
            DialogResult dr = this.holidays.AdjustToWorkDay(this.Handle, ref adjustedDate);
            if (dr == DialogResult.OK && dueDate != adjustedDate)
            {
                dueDate = adjustedDate;
            }
            if (dr != DialogResult.OK)
                return false;
            return true;
        }

        #region Berechnung y-Position des DataGridView-Cell

        /// <summary>
        /// berechnet x- und y-Position der Screen-Koordinaten des angegebenen Zellen-Zentrums
        /// </summary>
        private Point CalcCellPosition(int row, int cell)
        {
            // If the row is not visible, scroll till we can see it
            this.dataGridView1.CurrentCell = this.dataGridView1.Rows[row].Cells[cell];
            // Selecting the cell makes it current; the row is scrolled into view if it is not yet
            // displayed, because the offsets below are counted from the first displayed cell.
            if (!this.dataGridView1.Rows[row].Displayed)
            {
                this.dataGridView1.FirstDisplayedCell = this.dataGridView1.Rows[row].Cells[cell];
            }

            // Start is the grid's top-left corner in screen coordinates; callers turn the result
            // back into grid client coordinates with PointToClient.
            Point point = this.dataGridView1.Location;
            if (this.dataGridView1.Parent != null)
            {
                // Add offset for corner docking
                point = this.dataGridView1.Parent.PointToScreen(point);
            }
            int xPos = 0;
            // Adds the header height, the heights of the displayed rows above the target and half
            // the target row: with a 20 pixel header, 22 pixel rows, first displayed row 3 and
            // target row 5, yPos is 20 + 22 + 22 + 11 = 75.
            int yPos = this.dataGridView1.Columns[0].HeaderCell.Size.Height;

            for (int i = this.dataGridView1.FirstDisplayedCell.RowIndex; i < row; i++)
            {
                yPos += this.dataGridView1.Rows[i].Height;
            }
            yPos += this.dataGridView1.Rows[row].Height / 2;

            // Does the same for the width, counting the columns from the first displayed column to
            // the middle of the target column.
            for (int i = this.dataGridView1.FirstDisplayedCell.ColumnIndex; i < cell; i++)
            {
                xPos += this.dataGridView1.Columns[i].Width;
            }
            xPos += this.dataGridView1.Columns[cell].Width / 2;

            point.Offset(new Point(xPos, yPos));
            return point;
        }
        #endregion

        #endregion
        #endregion
        #region eventhandler

        /// <summary>
        /// Closes without creating payments.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Copies the common booking text into every row and clears its Modified flag, overwriting
        /// texts edited per row.
        /// </summary>
        private void btnBooktext_Click(object sender, EventArgs e)
        {
            this.tbCommonBooktext.Modified = false;
            foreach (DataGridViewRow row in this.dataGridView1.Rows)
            {
                row.Cells[(int)PaymentListGridColumn.BookText].Value = this.tbCommonBooktext.Text;
            }
        }

        /// <summary>
        /// Copies the common message into every row and clears its Modified flag, overwriting
        /// messages edited per row.
        /// </summary>
        private void btnMessage_Click(object sender, EventArgs e)
        {
            this.tbCommonMessage.Modified = false;
            foreach (DataGridViewRow row in this.dataGridView1.Rows)
            {
                row.Cells[(int)PaymentListGridColumn.Message].Value = this.tbCommonMessage.Text;
            }
        }

        /// <summary>
        /// Any text change, including a programmatic one, counts as an unapplied common amount for
        /// btnOK_Click.
        /// </summary>
        private void tbCommonAmount_TextChanged(object sender, EventArgs e)
        {
            this.tbCommonAmount.Modified = true;
        }
        #endregion
    }
}
