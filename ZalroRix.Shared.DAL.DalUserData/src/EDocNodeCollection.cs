/*
 * Holds EDocNode entities in an EntitySpaces collection, pointing each instance at a database
 * chosen by KindOfDB (and optionally DbOpenMode) through DalDBManager. Loading every row goes
 * through DalDBManager's retry wrapper, new members get a Guid key at creation, and lookups by key
 * search only what is already in memory. Implicit conversions wrap the collection in a proxy stub
 * or a WCF packet for transport.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
    using System.Diagnostics;
	using System.Runtime.Serialization;
	using System.Xml.Serialization;
	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
    using EntitySpaces.DynamicQuery;
    using ZalroRix.Shared.Core;
    using ZalroRix.Shared.DAL.DalShared;


	[Serializable]
	[ToolboxItem(false),
    DebuggerDisplay("Count = {Count}"),
	CollectionDataContract,
	XmlType("EDocNodeCollection")]
	public class EDocNodeCollection : esEDocNodeCollection, IEnumerable<EDocNode>
	{
		public EDocNodeCollection()
		{

		}

		/// <summary>
		/// Routes the connection to the database for kindOfDB; the parameterless constructor leaves
		/// the connection untouched.
		/// </summary>
		public EDocNodeCollection(KindOfDB kindOfDB)
		{
            DalDBManager.SetConnectionString(es.Connection, kindOfDB);
		}

	    public EDocNodeCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
	    {
	        DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
	    }

	    public override bool LoadAll()
		{
            // base.LoadAll is passed as a delegate so DalDBManager can run the actual load itself;
            // the result is whatever the wrapper returns.
            return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
        }
		
		/// <summary>
		/// Adds a new entity to the collection.
		/// </summary>
		public override EDocNode AddNew()
		{
            EDocNode entity = base.AddNew();
            // The key is generated here rather than by the database, so it is known before any
            // save.
            entity.NodeId = Guid.NewGuid();
			return entity;
		}




	    #region FindByPrimaryKey
	    /// <summary>
		/// 主键查询
		/// 
		/// Find By Primary Key.
		/// 
		/// </summary> 
		/// <param name="nodeId"></param>
		/// <returns>EDocNode</returns>
		public EDocNode FindByPrimaryKey(Guid nodeId)
		{
			// Searches only entities already in the collection, without querying the database;
			// returns null when none match and throws InvalidOperationException if two entries
			// share the id.
			return this.SingleOrDefault(e => e.NodeId == nodeId);
		}
		#endregion

		#region IEnumerable<EDocNode> Members

		IEnumerator<EDocNode> IEnumerable<EDocNode>.GetEnumerator()
		{
			return (IEnumerator<EDocNode>)this.GetEnumerator();
		}

		#endregion

		#region Casting Operators


		public static implicit operator EDocNodeCollectionProxyStub(EDocNodeCollection coll)
		{
			return new EDocNodeCollectionProxyStub(coll);
		}

		#endregion

		#region Serialized class
	
		/// <summary>
		/// Serialization wrapper for use when a WCF method needs to return
		/// an EDocNodeCollection.
		/// </summary>
		/// <exclude>Excluded from docs</exclude>
		[DataContract]
		[KnownType(typeof(EDocNode))]
		public class EDocNodeCollectionWCFPacket : esCollectionWCFPacket<EDocNodeCollection>
		{
			public static implicit operator EDocNodeCollection(EDocNodeCollectionWCFPacket packet)
			{
				return packet.Collection;
			}

			public static implicit operator EDocNodeCollectionWCFPacket(EDocNodeCollection collection)
			{
				return new EDocNodeCollectionWCFPacket { Collection = collection };
			}
		}
		
		#endregion

    }
}
