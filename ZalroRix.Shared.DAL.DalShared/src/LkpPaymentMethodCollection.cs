using System;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel;
using EntitySpaces.Core;
using ZalroRix.Shared.Core;


namespace ZalroRix.Shared.DAL.DalShared
{
	[Serializable]
	[XmlType("LkpPaymentMethodCollection"), CollectionDataContract]
	[System.Diagnostics.DebuggerDisplay("Count = {Count}")]
	[ToolboxItem(false)]
	public class LkpPaymentMethodCollection : esLkpPaymentMethodCollection, IEnumerable<LkpPaymentMethod>
	{
        public LkpPaymentMethodCollection()
        {
        }

        public LkpPaymentMethodCollection(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }

        public LkpPaymentMethodCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, dbOpenMode);
        }

        public override bool LoadAll()
        {
            return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
        }

        public LkpPaymentMethod FindByPrimaryKey(int idPaymentMethod)
        {
            return this.SingleOrDefault(e => e.IdPaymentMethod == idPaymentMethod);
        }
	}
}
