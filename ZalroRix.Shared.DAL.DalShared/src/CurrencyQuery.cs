using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Xml.Serialization;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using System.ComponentModel.Design;

using ZalroRix.Shared.Core;
namespace ZalroRix.Shared.DAL.DalShared
{
	[Serializable]
	[DebuggerDisplay("Query = {Parse()}")]
	public class CurrencyQuery : esCurrencyQuery
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="CurrencyQuery"/> class.
        /// </summary>
        public CurrencyQuery()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CurrencyQuery"/> class with an explicit KindOfDB.
        /// </summary>
        public CurrencyQuery(KindOfDB kindOfDB)
        {
            // The query's connection lives on es2; without an explicit mode it opens for reading.
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(es2.Connection, kindOfDB, DbOpenMode.Read);
        }

		/// <summary>
		/// Constructor with Explicit KindOfDB and DbOpenMode (Version_6.0.2.2) - 24.11.2021 08:51:20
		/// </summary>
		public CurrencyQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(es2.Connection, kindOfDB, dbOpenMode);
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="CurrencyQuery"/> class with a join to another query - Explicit join name really only required when join is to the same table.
        /// </summary>
        /// <param name="joinAlias">The query alias.</param>
        public CurrencyQuery(string joinAlias)
        {
            // The alias only tells joined queries apart; it is needed when a query joins the same
            // table twice.
            es.JoinAlias = joinAlias;
        }

        /// <summary>
        /// Loads the query, retrying on failure.
        /// </summary>
        public override bool Load()
        {
            // All Currency lookups, including GetIDFromIsoCode and GetValueFromIsoCode, go through
            // the retry helper.
            return ZalroRix.Shared.DAL.DalShared.DalDBManager.LoadWithRetry(this, base.Load);
        }

        protected override string GetQueryName()
        {
            return "CurrencyQuery";
        }

        /// <summary>
        /// Serializes the query to XML; the reverse cast rebuilds it.
        /// </summary>
        public static explicit operator string(CurrencyQuery query)
        {
            return EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.ToXml(query);
        }

        public static explicit operator CurrencyQuery(string query)
        {
            return (CurrencyQuery)EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(CurrencyQuery));
        }
	}
}
