/*
 * Carries one booking with up to 30 split lines between managed fields and the fixed-size
 * CCBookingDataSmall layout. ConvertToW32 gives the target new arrays, copies numbers straight
 * across, writes each string as Encoding.Default bytes into its own fixed-width slot, turns bools
 * into 0/1 and turns the book date into whole seconds from the Unix epoch. ConvertFromW32 reverses
 * each step: it strips trailing zero bytes from strings and reads any non-zero int as true.
 */
using System;

namespace ZalroRix.Shared.PayMaker32Interface
{
    public class WinFibuData
    {
        #region Public Fields

        /// <summary>
        /// All six split arrays hold 30 entries, which is the count both conversion loops walk; a
        /// shorter array makes those loops throw IndexOutOfRangeException.
        /// </summary>
        public int[] lSplitkonto = new int[30];           //Splitbuchungskonto allenfalls mit K und Kostenstelle
        public string[] szText = new string[30];          //Buchungstext
        public double[] dBetrag = new double[30];         //Buchungsbetrag des Splitbetrags Soll / Haben
        public string[] szMWStCode = new string[30];      // MWST Code B + Prozent
        public double[] dMWStBetrag = new double[30];     // MWST Betrag
        public string[] szKSTCode = new string[30];       // Kostenstelle
        public int nTyp;                                  // 0=Zahlung, 1=Rechnungseingang CREDITOR, 4=Rechnungsausgang DEBITOR
        public DateTime tBookDate;
        public string szFIBU;                             // Fibu Konto
        public int lBookID;                               // Hülle, falls vorhanden sonst 0
        public int lGegenkonto;                           // Kontonummer Gegenbuchung
        public bool bGegenkontoIstHaben;                  // true falls Gegenkonto=Haben
        public double dTotalBetrag;                       // Totalbetrag der Buchung wichtig in mehrfachsplits, falls dByteBetrag<>dByteBetrag
        public string szGegenText;                        // Text in Gegenbuchung
        public string szGegenBeleg;                       // Belegnummer in Gegenbuchung
        public bool bOP;                                  // Falls die Rechnung auf einen OP gebucht wurde

        #endregion Public Fields

        #region Public Constructors

        /// <summary>
        /// String array entries and the single string fields stay null here; StringToStruct treats
        /// null as empty, so its slot keeps the zero bytes of the newly allocated target array.
        /// </summary>
        public WinFibuData()
        {
            nTyp = 0;
            for (int ii = 0; ii < 30; ii++)
            {
                lSplitkonto[ii] = 0;
                dBetrag[ii] = 0;
                dMWStBetrag[ii] = 0;
            }
            tBookDate = DateTime.MinValue;
            lBookID = 0;
            lGegenkonto = 0;
            bGegenkontoIstHaben = false;
            dTotalBetrag = 0;
            bOP = false;
        }

        #endregion Public Constructors

        #region Private Methods

        /// <summary>
        /// Copies the encoded bytes of strSource into byteDest at offset and cuts them off at
        /// maxLen; bytes after a shorter string are not touched.
        /// </summary>
        private void StringToStruct(string strSource, byte[] byteDest, int offset, int maxLen)
        {
            if (strSource == null)
            {
                strSource = string.Empty;
            }

            byte[] bTemp = System.Text.Encoding.Default.GetBytes(strSource);
            Array.Copy(bTemp, 0, byteDest, offset, Math.Min(bTemp.Length, maxLen));
        }

        /// <summary>
        /// Reads exactly maxLen bytes from offset and strips trailing NUL characters, so an 80-byte
        /// slot holding a 5-byte text gives back those 5 characters.
        /// </summary>
        private string StructToString(byte[] byteSource, int offset, int maxLen)
        {
            byte[] bTemp = new byte[maxLen];
            Array.Copy(byteSource, offset, bTemp, 0, maxLen);
            return System.Text.Encoding.Default.GetString(bTemp).TrimEnd('\0');
        }

        #endregion Private Methods

        #region Public Methods

        public void ConvertToW32(ref CCBookingDataSmall W32data)
        {
            // Fresh arrays are allocated on every call, so the target always has the sizes the
            // loop and the fixed slots below expect, whatever it held before.
            W32data.lSplitkonto = new int[30];
            W32data.dBetrag = new double[30];
            W32data.szText = new byte[80 * 30];
            W32data.szMWStCode = new byte[6 * 30];
            W32data.dMWStBetrag = new double[30];
            W32data.szKSTCode = new byte[6 * 30];
            W32data.szFIBU = new byte[10];
            W32data.szGegenText = new byte[80];
            W32data.szGegenBeleg = new byte[16];

            W32data.nTyp = nTyp;

            for (int ii = 0; ii < 30; ii++)
            {
                W32data.lSplitkonto[ii] = lSplitkonto[ii];
                StringToStruct(szText[ii], W32data.szText, ii * 80, 80);
                W32data.dBetrag[ii] = dBetrag[ii];
                StringToStruct(szMWStCode[ii], W32data.szMWStCode, ii * 6, 6);
                W32data.dMWStBetrag[ii] = dMWStBetrag[ii];
                StringToStruct(szKSTCode[ii], W32data.szKSTCode, ii * 6, 6);
            }

            // DateTime.MinValue stands for no date and becomes 0; ConvertFromW32 maps 0 and
            // negative values back to it.
            if (tBookDate == DateTime.MinValue)
            {
                W32data.tBookDate = 0;
            }
            else
            {
                // The time of day is replaced by local noon before the UTC conversion, so every
                // time on the same day gives the same seconds; e.g. one day after the epoch in a
                // zone one hour ahead of UTC, noon local is 11:00 UTC, giving 86400 + 39600 =
                // 126000.
                var dt = new DateTime(tBookDate.Year, tBookDate.Month, tBookDate.Day, 12, 0, 0);
                var origin = new DateTime(1970, 1, 1, 0, 0, 0);
                var diff = dt.ToUniversalTime().Subtract(origin);
                W32data.tBookDate = (int)diff.TotalSeconds;
            }

            StringToStruct(szFIBU, W32data.szFIBU, 0, 10);
            W32data.lBookID = lBookID;
            W32data.lGegenkonto = lGegenkonto;
            W32data.bGegenkontoIstHaben = (bGegenkontoIstHaben ? 1 : 0);
            W32data.dTotalBetrag = dTotalBetrag;
            StringToStruct(szGegenText, W32data.szGegenText, 0, 80);
            StringToStruct(szGegenBeleg, W32data.szGegenBeleg, 0, 16);
            W32data.bOP = (bOP ? 1 : 0);
        }

        /// <summary>
        /// Expects every array in W32data to be at least the size ConvertToW32 allocates, because
        /// the loop reads 30 entries and fixed slots with no length checks.
        /// </summary>
        public void ConvertFromW32(ref CCBookingDataSmall W32data)
        {
            nTyp = W32data.nTyp;

            for (int ii = 0; ii < 30; ii++)
            {
                lSplitkonto[ii] = W32data.lSplitkonto[ii];
                szText[ii] = StructToString(W32data.szText, ii * 80, 80);
                dBetrag[ii] = W32data.dBetrag[ii];
                szMWStCode[ii] = StructToString(W32data.szMWStCode, ii * 6, 6);
                dMWStBetrag[ii] = W32data.dMWStBetrag[ii];
                szKSTCode[ii] = StructToString(W32data.szKSTCode, ii * 6, 6);
            }

            if (W32data.tBookDate <= 0)
                tBookDate = DateTime.MinValue;
            else
            {
                // ToLocalTime treats this unspecified-kind value as UTC, so a value written by
                // ConvertToW32 comes back as the same day at local noon, not at midnight.
                tBookDate = new DateTime(1970, 1, 1, 0, 0, 0);
                tBookDate = tBookDate.AddSeconds(W32data.tBookDate);
                tBookDate = tBookDate.ToLocalTime();
            }

            szFIBU = StructToString(W32data.szFIBU, 0, 10);
            lBookID = W32data.lBookID;
            lGegenkonto = W32data.lGegenkonto;
            // The flag is also set when the second split account is positive, even if the stored
            // flag is 0, so a booking with a second split always reads back with the counter
            // account on the Haben side.
            bGegenkontoIstHaben = ((W32data.bGegenkontoIstHaben != 0) || (lSplitkonto[1] > 0));
            dTotalBetrag = W32data.dTotalBetrag;
            szGegenText = StructToString(W32data.szGegenText, 0, 80);
            szGegenBeleg = StructToString(W32data.szGegenBeleg, 0, 16);
            bOP = (W32data.bOP != 0);
        }

        #endregion Public Methods
    }
}
