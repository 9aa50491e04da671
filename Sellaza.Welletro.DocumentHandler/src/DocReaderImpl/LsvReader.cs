/*
 * Reads an LSV+/BDD direct-debit file of fixed-width records and reports its contents through an
 * IDirectDebitCallbacks. ReadStream loads the whole stream as one string with line breaks removed,
 * and NextRecord cuts it into 875 transaction records and 890 total records. ParseInvoice turns
 * each 875 record into a TransactionDirectDebit. The first 875 record also fills the shared
 * DirectDebitDocument, and the Document callback fires before that record's Invoice callback.
 * ParseTotal turns the 890 record into a Total. Sender id, currency and creation date are kept in
 * fields so every later record is checked against the first, and any error ends the read through
 * EarlyExit.
 */
namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl {
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Text;
  using Sellaza.Welletro.Common.Constants;
  using Sellaza.Welletro.DocumentHandler.DataContracts;
  using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
  using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
  using Sellaza.Welletro.DocumentHandler.DirectDebits;
  using Sellaza.Welletro.DocumentHandler.Helper;
  using Sellaza.Welletro.DotNetExtensions.Exceptions;
  using Sellaza.Welletro.Portable.FormatHandler;
  using Account = Sellaza.Welletro.Portable.FormatHandler.Account;

  // LSV+/BDD format description
  // 875 LSV+ Identification Record
  // 875 Return Record
  // 890 Totals Record
  public class LsvReader : IReader {
    /// <summary>
    /// Length of one 875 record, the sum of the field widths consumed in ParseInvoice:
    /// 5+8+5+8+5+5+7+5+3+12+34+4×35+34+4×35+4×35+1+27+9 = 588.
    /// </summary>
    const int RecordSize = 588;
    /// <summary>
    /// Length of the 890 record, the sum of the widths consumed in ParseTotal: 3+1+8+5+7+3+16 = 43.
    /// </summary>
    const int TotalSize = 43;
    /// <summary>
    /// False until the first 875 record has been parsed and the Document callback has run; it
    /// decides whether a record sets the document header or is checked against it.
    /// </summary>
    bool headerExecuted;
    readonly IDirectDebitCallbacks callbacks;
    /// <summary>
    /// Document header shared by all records of one read; ParseTotal compares its creation date
    /// with the one set by the first 875 record.
    /// </summary>
    DirectDebitDocument doc;
    /// <summary>
    /// Set by EarlyExit or a failed callback; every step checks it and stops, and it keeps the
    /// finally block from sending a second EndOfFile.
    /// </summary>
    bool earlyExit;
    /// <summary>
    /// Empty until the first record sets it, so the first record defines the sender id that all
    /// later records must match.
    /// </summary>
    string senderId = string.Empty;
    /// <summary>
    /// Currency of the first 875 record; later 875 records and the 890 record must use the same
    /// value.
    /// </summary>
    string lastCurrency = string.Empty;
    public LsvReader(IDirectDebitCallbacks cb) {
      this.earlyExit = false;
      this.callbacks = cb;
    }

    /// <summary>
    /// Resets all per-read state first, so the same reader can be reused for several streams.
    /// </summary>
    public void ReadStream(Stream input, bool rewind, string fileName = null, string culture = null, string defaultClearingNumber = null) {
      int recCounter = 0;
      int iPos = 0;
      try {
        this.earlyExit = false;
        this.headerExecuted = false;
        this.doc = new DirectDebitDocument();
        this.senderId = string.Empty;
        this.lastCurrency = string.Empty;
        string rec;
        var inputEncoding = System.Text.Encoding.Default;
        using (var sr = new NoCloseStreamReader(input, inputEncoding)) {
          bool totalFound = false;
          string recordFull = sr.ReadToEnd();
          // Turning CR into LF makes a CRLF pair a double LF; double LFs are removed, then any
          // single LF left, so the records become one continuous string split only by fixed
          // lengths.
          recordFull = recordFull.Replace("\r", "\n");
          recordFull = recordFull.Replace("\n\n", "");
          recordFull = recordFull.Replace("\n", "");
          int length = recordFull.Length;
          // The first call also checks that the data starts with 875; if not, EarlyExit has
          // already reported E1707 and the method returns, with the finally block still rewinding
          // the stream.
          rec = NextRecord(recordFull, length, ref recCounter, ref iPos);
          if (this.earlyExit) return;
          while (rec != null) {
            switch (rec.Substring(0, 3)) {
            case "875": {
              ParseInvoice(rec, recCounter);
              if (this.earlyExit) return;
              break;
            }
            case "890": {
              // A second 890 record is rejected with E1704 before it is parsed.
              if (totalFound) {
                string msg = string.Format("Incorrect LSV format. File has two total records!");
                EarlyExit(new Error("E1704", msg));
                return;
              }
              ParseTotal(rec, recCounter);
              if (this.earlyExit) return;
              totalFound = true;
              break;
            }
            default: {
              string msg = string.Format("Incorrect LSV format. Record '{0}' does not have transaction number '875' or '890'. (Data: '{1}')", recCounter, rec);
              EarlyExit(new Error("E1705", msg, recCounter));
              return;
            }
            }
            rec = NextRecord(recordFull, length, ref recCounter, ref iPos);
            if (this.earlyExit) return;
          }
          // Reaching the end of the data without any 890 record is reported as E1706.
          if (!totalFound) {
            string msg = string.Format("Incorrect LSV format. Totalrecord (890) does not exist!");
            EarlyExit(new Error("E1706", msg, recCounter));
            return;
          }
        }
      } catch (CallbackException cex) {
        this.earlyExit = true;
        throw new Exception("Error processing data", cex.Inner);
      } catch (Exception ex) {
        try {
          EarlyExit(new Error("E9999", Exceptions.ToText(ex, null, true, true)));
        } catch (CallbackException cex) {
          this.earlyExit = true;
          throw new Exception("Error processing data", cex.Inner);
        }
      } finally {
        if (rewind) {
          input.Seek(0, SeekOrigin.Begin);
        }
        // EndOfFile with no errors marks a successful read and is sent only when no error has been
        // reported.
        if (!this.earlyExit) {
          this.callbacks.EndOfFile(null);
        }
      }
    }

    /// <summary>
    /// Returns the next record and advances iPos past it, or null at the end of the data or when an
    /// error ends the read.
    /// </summary>
    private string NextRecord(string recordFull, int recordFullLength, ref int recCounter, ref int iPos) {
      if (iPos >= recordFullLength) {
        return null;
      }
      // The start check runs only at position 0, and the message quotes the whole file text.
      if (iPos == 0 && !recordFull.StartsWith("875")) {
        string msg = string.Format("Incorrect LSV format. File does not start with '875'. (Data: '{0}')", recordFull);
        EarlyExit(new Error("E1707", msg, recCounter));
        return null;
      } else if (recordFull.Substring(iPos, 3) == "875") {
        // A record is cut only if its full length remains; for example, 500 remaining characters
        // after an 875 code give E1708 instead of a short record.
        if (recordFullLength - iPos < RecordSize) {
          string msg = string.Format("Incorrect LSV format. File length is to short. (Data: '{0}')", recordFull);
          EarlyExit(new Error("E1708", msg, recCounter));
          return null;
        }
        // recCounter counts every record returned so far, the 890 record included, and is used in
        // error messages and by ParseTotal.
        ++recCounter;
        return FlatTextParser.StrToken(recordFull, RecordSize, ref iPos, false);
      } else if (recordFull.Substring(iPos, 3) == "890") {
        if (recordFullLength - iPos < TotalSize) {
          string msg = string.Format("Incorrect LSV format. File length is to short. (Data: '{0}')", recordFull);
          EarlyExit(new Error("E1708", msg, recCounter));
          return null;
        }
        ++recCounter;
        return FlatTextParser.StrToken(recordFull, TotalSize, ref iPos, false);
      }
      // A code other than 875 or 890 at a later position returns null without an error, which ends
      // the loop in ReadStream; if fewer than three characters remain, Substring throws and the
      // read ends with E9999.
      return null;
    }

    /// <summary>
    /// Reads the 875 fields left to right with recStartPos advancing by each field's width; any
    /// failed check reports one error and returns before the Invoice callback.
    /// </summary>
    private void ParseInvoice(string rec, int recCounter) {
      int recStartPos = 0;
      string s;

      var dt = new TransactionDirectDebit { ServiceLevel = new CodeProprietary<ServiceLevelCode> { Proprietary = "CHTA" } };
      recStartPos += 3; // Transaction Number (875)
      ++recStartPos; // Różnicowy dowód zlecenia : 0 = pierwsze identyfikacyjne, 1 = pierwsze zwrócone, 2 = wszystkie następne
      ++recStartPos; // Wersja 3 -> not checked

      var rdtResult = FlatTextParser.DateTimeTokenR("RequestedCollectionDate", rec, "yyyyMMdd", 8, ref recStartPos);
      // Each token parser returns a result with an error; the error is reported, and the earlyExit
      // check stops parsing.
      if (rdtResult.HasError) this.EarlyExit(rdtResult.Error);
      if (this.earlyExit) return;
      dt.RequestedCollectionDate = rdtResult.Value;

      s = FlatTextParser.StrToken(rec, 5, ref recStartPos);
      if (s.IsNullOrWhiteSpace()) {
        s = string.Format("Incorrect LSV format. Record '{0}'. Debtor agent IID (clearing number) cannot be empty. (Data: '{1}')", recCounter, rec);
        EarlyExit(new Error("E1212", s, recCounter));
        return;
      }
      dt.DebitorAgent = new Agent { Csi = s };

      rdtResult = FlatTextParser.DateTimeTokenR("CreationDate", rec, "yyyyMMdd", 8, ref recStartPos);
      if (rdtResult.HasError) this.EarlyExit(rdtResult.Error);
      if (this.earlyExit) return;
      var date = rdtResult.Value;
      // Only the first record sets the document creation date; every later record must carry the
      // same date or E1709 is reported.
      if (!this.headerExecuted) {
        this.doc.CreatedAt = date;
      } else {
        if (date != this.doc.CreatedAt) {
          s = string.Format("Incorrect LSV format. Record '{0}' has different creation date. (Data: '{1}')", recCounter, rec);
          EarlyExit(new Error("E1709", s, recCounter));
          return;
        }
      }

      s = FlatTextParser.StrToken(rec, 5, ref recStartPos);
      if (s.IsNullOrWhiteSpace()) {
        s = string.Format("Incorrect LSV format. Record '{0}'. Creditor agent IID (clearing number) cannot be empty. (Data: '{1}')", recCounter, rec);
        EarlyExit(new Error("E1201", s, recCounter));
        return;
      }
      dt.CreditorAgent = new Agent { Csi = s };

      s = FlatTextParser.StrToken(rec, 5, ref recStartPos);
      if (s.IsNullOrWhiteSpace()) {
        s = string.Format("Incorrect LSV format. Record '{0}'. Sender id cannot be empty. (Data: '{1}')", recCounter, rec);
        EarlyExit(new Error("E1710", s, recCounter));
        return;
      }
      // A record whose sender id differs from the first record's gives E1711.
      if (!senderId.IsNullOrWhiteSpace() && senderId != s) {
        s = string.Format("Incorrect LSV format. Record '{0}'. Different sender id in a message are not allowed. (Data: '{1}')", recCounter, rec);
        EarlyExit(new Error("E1711", s, recCounter));
        return;
      }
      senderId = s;
      if (!this.headerExecuted) {
        // The first record's sender id becomes the document's initiating-party id.
        this.doc.Initiator = new InitiatingParty { Id = new OrganizationIdentification { Other = new List<Identification<string>>() { new Identification<string> { Id = s } } } };
      }

      recStartPos += 7; // Modalita di scambio (5), Tipo e versione supporto magnetico (2)

      s = FlatTextParser.StrToken(rec, 5, ref recStartPos);
      if (s.IsNullOrWhiteSpace()) {
        s = string.Format("Incorrect LSV format. Record '{0}'. LSV+/BDD identification cannot be empty. (Data: '{1}')", recCounter, rec);
        EarlyExit(new Error("E1712", s, recCounter));
        return;
      }
      // An identification ending in "X" marks the transaction as BDD, any other as LSV+.
      dt.CreditorSchemeIdentification = new Identification<string> { Id = s, SchemeName = "CHLS" };
      dt.LocalInstrument = new CodeProprietary<LocalInstrumentCode>();
      if (s.EndsWith("X")) {
        dt.LocalInstrument.Proprietary = "BDD";
      } else {
        dt.LocalInstrument.Proprietary = "LSV+";
      }

      s = FlatTextParser.StrToken(rec, 3, ref recStartPos);
      // Only CHF and EUR pass, and the value must also equal the first record's currency.
      if (s != "CHF" && s != "EUR") {
        s = string.Format("Incorrect LSV format. Record '{0}'. For the currency are only 'CHF' or 'EUR' allowed. (Data: '{1}')", recCounter, rec);
        EarlyExit(new Error("E1713", s, recCounter));
        return;
      }
      if (!lastCurrency.IsNullOrWhiteSpace() && s != lastCurrency) {
        s = string.Format("Incorrect LSV format. Record '{0}'. Different currencies in a message are not allowed. (Data: '{1}')", recCounter, rec);
        EarlyExit(new Error("E1714", s, recCounter));
        return;
      }
      lastCurrency = s;
      dt.Currency = s;

      // A 12-character amount field, with ',' passed to the decimal parser.
      var decRes = FlatTextParser.DecTokenR("Amount", rec, ',', 12, ref recStartPos);
      if (decRes.HasError) this.EarlyExit(decRes.Error);
      if (this.earlyExit) return;
      dt.Amount = decRes.Value;

      s = FlatTextParser.StrToken(rec, 34, ref recStartPos);
      // The creditor account must be a valid bank account and start with CH or LI, giving E1216 or
      // E1715 otherwise.
      if (!Account.IsValidBankAccount(s)) {
        s = string.Format("Incorrect LSV format. Record '{0}'. Creditor account is not a valid IBAN. (Data: '{1}')", recCounter, s);
        EarlyExit(new Error("E1216", s, recCounter));
        return;
      }
      if (!s.StartsWith("CH") && !s.StartsWith("LI")) {
        string account = s;
        s = string.Format("Incorrect LSV format. Record '{0}'. The given IBAN for the creditor account is not from Switzerland or Liechtenstein. (Data: '{1}')", recCounter, account);
        EarlyExit(new Error("E1715", s, null, account, recCounter));
        return;
      }
      dt.CreditorAccount = s;

      // Country is fixed to CH for the creditor; the first 35-character line becomes the name, the
      // second is required as an address line, and lines three and four are added only when not
      // blank.
      dt.Creditor = new Party {
        Address = new PostalAddress
        {
          Country = "CH"
        }
      };
      s = FlatTextParser.StrToken(rec, 35, ref recStartPos);
      if (s.IsNullOrWhiteSpace()) {
        s = string.Format("Incorrect LSV format. Record '{0}'. Adressline 1 and 2 cannot be empty for creditor. (Data: '{1}')", recCounter, rec);
        EarlyExit(new Error("E1716", s, recCounter));
        return;
      }
      dt.Creditor.Name = s;
      s = FlatTextParser.StrToken(rec, 35, ref recStartPos);
      if (s.IsNullOrWhiteSpace()) {
        s = string.Format("Incorrect LSV format. Record '{0}'. Adressline 1 and 2 cannot be empty for creditor. (Data: '{1}')", recCounter, rec);
        EarlyExit(new Error("E1716", s, recCounter));
        return;
      }
      //For postal address, refer to technical guidelines 1.03
      //Street, Town, Country address format no longer supported (Clearstream)
      dt.Creditor.Address.AddressLines.Add(s);
      s = FlatTextParser.StrToken(rec, 35, ref recStartPos);
      if (!s.IsNullOrWhiteSpace()) {
        dt.Creditor.Address.AddressLines.Add(s);
      }
      s = FlatTextParser.StrToken(rec, 35, ref recStartPos);
      if (!s.IsNullOrWhiteSpace()) {
        dt.Creditor.Address.AddressLines.Add(s);
      }

      s = FlatTextParser.StrToken(rec, 34, ref recStartPos);
      if (s.IsNullOrWhiteSpace()) {
        s = string.Format("Incorrect LSV format. Record '{0}'. Debtor account cannot be empty. (Data: '{1}')", recCounter, rec);
        EarlyExit(new Error("E1217", s, recCounter));
        return;
      }
      // The country check runs only on values that pass IsValidBankAccount, so any other non-empty
      // value is still stored as the debtor account.
      if (Account.IsValidBankAccount(s) && (!s.StartsWith("CH") && !s.StartsWith("LI"))) { // do not check invalid account numbers
        s = string.Format("Incorrect LSV format. Record '{0}'. The given IBAN for the debtor account is not from Switzerland or Liechtenstein. (Data: '{1}')", recCounter, s);
        EarlyExit(new Error("E1721", s, recCounter));
        return;
      }
      dt.DebitorAccount = s;

      // The debtor address follows the same layout as the creditor's: name, one required address
      // line, and two optional lines.
      dt.Debitor = new Party {
        Address = new PostalAddress
        {
          Country = "CH"
        }
      };
      s = FlatTextParser.StrToken(rec, 35, ref recStartPos);
      if (s.IsNullOrWhiteSpace()) {
        s = string.Format("Incorrect LSV format. Record '{0}'. Adressline 1 and 2 cannot be empty for debtor. (Data: '{1}')", recCounter, rec);
        EarlyExit(new Error("E1717", s, recCounter));
        return;
      }
      dt.Debitor.Name = s;
      s = FlatTextParser.StrToken(rec, 35, ref recStartPos);
      if (s.IsNullOrWhiteSpace()) {
        s = string.Format("Incorrect LSV format. Record '{0}'. Adressline 1 and 2 cannot be empty for debtor. (Data: '{1}')", recCounter, rec);
        EarlyExit(new Error("E1717", s, recCounter));
        return;
      }
      //For postal address, refer to technical guidelines 1.03
      //Street, Town, Country address format no longer supported (Clearstream)
      dt.Debitor.Address.AddressLines.Add(s);
      s = FlatTextParser.StrToken(rec, 35, ref recStartPos);
      if (!s.IsNullOrWhiteSpace()) {
        dt.Debitor.Address.AddressLines.Add(s);
      }
      s = FlatTextParser.StrToken(rec, 35, ref recStartPos);
      if (!s.IsNullOrWhiteSpace()) {
        dt.Debitor.Address.AddressLines.Add(s);
      }

      dt.RemittanceInformation = new RemittanceInformation();

      // Four 35-character lines are joined with spaces; when the result is blank, no unstructured
      // remittance is set.
      s = FlatTextParser.StrList(rec, 4, 35, ref recStartPos).ToStringExt(" ");
      if (!s.IsNullOrWhiteSpace()) {
        dt.RemittanceInformation.Ustrd = new PaymentInformationUnstructured { Value = s };
      }

      s = FlatTextParser.StrToken(rec, 1, ref recStartPos);
      if (s != "A" && s != "B") {
        s = string.Format("Incorrect LSV format. Record '{0}'. Reference flag allows only the values 'A' or 'B'. (Data: '{1}')", recCounter, rec);
        EarlyExit(new Error("E1718", s, recCounter));
        return;
      }
      // A flag of "A" marks an ESR reference and "B" an IPI reference; any other value gives
      // E1718.
      bool esrFlag = s == "A";

      dt.RemittanceInformation.Strd = new PaymentInformationStructured { CreditorRefInfo = new CreditorReferenceInfo() };
      dt.RemittanceInformation.Strd.CreditorRefInfo.Type = new CodeProprietary<string> { Proprietary = esrFlag ? "ESR" : "IPI" };

      s = FlatTextParser.StrToken(rec, 27, ref recStartPos);
      if (s.IsNullOrWhiteSpace()) {
        s = string.Format("Incorrect LSV format. Record '{0}'. LSV/BDD reference cannot be empty. (Data: '{1}')", recCounter, rec);
        EarlyExit(new Error("E1719", s, recCounter));
        return;
      }
      dt.RemittanceInformation.Strd.CreditorRefInfo.Reference = s;

      // The 9-character field is always consumed. For an ESR transaction it must be non-empty and
      // pass ESRNumber.IsValid, and it is then stored on the creditor agent; for IPI it is
      // ignored.
      s = FlatTextParser.StrToken(rec, 9, ref recStartPos);
      if (esrFlag) {
        if (s.IsNullOrWhiteSpace()) {
          s = string.Format("Incorrect LSV format. Record '{0}'. ISR reference cannot be empty for ISR transaction. (Data: '{1}')", recCounter, rec);
          EarlyExit(new Error("E1720", s, recCounter));
          return;
        }
        if (!ESRNumber.IsValid(s)) {
          string esrNumber = s;
          s = string.Format("Incorrect LSV format. Record '{0}'. ISR number is not valid. (Data: '{1}')", recCounter, esrNumber);
          EarlyExit(new Error("E1305", s, null, esrNumber, recCounter));
          return;
        }
        dt.CreditorAgent.Other = new Identification<string> { Id = s };
      }

      this.doc.Type = FileFormat.LSV.ToString();
      // The Document callback runs once, after the first record has been fully validated, so it
      // sees that record's date and initiator.
      if (!this.headerExecuted) {
        try {
          this.callbacks.Document(doc, null);
        } catch (Exception ex) {
          throw new CallbackException(ex);
        }
        this.headerExecuted = true;
      }
      try {
        // The callback receives the raw record text as a char array; a callback exception is
        // wrapped so ReadStream can tell it apart from parse errors.
        this.callbacks.Invoice(dt, rec.ToArray());
      } catch (Exception ex) {
        throw new CallbackException(ex);
      }
    }

    /// <summary>
    /// Reads the 890 record and checks it against the state left by the 875 records before sending
    /// the Total callback.
    /// </summary>
    private void ParseTotal(string rec, int recCounter) {
      int recStartPos = 0;
      string s;
      var tot = new Total();

      recStartPos += 3; // Transaction Number 890
      ++recStartPos; // Versione, dati contabili

      var dtRes = FlatTextParser.DateTimeTokenR("CreationDate", rec, "yyyyMMdd", 8, ref recStartPos);
      if (dtRes.HasError) this.EarlyExit(dtRes.Error);
      if (this.earlyExit) return;
      // The total's creation date must equal the one taken from the first 875 record.
      if (dtRes.Value != doc.CreatedAt) {
        s = string.Format("Incorrect LSV format. Record '{0}' has different creation date. (Data: '{1}')", recCounter, rec);
        EarlyExit(new Error("E1709", s, null, string.Empty, recCounter));
        return;
      }

      s = FlatTextParser.StrToken(rec, 5, ref recStartPos);
      // The sender id is checked against the 875 records but is not required to be non-empty here.
      if (!senderId.IsNullOrWhiteSpace() && senderId != s) {
        s = string.Format("Incorrect LSV format. Record '{0}'. Different sender id in a message are not allowed. (Data: '{1}')", recCounter, rec);
        EarlyExit(new Error("E1711", s, recCounter));
        return;
      }

      recStartPos += 7; // Modalità di scambio (5), Tipo e versione supporto magnetico
      s = FlatTextParser.StrToken(rec, 3, ref recStartPos);
      if (s != "CHF" && s != "EUR") {
        s = string.Format("Incorrect LSV format. Record '{0}'. For the currency are only 'CHF' or 'EUR' allowed. (Data: '{1}')", recCounter, rec);
        EarlyExit(new Error("E1713", s, recCounter));
        return;
      }
      if (!lastCurrency.IsNullOrWhiteSpace() && s != lastCurrency) {
        s = string.Format("Incorrect LSV format. Record '{0}'. Different currencies in a message are not allowed. (Data: '{1}')", recCounter, rec);
        EarlyExit(new Error("E1714", s, recCounter));
        return;
      }

      // The total amount field is 16 characters wide, wider than the 12 characters used for a
      // single transaction.
      var decRes = FlatTextParser.DecTokenR("Amount", rec, ',', 16, ref recStartPos);
      if (decRes.HasError) this.EarlyExit(decRes.Error);
      if (this.earlyExit) return;
      tot.TotalAmount = decRes.Value;
      // recCounter includes this 890 record, so one is subtracted; for example, three 875 records
      // followed by the total give recCounter 4 and 3 transactions.
      tot.NumberOfTransactions = recCounter - 1;

      try {
        this.callbacks.Total(tot, rec.ToArray());
      } catch (Exception ex) {
        throw new CallbackException(ex);
      }
    }

    /// <summary>
    /// Sets the flag before calling back, so the read stops and no second EndOfFile is sent even
    /// when the callback throws.
    /// </summary>
    private void EarlyExit(Error err) {
      this.earlyExit = true;
      try {
        this.callbacks.EndOfFile(new List<Error> { err });
      } catch (Exception ex) {
        throw new CallbackException(ex);
      }
    }
  }
}
