/*
 * Extends the generated collection and query classes for PainPerMandator rows. Their constructors
 * can point each one at a chosen database and open mode through DalDBManager, so this has to
 * happen before any load. Loads run through DalDBManager's retry helpers, and each new row gets a
 * fresh Guid key. The collection converts implicitly to a proxy stub or a WCF packet, and the
 * query converts explicitly to and from XML.
 */
#region Using Clauses

using System;
using System.Diagnostics;
using System.Linq;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using EntitySpaces.Core;
using System.Data.SQLite;

#endregion

#pragma warning disable 1591 // Disable missing comments

namespace ZalroRix.Shared.DAL.DalUserData
{
    /// <summary>
    /// Represents a collection of PainPerMandator.
    /// </summary>
    [System.Serializable]
    [System.Diagnostics.DebuggerDisplayAttribute("Count = {Count}")]
    [System.Runtime.Serialization.CollectionDataContractAttribute]
    [System.Xml.Serialization.XmlType("PainPerMandatorCollection")]
	public class PainPerMandatorCollection : esPainPerMandatorCollection, System.Collections.Generic.IEnumerable<PainPerMandator>
    {
        /// <summary>
        /// Initializes a new instance of the <c class="ZalroRix.Shared.DAL.DalUserData.PainPerMandatorCollection">DalUserData.PainPerMandator.PainPerMandatorCollection</c> class.
        /// </summary>
		public PainPerMandatorCollection()
		{                        
		}
		
		public PainPerMandatorCollection(KindOfDB kindOfDB)
		{
            // Uses the Normal open mode and sets the connection on this collection's own
            // es.Connection, so a later LoadAll reads from the chosen database.
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.Normal);
        }

        public PainPerMandatorCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }

        public override bool LoadAll()
        {
            // Passes base.LoadAll as a delegate so DalDBManager can run it, and repeat it if
            // needed. The return value is whatever the helper reports.
            return ZalroRix.Shared.DAL.DalShared.DalDBManager.LoadAllWithRetry(this, base.LoadAll);
        }

        public override PainPerMandator AddNew()
        {
            var result = base.AddNew();
            // Sets the key on the client right after the base creates the row. A new row can
            // therefore be found with FindByPrimaryKey before it is saved.
            result.PainPerMandatorId = Guid.NewGuid();
            return result;
        }

        public PainPerMandator FindByPrimaryKey(Guid painPerMandatorId)
        {
            // Searches only rows already held in memory and does not query the database. Returns
            // null when no row matches and throws if two rows share the id.
            return this.SingleOrDefault(e => e.PainPerMandatorId == painPerMandatorId);
        }

        /// <summary>
        /// Wraps the collection in a proxy stub.
        /// </summary>
        /// <param name="coll">The collection to wrap.</param>
        public static implicit operator PainPerMandatorCollectionProxyStub(PainPerMandatorCollection coll)
        {
            return new PainPerMandatorCollectionProxyStub(coll);
        }
		
        /// <summary>
        /// Serves As a basic custom WCF packet that contains just a collection.
        /// </summary>
		[System.Runtime.Serialization.DataContractAttribute]
		[System.Runtime.Serialization.KnownType(typeof(PainPerMandator))]
		public class PainPerMandatorCollectionWCFPacket : esCollectionWCFPacket<PainPerMandatorCollection>
		{
        	public static implicit operator PainPerMandatorCollection(PainPerMandatorCollectionWCFPacket packet)
			{
				// Hands back the packet's collection itself; no copy is made here.
				return packet.Collection;
			}

			public static implicit operator PainPerMandatorCollectionWCFPacket(PainPerMandatorCollection collection)
			{
				// Wraps the same collection instance rather than a copy.
				return new PainPerMandatorCollectionWCFPacket { Collection = collection };
			}
		}
    }

	/// <summary>
	/// Represents the DalUserData.PainPerMandator.PainPerMandatorQuery class.
	/// </summary>
    [Serializable]
    [System.Diagnostics.DebuggerDisplayAttribute("Query = {Parse()}")]
    public class PainPerMandatorQuery : esPainPerMandatorQuery
    {
        public PainPerMandatorQuery()
        {
        }

        public PainPerMandatorQuery(KindOfDB kindOfDB)
        {
            // The query sets its connection on es2.Connection, while the collection uses
            // es.Connection.
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, DbOpenMode.Normal);
        }

        public PainPerMandatorQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
        }

        public PainPerMandatorQuery(string joinAlias)
        {
            // This constructor only sets the join alias and sets no connection string.
            this.es.JoinAlias = joinAlias;
        }

        public override bool Load()
        {
            // Wraps base.Load the same way as the collection's LoadAll.
            return ZalroRix.Shared.DAL.DalShared.DalDBManager.LoadWithRetry(this, base.Load);
        }

        protected override string GetQueryName()
        {
            return "PainPerMandatorQuery";
        }

		/// <summary>
		/// Serializes the query to XML.
		/// </summary>
		/// <param name="query"></param>
		public static explicit operator string(PainPerMandatorQuery query)
		{
			return EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.ToXml(query);
		}
		
        /// <summary>
        /// Deserializes a query from XML.
        /// </summary>
        /// <param name="query"></param>
        public static explicit operator PainPerMandatorQuery(string query)
		{
            // Casts the deserialized object, so XML that yields a different query type throws
            // instead of returning null.
            return (PainPerMandatorQuery)EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(PainPerMandatorQuery));
		}
    }
}
