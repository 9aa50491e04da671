/*
 * Query object for the theme table. Its constructors bind es2.Connection through DalDBManager or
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

using System.Data.SQLite; //****VISTAUPDATE****
using VistaDB.DDA; //****VISTAUPDATE****


namespace ZalroRix.Shared.DAL.DalShared
{
    [Serializable]
    [DebuggerDisplay("Query = {Parse()}")]
    public class ThemeQuery : esThemeQuery
    {
        public ThemeQuery()
        {

        }

        public ThemeQuery(KindOfDB kindOfDB) 
        {
            DalDBManager.SetConnectionString(base.es2.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }

        public ThemeQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode) 
        {
            DalDBManager.SetConnectionString(base.es2.Connection, kindOfDB, dbOpenMode);
        }

		public ThemeQuery(string joinAlias)
		{
			// Sets no connection, only the alias used when this table is joined into another
			// query.
			this.es.JoinAlias = joinAlias;
		}

		// this code is AdditionalMemberCode-Application
		#region MigratedProceduresRegion
		public override bool Load()
		{
            // base.Load is handed over as a delegate so the retry helper executes the inherited
            // load, not this override.
            return DalDBManager.LoadWithRetry(this, base.Load);
		}
		#endregion


        // this code is AdditionalMemberCode-Application
		protected override string GetQueryName()
		{
            return "ThemeQuery";
		}

		#region Explict Conversion Operators - Used for WCF <=> Entity Conversions

		static public explicit operator string(ThemeQuery query)
		{
			// The XML from SerializeHelper.ToXml is what the reverse operator below deserializes
			// into a new ThemeQuery.
			return SerializeHelper.ToXml(query);
		}

		static public explicit operator ThemeQuery(string query)
		{
			return (ThemeQuery)SerializeHelper.FromXml(query, typeof(ThemeQuery));
		}
		#endregion
    }
}
