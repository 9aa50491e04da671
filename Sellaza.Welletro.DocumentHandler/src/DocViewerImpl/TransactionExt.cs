/*
 * Wraps a payment Transaction with a transaction type and a single value date for display. The
 * constructor takes an optional type from its caller and then tries to classify the transaction
 * itself. It checks first for a valid creditor bank account, then for an ESR account, and last for
 * a postal account or the creditor agent's BIC, clearing code, clearing number or address country.
 * The first rule that matches overwrites the supplied type; if none matches, the supplied type
 * stays, which is Unknown by default.
 */
using System;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Resources;
using Sellaza.Welletro.Portable.FormatHandler;
using Account = Sellaza.Welletro.Portable.FormatHandler.Account;

namespace Sellaza.Welletro.DocumentHandler.DocViewerImpl
{
    ///-----------------------------------------------------------------------------
    /// Project: Document Handler
    /// File :   TransactionExt.cs
    /// Class:   TransactionExt
    /// <summary>
    /// This extensions class provides additional information 
    /// to the data structure pain 001.
    /// </summary>
    ///-----------------------------------------------------------------------------
    class TransactionExt
    {
        /// <summary>
        /// This internal enumeration identifies the transaction types 
        /// </summary>
        internal enum TrxTypeCode 
        {
            /// <summary>
            /// Listed first, so it is the enum's default value and the constructor's default type.
            /// </summary>
            Unknown,
            EsrPayment,
            EsrEuroPayment,
            PcPayment,
            ChPayment,
            IntPayment,
            IntPaymentSepa,
            ChIntPayment,
            MoneyOrder,
            ChequeOrder
        }
        public Transaction Trx { get; set; }
        public TrxTypeCode TrxType { get; set; }

        public DateTime ValueDate { get; set; }

        public TransactionExt(Transaction trx, TrxTypeCode type = TrxTypeCode.Unknown)
        {
            Trx = trx;
            TrxType = type;
            // The execution date takes precedence; the transaction's value date is used only when
            // no execution date is set.
            ValueDate = trx.ExecutionDate ?? trx.ValueDate;
            if (Account.IsValidBankAccount(trx.CreditorAccount))
            {
                // Tested before the Swiss-account check, so an account passing both is classed as
                // PcPayment.
                if (Account.IsIBANSwissPostalAccount(trx.CreditorAccount))
                {
                    TrxType = TrxTypeCode.PcPayment;
                }
                else if (Account.IsSwissBankAccount(trx.CreditorAccount))
                {
                    TrxType = TrxTypeCode.ChPayment;
                }
                else
                {
                    TrxType = TrxTypeCode.IntPayment;
                }
            }
            else if (Account.IsValidEsrAccount(trx.CreditorAccount))
            {
                // Exact, case-sensitive match: only "EUR" selects the euro variant, and any other
                // currency, including null, gives EsrPayment.
                if (trx.Currency == "EUR")
                {
                    TrxType = TrxTypeCode.EsrEuroPayment;
                }
                else
                {
                    TrxType = TrxTypeCode.EsrPayment;
                }
            }
            else
            {
                // When the agent's Other identifier is present and not blank, it replaces the
                // creditor account for the postal check.
                var account = (trx.CreditorAgent != null && trx.CreditorAgent.Other != null && !trx.CreditorAgent.Other.Id.IsNullOrWhiteSpace()) 
                                ? trx.CreditorAgent.Other.Id : trx.CreditorAccount;
                if (Account.IsValidPostalAccount(account))
                {
                    TrxType = TrxTypeCode.PcPayment;
                }
                else if (trx.CreditorAgent != null)
                {
                    if (FinancialInstitution.IsBICValid(trx.CreditorAgent.Bic))
                    {
                        // Characters five and six of a BIC are its country code, so a BIC such as
                        // ABCDCHZZ yields CH and a Swiss payment.
                        if (trx.CreditorAgent.Bic.Substring(4, 2) == "CH")
                        {
                            TrxType = TrxTypeCode.ChPayment;
                        }
                        else
                        {
                            TrxType = TrxTypeCode.IntPayment;
                        }
                    }
                    else if (!string.IsNullOrEmpty(trx.CreditorAgent.CsiCode))
                    {
                        // Exact match on this one clearing system code; any other non-empty code
                        // counts as international.
                        if (trx.CreditorAgent.CsiCode == "CHBCC")
                        {
                            TrxType = TrxTypeCode.ChPayment;
                        }
                        else
                        {
                            TrxType = TrxTypeCode.IntPayment;
                        }
                    }
                    else if (   !string.IsNullOrEmpty(trx.CreditorAgent.Csi) 
                             &&  Int32.TryParse(trx.CreditorAgent.Csi, out var vCsi)
                             && !string.IsNullOrEmpty(BankMasterData.GetBankName(vCsi)))
                                
                    {
                      // Reached only when Csi parses as an integer and the bank master data
                      // returns a non-empty name for it; a non-numeric or unknown number falls
                      // through to the address country check.
                      TrxType = TrxTypeCode.ChPayment;
                    }
                    else if (trx.CreditorAgent.Address != null && !string.IsNullOrEmpty(trx.CreditorAgent.Address.Country))
                    {
                        if (trx.CreditorAgent.Address.Country == "CH")
                        {
                            TrxType = TrxTypeCode.ChPayment;
                        }
                        else
                        {
                            TrxType = TrxTypeCode.IntPayment;
                        }
                    }
                }
            }
        }
    }
}
