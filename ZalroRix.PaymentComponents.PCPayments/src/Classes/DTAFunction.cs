/*
 * Builds a DTA payment export for one bank clearing number through a document handler, and can
 * check beforehand that none of that bank's payments is due today or earlier.
 * BuildDTAStreamByDocumentHandler writes in a fixed order: a document header with sender id and
 * initiator, then one transaction per payment, chosen by payment type, then a total of amount and
 * count. Alongside the stream it fills a feedback table with one row per payment. The sender id is
 * kept in the public static field absenderID, which all callers share and which each build
 * overwrites.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using ZalroRix.Shared.Core;
using static ZalroRix.Shared.Core.Constants;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.FinancialBusinessFunctions;
using ZalroRix.Shared.FinancialBusinessFunctions.ImportExport;
using ZalroRix.Shared.GUI.Controls.TextBoxes;
using SELLAZA.CoreLib;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using Sellaza.Welletro.DocumentHandler.Helper;
using DocHandlerInterface;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
    /// <summary>
    /// Holds static methods only; its one piece of state is absenderID, which each call of
    /// BuildDTAStreamByDocumentHandler writes.
    /// </summary>
    internal class DTAFunction
    {
        /// <summary>
        /// check that no payment of the bank is due today or earlier. Necessary to generate the DTA
        /// </summary>
        public static bool ValidateDueDates(string valnerelClearingNo)
        {
            // The using block disposes the payment collection even when the loop returns early.
            using (VWPayPaymentCollection payments = VWPayPayment.GetPaymentsForBank(valnerelClearingNo))
            {
                foreach (VWPayPayment payment in payments)
                {
                    // Compares DueDate, not the PayDueDate that the export uses as value date; a
                    // payment due exactly today already fails the check.
                    if ((payment.DueDate <= DateTime.Today))
                        return false;
                }
            }
            // Reached only when no payment failed the check, including when the bank has no
            // payments at all.
            return true;
        }

        ///<summary>
        /// Vergibt DTA-Datei
        /// </summary>
        public static void BuildDTAStreamByDocumentHandler(
         string valnerelClearingNo,
         out string strDTAStream,
         ref MemoryStream outputStream,
         out DataTable paymentTable
         )
        {
            string strErrorMessage=default;

            // The handler writes into the caller's outputStream, so everything exported below ends
            // up in that stream. The ref parameter itself is not reassigned.
            ExportDTAHandler exportDta = new ExportDTAHandler(outputStream);


            // senderId starts as null, so the condition below is always true and the profile
            // setting, or its default, is read.
            string senderId = null;
            if (senderId == null || senderId.Length != 5)
                senderId = Settings.GetProfileString("IxsaTro", "AbsenderID", "CLXPM");

            senderId = senderId.Trim();
            // Forces exactly five characters: "AB" becomes "ABXXX" by padding, and "ABCDEFG" is
            // cut to "ABCDE" on the next line.
            senderId = senderId.PadRight(5, 'X');
            if (senderId.Length > 5) senderId = senderId.Substring(0, 5);
            // Stores the result in the shared static field, where it stays visible after the
            // method returns.
            absenderID = senderId;

            
            // strDTAStream is not assigned again in this method, so callers always receive an
            // empty string; the data itself is in outputStream.
            strDTAStream = string.Empty;
            
            // Running count of payments, used both for the total and as the sequence number in
            // each feedback row.
            int lPaymentCount = 0;  // Definitiv für diese Liste
            string lastPaymentTypeName = string.Empty;

            // The header has to be written before any transaction, so it is built and exported
            // ahead of the payment loop.
            PaymentDocument paymentDocument = new PaymentDocument();

            Sellaza.Welletro.DocumentHandler.Payments.IdentifierDtaDocument identifier = new Sellaza.Welletro.DocumentHandler.Payments.IdentifierDtaDocument();
            identifier.SenderId = absenderID;
            // The serialized identifier carries the five-character sender id worked out above.
            paymentDocument.Identifier = identifier.Serialize();
            paymentDocument.CreatedAt = DateTime.Now;

            paymentDocument.Initiator = new InitiatingParty();
            // The mandator name is passed through Left(70) before it becomes the initiator name.
            paymentDocument.Initiator.Name = UserContext.Instance.CurrentMandatorName.Left(70);
            paymentDocument.Initiator.Id = new PrivateIdentification();

            exportDta.Document(paymentDocument, null);

            // Each payment adds one row to this table, whether or not a transaction is written for
            // it.
            paymentTable = PaymentRequestBag.CreateDTAFeedbackTable();

            Total total = new Total();

            // Payments are read again here rather than reused from ValidateDueDates. The two calls
            // are independent, so callers must run the check themselves if they need it.
            foreach (VWPayPayment payment in VWPayPayment.GetPaymentsForBank(valnerelClearingNo))
            {
                // Amount.Value throws InvalidOperationException when a payment has no amount,
                // which stops the whole export partway through.
                total.TotalAmount += payment.Amount.Value;
                // The count and sum grow for every payment, including types for which the switch
                // below writes nothing. The total therefore covers those payments too.
                total.NumberOfTransactions = ++lPaymentCount; // Definitiv für diese Liste

                // The payment's type is converted through its name. Enum.Parse throws
                // ArgumentException when that name is not defined in PaymentType.
                PaymentType paymentType = (PaymentType)Enum.Parse(typeof(PaymentType), payment.PaymentType.ToString());
                Transaction transaction = new Transaction();

                // Bit 1 of Flag marks urgency. For example, Flag 17 is urgent and also has bit 16
                // set, so the sender bears the charges.
                bool urgent = payment.Flag.HasValue && (payment.Flag.Value & 1) == 1;
                // Both a salary payment and an urgent payment get the salary purpose code.
                if ((payment.Salary.HasValue && payment.Salary.Value) | urgent)
                    transaction.Purpose = Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums.PurposeCode.SalaryPayment;

                if (!string.IsNullOrEmpty(payment.BankInstruction))
                    transaction.DebitorPaymentInstruction = new PaymentInstruction { IsStructured = false, Value = payment.BankInstruction };

                transaction.ChargeBearer = Expenses.Benificiare;
                // A null Flag counts as no bit set. Checks are done in order: bit 16 makes the
                // sender pay, bit 8 the supplier, bit 32 shares the charges, and no bit makes them
                // transferable. Bit 16 wins if several are set, so Flag 24 yields BorneBySender.
                if (((payment.Flag ?? 0) & 16) == 16)
                {
                    transaction.ChargeBearer = Expenses.Our;
                }
                else if (((payment.Flag ?? 0) & 8) == 8)
                {
                    transaction.ChargeBearer = Expenses.Benificiare;
                }
                else if (((payment.Flag ?? 0) & 32) == 32)
                {
                    transaction.ChargeBearer = Expenses.Shared;
                }
                else
                    transaction.ChargeBearer = Expenses.Undefined;

                // Absender-Adresse holen
                UnstructuredAddress abs = payment.GetHolderAddress().ToUnstructuredAddress();
                // Absender-Bankadresse holen
                UnstructuredAddress absB = payment.GetBankAddress().ToUnstructuredAddress();
                // Empfänger-Adresse holen
                UnstructuredAddress bg = payment.GetBeneficiaryAddress().ToUnstructuredAddress();

                switch (paymentType)
                { 
                    case PaymentType.ESR_Overbooking:
                    case PaymentType.PostESR_InCHF:
                        // de is true only for EUR payments. Below, it decides whether the creditor
                        // is taken from the bank address or from the beneficiary address.
                        bool de = payment.Currency.ToString() == "EUR";
                        // Beim Postauszahlungsjournal wird immer 0 übergeben. Daher hier setzen wie wohl in allen Versionen
                        if (paymentType == PaymentType.PostESR_InCHF)
                            payment.BenAccount = "";

                        {
                            transaction.Amount = payment.Amount.Value;
                            // PayDueDate.Value throws InvalidOperationException when the payment
                            // has no due date.
                            transaction.ValueDate = payment.PayDueDate.Value;
                            transaction.Currency = payment.Currency;
                            transaction.DebitorAccount = payment.Number;

                            transaction.Debitor = new Party();
                            transaction.Debitor.Name = abs.AddressLine1;
                            transaction.Debitor.Address = new PostalAddress();
                            if (!string.IsNullOrWhiteSpace(abs.AddressLine2)) transaction.Debitor.Address.AddressLines.Add(abs.AddressLine2);
                            if (!string.IsNullOrWhiteSpace(abs.AddressLine3)) transaction.Debitor.Address.AddressLines.Add(abs.AddressLine3);
                            if (!string.IsNullOrWhiteSpace(abs.AddressLine4)) transaction.Debitor.Address.AddressLines.Add(abs.AddressLine4);

                            transaction.DebitorAgent = new Agent();
                            transaction.DebitorAgent.Csi = payment.Bc;
                            transaction.DebitorAgent.CsiName = BankClearing.Instance.GetBankName(payment.Bc);

                            transaction.DebitorAgent.Address = new PostalAddress();
                            if (!string.IsNullOrWhiteSpace(absB.AddressLine2)) transaction.DebitorAgent.Address.AddressLines.Add(absB.AddressLine2);
                            if (!string.IsNullOrWhiteSpace(absB.AddressLine3)) transaction.DebitorAgent.Address.AddressLines.Add(absB.AddressLine3);
                            if (!string.IsNullOrWhiteSpace(absB.AddressLine4)) transaction.DebitorAgent.Address.AddressLines.Add(absB.AddressLine4);

                            var pi = new PaymentInformationStructured();
                            transaction.PaymentReason = pi;
                            // The reference is stored both as the structured creditor reference
                            // and, on the next lines, as ChargesAccount.
                            pi.CreditorRefInfo = new CreditorReferenceInfo() { Reference = payment.ComReference };

                            transaction.ChargesAccount = payment.ComReference;
                            transaction.CreditorAccount = payment.BenAccount;

                            transaction.Creditor = new Party();
                            if (de && !string.IsNullOrEmpty(absB.AddressLine1))
                            {
                                transaction.Creditor.Name = absB.AddressLine1;
                                transaction.Creditor.Address = new PostalAddress();
                                if (!string.IsNullOrWhiteSpace(absB.AddressLine2)) transaction.Creditor.Address.AddressLines.Add(absB.AddressLine2);
                                if (!string.IsNullOrWhiteSpace(absB.AddressLine3)) transaction.Creditor.Address.AddressLines.Add(absB.AddressLine3);
                                if (!string.IsNullOrWhiteSpace(absB.AddressLine4)) transaction.Creditor.Address.AddressLines.Add(absB.AddressLine4);

                                pi.AdditionalInfo = new List<string>();
                                if (!string.IsNullOrWhiteSpace(bg.AddressLine1)) pi.AdditionalInfo.Add(bg.AddressLine1);
                                if (!string.IsNullOrWhiteSpace(bg.AddressLine2)) pi.AdditionalInfo.Add(bg.AddressLine2);
                                if (!string.IsNullOrWhiteSpace(bg.AddressLine3)) pi.AdditionalInfo.Add(bg.AddressLine3);
                                if (!string.IsNullOrWhiteSpace(bg.AddressLine4)) pi.AdditionalInfo.Add(bg.AddressLine4);
                            }
                            else
                            {
                                // In all other cases, including CHF and EUR without a bank name,
                                // the beneficiary is the creditor.
                                transaction.Creditor.Name = bg.AddressLine1;
                                transaction.Creditor.Address = new PostalAddress();
                                if (!string.IsNullOrWhiteSpace(bg.AddressLine2)) transaction.Creditor.Address.AddressLines.Add(bg.AddressLine2);
                                if (!string.IsNullOrWhiteSpace(bg.AddressLine3)) transaction.Creditor.Address.AddressLines.Add(bg.AddressLine3);
                                if (!string.IsNullOrWhiteSpace(bg.AddressLine4)) transaction.Creditor.Address.AddressLines.Add(bg.AddressLine4);
                            }

                            // ESR-type transactions go to EsrPayment; the other types use
                            // PcPayment or ChIntPayment.
                            exportDta.EsrPayment(transaction, null);
                            break;
                        }
                    case PaymentType.Salary:
                    case PaymentType.InlandPayment:
                        transaction.PaymentReason = new PaymentInformationUnstructured { Value = payment.Message };    
                        transaction.ChargesAccount = payment.ComReference;
                        transaction.Amount = payment.Amount.Value;
                        transaction.ValueDate = payment.PayDueDate.Value;
                        transaction.Currency = payment.Currency;
                        transaction.CreditorAccount = payment.BenAccount;

                        transaction.Creditor = new Party();
                        transaction.Creditor.Name = bg.AddressLine1;
                        transaction.Creditor.Address = new PostalAddress();
                        if (!string.IsNullOrWhiteSpace(bg.AddressLine2)) transaction.Creditor.Address.AddressLines.Add(bg.AddressLine2);
                        if (!string.IsNullOrWhiteSpace(bg.AddressLine3)) transaction.Creditor.Address.AddressLines.Add(bg.AddressLine3);
                        if (!string.IsNullOrWhiteSpace(bg.AddressLine4)) transaction.Creditor.Address.AddressLines.Add(bg.AddressLine4);

                        transaction.CreditorAgent = new Agent();
                        // When BankBC has no value, the creditor agent stays an empty Agent,
                        // unless the salary branch below replaces it.
                        if (payment.BankBC.HasValue)
                        {
                            transaction.CreditorAgent.Csi = payment.BankBC.Value.ToString();
                            // A positive BankBC takes name, zip and city from the clearing
                            // directory, and leaves them empty when the lookup finds nothing. A
                            // BankBC of zero or less falls back to the bank address.
                            if (payment.BankBC.HasValue && payment.BankBC.Value > 0)
                            {
                                var creditorBankEntry = BankClearing.Instance.GetBankFromBC(payment.BankBC.Value);
                                if (creditorBankEntry != null)
                                {
                                    transaction.CreditorAgent.Name = creditorBankEntry.Bankinstitut;
                                    transaction.CreditorAgent.Address = new PostalAddress() { Zip = creditorBankEntry.Plz, City = creditorBankEntry.Ort };
                                }
                            }
                            else
                            {
                                transaction.CreditorAgent.Name = absB.AddressLine1;
                                transaction.CreditorAgent.Address = new PostalAddress();
                                if (!string.IsNullOrWhiteSpace(absB.AddressLine2)) transaction.CreditorAgent.Address.AddressLines.Add(absB.AddressLine2);
                                if (!string.IsNullOrWhiteSpace(absB.AddressLine3)) transaction.CreditorAgent.Address.AddressLines.Add(absB.AddressLine3);
                                if (!string.IsNullOrWhiteSpace(absB.AddressLine4)) transaction.CreditorAgent.Address.AddressLines.Add(absB.AddressLine4);
                            }
                        }

                        // Bank-Kontonummer
                        if (paymentType == PaymentType.Salary)
                        {
                            // Wenn der Empfänger eine Kontonummer hat, 
                            // dann Empfängerkontonummer verwenden.
                            if (!string.IsNullOrEmpty(payment.BankAccount))
                            {
                                // For salaries with a bank account, the agent's name and address
                                // are replaced by the bank address, and the account is set as the
                                // agent's other id.
                                transaction.CreditorAgent.Other = new Identification<string>();
                                transaction.CreditorAgent.Name = absB.AddressLine1;
                                transaction.CreditorAgent.Address = new PostalAddress();
                                if (!string.IsNullOrWhiteSpace(absB.AddressLine2)) transaction.CreditorAgent.Address.AddressLines.Add(absB.AddressLine2);
                                if (!string.IsNullOrWhiteSpace(absB.AddressLine3)) transaction.CreditorAgent.Address.AddressLines.Add(absB.AddressLine3);
                                if (!string.IsNullOrWhiteSpace(absB.AddressLine4)) transaction.CreditorAgent.Address.AddressLines.Add(absB.AddressLine4);

                                transaction.CreditorAgent.Other.Id = payment.BankAccount;
                            }
                            else
                            {
                                // Ansonsten die Postkontonummer Prüfen
                                transaction.CreditorAgent = null;
                                // Without a bank account, the creditor agent is removed and
                                // BenAccount must pass postal-account validation. A failure throws
                                // with the validator's message and aborts the export after earlier
                                // transactions were already written to the stream.
                                if (!TBPostkonto.Validate(payment.BenAccount, out strErrorMessage))
                                    throw new Exception(strErrorMessage);
                            }
                        }

                        transaction.DebitorAccount = payment.Number;
                        transaction.Debitor = new Party();
                        transaction.Debitor.Name = abs.AddressLine1;
                        transaction.Debitor.Address = new PostalAddress();
                        if (!string.IsNullOrWhiteSpace(abs.AddressLine2)) transaction.Debitor.Address.AddressLines.Add(abs.AddressLine2);
                        if (!string.IsNullOrWhiteSpace(abs.AddressLine3)) transaction.Debitor.Address.AddressLines.Add(abs.AddressLine3);
                        if (!string.IsNullOrWhiteSpace(abs.AddressLine4)) transaction.Debitor.Address.AddressLines.Add(abs.AddressLine4);

                        transaction.DebitorAgent = new Agent();
                        transaction.DebitorAgent.Csi = payment.Bc;
                        transaction.DebitorAgent.CsiName = BankClearing.Instance.GetBankName(payment.Bc);

                        transaction.DebitorAgent.Address = new PostalAddress();
                        if (!string.IsNullOrWhiteSpace(absB.AddressLine2)) transaction.DebitorAgent.Address.AddressLines.Add(absB.AddressLine2);
                        if (!string.IsNullOrWhiteSpace(absB.AddressLine3)) transaction.DebitorAgent.Address.AddressLines.Add(absB.AddressLine3);
                        if (!string.IsNullOrWhiteSpace(absB.AddressLine4)) transaction.DebitorAgent.Address.AddressLines.Add(absB.AddressLine4);

                        // Salaries go out through PcPayment; inland payments go through
                        // ChIntPayment marked as home country.
                        if (paymentType == PaymentType.Salary)
                        {
                            exportDta.PcPayment(transaction, null);
                        }
                        else
                        {
                            PaymentCountry country = PaymentCountry.HomeCountry;
                            exportDta.ChIntPayment(transaction, country, null);
                        }

                        break;
                    case PaymentType.IATPayment:
                        if (IBANFunc.IsIBAN(payment.BenAccount, false) != IBANType.IS_VALID_IBAN_WITH_BLZ_CODE)
                        {
                            string kto = payment.BenAccount;
                            IBANToolInterface.ConvertAccount(ref kto, payment.Bc);
                        }

                        transaction.PaymentReason = new PaymentInformationUnstructured { Value = payment.Message };
                        transaction.ChargesAccount = payment.ComReference;
                        transaction.Amount = payment.Amount.Value;
                        transaction.ValueDate = (DateTime)payment.PayDueDate;
                        transaction.Currency = payment.Currency;
                        transaction.CreditorAccount = payment.BenAccount;

                        transaction.Creditor = new Party();
                        transaction.Creditor.Name = bg.AddressLine1;
                        transaction.Creditor.Address = new PostalAddress();
                        if (!string.IsNullOrWhiteSpace(bg.AddressLine2)) transaction.Creditor.Address.AddressLines.Add(bg.AddressLine2);
                        if (!string.IsNullOrWhiteSpace(bg.AddressLine4)) transaction.Creditor.Address.AddressLines.Add(bg.AddressLine4);
                        if (string.IsNullOrWhiteSpace(bg.AddressLine4) && !string.IsNullOrEmpty(bg.AddressLine3)) transaction.Creditor.Address.AddressLines.Add(bg.AddressLine3);


                        transaction.CreditorAgent = new Agent();
                        transaction.CreditorAgent.Bic = payment.BankBIC;
                        // The clearing id is null when BankBC is absent. BIC, clearing id and
                        // BankAccount, as CsiCode, all describe the creditor bank.
                        transaction.CreditorAgent.Csi = payment.BankBC.HasValue ? payment.BankBC.Value.ToString() : null;
                        transaction.CreditorAgent.CsiCode = payment.BankAccount;
                        transaction.CreditorAgent.Name = absB.AddressLine1;
                        transaction.CreditorAgent.Address = new PostalAddress();
                        if (!string.IsNullOrWhiteSpace(absB.AddressLine2)) transaction.CreditorAgent.Address.AddressLines.Add(absB.AddressLine2);
                        if (!string.IsNullOrWhiteSpace(absB.AddressLine3)) transaction.CreditorAgent.Address.AddressLines.Add(absB.AddressLine3);
                        if (!string.IsNullOrWhiteSpace(absB.AddressLine4)) transaction.CreditorAgent.Address.AddressLines.Add(absB.AddressLine4);


                        // IAT payments are always exported through ChIntPayment as foreign-country
                        // payments.
                        PaymentCountry code = PaymentCountry.ForeignCountries;
                        transaction.DebitorAccount = payment.Number;
                        transaction.Debitor = new Party();
                        transaction.Debitor.Name = abs.AddressLine1;
                        transaction.Debitor.Address = new PostalAddress();
                        if (!string.IsNullOrWhiteSpace(abs.AddressLine2)) transaction.Debitor.Address.AddressLines.Add(abs.AddressLine2);
                        if (!string.IsNullOrWhiteSpace(abs.AddressLine3)) transaction.Debitor.Address.AddressLines.Add(abs.AddressLine3);
                        if (!string.IsNullOrWhiteSpace(abs.AddressLine4)) transaction.Debitor.Address.AddressLines.Add(abs.AddressLine4);

                        transaction.DebitorAgent = new Agent();
                        transaction.DebitorAgent.Csi = payment.Bc;
                        transaction.DebitorAgent.CsiName = BankClearing.Instance.GetBankName(payment.Bc);

                        transaction.DebitorAgent.Address = new PostalAddress();
                        if (!string.IsNullOrWhiteSpace(absB.AddressLine2)) transaction.DebitorAgent.Address.AddressLines.Add(absB.AddressLine2);
                        if (!string.IsNullOrWhiteSpace(absB.AddressLine3)) transaction.DebitorAgent.Address.AddressLines.Add(absB.AddressLine3);
                        if (!string.IsNullOrWhiteSpace(absB.AddressLine4)) transaction.DebitorAgent.Address.AddressLines.Add(absB.AddressLine4);

                        exportDta.ChIntPayment(transaction, code, null);
                        break;
                    // These types, ORANGE_ESR, and any type without a case add no transaction to
                    // the stream, but they still count in the total and get a feedback row.
                    case PaymentType.iConnect_Payment_SEPA_CT:
                    case PaymentType.iConnect_Payment_International:
                      
                        break;
                    case PaymentType.ORANGE_ESR:

                        break;
                }

                // Columns are filled by position, so the table from CreateDTAFeedbackTable must
                // have at least ten columns in this order.
                DataRow dr = paymentTable.NewRow();
                dr[0] = payment.PaymentId;
                // Sequence number, e.g. 3 for the third payment, matching NumberOfTransactions at
                // that point.
                dr[1] = lPaymentCount;
                dr[2] = lastPaymentTypeName;
                // Stores the parsed type name; column 2 receives lastPaymentTypeName, which keeps
                // its initial value in this method.
                dr[3] = paymentType.ToString();
                dr[4] = payment.Currency;
                dr[5] = bg.AddressLine1;
                dr[6] = payment.Amount;
                dr[7] = payment.DueDate;
                dr[8] = payment.BenAccount;
                dr[9] = string.Empty;


                paymentTable.Rows.Add(dr);

            }                                     

            // The total is written last, after all transactions, with the sum of amounts and the
            // payment count.
            exportDta.Total(total, null);
        }

        /// <summary>
        /// Public and static, so it is shared across all calls and threads. It is empty until the
        /// first build and then holds the last sender id that was set.
        /// </summary>
        public static string absenderID = string.Empty;
    }
}
