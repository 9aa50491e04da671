/*
 * Defines the account query type. Every constructor except the parameterless one gives it the join
 * alias "accq", and the database-kind constructors also configure its connection through
 * DalDBManager. Load runs through the retry helper, and explicit conversions turn the query into
 * XML and back.
 */
#region Using directives

using System;

using ZalroRix.Shared.Core;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalShared;
using System.ComponentModel;
using EntitySpaces.DynamicQuery;
using System.Xml.Serialization;
#endregion

namespace ZalroRix.Shared.DAL.DalUserData
{
    #region esAccountQuery

    [Serializable]
    [System.Diagnostics.DebuggerDisplay("Query = {Parse()}")]
    public partial class AccountQuery : esAccountQuery
    {
		/// <summary>
		/// The parameterless constructor sets no connection and no join alias.
		/// </summary>
		public AccountQuery()
		{
		}
		public AccountQuery(ZalroRix.Shared.Core.KindOfDB kindOfDB) 
		{ 
			DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, DbOpenMode.ReadOnly);
		    Initialize();
		}
        public AccountQuery(ZalroRix.Shared.Core.KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
            Initialize();
        }
		/// <summary>
		/// Initialize runs first so the given alias overwrites the default "accq".
		/// </summary>
		public AccountQuery(string joinAlias)
		{
            Initialize();
			this.es.JoinAlias = joinAlias;
		}

        private void Initialize()
        {
            this.es.JoinAlias = "accq";
        }

        /// <summary>
        /// Passes base.Load to DalDBManager so failed loads can be retried.
        /// </summary>
        public override bool Load()
        {
            return DalDBManager.LoadWithRetry(this, base.Load);
        }

		protected override string GetQueryName()
		{
			return "AccountQuery";
		}

        /// <summary>
        /// Serializes the query to XML; the reverse operator restores an AccountQuery from that
        /// text.
        /// </summary>
        public static explicit operator string(AccountQuery query)
        {
            return EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.ToXml(query);
        }
        public static explicit operator AccountQuery(string query)
        {
            return (AccountQuery)
                EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(AccountQuery));
        }

    }
    #endregion


}
