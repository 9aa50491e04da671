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
	public class BankFeatureQuery : esBankFeatureQuery
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="BankFeatureQuery"/> class.
        /// </summary>
        public BankFeatureQuery()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BankFeatureQuery"/> class with an explicit KindOfDB.
        /// </summary>
        public BankFeatureQuery(KindOfDB kindOfDB)
        {
            // The query's connection lives on es2, not es; without an explicit mode it opens for
            // reading.
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(es2.Connection, kindOfDB, DbOpenMode.Read);
        }

		/// <summary>
		/// Constructor with Explicit KindOfDB and DbOpenMode (Version_6.0.2.2) - 24.11.2021 08:51:18
		/// </summary>
		public BankFeatureQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(es2.Connection, kindOfDB, dbOpenMode);
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="BankFeatureQuery"/> class with a join to another query - Explicit join name really only required when join is to the same table.
        /// </summary>
        /// <param name="joinAlias">The query alias.</param>
        public BankFeatureQuery(string joinAlias)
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
            // Every Load, including the feature-flag lookups, goes through the retry helper.
            return ZalroRix.Shared.DAL.DalShared.DalDBManager.LoadWithRetry(this, base.Load);
        }

        protected override string GetQueryName()
        {
            return "BankFeatureQuery";
        }

        /// <summary>
        /// Serializes the query to XML so it can be passed around and rebuilt with the string cast
        /// below.
        /// </summary>
        public static explicit operator string(BankFeatureQuery query)
        {
            return EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.ToXml(query);
        }

        public static explicit operator BankFeatureQuery(string query)
        {
            return (BankFeatureQuery)EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(BankFeatureQuery));
        }
	}
}
