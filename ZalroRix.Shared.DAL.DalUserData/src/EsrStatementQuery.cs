using System;
using System.Diagnostics;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;

using ZalroRix.Shared.Core;
using static ZalroRix.Shared.Core.Constants;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[DebuggerDisplay("Query = {Parse()}")]
	public class EsrStatementQuery : esEsrStatementQuery
	{
		public EsrStatementQuery()
		{
		}

		public EsrStatementQuery(KindOfDB kindOfDB)
		{
			// The query reads through a read-only connection unless a mode is given.
			DalDBManager.SetConnectionString(base.es2.Connection, kindOfDB, DbOpenMode.ReadOnly);
		}

        public EsrStatementQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
            DalDBManager.SetConnectionString(base.es2.Connection, kindOfDB, dbOpenMode);
		}

		public EsrStatementQuery(string joinAlias)
		{
            // The alias distinguishes this query when it is joined with others.
            this.es.JoinAlias = joinAlias;
		}
        /// <summary>
        /// This method will overrides the Load function with retries
        /// </summary>
        /// <returns>
        /// Returns true: When Load is success
        /// Returns false : When Load is Failed
        /// </returns>
        public override bool Load()
        {
            // Query loads go through the retry helper around the base Load.
            return DalDBManager.LoadWithRetry(this, base.Load);
        }

        protected override string GetQueryName()
        {
            return "EsrStatementQuery";
        }

        /// <summary>
        /// convert the esrStatementQuery Serialized object into the string format
        /// </summary>
        /// <returns>
        /// Returns the esrStatementQuery Object in the string format
        /// </returns>
        public static explicit operator string(EsrStatementQuery query)
        {
            // Serializes the query to XML; the reverse cast rebuilds it from that XML.
            return esDynamicQuerySerializable.SerializeHelper.ToXml(query);
        }

        public static explicit operator EsrStatementQuery(string query)
        {
            return (EsrStatementQuery)esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(EsrStatementQuery));
        }
    }

}
