using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

using ZalroRix.Shared.Core;
using static ZalroRix.Shared.Core.Constants;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[CollectionDataContract]
	[XmlType("EsrStatementCollection")]
	[System.ComponentModel.ToolboxItem(false)]
	[DebuggerDisplay("Count = {Count}")]
    public class EsrStatementCollection : esEsrStatementCollection, System.Collections.Generic.IEnumerable<EsrStatement>
	{
		/// <summary>
		/// Parameterless constructor used by serialization and the framework.
		/// </summary>
		public EsrStatementCollection()
		{
		}

		public EsrStatementCollection(KindOfDB kindOfDB)
		{
			// Without an open mode, the collection opens read-only and cannot save.
			DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
		}
		
        public EsrStatementCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
            DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, dbOpenMode);
		}

        /// <summary>
        /// This method will LoadAll with retries
        /// </summary>
        /// <returns>
        /// Returns true: When LoadAll is success
        /// Returns false : When LoadAll is Failed
        /// </returns>
        public override bool LoadAll()
        {
            // Loading goes through the retry helper, which wraps the base LoadAll.
            return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
        }
        
        /// <summary> 
        ///     This method will call , when the new data is added 
        /// </summary>
        public override EsrStatement AddNew()
        {
            var entity = base.AddNew();
            // Each new row gets a fresh key, so callers need not set EsrStatementId.
            entity.EsrStatementId = Guid.NewGuid();
            return entity;
        }

        /// <summary>
        /// This method will overrides the basevalue of FindByPrimaryKey
        /// </summary> 
        public EsrStatement FindByPrimaryKey(Guid esrStatementId)
        {
            // Searches only rows already loaded; duplicate ids would throw.
            return this.SingleOrDefault(e => e.EsrStatementId == esrStatementId);
        }

        /// <summary>
        /// This method will convert the given esrStatementCollection into the type esrStatementCollection Proxy stub
        /// </summary>
        /// <returns>
        /// Returns the EsrStatementCollection proxy stub
        /// </returns>
        public static implicit operator EsrStatementCollectionProxyStub(EsrStatementCollection coll)
        {
            return new EsrStatementCollectionProxyStub(coll);
        }

        [DataContract, KnownType(typeof(EsrStatement))]
        public class EsrStatementCollectionWCFPacket : esCollectionWCFPacket<EsrStatementCollection>
        {
            public static implicit operator EsrStatementCollection(EsrStatementCollectionWCFPacket packet)
            {
                return packet.Collection;
            }

            public static implicit operator EsrStatementCollectionWCFPacket(EsrStatementCollection collection)
            {
                // Wraps the collection for transfer; converting back returns the same collection.
                return new EsrStatementCollectionWCFPacket { Collection = collection };
            }
        }
	}
}
