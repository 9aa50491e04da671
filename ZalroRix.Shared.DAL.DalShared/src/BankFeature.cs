/*
 * Wraps the bank feature table as an EntitySpaces entity whose constructors point the connection
 * at a KindOfDB database in read or update mode, and whose static helpers load, delete or look up
 * rows against the System database. The flag lookups first map a VALNEREL clearing number to its
 * head-office number with GetHauptsitzClearingNo, read that row's flag through a short-lived
 * BankFeatureCollection query, then fall back to the row keyed "0", and return false if neither
 * row exists. Pain002Supported keeps a process-wide cache of its answers under a lock. Writes go
 * through DalDBManager's retry helper, with RetryOperations deciding whether Save delegates to it
 * or to the base save.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using System.ComponentModel.Design;
using System.Linq.Expressions;

using ZalroRix.Shared.Core;
namespace ZalroRix.Shared.DAL.DalShared
{
	[Serializable, DataContract, XmlType("BankFeature")]
	[DebuggerDisplay("Data = {Debug}")]
	public class BankFeature : esBankFeature
	{
        public BankFeature() { }
        /// <summary>
        /// Process-wide cache of Pain002 answers shared by all threads and guarded by locking on
        /// the dictionary itself. Entries are only added or overwritten, never removed, so a value
        /// stays for the life of the process even if the table row changes later.
        /// </summary>
        private static Dictionary<string, bool> Pain002SupportedByValnerelClearingNo { get; set; } = new Dictionary<string, bool>();
        /// <summary>
        /// While true, Save hands the entity to DalDBManager.SaveEntityWithRetry; while false, Save
        /// calls the base EntitySpaces save directly.
        /// </summary>
        public bool RetryOperations = true;

        #region Constructors

        /// <summary>
        /// Constructor with explicit KindOfDB.
        /// </summary>
        public BankFeature(KindOfDB kindOfDB)
	    {
            // Binds this entity's connection to the chosen database in read mode; use the
            // two-argument constructor when the entity will be saved or deleted.
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(es.Connection, kindOfDB, DbOpenMode.Read);
	    }

		/// <summary>
		/// Constructor with Explicit KindOfDB and DbOpenMode (Version_6.0.2.2) - 24.11.2021 08:51:13
		/// </summary>
		public BankFeature(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{

            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
		}

        public virtual void AddNew()
        {
            // Gives a new entity a fresh Guid primary key before it is saved.
            this.BankFeatureId = Guid.NewGuid();
        }


		#endregion
		
		#region Debug
		[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
		protected override esEntityDebuggerView[] Debug
		{
			get { return base.Debug; }
		}
		#endregion
		
		override public esEntity CreateInstance()
		{
			// Uses the parameterless constructor, so instances created this way get no
			// SetConnectionString call here.
			return new BankFeature();
		}

        /// <summary>
        /// Save the DataBase
        /// </summary>
        public override void Save()
        {
            // The flag is cleared before delegating, so if the retry helper calls Save on this
            // entity again, that call takes the base.Save branch instead of recursing. The finally
            // block restores the flag even when saving throws, so a later Save retries again.
            if (RetryOperations)
            {
                try
                {
                    RetryOperations = false;
                    DalDBManager.SaveEntityWithRetry(this);
                }
                finally
                {
                    RetryOperations = true;
                }
            }
            else
            {
                base.Save();
            }
        }

        public static implicit operator BankFeatureProxyStub (BankFeature entity)
        {
            return new BankFeatureProxyStub (entity);
        }



        /// <summary>
        /// Loads an entity from the database.
        /// </summary>
        /// <param name="bankFeatureId"></param>
        /// <returns>A BankFeature object if found, otherwise null.</returns>
        public static BankFeature Load(Guid bankFeatureId, DbOpenMode dbOpenMode = DbOpenMode.Read)
        {
            // Clears LastErrorMessage first so that after a null result it is empty for a missing
            // row and holds the exception message for a failed load.
            UserContext.Instance.LastErrorMessage = "";

            BankFeature entity = new BankFeature(KindOfDB.System, dbOpenMode);

            try
            {
                if (entity.LoadByPrimaryKey(bankFeatureId))
                    return entity;
                return null;
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                // The exception is logged and swallowed, so callers see only null and must read
                // LastErrorMessage to tell an error from a missing row.
                return null;
            }
        }

        /// <summary>
        /// Marks the entity as deleted
        /// </summary>
        /// <param name="bankFeatureId"></param>
        /// <returns>true if the record exists, false otherwise</returns>
        public static bool Delete(Guid bankFeatureId)
        {
            UserContext.Instance.LastErrorMessage = "";

            // Update mode is needed here because the loaded entity is deleted and saved through
            // this same connection.
            BankFeature entity = new BankFeature(KindOfDB.System, DbOpenMode.Update);

            try
            {
                if (entity.LoadByPrimaryKey(bankFeatureId))
                {
                    entity.MarkAsDeleted();
                    entity.Save();
                    return true;
                }
                else
                {
                    // A missing row is reported through LastErrorMessage and a false result, not
                    // through an exception.
                    UserContext.Instance.LastErrorMessage = Strings.String1;
                    return false;
                }
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return false;
            }
        }
        /// <summary>
        /// Marks the entity as deleted, uses optimistic concurrency on the row.
        /// Meaning in this case, if the row does not exist (i.e deleted )
        /// by the time we tried to delete the row (= this method),
        /// there will be no exception, it will just do nothing.
        /// Alot of the time exceptions do not require throwing, they are just noise and are alot
        /// of overhead for the sake of a simple meaningless operation. 
        /// </summary>
        /// <param name="bankFeatureId"></param>
        public static void DeleteOptimistic(Guid bankFeatureId)
        {
            // Built with the parameterless constructor, so no KindOfDB connection is set here.
            // AcceptChanges makes the key-only object count as an unchanged loaded row, so that
            // MarkAsDeleted followed by Save produces a delete by primary key without first
            // reading the row.
            BankFeature entity = new BankFeature{BankFeatureId = bankFeatureId};
            entity.AcceptChanges();
            entity.MarkAsDeleted();
            entity.Save();
        }

        /// <summary>
        /// Same key-only delete, but the sqlAccessType argument is passed on to Save.
        /// </summary>
        public static void DeleteOptimistic(Guid bankFeatureId, esSqlAccessType sqlAccessType)
        {
            BankFeature entity = new BankFeature{BankFeatureId = bankFeatureId};
            entity.AcceptChanges();
            entity.MarkAsDeleted();
            entity.Save(sqlAccessType);
        }



        #region Class Specific
        public static bool SendOnlyIso20022(string valnerelClearingNo)
        {
            // Null or empty input, or a number with no head office, becomes "0", so the first
            // query can already target the default row.
            valnerelClearingNo = GetHauptsitzClearingNo(valnerelClearingNo);


            using (BankFeatureCollection c = new BankFeatureCollection(KindOfDB.System))
            {
                c.Query.Select(c.Query.SendOnlyIso);
                c.Query.Where(
                    c.Query.VALNERELClearingNo.Equal(valnerelClearingNo)
                    );
                if (c.Query.Load())
                {
                    // Only the selected SendOnlyIso column is loaded; if several rows match, the
                    // first one decides.
                    return c[0].SendOnlyIso.GetSafeBool();
                }
            }
            // Fallback to the default row "0" when no row exists for the head-office number. For
            // example, if number A maps to head office B and table has no B row, the "0" row's
            // flag is returned; with no "0" row either, the result is false.
            using (BankFeatureCollection c = new BankFeatureCollection(KindOfDB.System))
            {
                c.Query.Select(c.Query.SendOnlyIso);
                c.Query.Where(
                    c.Query.VALNERELClearingNo.Equal("0")
                    );
                if (c.Query.Load())
                {
                    return c[0].SendOnlyIso.GetSafeBool();
                }
            }

            return false;
        }

        /// <summary>
        /// Same head-office row, then "0" row, then false lookup as SendOnlyIso20022, reading the
        /// ExportOnlyIso column.
        /// </summary>
        public static bool ExportOnlyIso20022(string valnerelClearingNo)
        {
            valnerelClearingNo = GetHauptsitzClearingNo(valnerelClearingNo);


            using (BankFeatureCollection c = new BankFeatureCollection(KindOfDB.System))
            {
                c.Query.Select(c.Query.ExportOnlyIso);
                c.Query.Where(
                    c.Query.VALNERELClearingNo.Equal(valnerelClearingNo)
                    );
                if (c.Query.Load())
                {
                    return c[0].ExportOnlyIso.GetSafeBool();
                }
            }
            using (BankFeatureCollection c = new BankFeatureCollection(KindOfDB.System))
            {
                c.Query.Select(c.Query.ExportOnlyIso);
                c.Query.Where(
                    c.Query.VALNERELClearingNo.Equal("0")
                    );
                if (c.Query.Load())
                {
                    return c[0].ExportOnlyIso.GetSafeBool();
                }
            }

            return false;
        }


        /// <summary>
        /// Same two-step lookup, reading the SetIsoAsDefault column.
        /// </summary>
        public static bool SetIso20022AsDefault(string valnerelClearingNo)
        {
            valnerelClearingNo = GetHauptsitzClearingNo(valnerelClearingNo);


            using (BankFeatureCollection c = new BankFeatureCollection(KindOfDB.System))
            {
                c.Query.Select(c.Query.SetIsoAsDefault);
                c.Query.Where(
                    c.Query.VALNERELClearingNo.Equal(valnerelClearingNo)
                    );
                if (c.Query.Load())
                {
                    return c[0].SetIsoAsDefault.GetSafeBool();
                }
            }
            using (BankFeatureCollection c = new BankFeatureCollection(KindOfDB.System))
            {
                c.Query.Select(c.Query.SetIsoAsDefault);
                c.Query.Where(
                    c.Query.VALNERELClearingNo.Equal("0")
                    );
                if (c.Query.Load())
                {
                    return c[0].SetIsoAsDefault.GetSafeBool();
                }
            }

            return false;
        }

        /// <summary>
        /// Same two-step lookup, reading the IBANConverterDebit column.
        /// </summary>
        public static bool IBANConverterForDebit(string valnerelClearingNo)
        {
            valnerelClearingNo = GetHauptsitzClearingNo(valnerelClearingNo);


            using (BankFeatureCollection c = new BankFeatureCollection(KindOfDB.System))
            {
                c.Query.Select(c.Query.IBANConverterDebit);
                c.Query.Where(
                    c.Query.VALNERELClearingNo.Equal(valnerelClearingNo)
                    );
                if (c.Query.Load())
                {
                    return c[0].IBANConverterDebit.GetSafeBool();
                }
            }
            using (BankFeatureCollection c = new BankFeatureCollection(KindOfDB.System))
            {
                c.Query.Select(c.Query.IBANConverterDebit);
                c.Query.Where(
                    c.Query.VALNERELClearingNo.Equal("0")
                    );
                if (c.Query.Load())
                {
                    return c[0].IBANConverterDebit.GetSafeBool();
                }
            }

            return false;
        }

        /// <summary>
        /// Same two-step lookup, reading the IBANConverterCredit column.
        /// </summary>
        public static bool IBANConverterForCredit(string valnerelClearingNo)
        {
            valnerelClearingNo = GetHauptsitzClearingNo(valnerelClearingNo);


            using (BankFeatureCollection c = new BankFeatureCollection(KindOfDB.System))
            {
                c.Query.Select(c.Query.IBANConverterCredit);
                c.Query.Where(
                    c.Query.VALNERELClearingNo.Equal(valnerelClearingNo)
                    );
                if (c.Query.Load())
                {
                    return c[0].IBANConverterCredit.GetSafeBool();
                }
            }
            using (BankFeatureCollection c = new BankFeatureCollection(KindOfDB.System))
            {
                c.Query.Select(c.Query.IBANConverterCredit);
                c.Query.Where(
                    c.Query.VALNERELClearingNo.Equal("0")
                    );
                if (c.Query.Load())
                {
                    return c[0].IBANConverterCredit.GetSafeBool();
                }
            }

            return false;
        }

        /// <summary>
        /// Same two-step lookup, reading the Pain001 column.
        /// </summary>
        public static bool Pain001Supported(string valnerelClearingNo)
        {
            valnerelClearingNo = GetHauptsitzClearingNo(valnerelClearingNo);


            using (BankFeatureCollection c = new BankFeatureCollection(KindOfDB.System))
            {
                c.Query.Select(c.Query.Pain001);
                c.Query.Where(
                    c.Query.VALNERELClearingNo.Equal(valnerelClearingNo)
                    );
                if (c.Query.Load())
                {
                    return c[0].Pain001.GetSafeBool();
                }
            }
            using (BankFeatureCollection c = new BankFeatureCollection(KindOfDB.System))
            {
                c.Query.Select(c.Query.Pain001);
                c.Query.Where(
                    c.Query.VALNERELClearingNo.Equal("0")
                    );
                if (c.Query.Load())
                {
                    return c[0].Pain001.GetSafeBool();
                }
            }

            return false;
        }


        public static bool Pain001SupportedByBankClearingNumber(string bankBC)
        {
            if (!string.IsNullOrWhiteSpace(bankBC))
            {
                // Maps a bank clearing number to its VALNEREL clearing number (false argument, unlike
                // the head-office lookup); an unknown bank gives false without querying the
                // feature table.
                var valnerelClearingNo = BankClearing.Instance.GetValnerelClearingNo(bankBC, false);
                // Pain001Supported then applies the head-office mapping to the number obtained
                // here, so the bank number passes through two BankClearing lookups.
                return !string.IsNullOrWhiteSpace(valnerelClearingNo) && Pain001Supported(valnerelClearingNo);
            }

            return false;
        }


        public static bool Pain002Supported(string valnerelClearingNo)
        {
            // Null, empty or whitespace-only input returns false at once and is not cached, unlike
            // the other lookups, which turn empty input into the "0" row.
            if (!string.IsNullOrWhiteSpace(valnerelClearingNo))
            {
                lock (Pain002SupportedByValnerelClearingNo)
                {
                    // The cache is checked with the number as passed in, before the head-office
                    // mapping, while the writes below use the mapped number as the key.
                    if (Pain002SupportedByValnerelClearingNo.TryGetValue(valnerelClearingNo, out bool supported))
                        return supported;
                }

                // The database work below runs outside the lock, so two threads missing the cache
                // together may both query and both write the same result.
                valnerelClearingNo = GetHauptsitzClearingNo(valnerelClearingNo);


                using (BankFeatureCollection c = new BankFeatureCollection(KindOfDB.System))
                {
                    c.Query.Select(c.Query.Pain002);
                    c.Query.Where(
                        c.Query.VALNERELClearingNo.Equal(valnerelClearingNo)
                        );
                    if (c.Query.Load())
                    {
                        var result = c[0].Pain002.GetSafeBool();
                        // Stores the head-office row's answer under the mapped number.
                        lock (Pain002SupportedByValnerelClearingNo) Pain002SupportedByValnerelClearingNo[valnerelClearingNo] = result;
                        return result;
                    }
                }
                using (BankFeatureCollection c = new BankFeatureCollection(KindOfDB.System))
                {
                    c.Query.Select(c.Query.Pain002);
                    c.Query.Where(
                        c.Query.VALNERELClearingNo.Equal("0")
                        );
                    if (c.Query.Load())
                    {
                        var result = c[0].Pain002.GetSafeBool();
                        // The answer from the default "0" row is cached under the head-office
                        // number, so later calls for that number skip both queries.
                        lock (Pain002SupportedByValnerelClearingNo) Pain002SupportedByValnerelClearingNo[valnerelClearingNo] = result;
                        return result;
                    }
                }

                // A negative result is cached as well when neither row exists, so repeated calls
                // do not query again.
                lock (Pain002SupportedByValnerelClearingNo) Pain002SupportedByValnerelClearingNo[valnerelClearingNo] = false;
            }

            return false;
        }

        /// <summary>
        /// Returns the head-office VALNEREL clearing number, or "0" (the default row) for null or empty
        /// input or when no head office is found.
        /// </summary>
        private static string GetHauptsitzClearingNo(string valnerelClearingNo)
        {
            // Starts from the default row key; whitespace-only input is not empty and still goes
            // to the BankClearing lookup.
            string result = "0";
            if (!string.IsNullOrEmpty(valnerelClearingNo))
            {
                // The true argument asks BankClearing for the head-office number, unlike the false
                // used in Pain001SupportedByBankClearingNumber.
                result = BankClearing.Instance.GetValnerelClearingNo(valnerelClearingNo, true);
            }
            // An unknown clearing number yields null or empty here and is replaced by "0".
            if (string.IsNullOrEmpty(result))
            {
                result = "0";
            }
            return result;
        }

        #endregion
    }
}
