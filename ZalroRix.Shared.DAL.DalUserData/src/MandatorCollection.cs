namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.Diagnostics;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Xml.Schema;
	using System.Xml.Serialization;
	using System.Runtime.Serialization;
	using ZalroRix.Shared.Core;
	using ZalroRix.Shared.DAL.DalShared;
	using EntitySpaces.Core;
	
	
	[Serializable]
	[System.ComponentModel.ToolboxItem(false)]
	[DebuggerDisplay("Count = {Count}")]
	[CollectionDataContract]
	[XmlType("MandatorCollection")]
	public class MandatorCollection : esMandatorCollection, IEnumerable<Mandator>
	{
		#region Static Quick Accessors
		/// <summary>
		/// Used to quickly load the default instance of MandatorCollection.
		/// </summary>
		public MandatorCollection() : base() 
		{
		}

		/// <summary>
		/// Used to quickly load the default instance of MandatorCollection
		/// with the option of specifying a KindOfDB to query.
		/// </summary>
		/// <param name="kindOfDB">The kind of DB to query the userdata.</param>
		public MandatorCollection(ZalroRix.Shared.Core.KindOfDB kindOfDB)
		{
			// The single-argument form always opens the database read-only; use the two-argument
			// constructor when the collection will be saved.
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, ZalroRix.Shared.Core.DbOpenMode.ReadOnly);
		}

		/// <summary>
		/// Used to quickly load the default instance of MandatorCollection
		/// with the option of specifying a KindOfDBOpenMode to query.
		/// </summary>
		/// <param name="kindOfDB">The kind of DB to query the userdata.</param>
		///  <param name="dbOpenMode">Is it readonly or read/write.</param>
		public MandatorCollection(ZalroRix.Shared.Core.KindOfDB kindOfDB, ZalroRix.Shared.Core.DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
		}
		
		#endregion

		#region Custom Loading Methods
		public override bool LoadAll()
		{
			// Delegates to the retry helper, passing the base loader so the retry wraps the real
			// query rather than calling this override again.
			return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
		}
		#endregion

		#region FindByPrimaryKey Helper
		/// <summary>
		/// Searches only the rows already loaded into this collection; it issues no query, returns
		/// null when nothing matches and throws if two loaded rows share the id.
		/// </summary>
		public Mandator FindByPrimaryKey(int mandatorId)
		{
			return this.SingleOrDefault(e => e.MandatorId == mandatorId);
		}
		#endregion

		#region Proxy Stub Operator
		/// <summary>
		/// Used internally for Serialization of Collections
		/// </summary>
		public static implicit operator MandatorCollectionProxyStub(MandatorCollection coll)
		{
			// Lets a collection be passed wherever the proxy stub type is expected, such as in
			// serialization.
			return new MandatorCollectionProxyStub(coll);
		}
		#endregion
		#region WCF Custom Data Class
		[DataContract]
		[KnownType(typeof(Mandator))]
		public class MandatorCollectionWCFPacket : esCollectionWCFPacket<MandatorCollection>
		{
			#region Operator Overloads
			/// <summary>
			/// A null packet throws here, because the conversion reads its Collection without a
			/// check.
			/// </summary>
			public static implicit operator MandatorCollection(MandatorCollectionWCFPacket packet)
			{
				return packet.Collection;
			}

			public static implicit operator MandatorCollectionWCFPacket(MandatorCollection collection)
			{
				return new MandatorCollectionWCFPacket { Collection = collection };
			}
			#endregion
		}
		#endregion
	}
	
}
