/*
 * Collection of payment rows that gets its connection from DalDBManager and loads through a retry
 * helper. The KindOfDB constructors set the connection string, read-only unless a DbOpenMode is
 * passed. LoadAll runs through DalDBManager.LoadAllWithRetry with dynamic SQL as the access type.
 * A nested packet class converts implicitly to and from the collection for WCF transfer.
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
	[XmlType("VWPayPaymentCollection")]
	public partial class VWPayPaymentCollection : esVWPayPaymentCollection, IEnumerable<VWPayPayment>
	{
		public VWPayPaymentCollection()
		{
		}

		public VWPayPaymentCollection(KindOfDB kindOfDB)
		{
		    DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ReadOnly);		}

		public VWPayPaymentCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
		    DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);		}

        override public bool LoadAll()
        {
            // Passes base.LoadAll to the retry helper as a delegate and returns the helper's
            // result unchanged. Calling base.LoadAll directly would skip that helper.
            return DalDBManager.LoadAllWithRetry(this, esSqlAccessType.DynamicSQL, base.LoadAll);
        }
		#region IEnumerable<VWPayPayment> Members
#endregion
		
		#region Operators
		/// <summary>
		/// Used internally for retrieving AutoIncrementing keys
		/// during hierarchical PreSave.
		/// </summary>
        static public implicit operator VWPayPaymentCollectionProxyStub(VWPayPaymentCollection coll)
		{
            return new VWPayPaymentCollectionProxyStub(coll);
		}
		#endregion
		
		#region Collection Related Functions

		/// <summary>
		/// Packages the current generic collection for passed using WCF.
		/// </summary>
		[DataContract]
		[KnownType(typeof(VWPayPayment))]
		public class VWPayPaymentCollectionWCFPacket : esCollectionWCFPacket<VWPayPaymentCollection>
		{
			public static implicit operator VWPayPaymentCollection(VWPayPaymentCollection.VWPayPaymentCollectionWCFPacket packet)
			{
				// Returns whatever Collection holds, null included. A null packet throws
				// NullReferenceException here.
				return packet.Collection;
			}

			public static implicit operator VWPayPaymentCollection.VWPayPaymentCollectionWCFPacket(VWPayPaymentCollection collection)
			{
				// Wraps this same collection reference in a new packet, so the rows are not
				// copied.
				return new VWPayPaymentCollection.VWPayPaymentCollectionWCFPacket { Collection = collection };
			}
		}
		#endregion
	}
}
