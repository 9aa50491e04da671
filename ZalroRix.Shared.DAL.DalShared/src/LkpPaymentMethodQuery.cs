using System;
using System.Diagnostics;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.Core;


namespace ZalroRix.Shared.DAL.DalShared
{
    [Serializable]
    [DebuggerDisplay("Query = {Parse()}")]
    public class LkpPaymentMethodQuery : esLkpPaymentMethodQuery
    {
        public LkpPaymentMethodQuery()
        {
        }

        public LkpPaymentMethodQuery(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(base.es2.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }

        public LkpPaymentMethodQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(base.es2.Connection, kindOfDB, dbOpenMode);
        }

		public LkpPaymentMethodQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

		public override bool Load()
		{
            return DalDBManager.LoadWithRetry(this, base.Load);
		}

		protected override string GetQueryName()
		{
            return "LkpPaymentMethodQuery";
		}
    }
}
