/*
 * Upgrades two kinds of Jet database files to fixed schema versions, working on a copy of each
 * file in a temporary folder. UpdatedWinFibu and UpdatedWfadata copy the file with CreateDbCopy,
 * read its number from TBVersion with GetDbVersion, pass the copy's connection string to the
 * matching Migrate method and store the version it reached with SetDbVersion. Each Migrate method
 * runs numbered steps from a switch, normally one transaction per step through a shared command,
 * and returns the number of the first step that throws. The GetSQL_ helpers build cleanup and
 * foreign key statements for those steps, and RemoveMigratedDBFolder deletes the temporary folder
 * with all copies.
 */
using System;
using System.Data.OleDb;
using System.IO;
using ZalroRix.Shared.Core.Log;

namespace SELLAZA.DataMigration.Utils
{
  /// <summary>
  /// An instance keeps the paths of the latest copy made by each Updated method, so calling
  /// UpdatedWfadata or UpdatedWinFibu again replaces the stored names with those of a new copy. The
  /// temporary folder path is static and shared by all instances.
  /// </summary>
  public class DbUpdater
  {
    /// <summary>
    /// Target schema version of the wfadata file. The loop in MigrateWfadataDb runs the step for
    /// each version below this value, so the last step it can reach is case 39 and a file already
    /// at 40 gets no step. Raising the target needs a new case for the old target value, otherwise
    /// the loop counts past it without running anything.
    /// </summary>
    private int wfadataCurrentDBVersion = 40;
    /// <summary>
    /// Target schema version of the WinFibu file, used the same way by MigrateWinFIBUDb: steps 1 to
    /// 17 are the ones that can run, and a file at 18 needs none.
    /// </summary>
    private int winfibuCurrentDBVersion = 18;
    /// <summary>
    /// This field and originalWfadataName hold the paths passed to the last UpdatedWinFibu and
    /// UpdatedWfadata calls; the steps never open these files, only their copies.
    /// </summary>
    string originalFibuName = null;
    /// <summary>
    /// This field and copiedWfadataName hold the paths of the copies being migrated, or null when
    /// the source did not exist; they are exposed through CopiedWinFibuName and CopiedWfadataName.
    /// </summary>
    string copiedFibuName = null;
    string originalWfadataName = null;
    string copiedWfadataName = null;

    /// <summary>
    /// Folder for the working copies. Path.GetTempPath returns a path ending in a separator, so the
    /// result is the temp folder plus FGMTmp and a trailing backslash, which CreateDbCopy relies on
    /// when it appends the file name. Being a public static field, a new value affects every later
    /// copy and the folder RemoveMigratedDBFolder deletes.
    /// </summary>
    public static string FgmTmpDirectory = Path.GetTempPath() + @"FGMTmp\";

    /// <summary>
    /// Nothing to set up; all fields take their declared initial values, and no file is touched
    /// until one of the Updated methods runs.
    /// </summary>
    public DbUpdater()
    {
    }

    /// <summary>
    /// Returns true only when the copy ends at version 18. Trace: a copy at 12 runs steps 12 to 17,
    /// gets 18 written and returns true; if step 14 throws, steps 12 and 13 stay committed, 14 is
    /// stored as the version and the result is false, so a later run on that copy starts again at
    /// step 14. A file above 18 is left alone and gives false. Exceptions from CreateDbCopy, such
    /// as a failed File.Copy, are not caught here and reach the caller.
    /// </summary>
    public bool UpdatedWinFibu(string fibuDbPath)
    {
      // Only recorded; everything below works on the copy.
      originalFibuName = fibuDbPath;
      // Null when fibuDbPath does not exist; the copy path is what goes into the connection string
      // below.
      copiedFibuName = CreateDbCopy(fibuDbPath);

      // Jet 4.0 OLE DB connection to the copy; GetDbVersion, the migration and SetDbVersion each
      // open their own connection from this string, so the copy is opened and closed several times
      // in sequence.
      string connectionString = string.Format("Provider={0};Data Source={1};", "Microsoft.Jet.OLEDB.4.0",
                                              this.copiedFibuName);

      // -1 when TBVersion cannot be read or has no row. The check below still lets the migration
      // start then, and it runs from -1: versions -1 and 0 have no step, so every step from 1
      // upward is applied, unless opening the copy fails there too and -1 comes back.
      int curVer = GetDbVersion(connectionString);
      int realVer = -1;

      // An equal version still enters the migration: the loop does nothing and returns 18, so the
      // method reports true. A higher version skips the migration, leaves realVer at -1 and so
      // reports false without writing anything.
      if (curVer <= winfibuCurrentDBVersion)
      {
        // The version the copy reached: the target after a full run, or the number of the step
        // that threw.
        realVer = MigrateWinFIBUDb(connectionString, curVer);
      }

      // -1 here means the migration was skipped, or it started at -1 and failed before reaching
      // step 1; nothing is written then. Any other number is stored, including that of a failed
      // step.
      if (realVer != -1)
      {
        SetDbVersion(realVer, connectionString);
      }

      // SetDbVersion swallows its own errors, so this result depends only on the reached version,
      // not on whether writing it succeeded.
      if (realVer == winfibuCurrentDBVersion)
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Same sequence as UpdatedWinFibu for the wfadata file against target 40: true only when the
    /// copy reaches 40, false when it stops at a failing step (that step's number is stored) or
    /// when its stored version is already above 40.
    /// </summary>
    public bool UpdatedWfadata(string wfadataDbPath)
    {
      originalWfadataName = wfadataDbPath;
      copiedWfadataName = CreateDbCopy(wfadataDbPath);
      
      string connectionString = string.Format("Provider={0};Data Source={1};", "Microsoft.Jet.OLEDB.4.0",
                                              this.copiedWfadataName);

      // As in UpdatedWinFibu, -1 lets the migration start from -1; wfadata has no step for -1 and
      // an empty one for 0, so every real step from 1 runs.
      int curVer = GetDbVersion(connectionString);
      int realVer = -1;

      if (curVer <= wfadataCurrentDBVersion)
      {
        realVer = MigrateWfadataDb(connectionString, curVer);
      }

      if (realVer != -1)
      {
        SetDbVersion(realVer, connectionString);        
      }

      if (realVer == wfadataCurrentDBVersion)
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Runs the steps from fibuVer up to, but not including, 18 on one connection and returns the
    /// version reached. It takes the connection string directly and neither copies the file nor
    /// writes TBVersion; UpdatedWinFibu does both around it. Trace: fibuVer 16 runs case 16,
    /// commits, counts to 17, runs case 17, commits and returns 18. A step that throws rolls back
    /// its own transaction, keeps the earlier commits and returns its own number, because the
    /// loop's increment never runs for it.
    /// </summary>
    public int MigrateWinFIBUDb(string connString, int fibuVer)
    {
      // Both the loop counter and the result; declared outside the loop so the catch and the final
      // return see the step where work stopped.
      int version = fibuVer;
      string sql = string.Empty;

      // The using block disposes the connection on every path, including after the catch has
      // already closed it.
      using (OleDbConnection conn = new OleDbConnection(connString))
      {
        // One command serves all steps; ExecuteString only swaps its CommandText, so the
        // connection and transaction set at the top of each pass apply to every statement of that
        // step.
        OleDbCommand cmd = new OleDbCommand();
        // Declared outside the try so the catch can roll back the transaction of the step that was
        // running; it stays null if opening the connection fails.
        OleDbTransaction tran = null;

        try
        {
          conn.Open();

          // Each pass applies the step that turns a file at this version into one at the next; the
          // increment runs only after the pass completes, including its commit.
          for (; version < winfibuCurrentDBVersion; version++)
          {
            // A fresh transaction per step means a failure rolls back only that step's
            // transaction, while earlier steps are already committed.
            tran = conn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
            cmd.Connection = conn;
            // The transaction must be attached for each step because ADO.NET refuses to run a
            // command on a connection with a pending local transaction unless the command carries
            // that transaction.
            cmd.Transaction = tran;

            // There is no default branch, so a version without a case, such as 0 or -1, runs no
            // statement but is still committed and counted past.
            switch (version)
            {
              case 1:
                ExecuteString("ALTER TABLE [TBWiederkehrendWork] ADD BELEG CHAR(16)", cmd);
                break;
              case 2:
                // Step 2 creates four tables; TBJournalEBanking and TBEBankingRoule declare
                // cascading foreign keys to TBJournal and TBKontenplan, so those two tables must
                // already exist in the file.
                sql = "CREATE TABLE [TBEBankingStatements] ( DSN COUNTER PRIMARY KEY, FINDATUM VARCHAR(8), FINTEXT1 VARCHAR(80), FINTEXT2 VARCHAR(80), FINTEXT3 VARCHAR(80), FINID VARCHAR(50), FINWHR VARCHAR(3), FINBETRAG DOUBLE, FINSPESEN DOUBLE, FINSALDO DOUBLE)";
                ExecuteString(sql, cmd);
                sql = "CREATE TABLE [TBEBankingSwissMoney] ( DSN COUNTER PRIMARY KEY, DSN_EBanking LONG, ZINDEX LONG, ORIGIN SHORT, DSN_Kategorie LONG, DSN_Mitglied LONG, BETRAG DOUBLE, KOMMENTAR VARCHAR(80), DSN_JOURNAL LONG)";
                ExecuteString(sql, cmd);
                sql = "CREATE TABLE [TBJournalEBanking] ( DSN COUNTER PRIMARY KEY, DSN_Journal LONG, FINID VARCHAR(50), FOREIGN KEY(DSN_Journal) REFERENCES TBJournal(DSN) ON DELETE CASCADE)";
                ExecuteString(sql, cmd);
                sql = "CREATE TABLE [TBEBankingRoule] ( DSN COUNTER PRIMARY KEY, DSN_GeldKategorie LONG, DSN_Kategorie LONG, DSN_Mitglied LONG, ROULESTATUS SHORT, ROULEINDEX SHORT, ROULENAME VARCHAR(50), BETRAG1 DOUBLE, BETRAG2 DOUBLE, BOOKTEXT VARCHAR(80), USEAND SHORT, KOMMENTAR VARCHAR(80), FOREIGN KEY(DSN_GeldKategorie) REFERENCES TBKontenplan(DSN) ON DELETE CASCADE)";
                ExecuteString(sql, cmd);
                break;
              case 3:
                // Step 3: TBEBankingHistory rows are deleted together with the TBKontenplan row
                // their DSN_Geldkonto points to, through ON DELETE CASCADE.
                sql = "CREATE TABLE [TBEBankingHistory] ( DSN COUNTER PRIMARY KEY, DSN_Geldkonto LONG, DOWNLOADDATE VARCHAR(8), DOWNLOADRANGESTART VARCHAR(8), DOWNLOADRANGEEND VARCHAR(8), PRODCESSEDUNTIL VARCHAR(8), FOREIGN KEY(DSN_Geldkonto) REFERENCES TBKontenplan(DSN) ON DELETE CASCADE)";
                ExecuteString(sql, cmd);
                break;
              case 4:
                // Step 4 builds TBValor first because TBValorUpdate and TBPortfolio both reference
                // it; each table is followed by its indexes, and then the views, each created
                // after the tables and views it selects from.
                sql = "CREATE TABLE [TBValor] ( DSN COUNTER PRIMARY KEY, CHARTCHECK SHORT, VALORENNR LONG, ISINNR VARCHAR(50), BEZEICHNUNG VARCHAR(100), VALORTYP SHORT, WAEHRUNG VARCHAR(3), LASTUPDATE VARCHAR(8), GESELLSCHAFT_1 VARCHAR(80), GESELLSCHAFT_2 VARCHAR(80), GESELLSCHAFT_3 VARCHAR(80), GESELLSCHAFT_4 VARCHAR(80), KATEGORIE_1 VARCHAR(80), KATEGORIE_2 VARCHAR(80), KATEGORIE_3 VARCHAR(80), KATEGORIE_4 VARCHAR(80))";
                ExecuteString(sql, cmd);
                sql = "CREATE INDEX [xVALORENNR] ON [TBValor] ([VALORENNR] ASC);";
                ExecuteString(sql, cmd);
                sql = "CREATE INDEX [xBEZEICHNUNG] ON [TBValor] ([BEZEICHNUNG] ASC);";
                ExecuteString(sql, cmd);
                sql = "CREATE INDEX [xVALORTYP] ON [TBValor] ([VALORTYP] ASC);";
                ExecuteString(sql, cmd);
                sql = "CREATE INDEX [xWAEHRUNG] ON [TBValor] ([WAEHRUNG] ASC);";
                ExecuteString(sql, cmd);
                sql = "CREATE INDEX [xISINNR] ON [TBValor] ([ISINNR] ASC);";
                ExecuteString(sql, cmd);
                sql = "CREATE INDEX [xGESELLSCHAFT_1] ON [TBValor] ([GESELLSCHAFT_1] ASC);";
                ExecuteString(sql, cmd);
                sql = "CREATE INDEX [xGESELLSCHAFT_2] ON [TBValor] ([GESELLSCHAFT_2] ASC);";
                ExecuteString(sql, cmd);
                sql = "CREATE INDEX [xGESELLSCHAFT_3] ON [TBValor] ([GESELLSCHAFT_3] ASC);";
                ExecuteString(sql, cmd);
                sql = "CREATE INDEX [xGESELLSCHAFT_4] ON [TBValor] ([GESELLSCHAFT_4] ASC);";
                ExecuteString(sql, cmd);
                // Cascading key: deleting a TBValor row deletes its TBValorUpdate rows.
                sql = "CREATE TABLE [TBValorUpdate] ( DSN COUNTER PRIMARY KEY, DSN_Valor LONG, DATUM VARCHAR(8), ZEIT VARCHAR(6), PREIS DOUBLE, ORIGIN SHORT, FOREIGN KEY(DSN_Valor) REFERENCES TBValor(DSN) ON DELETE CASCADE)";
                ExecuteString(sql, cmd);
                sql = "CREATE INDEX [xDSN_Valor] ON [TBValorUpdate] ([DSN_Valor] ASC);";
                ExecuteString(sql, cmd);
                sql = "CREATE INDEX [xDATUM] ON [TBValorUpdate] ([DATUM] ASC);";
                ExecuteString(sql, cmd);
                sql = "CREATE INDEX [xZEIT] ON [TBValorUpdate] ([ZEIT] ASC);";
                ExecuteString(sql, cmd);
                sql = "CREATE INDEX [xPREIS] ON [TBValorUpdate] ([PREIS] ASC);";
                ExecuteString(sql, cmd);
                // Three cascading keys, one to TBValor and two to TBKontenplan; DSN_Spesen and
                // DSN_Gewinn carry no constraint. Index names such as xDSN_Valor and xDATUM repeat
                // those given on TBValorUpdate.
                sql = "CREATE TABLE [TBPortfolio] ( DSN COUNTER PRIMARY KEY, DSN_Valor LONG, DSN_Geldkonto LONG, DSN_Vermoegen LONG, DSN_Spesen LONG, DSN_Gewinn LONG, BOOKID LONG, DATUM VARCHAR(8), BEMERKUNG VARCHAR(80), AKTION SHORT, ANZAHL DOUBLE, KURS DOUBLE, PRODUKTCHF DOUBLE, SPESENCHF DOUBLE, SUMMECHF DOUBLE, PRODUKTGELD DOUBLE, SPESENGELD DOUBLE, SUMMEGELD DOUBLE, WHRKURSPAPIER DOUBLE, WHRKURSGELD DOUBLE, TXTYP SHORT, BESTANDNEU DOUBLE, BASISNEU DOUBLE, DSCHNITTNEU DOUBLE, FOREIGN KEY(DSN_Valor) REFERENCES TBValor(DSN) ON DELETE CASCADE, FOREIGN KEY(DSN_Geldkonto) REFERENCES TBKontenplan(DSN) ON DELETE CASCADE, FOREIGN KEY(DSN_Vermoegen) REFERENCES TBKontenplan(DSN) ON DELETE CASCADE)";
                ExecuteString(sql, cmd);
                sql = "CREATE INDEX [xDSN_Valor] ON [TBPortfolio] ([DSN_Valor] ASC);";
                ExecuteString(sql, cmd);
                sql = "CREATE INDEX [xDSN_Geldkonto] ON [TBPortfolio] ([DSN_Geldkonto] ASC);";
                ExecuteString(sql, cmd);
                sql = "CREATE INDEX [xDSN_Vermoegen] ON [TBPortfolio] ([DSN_Vermoegen] ASC);";
                ExecuteString(sql, cmd);
                sql = "CREATE INDEX [xDATUM] ON [TBPortfolio] ([DATUM] ASC);";
                ExecuteString(sql, cmd);
                sql = "CREATE INDEX [xBEMERKUNG] ON [TBPortfolio] ([BEMERKUNG] ASC);";
                ExecuteString(sql, cmd);
                sql = "CREATE INDEX [xAKTION] ON [TBPortfolio] ([AKTION] ASC);";
                ExecuteString(sql, cmd);
                sql = "CREATE INDEX [xANZAHL] ON [TBPortfolio] ([ANZAHL] ASC);";
                ExecuteString(sql, cmd);
                sql = "CREATE INDEX [xKURS] ON [TBPortfolio] ([KURS] ASC);";
                ExecuteString(sql, cmd);
                sql = "CREATE INDEX [xSPESENCHF] ON [TBPortfolio] ([SPESENCHF] ASC);";
                ExecuteString(sql, cmd);
                sql = "CREATE INDEX [xSUMMECHF] ON [TBPortfolio] ([SUMMECHF] ASC);";
                ExecuteString(sql, cmd);
                // Latest DATUM per DSN_Valor over all updates; step 5 replaces it with a version
                // capped by a TBParameter value.
                sql = "CREATE VIEW [VWMaxDatum] AS SELECT TBValorUpdate.DSN_Valor, Max(TBValorUpdate.DATUM) AS[Max von DATUM] FROM TBValorUpdate GROUP BY TBValorUpdate.DSN_Valor";
                ExecuteString(sql, cmd);
                // Second-latest date per DSN_Valor: the WHERE keeps only updates strictly before
                // the latest date, so for dates A < B < C it yields LETZTDATUM C and VORLETZTDATUM
                // B. A valor with updates on only one date has no row left after the WHERE, so the
                // left join does not keep it.
                sql = "CREATE VIEW [VWVorMaxDatum] AS SELECT VWMaxDatum.DSN_Valor, Max(VWMaxDatum.[Max von DATUM]) AS LETZTDATUM, Max(TBValorUpdate.DATUM) AS VORLETZTDATUM FROM VWMaxDatum LEFT JOIN TBValorUpdate ON VWMaxDatum.DSN_Valor = TBValorUpdate.DSN_Valor WHERE(((TBValorUpdate.DATUM) <[VWMaxDatum].[Max von Datum])) GROUP BY VWMaxDatum.DSN_Valor";
                ExecuteString(sql, cmd);
                // Per DSN_Valor, BESTAND sums ANZAHL and SUMME sums ANZAHL*KURS plus
                // SPESENCHF/WHRKURSPAPIER. Example: a row with ANZAHL 10, KURS 5, SPESENCHF 4 and
                // WHRKURSPAPIER 2 adds 10 to BESTAND and 52 to SUMME.
                sql = "CREATE VIEW [VWPortfolioBestand] AS SELECT TBPortfolio.DSN_Valor, Sum(TBPortfolio.ANZAHL) AS BESTAND, Sum(([TBPortfolio].[ANZAHL]*[TBPortfolio].[KURS])+[TBPortfolio].[SPESENCHF]/[TBPortfolio]![WHRKURSPAPIER]) AS SUMME FROM TBPortfolio GROUP BY TBPortfolio.DSN_Valor";
                ExecuteString(sql, cmd);
                // Latest DATUM per DSN_Valor and DSN_Vermoegen, limited to dates not after the
                // WERT of the TBParameter row with CODE ENDA; it starts the chain of the next
                // three views.
                sql = "CREATE VIEW [VWPortfolioMaxDatum] AS SELECT TBPortfolio.DSN_Valor, TBPortfolio.DSN_Vermoegen, Max(TBPortfolio.DATUM) AS [Max von DATUM] FROM TBPortfolio WHERE(((TBPortfolio.DATUM) <= (SELECT WERT FROM TBParameter WHERE CODE =\"ENDA\"))) GROUP BY TBPortfolio.DSN_Valor, TBPortfolio.DSN_Vermoegen";
                ExecuteString(sql, cmd);
                // Chain: among rows on that latest date this view takes the highest AKTION, the
                // next picks the highest DSN among rows with that date and AKTION, and the last
                // returns BESTANDNEU and BASISNEU of that row. So if a valor's latest date holds
                // rows with AKTION 0 (DSN 7) and AKTION 1 (DSN 5 and 9), the row with DSN 9
                // supplies the figures.
                sql = "CREATE VIEW [VWPortfolioMaxDatumAktion] AS SELECT TBPortfolio.DSN_Valor, TBPortfolio.DSN_Vermoegen, TBPortfolio.DATUM, Max(TBPortfolio.AKTION) AS [Max von AKTION] FROM VWPortfolioMaxDatum INNER JOIN TBPortfolio ON(VWPortfolioMaxDatum.[Max von DATUM] = TBPortfolio.DATUM) AND(VWPortfolioMaxDatum.DSN_Vermoegen = TBPortfolio.DSN_Vermoegen) AND(VWPortfolioMaxDatum.DSN_Valor = TBPortfolio.DSN_Valor) GROUP BY TBPortfolio.DSN_Valor, TBPortfolio.DSN_Vermoegen, TBPortfolio.DATUM";
                ExecuteString(sql, cmd);
                sql = "CREATE VIEW [VWPortfolioMaxDatumAktionDSN] AS SELECT TBPortfolio.DSN_Valor, TBPortfolio.DSN_Vermoegen, TBPortfolio.DATUM, Max(TBPortfolio.DSN) AS [Max von DSN] FROM VWPortfolioMaxDatumAktion INNER JOIN TBPortfolio ON(VWPortfolioMaxDatumAktion.DSN_Valor = TBPortfolio.DSN_Valor) AND(VWPortfolioMaxDatumAktion.DSN_Vermoegen = TBPortfolio.DSN_Vermoegen) AND(VWPortfolioMaxDatumAktion.DATUM = TBPortfolio.DATUM) AND(VWPortfolioMaxDatumAktion.[Max von AKTION] = TBPortfolio.AKTION) GROUP BY TBPortfolio.DSN_Valor, TBPortfolio.DSN_Vermoegen, TBPortfolio.DATUM";
                ExecuteString(sql, cmd);
                sql = "CREATE VIEW [VWPortfolioMaxDatumAktionBasis] AS SELECT TBPortfolio.DSN_Valor, TBPortfolio.DSN_Vermoegen, TBPortfolio.BESTANDNEU, TBPortfolio.BASISNEU FROM VWPortfolioMaxDatumAktionDSN INNER JOIN TBPortfolio ON VWPortfolioMaxDatumAktionDSN.[Max von DSN] = TBPortfolio.DSN";
                ExecuteString(sql, cmd);
                // One row per latest portfolio row from the chain, with account text, valor data,
                // the price on its VWMaxDatum date and the rate of the valor's currency; because
                // VWMaxDatum is joined by name, step 5's capped version changes which price is
                // used. ANZAHL is the summed BESTANDNEU of the joined rows.
                sql = "CREATE VIEW [VWPFMBody1] AS SELECT 1 AS RECTYP, TBPortfolio.DSN_Vermoegen, TBKontenplan.KONTOTEXT, TBPortfolio.DSN_Valor, TBValor.VALORTYP, TBValor.BEZEICHNUNG, Sum(TBPortfolio.BESTANDNEU) AS ANZAHL, TBValorUpdate.PREIS, TBWaehrung.WAEHRUNG, TBWaehrung.KURS AS KURS, VWPortfolioMaxDatumAktionDSN.[Max von DSN] AS DSN_Portfolio FROM VWPortfolioMaxDatumAktionDSN INNER JOIN(((((TBPortfolio LEFT JOIN TBKontenplan ON TBPortfolio.DSN_Vermoegen = TBKontenplan.DSN) LEFT JOIN TBValor ON TBPortfolio.DSN_Valor = TBValor.DSN) LEFT JOIN VWMaxDatum ON TBPortfolio.DSN_Valor = VWMaxDatum.DSN_Valor) LEFT JOIN TBValorUpdate ON(VWMaxDatum.[Max von DATUM] = TBValorUpdate.DATUM) AND(VWMaxDatum.DSN_Valor = TBValorUpdate.DSN_Valor)) LEFT JOIN TBWaehrung ON TBValor.WAEHRUNG = TBWaehrung.WAEHRUNG) ON VWPortfolioMaxDatumAktionDSN.[Max von DSN] = TBPortfolio.DSN GROUP BY 1, TBPortfolio.DSN_Vermoegen, TBKontenplan.KONTOTEXT, TBPortfolio.DSN_Valor, TBValor.VALORTYP, TBValor.BEZEICHNUNG, TBValorUpdate.PREIS, TBWaehrung.WAEHRUNG, TBWaehrung.KURS, VWPortfolioMaxDatumAktionDSN.[Max von DSN]";
                ExecuteString(sql, cmd);
                // Adds computed values, with later columns reusing aliases from the same SELECT.
                // Example: ANZAHL 10, PREIS 12, KURS 1.5, BASISNEU 100 and WHRKURSPAPIER 1.5 give
                // WERT 120, WERTCHF 180, BASISNEUCHF 150, NRGEWINN 20 and NRGEWINNCHF 30.
                sql = "CREATE VIEW [VWPFMBody2] AS SELECT VWPFMBody1.RECTYP, VWPFMBody1.DSN_Vermoegen, VWPFMBody1.KONTOTEXT, VWPFMBody1.DSN_Valor, VWPFMBody1.VALORTYP, VWPFMBody1.BEZEICHNUNG, VWPFMBody1.ANZAHL, VWPFMBody1.PREIS, VWPFMBody1.WAEHRUNG, VWPFMBody1.KURS, VWPFMBody1.DSN_Portfolio, TBPortfolio.BASISNEU, [BASISNEU]*[WHRKURSPAPIER] AS BASISNEUCHF, [ANZAHL]*[PREIS] AS WERT, [ANZAHL]*[PREIS]*[KURS] AS WERTCHF, [WERT]-[BASISNEU] AS NRGEWINN, ([WERTCHF]-[BASISNEUCHF]) AS NRGEWINNCHF FROM VWPFMBody1 LEFT JOIN TBPortfolio ON VWPFMBody1.DSN_Portfolio = TBPortfolio.DSN";
                ExecuteString(sql, cmd);
                // One row per TBPortfolio row with AKTION 1. Example: ANZAHL -5, KURS 20,
                // DSCHNITTNEU 15, WHRKURSPAPIER 1 and SUMMECHF 100 give ERLOESFW 100, ERLOES 100,
                // KOSTEN -75 and GEWINN 25.
                sql = "CREATE VIEW [VWPFMGewinnDetail] AS SELECT TBPortfolio.DSN, 1 AS RECTYP, TBPortfolio.DSN_Vermoegen, TBKontenplan.KONTOTEXT, TBPortfolio.DSN_Valor, TBValor.BEZEICHNUNG, TBPortfolio.AKTION, TBPortfolio.ANZAHL, TBPortfolio.DATUM, [ANZAHL]*[KURS]*-1 AS ERLOESFW, TBValor.WAEHRUNG, TBPortfolio.SUMMECHF AS ERLOES, [ANZAHL]*[DSCHNITTNEU]*[WHRKURSPAPIER] AS KOSTEN, [ERLOES]+[KOSTEN] AS GEWINN FROM TBValor INNER JOIN(TBKontenplan INNER JOIN TBPortfolio ON TBKontenplan.DSN = TBPortfolio.DSN_Vermoegen) ON TBValor.DSN = TBPortfolio.DSN_Valor WHERE(((TBPortfolio.AKTION) = 1))";
                ExecuteString(sql, cmd);
                // Totals of VWPFMGewinnDetail per DSN_Vermoegen with RECTYP 2; the detail-only
                // columns are filled with constants so the column list matches the detail view's
                // in name and order.
                sql = "CREATE VIEW [VWPFMGewinnFuss] AS SELECT 0 AS DSN, 2 AS RECTYP, TBPortfolio.DSN_Vermoegen, TBKontenplan.KONTOTEXT, 0 AS DSN_Valor, '' AS BEZEICHNUNG, 0 AS AKTION, Sum(VWPFMGewinnDetail.ANZAHL) AS ANZAHL, '' AS DATUM, 0 AS ERLOESFW, '' AS WAEHRUNG, Sum(VWPFMGewinnDetail.ERLOES) AS ERLOES, Sum(VWPFMGewinnDetail.KOSTEN) AS KOSTEN, Sum(VWPFMGewinnDetail.GEWINN) AS GEWINN FROM TBValor INNER JOIN(TBKontenplan INNER JOIN (TBPortfolio INNER JOIN VWPFMGewinnDetail ON TBPortfolio.DSN = VWPFMGewinnDetail.DSN) ON TBKontenplan.DSN = TBPortfolio.DSN_Vermoegen) ON TBValor.DSN = TBPortfolio.DSN_Valor WHERE(((TBPortfolio.AKTION) = 1)) GROUP BY TBPortfolio.DSN_Vermoegen, TBKontenplan.KONTOTEXT";
                ExecuteString(sql, cmd);
                break;
              case 5:
                // Step 5 drops VWMaxDatum and recreates it with dates capped at the TBParameter
                // value coded ENDA; views that select from it by name, such as VWVorMaxDatum and
                // VWPFMBody1, use the capped dates from then on.
                sql = "DROP VIEW [VWMaxDatum]";
                ExecuteString(sql, cmd);
                sql = "CREATE VIEW [VWMaxDatum] AS SELECT TBValorUpdate.DSN_Valor, Max(TBValorUpdate.DATUM) AS [Max von DATUM] FROM TBValorUpdate WHERE(((TBValorUpdate.DATUM) <= (SELECT WERT FROM TBParameter WHERE CODE = 'ENDA'))) GROUP BY TBValorUpdate.DSN_Valor";
                ExecuteString(sql, cmd);
                // The uncapped form that step 4 created under the name VWMaxDatum lives on under
                // this new name.
                sql = "CREATE VIEW [VWMaxDatumAbsolute] AS SELECT TBValorUpdate.DSN_Valor, Max(TBValorUpdate.DATUM) AS[Max von DATUM] FROM TBValorUpdate GROUP BY TBValorUpdate.DSN_Valor";
                ExecuteString(sql, cmd);
                break;
              case 6:
                ExecuteString("ALTER TABLE [TBPortfolio] ADD BASISNEURAW DOUBLE, DSCHNITTNEURAW DOUBLE", cmd);
                ExecuteString("ALTER TABLE [TBValor] ADD DSN_Waehrung LONG", cmd);
                break;
              case 7:
                // Errors here are ignored so the step also runs on files where some of these views
                // are missing. Each drop is tried on its own, so one missing view does not skip the
                // others.
                try
                {
                  sql = "DROP VIEW [VWKontoblatt]";
                  TryExecuteString(sql, cmd);
                  sql = "DROP VIEW [VWMWStAbrBruttoBetrag]";
                  TryExecuteString(sql, cmd);
                  sql = "DROP VIEW [VWMWStAbrBruttoBetragGruppe]";
                  TryExecuteString(sql, cmd);
                  sql = "DROP VIEW [VWMWStAbrMWStBetrag]";
                  TryExecuteString(sql, cmd);
                  sql = "DROP VIEW [VWMWStAbrMWStBetragGruppe]";
                  TryExecuteString(sql, cmd);
                  sql = "DROP VIEW [VWMWStAbrBetraege]";
                  TryExecuteString(sql, cmd);
                  sql = "DROP VIEW [VWMWSTAbrechnungEffektiv]";
                  TryExecuteString(sql, cmd);
                }
                catch (Exception)
                {
                }
                // With the old views gone, step 7 adds three TBJournal indexes and recreates the
                // seven views in dependency order: each Gruppe view after the view it groups,
                // VWMWStAbrBetraege after both Gruppe views, and VWMWSTAbrechnungEffektiv last.
                sql = "CREATE INDEX [xDSN_KontoHaben] ON [TBJournal] ([DSN_KontoHaben] ASC);";
                ExecuteString(sql, cmd);
                sql = "CREATE INDEX [xDSN_KontoSoll] ON [TBJournal] ([DSN_KontoSoll] ASC);";
                ExecuteString(sql, cmd);
                sql = "CREATE INDEX [xEROEFFNUNG] ON [TBJournal] ([EROEFFNUNG] ASC);";
                ExecuteString(sql, cmd);
                // TBKontenplan is joined twice, once for DSN_KontoSoll and once, aliased
                // TBKontenplan_1, for DSN_KontoHaben; all joins are left joins, so journal rows
                // with missing references still appear with null columns.
                sql = "CREATE VIEW [VWKontoblatt] AS SELECT TBJournal.DSN, 1 AS TYP, TBJournal.DSN_Periode, TBKostenstelle.CODE AS KSTCODE, TBMwstcode.CODE AS MWSTCODE, TBKontenplan.KONTO AS SOLL, TBKontenplan_1.KONTO AS HABEN, TBJournal.BUCHUNG, TBJournal.[INDEX], TBJournal.BUCHTYP, TBJournal.DATUM, TBJournal.BETRAG, TBJournal.BOOKTEXT, TBJournal.OP, TBJournal.BELEG, TBJournal.MWSTBETR, TBJournal.MWSTFIX, TBJournal.EROEFFNUNG, TBKontenplan.KONTOTEXT AS SOLLTEXT, TBKontenplan_1.KONTOTEXT AS HABENTEXT, TBKostenstelle.KOSTENSTELLE, TBWaehrung.WAEHRUNG, TBJournal.BETRAG_FW, TBJournal.KURS_FW, TBJournal.DSN_KontoSoll, TBJournal.DSN_KontoHaben FROM((((TBJournal LEFT JOIN TBKostenstelle ON TBJournal.DSN_Kostenstelle = TBKostenstelle.DSN) LEFT JOIN TBMwstcode ON TBJournal.DSN_Mwstcode = TBMwstcode.DSN) LEFT JOIN TBKontenplan ON TBJournal.DSN_KontoSoll = TBKontenplan.DSN) LEFT JOIN TBKontenplan AS TBKontenplan_1 ON TBJournal.DSN_KontoHaben = TBKontenplan_1.DSN) LEFT JOIN TBWaehrung ON TBJournal.DSN_Waehrung = TBWaehrung.DSN";
                ExecuteString(sql, cmd);
                // Counts and sums journal rows of BUCHTYP 0 or 1 whose DATUM lies between the WERT
                // values of the TBParameter rows coded MWSB and MWSE and whose period equals the
                // MWSP value. BRUTTOBETRAG keeps the sum's sign when the DSN_KontoSoll account has
                // no Mwst code and negates it otherwise: rows of 200 and 300 give 500 or -500.
                sql = "CREATE VIEW [VWMWStAbrBruttoBetrag] AS SELECT TBJournal.DSN_Periode, Count(TBJournal.DSN) AS ANZAHL, IIf([TBMwstcode].[CODE] Is Null,Sum([TBJournal].[BETRAG]),Sum([TBJournal].[BETRAG])*-1) AS BRUTTOBETRAG, TBMwstcode_2.CODE AS MWSTCODE FROM((((TBJournal LEFT JOIN TBKontenplan ON TBJournal.DSN_KontoSoll = TBKontenplan.DSN) LEFT JOIN TBMwstcode ON TBKontenplan.DSN_Mwstcode = TBMwstcode.DSN) LEFT JOIN TBKontenplan AS TBKontenplan_1 ON TBJournal.DSN_KontoHaben = TBKontenplan_1.DSN) LEFT JOIN TBMwstcode AS TBMwstcode_1 ON TBKontenplan_1.DSN_Mwstcode = TBMwstcode_1.DSN) LEFT JOIN TBMwstcode AS TBMwstcode_2 ON TBJournal.DSN_Mwstcode = TBMwstcode_2.DSN WHERE(((TBJournal.BUCHTYP) = 0 Or(TBJournal.BUCHTYP) = 1) AND((TBJournal.DATUM) >= (SELECT WERT FROM[TBParameter] WHERE CODE = 'MWSB') And(TBJournal.DATUM) <= (SELECT WERT FROM[TBParameter] WHERE CODE = 'MWSE'))) GROUP BY TBJournal.DSN_Periode, TBMwstcode_2.CODE, TBMwstcode.CODE, TBMwstcode_1.CODE HAVING(((TBJournal.DSN_Periode) = (SELECT WERT FROM[TBParameter] WHERE CODE = 'MWSP')))";
                ExecuteString(sql, cmd);
                sql = "CREATE VIEW [VWMWStAbrBruttoBetragGruppe] AS SELECT VWMWStAbrBruttoBetrag.DSN_Periode, Sum(VWMWStAbrBruttoBetrag.ANZAHL) AS ANZAHL, Sum(VWMWStAbrBruttoBetrag.BRUTTOBETRAG) AS BRUTTOBETRAG, VWMWStAbrBruttoBetrag.MWSTCODE FROM VWMWStAbrBruttoBetrag GROUP BY VWMWStAbrBruttoBetrag.DSN_Periode, VWMWStAbrBruttoBetrag.MWSTCODE";
                ExecuteString(sql, cmd);
                // Takes BUCHTYP 2 rows within the same date and period bounds, pairs each with the
                // rows sharing its BUCHUNG and keeps groups whose partner has BUCHTYP 0; MWSTCODE
                // comes from the partner's code. The sign rule is the reverse of the gross view:
                // kept when the DSN_KontoSoll account has a Mwst code, negated when it has none.
                sql = "CREATE VIEW [VWMWStAbrMWStBetrag] AS SELECT [TBJournal].[DSN_Periode], IIf([TBMwstcode].[CODE] Is Null,Sum([TBJournal].[BETRAG])*-1,Sum([TBJournal].[BETRAG])) AS MWSTBETRAG, TBMwstcode_2.CODE AS MWSTCODE FROM(((((TBJournal LEFT JOIN TBKontenplan ON[TBJournal].[DSN_KontoSoll] =[TBKontenplan].[DSN]) LEFT JOIN TBMwstcode ON[TBKontenplan].[DSN_Mwstcode]=[TBMwstcode].[DSN]) LEFT JOIN TBKontenplan AS TBKontenplan_1 ON[TBJournal].[DSN_KontoHaben]= TBKontenplan_1.DSN) LEFT JOIN TBMwstcode AS TBMwstcode_1 ON TBKontenplan_1.DSN_Mwstcode = TBMwstcode_1.DSN) INNER JOIN TBJournal AS TBJournal_1 ON[TBJournal].[BUCHUNG]= TBJournal_1.BUCHUNG) LEFT JOIN TBMwstcode AS TBMwstcode_2 ON TBJournal_1.DSN_Mwstcode = TBMwstcode_2.DSN WHERE(((TBJournal.BUCHTYP) = 2) AND((TBJournal.DATUM) >= (SELECT WERT FROM[TBParameter] WHERE CODE = 'MWSB') And(TBJournal.DATUM) <= (SELECT WERT FROM[TBParameter] WHERE CODE = 'MWSE'))) GROUP BY[TBJournal].[DSN_Periode], TBMwstcode_2.CODE, [TBMwstcode].[CODE], TBMwstcode_1.CODE, TBJournal_1.BUCHTYP HAVING(((TBJournal.DSN_Periode) = (SELECT WERT FROM[TBParameter] WHERE CODE = 'MWSP')) AND((TBJournal_1.BUCHTYP) = 0))";
                ExecuteString(sql, cmd);
                sql = "CREATE VIEW [VWMWStAbrMWStBetragGruppe] AS SELECT VWMWStAbrMWStBetrag.DSN_Periode, Sum(VWMWStAbrMWStBetrag.MWSTBETRAG) AS [Summe von MWSTBETRAG], VWMWStAbrMWStBetrag.MWSTCODE FROM VWMWStAbrMWStBetrag GROUP BY VWMWStAbrMWStBetrag.DSN_Periode, VWMWStAbrMWStBetrag.MWSTCODE";
                ExecuteString(sql, cmd);
                // The left join keeps every gross group even when no Mwst amount matches its
                // period and code; MWSTBETRAG is null then.
                sql = "CREATE VIEW [VWMWStAbrBetraege] AS SELECT VWMWStAbrBruttoBetragGruppe.DSN_Periode, VWMWStAbrBruttoBetragGruppe.ANZAHL, VWMWStAbrBruttoBetragGruppe.MWSTCODE, VWMWStAbrBruttoBetragGruppe.BRUTTOBETRAG, VWMWStAbrMWStBetragGruppe.[Summe von MWSTBETRAG] AS MWSTBETRAG FROM VWMWStAbrBruttoBetragGruppe LEFT JOIN VWMWStAbrMWStBetragGruppe ON(VWMWStAbrBruttoBetragGruppe.DSN_Periode = VWMWStAbrMWStBetragGruppe.DSN_Periode) AND(VWMWStAbrBruttoBetragGruppe.MWSTCODE = VWMWStAbrMWStBetragGruppe.MWSTCODE) GROUP BY VWMWStAbrBruttoBetragGruppe.DSN_Periode, VWMWStAbrBruttoBetragGruppe.ANZAHL, VWMWStAbrBruttoBetragGruppe.MWSTCODE, VWMWStAbrBruttoBetragGruppe.BRUTTOBETRAG, VWMWStAbrMWStBetragGruppe.[Summe von MWSTBETRAG]";
                ExecuteString(sql, cmd);
                // The right join keeps every TBMwstcode row, with null counts and amounts when no
                // journal group carries its code, and a null KONTO when its DSN_Kontenplan matches
                // no account.
                sql = "CREATE VIEW [VWMWSTAbrechnungEffektiv] AS SELECT TBMwstcode.DSN, TBMwstcode.MWSTTYP, TBMwstcode.CODE, TBMwstcode.MWSTBEZEICHNUNG, TBMwstcode.MWSTSATZ, TBMwstcode.MWSTBASIS, TBKontenplan.KONTO, VWMWStAbrBetraege.ANZAHL, VWMWStAbrBetraege.BRUTTOBETRAG, VWMWStAbrBetraege.MWSTBETRAG FROM TBKontenplan RIGHT JOIN(TBMwstcode LEFT JOIN VWMWStAbrBetraege ON TBMwstcode.CODE = VWMWStAbrBetraege.MWSTCODE) ON TBKontenplan.DSN = TBMwstcode.DSN_Kontenplan";
                ExecuteString(sql, cmd);
                break;
              // Step 8 replaces the gross and Mwst views; the Gruppe views built on them in step 7
              // select by name and pick up the new definitions.
              case 8:
                sql = "DROP VIEW [VWMWStAbrBruttoBetrag]";
                ExecuteString(sql, cmd);
                sql = "DROP VIEW [VWMWStAbrMWStBetrag]";
                ExecuteString(sql, cmd);
                // Same as step 7's version except that a row with MWSTFIX 0 passes even when its
                // DATUM is before the MWSB bound; the MWSE bound still applies.
                sql = "CREATE VIEW [VWMWStAbrBruttoBetrag] AS SELECT TBJournal.DSN_Periode, Count(TBJournal.DSN) AS ANZAHL, IIf([TBMwstcode].[CODE] Is Null,Sum([TBJournal].[BETRAG]),Sum([TBJournal].[BETRAG])*-1) AS BRUTTOBETRAG, TBMwstcode_2.CODE AS MWSTCODE FROM((((TBJournal LEFT JOIN TBKontenplan ON TBJournal.DSN_KontoSoll = TBKontenplan.DSN) LEFT JOIN TBMwstcode ON TBKontenplan.DSN_Mwstcode = TBMwstcode.DSN) LEFT JOIN TBKontenplan AS TBKontenplan_1 ON TBJournal.DSN_KontoHaben = TBKontenplan_1.DSN) LEFT JOIN TBMwstcode AS TBMwstcode_1 ON TBKontenplan_1.DSN_Mwstcode = TBMwstcode_1.DSN) LEFT JOIN TBMwstcode AS TBMwstcode_2 ON TBJournal.DSN_Mwstcode = TBMwstcode_2.DSN WHERE(((TBJournal.BUCHTYP) = 0 Or(TBJournal.BUCHTYP) = 1) AND(((TBJournal.DATUM) >= (SELECT WERT FROM[TBParameter] WHERE CODE = 'MWSB') OR(TBJournal.MWSTFIX = 0)) And(TBJournal.DATUM) <= (SELECT WERT FROM[TBParameter] WHERE CODE = 'MWSE'))) GROUP BY TBJournal.DSN_Periode, TBMwstcode_2.CODE, TBMwstcode.CODE, TBMwstcode_1.CODE HAVING(((TBJournal.DSN_Periode) = (SELECT WERT FROM[TBParameter] WHERE CODE = 'MWSP')))";
                ExecuteString(sql, cmd);
                // Now pairs each BUCHTYP 2 row with the rows whose DSN_MwstBuchung points at it
                // instead of matching BUCHUNG, and accepts partners of BUCHTYP 0 or 1. Sign: when
                // the partner's code has MWSTTYP 1, the sum is negated if the partner's Soll
                // account code also has MWSTTYP 1 and kept otherwise; for any other partner type
                // it is kept if the Haben account code has MWSTTYP 0 and negated otherwise.
                sql = "CREATE VIEW [VWMWStAbrMWStBetrag] AS SELECT TBJournal.DSN_Periode, IIf([TBMwstcode_2].[MWSTTYP]=1,IIf([TBMwstcode].[MWSTTYP]=1,Sum([TBJournal].[BETRAG]*(-1)),Sum([TBJournal].[BETRAG])),IIf([TBMwstcode_1].[MWSTTYP]=0,Sum([TBJournal].[BETRAG]),Sum([TBJournal].[BETRAG]*(-1)))) AS MWSTBETRAG, TBMwstcode_2.CODE AS MWSTCODE FROM((TBKontenplan LEFT JOIN TBMwstcode ON TBKontenplan.DSN_Mwstcode = TBMwstcode.DSN) RIGHT JOIN((TBJournal AS TBJournal_1 LEFT JOIN TBMwstcode AS TBMwstcode_2 ON TBJournal_1.DSN_Mwstcode = TBMwstcode_2.DSN) INNER JOIN TBJournal ON TBJournal_1.DSN_MwstBuchung = TBJournal.DSN) ON TBKontenplan.DSN = TBJournal_1.DSN_KontoSoll) LEFT JOIN(TBKontenplan AS TBKontenplan_1 LEFT JOIN TBMwstcode AS TBMwstcode_1 ON TBKontenplan_1.DSN_Mwstcode = TBMwstcode_1.DSN) ON TBJournal_1.DSN_KontoHaben = TBKontenplan_1.DSN WHERE(((TBJournal.BUCHTYP) = 2) AND(((TBJournal.DATUM) >= (SELECT WERT FROM[TBParameter] WHERE CODE = 'MWSB') OR(TBJournal_1.MWSTFIX = 0)) And(TBJournal.DATUM) <= (SELECT WERT FROM[TBParameter] WHERE CODE = 'MWSE'))) GROUP BY TBJournal.DSN_Periode, TBMwstcode_2.CODE, TBMwstcode.MWSTTYP, TBMwstcode_1.MWSTTYP, TBMwstcode_2.MWSTTYP, TBMwstcode.CODE, TBMwstcode_1.CODE, TBJournal_1.BUCHTYP HAVING(((TBJournal.DSN_Periode) = (SELECT WERT FROM[TBParameter] WHERE CODE = 'MWSP')) AND((TBJournal_1.BUCHTYP) = 0 Or(TBJournal_1.BUCHTYP) = 1))";
                ExecuteString(sql, cmd);
                break;
              case 9:
                // Step 9: both columns cascade, so deleting a TBPeriode row removes every sequence
                // row that names it on either side.
                ExecuteString("CREATE TABLE [TBPeriodeSequence] (DSN_Periode LONG, DSN_PeriodeNext LONG, FOREIGN KEY(DSN_Periode) REFERENCES TBPeriode(DSN) ON DELETE CASCADE, FOREIGN KEY(DSN_PeriodeNext) REFERENCES TBPeriode(DSN) ON DELETE CASCADE)", cmd);
                break;
              case 10:
                ExecuteString("ALTER TABLE [TBPeriodeSequence] ADD DBNAME VARCHAR(50)", cmd);
                break;
              case 11:
                // Step 11 converts PERMWSTNUMMER to text before the two updates, which then clear
                // the values '-1' and '0'.
                ExecuteString("ALTER TABLE [TBPeriode] ALTER COLUMN [PERMWSTNUMMER] VARCHAR(50)", cmd);
                ExecuteString("UPDATE [TBPeriode] SET [PERMWSTNUMMER] ='' WHERE [PERMWSTNUMMER] = '-1';", cmd);
                ExecuteString("UPDATE [TBPeriode] SET [PERMWSTNUMMER] ='' WHERE [PERMWSTNUMMER] = '0';", cmd);
                break;
              case 12:
                // Step 12 adds VWMwstAbbrBruttoSt: journal rows of BUCHTYP 0 or 1 with a nonzero
                // DSN_Mwstcode inside the MWSB/MWSE dates and the MWSP period, each left-joined to
                // the BUCHTYP 2 rows sharing its BUCHUNG, so it carries the Betrag of both.
                sql = "CREATE VIEW [VWMwstAbbrBruttoSt] AS SELECT Brutto.DSN, Brutto.DSN_Periode, Brutto.DSN_MwstCode, Brutto.DSN_MwstBuchung, Brutto.Buchung, Brutto.DATUM, Brutto.Betrag, Mwst.Betrag, Brutto.Booktext FROM TBJournal AS Brutto LEFT JOIN(SELECT* FROM TBJournal as t WHERE t.BuchTyp = 2) AS Mwst ON Brutto.Buchung = Mwst.Buchung WHERE(((Brutto.DSN_Mwstcode) <> 0) AND((Brutto.BuchTyp)In(0, 1))  AND((Brutto.DATUM) >= (SELECT WERT FROM[TBParameter] WHERE CODE = 'MWSB') And(Brutto.DATUM) <= (SELECT WERT FROM[TBParameter] WHERE CODE = 'MWSE')) AND((Brutto.DSN_Periode) = (SELECT WERT FROM[TBParameter] WHERE CODE = 'MWSP'))); ";
                ExecuteString(sql, cmd);
                sql = "DROP VIEW [VWMWSTAbrechnungEffektiv]";
                ExecuteString(sql, cmd);
                // Rebuilds VWMWSTAbrechnungEffektiv on that view: grouped by code, with First()
                // for code columns not grouped, a count of gross amounts and both sums negated for
                // MWSTTYP 0. The inner join to TBKontenplan drops codes without a matching
                // account, and the two same-named Betrag columns are read as Journal.Brutto.Betrag
                // and Journal.Mwst.Betrag.
                sql = "CREATE VIEW [VWMWSTAbrechnungEffektiv] AS SELECT First(TBMwstcode.DSN) AS DSN, TBMwstcode.MWSTTYP, TBMwstcode.CODE, TBMwstcode.MWSTBEZEICHNUNG, First(TBMwstcode.MWSTSATZ) AS MWSTSATZ, First(TBMwstcode.MWSTBASIS) AS MWSTBASIS, TBKontenplan.KONTO, COUNT(Journal.Brutto.Betrag) AS ANZAHL, IIf(TBMwstcode.MWSTTYP = 0, Sum(Journal.Brutto.Betrag) * (-1), Sum(Journal.Brutto.Betrag)) AS BRUTTOBETRAG, IIf(TBMwstcode.MWSTTYP = 0, Sum(Journal.Mwst.Betrag) * (-1), Sum(Journal.Mwst.Betrag)) AS MWSTBETRAG FROM(TBMwstcode INNER JOIN TBKontenplan ON TBMwstcode.DSN_Kontenplan = TBKontenplan.DSN) LEFT JOIN[VWMwstAbbrBruttoSt] AS Journal ON TBMwstcode.DSN = Journal.DSN_MwstCode GROUP BY TBMwstcode.MWSTTYP, TBMwstcode.CODE, TBMwstcode.MWSTBEZEICHNUNG, TBKontenplan.KONTO; ";
                ExecuteString(sql, cmd);
                break;
              case 13:
                // Step 13 drops the totals view before the view it selects from and recreates them
                // in the opposite order. The new VWMwstAbbrBruttoSt takes the Mwst amount from the
                // row's own MWSTBETR instead of joining BUCHTYP 2 rows.
                sql = "DROP VIEW [VWMWSTAbrechnungEffektiv]";
                ExecuteString(sql, cmd);
                sql = "DROP VIEW [VWMwstAbbrBruttoSt]";
                ExecuteString(sql, cmd);
                sql = "CREATE VIEW[VWMwstAbbrBruttoSt] AS SELECT Brutto.DSN, Brutto.DSN_Periode, Brutto.DSN_MwstCode, Brutto.DSN_MwstBuchung, Brutto.Buchung, Brutto.DATUM, Brutto.Betrag, Brutto.MWSTBETR, Brutto.Booktext FROM TBJournal AS Brutto WHERE(((Brutto.DSN_Periode) = (SELECT WERT FROM[TBParameter] WHERE CODE = 'MWSP')) AND((Brutto.DSN_MwstCode) <> 0) AND((Brutto.DATUM) >= (SELECT WERT FROM[TBParameter] WHERE CODE = 'MWSB') And(Brutto.DATUM) <= (SELECT WERT FROM[TBParameter] WHERE CODE = 'MWSE')) AND((Brutto.BuchTyp)In(0, 1))); ";
                ExecuteString(sql, cmd);
                sql = "CREATE VIEW [VWMWSTAbrechnungEffektiv] AS SELECT First(TBMwstcode.DSN) AS DSN, TBMwstcode.MWSTTYP, TBMwstcode.CODE, TBMwstcode.MWSTBEZEICHNUNG, First(TBMwstcode.MWSTSATZ) AS MWSTSATZ, First(TBMwstcode.MWSTBASIS) AS MWSTBASIS, TBKontenplan.KONTO, Count(Journal.Brutto.Betrag) AS ANZAHL, IIf(TBMwstcode.MWSTTYP = 0, Sum(Journal.Brutto.Betrag) * (-1), Sum(Journal.Brutto.Betrag)) AS BRUTTOBETRAG, IIf(TBMwstcode.MWSTTYP = 0, Sum(Journal.Brutto.MWSTBETR) * (-1), Sum(Journal.Brutto.MWSTBETR)) AS MWSTBETRAG FROM(TBMwstcode INNER JOIN TBKontenplan ON TBMwstcode.DSN_Kontenplan = TBKontenplan.DSN) LEFT JOIN VWMwstAbbrBruttoSt AS Journal ON TBMwstcode.DSN = Journal.DSN_MwstCode GROUP BY TBMwstcode.MWSTTYP, TBMwstcode.CODE, TBMwstcode.MWSTBEZEICHNUNG, TBKontenplan.KONTO;";
                ExecuteString(sql, cmd);
                break;
              case 14:
                // Step 14 repeats that drop-and-recreate order. The inner joins to TBMwstcode and
                // to both accounts drop journal rows whose code or either account has no match.
                sql = "DROP VIEW [VWMWSTAbrechnungEffektiv]";
                ExecuteString(sql, cmd);
                sql = "DROP VIEW [VWMwstAbbrBruttoSt]";
                ExecuteString(sql, cmd);
                // Sign rule: with code MWSTTYP 0 the amounts are kept when the DSN_KontoSoll
                // account has MWSTWIRK set or a Mwst code above 0; with any other MWSTTYP they are
                // kept when the DSN_KontoHaben account has one of these; otherwise both Betrag and
                // MWSTBETR are negated. Example: MWSTTYP 0 and a Soll account with neither turns
                // Betrag 100 into -100.
                sql = "CREATE VIEW[VWMwstAbbrBruttoSt] AS SELECT Brutto.DSN, Brutto.DSN_Periode, Brutto.DSN_MwstCode, Brutto.DSN_MwstBuchung, Brutto.Buchung, Brutto.DATUM, IIF(\t(Code.MWSTTYP=0 AND (PlanVorsteuer.MWSTWIRK OR (PlanVorsteuer.DSN_Mwstcode > 0))) OR (Code.MWSTTYP<>0 AND (PlanMwst.MWSTWIRK OR (PlanMwst.DSN_Mwstcode > 0))), Brutto.Betrag, -1 * Brutto.Betrag) AS Betrag, IIF(\t(Code.MWSTTYP=0 AND (PlanVorsteuer.MWSTWIRK OR (PlanVorsteuer.DSN_Mwstcode > 0))) OR (Code.MWSTTYP<>0 AND (PlanMwst.MWSTWIRK OR (PlanMwst.DSN_Mwstcode > 0))), Brutto.MWSTBETR, -1 * Brutto.MWSTBETR) AS MWSTBETR, Brutto.Booktext FROM ((TBJournal AS Brutto INNER JOIN TBMwstcode AS Code ON Code.DSN = Brutto.DSN_MwstCode) INNER JOIN TBKontenPlan AS PlanMwst ON Brutto.DSN_KontoHaben = PlanMwst.DSN) INNER JOIN TBKontenPlan AS PlanVorsteuer ON Brutto.DSN_KontoSoll = PlanVorsteuer.DSN WHERE ( (Brutto.DSN_Periode = (SELECT WERT FROM[TBParameter] WHERE CODE = 'MWSP')) AND (Brutto.DSN_MwstCode<>0) AND (\tBrutto.DATUM >= (SELECT WERT FROM[TBParameter] WHERE CODE = 'MWSB') And Brutto.DATUM <= (SELECT WERT FROM[TBParameter] WHERE CODE = 'MWSE') ) AND (Brutto.BuchTyp In(0, 1)) );";
                ExecuteString(sql, cmd);
                // The totals view now sums the single Betrag and MWSTBETR columns and still
                // negates both for MWSTTYP 0, so the 100 that the inner view turned into -100
                // shows as 100 here.
                sql = "\tCREATE VIEW [VWMWSTAbrechnungEffektiv] AS SELECT First(TBMwstcode.DSN) AS DSN, TBMwstcode.MWSTTYP, TBMwstcode.CODE, TBMwstcode.MWSTBEZEICHNUNG, First(TBMwstcode.MWSTSATZ) AS MWSTSATZ, First(TBMwstcode.MWSTBASIS) AS MWSTBASIS, TBKontenplan.KONTO, Count(Journal.Betrag) AS ANZAHL,  IIf(TBMwstcode.MWSTTYP=0,Sum(Journal.Betrag)*(-1),Sum(Journal.Betrag)) AS BRUTTOBETRAG, IIf(TBMwstcode.MWSTTYP=0,Sum(Journal.MWSTBETR)*(-1),Sum(Journal.MWSTBETR)) AS MWSTBETRAG FROM (TBMwstcode INNER JOIN TBKontenplan ON TBMwstcode.DSN_Kontenplan = TBKontenplan.DSN) LEFT JOIN VWMwstAbbrBruttoSt AS Journal ON TBMwstcode.DSN = Journal.DSN_MwstCode GROUP BY TBMwstcode.MWSTTYP, TBMwstcode.CODE, TBMwstcode.MWSTBEZEICHNUNG, TBKontenplan.KONTO;";
                ExecuteString(sql, cmd);
                break;
              case 15:
                // Step 15 replaces only VWMwstAbbrBruttoSt; the totals view keeps selecting from
                // it by name. A third case now keeps the sign: neither account has MWSTWIRK or a
                // Mwst code. Example: MWSTTYP 0 with both accounts unflagged keeps Betrag 100
                // where step 14 gave -100.
                sql = "DROP VIEW [VWMwstAbbrBruttoSt]";
                ExecuteString(sql, cmd);
                sql = "CREATE VIEW[VWMwstAbbrBruttoSt] AS SELECT Brutto.DSN, Brutto.DSN_Periode, Brutto.DSN_MwstCode, Brutto.DSN_MwstBuchung, Brutto.Buchung, Brutto.DATUM, IIF(\t(Code.MWSTTYP=0 AND (PlanVorsteuer.MWSTWIRK OR (PlanVorsteuer.DSN_Mwstcode > 0))) OR (Code.MWSTTYP<>0 AND (PlanMwst.MWSTWIRK OR (PlanMwst.DSN_Mwstcode > 0))) OR (PlanVorsteuer.MWSTWIRK = 0 AND PlanVorsteuer.DSN_Mwstcode = 0 AND PlanMwst.MWSTWIRK = 0 AND PlanMwst.DSN_Mwstcode = 0), Brutto.Betrag, -1 * Brutto.Betrag) AS Betrag, IIF(\t(Code.MWSTTYP=0 AND (PlanVorsteuer.MWSTWIRK OR (PlanVorsteuer.DSN_Mwstcode > 0))) OR (Code.MWSTTYP<>0 AND (PlanMwst.MWSTWIRK OR (PlanMwst.DSN_Mwstcode > 0))) OR (PlanVorsteuer.MWSTWIRK = 0 AND PlanVorsteuer.DSN_Mwstcode = 0 AND PlanMwst.MWSTWIRK = 0 AND PlanMwst.DSN_Mwstcode = 0), Brutto.MWSTBETR, -1 * Brutto.MWSTBETR) AS MWSTBETR, Brutto.Booktext FROM ((TBJournal AS Brutto INNER JOIN TBMwstcode AS Code ON Code.DSN = Brutto.DSN_MwstCode) INNER JOIN TBKontenPlan AS PlanMwst ON Brutto.DSN_KontoHaben = PlanMwst.DSN) INNER JOIN TBKontenPlan AS PlanVorsteuer ON Brutto.DSN_KontoSoll = PlanVorsteuer.DSN WHERE ( (\tBrutto.DSN_Periode = (SELECT WERT FROM[TBParameter] WHERE CODE = 'MWSP')) AND (Brutto.DSN_MwstCode<>0) AND (\tBrutto.DATUM >= (SELECT WERT FROM[TBParameter] WHERE CODE = 'MWSB') And Brutto.DATUM <= (SELECT WERT FROM[TBParameter] WHERE CODE = 'MWSE') ) AND (Brutto.BuchTyp In(0, 1)) );";
                ExecuteString(sql, cmd);
                break;
              case 16:
                // Step 16 keeps step 15's sign rule and lets rows with MWSTFIX 0 pass even when
                // dated before the MWSB bound.
                sql = "DROP VIEW [VWMwstAbbrBruttoSt]";
                ExecuteString(sql, cmd);
                sql = "CREATE VIEW[VWMwstAbbrBruttoSt] AS SELECT Brutto.DSN, Brutto.DSN_Periode, Brutto.DSN_MwstCode, Brutto.DSN_MwstBuchung, Brutto.Buchung, Brutto.DATUM, IIF(\t(Code.MWSTTYP=0 AND (PlanVorsteuer.MWSTWIRK OR (PlanVorsteuer.DSN_Mwstcode > 0))) OR (Code.MWSTTYP<>0 AND (PlanMwst.MWSTWIRK OR (PlanMwst.DSN_Mwstcode > 0))) OR (PlanVorsteuer.MWSTWIRK = 0 AND PlanVorsteuer.DSN_Mwstcode = 0 AND PlanMwst.MWSTWIRK = 0 AND PlanMwst.DSN_Mwstcode = 0), Brutto.Betrag, -1 * Brutto.Betrag) AS Betrag, IIF(\t(Code.MWSTTYP=0 AND (PlanVorsteuer.MWSTWIRK OR (PlanVorsteuer.DSN_Mwstcode > 0))) OR (Code.MWSTTYP<>0 AND (PlanMwst.MWSTWIRK OR (PlanMwst.DSN_Mwstcode > 0))) OR (PlanVorsteuer.MWSTWIRK = 0 AND PlanVorsteuer.DSN_Mwstcode = 0 AND PlanMwst.MWSTWIRK = 0 AND PlanMwst.DSN_Mwstcode = 0), Brutto.MWSTBETR, -1 * Brutto.MWSTBETR) AS MWSTBETR, Brutto.Booktext FROM ((TBJournal AS Brutto INNER JOIN TBMwstcode AS Code ON Code.DSN = Brutto.DSN_MwstCode) INNER JOIN TBKontenPlan AS PlanMwst ON Brutto.DSN_KontoHaben = PlanMwst.DSN) INNER JOIN TBKontenPlan AS PlanVorsteuer ON Brutto.DSN_KontoSoll = PlanVorsteuer.DSN WHERE ( (Brutto.DSN_Periode = (SELECT WERT FROM[TBParameter] WHERE CODE = 'MWSP')) AND(Brutto.DSN_MwstCode<>0) AND((Brutto.DATUM >= (SELECT WERT FROM[TBParameter] WHERE CODE = 'MWSB')) OR (Brutto.MWSTFIX = 0)) And(Brutto.DATUM <= (SELECT WERT FROM[TBParameter] WHERE CODE = 'MWSE')) AND(Brutto.BuchTyp In(0, 1)) ); ";
                ExecuteString(sql, cmd);
                break;
              case 17:
                // Step 17 indexes TBJournal.DSN_Periode, which the views above compare against the
                // MWSP value.
                sql = "CREATE INDEX JournalPeriod_INDEX ON TBJournal(DSN_Periode);";
                ExecuteString(sql, cmd);
                break;
            }

            // Commits only after every statement of the step ran; if a statement or the commit
            // throws, the loop increment is skipped and the step number is what the method
            // returns.
            tran.Commit();
            Console.WriteLine("Records are written to database.");
          }
        }
        catch (Exception ex)
        {
          // The log text carries the number of the step that failed and the full exception.
          LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Fatal,
                                          LogManager.LogType.FGMLog, "Winfibu migration: Ver: " + version + " Exc: " + ex);
          // Only the running step's transaction is undone; all earlier steps stay committed.
          if (tran != null)
            tran.Rollback();
          conn.Close();
        }
      }

      // The target version on success, otherwise the failing step's number, or fibuVer itself when
      // opening the connection failed.
      return version;
    }

    /// <summary>
    /// Same scheme as MigrateWinFIBUDb toward target 40: a committed transaction per step in the
    /// usual case, a stop at the first step that throws, and the version reached as result.
    /// Differences: version 0 has an explicit empty case, and step 4 commits part way through.
    /// </summary>
    public int MigrateWfadataDb(string connString, int wfaDataVer)
    {
      int version = wfaDataVer;
      string sql = string.Empty;

      using (OleDbConnection conn = new OleDbConnection(connString))
      {
        OleDbCommand cmd = new OleDbCommand();
        OleDbTransaction tran = null;

        try
        {
          conn.Open();

          for (; version < wfadataCurrentDBVersion; version++)
          {
            tran = conn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
            cmd.Connection = conn;
            cmd.Transaction = tran;

            switch (version)
            {
              case 1:
                // Step 1: one index over EMPFANGERN and EMPFANGERV together.
                sql = "CREATE INDEX [xNAME] ON [DocumentMaster] ([EMPFANGERN] ASC, [EMPFANGERV] ASC);";
                ExecuteString(sql, cmd);
                break;
              case 2:
                sql = "ALTER TABLE [DocumentMaster] ADD DSN_Periode LONG";
                ExecuteString(sql, cmd);
                // Only rows where FIBU > '' holds receive DSN_Periode 2; the rest keep null in the
                // column added just before.
                sql = "UPDATE [DocumentMaster] SET DSN_Periode = 2 WHERE FIBU > ''";
                ExecuteString(sql, cmd);
                break;
              case 3:
                // Step 3 indexes the columns that link child rows to Customer and DocumentMaster,
                // the same columns step 4 turns into foreign keys; the name xDSN_Master is reused
                // on several tables.
                ExecuteString("CREATE INDEX [xDSN_MEMBER] ON [CustomerContact] ([DSN_MEMBER] ASC);", cmd);
                ExecuteString("CREATE INDEX [xDSN_Master] ON [CustomerBilling] ([DSN_Master] ASC);", cmd);
                ExecuteString("CREATE INDEX [xDSN_Master] ON [CustomerDelivery] ([DSN_Master] ASC);", cmd);
                ExecuteString("CREATE INDEX [xDSN_Master] ON [DocumentBilling] ([DSN_Master] ASC);", cmd);
                ExecuteString("CREATE INDEX [xDSN_Master] ON [DocumentDelivery] ([DSN_Master] ASC);", cmd);
                ExecuteString("CREATE INDEX [xDSN_DOCUMENT] ON [DocumentDebitDirect] ([DSN_DOCUMENT] ASC);", cmd);
                break;
              case 4:
                // Step 4 first deletes child rows whose parent no longer exists, found by a left
                // join with a null parent DSN; adding the foreign keys below fails while such rows
                // remain.
                ExecuteString("DELETE FROM [CustomerContact] WHERE [DSN] IN (SELECT CustomerContact.DSN FROM CustomerContact LEFT JOIN Customer ON CustomerContact.DSN_MEMBER = Customer.DSN WHERE(((Customer.DSN)Is Null)))", cmd);
                ExecuteString("DELETE FROM [CustomerBilling] WHERE [DSN] IN (SELECT CustomerBilling.DSN FROM CustomerBilling LEFT JOIN Customer ON CustomerBilling.DSN_Master = Customer.DSN WHERE(((Customer.DSN)Is Null)))", cmd);
                ExecuteString("DELETE FROM [CustomerDelivery] WHERE [DSN] IN (SELECT CustomerDelivery.DSN FROM CustomerDelivery LEFT JOIN Customer ON CustomerDelivery.DSN_Master = Customer.DSN WHERE(((Customer.DSN)Is Null)))", cmd);
                ExecuteString("DELETE FROM [DocumentBilling] WHERE [DSN] IN (SELECT DocumentBilling.DSN FROM DocumentBilling LEFT JOIN DocumentMaster ON DocumentBilling.DSN_Master = DocumentMaster.DSN WHERE(((DocumentMaster.DSN)Is Null)))", cmd);
                ExecuteString("DELETE FROM [DocumentDelivery] WHERE [DSN] IN (SELECT DocumentDelivery.DSN FROM DocumentDelivery LEFT JOIN DocumentMaster ON DocumentDelivery.DSN_Master = DocumentMaster.DSN WHERE(((DocumentMaster.DSN)Is Null)))", cmd);
                ExecuteString("DELETE FROM [DocumentDetail] WHERE [DSN] IN (SELECT DocumentDetail.DSN FROM DocumentDetail LEFT JOIN DocumentMaster ON DocumentDetail.DSN_DOCUMENT = DocumentMaster.DSN WHERE(((DocumentMaster.DSN)Is Null)))", cmd);
                ExecuteString("DELETE FROM [DocumentText] WHERE [DSN] IN (SELECT DocumentText.DSN FROM DocumentText LEFT JOIN DocumentMaster ON DocumentText.DSN_DOCUMENT = DocumentMaster.DSN WHERE(((DocumentMaster.DSN)Is Null)))", cmd);
                ExecuteString("DELETE FROM [DocumentDebitDirect] WHERE [DSN] IN (SELECT DocumentDebitDirect.DSN FROM DocumentDebitDirect LEFT JOIN DocumentMaster ON DocumentDebitDirect.DSN_DOCUMENT = DocumentMaster.DSN WHERE(((DocumentMaster.DSN)Is Null)))", cmd);

                // The deletions are committed before the constraints are added in a second
                // transaction. If a constraint then fails, only that second transaction is rolled
                // back: the deletions stay, 4 is stored as the version, and a rerun repeats the
                // deletions, which then find only rows orphaned since, before retrying the
                // constraints.
                tran.Commit();
                // The new transaction has to be attached to the shared command again, as at the
                // top of each pass.
                tran = conn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                cmd.Connection = conn;
                cmd.Transaction = tran;

                // With ON DELETE CASCADE, deleting a Customer or DocumentMaster row from now on
                // also deletes these child rows.
                ExecuteString("ALTER TABLE [CustomerBilling] ADD FOREIGN KEY (DSN_Master) REFERENCES [Customer] (DSN) ON DELETE CASCADE", cmd);
                ExecuteString("ALTER TABLE [CustomerDelivery] ADD FOREIGN KEY (DSN_Master) REFERENCES [Customer] (DSN) ON DELETE CASCADE", cmd);
                ExecuteString("ALTER TABLE [CustomerContact] ADD FOREIGN KEY (DSN_MEMBER) REFERENCES [Customer] (DSN) ON DELETE CASCADE", cmd);
                ExecuteString("ALTER TABLE [DocumentBilling] ADD FOREIGN KEY (DSN_Master) REFERENCES [DocumentMaster] (DSN) ON DELETE CASCADE", cmd);
                ExecuteString("ALTER TABLE [DocumentDelivery] ADD FOREIGN KEY (DSN_Master) REFERENCES [DocumentMaster] (DSN) ON DELETE CASCADE", cmd);
                ExecuteString("ALTER TABLE [DocumentDetail] ADD FOREIGN KEY (DSN_DOCUMENT) REFERENCES [DocumentMaster] (DSN) ON DELETE CASCADE", cmd);
                ExecuteString("ALTER TABLE [DocumentText] ADD FOREIGN KEY (DSN_DOCUMENT) REFERENCES [DocumentMaster] (DSN) ON DELETE CASCADE", cmd);
                ExecuteString("ALTER TABLE [DocumentDebitDirect] ADD FOREIGN KEY (DSN_DOCUMENT) REFERENCES [DocumentMaster] (DSN) ON DELETE CASCADE", cmd);
                break;
              case 5:
                // Step 5 writes 5 into TBVersion inside its own transaction; UpdatedWfadata later
                // overwrites the value with the version the loop reached.
                ExecuteString("UPDATE TBVersion SET VERSION = 5", cmd);
                break;
              case 6:
                sql = "ALTER TABLE [Customer] ADD OPYN05 BIT NULL, OPYN06 BIT NULL,OPYN07 BIT NULL,OPYN08 BIT NULL,OPYN09 BIT NULL,OPYN10 BIT NULL";
                ExecuteString(sql, cmd);
                sql = "ALTER TABLE [Customer] ADD OPTXT05 VARCHAR(32), OPTXT06 VARCHAR(32),OPTXT07 VARCHAR(32),OPTXT08 VARCHAR(32),OPTXT09 VARCHAR(32),OPTXT10 VARCHAR(32)";
                ExecuteString(sql, cmd);
                break;
              case 7:
                // Step 7 recreates ViewCustomerHistory2 with article number and name from Article;
                // the left joins keep detail rows without an article or document. Two
                // DocumentDetail indexes follow.
                sql = "DROP VIEW [ViewCustomerHistory2]";
                ExecuteString(sql, cmd);
                sql = "CREATE VIEW [ViewCustomerHistory2] AS SELECT DocumentMaster.DSN, DocumentMaster.RECHNUNG, DocumentMaster.GEDRUCKT, DocumentMaster.OFFERTE, DocumentMaster.KONFIRM, DocumentMaster.LIEFER, DocumentMaster.DSN_MEMBER, DocumentDetail.ANZAHL, Article.NUMMER, Article.NAME, DocumentDetail.TEXT, DocumentDetail.VERSION, DocumentDetail.SERIENR, DocumentDetail.POSTEN FROM(DocumentDetail LEFT JOIN Article ON DocumentDetail.DSN_ARTIKEL = Article.DSN) LEFT JOIN DocumentMaster ON DocumentDetail.DSN_DOCUMENT = DocumentMaster.DSN";
                ExecuteString(sql, cmd);
                ExecuteString("CREATE INDEX [xDOCUMENTPOSTEN] ON [DocumentDetail] ([DSN_DOCUMENT] ASC, [POSTEN] ASC);", cmd);
                ExecuteString("CREATE INDEX [xPOSTEN] ON [DocumentDetail] ([POSTEN] ASC);", cmd);
                break;
              case 8:
                sql = "DROP VIEW [ViewCustomerHistory2]";
                break;
              case 9:
                // Step 9 rebuilds four views, each dropped just before its new definition; the
                // long statements are built with += and run once complete. The Brutto view takes
                // BETRAGBRUTTO where the Netto view takes BETRAG; both keep only articles whose
                // TViewArtStatYear.TOTAL is not 0, and that WHERE also removes articles with no
                // TViewArtStatYear row.
                sql = "DROP VIEW [ViewArtStatBrutto]";
                ExecuteString(sql, cmd);
                sql = "CREATE VIEW [ViewArtStatBrutto] AS SELECT Article.DSN, 0 AS TYP, Article.NUMMER, Article.NAME, Article.PREIS, Article.OP1, Article.OP2, Article.OP3, Article.OP4, Article.OP5, Article.OP6, Article.OP7, Article.DSN_SE1, Article.DSN_SE2, Article.DSN_SE3, Article.DSN_SE4, Article.DSN_SE5, Article.DSN_SE6, TViewArtStatYear.TOTAL, TViewArtStatMonth1.TOTAL AS TOTAL1, TViewArtStatMonth2.TOTAL AS TOTAL2, TViewArtStatMonth3.TOTAL AS TOTAL3, TViewArtStatMonth4.TOTAL AS TOTAL4, TViewArtStatMonth5.TOTAL AS TOTAL5, TViewArtStatMonth6.TOTAL AS TOTAL6, TViewArtStatMonth7.TOTAL AS TOTAL7, TViewArtStatMonth8.TOTAL AS TOTAL8, TViewArtStatMonth9.TOTAL AS TOTAL9, TViewArtStatMonth10.TOTAL AS TOTAL10, TViewArtStatMonth11.TOTAL AS TOTAL11, TViewArtStatMonth12.TOTAL AS TOTAL12, TViewArtStatYear.BETRAGBRUTTO AS BETRAG, TViewArtStatMonth1.BETRAGBRUTTO AS BETRAG1, TViewArtStatMonth2.BETRAGBRUTTO AS BETRAG2, TViewArtStatMonth3.BETRAGBRUTTO AS BETRAG3, TViewArtStatMonth4.BETRAGBRUTTO AS BETRAG4, ";
                sql += "TViewArtStatMonth5.BETRAGBRUTTO AS BETRAG5, TViewArtStatMonth6.BETRAGBRUTTO AS BETRAG6, TViewArtStatMonth7.BETRAGBRUTTO AS BETRAG7, TViewArtStatMonth8.BETRAGBRUTTO AS BETRAG8, TViewArtStatMonth9.BETRAGBRUTTO AS BETRAG9, TViewArtStatMonth10.BETRAGBRUTTO AS BETRAG10, TViewArtStatMonth11.BETRAGBRUTTO AS BETRAG11, TViewArtStatMonth12.BETRAGBRUTTO AS BETRAG12 FROM((((((((((((Article LEFT JOIN TViewArtStatMonth10 ON Article.DSN = TViewArtStatMonth10.DSN) LEFT JOIN TViewArtStatMonth11 ON Article.DSN = TViewArtStatMonth11.DSN) LEFT JOIN TViewArtStatMonth9 ON Article.DSN = TViewArtStatMonth9.DSN) LEFT JOIN TViewArtStatMonth8 ON Article.DSN = TViewArtStatMonth8.DSN) LEFT JOIN TViewArtStatMonth7 ON Article.DSN = TViewArtStatMonth7.DSN) LEFT JOIN TViewArtStatMonth12 ON Article.DSN = TViewArtStatMonth12.DSN) LEFT JOIN TViewArtStatMonth3 ON Article.DSN = TViewArtStatMonth3.DSN) ";
                sql += "LEFT JOIN TViewArtStatMonth6 ON Article.DSN = TViewArtStatMonth6.DSN) LEFT JOIN TViewArtStatMonth5 ON Article.DSN = TViewArtStatMonth5.DSN) LEFT JOIN TViewArtStatMonth4 ON Article.DSN = TViewArtStatMonth4.DSN) LEFT JOIN TViewArtStatYear ON Article.DSN = TViewArtStatYear.DSN) LEFT JOIN TViewArtStatMonth1 ON Article.DSN = TViewArtStatMonth1.DSN) LEFT JOIN TViewArtStatMonth2 ON Article.DSN = TViewArtStatMonth2.DSN WHERE(((TViewArtStatYear.TOTAL) <> 0))";
                ExecuteString(sql, cmd);
                sql = "DROP VIEW [ViewArtStatNetto]";
                ExecuteString(sql, cmd);
                sql = "CREATE VIEW [ViewArtStatNetto] AS SELECT Article.DSN, 0 AS TYP, Article.NUMMER, Article.NAME, Article.PREIS, Article.OP1, Article.OP2, Article.OP3, Article.OP4, Article.OP5, Article.OP6, Article.OP7, Article.DSN_SE1, Article.DSN_SE2, Article.DSN_SE3, Article.DSN_SE4, Article.DSN_SE5, Article.DSN_SE6, TViewArtStatYear.TOTAL, TViewArtStatMonth1.TOTAL AS TOTAL1, TViewArtStatMonth2.TOTAL AS TOTAL2, TViewArtStatMonth3.TOTAL AS TOTAL3, TViewArtStatMonth4.TOTAL AS TOTAL4, TViewArtStatMonth5.TOTAL AS TOTAL5, TViewArtStatMonth6.TOTAL AS TOTAL6, TViewArtStatMonth7.TOTAL AS TOTAL7, TViewArtStatMonth8.TOTAL AS TOTAL8, TViewArtStatMonth9.TOTAL AS TOTAL9, TViewArtStatMonth10.TOTAL AS TOTAL10, TViewArtStatMonth11.TOTAL AS TOTAL11, TViewArtStatMonth12.TOTAL AS TOTAL12, TViewArtStatYear.BETRAG, TViewArtStatMonth1.BETRAG AS BETRAG1, TViewArtStatMonth2.BETRAG AS BETRAG2, TViewArtStatMonth3.BETRAG AS BETRAG3, TViewArtStatMonth4.BETRAG AS BETRAG4, ";
                sql += "TViewArtStatMonth5.BETRAG AS BETRAG5, TViewArtStatMonth6.BETRAG AS BETRAG6, TViewArtStatMonth7.BETRAG AS BETRAG7, TViewArtStatMonth8.BETRAG AS BETRAG8, TViewArtStatMonth9.BETRAG AS BETRAG9, TViewArtStatMonth10.BETRAG AS BETRAG10, TViewArtStatMonth11.BETRAG AS BETRAG11, TViewArtStatMonth12.BETRAG AS BETRAG12 FROM((((((((((((Article LEFT JOIN TViewArtStatYear ON Article.DSN = TViewArtStatYear.DSN) LEFT JOIN TViewArtStatMonth1 ON Article.DSN = TViewArtStatMonth1.DSN) LEFT JOIN TViewArtStatMonth2 ON Article.DSN = TViewArtStatMonth2.DSN) LEFT JOIN TViewArtStatMonth11 ON Article.DSN = TViewArtStatMonth11.DSN) LEFT JOIN TViewArtStatMonth12 ON Article.DSN = TViewArtStatMonth12.DSN) LEFT JOIN TViewArtStatMonth10 ON Article.DSN = TViewArtStatMonth10.DSN) LEFT JOIN TViewArtStatMonth4 ON Article.DSN = TViewArtStatMonth4.DSN) ";
                sql += "LEFT JOIN TViewArtStatMonth3 ON Article.DSN = TViewArtStatMonth3.DSN) LEFT JOIN TViewArtStatMonth9 ON Article.DSN = TViewArtStatMonth9.DSN) LEFT JOIN TViewArtStatMonth8 ON Article.DSN = TViewArtStatMonth8.DSN) LEFT JOIN TViewArtStatMonth6 ON Article.DSN = TViewArtStatMonth6.DSN) LEFT JOIN TViewArtStatMonth5 ON Article.DSN = TViewArtStatMonth5.DSN) LEFT JOIN TViewArtStatMonth7 ON Article.DSN = TViewArtStatMonth7.DSN WHERE(((TViewArtStatYear.TOTAL) <> 0))";
                ExecuteString(sql, cmd);
                sql = "DROP VIEW [ViewPostPaket]";
                ExecuteString(sql, cmd);
                // The right join keeps every PostPaket row, with null document columns when its
                // DSN_Rechnung matches no document.
                sql = "CREATE VIEW [ViewPostPaket] AS SELECT PostPaket.DSN, DocumentMaster.EMPFANGERN, DocumentMaster.EMPFANGERV, DocumentMaster.EMPFANGERZ, DocumentMaster.EMPFANGER2, DocumentMaster.EMPFANGER3, DocumentMaster.EMPFANGER4, DocumentMaster.EMPFANGER5, DocumentMaster.EMPFANGER6, DocumentMaster.EMPPLZ, DocumentMaster.RECHNUNG, PostPaket.GEDRUCKT, PostPaket.PRIORITY, PostPaket.SIGNATURE, PostPaket.ASSURANCE, PostPaket.BARCODE, DocumentDelivery.LASTNAME AS DELIVERY_LN, DocumentDelivery.FIRSTNAME AS DELIVERY_FN, DocumentDelivery.ZIP AS DELIVERY_ZIP FROM(DocumentMaster RIGHT JOIN PostPaket ON DocumentMaster.DSN = PostPaket.DSN_Rechnung) LEFT JOIN DocumentDelivery ON DocumentMaster.DSN = DocumentDelivery.DSN_Master";
                ExecuteString(sql, cmd);
                sql = "DROP VIEW [ViewPostBrief]";
                ExecuteString(sql, cmd);
                // The nested right joins keep every PostBrief row, even when it matches no
                // document or no delivery.
                sql = "CREATE VIEW [ViewPostBrief] AS SELECT PostBrief.DSN, DocumentMaster.EMPFANGERN, DocumentMaster.EMPFANGERV, DocumentMaster.EMPFANGERZ, DocumentMaster.EMPFANGER2, DocumentMaster.EMPFANGER3, DocumentMaster.EMPFANGER4, DocumentMaster.EMPFANGER5, DocumentMaster.EMPFANGER6, DocumentMaster.EMPPLZ, DocumentMaster.RECHNUNG, PostBrief.GEDRUCKT, PostBrief.PRIORITY, PostBrief.SIGNATURE, PostBrief.ASSURANCE, PostBrief.BARCODE, DocumentDelivery.LASTNAME AS DELIVERY_LN, DocumentDelivery.FIRSTNAME AS DELIVERY_FN, DocumentDelivery.ZIP AS DELIVERY_ZIP FROM DocumentDelivery RIGHT JOIN(DocumentMaster RIGHT JOIN PostBrief ON DocumentMaster.DSN = PostBrief.DSN_Rechnung) ON DocumentDelivery.DSN_Master = DocumentMaster.DSN";
                ExecuteString(sql, cmd);
                break;
              case 10:
                sql = "ALTER TABLE [Article] ADD ETI_TYP LONG, ETI_APOST BIT NULL,ETI_SIGNATURE BIT NULL,ETI_ASSURANCE BIT NULL";
                ExecuteString(sql, cmd);
                break;
              case 11:
                // Step 11: the new SPRACHE column is set to 1 on every existing CustomerTitle row;
                // the statements after it add FIRMA to five tables plus two import columns.
                sql = "ALTER TABLE [CustomerTitle] ADD SPRACHE smallint";
                ExecuteString(sql, cmd);
                sql = "UPDATE [CustomerTitle] SET SPRACHE = 1";
                ExecuteString(sql, cmd);
                sql = "ALTER TABLE [Customer] ADD FIRMA VARCHAR(50)";
                ExecuteString(sql, cmd);
                sql = "ALTER TABLE [CustomerBilling] ADD FIRMA VARCHAR(50)";
                ExecuteString(sql, cmd);
                sql = "ALTER TABLE [CustomerDelivery] ADD FIRMA VARCHAR(50)";
                ExecuteString(sql, cmd);
                sql = "ALTER TABLE [DocumentBilling] ADD FIRMA VARCHAR(50)";
                ExecuteString(sql, cmd);
                sql = "ALTER TABLE [DocumentDelivery] ADD FIRMA VARCHAR(50)";
                ExecuteString(sql, cmd);
                sql = "ALTER TABLE [ImportShopMaster] ADD DSN_OrderChannel LONG";
                ExecuteString(sql, cmd);
                sql = "ALTER TABLE [ImportShopDetail] ADD VERSION VARCHAR(16)";
                ExecuteString(sql, cmd);
                break;
              case 12:
                sql = "CREATE TABLE [DocumentDetailNote] ( [DSN] COUNTER PRIMARY KEY, [DSN_DocumentDetail] LONG, [BLOCK] SHORT, [NOTE] VARCHAR(255), FOREIGN KEY(DSN_DocumentDetail) REFERENCES[DocumentDetail](DSN) ON DELETE CASCADE)";
                ExecuteString(sql, cmd);
                ExecuteString("CREATE INDEX [xDSN_DocumentDetail] ON [DocumentDetailNote] ([DSN_DocumentDetail] ASC);", cmd);
                ExecuteString("CREATE INDEX [xBLOCK] ON [DocumentDetailNote] ([DSN_DocumentDetail] ASC, [BLOCK] ASC);", cmd);
                break;
              case 13:
                sql = "ALTER TABLE [MemberType] ADD [BESCHREIBUNG] VARCHAR (255)";
                ExecuteString(sql, cmd);
                break;
              case 14:
                // Step 14 creates DocumentEBPP and then adds its cascading foreign key to
                // DocumentMaster in a separate statement.
                sql = "CREATE TABLE [DocumentEBPP] ( [DSN] COUNTER PRIMARY KEY, [DSN_Document] LONG, [EBPP_TYPE] smallint, [BLG] bit, [EBPP_ID] VARCHAR(100), [PERIODE] LONG, [FAELLIG] VARCHAR(8), [GESENDET] VARCHAR(8), [STATUS] smallint, [STATUSTEXT] VARCHAR(250), DSN_ESRConfig LONG)";
                ExecuteString(sql, cmd);
                ExecuteString("ALTER TABLE [DocumentEBPP] ADD FOREIGN KEY (DSN_Document) REFERENCES [DocumentMaster] (DSN) ON DELETE CASCADE", cmd);
                sql = "ALTER TABLE [Customer] ADD BILLPNSLIP bit, BILLBPSLIP bit, BILLPNDETAIL nvarchar (32), BILLBPDETAIL nvarchar (100)";
                ExecuteString(sql, cmd);
                // DDJ, DDE and DDS become smallint and are then normalised: any nonzero value
                // becomes 1, so -1 turns into 1 and 0 stays 0.
                ExecuteString("ALTER TABLE [Customer] ALTER COLUMN DDJ smallint", cmd);
                ExecuteString("ALTER TABLE [Customer] ALTER COLUMN DDE smallint", cmd);
                ExecuteString("ALTER TABLE [Customer] ALTER COLUMN DDS smallint", cmd);
                ExecuteString("UPDATE [Customer] SET [DDJ] = 1 WHERE DDJ <> 0", cmd);
                ExecuteString("UPDATE [Customer] SET [DDS] = 1 WHERE DDS <> 0", cmd);
                ExecuteString("UPDATE [Customer] SET [DDE] = 1 WHERE DDE <> 0", cmd);
                // The inner join to DocumentEBPP limits the view to documents with an EBPP row,
                // one output row per EBPP row; Customer and ESRConfig are left joined, so missing
                // ones leave their columns null. DocumentEBPP.FAELLIG is renamed FAELLIG_DATUM
                // because DocumentMaster.FAELLIG is selected as well.
                sql = "CREATE VIEW [ViewDocumentEBPP] AS SELECT DocumentEBPP.DSN, DocumentEBPP.DSN_Document, DocumentEBPP.EBPP_TYPE, DocumentEBPP.BLG, DocumentEBPP.EBPP_ID, DocumentEBPP.FAELLIG AS FAELLIG_DATUM, DocumentEBPP.GESENDET, DocumentEBPP.STATUS, DocumentEBPP.STATUSTEXT, Customer.MEM, DocumentMaster.DSN_OrderChannel, DocumentMaster.DSN_ESRConfig, DocumentMaster.RECHNUNG, DocumentMaster.TOTAL, DocumentMaster.BESTELLT, DocumentMaster.ORDERNR, DocumentMaster.ERSTELLT, DocumentMaster.GEDRUCKT, DocumentMaster.BEZAHLT, DocumentMaster.MAHNUNG1, DocumentMaster.MAHNUNG2, DocumentMaster.MAHNUNG3, DocumentMaster.LIEFERUNG, DocumentMaster.ORTDATUM, DocumentMaster.DSN_CustomerTitle, DocumentMaster.EMPFANGERV, DocumentMaster.EMPFANGERN, DocumentMaster.EMPFANGERZ, DocumentMaster.EMPFANGER2, DocumentMaster.EMPFANGER3, DocumentMaster.EMPFANGER4, DocumentMaster.EMPFANGER5, DocumentMaster.EMPFANGER6, DocumentMaster.TITEL, DocumentMaster.ANREDE, DocumentMaster.FAELLIG, DocumentMaster.DEBITOR, DocumentMaster.FIBU, DocumentMaster.BUCHUNG, DocumentMaster.SPRACHE, DocumentMaster.LASTDOK, DocumentMaster.EMPPROFDR, DocumentMaster.EMPKONTAKT, DocumentMaster.EMPPLZ, DocumentMaster.EMPLAND, DocumentMaster.OFFERTE, DocumentMaster.KONFIRM, DocumentMaster.LIEFER, DocumentMaster.OFF_SB, DocumentMaster.CON_SB, DocumentMaster.FAK_SB, DocumentMaster.LIE_SB, DocumentMaster.MA1_SB, DocumentMaster.MA2_SB, DocumentMaster.MA3_SB, DocumentMaster.DSN_Periode, ESRConfig.ABSENDER1, ESRConfig.ABSENDER2, ESRConfig.ABSENDER3, ESRConfig.ABSENDER4, ESRConfig.BESRID, ESRConfig.BANKVESR, ESRConfig.ESRTYPE, ESRConfig.BANKBC, ESRConfig.WHR FROM((DocumentMaster LEFT JOIN Customer ON DocumentMaster.DSN_MEMBER = Customer.DSN) INNER JOIN DocumentEBPP ON DocumentMaster.DSN = DocumentEBPP.DSN_Document) LEFT JOIN ESRConfig ON DocumentMaster.DSN_ESRConfig = ESRConfig.DSN";
                ExecuteString(sql, cmd);
                break;
              case 15:
                sql = "CREATE TABLE [MemberTypeSTV] ( [DSN] COUNTER PRIMARY KEY, [KATEGORIE] VARCHAR(50), [ZUSATZ] VARCHAR(50), [RIEGE] VARCHAR(50), [BEITRAG] DOUBLE, [KONTO] VARCHAR(11))";
                ExecuteString(sql, cmd);
                // Deleting a Customer cascades to its link rows, while NO ACTION on
                // DSN_MemberTypeSTV blocks deleting a MemberTypeSTV row that links still
                // reference.
                sql = "CREATE TABLE [MemberTypeSTVLink] ( [DSN] COUNTER PRIMARY KEY, [DSN_Member] LONG, [DSN_MemberTypeSTV] LONG, [EINTRITT] VARCHAR(8), [AUSTRITT] VARCHAR(8), FOREIGN KEY(DSN_Member) REFERENCES[Customer](DSN) ON DELETE CASCADE, FOREIGN KEY(DSN_MemberTypeSTV) REFERENCES[MemberTypeSTV](DSN) ON DELETE NO ACTION)";
                ExecuteString(sql, cmd);
                break;
              case 16:
                // Step 16 clears references whose parent lookup finds no match, using the GetSQL_
                // helpers, so that step 17 can add foreign keys on these columns; the columns and
                // parent tables correspond one for one between the two steps.
                sql = GetSQL_NULLtoCustomerTitle("Customer");
                ExecuteString(sql, cmd);
                sql = GetSQL_NULLtoCustomerTitle("DocumentMaster");
                ExecuteString(sql, cmd);
                sql = GetSQL_NULLtoCustomerTitle("CustomerBilling");
                ExecuteString(sql, cmd);
                sql = GetSQL_NULLtoCustomerTitle("DocumentBilling");
                ExecuteString(sql, cmd);
                sql = GetSQL_NULLtoCustomerTitle("CustomerDelivery");
                ExecuteString(sql, cmd);
                sql = GetSQL_NULLtoCustomerTitle("DocumentDelivery");
                ExecuteString(sql, cmd);
                sql = GetSQL_CustomerNULLtoFunction("DSN_FU1");
                ExecuteString(sql, cmd);
                sql = GetSQL_CustomerNULLtoFunction("DSN_FU2");
                ExecuteString(sql, cmd);
                sql = GetSQL_CustomerNULLtoFunction("DSN_FU3");
                ExecuteString(sql, cmd);
                sql = GetSQL_CustomerNULLtoFunction("DSN_FU4");
                ExecuteString(sql, cmd);
                sql = GetSQL_CustomerNULLtoFunction("DSN_FU5");
                ExecuteString(sql, cmd);
                sql = GetSQL_CustomerNULLtoFunction("DSN_FU6");
                ExecuteString(sql, cmd);
                sql = GetSQL_CustomerNULLtoCost("DSN_CO1");
                ExecuteString(sql, cmd);
                sql = GetSQL_CustomerNULLtoCost("DSN_CO2");
                ExecuteString(sql, cmd);
                sql = GetSQL_CustomerNULLtoCost("DSN_CO3");
                ExecuteString(sql, cmd);
                sql = GetSQL_CustomerNULLtoCost("DSN_CO4");
                ExecuteString(sql, cmd);
                sql = GetSQL_CustomerNULLtoCost("DSN_CO5");
                ExecuteString(sql, cmd);
                sql = GetSQL_CustomerNULLtoCost("DSN_CO6");
                ExecuteString(sql, cmd);
                sql = GetSQL_CustomerNULLtoMemberType("DSN_MemberType");
                ExecuteString(sql, cmd);
                sql = GetSQL_CustomerNULLtoMemberType("DSN_MemberTypeEx");
                ExecuteString(sql, cmd);
                sql = GetSQL_DocumentDetailNULLtoArticle("DSN_Artikel");
                ExecuteString(sql, cmd);
                break;
              case 17:
                // Step 17 adds those keys with ON DELETE NO ACTION, so referenced CustomerTitle,
                // Functions, MemberCost, MemberType and Article rows can no longer be deleted
                // while in use; null values remain allowed.
                sql = GetSQL_SetFKConstraint("Customer", "DSN_CustomerTitle", "CustomerTitle");
                ExecuteString(sql, cmd);
                sql = GetSQL_SetFKConstraint("DocumentMaster", "DSN_CustomerTitle", "CustomerTitle");
                ExecuteString(sql, cmd);
                sql = GetSQL_SetFKConstraint("CustomerBilling", "DSN_CustomerTitle", "CustomerTitle");
                ExecuteString(sql, cmd);
                sql = GetSQL_SetFKConstraint("DocumentBilling", "DSN_CustomerTitle", "CustomerTitle");
                ExecuteString(sql, cmd);
                sql = GetSQL_SetFKConstraint("CustomerDelivery", "DSN_CustomerTitle", "CustomerTitle");
                ExecuteString(sql, cmd);
                sql = GetSQL_SetFKConstraint("DocumentDelivery", "DSN_CustomerTitle", "CustomerTitle");
                ExecuteString(sql, cmd);
                sql = GetSQL_SetFKConstraint("Customer", "DSN_FU1", "Functions");
                ExecuteString(sql, cmd);
                sql = GetSQL_SetFKConstraint("Customer", "DSN_FU2", "Functions");
                ExecuteString(sql, cmd);
                sql = GetSQL_SetFKConstraint("Customer", "DSN_FU3", "Functions");
                ExecuteString(sql, cmd);
                sql = GetSQL_SetFKConstraint("Customer", "DSN_FU4", "Functions");
                ExecuteString(sql, cmd);
                sql = GetSQL_SetFKConstraint("Customer", "DSN_FU5", "Functions");
                ExecuteString(sql, cmd);
                sql = GetSQL_SetFKConstraint("Customer", "DSN_FU6", "Functions");
                ExecuteString(sql, cmd);
                sql = GetSQL_SetFKConstraint("Customer", "DSN_CO1", "MemberCost");
                ExecuteString(sql, cmd);
                sql = GetSQL_SetFKConstraint("Customer", "DSN_CO2", "MemberCost");
                ExecuteString(sql, cmd);
                sql = GetSQL_SetFKConstraint("Customer", "DSN_CO3", "MemberCost");
                ExecuteString(sql, cmd);
                sql = GetSQL_SetFKConstraint("Customer", "DSN_CO4", "MemberCost");
                ExecuteString(sql, cmd);
                sql = GetSQL_SetFKConstraint("Customer", "DSN_CO5", "MemberCost");
                ExecuteString(sql, cmd);
                sql = GetSQL_SetFKConstraint("Customer", "DSN_CO6", "MemberCost");
                ExecuteString(sql, cmd);
                sql = GetSQL_SetFKConstraint("Customer", "DSN_MemberType", "MemberType");
                ExecuteString(sql, cmd);
                sql = GetSQL_SetFKConstraint("Customer", "DSN_MemberTypeEx", "MemberType");
                ExecuteString(sql, cmd);
                sql = GetSQL_SetFKConstraint("DocumentDetail", "DSN_Artikel", "Article");
                ExecuteString(sql, cmd);
                break;
              case 18:
                // Step 18 adds eight DocumentMaster indexes; xBEZAHLT covers BEZAHLT and GEDRUCKT
                // together.
                sql = "CREATE INDEX [xBEZAHLT] ON [DocumentMaster] ([BEZAHLT] ASC, [GEDRUCKT] ASC);";
                ExecuteString(sql, cmd);
                sql = "CREATE INDEX [xLIEFERUNG] ON [DocumentMaster] ([LIEFERUNG] ASC);";
                ExecuteString(sql, cmd);
                sql = "CREATE INDEX [xMAHNUNG1] ON [DocumentMaster] ([MAHNUNG1] ASC);";
                ExecuteString(sql, cmd);
                sql = "CREATE INDEX [xMAHNUNG2] ON [DocumentMaster] ([MAHNUNG2] ASC);";
                ExecuteString(sql, cmd);
                sql = "CREATE INDEX [xMAHNUNG3] ON [DocumentMaster] ([MAHNUNG3] ASC);";
                ExecuteString(sql, cmd);
                sql = "CREATE INDEX [xBUCHUNG] ON [DocumentMaster] ([BUCHUNG] ASC);";
                ExecuteString(sql, cmd);
                sql = "CREATE INDEX [xTITEL] ON [DocumentMaster] ([TITEL] ASC);";
                ExecuteString(sql, cmd);
                sql = "CREATE INDEX [xANREDE] ON [DocumentMaster] ([ANREDE] ASC);";
                ExecuteString(sql, cmd);
                break;
              case 19:
                // The MAHN columns are added first; the recreated view below selects them at its
                // end.
                sql = "ALTER TABLE [DocumentEBPP] ADD [MAHNTYP] smallint, [MAHNORT] VARCHAR (50), [MAHNDATUM] VARCHAR (50), [MAHNTITEL] VARCHAR (50), [MAHNANREDE] VARCHAR (50), [MAHNTEXT] VARCHAR (250) ";
                ExecuteString(sql, cmd);
                sql = "DROP VIEW [ViewDocumentEBPP]";
                ExecuteString(sql, cmd);
                sql = "CREATE VIEW [ViewDocumentEBPP] AS SELECT DocumentEBPP.DSN, DocumentEBPP.DSN_Document, DocumentEBPP.EBPP_TYPE, DocumentEBPP.BLG, DocumentEBPP.EBPP_ID, DocumentEBPP.FAELLIG AS FAELLIG_DATUM, DocumentEBPP.GESENDET, DocumentEBPP.STATUS, DocumentEBPP.STATUSTEXT, Customer.MEM, DocumentMaster.DSN_OrderChannel, DocumentMaster.DSN_ESRConfig, DocumentMaster.RECHNUNG, DocumentMaster.TOTAL, DocumentMaster.BESTELLT, DocumentMaster.ORDERNR, DocumentMaster.ERSTELLT, DocumentMaster.GEDRUCKT, DocumentMaster.BEZAHLT, DocumentMaster.MAHNUNG1, DocumentMaster.MAHNUNG2, DocumentMaster.MAHNUNG3, DocumentMaster.LIEFERUNG, DocumentMaster.ORTDATUM, DocumentMaster.DSN_CustomerTitle, DocumentMaster.EMPFANGERV, DocumentMaster.EMPFANGERN, DocumentMaster.EMPFANGERZ, DocumentMaster.EMPFANGER2, DocumentMaster.EMPFANGER3, DocumentMaster.EMPFANGER4, DocumentMaster.EMPFANGER5, DocumentMaster.EMPFANGER6, DocumentMaster.TITEL, DocumentMaster.ANREDE, DocumentMaster.FAELLIG, DocumentMaster.DEBITOR, DocumentMaster.FIBU, DocumentMaster.BUCHUNG, DocumentMaster.SPRACHE, DocumentMaster.LASTDOK, DocumentMaster.EMPPROFDR, DocumentMaster.EMPKONTAKT, DocumentMaster.EMPPLZ, DocumentMaster.EMPLAND, DocumentMaster.OFFERTE, DocumentMaster.KONFIRM, DocumentMaster.LIEFER, DocumentMaster.OFF_SB, DocumentMaster.CON_SB, DocumentMaster.FAK_SB, DocumentMaster.LIE_SB, DocumentMaster.MA1_SB, DocumentMaster.MA2_SB, DocumentMaster.MA3_SB, DocumentMaster.DSN_Periode, ESRConfig.ABSENDER1, ESRConfig.ABSENDER2, ESRConfig.ABSENDER3, ESRConfig.ABSENDER4, ESRConfig.BESRID, ESRConfig.BANKVESR, ESRConfig.ESRTYPE, ESRConfig.BANKBC, ESRConfig.WHR, DocumentEBPP.MAHNTYP, DocumentEBPP.MAHNORT, DocumentEBPP.MAHNDATUM, DocumentEBPP.MAHNTITEL, DocumentEBPP.MAHNANREDE, DocumentEBPP.MAHNTEXT FROM((DocumentMaster LEFT JOIN Customer ON DocumentMaster.DSN_MEMBER = Customer.DSN) LEFT JOIN ESRConfig ON DocumentMaster.DSN_ESRConfig = ESRConfig.DSN) INNER JOIN DocumentEBPP ON DocumentMaster.DSN = DocumentEBPP.DSN_Document";
                ExecuteString(sql, cmd);
                break;
              case 20:
                // Step 20 creates CustomerAXLDirty with one index over MEMBERNUMMER and DATUMZEIT
                // together.
                sql = "CREATE TABLE [CustomerAXLDirty] ( [DSN] COUNTER PRIMARY KEY, [MEMBERNUMMER] LONG, [DIRTY_TYPE] smallint, [DATUMZEIT] VARCHAR(14), [NUTZER] VARCHAR(50))";
                ExecuteString(sql, cmd);
                ExecuteString("CREATE INDEX [xMEMBERNUMMER] ON [CustomerAXLDirty] ([MEMBERNUMMER] ASC, [DATUMZEIT] ASC);", cmd);
                // Both drops share one try, unlike the separate TryExecuteString calls in WinFibu
                // step 7, so when the first drop throws the second is not attempted.
                try
                {
                  sql = "DROP VIEW [VWAXLplusMemberTypeCount]";
                  ExecuteString(sql, cmd);
                  sql = "DROP VIEW [VWAXLplusMemberType]";
                  ExecuteString(sql, cmd);
                }
                catch (Exception)
                {
                }
                // One row per member: MEMBERSHIPS counts its link rows and DSN is the highest link
                // DSN.
                sql = "CREATE VIEW [VWAXLplusMemberTypeCount] AS SELECT Max(MemberTypeSTVLink.DSN) AS DSN, MemberTypeSTVLink.DSN_Member, Count(MemberTypeSTVLink.DSN_MemberTypeSTV) AS MEMBERSHIPS FROM MemberTypeSTVLink GROUP BY MemberTypeSTVLink.DSN_Member";
                ExecuteString(sql, cmd);
                // One row per member, using the link the subquery picks by earliest EINTRITT and
                // then lowest DSN. With one membership it shows that type's fields, and
                // AXLPLUSTYPE joins KATEGORIE, ZUSATZ and RIEGE with '/', skipping null parts:
                // KATEGORIE A, ZUSATZ null and RIEGE R give A/R. With more than one, KATEGORIE and
                // AXLPLUSTYPE show '*' and the other text columns are empty.
                sql = "CREATE VIEW [VWAXLplusMemberType] AS SELECT mt1.DSN, mt1.DSN_Member, mt1.DSN_MemberTypeSTV, IIf([VWAXLplusMemberTypeCount].[MEMBERSHIPS] = 1,[MemberTypeSTV].[KATEGORIE],'*') AS KATEGORIE, IIf([VWAXLplusMemberTypeCount].[MEMBERSHIPS] = 1, [MemberTypeSTV].[ZUSATZ],'') AS ZUSATZ, IIf([VWAXLplusMemberTypeCount].[MEMBERSHIPS] = 1,[MemberTypeSTV].[RIEGE],'') AS RIEGE, IIf([VWAXLplusMemberTypeCount].[MEMBERSHIPS] = 1,mt1.EINTRITT,'') AS EINTRITT, IIf([VWAXLplusMemberTypeCount].[MEMBERSHIPS] = 1,mt1.AUSTRITT,'') AS AUSTRITT, [VWAXLplusMemberTypeCount].[MEMBERSHIPS], IIf([VWAXLplusMemberTypeCount].[MEMBERSHIPS] = 1,[MemberTypeSTV].[KATEGORIE] + IIf([MemberTypeSTV].[ZUSATZ] Is Null,'','/' +[MemberTypeSTV].[ZUSATZ])+IIf([MemberTypeSTV].[RIEGE] Is Null,'','/' +[MemberTypeSTV].[RIEGE]),'*') AS AXLPLUSTYPE FROM(MemberTypeSTVLink AS mt1 LEFT JOIN VWAXLplusMemberTypeCount ON mt1.DSN_Member =[VWAXLplusMemberTypeCount].[DSN_Member]) LEFT JOIN MemberTypeSTV ON mt1.DSN_MemberTypeSTV =[MemberTypeSTV].[DSN] WHERE(((mt1.DSN) = (Select top 1 DSN From MemberTypeSTVLink mt2 WHERE mt1.DSN_Member = mt2.DSN_MEMBER ORDER BY mt2.EINTRITT, mt2.DSN)))";
                ExecuteString(sql, cmd);
                break;
              case 21:
                // Step 21: BILLPAYID is added to Article and set to 0 on all rows, AKTIV is set to
                // 1 on all Article rows, and Functions gets its own AKTIV column, also set to 1
                // everywhere.
                sql = "ALTER TABLE [Article] ADD [BILLPAYID] BIT NULL";
                ExecuteString(sql, cmd);
                ExecuteString("UPDATE [Article] SET [BILLPAYID]=0", cmd);
                ExecuteString("UPDATE [Article] SET [AKTIV]=1", cmd);
                sql = "ALTER TABLE [Functions] ADD [AKTIV] BIT NULL";
                ExecuteString(sql, cmd);
                ExecuteString("UPDATE [Functions] SET [AKTIV]=1", cmd);
                sql = "ALTER TABLE [Customer] ADD [BILLPAYID] VARCHAR (16)";
                ExecuteString(sql, cmd);
                sql = "CREATE TABLE [Filter] ( [DSN] COUNTER PRIMARY KEY, [TYP] SHORT, [NAME] VARCHAR(50), [DESCRIPTION] VARCHAR(250), [FILTER1] VARCHAR(250), [FILTER2] VARCHAR(250), [FILTER3] VARCHAR(250))";
                ExecuteString(sql, cmd);
                break;
              case 22:
                sql = "ALTER TABLE [Article] ADD [DSN_SE_Customer] LONG NULL";
                ExecuteString(sql, cmd);
                break;
              case 23:
                // Step 23 adds BILLERID to ESRConfig before ViewDocumentEBPP is recreated, because
                // the new definition selects it along with ESRConfig.DSN as ESRConfigDSN and
                // BANKCODE.
                sql = "ALTER TABLE [Customer] ADD [BILLYBDETAIL] VARCHAR (32),[BILLYBSLIP] BIT NULL";
                ExecuteString(sql, cmd);
                sql = "ALTER TABLE [ESRConfig] ADD [BILLERID] VARCHAR (32)";
                ExecuteString(sql, cmd);
                sql = "DROP VIEW [ViewDocumentEBPP]";
                ExecuteString(sql, cmd);
                sql = "CREATE VIEW [ViewDocumentEBPP] AS SELECT DocumentEBPP.DSN, DocumentEBPP.DSN_Document, DocumentEBPP.EBPP_TYPE, DocumentEBPP.BLG, DocumentEBPP.EBPP_ID, DocumentEBPP.FAELLIG AS FAELLIG_DATUM, DocumentEBPP.GESENDET, DocumentEBPP.STATUS, DocumentEBPP.STATUSTEXT, Customer.MEM, DocumentMaster.DSN_OrderChannel, DocumentMaster.DSN_ESRConfig, DocumentMaster.RECHNUNG, DocumentMaster.TOTAL, DocumentMaster.BESTELLT, DocumentMaster.ORDERNR, DocumentMaster.ERSTELLT, DocumentMaster.GEDRUCKT, DocumentMaster.BEZAHLT, DocumentMaster.MAHNUNG1, DocumentMaster.MAHNUNG2, DocumentMaster.MAHNUNG3, DocumentMaster.LIEFERUNG, DocumentMaster.ORTDATUM, DocumentMaster.DSN_CustomerTitle, DocumentMaster.EMPFANGERV, DocumentMaster.EMPFANGERN, DocumentMaster.EMPFANGERZ, DocumentMaster.EMPFANGER2, DocumentMaster.EMPFANGER3, DocumentMaster.EMPFANGER4, DocumentMaster.EMPFANGER5, DocumentMaster.EMPFANGER6, DocumentMaster.TITEL, DocumentMaster.ANREDE, DocumentMaster.FAELLIG, DocumentMaster.DEBITOR, DocumentMaster.FIBU, DocumentMaster.BUCHUNG, DocumentMaster.SPRACHE, ";
                sql += "DocumentMaster.LASTDOK, DocumentMaster.EMPPROFDR, DocumentMaster.EMPKONTAKT, DocumentMaster.EMPPLZ, DocumentMaster.EMPLAND, DocumentMaster.OFFERTE, DocumentMaster.KONFIRM, DocumentMaster.LIEFER, DocumentMaster.OFF_SB, DocumentMaster.CON_SB, DocumentMaster.FAK_SB, DocumentMaster.LIE_SB, DocumentMaster.MA1_SB, DocumentMaster.MA2_SB, DocumentMaster.MA3_SB, DocumentMaster.DSN_Periode, ESRConfig.DSN AS ESRConfigDSN, ESRConfig.BANKCODE, ESRConfig.BILLERID, ESRConfig.ABSENDER1, ESRConfig.ABSENDER2, ESRConfig.ABSENDER3, ESRConfig.ABSENDER4, ESRConfig.BESRID, ESRConfig.BANKVESR, ESRConfig.ESRTYPE, ESRConfig.BANKBC, ESRConfig.WHR, DocumentEBPP.MAHNTYP, DocumentEBPP.MAHNORT, DocumentEBPP.MAHNDATUM, DocumentEBPP.MAHNTITEL, DocumentEBPP.MAHNANREDE, DocumentEBPP.MAHNTEXT FROM((DocumentMaster LEFT JOIN Customer ON DocumentMaster.DSN_MEMBER = Customer.DSN) LEFT JOIN ESRConfig ON DocumentMaster.DSN_ESRConfig = ESRConfig.DSN) INNER JOIN DocumentEBPP ON DocumentMaster.DSN = DocumentEBPP.DSN_Document";
                ExecuteString(sql, cmd);
                break;
              case 24:
                sql = "ALTER TABLE [DocumentMaster] ADD [STORNODATUM] VARCHAR (8),[STORNOBUCHUNG] LONG NULL";
                ExecuteString(sql, cmd);
                break;
              case 25:
                sql = "ALTER TABLE [ImportShopDetail] ADD [STUECKPREIS] DOUBLE NULL";
                ExecuteString(sql, cmd);
                break;
              case 26:
                sql = "ALTER TABLE [Article] ADD [LICKEYTYPE] smallint";
                ExecuteString(sql, cmd);
                break;
              case 27:
                // Step 27: both license key tables cascade from their detail rows, in
                // ImportShopDetail and DocumentDetail respectively.
                sql = "CREATE TABLE [ImportLicenseKey] ( [DSN] COUNTER PRIMARY KEY, [DSN_Detail] LONG, [LICENSEKEY] VARCHAR(50), FOREIGN KEY(DSN_Detail) REFERENCES[ImportShopDetail](DSN) ON DELETE CASCADE)";
                ExecuteString(sql, cmd);
                sql = "CREATE TABLE [DocumentLicenseKey] ( [DSN] COUNTER PRIMARY KEY, [DSN_Detail] LONG, [LICENSEKEY] VARCHAR(50), FOREIGN KEY(DSN_Detail) REFERENCES[DocumentDetail](DSN) ON DELETE CASCADE)";
                ExecuteString(sql, cmd);
                break;
              case 28:
                // Step 28 widens ORDERNR and ZAHLARTDET to 100 characters and adds SERIENR to
                // ImportShopDetail.
                sql = "ALTER TABLE DocumentMaster ALTER COLUMN [ORDERNR] VARCHAR(100)";
                ExecuteString(sql, cmd);
                sql = "ALTER TABLE ImportShopMaster ALTER COLUMN [ZAHLARTDET] VARCHAR(100)";
                ExecuteString(sql, cmd);
                sql = "ALTER TABLE ImportShopDetail ADD [SERIENR] VARCHAR(32)";
                ExecuteString(sql, cmd);
                break;
              case 29:
                sql = "ALTER TABLE ImportShopDetail ADD [KREDSOFT] VARCHAR(255)";
                ExecuteString(sql, cmd);
                break;
              case 30:
                sql = "CREATE TABLE [DocumentMahn] ( [DSN] COUNTER PRIMARY KEY, [DSN_Document] LONG, [STUFE] smallint, [MAHNTEXT] VARCHAR(250), [BETRAG] DOUBLE, [MWSTCODE] VARCHAR(6), [MWSTSATZ] DOUBLE, [MWSTBETRAG] DOUBLE, [KSTCODE] VARCHAR(6))";
                ExecuteString(sql, cmd);
                ExecuteString("ALTER TABLE [DocumentMahn] ADD FOREIGN KEY (DSN_Document) REFERENCES [DocumentMaster] (DSN) ON DELETE CASCADE", cmd);
                break;
              case 31:
                sql = "ALTER TABLE MemberType ADD [KSTCODE] VARCHAR(6)";
                ExecuteString(sql, cmd);
                sql = "ALTER TABLE MemberTypeSTV ADD [KSTCODE] VARCHAR(6)";
                ExecuteString(sql, cmd);
                break;
              case 32:
                sql = "CREATE TABLE [MemberHistory] ( [DSN] COUNTER PRIMARY KEY, [DSN_Member] LONG, [DATUM] VARCHAR(8), [ZEIT] VARCHAR(6), [HISTORY_TYPE] smallint, [MEMBER] LONG, [EINTRITT] VARCHAR(8), [AUSTRITT] VARCHAR(8), [DSN_MemberType] LONG, [MEMBERTYPENAME] VARCHAR(50), [MEMBERTYPENAMEOLD] VARCHAR(50), [NAME] VARCHAR(50), [VORNAME] VARCHAR(50), [ADRESSE1] VARCHAR(50), [ADRESSE2] VARCHAR(50), [ADRESSE3] VARCHAR(50), [ADRESSE4] VARCHAR(50), [PLZ] VARCHAR(50), [ORT] VARCHAR(50), [COMMENT] VARCHAR(250))";
                ExecuteString(sql, cmd);
                break;
              case 33:
                sql = "ALTER TABLE MemberCost ADD [KSTCODE] VARCHAR(6)";
                ExecuteString(sql, cmd);
                break;
              case 34:
                // Step 34 turns the country columns of eight tables into nvarchar(50).
                ExecuteString("ALTER TABLE [Customer] ALTER COLUMN [CNT] nvarchar(50)", cmd);
                ExecuteString("ALTER TABLE [CustomerBilling] ALTER COLUMN [COUNTRY] nvarchar(50)", cmd);
                ExecuteString("ALTER TABLE [CustomerDelivery] ALTER COLUMN [COUNTRY] nvarchar(50)", cmd);
                ExecuteString("ALTER TABLE [DocumentMaster] ALTER COLUMN [EMPLAND] nvarchar(50)", cmd);
                ExecuteString("ALTER TABLE [DocumentBilling] ALTER COLUMN [COUNTRY] nvarchar(50)", cmd);
                ExecuteString("ALTER TABLE [DocumentDelivery] ALTER COLUMN [COUNTRY] nvarchar(50)", cmd);
                ExecuteString("ALTER TABLE [ImportShopDelivery] ALTER COLUMN [LAND] nvarchar(50)", cmd);
                ExecuteString("ALTER TABLE [ImportShopMaster] ALTER COLUMN [LAND] nvarchar(50)", cmd);
                break;
              case 35:
                sql = "CREATE TABLE [Pain008] ( [DSN] COUNTER PRIMARY KEY, [EndToEndId] VARCHAR (50), [MsgId] VARCHAR (50), [PmtInfId] VARCHAR (50), [InstrId] VARCHAR (50), [Rechnungsnummer] VARCHAR (50), [Status] VARCHAR (50), [StatusDateTime] VARCHAR (50), [StatusReason] VARCHAR (250))";
                ExecuteString(sql, cmd);
                break;
              case 36:
                sql = "ALTER TABLE [DocumentMaster] ADD [EMAILDATE] VARCHAR (8) NULL";
                ExecuteString(sql, cmd);
                break;
              case 37:
                // Step 37: both GUID columns of CustomerCloudDirty are filled by the GenGUID()
                // default on each insert.
                sql = "CREATE TABLE [CustomerCloudDirty] ( [DSN] COUNTER PRIMARY KEY, [MEMBERNUMMER] LONG, [DIRTY_TYPE] smallint, [DATUMZEIT] VARCHAR (14), [DisplayText] VARCHAR (250), [Id] guid NOT NULL DEFAULT GenGUID(), [ObjectId] guid NOT NULL DEFAULT GenGUID())";
                ExecuteString(sql, cmd);
                // The Customer Id column is filled through a temporary table: each Customer DSN is
                // copied into TmpCustomer, whose default gives that row a fresh GUID, then
                // Customer.Id is added and every Customer row takes the GUID of the TmpCustomer
                // row with its DSN; the temporary table is dropped last.
                sql = "CREATE TABLE [TmpCustomer] ([DSN] COUNTER PRIMARY KEY,  [Id] guid NOT NULL DEFAULT GenGUID())";
                ExecuteString(sql, cmd);
                // The DSN values are inserted explicitly into the COUNTER column, so the temporary
                // rows carry the same numbers as the Customer rows they match.
                sql = "INSERT INTO [TmpCustomer] ([DSN]) SELECT [DSN] FROM [Customer]";
                ExecuteString(sql, cmd);
                sql = "ALTER TABLE [Customer] ADD [Id] guid NOT NULL DEFAULT GenGUID()";
                ExecuteString(sql, cmd);
                // The join on DSN gives each Customer row the GUID generated for it in
                // TmpCustomer; rows inserted from now on take the column default.
                sql = "UPDATE Customer AS c INNER JOIN TmpCustomer as t on c.DSN = t.DSN SET c.Id = t.Id";
                ExecuteString(sql, cmd);
                sql = "DROP Table [TmpCustomer]";
                ExecuteString(sql, cmd);
                break;
              case 38:
                // Step 38 repeats step 37's temporary table method for CustomerTitle, Functions,
                // MemberType, MemberCost and Options, each table finished and its temporary table
                // dropped before the next begins.
                ExecuteString("CREATE TABLE [TmpCustomerTitle] ([DSN] COUNTER PRIMARY KEY,  [Id] guid NOT NULL DEFAULT GenGUID())", cmd);
                ExecuteString("INSERT INTO [TmpCustomerTitle] ([DSN]) SELECT [DSN] FROM [CustomerTitle]", cmd);
                ExecuteString("ALTER TABLE [CustomerTitle] ADD [Id] guid NOT NULL DEFAULT GenGUID()", cmd);
                ExecuteString("UPDATE [CustomerTitle] AS c INNER JOIN [TmpCustomerTitle] as t on c.DSN = t.DSN SET c.Id = t.Id", cmd);
                ExecuteString("DROP Table [TmpCustomerTitle]", cmd);
                ExecuteString("CREATE TABLE [TmpFunctions] ([DSN] COUNTER PRIMARY KEY,  [Id] guid NOT NULL DEFAULT GenGUID())", cmd);
                ExecuteString("INSERT INTO [TmpFunctions] ([DSN]) SELECT [DSN] FROM [Functions]", cmd);
                ExecuteString("ALTER TABLE [Functions] ADD [Id] guid NOT NULL DEFAULT GenGUID()", cmd);
                ExecuteString("UPDATE [Functions] AS c INNER JOIN [TmpFunctions] as t on c.DSN = t.DSN SET c.Id = t.Id", cmd);
                ExecuteString("DROP Table [TmpFunctions]", cmd);
                ExecuteString("CREATE TABLE [TmpMemberType] ([DSN] COUNTER PRIMARY KEY,  [Id] guid NOT NULL DEFAULT GenGUID())", cmd);
                ExecuteString("INSERT INTO [TmpMemberType] ([DSN]) SELECT [DSN] FROM [MemberType]", cmd);
                ExecuteString("ALTER TABLE [MemberType] ADD [Id] guid NOT NULL DEFAULT GenGUID()", cmd);
                ExecuteString("UPDATE [MemberType] AS c INNER JOIN [TmpMemberType] as t on c.DSN = t.DSN SET c.Id = t.Id", cmd);
                ExecuteString("DROP Table [TmpMemberType]", cmd);
                ExecuteString("CREATE TABLE [TmpMemberCost] ([DSN] COUNTER PRIMARY KEY,  [Id] guid NOT NULL DEFAULT GenGUID())", cmd);
                ExecuteString("INSERT INTO [TmpMemberCost] ([DSN]) SELECT [DSN] FROM [MemberCost]", cmd);
                ExecuteString("ALTER TABLE [MemberCost] ADD [Id] guid NOT NULL DEFAULT GenGUID()", cmd);
                ExecuteString("UPDATE [MemberCost] AS c INNER JOIN [TmpMemberCost] as t on c.DSN = t.DSN SET c.Id = t.Id", cmd);
                ExecuteString("DROP Table [TmpMemberCost]", cmd);
                ExecuteString("CREATE TABLE [TmpOptions] ([DSN] COUNTER PRIMARY KEY,  [Id] guid NOT NULL DEFAULT GenGUID())", cmd);
                ExecuteString("INSERT INTO [TmpOptions] ([DSN]) SELECT [DSN] FROM [Options]", cmd);
                ExecuteString("ALTER TABLE [Options] ADD [Id] guid NOT NULL DEFAULT GenGUID()", cmd);
                ExecuteString("UPDATE [Options] AS c INNER JOIN [TmpOptions] as t on c.DSN = t.DSN SET c.Id = t.Id", cmd);
                ExecuteString("DROP Table [TmpOptions]", cmd);
                break;
              case 39:
                sql = "ALTER TABLE [ESRConfig] ADD [ABS_EMAIL] VARCHAR(255) NULL";
                ExecuteString(sql, cmd);
                break;
              // Version 0 has a case with no statements, so a file at 0 commits an empty
              // transaction and moves on to step 1.
              case 0:
                break;
            }

            tran.Commit();
            Console.WriteLine("Records are written to database.");
          }
        }
        catch (Exception ex)
        {
          // The message names the wfadata migration and the failing step number.
          LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Fatal,
                                          LogManager.LogType.FGMLog, "Wfadata migration: Ver: " + version + " Exc: " + ex);
          if (tran != null)
            tran.Rollback();
          conn.Close();
        }
      }

      return version;
    }

    /// <summary>
    /// Runs a single statement on a connection of its own, outside any transaction, and prints the
    /// affected row count; on an error it prints only the message, so no exception leaves the
    /// method.
    /// </summary>
    private void ExecuteQuery(string connString, string query)
    {
      using (OleDbConnection conn = new OleDbConnection(connString))
      {
        OleDbCommand cmd = new OleDbCommand(query, conn);

        OleDbTransaction tran = null;

        try
        {
          conn.Open();

          int result = cmd.ExecuteNonQuery();

          Console.WriteLine("Rows affected: " + result.ToString());
        }
        catch (Exception ex)
        {
          Console.WriteLine(ex.Message);
          if (tran != null)
            tran.Rollback();
        }
      }
    }

    /// <summary>
    /// Runs the statement on the command's current connection and transaction and returns the
    /// affected row count, which the migration steps do not use. Exceptions are not caught here, so
    /// a failing statement ends the whole step in the caller's catch.
    /// </summary>
    private int ExecuteString(string query, OleDbCommand cmd)
    {
      cmd.CommandText = query;
      return cmd.ExecuteNonQuery();
    }

    /// <summary>
    /// Runs the statement like ExecuteString, but ignores any error it raises.
    /// </summary>
    private void TryExecuteString(string query, OleDbCommand cmd)
    {
      // Swallowing the exception lets the step go on with its next statement and still reach its
      // commit.
      try
      {
        ExecuteString(query, cmd);
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Opens its own connection, reads TBVersion and returns VERSION from the last row read. It
    /// returns -1 when the table has no rows or when opening, reading or converting throws; the
    /// error is logged at Fatal level and not passed on.
    /// </summary>
    private int GetDbVersion(string connString)
    {
      int version = -1;

      string sqlString = "SELECT VERSION FROM TBVersion";
      using (OleDbConnection conn = new OleDbConnection(connString))
      {
        OleDbCommand cmd = new OleDbCommand(sqlString, conn);

        try
        {
          conn.Open();

          OleDbDataReader reader = cmd.ExecuteReader();

          // With several rows, each overwrites the previous value, so the last row returned wins.
          while (reader.Read())
          {
            // GetInt32 does not convert, so a VERSION column of another type throws here, which
            // the catch turns into -1.
            version = reader.GetInt32(0);
          }
          
          reader.Close();
        }
        catch (Exception ex)
        {
          LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Fatal,
                                          LogManager.LogType.FGMLog, "Get DB Version Exc: " + ex);
        }
      }

      return version;
    }


    /// <summary>
    /// Path of the wfadata copy the last UpdatedWfadata call migrated, null before that call or
    /// when the source was missing; it points into the folder RemoveMigratedDBFolder deletes. The
    /// setter only replaces the stored path.
    /// </summary>
    public string CopiedWfadataName
    {
      get { return copiedWfadataName; }
      set { copiedWfadataName = value; }
    }

    /// <summary>
    /// Same for the WinFibu copy made by UpdatedWinFibu.
    /// </summary>
    public string CopiedWinFibuName
    {
      get { return copiedFibuName; }
      set { copiedFibuName = value; }
    }

    /// <summary>
    /// Writes ver into VERSION of every TBVersion row on a connection of its own. Errors are logged
    /// at Fatal level and swallowed, so the callers cannot tell whether the write happened.
    /// </summary>
    private void SetDbVersion(int ver, string connString)
    {
      // OLE DB parameters are positional: the ? takes the first added parameter, and the name
      // "@ver" is not matched against the statement.
      string sql = "UPDATE TBVersion SET VERSION = ?";
      using (OleDbConnection conn = new OleDbConnection(connString))
      {
        OleDbCommand cmd = new OleDbCommand(sql, conn);

        cmd.Parameters.AddWithValue("@ver", ver);

        try
        {
          conn.Open();

          // The printed count is the number of TBVersion rows changed; 0 means the table held no
          // row, and no row is inserted then.
          int result = cmd.ExecuteNonQuery();

          Console.WriteLine("Version row affected: " + result.ToString());
        }
        catch (Exception ex)
        {
          LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Fatal,
                                          LogManager.LogType.FGMLog, "SetDB ver Exc: " + ex);
        }
      }
    }


    /// <summary>
    /// Builds an ALTER TABLE statement adding a foreign key from strField in strTable to DSN in the
    /// third argument's table, with ON DELETE NO ACTION. Example: ("Customer", "DSN_FU1",
    /// "Functions") gives ALTER TABLE [Customer] ADD FOREIGN KEY (DSN_FU1) REFERENCES [Functions]
    /// (DSN) ON DELETE NO ACTION.
    /// </summary>
    private string GetSQL_SetFKConstraint(string strTable, string strField, string strChildTable)
    {
      return
        string.Format(
          "ALTER TABLE [{0}] ADD FOREIGN KEY ({1}) REFERENCES [{2}] (DSN) ON DELETE NO ACTION", strTable, strField,
          strChildTable);
    }

    /// <summary>
    /// Builds an update setting DSN_CustomerTitle to NULL in strTable for rows whose left join to
    /// CustomerTitle yields a null CustomerTitle.CODE, which covers missing titles and also matched
    /// titles whose CODE is null. The pieces join without spaces, as in FROM[Customer] LEFT
    /// JOIN[CustomerTitle], which the brackets keep apart. Example: "Customer" gives UPDATE
    /// [Customer] SET [Customer].[DSN_CustomerTitle] = NULL WHERE [Customer].[DSN] IN (...).
    /// </summary>
    private string GetSQL_NULLtoCustomerTitle(string strTable)
    {
      return
        string.Format(
          "UPDATE [{0}] SET [{0}].[DSN_CustomerTitle] = NULL WHERE [{0}].[DSN] IN (SELECT [{0}].[DSN] FROM" +
          "[{0}] LEFT JOIN" +
          "[CustomerTitle] ON" +
          "[{0}].[DSN_CustomerTitle] = [CustomerTitle].[DSN] WHERE((([CustomerTitle].[CODE]) Is Null)))",
          strTable);
    }

    /// <summary>
    /// Same pattern for a Customer column named by strField against Functions, a null
    /// Functions.FUNKTION after the left join marking the reference as dangling. Example: "DSN_FU3"
    /// clears Customer.DSN_FU3 where the join finds no FUNKTION.
    /// </summary>
    private string GetSQL_CustomerNULLtoFunction(string strField)
    {
      return
        string.Format(
          "UPDATE [Customer] SET [Customer].[{0}] = NULL WHERE [Customer].[DSN] IN (SELECT [Customer].[DSN] FROM"
          + "[Customer] LEFT JOIN" +
          "[Functions] ON" +
          "[Customer].[{0}] = [Functions].[DSN] WHERE((([Functions].[FUNKTION]) Is Null)))", strField);
    }

    /// <summary>
    /// Same pattern against MemberCost, with a null MemberCost.TEXT as the no-match signal; step 16
    /// calls it for DSN_CO1 to DSN_CO6.
    /// </summary>
    private string GetSQL_CustomerNULLtoCost(string strField)
    {
      return
        string.Format(
          "UPDATE [Customer] SET [Customer].[{0}] = NULL WHERE [Customer].[DSN] IN (SELECT [Customer].[DSN] FROM"
          + "[Customer] LEFT JOIN" +
          "[MemberCost] ON" +
          "[Customer].[{0}] = [MemberCost].[DSN] WHERE((([MemberCost].[TEXT]) Is Null)))", strField);
    }

    /// <summary>
    /// Same pattern against MemberType, using a null MemberType.ART as the signal; step 16 calls it
    /// for DSN_MemberType and DSN_MemberTypeEx.
    /// </summary>
    private string GetSQL_CustomerNULLtoMemberType(string strField)
    {
      return
        string.Format(
          "UPDATE [Customer] SET [Customer].[{0}] = NULL WHERE [Customer].[DSN] IN (SELECT [Customer].[DSN] FROM"
          + "[Customer] LEFT JOIN" +
          "[MemberType] ON" +
          "[Customer].[{0}] = [MemberType].[DSN] WHERE((([MemberType].[ART]) Is Null)))", strField);
    }

    /// <summary>
    /// Same pattern on DocumentDetail against Article, using a null Article.NUMMER as the signal;
    /// step 16 calls it with "DSN_Artikel".
    /// </summary>
    private string GetSQL_DocumentDetailNULLtoArticle(string strField)
    {
      return
        string.Format(
          "UPDATE [DocumentDetail] SET [DocumentDetail].[{0}] = NULL WHERE [DocumentDetail].[DSN] IN (SELECT [DocumentDetail].[DSN] FROM" +
          "[DocumentDetail] LEFT JOIN" +
          "[Article] ON" +
          "[DocumentDetail].[{0}] = [Article].[DSN] WHERE((([Article].[NUMMER]) Is Null)))",
          strField);
    }


    /// <summary>
    /// Copies path into FgmTmpDirectory under a numbered name and returns the new path, or null
    /// when path does not exist. The first free number from 1 upward is taken: if 1_wfa.mdb and
    /// 2_wfa.mdb are already there, the copy becomes 3_wfa.mdb, so earlier copies are kept.
    /// </summary>
    private string CreateDbCopy(string path)
    {
      string newPath = null;

      if (File.Exists(path))
      {
        // The folder is created on first use and again after RemoveMigratedDBFolder has deleted
        // it.
        DirectoryInfo directory = new DirectoryInfo(FgmTmpDirectory);
        if (!directory.Exists)
        {
          directory.Create();
        }

        FileInfo fileInfo = new FileInfo(path);

        int counter = 1;
        // directory.FullName keeps the trailing backslash of FgmTmpDirectory, so the number and
        // file name follow directly, giving FGMTmp\1_wfa.mdb for wfa.mdb.
        newPath = directory.FullName + counter.ToString() + "_" + fileInfo.Name;
        while (File.Exists(newPath))
        {
          counter++;
          newPath = directory.FullName + counter.ToString() + "_" + fileInfo.Name;
        }

        // File.Copy without the overwrite flag throws rather than replace an existing file; copy
        // errors are not caught here and reach the Updated caller.
        File.Copy(path, newPath);
      }

      return newPath;
    }

    /// <summary>
    /// Same numbering scheme, but the copy goes next to the original in its own folder, so wfa.mdb
    /// gets 1_wfa.mdb beside it; RemoveMigratedDBFolder does not remove such copies.
    /// </summary>
    private string CreateDbCopy1(string path)
    {
      string newPath = null;

      if (File.Exists(path))
      {
        FileInfo fileInfo = new FileInfo(path);

        int counter = 1;
        newPath = fileInfo.DirectoryName + @"\" + counter.ToString() + "_" + fileInfo.Name;        
        while (File.Exists(newPath))
        {
          counter++;
          newPath = fileInfo.DirectoryName + @"\" + counter.ToString() + "_" + fileInfo.Name;        
        }

        File.Copy(path, newPath);
      }

      return newPath;
    }

    /// <summary>
    /// Deletes FgmTmpDirectory with every copy inside it, for all instances at once since the path
    /// is static. Any error, such as a missing folder or a copy still open, is swallowed, so the
    /// folder may remain. After a successful delete, the paths in CopiedWfadataName and
    /// CopiedWinFibuName no longer point to files.
    /// </summary>
    public static void RemoveMigratedDBFolder()
    {
      if (!string.IsNullOrEmpty(FgmTmpDirectory))
      {
        try
        {
          // The true flag deletes files and subfolders as well; without it Directory.Delete throws
          // on a folder that is not empty.
          Directory.Delete(FgmTmpDirectory, true);
        }
        catch (Exception)
        {
        }
      }
    }
  }
}
