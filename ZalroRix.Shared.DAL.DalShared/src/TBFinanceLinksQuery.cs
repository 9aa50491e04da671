/*
 * Query object for the finance-links table. Its constructors either bind the connection through
 * DalDBManager on es2.Connection or give the query a join alias. Load runs through
 * DalDBManager.LoadWithRetry, and the explicit string conversions turn the query into XML and back
 * for WCF transport.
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
    public class TBFinanceLinksQuery : esTBFinanceLinksQuery
    {
        public TBFinanceLinksQuery()
        {

        }

        public TBFinanceLinksQuery(KindOfDB kindOfDB) 
        {
            DalDBManager.SetConnectionString(base.es2.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }

        public TBFinanceLinksQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode) 
        {
            DalDBManager.SetConnectionString(base.es2.Connection, kindOfDB, dbOpenMode);
        }

		public TBFinanceLinksQuery(string joinAlias)
		{
			// This constructor sets no connection, only the alias under which the table appears in
			// a join.
			this.es.JoinAlias = joinAlias;
		}

        public override bool Load()
        {
            // base.Load is passed as a delegate so the retry helper runs the inherited load rather
            // than this override.
            return DalDBManager.LoadWithRetry(this, base.Load);
        }

		// this code is AdditionalMemberCode-Application
		protected override string GetQueryName()
		{
            return "TBFinanceLinksQuery";
		}

		#region Explict Conversion Operators - Used for WCF <=> Entity Conversions

		static public explicit operator string(TBFinanceLinksQuery query)
		{
			// SerializeHelper.ToXml produces the XML that the reverse operator below reads back
			// into a new query object.
			return SerializeHelper.ToXml(query);
		}

		static public explicit operator TBFinanceLinksQuery(string query)
		{
			return (TBFinanceLinksQuery)SerializeHelper.FromXml(query, typeof(TBFinanceLinksQuery));
		}
		#endregion
    }
}
