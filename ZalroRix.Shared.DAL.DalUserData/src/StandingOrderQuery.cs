/*
 * Query type for standing orders that can target a chosen database, loads through a retry helper
 * and round-trips to XML with explicit string casts.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;

namespace ZalroRix.Shared.DAL.DalUserData
{
    [Serializable]
    [DebuggerDisplay("Query = {Parse()}")]
	public class StandingOrderQuery : esStandingOrderQuery
	{
        #region Constructors

        public StandingOrderQuery()
            : base()
        { }

        public StandingOrderQuery(KindOfDB kindOfDB) 
        { 
            // Connection settings go through es2, unlike the entity and collection constructors,
            // which use es.
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }

        public StandingOrderQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
        }

        public StandingOrderQuery(string joinAlias) { this.es.JoinAlias = joinAlias; }

        #endregion
        public override bool Load()
        {
            // Runs the base load inside DalDBManager.LoadWithRetry.
            return DalDBManager.LoadWithRetry(this, base.Load);
        }

        protected override string GetQueryName()
        {
            return "StandingOrderQuery";
        }

        public static explicit operator string(StandingOrderQuery query)
        {
            // The two casts serialize and rebuild the query as XML through SerializeHelper.
            return (string)SerializeHelper.ToXml(query);
        }

        public static explicit operator StandingOrderQuery(string query)
        {
            return (StandingOrderQuery)SerializeHelper.FromXml(query, typeof(StandingOrderQuery));
        }
	}
}
