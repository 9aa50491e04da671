/*
 * Stores and reads the detail rows of one account transaction through an EntitySpaces entity over
 * the AccountTransactionDetail table. Two importers write rows: one reads ISO 20022 movement
 * details from the document handler, the other reads Detail elements from XML. Both number the
 * rows with a Seq that starts at 0, add them to one collection and save it in a single call.
 * Readers load the rows back in Seq order, either as a collection or as a text block, and
 * binary-serialized transaction details can be rebuilt into objects. Single-row loads, saves and
 * deletes go through DalDBManager, and Save reaches a retry helper through the RetryOperations
 * flag.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Xml;
using System.Transactions;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Encapsulates the 'AccountTransactionDetail' table
	/// </summary>
    [Serializable, XmlType("AccountTransactionDetail"), DataContract, DebuggerDisplay("Data = {Debug}")]
    public class AccountTransactionDetail : esAccountTransactionDetail
	{
        /// <summary>
        /// Loads every detail row of one transaction from the CCAccounting database, whatever
        /// database the rows were imported into.
        /// </summary>
        public static AccountTransactionDetailCollection GetDetailsCollection(Guid accountTransactionId)
        {
            AccountTransactionDetailCollection collection = new AccountTransactionDetailCollection(ZalroRix.Shared.Core.KindOfDB.CCAccounting);
            collection.Query.Where(collection.Query.AccountTransactionId.Equal(accountTransactionId));
            // Ordering by Seq returns the rows in the order the importers numbered them, so
            // GetDetailTextAsString prints lines in import order.
            collection.Query.OrderBy(collection.Query.Seq.Ascending);

            // Callers get null, not an empty collection, when the load reports no rows, so they
            // must check for null before enumerating.
            return collection.Query.Load() ? collection : null;
        }

        /// <summary>
        /// Uses a ReadWrite connection because the loaded rows are deleted through the same
        /// collection.
        /// </summary>
        public static void RemoveDetails(ZalroRix.Shared.Core.KindOfDB kindOfDB, Guid accountTransactionId)
        {
            var collection = new AccountTransactionDetailCollection(kindOfDB, ZalroRix.Shared.Core.DbOpenMode.ReadWrite);
            collection.Query.Where(collection.Query.AccountTransactionId.Equal(accountTransactionId));
            // Nothing is saved when the load returns false, so removing details of a transaction
            // that has none is a no-op.
            if (collection.LoadAll())
            {
                // Marks each loaded row as deleted, and the following Save issues the deletes for
                // all of them in one call.
                collection.MarkAllAsDeleted();
                collection.Save();
            }
        }
        /// <summary>
        /// Writes the details of one bank movement as rows of the given transaction; the method
        /// logs any exception and then rethrows it. When HasIsrData is true for the detail list,
        /// every detail is stored whole in serialized form. Otherwise only details that have an
        /// amount and a usable counterparty are stored, as readable party rows.
        /// </summary>
        public static void ImportDetailsFromDocumentHandler(ZalroRix.Shared.Core.KindOfDB kindOfDB, Guid accountTransactionId, Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.MovementDetails details)
        {
            // Seq is shared by both branches and grows only when a row is actually added, so
            // stored rows are numbered 0, 1, 2 with no gaps.
            int seq = 0;
            try
            {
                if (Sellaza.Welletro.DocumentHandler.FileChecker.HasIsrData(details.TrxDetails))
                {
                    // In this branch every detail becomes a Vesr row with its serialized object,
                    // e.g. three details give Seq 0, 1 and 2, all saved together.
                    var colLocal = new AccountTransactionDetailCollection(kindOfDB, ZalroRix.Shared.Core.DbOpenMode.ReadWrite);
                    var trxDetails = details.TrxDetails;
                    foreach (var trxDetail in trxDetails)
                    {
                        var acctTransactDetail = colLocal.AddNew();
                        acctTransactDetail.AccountTransactionId = accountTransactionId;
                        acctTransactDetail.Seq = seq;
                        acctTransactDetail.TransactionDetailData = SerializeTransactionDetails(trxDetail);
                        acctTransactDetail.DetailType = (int)ZalroRix.Shared.Types.AccountTransactionDetailTypes.Vesr;

                        seq++;
                    }

                    colLocal.Save();
                }
                else
                {
                    // The collection is saved only if hasData ends up true, so a movement without
                    // party data writes nothing.
                    AccountTransactionDetailCollection transactionDetailCollection = new AccountTransactionDetailCollection(kindOfDB, ZalroRix.Shared.Core.DbOpenMode.ReadWrite);
                    var hasData = false;
                    StringBuilder sb = new StringBuilder();
                    if (details != null && details.TrxDetails != null)
                    {
                        foreach (var trxDetail in details.TrxDetails)
                        {
                            // Skips details that have no amount or no related parties; skipped
                            // details do not use up a Seq number.
                            if (trxDetail.Amount.HasValue && trxDetail.RelatedParties != null)
                            {
                                Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Party paymentParty = null;
                                Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Account paymentAccount = null;

                                // The sign of the amount picks the counterparty: above zero, the
                                // debitor side is taken; zero or below, the creditor side. An
                                // amount of 0 therefore takes the creditor side.
                                if (trxDetail.Amount.GetValueOrDefault() > 0M)
                                { // Credit: Party = Debitor, Account = Debitor
                                    if (trxDetail.RelatedParties.Debitor != null)
                                    {
                                        paymentParty = trxDetail.RelatedParties.Debitor;
                                    }
                                    if (trxDetail.RelatedParties.DebitorAccount != null)
                                    {
                                        paymentAccount = trxDetail.RelatedParties.DebitorAccount;
                                    }
                                }
                                else
                                { // Debit: Party = Creditor, Account = Creditor
                                    if (trxDetail.RelatedParties.Creditor != null)
                                    {
                                        paymentParty = trxDetail.RelatedParties.Creditor;
                                    }
                                    if (trxDetail.RelatedParties.CreditorAccount != null)
                                    {
                                        paymentAccount = trxDetail.RelatedParties.CreditorAccount;
                                    }
                                }

                                // A row is created if either the party or the account was found on
                                // the chosen side; with neither, the detail is skipped.
                                if (paymentParty != null || paymentAccount != null)
                                {
                                    // we have party data to import!
                                    hasData = true;
                                    // A fresh builder for each row keeps one detail's text from
                                    // leaking into the next description.
                                    sb = new StringBuilder();
                                    var accountTransactionDetail = transactionDetailCollection.AddNew();
                                    accountTransactionDetail.AccountTransactionId = accountTransactionId;
                                    accountTransactionDetail.Seq = seq;
                                    accountTransactionDetail.Amount = trxDetail.Amount;
                                    accountTransactionDetail.Currency = trxDetail.Currency;
                                    accountTransactionDetail.DetailType = (int)ZalroRix.Shared.Types.AccountTransactionDetailTypes.Party;
                                    // Details whose domain code equals this string become
                                    // ReturnCharges rows that keep the serialized detail; the
                                    // party description is not built for them, even though a party
                                    // was found.
                                    if (trxDetail.TrxCode != null && trxDetail.TrxCode.GetDomainString() == "PMNT.ICDT.RRTN")
                                    {
                                        accountTransactionDetail.DetailType = (int)ZalroRix.Shared.Types.AccountTransactionDetailTypes.ReturnCharges;
                                        accountTransactionDetail.TransactionDetailData = SerializeTransactionDetails(trxDetail);

                                    }
                                    else if (paymentParty != null)
                                    {
                                        // Builds "Name, Address", e.g. name "A" and address "B"
                                        // give "A, B"; with only an address the description is
                                        // "B", and with neither it is an empty string.
                                        if (!String.IsNullOrEmpty(paymentParty.Name))
                                        {
                                            sb.Append(paymentParty.Name);
                                        }
                                        var address = string.Empty;
                                        if (paymentParty.Address != null)
                                        {
                                            address = paymentParty.Address.ToString(", ");
                                        }
                                        if (!String.IsNullOrEmpty(address))
                                        {
                                            if (sb.Length > 0)
                                            {
                                                sb.AppendFormat(", {0}", address);
                                            }
                                            else
                                            {
                                                sb.Append(address);
                                            }
                                        }
                                        accountTransactionDetail.Description = sb.ToString();
                                    }
                                    else if (paymentAccount != null)
                                    {
                                        // With no party, the account gives the description: the
                                        // IBAN if present, else Other.Id; if both are missing the
                                        // description stays unset.
                                        if (!string.IsNullOrEmpty(paymentAccount.IBAN))
                                        {
                                            accountTransactionDetail.Description = paymentAccount.IBAN;
                                        }
                                        else if (paymentAccount.Other != null)
                                        {
                                            accountTransactionDetail.Description = paymentAccount.Other.Id;
                                        }
                                    }
                                    seq++;
                                }
                            }
                        }
                    }
                    // Skips the save when no detail produced a row, so the empty collection is
                    // never written.
                    if (hasData)
                    {
                        transactionDetailCollection.Save();
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged here and rethrown unchanged, so callers still see the
                // failure.
                ZalroRix.Shared.Core.Utilities.LogException(ex);
                throw;
            }
        }
        /// <summary>
        /// Imports the Detail children of an XML node list as rows of the given transaction and
        /// saves them in one call.
        /// </summary>
        public static void ImportDetailsFromXml(ZalroRix.Shared.Core.KindOfDB kindOfDB, Guid accountTransactionId, XmlNodeList details)
        {
            decimal amount = 0m;
            int seq = 0;
            // An empty list returns before any connection is set up; a non-empty list is saved
            // even if none of its nodes is a Detail.
            if (details.Count == 0)
            {
                return;
            }
            var colLocal = new AccountTransactionDetailCollection(kindOfDB, ZalroRix.Shared.Core.DbOpenMode.ReadWrite);
            foreach (XmlNode node in details)
            {
                // Nodes with any other name are ignored and do not use up a Seq number.
                if (node.Name == "Detail")
                {
                    var detail = colLocal.AddNew();
                    detail.AccountTransactionId = accountTransactionId;
                    XmlNodeList detailNodes = node.ChildNodes;
                    var typeAttrib = (XmlAttribute)node.Attributes.GetNamedItem("Type");

                    // Without a Type attribute DetailType stays unset; an unknown type value falls
                    // back to DetailText.
                    if (typeAttrib != null)
                    {
                        switch (typeAttrib.Value)
                        {
                            case "DetailText":
                                detail.DetailType = (int)ZalroRix.Shared.Types.AccountTransactionDetailTypes.DetailText;
                                break;
                            case "Booking":
                                detail.DetailType = (int)ZalroRix.Shared.Types.AccountTransactionDetailTypes.Booking;
                                break;
                            default:
                                detail.DetailType = (int)ZalroRix.Shared.Types.AccountTransactionDetailTypes.DetailText;
                                break;
                        }
                    }
                    foreach (XmlNode detailNode in detailNodes)
                    {
                        if (detailNode.Name == "Amount")
                        {
                            amount = 0m;
                            // TryParse uses the current culture, and on failure Amount stays unset
                            // instead of becoming 0.
                            if (decimal.TryParse(detailNode.InnerText, out amount))
                            {
                                detail.Amount = amount;
                            }
                        }
                        else if (detailNode.Name == "Currency")
                        {
                            detail.Currency = detailNode.InnerText;
                        }
                        else if (detailNode.Name == "Description")
                        {
                            detail.Description = detailNode.InnerText;
                        }
                    }

                    // Seq is set after the children are read, and it counts only Detail nodes,
                    // e.g. Detail, Other, Detail gives Seq 0 and 1.
                    detail.Seq = seq;
                    seq++;
                }
            }
            colLocal.Save();
        }
        /// <summary>
        /// Turns a transaction detail into a byte array with BinaryFormatter; the result is what
        /// gets stored in TransactionDetailData.
        /// </summary>
        public static byte[] SerializeTransactionDetails(Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.TransactionDetails trxDet)
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            using (var ms = new System.IO.MemoryStream())
            {
                bf.Serialize(ms, trxDet);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Reverses SerializeTransactionDetails: writes the bytes into a memory stream and rebuilds
        /// the object from them.
        /// </summary>
        public static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.TransactionDetails DeserializeTransactionDetails(byte[] data)
        {
            using (var memStream = new System.IO.MemoryStream())
            {
                var binForm = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                memStream.Write(data, 0, data.Length);
                // Writing leaves the position at the end of the stream, so it must go back to the
                // start before Deserialize can read anything.
                memStream.Seek(0, System.IO.SeekOrigin.Begin);
                var obj = binForm.Deserialize(memStream);
                // The as cast gives null instead of throwing when the bytes hold a different type.
                return obj as Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.TransactionDetails;
            }
        }
        /// <summary>
        /// Joins all detail rows of a transaction into one string, one line per row with each line
        /// ending in "\n"; it returns an empty string when nothing loads.
        /// </summary>
        public static string GetDetailTextAsString(Guid accountTransactionId)
        {
            var result = string.Empty;
            var s = string.Empty;
            var details = GetDetailsCollection(accountTransactionId);
            if (details != null)
            {
                foreach (var detail in details)
                {
                    if (detail.DetailType == (int)ZalroRix.Shared.Types.AccountTransactionDetailTypes.Booking)
                    {
                        // Booking rows read like "Fee: CHF 1,234.50 " with a trailing space; the
                        // separators come from the current culture.
                        s = string.Format("{0}: {1} {2:#,##0.00} ", detail.Description, detail.Currency, detail.Amount);
                    }
                    else
                    {
                        s = detail.Description;
                    }
                    // Every row, including the last, is followed by a newline, so the result ends
                    // with "\n" whenever it is not empty.
                    result = result + s + "\n";
                }
            }
            return result;
        }

        /// <summary>
        /// Builds "Name, Street, lines…, Zip City" from a party and returns null for a null party.
        /// </summary>
        private static string GetPartyString(Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Party p)
        {
            if (p == null) { return null; }
            StringBuilder sb = new StringBuilder();
            if (!String.IsNullOrEmpty(p.Name))
            {
                sb.Append(p.Name);
                sb.Append(", ");
            }
            if (!String.IsNullOrEmpty(p.Address.Street))
            {
                sb.AppendFormat("{0}, ", p.Address.Street);
            }
            if (p.Address.AddressLines.Any())
            {
                p.Address.AddressLines.ForEach(x =>
                {
                    sb.AppendFormat("{0}, ", x);
                });
            }
            if (!String.IsNullOrEmpty(p.Address.Zip))
            {
                sb.AppendFormat("{0} ", p.Address.Zip);
            }
            if (!String.IsNullOrEmpty(p.Address.City))
            {
                sb.Append(p.Address.City);
            }
            // Trims trailing blanks first and then the trailing comma, e.g. only the name "A"
            // gives "A, " then "A," then "A"; name "A" with zip "8000" and no city gives "A,
            // 8000".
            return sb.ToString().Trim().TrimEnd(',');
        }

        /// <summary>
        /// Save reads this flag: when it is true, Save goes through the retry helper; when it is
        /// false, Save goes straight to base.Save. Setting it to false skips the retry path.
        /// </summary>
        public bool RetryOperations = true;

        /// <summary>
        /// Represents the 'AccountTransactionDetail' table
        /// </summary>
		public AccountTransactionDetail() : base() { }
        /// <summary>
        /// Points the entity's connection at the given database through DalDBManager; the
        /// parameterless constructor leaves the connection untouched.
        /// </summary>
        public AccountTransactionDetail(ZalroRix.Shared.Core.KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB);
        }

        public AccountTransactionDetail(ZalroRix.Shared.Core.KindOfDB kindOfDB, ZalroRix.Shared.Core.DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
        }

		/// <summary>
		/// Initializes for new record - with new unique key. 
		/// Then call Save() to commit the record to the database 
		/// </summary>
		public virtual void AddNew()
		{
			// Each call replaces the key with a new Guid, so keys are made here on the client and
			// not by the database.
			this.AccountTransactionDetailId = Guid.NewGuid();
		}

        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        protected override EntitySpaces.Core.esEntityDebuggerView[] Debug { get { return base.Debug; } }

		public override EntitySpaces.Core.esEntity CreateInstance()
		{
			return new AccountTransactionDetail();
		}
        /// <summary>
        /// Commits the
        /// <see cref="T:EntitySpaces.Core.esEntity"></see>
        /// object to the database.
        /// </summary>
        public override void Save()
        {
            // While a retry save is running the flag is false, so any nested Save call from the
            // helper goes directly to base.Save and does not recurse.
            if (RetryOperations)
            {
                RetryOperations = false;
                try
                {
                    DalDBManager.SaveEntityWithRetry(this);
                }
                finally
                {
                    // Restored in finally, so the next Save uses the retry path again even if this
                    // one threw.
                    RetryOperations = true;
                }
            }
            else
            {
                base.Save();
            }
        }

        #region Static Quick Access Methods

        /// <summary>
        /// Loads an object from the database, using a given connectionstring and open mode
        /// </summary>
        /// <param name="accountTransactionDetailId">PK value(s) to load on</param>
        /// <param name="dbOpenMode">ReadWrite, Read or Write only transaction type</param>
        /// <returns>Returns a typed esEntity object that was loaded, else null</returns>		
        public static AccountTransactionDetail Load(Guid accountTransactionDetailId, ZalroRix.Shared.Core.DbOpenMode dbOpenMode = default(ZalroRix.Shared.Core.DbOpenMode))
        {
            // Clears the last error first, so after a null result the message tells whether the
            // row was missing (empty) or an exception occurred.
            ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = "";

            // Always reads from CCAccounting; only the open mode can be chosen.
            var entity = new AccountTransactionDetail(ZalroRix.Shared.Core.KindOfDB.CCAccounting, dbOpenMode);

            try
            {
                return entity.LoadByPrimaryKey(accountTransactionDetailId) ? entity : null;
            }
            catch (Exception ex)
            {
                ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = ex.Message;
                ZalroRix.Shared.Core.Utilities.LogException(ex);
                return null;
            }
        }


        /// <summary>
        /// Deletes an object from the database, using a given connectionstring and open mode
        /// </summary>
        /// <param name="accountTransactionDetailId">PK value(s) to delete on</param>
        /// <returns>true if the Delete succeeds, false if the object does not exists or the delete fails</returns>
        public static bool Delete(Guid accountTransactionDetailId)
        {
            // Returns false with a message in LastErrorMessage for both a missing row and a failed
            // delete; the exception itself is logged, not thrown.
            ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = "";

            var entity = new AccountTransactionDetail(ZalroRix.Shared.Core.KindOfDB.CCAccounting, ZalroRix.Shared.Core.DbOpenMode.ReadWrite);

            try
            {
                if (entity.LoadByPrimaryKey(accountTransactionDetailId))
                {
                    entity.MarkAsDeleted();
                    // This Save is the override above, so the delete goes through the retry path.
                    entity.Save();
                    return true;
                }

                ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = "Loading the object failed";
                return false;
            }
            catch (Exception ex)
            {
                ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = ex.Message;
                ZalroRix.Shared.Core.Utilities.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Delete AccountTransactionDetail from the database using an "optimistic where clause",
        /// using that where clause for this AccountTransactionDetail ... if this AccountTransactionDetail has a Timestamp column,
        /// the Timestamp column is used in the optimistic where clause
        /// </summary>
        /// <param name="accountTransactionDetailId">PK value(s) to load on</param>
        public static void DeleteOptimistic(Guid accountTransactionDetailId)
        {
            // Deletes by key without reading the row first; the parameterless constructor means no
            // database is chosen through DalDBManager.
            AccountTransactionDetail entity = new AccountTransactionDetail();
            entity.AccountTransactionDetailId = accountTransactionDetailId;
            // AcceptChanges makes the entity look like an unchanged existing row, so MarkAsDeleted
            // and Save produce a delete rather than throwing away a new, unsaved row.
            entity.AcceptChanges();
            entity.MarkAsDeleted();
            entity.Save();
        }


        /// <summary>
        /// Delete AccountTransactionDetail from the database using an "optimistic where clause",
        /// using that where clause for this AccountTransactionDetail ... if this AccountTransactionDetail has a Timestamp column,
        /// the Timestamp column is used in the optimistic where clause
        /// </summary>
        /// <param name="accountTransactionDetailId">PK value(s) to load on</param>
        /// <param name="sqlAccessType">Type of access to SQL table to apply</param>
        public static void DeleteOptimistic(Guid accountTransactionDetailId, esSqlAccessType sqlAccessType)
        {
            AccountTransactionDetail entity = new AccountTransactionDetail();
            entity.AccountTransactionDetailId = accountTransactionDetailId;
            entity.AcceptChanges();
            entity.MarkAsDeleted();
            // Calls the Save overload that takes an access type, not the parameterless override,
            // so the RetryOperations path is not used.
            entity.Save(sqlAccessType);
        }

        #endregion


        /// <summary>
        /// Lets an entity be passed wherever its proxy stub type is expected, by wrapping it.
        /// </summary>
        public static implicit operator AccountTransactionDetailProxyStub(AccountTransactionDetail entity)
        {
            return new AccountTransactionDetailProxyStub(entity);
        }

        #region Parent Properties
        [XmlIgnore]
        public AccountTransaction UpToAccountTransactionByAccountTransactionId
        {
            get
            {
                // With lazy loading disabled the getter returns null without reading the cached
                // parent.
                if (es.IsLazyLoadDisabled) return null;

                if (_UpToAccountTransactionByAccountTransactionId == null)
                {
                    // A null AccountTransactionId leaves the cache empty, so a later get tries the
                    // load again.
                    if (this.AccountTransactionId != null)
                    {
                        _UpToAccountTransactionByAccountTransactionId = new AccountTransaction();
                        // Copies this entity's connection name and string so the parent is read
                        // from the same database as this row.
                        _UpToAccountTransactionByAccountTransactionId.es.Connection.Name = this.es.Connection.Name;
                        _UpToAccountTransactionByAccountTransactionId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                        // Registers the parent with this entity under the property name as a
                        // pre-save object; the setter removes or renews the same entry.
                        this.SetPreSave("UpToAccountTransactionByAccountTransactionId", _UpToAccountTransactionByAccountTransactionId);
                        _UpToAccountTransactionByAccountTransactionId.Query.Where(_UpToAccountTransactionByAccountTransactionId.Query.AccountTransactionId == this.AccountTransactionId);
                        _UpToAccountTransactionByAccountTransactionId.Query.Load();
                    }
                }

                return _UpToAccountTransactionByAccountTransactionId;
            }

            set
            {
                // The old registration is removed before anything else, so clearing or replacing
                // the parent never leaves a stale pre-save entry.
                this.RemovePreSave("UpToAccountTransactionByAccountTransactionId");

                // Setting null clears both the foreign key and the cached parent.
                if (value == null)
                {
                    this.AccountTransactionId = null;
                    this._UpToAccountTransactionByAccountTransactionId = null;
                }
                else
                {
                    // Copies the parent's key into AccountTransactionId so the foreign key matches
                    // the object that was assigned.
                    this.AccountTransactionId = value.AccountTransactionId;
                    this._UpToAccountTransactionByAccountTransactionId = value;
                    this.SetPreSave("UpToAccountTransactionByAccountTransactionId", _UpToAccountTransactionByAccountTransactionId);
                }

            }
        }
        #endregion
	}
}
