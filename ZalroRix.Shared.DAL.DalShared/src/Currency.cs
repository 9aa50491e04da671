/*
 * Wraps the currency table as an EntitySpaces entity and adds static helpers that look up
 * currencies by ISO code, update rates or full records, insert new currencies, list them and
 * delete them in the System database. Reads use read-mode connections; each write opens an
 * Update-mode entity, loads by primary key where needed, changes fields and saves through Save,
 * which routes to DalDBManager's retry helper unless RetryOperations is false. Most write helpers
 * report failure by returning false or 0 and putting the exception text or Strings.String1 into
 * UserContext.Instance.LastErrorMessage.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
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
	[Serializable, DataContract, XmlType("Currency")]
	[DebuggerDisplay("Data = {Debug}")]
	public class Currency : esCurrency
	{
        /// <summary>
        /// Returns the CurrencyID of the row whose IsoCode equals strCode; despite the nullable
        /// return type, the no-match case returns 0.
        /// </summary>
        public static int? GetIDFromIsoCode(string strCode)
        {
            var currency = new Currency(KindOfDB.System);
            currency.Query.Where(currency.Query.IsoCode.Equal(strCode));
            if (currency.Query.Load())
                return currency.CurrencyID;
            return 0;
        }

        /// <summary>
        /// A code with no matching row gives a rate of 0, which is indistinguishable from a stored
        /// rate of 0.
        /// </summary>
        public static decimal GetValueFromIsoCode(string strCode)
        {
            var currency = new Currency(KindOfDB.System);
            currency.Query.Where(currency.Query.IsoCode.Equal(strCode));
            if (currency.Query.Load())
                return currency.Rate.GetSafeDecimal();
            return 0;
        }


        /// <summary>
        /// Sets only Rate and LastUpdate; returns false when the id does not exist.
        /// </summary>
        public static bool UpdateRate(int nID, decimal rate, DateTime date)
        {
            try
            {
                Currency currency = new Currency(KindOfDB.System, DbOpenMode.Update);
                if (currency.LoadByPrimaryKey(nID))
                {
                    currency.Rate = rate;
                    currency.LastUpdate = date;
                    currency.Save();
                    return true;
                }
                else
                    return false;
            }
            catch
            {
                // Any exception becomes false without logging and without touching
                // LastErrorMessage.
                return false;
            }
        }

        public static bool Update(int nID, string strCode, string strName, string rate, DateTime date)
        {
            // Trimming happens before the try block, so a null code or name throws instead of
            // returning false.
            strCode = strCode.TrimEnd();
            strName = strName.TrimEnd();

            UserContext.Instance.LastErrorMessage = "";

            try
            {
                Currency currency = new Currency(KindOfDB.System, DbOpenMode.Update);
                if (currency.LoadByPrimaryKey(nID))
                {
                    currency.IsoCode = strCode;
                    currency.Name = strName;
                    decimal decRate = 0;
                    // Parsing uses the current culture; text that does not parse leaves decRate at
                    // 0 instead of failing the update.
                    decimal.TryParse(rate, out decRate);
                    currency.Rate = decRate;
                    // A positive rate stamps LastUpdate with date; a zero or negative rate clears
                    // it. For example "abc" parses to 0, so Rate becomes 0 and LastUpdate null.
                    if (decRate > 0)
                        currency.LastUpdate = date;
                    else
                        currency.LastUpdate = null;

                    currency.Save();
                    return true;
                }
                else
                {
                    UserContext.Instance.LastErrorMessage = Strings.String1;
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
        /// Unlike Update, the code and name are stored without trimming, and the rate text goes
        /// through the same parse-or-zero and LastUpdate rule.
        /// </summary>
        public static int? Insert(string strCode, string strName, string rate, DateTime date)
        {
            UserContext.Instance.LastErrorMessage = "";

            try
            {
                Currency currency = new Currency(KindOfDB.System, DbOpenMode.Update);
                currency.IsoCode = strCode;
                currency.Name = strName;
                decimal decRate = 0;
                decimal.TryParse(rate, out decRate);
                currency.Rate = decRate;
                if (decRate > 0)
                    currency.LastUpdate = date;
                else
                    currency.LastUpdate = null;

                currency.Save();
                // Returns the CurrencyID the entity holds after saving; on any exception the
                // result is 0 with the message in LastErrorMessage and nothing logged.
                return currency.CurrencyID;
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                return 0;
            }
        }

        /// <summary>
        /// Decimal overload: the rate is stored as given and LastUpdate is always set, even for a
        /// zero rate.
        /// </summary>
        public static int? Insert(string strCode, string strName, decimal rate, DateTime date)
        {
            UserContext.Instance.LastErrorMessage = "";

            try
            {
                Currency currency = new Currency(KindOfDB.System, DbOpenMode.Update);
                currency.IsoCode = strCode;
                currency.Name = strName;
                decimal decRate = rate;
                currency.Rate = decRate;
                currency.LastUpdate = date;

                currency.Save();
                return currency.CurrencyID;
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                return 0;
            }
        }

        /// <summary>
        /// Returns a DataTable with only the IsoCode and Name columns, sorted by code and then
        /// name.
        /// </summary>
        public static DataTable GetCurrencies()
        {
            var query = new CurrencyQuery(KindOfDB.System);
            query.Select(query.IsoCode, query.Name);
            query.OrderBy(query.IsoCode.Ascending, query.Name.Ascending);
            return query.LoadDataTable();
        }

        public override string ToString()
        {
            // Only an exactly empty IsoCode returns the name alone; otherwise the result is "code
            // (name)", for example "CHF (Swiss franc)".
            if (IsoCode != string.Empty)
                return string.Format("{0} ({1})", IsoCode, Name);
            else
                return Name;
        }

        /// <summary>
        /// While true, Save uses DalDBManager.SaveEntityWithRetry; Save sets it false during that
        /// call so any nested Save goes straight to the base save.
        /// </summary>
        public bool RetryOperations = true;
        public Currency() { }

        /// <summary>
		/// Constructor with explicit KindOfDB.
		/// </summary>
		public Currency(KindOfDB kindOfDB)
	    {
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(es.Connection, kindOfDB, DbOpenMode.Read);
	    }


		/// <summary>
		/// Constructor with Explicit KindOfDB and DbOpenMode (Version_6.0.2.2) - 24.11.2021 08:51:12
		/// </summary>
		public Currency(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{

            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
		}

        public virtual void AddNew()
        {
        }




		
		#region Debug
		[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
		protected override esEntityDebuggerView[] Debug
		{
			get { return base.Debug; }
		}
		#endregion
		
		/// <summary>
		/// Uses the parameterless constructor, so no SetConnectionString call is made for instances
		/// created this way.
		/// </summary>
		override public esEntity CreateInstance()
		{
			return new Currency();
		}

        /// <summary>
        /// Save the DataBase
        /// </summary>
        public override void Save()
        {
            // Clearing the flag before delegating stops a nested Save on this entity from entering
            // the retry helper again; the finally block restores it even if the save throws.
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

        public static implicit operator CurrencyProxyStub (Currency entity)
        {
            return new CurrencyProxyStub (entity);
        }



        /// <summary>
        /// Loads an entity from the database.
        /// </summary>
        /// <param name="currencyID"></param>
        /// <returns>A Currency object if found, otherwise null.</returns>
        public static Currency Load(int currencyID, DbOpenMode dbOpenMode = DbOpenMode.Read)
        {
            // Clears LastErrorMessage first so that a null result with an empty message means not
            // found, while a failed load leaves the exception message.
            UserContext.Instance.LastErrorMessage = "";

            Currency entity = new Currency(KindOfDB.System, dbOpenMode);

            try
            {
                if (entity.LoadByPrimaryKey(currencyID))
                    return entity;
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
        /// Marks the entity as deleted
        /// </summary>
        /// <param name="currencyID"></param>
        /// <returns>true if the record exists, false otherwise</returns>
        public static bool Delete(int currencyID)
        {
            UserContext.Instance.LastErrorMessage = "";

            // Update mode is needed because the loaded entity is deleted and saved through this
            // connection.
            Currency entity = new Currency(KindOfDB.System, DbOpenMode.Update);

            try
            {
                if (entity.LoadByPrimaryKey(currencyID))
                {
                    entity.MarkAsDeleted();
                    entity.Save();
                    return true;
                }
                else
                {
                    // A missing row is reported as false with Strings.String1 in LastErrorMessage,
                    // not as an exception.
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
        /// <param name="currencyID"></param>
        public static void DeleteOptimistic(int currencyID)
        {
            // Built with the parameterless constructor, so no KindOfDB connection is set here.
            // AcceptChanges makes the key-only object look like an unchanged loaded row, so
            // MarkAsDeleted and Save issue a delete by CurrencyID without reading the row first.
            Currency entity = new Currency{CurrencyID = currencyID};
            entity.AcceptChanges();
            entity.MarkAsDeleted();
            entity.Save();
        }

        public static void DeleteOptimistic(int currencyID, esSqlAccessType sqlAccessType)
        {
            // Same key-only delete, passing sqlAccessType on to Save.
            Currency entity = new Currency{CurrencyID = currencyID};
            entity.AcceptChanges();
            entity.MarkAsDeleted();
            entity.Save(sqlAccessType);
        }

	}
}
