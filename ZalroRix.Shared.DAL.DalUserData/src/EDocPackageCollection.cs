/*
 * Holds EDocPackage entities in an EntitySpaces collection, pointing each instance at a database
 * chosen by KindOfDB (and optionally DbOpenMode) through DalDBManager. Loading every row goes
 * through DalDBManager's retry wrapper, new members get a Guid key at creation, and lookups by key
 * search only loaded entities. Implicit conversions wrap the collection in a proxy stub or a WCF
 * packet for transport.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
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
    [DebuggerDisplay("Count = {Count}"),
	CollectionDataContract,
	XmlType("EDocPackageCollection")]
	public class EDocPackageCollection : esEDocPackageCollection, IEnumerable<EDocPackage>
	{
		public EDocPackageCollection()
		{

		}

		public EDocPackageCollection(KindOfDB kindOfDB)
		{
            // Routes the connection to the database for kindOfDB; the parameterless constructor
            // leaves the connection untouched.
            DalDBManager.SetConnectionString(es.Connection, kindOfDB);
		}

	    public EDocPackageCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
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
		public override EDocPackage AddNew()
		{
            EDocPackage entity = base.AddNew();
            // The key is set client-side at creation, so it is known before the entity is saved.
            entity.PackageId = Guid.NewGuid();
			return entity;
		}




	    #region FindByPrimaryKey
	    /// <summary>
		/// 主键查询
		/// 
		/// Find By Primary Key.
		/// 
		/// </summary> 
		/// <param name="packageId"></param>
		/// <returns>EDocPackage</returns>
		public EDocPackage FindByPrimaryKey(Guid packageId)
		{
			// Searches only entities already in the collection, without a database query; returns
			// null when none match and throws InvalidOperationException if two entries share the
			// id.
			return this.SingleOrDefault(e => e.PackageId == packageId);
		}
		#endregion

		#region IEnumerable<EDocPackage> Members

		IEnumerator<EDocPackage> IEnumerable<EDocPackage>.GetEnumerator()
		{
			return (IEnumerator<EDocPackage>)this.GetEnumerator();
		}

		#endregion

		#region Casting Operators


		public static implicit operator EDocPackageCollectionProxyStub(EDocPackageCollection coll)
		{
			return new EDocPackageCollectionProxyStub(coll);
		}

		#endregion

		#region Serialized class
	
		/// <summary>
		/// Serialization wrapper for use when a WCF method needs to return
		/// an EDocPackageCollection.
		/// </summary>
		/// <exclude>Excluded from docs</exclude>
		[DataContract]
		[KnownType(typeof(EDocPackage))]
		public class EDocPackageCollectionWCFPacket : esCollectionWCFPacket<EDocPackageCollection>
		{
			public static implicit operator EDocPackageCollection(EDocPackageCollectionWCFPacket packet)
			{
				return packet.Collection;
			}

			public static implicit operator EDocPackageCollectionWCFPacket(EDocPackageCollection collection)
			{
				return new EDocPackageCollectionWCFPacket { Collection = collection };
			}
		}
		
		#endregion

    }
}
