/*
 * Opens either the edit form for an existing payment or a new-payment form for a beneficiary,
 * choosing the form class from the PaymentType value. The static Show and CreateNewPayment entry
 * points first run an address conversion step and return Cancel when it returns false.
 * CreateNewPayment then hands off to the instance Add methods. Every Add method, and Show when
 * requiresLock is true, holds the pending-list lock from AcquireLock while its dialog is open. The
 * using block disposes that lock when it ends. A new payment's id is read back from the form only
 * when it closes with OK; otherwise the out id stays Guid.Empty.
 */
using System;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using static ZalroRix.Shared.Core.Constants;
using ZalroRix.Shared.Core.Locking;
using ZalroRix.Shared.Core.LockAreas;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.PaymentComponents.PCPayments.Forms;

namespace ZalroRix.PaymentComponents.PCPayments.Managers
{
    /// <summary>
    /// Provides facilities for the displaying and creating payments.
    /// </summary>
    public class PaymentManager
    {
        /// <summary>
        /// Opens the payment dialog for the specified parameters.
        /// </summary>
        /// <param name="owner">The owner window.</param>
        /// <param name="paymentType">The type of the payment.</param>
        /// <param name="paymentId">The payment id.</param>
        /// <param name="readOnly">if set to <c>true</c> the dialog is opened in readonly mode.</param>
        /// <param name="archiveMode">if set to <c>true</c> the dialog is open in archive mode.</param>
        /// <param name="requiresLock">if set to <c>false</c> the payment pending list is not locked while showing the dialog.</param>
        /// <returns>The dialog result.</returns>
        public static DialogResult Show(IWin32Window owner, PaymentType paymentType, Guid paymentId,
            bool readOnly, bool archiveMode, bool requiresLock)
        {
            // Cancel is the result for every early exit below and for any payment type the switch
            // does not list.
            var result = DialogResult.Cancel;
            // An empty id opens nothing and returns Cancel without taking a lock or running
            // address conversion.
            if (paymentId != Guid.Empty)
            {
                // A using statement accepts a null resource. With requiresLock false, theLock is
                // null and nothing is disposed. With it true, the lock stays held until the dialog
                // below has closed.
                using (var theLock = requiresLock ? AcquireLock(owner) : null)
                {
                    if (requiresLock)
                    {
                        // A null lock here means AcquireLock could not obtain it, so no dialog is
                        // shown. The check sits under requiresLock because a null lock is expected
                        // when no lock was asked for.
                        if (theLock == null)
                        {
                            return result;
                        }
                    }

                    // Address conversion runs before any form is built, and inside the lock when
                    // one is held. A false result ends the call with Cancel.
                    if (!PaymentAddressConversionManager.Convert(paymentId))
                    {
                        return result;
                    }

                    // Each case opens the stored payment by id with Guid.Empty as the second
                    // constructor argument and copies the read-only and archive flags onto the
                    // form. Unlike the Add methods, no owner is passed to ShowDialog here. Types
                    // not listed, such as BankESR, leave result at Cancel.
                    switch (paymentType)
                    {
                        case PaymentType.ESR:
                            using (var dlg = new DlgESR(paymentId, Guid.Empty))
                            {
                                dlg.ReadOnlyMode = readOnly;
                                dlg.ArchiveMode = archiveMode;
                                result = dlg.ShowDialog();
                            }
                            break;

                        case PaymentType.ES:
                            using (var dlg = new DlgES(paymentId, Guid.Empty))
                            {
                                dlg.ReadOnlyMode = readOnly;
                                dlg.ArchiveMode = archiveMode;
                                result = dlg.ShowDialog();
                            }
                            break;

                        // These three types share DlgBankCH for editing. In the create path,
                        // WIR_DIR goes through AddWIRDIR instead of AddBank.
                        case PaymentType.Bank:
                        case PaymentType.BankVzkLsv:
                        case PaymentType.WIR_DIR:
                            using (var dlg = new DlgBankCH(paymentId, Guid.Empty))
                            {
                                dlg.ReadOnlyMode = readOnly;
                                dlg.ArchiveMode = archiveMode;
                                result = dlg.ShowDialog();
                            }
                            break;

                        // All five types listed here open in DlgBankAusland.
                        case PaymentType.BankAusland:
                        case PaymentType.BankAbroadSepa: // the SEPA payments DlgBankAusland saves
                        case PaymentType.Postscheck:
                        case PaymentType.Check:
                        case PaymentType.CheckAusland:
                            using (var dlg = new DlgBankAusland(paymentId, Guid.Empty))
                            {
                                dlg.ReadOnlyMode = readOnly;
                                dlg.ArchiveMode = archiveMode;
                                result = dlg.ShowDialog();
                            }
                            break;

                        case PaymentType.WIR_ESR:
                            using (var dlg = new DlgWIR(paymentId, Guid.Empty))
                            {
                                dlg.ReadOnlyMode = readOnly;
                                dlg.ArchiveMode = archiveMode;
                                result = dlg.ShowDialog();
                            }
                            break;

                        case PaymentType.AccountTransfer:
                            using (var dlg = new DlgAccountTransfer(paymentId, Guid.Empty))
                            {
                                dlg.ReadOnlyMode = readOnly;
                                dlg.ArchiveMode = archiveMode;
                                result = dlg.ShowDialog();
                            }
                            break;
                        // For the QR types the payment record is loaded first, and the QR form
                        // opens in Edit mode only when the record exists and has a non-blank
                        // QRCode. Otherwise result stays Cancel. ReadOnlyMode and ArchiveMode are
                        // not applied to this form.
                        case PaymentType.QRPayment:
                        case PaymentType.QRESR:
                        case PaymentType.QRRef:
                            var paymentItem = Payment.Get(paymentId);
                            if (paymentItem != null && !string.IsNullOrWhiteSpace(paymentItem.QRCode))
                            {
                                using (var dlg = new DlgSwissQRCodeCreate(paymentItem, QRDialogTypes.Edit))
                                {
                                    result = dlg.ShowDialog();
                                }
                            }
                            break;
                    }// case PaymentType.
                }
            }
            return result;
        }// public static DialogResult Show


        /// <summary>
        /// Creates a new dialog based PaymentType in payment parameter.
        /// </summary>
        /// <param name="owner">The owner window.</param>
        /// <param name="beneficiaryID">BeneficiaryID from an existed beneficiary</param>
        /// <param name="paymentId">out: The Paymentd</param>
        /// <returns>The dialog result.</returns>
        public static DialogResult CreateNewPayment(IWin32Window owner, Guid beneficiaryID, out Guid paymentId)
        {
            // The out id is cleared first, so every early return reports Guid.Empty. The same
            // holds when the type has no case below.
            paymentId = Guid.Empty;
            DialogResult result = DialogResult.Cancel;

            var beneficiary = Beneficiary.GetEntity(beneficiaryID);
            // An unknown beneficiary id returns Cancel before any conversion, lock or dialog.
            if (beneficiary == null)
            {
                return result;
            }

            // The beneficiary is passed by ref, so the switch below reads whatever object
            // conversion leaves in the variable. A false result returns Cancel.
            if (!BeneficiaryAddressConversionManager.Convert(beneficiary.BeneficiaryID.Value, ref beneficiary))
            {
                return result;
            }

            // The Add methods are instance members, so a new instance is created just to call
            // them. The class declares no fields, so nothing is carried between calls.
            var pm = new Managers.PaymentManager();
            var paymentFlag = PaymentFlag.NormalFlag;
            // The nullable PaymentType is turned into its string form and parsed back with
            // Enum.Parse, which accepts either a member name or a numeric string.
            var paymentType = (PaymentType)Enum.Parse(typeof(PaymentType), beneficiary.PaymentType.ToString());

            // Every call passes an empty debit account, an amount of 0 and the beneficiary's
            // currency. Only account and beneficiary data come prefilled from the stored
            // beneficiary.
            switch (paymentType)
            {
                // ESR passes BenAccount and Guid.Empty as the beneficiary id. BankESR below passes
                // BankAccount and the real beneficiaryID, and both reach DlgESR through AddESR.
                case PaymentType.ESR:
                    result = pm.AddESR(owner,
                        out paymentId,
                        string.Empty,
                        beneficiary.BenAccount,
                        0,
                        beneficiary.Currency,
                        Guid.Empty,
                        string.Empty,
                        string.Empty,
                        false);
                    break;

                case PaymentType.BankESR:
                    result = pm.AddESR(owner,
                        out paymentId,
                        string.Empty,
                        beneficiary.BankAccount,
                        0,
                        beneficiary.Currency,
                        beneficiaryID,
                        string.Empty,
                        string.Empty,
                        false);
                    break;

                // ES is the only case that reads the beneficiary's Flag. Everywhere else
                // paymentFlag stays NormalFlag and is never used.
                case PaymentType.ES:
                    paymentFlag = Payment.GetPaymentFlag(beneficiary.Flag);
                    result = pm.AddES(owner,
                        out paymentId,
                        string.Empty,
                        beneficiary.BenAccount,
                        0,
                        beneficiary.Currency,
                        paymentFlag,
                        Guid.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        false);
                    break;

                case PaymentType.Bank:
                    result = pm.AddBank(owner,
                        out paymentId,
                        string.Empty,
                        beneficiary.BenAccount,
                        0,
                        beneficiary.Currency,
                        false,
                        beneficiary.BeneficiaryID.GetSafeGuid());
                    break;

                // BankVzkLsv makes exactly the same AddBank call as Bank.
                case PaymentType.BankVzkLsv:
                    result = pm.AddBank(owner,
                        out paymentId,
                        string.Empty,
                        beneficiary.BenAccount,
                        0,
                        beneficiary.Currency,
                        false,
                        beneficiary.BeneficiaryID.GetSafeGuid());
                    break;

                case PaymentType.BankAusland:
                case PaymentType.BankAbroadSepa:
                case PaymentType.Postscheck:
                case PaymentType.Check:
                case PaymentType.CheckAusland:
                    // The beneficiary id goes straight from the parameter here, while most other
                    // cases take it from BeneficiaryID.GetSafeGuid.
                    result = pm.AddBankAusland(owner,
                        out paymentId,
                        string.Empty,
                        beneficiary.BenAccount,
                        0,
                        beneficiary.Currency,
                        false,
                        beneficiaryID);
                    break;

                case PaymentType.WIR_ESR:
                    result = pm.AddWIRESR(owner,
                        out paymentId,
                        string.Empty,
                        beneficiary.BenAccount,
                        0,
                        beneficiary.Currency,
                        beneficiary.BeneficiaryID.GetSafeGuid(),
                        string.Empty,
                        string.Empty,
                        false);
                    break;

                case PaymentType.WIR_DIR:
                    // AddWIRDIR does not pass this currency to its form; it uses a fixed currency
                    // string instead.
                    result = pm.AddWIRDIR(owner,
                        out paymentId,
                        string.Empty,
                        beneficiary.BenAccount,
                        0,
                        beneficiary.Currency,
                        false,
                        beneficiary.BeneficiaryID.GetSafeGuid());
                    break;

                case PaymentType.QRPayment:
                case PaymentType.QRESR:
                case PaymentType.QRRef:
                    // The QR cases pass isEmptyQR as true and QRDialogTypes.New, plus the
                    // beneficiary id, so AddQRBill loads the beneficiary and hands it to the form.
                    result = pm.AddQRBill(owner,
                    out paymentId,
                    string.Empty,
                    beneficiary.BenAccount,
                    0,
                    beneficiary.Currency,
                    beneficiary.BeneficiaryID.GetSafeGuid(),
                    string.Empty,
                    string.Empty,
                    false,
                    true,
                    QRDialogTypes.New);
                    break;

                // Any other type opens no dialog and returns Cancel with paymentId still
                // Guid.Empty. That includes AccountTransfer, which has no case here.
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Shows a new ES form prefilled from the arguments while the pending-list lock is held. It
        /// returns the dialog result, with the new payment's id in paymentId on OK.
        /// </summary>
        public DialogResult AddES(IWin32Window owner, out Guid paymentId, string debitAccount, string strKonto, double dAmount, string strCurrency,
            PaymentFlag flag, Guid beneficiaryID, string comReference, string bcNumber, string codeLine, bool addNewDebitAccount)
        {
            // The owner goes both to LockWithRetry and to ShowDialog, so null is rejected up front
            // with ArgumentNullException.
            if (owner == null)
            {
                throw new ArgumentNullException("owner");
            }

            var result = DialogResult.Cancel;
            paymentId = Guid.Empty;

            // The lock is disposed when this using ends, which is after the dialog has closed. A
            // null lock means it could not be obtained, and the method returns Cancel with
            // paymentId at Guid.Empty.
            using (var theLock = AcquireLock(owner))
            {
                if (theLock != null)
                {
                    using (var dlg = new DlgES(debitAccount, strKonto,
                        dAmount, strCurrency, flag, beneficiaryID, comReference,
                        bcNumber, codeLine, addNewDebitAccount))
                    {
                        result = dlg.ShowDialog(owner);
                        if (result == DialogResult.OK)
                        {
                            // AffectedDSN is read only after OK. Cancel or any other result leaves
                            // paymentId at Guid.Empty.
                            paymentId = dlg.AffectedDSN;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Follows the same owner check, lock and OK handling as AddES, but for an account transfer
        /// form. CreateNewPayment has no case that calls it.
        /// </summary>
        public DialogResult AccountTransfer(IWin32Window owner, out Guid paymentId, string debitAccount, string strKonto, double dAmount, string strCurrency, bool addNewDebitAccount, Guid beneficiaryId)
        {
            if (owner == null)
            {
                throw new ArgumentNullException("owner");
            }

            var result = DialogResult.Cancel;
            paymentId = Guid.Empty;

            using (var theLock = AcquireLock(owner))
            {
                if (theLock != null)
                {
                    using (var dlg = new DlgAccountTransfer(debitAccount, strKonto,
                        dAmount, strCurrency, addNewDebitAccount, beneficiaryId))
                    {
                        result = dlg.ShowDialog(owner);
                        if (result == DialogResult.OK)
                        {
                            paymentId = dlg.AffectedDSN;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// CreateNewPayment calls this for both Bank and BankVzkLsv. The currency goes to DlgBankCH
        /// unchanged.
        /// </summary>
        public DialogResult AddBank(IWin32Window owner, out Guid paymentId, string debitAccount, string strKonto, double dAmount, string strCurrency,
            bool addNewDebitAccount, Guid beneficiaryId)
        {
            if (owner == null)
            {
                throw new ArgumentNullException("owner");
            }

            var result = DialogResult.Cancel;
            paymentId = Guid.Empty;

            using (var theLock = AcquireLock(owner))
            {
                if (theLock != null)
                {
                    using (var dlg = new DlgBankCH(debitAccount, strKonto,
                        dAmount, strCurrency, addNewDebitAccount, beneficiaryId))
                    {
                        result = dlg.ShowDialog(owner);
                        if (result == DialogResult.OK)
                        {
                            paymentId = dlg.AffectedDSN;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Follows the same steps as AddBank and opens the same DlgBankCH form. The strCurrency
        /// argument is never read.
        /// </summary>
        public DialogResult AddWIRDIR(IWin32Window owner, out Guid paymentId, string debitAccount, string strKonto, double dAmount, string strCurrency,
            bool addNewDebitAccount, Guid beneficiaryId)
        {
            if (owner == null)
            {
                throw new ArgumentNullException("owner");
            }

            var result = DialogResult.Cancel;
            paymentId = Guid.Empty;

            using (var theLock = AcquireLock(owner))
            {
                if (theLock != null)
                {
                    // The literal "CHW" is passed as the currency, whatever strCurrency holds.
                    using (var dlg = new DlgBankCH(debitAccount, strKonto,
                        dAmount, "CHW", addNewDebitAccount, beneficiaryId))
                    {
                        result = dlg.ShowDialog(owner);
                        if (result == DialogResult.OK)
                        {
                            paymentId = dlg.AffectedDSN;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Follows the same owner check, lock and OK handling as AddESR, but builds a DlgWIR form.
        /// </summary>
        public DialogResult AddWIRESR(IWin32Window owner, out Guid paymentId, string debitAccount, string strKonto, double dAmount, string strCurrency,
            Guid beneficiaryID, string comReference, string codeLine, bool adNewDebitAccount)
        {
            if (owner == null)
            {
                throw new ArgumentNullException("owner");
            }

            var result = DialogResult.Cancel;
            paymentId = Guid.Empty;

            using (var theLock = AcquireLock(owner))
            {
                if (theLock != null)
                {
                    var dlg = new DlgWIR(debitAccount, strKonto, dAmount, strCurrency,
                        beneficiaryID, comReference, codeLine, adNewDebitAccount);
                    result = dlg.ShowDialog(owner);
                    if (result == DialogResult.OK)
                    {
                        paymentId = dlg.AffectedDSN;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// CreateNewPayment uses this for all five foreign-bank and cheque types, passing the
        /// beneficiary id straight through.
        /// </summary>
        public DialogResult AddBankAusland(IWin32Window owner, out Guid paymentId, string debitAccount, string strKonto, double dAmount, string strCurrency,
            bool addNewDebitAccount, Guid beneficiaryId)
        {
            if (owner == null)
            {
                throw new ArgumentNullException("owner");
            }

            var result = DialogResult.Cancel;
            paymentId = Guid.Empty;

            using (var theLock = AcquireLock(owner))
            {
                if (theLock != null)
                {
                    using (var dlg = new DlgBankAusland(debitAccount, strKonto,
                        dAmount, strCurrency, addNewDebitAccount, beneficiaryId))
                    {
                        result = dlg.ShowDialog(owner);
                        if (result == DialogResult.OK)
                        {
                            paymentId = dlg.AffectedDSN;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Serves both ESR and BankESR from CreateNewPayment. The caller chooses which account and
        /// beneficiary id the form receives.
        /// </summary>
        public DialogResult AddESR(IWin32Window owner, out Guid paymentId, string debitAccount, string strKonto, double dAmount, string strCurrency,
            Guid beneficiaryID, string comReference, string codeLine, bool adNewDebitAccount)
        {
            if (owner == null)
            {
                throw new ArgumentNullException("owner");
            }

            var result = DialogResult.Cancel;
            paymentId = Guid.Empty;

            using (var theLock = AcquireLock(owner))
            {
                if (theLock != null)
                {
                    var dlg = new DlgESR(debitAccount, strKonto, dAmount, strCurrency,
                        beneficiaryID, comReference, codeLine, adNewDebitAccount);
                    result = dlg.ShowDialog(owner);
                    if (result == DialogResult.OK)
                    {
                        paymentId = dlg.AffectedDSN;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Differs from the other Add methods in two ways. The beneficiary is loaded and handed to
        /// the form before it is shown, and the new id comes from the form's PaymentId rather than
        /// AffectedDSN.
        /// </summary>
        public DialogResult AddQRBill(IWin32Window owner, out Guid paymentId, string debitAccount, string qrKonto, double dAmount, string strCurrency,
            Guid beneficiaryID, string comReference, string codeLine, bool adNewDebitAccount, bool isEmptyQR, QRDialogTypes typeOfCreatedQR)
        {
            if (owner == null)
            {
                throw new ArgumentNullException("owner");
            }

            var result = DialogResult.Cancel;
            paymentId = Guid.Empty;

            using (var theLock = AcquireLock(owner))
            {
                if (theLock != null)
                {
                    // paymentId is still Guid.Empty at this point, so the form's constructor
                    // receives an empty id.
                    var dlg = new DlgSwissQRCodeCreate(debitAccount, qrKonto, paymentId, false, string.Empty, dAmount, strCurrency, isEmptyQR, typeOfCreatedQR);
                    
                    // With Guid.Empty the lookup is skipped and the form opens without beneficiary
                    // data. Otherwise GetEntity's result is passed to SetBeneficiary as returned.
                    if (!beneficiaryID.Equals(Guid.Empty))
                    {
                        var beneficiaryData = Beneficiary.GetEntity(beneficiaryID);
                        dlg.SetBeneficiary(beneficiaryData);
                    }
                    result = dlg.ShowDialog(owner);
                    if (result == DialogResult.OK)
                    {
                        paymentId = dlg.PaymentId;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Builds a one-entry array holding the pending-list lock area and requests it from the
        /// user context's lock manager with a one-second TimeSpan. Callers treat a null return as
        /// not locked.
        /// </summary>
        private static Lock AcquireLock(IWin32Window owner)
        {
            var lockAreas = new LockArea[]
            {
                new PendentListLockArea()
            };

            return UserContext.Instance.LockManager.LockWithRetry(owner, new TimeSpan(0, 0, 1), lockAreas);
        }

        private static void ReleaseLock(Lock theLok)
        {
            if (theLok != null)
            {
                theLok.Dispose();
            }
        }
    }
}
