/*
 * Wraps the MandatorUserPermission table in a typed collection and a query class, and both can
 * point their connection at a chosen database through DalDBManager.SetConnectionString before
 * anything is loaded. Loads go through DalDBManager's retry helpers, which receive the base load
 * method as a delegate. Lookups by the three-part key run only over rows already in memory.
 * Implicit conversions turn a collection into a proxy stub or a WCF packet, and the query converts
 * to and from XML text so it can be passed around as a string.
 */
using System;

namespace ZalroRix.Shared.DAL.DalUserData
{

	[Serializable]
	[System.ComponentModel.ToolboxItem(false)]
	[System.Diagnostics.DebuggerDisplay("Count = {Count}")]
	[System.Xml.Serialization.XmlType("MandatorUserPermissionCollection")]
	[System.Runtime.Serialization.CollectionDataContract]
	public class MandatorUserPermissionCollection : esMandatorUserPermissionCollection, System.Collections.Generic.IEnumerable<MandatorUserPermission>
	{
		/// <summary>
		/// Sets no connection, so the collection keeps whatever connection the base class provides.
		/// </summary>
		public MandatorUserPermissionCollection()
		{

		}

		/// <summary>
		/// Chooses the connection string for the given database before any query is built, so every
		/// later load runs against that database.
		/// </summary>
		public MandatorUserPermissionCollection(ZalroRix.Shared.Core.KindOfDB kindOfDB)
		{
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB);
        }

        /// <summary>
        /// Same as the constructor above, but also passes the open mode; other code here uses
        /// DbOpenMode.ReadWrite before saving or deleting.
        /// </summary>
        public MandatorUserPermissionCollection(ZalroRix.Shared.Core.KindOfDB kindOfDB, ZalroRix.Shared.Core.DbOpenMode dbOpenMode)
        {
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }

        public override bool LoadAll()
        {
            // The base LoadAll is passed as a delegate so the retry helper can run it again; its
            // bool result is returned unchanged.
            return ZalroRix.Shared.DAL.DalShared.DalDBManager.LoadAllWithRetry(this, () => base.LoadAll());
        }

        public MandatorUserPermission FindByPrimaryKey(System.Int32 mandatorId, System.Int32 userId, System.Int32 permissionEnum)
		{
			// Searches only the rows already loaded into this collection and must match all three
			// key parts. Returns null when nothing matches, and SingleOrDefault throws if the
			// collection holds duplicates.
			return System.Linq.Enumerable.SingleOrDefault(this, e => e.MandatorId == mandatorId && e.UserId == userId && e.PermissionEnum == permissionEnum);
        }

        public static implicit operator MandatorUserPermissionCollectionProxyStub(MandatorUserPermissionCollection coll)
        {
            return new MandatorUserPermissionCollectionProxyStub(coll);
        }


        #region WCF Packet Class

        /// <summary>
        /// Used for WCF Services.
        ///
        /// A WCF DataContractSerializer (Formatter) doesn't support
        /// serializing a class derived from a generic class, but it will
        /// happily accept a class derived from an object derived from a
        /// generic class.
        /// </summary>
        [System.Runtime.Serialization.DataContract]
        [System.Runtime.Serialization.KnownType(typeof(MandatorUserPermission))]
		public class MandatorUserPermissionCollectionWCFPacket : EntitySpaces.Core.esCollectionWCFPacket<MandatorUserPermissionCollection>
		{
			/// <summary>
			/// Unwraps a packet received over WCF back into the collection it carries.
			/// </summary>
			public static implicit operator MandatorUserPermissionCollection(MandatorUserPermissionCollectionWCFPacket packet)
			{
			    return packet.Collection;
			}

			/// <summary>
			/// Wraps a collection in a new packet so the DataContractSerializer can send it.
			/// </summary>
			public static implicit operator MandatorUserPermissionCollectionWCFPacket(MandatorUserPermissionCollection collection)
			{
			    return new MandatorUserPermissionCollectionWCFPacket {Collection = collection};
			}
		}
		#endregion

	}


		/// <summary>
		/// Encapsulates the 'MandatorUserPermission_' table
		/// </summary>
        [Serializable]
		[System.Diagnostics.DebuggerDisplay("Query = {Parse()}")]
		public class MandatorUserPermissionQuery : esMandatorUserPermissionQuery
		{
            public MandatorUserPermissionQuery()
            {

            }

			public MandatorUserPermissionQuery(ZalroRix.Shared.Core.KindOfDB kindOfDB)
            {
                // Query classes set the connection through es2, while the entity and collection
                // classes use es.
                ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB);
            }

            public MandatorUserPermissionQuery(ZalroRix.Shared.Core.KindOfDB kindOfDB, ZalroRix.Shared.Core.DbOpenMode dbOpenMode)
            {
                ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
            }

			/// <summary>
			/// The join alias names this query when it is joined into another query, as the
			/// prefetch delegates do with NextAlias.
			/// </summary>
			public MandatorUserPermissionQuery(string joinAlias)
			{
				this.es.JoinAlias = joinAlias;
			}

            public override bool Load()
            {
                // Same retry wrapping as LoadAll on the collection, applied to a single query
                // load.
                return ZalroRix.Shared.DAL.DalShared.DalDBManager.LoadWithRetry(this, () => base.Load());
            }

            protected override string GetQueryName()
            {
                return "MandatorUserPermissionQuery";
            }
            
            public static explicit operator string(MandatorUserPermissionQuery query)
            {
                // Serializes the whole query to XML text. The opposite cast below rebuilds a
                // MandatorUserPermissionQuery from that text, so a query can travel as a string.
                return (string)EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.ToXml(query);
            }
            public static explicit operator MandatorUserPermissionQuery(string query)
            {
                return (MandatorUserPermissionQuery)EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(MandatorUserPermissionQuery));
            }
		}
}
