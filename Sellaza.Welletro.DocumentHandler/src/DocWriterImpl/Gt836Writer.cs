/*
 * Turns payment transactions into a text file of fixed-layout 836, 885 and 890 records and writes
 * it to the given stream. Document must be called first to store the document and resolve the
 * sender id. The various payment callbacks only queue transactions, and Total does all the
 * formatting. For each queued transaction Total builds one 836 record, whose tagged fields are
 * each introduced by a carriage return plus the "…" character, and then one 885 summary record. It
 * closes the file with a single 890 total record. All records share the sequence counter, the
 * string builder and the running totals held in fields, and they are written to the stream in one
 * pass at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Payments;
using Sellaza.Welletro.Portable.FormatHandler;
using Account = Sellaza.Welletro.Portable.FormatHandler.Account;

namespace Sellaza.Welletro.DocumentHandler.DocWriterImpl
{
    class Gt836Writer : IWriter, IPaymentCallbacks
    {
        private readonly Stream output;
        /// <summary>
        /// Incremented by every WriteHeader call, so 836, 885 and 890 records draw from one
        /// sequence: with two transactions the 836/885 pairs get 1 to 4 and the 890 gets 5.
        /// </summary>
        private int sequenceNo;
        private readonly IPaymentInfo callback;
        /// <summary>
        /// Shared builder for the record under construction; WriteHeader clears it, so each Build
        /// method must copy it into records before the next header is written.
        /// </summary>
        private readonly StringBuilder sb;
        private readonly List<string> records;
        Document docInfo;
        private string senderId;
        private List<Transaction> trxList;
        /// <summary>
        /// Per-transaction count and amount for the 885 record; Total resets both before each
        /// Build836, so they cover one transaction only.
        /// </summary>
        private decimal count836;
        private decimal total885;
        private decimal total836;
        /// <summary>
        /// Sum of all amounts so far; Build885 copies it into total885All, and Build890 adds the
        /// two.
        /// </summary>
        private decimal total836All;
        private decimal total885All;
        private PaymentProtocol Protocol;
        private const string Hexa01 = "\u0001";
        private const string Hexa85 = "…";
        private const string Hexa2D = "-";
        private const string Hexa03 = "\u0003";

        public Gt836Writer(Stream output, PaymentProtocol protocol, IPaymentInfo cb)
        {
            this.output = output;
            this.callback = cb;
            this.sb = new StringBuilder();
            this.records = new List<string>();
            sequenceNo = 0;
            this.trxList=new List<Transaction>();
            // A null protocol is replaced by a default instance, so Protocol is never null.
            if (protocol != null)
            {
                this.Protocol = protocol;
            }
            else
            {
                this.Protocol = new PaymentProtocol();
            }
            
        }

        public void Document(PaymentDocument d, byte[] data)
        {
            docInfo = d;

            // An unset creation date is replaced by the current time; Build885 writes this date
            // without a further check.
            if (docInfo.CreatedAt==DateTime.MinValue)
            {
                docInfo.CreatedAt = DateTime.Now;
            }

            // Resolved once here and reused in every 836 and 885 record, so Document has to run
            // before Total.
            senderId = callback.SenderId(d);
        }

        public void Batch(PaymentBatchInformation batch, byte[] data)
        {
        }

        public void Payment(Transaction t, byte[] data, bool? isSepa = null)
        {
            // Transactions are only buffered here; nothing is formatted until Total.
            trxList.Add(t);
        }

        public void Total(Total t, byte[] data)
        {
            // The file totals restart at zero here, while total836 and count836 are reset inside
            // the loop so each 885 summarises only its own 836.
            total836All = 0;
            total885All = 0;
            total885 = 0;
            foreach (Transaction t1 in this.trxList)
            {
                total836 = 0;
                count836 = 0;
                // The 836 must be built before the 885 because Build885 reads count836 and
                // total836 set by Build836.
                Build836(t1);
                Build885(t1);
            }
            Build890(t);
            // Uses the Western Windows code page, so the "…" separator is always written as the
            // single byte 0x85.
            var sw = new NoCloseStreamWriter(this.output, Encoding.GetEncoding(1252));
            // Records are written only after all of them are built, so a validation exception from
            // Build836 or Build885 leaves the output untouched.
            foreach (string s in records)
            {
                sw.Write(s);
            }
            sw.Flush();
            // The stream is left at position 0 after writing; Stream.Seek throws
            // NotSupportedException on a stream that cannot seek.
            this.output.Seek(0, SeekOrigin.Begin);
        }

        public void EsrPayment(Transaction t, byte[] data)
        {
            Payment(t, data);
        }

        public void PcPayment(Transaction t, byte[] data)
        {
            Payment(t, data);
        }

        public void ChIntPayment(Transaction t, PaymentCountry c, byte[] data)
        {
            Payment(t, data);
        }

        public void IntPaymentSepa(Transaction t, byte[] data)
        {
            Payment(t, data);
        }

        public void MoneyOrder(Transaction t, byte[] data)
        {
            Payment(t, data);
        }

        public void ChequeOrder(Transaction t, byte[] data)
        {
            Payment(t, data);
        }

        public void EndOfFile(List<DataContracts.Error> errorList = null)
        {
           
        }

        /// <summary>
        /// Starts a new record in the shared builder with SOH, the record type number, variant "0"
        /// and the sequence number. An 890 uses seven digits and the others five, so sequence 3
        /// gives "00003" for an 836 and "0000003" for an 890.
        /// </summary>
        private void WriteHeader(Transaction t, int ta)
        {
            sequenceNo++;
            sb.Length = 0;
            sb.Append("\u0001"); //Start Of Header
            sb.Append(ta);
            sb.Append("0");//Variante
            if (ta==890)
            {
                sb.Append(sequenceNo.ToString("D7"));
            }
            else
            {
                sb.Append(sequenceNo.ToString("D5"));
            }
            // Only 836 and 885 records carry a date here: the execution date, or the value date
            // when the execution date is missing or DateTime.MinValue.
            if (ta!=890)
            {

                if (t!=null)
                {
                    DateTime exechDate = DateTime.MinValue;
                    if (t.ExecutionDate.HasValue)
                    {
                        exechDate = t.ExecutionDate.Value;
                    }
                    if (exechDate == DateTime.MinValue)
                    {
                        exechDate = t.ValueDate;
                    }
                    sb.Append(exechDate.ToString("yyyyMMdd"));
                }
            }
        }

        /// <summary>
        /// Builds one 836 record for a single transaction: a fixed header block followed by the tag
        /// fields from "+20:" through ":71A:", each introduced by "\r…". It throws when any
        /// mandatory value is missing.
        /// </summary>
        private void Build836(Transaction t)
        {
            count836++;
            var temp = string.Empty;
                WriteHeader(t,836);
                // Two blank five-character fields, ten spaces in all.
                sb.Append(' ', 5);
                sb.Append(' ', 5);
                // Document already replaces MinValue with the current time, so this is a fallback.
                if (docInfo.CreatedAt==DateTime.MinValue)
                {
                    sb.Append(DateTime.Now.ToString("yyyyMMdd"));
                }
                else
                {
                    sb.Append(docInfo.CreatedAt.ToString("yyyyMMdd"));
                }
                if (t.DebitorAgent == null || string.IsNullOrEmpty(t.DebitorAgent.Csi)) throw new Exception("Clearing Number of debitor agent cannot be null");
                // The clearing number is space-padded and cut to exactly five characters, so
                // "1234" becomes "1234 "; the same value fills two consecutive fields.
                sb.Append(t.DebitorAgent.Csi.PadRight(5, ' '), 0, 5);
                sb.Append(t.DebitorAgent.Csi.PadRight(5, ' '), 0, 5);
                sb.Append(senderId.PadRight(5, ' '), 0, 5);
                // Repeats the header's sequence number, since WriteHeader has just incremented it.
                sb.Append(sequenceNo.ToString("D5"));
                // Salary flag: "1" when either the purpose or the category purpose is a salary
                // payment.
                if (t.Purpose == PurposeCode.SalaryPayment || t.CategoryPurpose == CategoryPurposeCode.SalaryPayment)
                {
                    sb.Append("1");
                }
                else
                {
                    sb.Append("0");
                }
                int compType =3;

                sb.Append(compType);
                sb.Append("\r");
                sb.Append("…");
                sb.Append("+20:");
                sb.Append("PTRFS");
                if (string.IsNullOrEmpty(t.EndToEndId)) throw new Exception("End to end id cannot be null");
                // The reference is left-padded with zeros and cut to 11 characters: "ABC" becomes
                // "00000000ABC", and a 14-character id keeps its first 11.
                sb.Append(t.EndToEndId.PadLeft(11,'0'),0,11);
                sb.Append("\r");
                sb.Append("…");
                        sb.Append(":25:");
                        if (string.IsNullOrEmpty(t.DebitorAccount)) throw new Exception("Debitor account cannot be null or empty");
                        // Accounts that pass IsValidBankAccount are upper-cased; others are
                        // written unchanged.
                        if (Account.IsValidBankAccount(t.DebitorAccount))
                        {
                            sb.Append(t.DebitorAccount.ToUpper());
                        }
                        else
                        {
                            sb.Append(t.DebitorAccount);
                        }
                        sb.Append("\r");
                        sb.Append("…");
                        sb.Append(":32A:");
                        // Same date choice as WriteHeader: execution date, else value date.
                        DateTime execDate = DateTime.MinValue;
                        if (t.ExecutionDate.HasValue)
                        {
                            execDate = t.ExecutionDate.Value;
                        }
                        if (execDate == DateTime.MinValue)
                        {
                            execDate = t.ValueDate;
                        }
                        sb.Append(execDate.ToString("yyyyMMdd"));
                        if (string.IsNullOrEmpty(t.Currency)) throw new Exception("Currency cannot be null or empty");
                        sb.Append(t.Currency.PadRight(3), 0, 3);

                        // Amount text longer than 15 characters is cut to 15.
                        temp = t.Amount.ToStringWithComma(3);
                        sb.Append(temp.Length > 15 ? temp.Substring(0, 15) : temp);
                // The amount counts toward both this transaction's 885 total and the file total
                // used by the 890.
                total836 += t.Amount;
                total836All += t.Amount;
                // The :36: rate field is emitted only for a nonzero exchange rate and is cut to 12
                // characters.
                if (t.ExchangeRate != 0 )
                        {
                            sb.Append("\r");
                        sb.Append(":36:");
                        temp = t.ExchangeRate.ToStringWithComma(6);
                        sb.Append(temp.Length > 12 ? temp.Substring(0, 12) : temp);
                }
                        
                        sb.Append("\r");
                        sb.Append("…");
                        sb.Append(":50:");
                        if (t.Debitor == null || string.IsNullOrEmpty(t.Debitor.Name)) throw new Exception("Debitor cannot be null or empty");
                        // Names are converted to the ISO 20022 character set and limited to 35
                        // characters; up to three address lines follow.
                        sb.Append(t.Debitor.Name.ConvertToIso20022().Cut(35));
                
                        WriteAddress(t.Debitor.Address, 3, 35);


                        // With a BIC the agent goes into :57A:, adding the name and at most two
                        // address lines when a name exists. Without a BIC, a name alone gives
                        // :57D: with up to three address lines. With neither, the field is
                        // omitted.
                        if (t.CreditorAgent != null)
                        {
                            if (!string.IsNullOrEmpty(t.CreditorAgent.Bic))
                            {
                                sb.Append("\r");
                                sb.Append("…");
                                sb.Append(":57A:");
                        sb.Append(t.CreditorAgent.Bic.Cut(35));
                        if (!string.IsNullOrEmpty(t.CreditorAgent.Name))
                                {
                                    sb.Append("\r");
                                    sb.Append("…");
                                    sb.Append(t.CreditorAgent.Name.ConvertToIso20022().Cut(35));
                                    WriteAddress(t.CreditorAgent.Address, 2, 35);
                                }


                            }
                            else if (!string.IsNullOrEmpty(t.CreditorAgent.Name))
                            {
                                sb.Append("\r");
                                sb.Append("…");
                                sb.Append(":57D:");
                                sb.Append(t.CreditorAgent.Name.ConvertToIso20022().Cut(35));
                                WriteAddress(t.CreditorAgent.Address, 3, 35);
                            }

                        }
                        sb.Append("\r");
                        sb.Append("…");
                        sb.Append(":58:");
                        if (Account.IsValidBankAccount(t.CreditorAccount))
                        {
                            sb.Append(t.CreditorAccount.ToUpper());
                        }
                        else
                        {
                            sb.Append(t.CreditorAccount);
                        }

                        sb.Append("\r");
                        sb.Append("…");
                        sb.Append(":59:");
                        if (t.Creditor == null || string.IsNullOrEmpty(t.Creditor.Name)) throw new Exception("Creditor cannot be null or empty");
                        sb.Append(t.Creditor.Name.ConvertToIso20022().Cut(35));
                        
                        WriteAddress(t.Creditor.Address, 3, 35);

                        // The visitor writes :70I: for a structured reference or :70U: for free
                        // text, or nothing when the reason is empty.
                        if (t.PaymentReason != null)
                        {
                            t.PaymentReason.Accept(new PaymentReasonHandler(), sb);
                        }

                        sb.Append("\r");
                        sb.Append("…");
                        sb.Append(":71A:");
                        // Charge code: Our gives 0, Benificiare 1 and Shared 2; Undefined and any
                        // other value give 0.
                        switch (t.ChargeBearer)
                        {
                            case Expenses.Our:
                                sb.Append("0");
                                break;
                            case Expenses.Benificiare:
                                sb.Append("1");
                                break;
                            case Expenses.Shared:
                                sb.Append("2");
                                break;
                            case Expenses.Undefined:
                            default:
                                sb.Append("0");
                                break;

                        }
                        // Record trailer: a final separator and "-", then ETX and CRLF.
                        sb.Append("\r");
                        sb.Append("…");
                        sb.Append("-");
                sb.Append("\u0003");
                sb.Append("\r\n");
                // The builder's text is copied into records now, because the next WriteHeader
                // clears it.
                this.records.Add(this.sb.ToString());
            
        }

        /// <summary>
        /// Builds the 885 summary record for one transaction in fixed-width positions, without tag
        /// fields or ETX. It holds the creation date, the clearing number twice, the sender id, the
        /// current date and time, blank filler, counts, the account, the currency and the totals.
        /// </summary>
        private void Build885(Transaction t)
        {
            string temp = string.Empty;
            WriteHeader(t, 885);
            sb.Append(docInfo.CreatedAt.ToString("yyyyMMdd"));
            if (t.DebitorAgent == null || string.IsNullOrEmpty(t.DebitorAgent.Csi)) throw new Exception("Clearing Number of debitor agent cannot be null");
            sb.Append(t.DebitorAgent.Csi.PadRight(5, ' '), 0, 5);
            sb.Append(t.DebitorAgent.Csi.PadRight(5, ' '), 0, 5);
            sb.Append(senderId.PadRight(5, ' '), 0, 5);
            sb.Append(DateTime.Now.ToString("yyyyMMdd"));
            sb.Append(DateTime.Now.ToString("HHmmss"));
            sb.Append('W');
            sb.Append('J');
            // " ".PadRight(n) yields n spaces, so these lines add blank fields of 8, 20, 20, 8, 20
            // and 20 characters.
            sb.Append(" ".PadRight(8));
            sb.Append(" ".PadRight(20));
            sb.Append(" ".PadRight(20));
            sb.Append(" ".PadRight(8));
            sb.Append(" ".PadRight(20));
            sb.Append(" ".PadRight(20));
            // count836 is 1 here, since Total resets it before each transaction, so both fields
            // read 0000001.
            sb.Append(count836.ToString().PadLeft(7, '0'));
            sb.Append(count836.ToString().PadLeft(7, '0'));
            sb.Append("PTRFS".PadRight(5, ' ').Substring(0, 5));
            if (string.IsNullOrEmpty(t.DebitorAccount)) throw new Exception("Debitor account cannot be null or empty");
            if (Account.IsValidBankAccount(t.DebitorAccount))
            {
                // The account is padded or cut to exactly 24 characters.
                sb.Append(t.DebitorAccount.PadRight(24, ' ').Substring(0, 24).ToUpper());
            }
            else
            {
                sb.Append(t.DebitorAccount.PadRight(24, ' ').Substring(0, 24));
            }

            if (string.IsNullOrEmpty(t.Currency)) throw new Exception("Currency cannot be null or empty");
            sb.Append(t.Currency.PadRight(3),0,3);
            // Totals are left-aligned in 16 characters, space-padded or truncated; total836 equals
            // this transaction's amount.
            temp = total836.ToStringWithComma(3);
            sb.Append(temp.PadRight(16,' ').Substring(0,16));
            temp = total836.ToStringWithComma(3);
            sb.Append(temp.PadRight(16, ' ').Substring(0,16));
            // These copies keep total885All equal to total836All after every 885 record.
            total885 = total836;
            total885All = total836All;
            sb.Append("\r\n");
            records.Add(sb.ToString());
        }

        /// <summary>
        /// Builds the single 890 trailer: a header with a seven-digit sequence number and no date,
        /// the constant "PROUT" and a 16-character amount. The amount is total836All plus
        /// total885All: with amounts 100 and 50 both equal 150, so 300 is written.
        /// </summary>
        private void Build890(Total t)
        {
            WriteHeader(null, 890);
            sb.Append("PROUT");
            string temp = (total836All + total885All).ToStringWithComma(3);
            sb.Append(temp.PadRight(16, ' ').Substring(0, 16));
            sb.Append("\r\n");
            records.Add(sb.ToString());
        }

        /// <summary>
        /// Writes an address into the record as up to lineCount lines of at most lineLength
        /// characters, preceded by one separator. Each insert at index 0 goes before the earlier
        /// ones, so the order is street, post office box, zip with city, then the free address
        /// lines. Street "Main", number "5", zip "3000", city "Bern" and address line "X" with
        /// lineCount 2 give "Main 5\r…3000 Bern", and "X" is dropped.
        /// </summary>
        private void WriteAddress(PostalAddress addr, int lineCount, int lineLength)
        {
            var lst = new List<string>();
            if (addr != null)
            {
                

                lst.AddRange(addr.AddressLines.ConvertToIso20022());
                if (!addr.City.IsNullOrWhiteSpace())
                {
                    lst.Insert(0, string.Format("{0} {1}", addr.Zip.ConvertToIso20022(), addr.City.ConvertToIso20022()).Trim());
                }

                if (!addr.PostOfficeBox.IsNullOrWhiteSpace())
                {
                    lst.Insert(0, string.Format("{0} {1}", addr.PostOfficeBox.ConvertToIso20022(), addr.PostOfficeBoxNumber.ConvertToIso20022()).Trim());
                }

                if (!addr.Street.IsNullOrWhiteSpace())
                {
                    lst.Insert(0, string.Format("{0} {1}", addr.Street.ConvertToIso20022(), addr.BuildingNumber.ConvertToIso20022()).Trim());
                }

                

               
            }

            // Nothing, not even the separator, is written for a null address or one with no usable
            // parts.
            if (lst.Count > 0)
            {
                // This local builder shadows the field, so the lines are collected separately and
                // then appended through this.sb.
                var sb = new StringBuilder();
                for (int i = 0; i < lineCount; i++)
                {
                    if (i < lst.Count)
                    {
                        sb.Append(lst[i].Cut(lineLength));
                        if (i < lst.Count - 1 && i < lineCount - 1)
                        {
                            sb.Append("\r");
                            sb.Append("…");
                        }
                    }
                }
                this.sb.Append("\r");
                this.sb.Append("…");
                this.sb.Append(sb.ToString());
            }
        }

        /// <summary>
        /// Splits the ISO 20022-converted value into chunks of lineLength characters and appends at
        /// most lineCount of them, trimmed and joined by "\r…". An 80-character text with
        /// lineLength 35 becomes chunks of 35, 35 and 10, and any text beyond lineCount chunks is
        /// dropped.
        /// </summary>
        private static void WriteMultiline(StringBuilder sb, string value, int lineCount, int lineLength)
        {
            if (string.IsNullOrEmpty(value))
            {
                return;
            }
            var val = value.ConvertToIso20022();
            var tmp = new List<string>();
            for (int i = 0; i < val.Length; i += lineLength)
            {
                if (i + lineLength < val.Length)
                {
                    tmp.Add(val.Substring(i, lineLength));
                }
                else
                {
                    tmp.Add(val.Substring(i));
                }
            }

            var sb2 = new StringBuilder();
            for (int i = 0; i < lineCount; i++)
            {
                if (i < tmp.Count)
                {
                    sb2.Append(tmp[i].ConvertToIso20022().Trim());
                    if (i < tmp.Count - 1)
                    {
                        sb2.Append("\r");
                        sb2.Append("…");
                    }
                }
            }

            sb.Append(sb2.ToString());
        }

        /// <summary>
        /// Visitor that appends the remittance field for a payment reason to the builder passed in;
        /// both handlers return 0.
        /// </summary>
        private class PaymentReasonHandler : IPaymentInformationVisitor<int, StringBuilder>
        {
            public int HandleStructured(PaymentInformationStructured pi, StringBuilder sb)
            {
                if (pi.CreditorRefInfo == null)
                {
                    return 0;
                }
                sb.Append("\r");
                sb.Append("…");
                sb.Append(":70I:");
                // Only the reference, cut to 35 characters, is written.
                sb.Append(pi.CreditorRefInfo.Reference.Cut(35));
               
                

                return 0;
            }

            public int HandleUnstructured(PaymentInformationUnstructured pi, StringBuilder sb)
            {
                if (string.IsNullOrEmpty(pi.Value))
                {
                    return 0;
                }
                sb.Append("\r");
                sb.Append("…");
                sb.Append(":70U:");
                // Free text fills at most four lines of 35 characters.
                WriteMultiline(sb, pi.Value, 4, 35);

                return 0;
            }
        }

        
    }
}
