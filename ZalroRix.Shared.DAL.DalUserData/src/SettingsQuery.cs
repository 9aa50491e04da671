/*
 * Query type for the settings table. Its constructors attach a connection through DalDBManager for
 * a chosen database and open mode, or set a join alias. Load is routed through
 * DalDBManager.LoadWithRetry, and the explicit string conversions serialize the query to and from
 * XML with SerializeHelper.
 */
using System;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using System.Diagnostics;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[DebuggerDisplay("Query = {Parse()}")]
	public class SettingsQuery : esSettingsQuery
	{
		public SettingsQuery()
		{
		}

		public SettingsQuery(KindOfDB kindOfDB) 
		{
			ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(base.es2.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }

		public SettingsQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode) 
		{
			ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(base.es2.Connection, kindOfDB, dbOpenMode);
        }

		/// <summary>
		/// Used when this query takes part in a join. No connection string is set here.
		/// </summary>
		public SettingsQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

		override public bool Load()
		{
            // Passes base.Load to DalDBManager.LoadWithRetry.
            return DalDBManager.LoadWithRetry(this, base.Load);
		}

        protected override string GetQueryName()
        {
            return "SettingsQuery";
        }

		public static explicit operator string(SettingsQuery query)
		{
			return SerializeHelper.ToXml(query);
		}

		public static explicit operator SettingsQuery(string query)
		{
			return (SettingsQuery)SerializeHelper.FromXml(query, typeof(SettingsQuery));
		}

	}
}
