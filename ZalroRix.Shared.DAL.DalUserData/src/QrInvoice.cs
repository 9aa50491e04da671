/*
 * Maps QR invoice rows in the user data database, keyed by a string Id that Insert fills with a
 * new Guid's text. The Get methods and Update act only on rows whose MandatorId matches
 * UserContext.Instance.CurrentMandatorId, and Insert stamps that mandator. Load and the Delete
 * methods work by key alone. Helpers report failures through LastErrorMessage and a false or null
 * result. Save goes through the DalDBManager retry helper, using the RetryOperations flag.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[DebuggerDisplay("Data = {Debug}")]
	[DataContract]
	[XmlType("QrInvoice")]
	public class QrInvoice : esQrInvoice
	{
        public static QrInvoiceCollection Get()
        {

            // Returns the current mandator's invoices. The Load result is ignored, so an empty
            // collection comes back when none match.
            QrInvoiceCollection signCol = new QrInvoiceCollection(KindOfDB.UserDataDB);

            signCol.Query.Where(signCol.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));

            signCol.Query.Load();

            return signCol;
        }

        public static QrInvoice Get(Guid id)
        {
            // Both the id and the current mandator must match, so another mandator's invoice gives
            // null just as a missing one does.
            var signature = new QrInvoice(KindOfDB.UserDataDB);
            signature.Query
                .Where(signature.Query.Id.Equal(id)
              , signature.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId)
            );
            if (signature.Query.Load())
            {
                return signature;
            }

            return null;
        }

        /// <summary>
        /// The row is loaded by key and must belong to the current mandator. Returns false when
        /// the row is missing, belongs to another mandator, or saving fails.
        /// </summary>
        public static bool Update(Guid id, string invNum, string templateName, string desc, string invItems, string qrCode, DateTime? dueDate, int? dueDatePeriod, string jsonSeries)
        {
            try
            {
                var upd = new QrInvoice(KindOfDB.UserDataDB, DbOpenMode.ForWriting);
                // Guid.ToString yields the lowercase hyphenated form, and the mandator check
                // ignores case so stored ids in upper case still match. A null MandatorId fails
                // the check and returns false.
                if (!upd.LoadByPrimaryKey(id.ToString())
                    || !string.Equals(upd.MandatorId, UserContext.Instance.CurrentMandatorId.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
                // Id and MandatorId are set to the same values already checked above.
                upd.Id = id.ToString();
                upd.MandatorId = UserContext.Instance.CurrentMandatorId.ToString();
                upd.InvoiceNumber = invNum;
                upd.TemplateName = templateName;
                upd.InvoiceDescription = desc;
                upd.DueDate = dueDate;
                upd.DueDatePeriod = dueDatePeriod;
                upd.InvoiceSeries = jsonSeries;
                upd.InvoiceItems = invItems;
                upd.QrCode = qrCode;
                // Stamped with local time from DateTime.Now.
                upd.Updated = DateTime.Now;
                upd.Save();
                return true;
            }
            catch (Exception ex)
            {
                // The message is stored for the caller but not logged here.
                UserContext.Instance.LastErrorMessage = ex.Message;
                return false;
            }
        }

        public static bool Update(Guid id, ZalroRix.Shared.DAL.DalUserData.QrInvoice inv)
        {
            // Only the field values of inv are used; the id argument selects the row, and inv's
            // own Id and MandatorId are ignored. A null inv throws here, outside the inner try.
            return Update(id, inv.InvoiceNumber, inv.TemplateName, inv.InvoiceDescription, inv.InvoiceItems, inv.QrCode, inv.DueDate, inv.DueDatePeriod, inv.InvoiceSeries);
        }

        /// <summary>
        /// Deletes by key only, without a mandator check. A missing row sets
        /// Strings.ConfigurationString1 as the message, whereas Delete(string) uses
        /// Strings.String1.
        /// </summary>
        public static bool Delete(Guid id)
        {
            UserContext.Instance.LastErrorMessage = "";


            QrInvoice r = new QrInvoice(KindOfDB.UserDataDB, DbOpenMode.ForWriting);

            try
            {
                if (r.LoadByPrimaryKey(id.ToString()))
                {

                    r.MarkAsDeleted();

                    r.Save();


                    return true;
                }
                else
                {
                    UserContext.Instance.LastErrorMessage = Strings.ConfigurationString1;
                    return false;
                }
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;

                return false;
            }

        }
        /// <summary>
        /// Inserts a row for the current mandator under a new Guid key. It returns that key as a
        /// string, or null with LastErrorMessage set if saving throws.
        /// </summary>
        public static string Insert(string invNum, string templateName, string desc, string invItems, string qrCode, DateTime? dueDate, int? dueDatePeriod, string jsonSeries)
        {
            try
            {
                QrInvoice ins = new QrInvoice(KindOfDB.UserDataDB, DbOpenMode.ForWriting);
                ins.Id = Guid.NewGuid().ToString();
                ins.MandatorId = UserContext.Instance.CurrentMandatorId.ToString();
                ins.InvoiceNumber = invNum;
                ins.TemplateName = templateName;
                ins.InvoiceDescription = desc;
                ins.DueDate = dueDate;
                ins.DueDatePeriod = dueDatePeriod;
                ins.InvoiceSeries = jsonSeries;
                ins.TemplateName = templateName;
                ins.InvoiceItems = invItems;
                ins.QrCode = qrCode;
                ins.Save();
                return ins.Id;

            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                return null;
            }
        }

        public static string Insert(ZalroRix.Shared.DAL.DalUserData.QrInvoice inv)
        {
            // Copies the field values of inv into a new row; inv's own Id isn't reused.
            return Insert(inv.InvoiceNumber, inv.TemplateName, inv.InvoiceDescription, inv.InvoiceItems, inv.QrCode, inv.DueDate, inv.DueDatePeriod, inv.InvoiceSeries);
        }

        /// <summary>
        /// True sends Save through the retry helper; Save clears it only while that call runs.
        /// </summary>
        public bool RetryOperations = true;

        public QrInvoice()
        {
        }

        public QrInvoice(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, DbOpenMode.Standard);
        }

        public QrInvoice(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, dbOpenMode);
        }

        /// <summary>
        /// Assigns no key, so Id must be set by the caller, as Insert does.
        /// </summary>
        public virtual void AddNew()
        {
        }

        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        protected override esEntityDebuggerView[] Debug
        {
            get { return base.Debug; }
        }

        public override esEntity CreateInstance()
        {
            // The new instance has no connection set by this class.
            return new QrInvoice();
        }

        /// <summary>
        /// Save entity (with retry)
        /// </summary>
        public override void Save()
        {
            // Clearing the flag makes any Save on this entity during the helper's run use
            // base.Save directly.
            if (RetryOperations)
            {
                RetryOperations = false;
                try
                {
                    DalDBManager.SaveEntityWithRetry(this);
                }
                finally
                {
                    // Restored even when the helper throws, so later saves use the retry path
                    // again.
                    RetryOperations = true;
                }
            }
            else
            {
                base.Save();
            }
        }

        /// <summary>
        /// Get QR invoice from primary key
        /// </summary>
        public static QrInvoice Load(string id, DbOpenMode dbOpenMode = DbOpenMode.Standard)
        {
            UserContext.Instance.LastErrorMessage = "";

            QrInvoice inv = new QrInvoice(KindOfDB.UserDataDB, dbOpenMode);
            try
            {
                // A missing key yields null with an empty LastErrorMessage; an exception yields
                // null with the message set and logged.
                if (inv.LoadByPrimaryKey(id))
                {
                    return inv;
                }

                return null;
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Deletes by the stored string key without a mandator check. It returns false with
        /// Strings.String1 when the row is missing.
        /// </summary>
        public static bool Delete(string id)
        {
            UserContext.Instance.LastErrorMessage = "";

            QrInvoice r = new QrInvoice(KindOfDB.UserDataDB, DbOpenMode.ForWriting);
            try
            {
                if (r.LoadByPrimaryKey(id))
                {
                    r.MarkAsDeleted();
                    r.Save();
                    return true;
                }

                UserContext.Instance.LastErrorMessage = Strings.String1;
                return false;
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return false;
            }
        }

        public static void DeleteOptimistic(string id)
        {
            // AcceptChanges makes the key-only object look loaded, so it can be marked deleted
            // without a read. No connection is set here, and errors propagate.
            QrInvoice r = new QrInvoice { Id = id };
            r.AcceptChanges();
            r.MarkAsDeleted();
            r.Save();
        }

        public static void DeleteOptimistic(string id, esSqlAccessType sqlAccessType)
        {
            QrInvoice r = new QrInvoice { Id = id };
            r.AcceptChanges();
            r.MarkAsDeleted();
            // Uses the base overload taking an access type; this class overrides only the
            // parameterless Save.
            r.Save(sqlAccessType);
        }

        public static implicit operator QrInvoiceProxyStub(QrInvoice entity)
        {
            return new QrInvoiceProxyStub(entity);
        }
	}
}
