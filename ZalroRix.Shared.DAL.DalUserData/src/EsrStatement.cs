/*
 * Maps rows of the ESR statement table to entities and adds static queries and a QR statement
 * import on top of the generated base class. The import runs from
 * ExecuteDataConversionWithDocumentHandler through FindQrMovementdetails, HasQrData and
 * CheckNtryRefData to decide whether the parsed items carry QR data. AddFileToDb then stores the
 * raw file, and each transaction detail becomes a new row filled by GetPaymentInfo, GetQrType,
 * GetRefNumber and SplitBSRID. Two static members hold state between calls: EDocMode blocks
 * imports, and ImportedQrstatements gathers every imported row until
 * ResetImportedStatementsCollection empties it. Instance members load, save with retry, delete and
 * lazily navigate to the owning account and ESR file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

using ZalroRix.Shared.Core;
using static ZalroRix.Shared.Core.Constants;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.SwissQRCode;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DocumentHandler;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Account = ZalroRix.Shared.DAL.DalUserData.Account;
using PaymentInformation = Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.PaymentInformation;
using SELLAZA.CoreLib;
using Sellaza.Welletro.Portable.FormatHandler;
using Sellaza.Welletro.DocumentHandler.Resources;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Encapsulates the 'EsrStatement' table
	/// </summary>
	[Serializable]
	[DataContract]
	[XmlType("EsrStatement")]
	[DebuggerDisplay("Data = {Debug}")]
	public class EsrStatement : esEsrStatement
	{
		/// <summary>
		/// Picks how the GetByEsrFileId filter compares the ESR info: equal to it or not equal to
		/// it. It is only applied when an ESR info string is given.
		/// </summary>
		public enum EsrInfoType
		{
			/// <summary>
			/// Adds an Equal condition on CustomerNo or BesrId.
			/// </summary>
			GivenEsrInfo = 1,
			/// <summary>
			/// Adds a NotEqual condition, giving all rows of the ESR file except those for the
			/// given ESR info.
			/// </summary>
			AllButGivenEsrInfo = 2
		}

	    /// <summary>
	    /// global static Variable 
	    /// </summary>
	    public static bool EDocMode { get; set; }

        /// <summary>
        /// get ESR Statements for Account Id and Esr Nummber
        /// </summary>
        public static EsrStatementCollection GetByAccountId(KindOfDB kindOfDB, Guid accountId, string esrInfo, DebitAccountType accountType)
        {
            // Built with the single-argument constructor, so the collection uses a read-only
            // connection.
            EsrStatementCollection jaStatementColl = new EsrStatementCollection(kindOfDB);

            // Add here the where clause
            jaStatementColl.Query.Where(jaStatementColl.Query.AccountId.Equal(accountId));

            // A null or empty esrInfo adds no second condition, so every statement of the account
            // is returned.
            if (!string.IsNullOrEmpty(esrInfo))
            {
                // Postal7 accounts are matched on CustomerNo using the converted value. All other
                // account types compare the raw esrInfo with BesrId.
                if (accountType == DebitAccountType.Postal7)
                {
                    // if Postal7 then convert it to TN number, because in the statement table the Esr info will be in Tn number i.e. 17 digits
                    var tn = ESRFunc.TransferFormatTN(esrInfo.PadLeft(9, '0'));
                    // The padding gives the converter nine characters; for example "12345" becomes
                    // "000012345" before conversion.
                    jaStatementColl.Query.Where(jaStatementColl.Query.CustomerNo.Equal(tn));
                }
                else
                {
                    // No padding or conversion is applied on this branch.
                    jaStatementColl.Query.Where(jaStatementColl.Query.BesrId.Equal(esrInfo));
                }
            }

            // if We could not find any data then return null; 
            if (!jaStatementColl.Query.Load())
                jaStatementColl = null;

            // Callers must handle null, because a query that finds no rows returns null, not an
            // empty collection.
            return jaStatementColl;
        }

        /// <summary>
        /// Get Esr Statements for ESR file Id
        /// </summary>
        public static EsrStatementCollection GetByEsrFileId(KindOfDB kindOfDB, DbOpenMode dbOpenMode, Guid esrFileId, string esrInfo, DebitAccountType accountType, EsrInfoType esrInfoType)
        {
            // The caller chooses the open mode here, unlike GetByAccountId, which always reads.
            EsrStatementCollection jaStatementColl = new EsrStatementCollection(kindOfDB, dbOpenMode);

            // Add here the where clause
            jaStatementColl.Query.Where(jaStatementColl.Query.EsrFileId.Equal(esrFileId));

            // With no ESR info, only the ESR file condition applies and esrInfoType is ignored.
            if (!string.IsNullOrEmpty(esrInfo))
            {
                if (accountType == DebitAccountType.Postal7)
                {
                    // The same padding and conversion as in GetByAccountId, so both lookups
                    // compare CustomerNo in the same format.
                    var tn = ESRFunc.TransferFormatTN(esrInfo.PadLeft(9, '0'));
                    // An esrInfoType outside the two enum values adds no condition, which leaves
                    // only the file filter.
                    if (esrInfoType == EsrInfoType.GivenEsrInfo)
                        jaStatementColl.Query.Where(jaStatementColl.Query.CustomerNo.Equal(tn));
                    else if (esrInfoType == EsrInfoType.AllButGivenEsrInfo)
                        jaStatementColl.Query.Where(jaStatementColl.Query.CustomerNo.NotEqual(tn));
                }
                else
                {
                    // Non-Postal7 types compare the unconverted esrInfo with BesrId.
                    if (esrInfoType == EsrInfoType.GivenEsrInfo)
                        jaStatementColl.Query.Where(jaStatementColl.Query.BesrId.Equal(esrInfo));
                    else if (esrInfoType == EsrInfoType.AllButGivenEsrInfo)
                        jaStatementColl.Query.Where(jaStatementColl.Query.BesrId.NotEqual(esrInfo));
                }
            }

            // if We could not find any data then return null; 
            if (!jaStatementColl.Query.Load())
                jaStatementColl = null;

            // Null when no row matches.
            return jaStatementColl;
        }

        /// <summary>
        /// Returns the latest DateCrediting over all statements, read from the single aggregate
        /// row.
        /// </summary>
        public static DateTime GetTopValutaDate(KindOfDB kindOfDB)
        {
            // The using block disposes the collection on both return paths.
            using (EsrStatementCollection jaStatementColl = new EsrStatementCollection(kindOfDB))
            {
                // Add here the where clause
                jaStatementColl.Query.Select(jaStatementColl.Query.DateCrediting.Max());

                // When no row is loaded, the method falls through to today's date.
                if (jaStatementColl.LoadAll())
                {
                    // MAX over an empty table or over all-null values yields null, which also
                    // falls through to today.
                    if (jaStatementColl[0].DateCrediting.HasValue)
                        return jaStatementColl[0].DateCrediting.Value;
                }

                // A fallback of today means callers cannot tell an empty table from statements
                // credited today.
                return DateTime.Today;
            }
        }

        /// <summary>
        /// return Bottom value Date of the statements 
        /// </summary>
        public static DateTime GetBottomValutaDate(KindOfDB kindOfDB)
        {
            // Same shape as GetTopValutaDate but with MIN, so the pair gives the DateCrediting
            // range.
            using (EsrStatementCollection jaStatementColl = new EsrStatementCollection(kindOfDB))
            {
                // Add here the where clause
                jaStatementColl.Query.Select(jaStatementColl.Query.DateCrediting.Min());

                // The aggregate result, if any, is in the first row.
                if (jaStatementColl.LoadAll())
                {
                    if (jaStatementColl[0].DateCrediting.HasValue)
                        return jaStatementColl[0].DateCrediting.Value;
                }

                // Empty table or null minimum returns today.
                return DateTime.Today;
            }
        }

        /// <summary>
        /// Properties for newly imported qrstatements 
        /// </summary>
        public static List<ImportedStatements> ImportedQrstatements { get; private set; } = new List<ImportedStatements>();

        /// <summary>
        /// Must be called before an import when only that import's rows are wanted, because the
        /// list is static and keeps growing otherwise.
        /// </summary>
        public static void ResetImportedStatementsCollection()
        {
            // Clears only the in-memory list. Saved rows are untouched.
            ImportedQrstatements.Clear();
        }

        /// <summary>
        ///     Check wether each move detail element has qr Data
        /// </summary>
        /// <param name="movementDetail"></param>
        /// <returns></returns>
        private static bool HasQrData(MovementDetails movementDetail)
        {
            // The result is false when there are no details or when every detail lacks structured
            // payment info.
            var found = false;

            // Details without transactions never count as QR data.
            if (movementDetail.TrxDetails == null)
                return found;

            // Each iteration either returns or skips the detail. The result is settled by the
            // first transaction whose reference check succeeds or whose payment info is
            // structured.
            foreach (var trxDetail in movementDetail.TrxDetails)
            {
                // A QR-IBAN reference (plain or combined) settles the answer as true at once.
                var foundInReference = CheckNtryRefData(trxDetail);
                if (foundInReference == false)
                {
                    // When the reference does not show QR data, the structured creditor reference
                    // decides.
                    var paymentInforamtion = GetPaymentInfo(trxDetail);
                    // Unstructured or missing payment info skips to the next transaction.
                    if (!(paymentInforamtion is PaymentInformationStructured))
                        continue;


                    // A structured reference without a type counts as not QR.
                    if ((paymentInforamtion as PaymentInformationStructured)?.CreditorRefInfo?.Type == null)
                        return false;

                    // Proprietary is read only after the null check above, so CreditorRefInfo is
                    // known to exist.
                    var type = (paymentInforamtion as PaymentInformationStructured)?.CreditorRefInfo.Type?.Proprietary;
                    // A blank ReferenceParent makes the whole detail non-QR, whatever the
                    // reference type says.
                    if (string.IsNullOrWhiteSpace(trxDetail.ReferenceParent))
                        return false;
                    
                    // A proprietary type other than the structured-QR type counts only if it
                    // carries a non-blank reference. An empty proprietary type, or exactly the
                    // structured-QR type, is accepted on the next line.
                    if (!string.IsNullOrEmpty(type) && type != QrCodeStatic.QrTypeStructured)
                    {
                        return !string.IsNullOrWhiteSpace((paymentInforamtion as PaymentInformationStructured)?.CreditorRefInfo?.Reference);                                            
                    }

                    // Reached for a typed structured reference whose proprietary type is empty or
                    // equals the structured-QR type.
                    return true;
                }

                // Reached only when foundInReference is true, so this always returns true.
                return foundInReference;
            }

            // False when no transaction settled the answer.
            return found;
        }


        /// <summary>
        /// Check if the statement transaction details contain qr data or not 
        /// </summary>
        /// <param name="trxxDetail"></param>
        /// <returns></returns>
        private static bool CheckNtryRefData(TransactionDetails trxxDetail)
        {
            // Without a reference nothing can be detected, so the caller falls back to the payment
            // info.
            if (string.IsNullOrWhiteSpace(trxxDetail.ReferenceParent))
                return false;

            // detect qr statement within format <qr>/<bsr> 
            if (HasCombinedData(trxxDetail))
                return true;

            // A valid ESR account number is treated as non-QR before the QR-IBAN test runs.
            if (trxxDetail.ReferenceParent.IsValidEsrAccount())
                return false;

            //Check if the ReferenceParent is Qr IBAN Or not 
            return trxxDetail.ReferenceParent.IsSwissQRIBAN();            
        }


        /// <summary>
        /// Check if Qr reference and Bsr are combine 'blank/blank' format
        /// </summary>
        private static bool HasCombinedData(TransactionDetails trxxDetail)
        {
            // Only the part before the first slash is tested. For "A/B", A must be a QR-IBAN. A
            // reference without a slash is never combined.
            return trxxDetail.ReferenceParent.Contains("/") && trxxDetail.ReferenceParent.Split('/')[0].IsSwissQRIBAN();
        }


        /// <summary>
        ///  Execute Data convrsion from document hanlder to GDP format
        /// </summary>
        /// <param name="items"></param>
        /// <param name="originalData"></param>
        /// <param name="bc"></param>
        /// <param name="fileId"></param>
        /// <returns></returns>
        public static bool ExecuteDataConversionWithDocumentHandler(List<object> items, byte[] originalData, string bc, out Guid? fileId)
        {
            // Resolved once so every new row gets its description in the current user's language.
            var language = GetLanguage();
            // Stays null when the import ends early, so callers can see that nothing was stored.
            fileId = null;
            bool imported = false;

            // While EDocMode is on, nothing is imported or stored.
            if (EDocMode) return false;

            var accountStatement = new AccountStatement();
            var movement = new Movement();

            // This list only decides whether to import. The loop below imports every
            // MovementDetails item, QR or not.
            var movementDetails = FindQrMovementdetails(items);

            // Without at least one QR-bearing detail, neither the raw file nor any rows are
            // written.
            if (movementDetails == null || movementDetails.Count == 0) return false;

            // OfType keeps the order of items, which the movement lookup below depends on.
            var movementDetailsList = new List<MovementDetails>(items.OfType<MovementDetails>());

            if (movementDetailsList.Count > 0)
            {
                // The raw file is stored before the rows, and its id is written into each row's
                // EsrFileId.
                fileId = AddFileToDb(originalData, bc);
                // When the first item is not an AccountStatement, an empty one is used, so the
                // IBAN and CreatedAt come from that empty object.
                if (items.Count > 0 && items[0] is AccountStatement)
                    accountStatement = (AccountStatement)items[0];
                // Load Esr Statement Data
                var newCollEntity = new EsrStatementCollection(KindOfDB.UserData);
                // Loads the existing rows first. New rows are appended to this collection and all
                // of them are written by the single Save at the end.
                newCollEntity.LoadAll();
                // The account is found by the statement's IBAN, and its id is stored in every new
                // row.
                Guid id = Account.GetIDFromAccount(KindOfDB.UserData, accountStatement.Acc.IBAN, true, false).Value;
                Account account = Account.GetAccount(KindOfDB.UserData, id);

                // Each transaction detail of each movement detail produces exactly one new row.
                for (int j = 0; j < movementDetailsList.Count; ++j)
                {
                    foreach (var trxDetail in movementDetailsList[j].TrxDetails)
                    {
                        // The collection's AddNew assigns a fresh EsrStatementId to the row.
                        var newStatement = newCollEntity.AddNew();

                        Movement mov = null;

                        // Structured info is preferred, then unstructured; it is null when the
                        // reason is neither.
                        Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.PaymentInformation paymentInformation = GetPaymentInfo(trxDetail);

                        // The readers pass each movement before its details, so the details belong
                        // to the last movement ahead of them in items.
                        mov = items.Take(items.IndexOf(movementDetailsList[j])).OfType<Movement>().Last();

                        // The sub-family code's translation is tried first. When it is blank, the
                        // parent code's sub-family translation is used.
                        var desc = BankTransactionCodesTranslation.GetByCode(trxDetail?.TrxCode?.DomainSubFamilyCode, language);
                        if (string.IsNullOrWhiteSpace(desc))
                        {
                            desc = BankTransactionCodesTranslation.GetByCode(trxDetail?.TrxCodeParent?.DomainSubFamilyCode, language);
                        }

                        newStatement.Description = desc;

                        // Non-structured gives the no-QR type, structured without a type gives an
                        // empty type, and otherwise GetQrType picks the proprietary or coded type.
                        if (!(paymentInformation is PaymentInformationStructured))
                            newStatement.Type = QrCodeStatic.QrTypeNoQr;
                        else if ((paymentInformation as PaymentInformationStructured)?.CreditorRefInfo?.Type == null)
                            newStatement.Type = string.Empty;
                        else
                            newStatement.Type = GetQrType(paymentInformation);

                        // Links the row to the stored raw file, so GetByEsrFileId can find it
                        // later.
                        newStatement.EsrFileId = fileId;
                        
                        // Get Qr data from Io20022
                        newStatement.CustomerNo = (trxDetail.RelatedParties != null && trxDetail.RelatedParties.CreditorAccount != null) ? trxDetail.RelatedParties.CreditorAccount.IBAN : trxDetail.ReferenceParent;

                        // Structured info gives the creditor reference, unstructured gives its
                        // free text, and missing info gives null.
                        newStatement.ReferenceNo = GetRefNumber(paymentInformation);

                        // A creditor account with a blank IBAN falls back to its other identifier.
                        if (string.IsNullOrWhiteSpace(newStatement.CustomerNo) && trxDetail.RelatedParties?.CreditorAccount != null)
                        {
                            newStatement.CustomerNo = trxDetail.RelatedParties.CreditorAccount.Other?.Id;
                        }

                        // Set to empty first, so rows without a slash in CustomerNo store an empty
                        // BesrId rather than null.
                        newStatement.BesrId = string.Empty;
                        // Runs after all CustomerNo fallbacks, so the split applies to whichever
                        // value won.
                        SplitBSRID(newStatement);

                        // Order of precedence: the detail amount, then the transaction amount,
                        // then the instructed amount, and only when there is no amount detail at
                        // all, the movement amount.
                        decimal amount;
                        amount = 0M;
                        if (trxDetail.Amount.HasValue)
                            amount = trxDetail.Amount.Value;
                        else if (!trxDetail.Amount.HasValue && trxDetail.AmountDet != null)
                        {
                            // If the amount detail exists but holds neither amount, the value
                            // stays 0.
                            if (trxDetail.AmountDet.TransactionAmount != null)
                                amount = trxDetail.AmountDet.TransactionAmount.Amount;
                            else if (trxDetail.AmountDet.InstructedAmount != null)
                                amount = trxDetail.AmountDet.InstructedAmount.Amount;
                        }
                        else
                            amount = mov.Amount;

                        // Currency always comes from the movement, even when the amount comes from
                        // the detail.
                        newStatement.Currency = mov.Currency;
                        newStatement.Amount = Convert.ToDecimal(amount, CultureInfo.InvariantCulture);
                        newStatement.TransactionId = trxDetail.References?.TransactionId;
                        // The statement creation time, value date and booking date are shared by
                        // all rows of one movement or statement.
                        newStatement.DatwelleTro = accountStatement.CreatedAt;
                        newStatement.DateProcessing = mov.ValueDate;
                        newStatement.DateCrediting = mov.BookingDate;
                        newStatement.AccountId = id;
                        // The first QR-IBAN met is stored on the account, formatted for display.
                        // An account that already has a QR-IBAN is not changed.
                        if (!string.IsNullOrEmpty(newStatement.CustomerNo) && newStatement.CustomerNo.IsSwissQRIBAN())
                        {
                            if (string.IsNullOrEmpty(account.QRIban))
                            {
                                account.QRIban = newStatement.CustomerNo.DisplayFormat();
                                // Saved right away and on its own, before the statement rows are
                                // saved.
                                account.Save();
                            }
                        }
                        // Set to an empty string rather than left null.
                        newStatement.MicrofilmNo = "";
                        newStatement.CurrencyFees = mov.Currency;
                        // Fees use the movement currency. Without charges the fee is zero.
                        newStatement.FeesAmount = trxDetail.Charges != null ? Convert.ToDecimal(trxDetail.Charges[0].TotalAmount, CultureInfo.InvariantCulture) : Convert.ToDecimal("0", CultureInfo.InvariantCulture);
                        // Every row of the import stores the same full raw file bytes.
                        newStatement.OrigianlData = originalData;
                        // Recorded in the static list before the collection is saved, so the list
                        // can hold rows whose save failed.
                        ImportedQrstatements.Add(new ImportedStatements { FileId = fileId.Value, EsrStatement = newStatement });
                    }
                }

                // A single save writes all new rows together with any other changes in the loaded
                // collection.
                newCollEntity.Save();
                imported = true;

            }

            // True once the save step is reached. When there were no movement details, this stays
            // false.
            return imported;
        }

        /// <summary>
        /// Splits "A/B" into CustomerNo "A" and BesrId "B". For "A/B/C", the part "C" is dropped.
        /// </summary>
        private static void SplitBSRID(EsrStatement newStatement)
        {
            if (!string.IsNullOrWhiteSpace(newStatement.CustomerNo) && newStatement.CustomerNo.Contains("/"))
            {
                var customerRef = newStatement.CustomerNo.Split('/');
                newStatement.CustomerNo = customerRef[0];
                newStatement.BesrId = customerRef[1];
            }
        }

        /// <summary>
        /// Prefers the proprietary type; when it is blank, the coded type is used instead.
        /// </summary>
        private static string GetQrType(PaymentInformation PaymentInfo)
        {
            if (!(PaymentInfo is PaymentInformationStructured))
                return  QrCodeStatic.QrTypeNoQr;
            // Expects CreditorRefInfo to be present. The import calls this only after checking
            // that its Type is not null.
            return string.IsNullOrWhiteSpace((PaymentInfo as PaymentInformationStructured)?.CreditorRefInfo.Type?.Proprietary) ? (PaymentInfo as PaymentInformationStructured)?.CreditorRefInfo.Type?.Code : (PaymentInfo as PaymentInformationStructured)?.CreditorRefInfo.Type?.Proprietary;
        }

        /// <summary>
        /// Unstructured info returns its free text, which is null when the info itself is missing.
        /// </summary>
        private static string GetRefNumber(PaymentInformation PaymentInfo)
        {
            if (!(PaymentInfo is PaymentInformationStructured))
                return (PaymentInfo as PaymentInformationUnstructured)?.Value;

            // Structured info without a creditor reference gives an empty string.
            if ((PaymentInfo as PaymentInformationStructured)?.CreditorRefInfo != null)
            {
                return (PaymentInfo as PaymentInformationStructured)?.CreditorRefInfo.Reference;
            }

            return string.Empty;
        }

        /// <summary>
        /// Keeps the order of items and adds each detail that HasQrData accepts.
        /// </summary>
        private static List<MovementDetails> FindQrMovementdetails(List<object> items)
        {
            var movementDetails = items.Where(item => item is MovementDetails).Cast<MovementDetails>();
            List<MovementDetails> qrMovementDetails = new List<MovementDetails>();
            foreach (var movementDetail in movementDetails)
            {
                if (HasQrData(movementDetail))
                {
                    qrMovementDetails.Add(movementDetail);
                }
            }

            return qrMovementDetails;
        }

        /// <summary>
        /// Returns the structured form when present, otherwise the unstructured form, and null when
        /// the payment reason is neither.
        /// </summary>
        public static PaymentInformation GetPaymentInfo(TransactionDetails item)
        {
            Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.PaymentInformation paymentInfo = item.PaymentReason as PaymentInformationStructured;

            if (paymentInfo == null)
            {
                paymentInfo = item.PaymentReason as PaymentInformationUnstructured;
            }

            return paymentInfo;
        }

        /// <summary>
        /// German and any unlisted language give "de", so a translation is always requested with
        /// one of four codes.
        /// </summary>
        private static string GetLanguage()
        {
            string language = "de";
            switch (UserContext.Instance.Language)
            {
                case UserLanguage.English:
                    language = "en";
                    break;
                case UserLanguage.French:
                    language = "fr";
                    break;
                case UserLanguage.German:
                    language = "de";
                    break;
                case UserLanguage.Italian:
                    language = "it";
                    break;
                default:
                    language = "de";
                    break;
            }
            return language;
        }

        /// <summary>
        /// Returns Guid.Empty when nothing was stored. The caller then stores that id, not null, in
        /// fileId and on every row.
        /// </summary>
        private static Guid AddFileToDb(byte[] originalData, string bc)
        {
            Guid fileId = Guid.Empty;

            // Empty data skips the insert and goes straight to the error log.
            if (originalData.Length != 0)
            {
                // When the clearing number has no bank name, the number itself is used as the
                // name.
                var bankName = BankClearing.Instance.GetBankName(bc);
                if (string.IsNullOrEmpty(bankName))
                    bankName = bc;
                int error;
                // A failed insert is also expected to leave Guid.Empty, which the check below
                // logs.
                fileId = EsrFile.AddFileEntry(KindOfDB.UserData, bankName, originalData, 1, 0, out error);
            }

            // Both an empty file and a failed insert end up here.
            if (fileId == Guid.Empty)
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Exception, "Couldn't save camt.054 File");

            return fileId;
        }

        /// <summary>
        ///     Per default retries are enabled 
        /// </summary>
        public bool RetryOperations = true;

        /// <summary>
        /// Leaves the connection unset. CreateInstance uses this constructor.
        /// </summary>
        public EsrStatement()
        {
        }

        /// <summary>
        /// Defaults to a read-only connection, so loads work but saves would need the two-argument
        /// form.
        /// </summary>
        public EsrStatement(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }

        /// <summary>
        /// Used by Load and Delete to choose read-only or read-write access.
        /// </summary>
        public EsrStatement(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
        }

        /// <summary>
        /// Gives an entity created on its own a new primary key before it is saved.
        /// </summary>
        public virtual void AddNew()
        {
            EsrStatementId = Guid.NewGuid();
        }

        /// <summary>
        /// Shows the base debugger rows in place of the property node.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        protected override esEntityDebuggerView[] Debug
        {
            get
            {
                return base.Debug;
            }
        }

        #region createInstance

        /// <summary>
        /// Creates the derived type, so entities built inside collections and queries get the
        /// overrides in this class.
        /// </summary>
        public override esEntity CreateInstance()
        {
            return new EsrStatement();
        }

        #endregion

        /// <summary>
        /// This method will Save this EsrStatement data
        /// It will do retry if there is deadlock happen during the save operation
        /// </summary> 
        public override void Save()
        {
            // The flag is cleared before the retry helper runs, so any Save reached again on this
            // entity during that call goes straight to base.Save and does not start a second
            // retry.
            if (RetryOperations)
            {
                RetryOperations = false;
                try
                {
                    DalDBManager.SaveEntityWithRetry(this);
                }
                finally
                {
                    // Restored even when the save throws, so the next call retries again.
                    RetryOperations = true;
                }
            }
            else base.Save();
        }

	    /// <summary>
	    /// This method will load the given EsrStatementId and other parameter as dbOpenMode
	    /// </summary> 
	    public static EsrStatement Load(Guid esrStatementId, DbOpenMode dbOpenMode = DbOpenMode.ReadOnly)
	    {
		    // Cleared first, so a message left afterwards belongs to this call.
		    UserContext.Instance.LastErrorMessage = "";
		    var rec = new EsrStatement(KindOfDB.UserData, dbOpenMode);
		    try
		    {
			    // A missing key gives null with no message. An exception gives null with its
			    // message set and logged.
			    if (rec.LoadByPrimaryKey(esrStatementId))
				    return rec;
			    return null;
		    }
		    catch (Exception exc)
		    {
			    UserContext.Instance.LastErrorMessage = exc.Message;
			    Utilities.LogException(exc);
			    return null;
		    }
	    }

	    /// <summary>
	    /// This method will delete the given EsrStatementId of the object 
	    /// </summary> 
	    public static bool Delete(Guid esrStatementId)
        {
            UserContext.Instance.LastErrorMessage = "";
            // Needs a read-write connection because it loads and then saves the deletion.
            var rec = new EsrStatement(KindOfDB.UserData, DbOpenMode.ReadWrite);
            try
            {
                if (rec.LoadByPrimaryKey(esrStatementId))
                {
                    // Load, mark and save all happen on the same entity, so the delete uses the
                    // loaded row.
                    rec.MarkAsDeleted();
                    rec.Save();
                    return true;
                }
                // A missing row reports false with a message, unlike Load, which leaves the
                // message empty.
                UserContext.Instance.LastErrorMessage = Strings.String1;
                return false;
            }
            catch (Exception exc)
            {
                UserContext.Instance.LastErrorMessage = exc.Message;
                Utilities.LogException(exc);
                return false;
            }
        }

        /// <summary>
        /// This method will delete the given EsrStatementId of the object optimisticlly
        /// </summary> 
        public static void DeleteOptimistic(Guid esrStatementId)
        {
            // No row is loaded. Only the key is set.
            var rec = new EsrStatement { EsrStatementId = esrStatementId };
            // Accepting changes makes the entity look like an existing row, so the deletion below
            // is issued for the key and the row is not simply dropped as a new one.
            rec.AcceptChanges();
            rec.MarkAsDeleted();
            // Goes through the retry Save above.
            rec.Save();
        }

        /// <summary>
        /// This method will delete the given EsrStatementId of the object optimisticlly
        /// </summary> 
        public static void DeleteOptimistic(Guid esrStatementId, esSqlAccessType sqlAccessType)
        {
            // Same steps as the overload above, but saved with the caller's SQL access type.
            var rec = new EsrStatement { EsrStatementId = esrStatementId };
            rec.AcceptChanges();
            rec.MarkAsDeleted();
            // This Save overload is not overridden here, so it does not go through the retry path.
            rec.Save(sqlAccessType);
        }

        /// <summary>
        ///     This method will give the implicit casting conversion
        /// </summary>
        public static implicit operator EsrStatementProxyStub(EsrStatement entity)
        {
            // Lets the entity be passed wherever a proxy stub is expected.
            return new EsrStatementProxyStub(entity);
        }

        #region UpToAccountByAccountId - Many To One
        /// <summary>
        /// Left out of XML serialization.
        /// </summary>
        [XmlIgnore]
        public Account UpToAccountByAccountId
        {
            get
            {
                // With lazy loading disabled the getter returns null, even when the account is
                // already cached.
                if (es.IsLazyLoadDisabled) return null;

                // Loads once and caches the account. Later reads return the cached object until
                // the setter replaces it.
                if (_UpToAccountByAccountId == null && AccountId != null)
                {
                    _UpToAccountByAccountId = new Account();
                    // The account is read over this entity's connection, so it uses the same
                    // database and mode.
                    _UpToAccountByAccountId.es.Connection.Name = es.Connection.Name;
                    _UpToAccountByAccountId.es.Connection.ConnectionString = es.Connection.ConnectionString;
                    // Registered so the account is saved before this entity.
                    SetPreSave("UpToAccountByAccountId", _UpToAccountByAccountId);
                    _UpToAccountByAccountId.Query.Where(_UpToAccountByAccountId.Query.AccountId == AccountId);
                    _UpToAccountByAccountId.Query.Load();
                }

                return _UpToAccountByAccountId;
            }

            set
            {
                // The old registration is removed first, so a replaced account is no longer saved
                // with this entity.
                RemovePreSave("UpToAccountByAccountId");


                // Null clears both the foreign key and the cache.
                if (value == null)
                {
                    AccountId = null;
                    _UpToAccountByAccountId = null;
                }
                else
                {
                    // The key is copied from the new account, which keeps AccountId in step with
                    // the navigation object.
                    AccountId = value.AccountId;
                    _UpToAccountByAccountId = value;
                    SetPreSave("UpToAccountByAccountId", _UpToAccountByAccountId);
                }
            }
        }
        #endregion


        #region UpToEsrFileByEsrFileId - Many To One
        /// <summary>
        /// Left out of XML serialization.
        /// </summary>
        [XmlIgnore]
        public EsrFile UpToEsrFileByEsrFileId
        {
            get
            {
                // Returns null while lazy loading is disabled, even if a file is cached.
                if (es.IsLazyLoadDisabled) return null;

                // Loads the ESR file once by EsrFileId and then reuses the cached object.
                if (_UpToEsrFileByEsrFileId == null && EsrFileId != null)
                {
                    _UpToEsrFileByEsrFileId = new EsrFile();
                    // The file is read over this entity's connection, so it uses the same database
                    // and mode.
                    _UpToEsrFileByEsrFileId.es.Connection.Name = es.Connection.Name;
                    _UpToEsrFileByEsrFileId.es.Connection.ConnectionString = es.Connection.ConnectionString;
                    // Registered so the file is saved before this entity.
                    SetPreSave("UpToEsrFileByEsrFileId", _UpToEsrFileByEsrFileId);
                    // The file is matched on this row's EsrFileId.
                    _UpToEsrFileByEsrFileId.Query.Where(_UpToEsrFileByEsrFileId.Query.EsrFileId == EsrFileId);
                    _UpToEsrFileByEsrFileId.Query.Load();
                }

                return _UpToEsrFileByEsrFileId;
            }

            set
            {
                // Removes the old registration before a new file is set or the link is cleared.
                RemovePreSave("UpToEsrFileByEsrFileId");


                // Null unlinks the file and clears EsrFileId.
                if (value == null)
                {
                    EsrFileId = null;
                    _UpToEsrFileByEsrFileId = null;
                }
                else
                {
                    // Copies the new file's key, which keeps EsrFileId in step with the cached
                    // file.
                    EsrFileId = value.EsrFileId;
                    _UpToEsrFileByEsrFileId = value;
                    SetPreSave("UpToEsrFileByEsrFileId", _UpToEsrFileByEsrFileId);
                }
            }
        }
        #endregion
	}
}
