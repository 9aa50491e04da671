/*
 * Query class for the MandatorUser table. It can target a chosen database by KindOfDB and open
 * mode, or be named by a join alias for use inside joins. It loads through DalDBManager's retry
 * wrapper and round-trips to XML text through explicit casts.
 */
using System;

namespace ZalroRix.Shared.DAL.DalUserData
{
    /// <summary>
    /// Encapsulates the 'MandatorUser_' table
    /// </summary>
    [Serializable]
	[System.Diagnostics.DebuggerDisplay("Query = {Parse()}")]
	public class MandatorUserQuery : esMandatorUserQuery
	{
        public MandatorUserQuery()
        {

        }

        public MandatorUserQuery(ZalroRix.Shared.Core.KindOfDB kindOfDB)
        {
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB);
        }

        public MandatorUserQuery(ZalroRix.Shared.Core.KindOfDB kindOfDB, ZalroRix.Shared.Core.DbOpenMode dbOpenMode)
        {
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
        }

		public MandatorUserQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

        public override bool Load()
        {
            // The base Load is handed over as a delegate so the retry helper can call it again on
            // failure.
            return ZalroRix.Shared.DAL.DalShared.DalDBManager.LoadWithRetry(this, () => base.Load());
        }

        protected override string GetQueryName()
        {
            return "MandatorUserQuery";
        }
            
        public static explicit operator string(MandatorUserQuery query)
        {
            return (string)EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.ToXml(query);
        }
        public static explicit operator MandatorUserQuery(string query)
        {
            // Rebuilds a query from XML produced by the string cast above, using the type to
            // select the query class.
            return (MandatorUserQuery)EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(MandatorUserQuery));
        }
	}
}
