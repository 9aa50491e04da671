/*
 * Query object for the version table. Its constructors bind es2.Connection through DalDBManager or
 * set a join alias. Load runs through DalDBManager.LoadWithRetry, and the explicit string
 * conversions serialize the query to XML and back for WCF transport.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.Core;

using System.Data.SQLite;//****VISTAUPDATE****
using VistaDB.DDA; //****VISTAUPDATE****


namespace ZalroRix.Shared.DAL.DalShared
{
    [Serializable]
    [DebuggerDisplay("Query = {Parse()}")]
    public class VersionQuery : esVersionQuery
    {
        public VersionQuery()
        {

        }

        public VersionQuery(KindOfDB kindOfDB) 
        {
            DalDBManager.SetConnectionString(base.es2.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }

        public VersionQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode) 
        {
            DalDBManager.SetConnectionString(base.es2.Connection, kindOfDB, dbOpenMode);
        }

		public VersionQuery(string joinAlias)
		{
			// Sets no connection, only the alias used when this table is joined into another
			// query.
			this.es.JoinAlias = joinAlias;
		}

        public override bool Load()
        {
            // base.Load is passed as a delegate so the retry helper executes the inherited load,
            // not this override.
            return DalDBManager.LoadWithRetry(this, base.Load);
        }

		// this code is AdditionalMemberCode-Application
		protected override string GetQueryName()
		{
            return "VersionQuery";
		}

		#region Explict Conversion Operators - Used for WCF <=> Entity Conversions

		static public explicit operator string(VersionQuery query)
		{
			// The XML from SerializeHelper.ToXml is what the reverse operator below deserializes
			// into a new VersionQuery.
			return SerializeHelper.ToXml(query);
		}

		static public explicit operator VersionQuery(string query)
		{
			return (VersionQuery)SerializeHelper.FromXml(query, typeof(VersionQuery));
		}
		#endregion
    }
}
