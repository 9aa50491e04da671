/*
 * Builds dynamic queries over beneficiaries. It points the connection at a chosen database, loads
 * through DalDBManager's retry helper, and converts a query to and from an XML string.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.Core;



namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[DebuggerDisplay("Query = {Parse()}")]
	public class BeneficiaryQuery : esBeneficiaryQuery
	{
		public BeneficiaryQuery()
		{

		}
        /// <summary>
        /// Defaults to read-only; the connection is set on es2.Connection rather than es.
        /// </summary>
        public BeneficiaryQuery(ZalroRix.Shared.Core.KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }
        public BeneficiaryQuery(ZalroRix.Shared.Core.KindOfDB kindOfDB, ZalroRix.Shared.Core.DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
        }

        /// <summary>
        /// Sets only the alias used when this query takes part in a join; no connection is
        /// configured.
        /// </summary>
        public BeneficiaryQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

        #region Loading Methods - With Retry
        public override bool Load()
        {
            return DalDBManager.LoadWithRetry(this, base.Load);
        }
        #endregion

        #region StartQueryPartial

        protected override string GetQueryName()
        {
            return "BeneficiaryQuery";
        }

        #endregion

        #region SerializationHelper
		
		/// <summary>
		/// Together with the reverse operator below, this round-trips a query through XML via
		/// SerializeHelper, so a query can be passed as text and rebuilt.
		/// </summary>
		public static explicit operator string(BeneficiaryQuery query)
		{
			return (string)SerializeHelper.ToXml(query);
		}

		public static explicit operator BeneficiaryQuery(string query)
		{
			return (BeneficiaryQuery)SerializeHelper.FromXml(query, typeof(BeneficiaryQuery));
		}

        #endregion
	}
}
