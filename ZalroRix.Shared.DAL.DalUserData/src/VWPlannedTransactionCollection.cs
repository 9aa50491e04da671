/*
 * Collection of planned transaction rows whose connection is set through DalDBManager. The
 * KindOfDB constructors apply DbOpenMode.ReadOnly unless another mode is passed, and the
 * parameterless one sets nothing. LoadAll runs base.LoadAll inside DalDBManager.LoadAllWithRetry
 * with dynamic SQL. The nested packet converts implicitly to and from the collection so it can
 * cross WCF with VWPlannedTransaction as a known type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[DebuggerDisplay("Count = {Count}")] 
	[ToolboxItem(false)] 
	[CollectionDataContract] 
	[XmlType("VWPlannedTransactionCollection")]
	public partial class VWPlannedTransactionCollection : esVWPlannedTransactionCollection, IEnumerable<VWPlannedTransaction>
	{
		public VWPlannedTransactionCollection()
		{
		}

		public VWPlannedTransactionCollection(KindOfDB kindOfDB)
		{
		    DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ReadOnly);		}

		public VWPlannedTransactionCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
		    DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);		}

        override public bool LoadAll()
        {
            // The base loader is passed as a delegate, so loading happens inside the retry helper,
            // and its bool is returned as this method's result.
            return DalDBManager.LoadAllWithRetry(this, esSqlAccessType.DynamicSQL, base.LoadAll);
        }
		#region IEnumerable<VWPlannedTransaction> Members
		#endregion
		#region Operators
		/// <summary>
		/// Used internally for retrieving AutoIncrementing keys
		/// during hierarchical PreSave.
		/// </summary>
        static public implicit operator VWPlannedTransactionCollectionProxyStub(VWPlannedTransactionCollection coll)
		{
            return new VWPlannedTransactionCollectionProxyStub(coll);
		}
		#endregion
		
		#region Collection Related Functions

		/// <summary>
		/// Packages the current generic collection for passed using WCF.
		/// </summary>
		[DataContract]
		[KnownType(typeof(VWPlannedTransaction))]
		public class VWPlannedTransactionCollectionWCFPacket : esCollectionWCFPacket<VWPlannedTransactionCollection>
		{
			public static implicit operator VWPlannedTransactionCollection(VWPlannedTransactionCollection.VWPlannedTransactionCollectionWCFPacket packet)
			{
				// Unwrapping a null packet throws NullReferenceException; an empty packet gives
				// null.
				return packet.Collection;
			}

			public static implicit operator VWPlannedTransactionCollection.VWPlannedTransactionCollectionWCFPacket(VWPlannedTransactionCollection collection)
			{
				// The packet references this collection instead of a copy.
				return new VWPlannedTransactionCollection.VWPlannedTransactionCollectionWCFPacket { Collection = collection };
			}
		}
		#endregion
	}
}
