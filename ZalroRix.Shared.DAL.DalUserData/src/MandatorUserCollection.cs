/*
 * Holds MandatorUser rows loaded over one connection chosen by KindOfDB and DbOpenMode, with the
 * one-argument constructor opening it ReadOnly. LoadAll goes through DalDBManager.LoadAllWithRetry
 * with base.LoadAll as the loader. FindByPrimaryKey searches only rows already in memory, and the
 * nested packet type converts to and from the collection for WCF transfer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Diagnostics;
using EntitySpaces.Core;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.Core;


namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Entity class <c>MandatorUserCollection</c> contains a collection of <see cref="MandatorUser"/> class.
	/// </summary>
	[Serializable]
	[DebuggerDisplay("Count = {Count}")]
	[ToolboxItem(false)]
	[CollectionDataContract, XmlType("MandatorUserCollection")]
	public class MandatorUserCollection : esMandatorUserCollection, IEnumerable<MandatorUser>
	{

		#region Constructors
		public MandatorUserCollection()
        {
        }
		public MandatorUserCollection(KindOfDB kindOfDB)
        {
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }
		public MandatorUserCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }
		#endregion

		public override bool LoadAll()
		{
			return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
		}
		
		/// <summary>
		/// SingleOrDefault returns null when no loaded row matches and throws when two do; the
		/// database is not queried.
		/// </summary>
		public MandatorUser FindByPrimaryKey(int mandatorId, int userId)
		{
			return this.SingleOrDefault(e => e.MandatorId == mandatorId && e.UserId == userId);
		}

		#region Implicit Conversion To Stub Class

		static public implicit operator MandatorUserCollectionProxyStub(MandatorUserCollection coll)
		{
			return new MandatorUserCollectionProxyStub(coll);
		}
		#endregion
		
		#region MandatorUserCollectionWCFPacket class

		[DataContract]
		[KnownType(typeof(MandatorUser))]
		public class MandatorUserCollectionWCFPacket : esCollectionWCFPacket<MandatorUserCollection>
		{
			/// <summary>
			/// Unwraps the packet; the reverse operator below wraps a collection in a new packet.
			/// </summary>
			public static implicit operator MandatorUserCollection(MandatorUserCollectionWCFPacket packet)
			{
				return packet.Collection;
			}
			
			public static implicit operator MandatorUserCollectionWCFPacket(MandatorUserCollection collection)
			{
				return new MandatorUserCollectionWCFPacket() { Collection = collection };
			}
		}

		#endregion

	}

}
