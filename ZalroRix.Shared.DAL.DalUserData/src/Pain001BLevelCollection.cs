/*
 * Typed collection and query classes for the Pain001BLevel table. New rows made through AddNew or
 * AddBLevel get a fresh Guid key at once, so callers have the id before anything is saved. Loads
 * go through DalDBManager's retry helpers, and the connection is chosen by KindOfDB and an
 * optional open mode. Conversions turn collections into proxy stubs or WCF packets, and queries
 * into XML text.
 */
using System;
using System.Linq;
using ZalroRix.Shared.Core;
using EntitySpaces.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
    /// <summary>
    /// Encapsulates the 'Pain001BLevel' table
    /// </summary>
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("Count = {Count}")]
	[System.Xml.Serialization.XmlType("Pain001BLevelCollection")]
    [System.Runtime.Serialization.CollectionDataContract]
	public class Pain001BLevelCollection : esPain001BLevelCollection, System.Collections.Generic.IEnumerable<Pain001BLevel>
	{
        /// <summary>
        /// Add new Pain001BLevel
        /// </summary>
        /// <returns>
        /// id of inserted Pain001BLevel entry
        /// </returns>
        public Guid AddBLevel(Guid fileId, string PmtInfId, string PmtMtd, bool? BtchBookg, string InstrPrty, DateTime ReqdExctnDt, string DebitAccount, string DebitBc) 
		{ 
            // This calls the AddNew override below, so the key is already set and the Guid cast on
            // return never meets a null.
            var vPain001BLevel = AddNew();

            vPain001BLevel.Pain001FileId = fileId;
            vPain001BLevel.PmtInfId = PmtInfId;
            vPain001BLevel.PmtMtd = PmtMtd;
            vPain001BLevel.BtchBookg = BtchBookg;
            vPain001BLevel.InstrPrty = InstrPrty;
			vPain001BLevel.ReqdExctnDt = ReqdExctnDt;
            vPain001BLevel.DebitAccount = DebitAccount;
            // The row is only added to this collection and stays unsaved until the collection is
            // saved.
            vPain001BLevel.DebitBc = DebitBc;

			return (Guid)vPain001BLevel.Pain001BLevelId; 
		}

        public Pain001BLevelCollection()
        {
        }

        public Pain001BLevelCollection(KindOfDB kindOfDB)
        {
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB);
        }

        public Pain001BLevelCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }

        public override bool LoadAll()
        {
            // Wrapping base.LoadAll in a LoadMethod delegate has the same effect as the lambda
            // used in other collections: the helper can call it again on retry.
            return ZalroRix.Shared.DAL.DalShared.DalDBManager.LoadAllWithRetry(this, new DAL.DalShared.DalDBManager.LoadMethod(base.LoadAll));
        }

        public override Pain001BLevel AddNew()
        {
            Pain001BLevel entity = base.AddNew();

            // Every row created through this collection gets a new Guid key here, including rows
            // from AddBLevel.
            entity.Pain001BLevelId = Guid.NewGuid();

            return entity;
        }

        
        public Pain001BLevel FindByPrimaryKey(Guid pain001BLevelId)
        {
			// Searches only the loaded rows and returns null when the key is absent.
			return this.SingleOrDefault(e => e.Pain001BLevelId == pain001BLevelId);
        }

        public static implicit operator Pain001BLevelCollectionProxyStub(Pain001BLevelCollection coll)
        {
            return new Pain001BLevelCollectionProxyStub(coll);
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
        [System.Runtime.Serialization.KnownType(typeof(Pain001BLevel))]
		public class Pain001BLevelCollectionWCFPacket : EntitySpaces.Core.esCollectionWCFPacket<Pain001BLevelCollection>
		{
			/// <summary>
			/// Unwraps a packet received over WCF back into its collection.
			/// </summary>
			public static implicit operator Pain001BLevelCollection(Pain001BLevelCollectionWCFPacket packet)
			{
			    return packet.Collection;
			}

			public static implicit operator Pain001BLevelCollectionWCFPacket(Pain001BLevelCollection collection)
			{
			    return new Pain001BLevelCollectionWCFPacket { Collection = collection };
			}
		}
		#endregion

	}

		/// <summary>
		/// Encapsulates the 'Pain001BLevel' table
		/// </summary>
        [Serializable]
		[System.Diagnostics.DebuggerDisplay("Query = {Parse()}")]
		public class Pain001BLevelQuery : esPain001BLevelQuery
		{
            public Pain001BLevelQuery()
            {

            }

            public Pain001BLevelQuery(KindOfDB kindOfDB)
            {
                // Sets the connection through es2, as the other query classes here do.
                ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB);
            }

            public Pain001BLevelQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
            {
                ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
            }

			/// <summary>
			/// The alias names this query inside a join, as the prefetch delegate does with
			/// NextAlias.
			/// </summary>
			public Pain001BLevelQuery(string joinAlias)
			{
				this.es.JoinAlias = joinAlias;
			}

            public override bool Load()
            {
                // The base Load is passed as a LoadMethod delegate so the retry helper can run it
                // again.
                return ZalroRix.Shared.DAL.DalShared.DalDBManager.LoadWithRetry(this, new ZalroRix.Shared.DAL.DalShared.DalDBManager.LoadMethod(base.Load));
            }

            protected override string GetQueryName()
            {
                return "Pain001BLevelQuery";
            }
            
            public static explicit operator string(Pain001BLevelQuery query)
            {
                // Serializes the query to XML text. The cast below rebuilds a Pain001BLevelQuery
                // from that text.
                return (string)EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.ToXml(query);
            }
            public static explicit operator Pain001BLevelQuery(string query)
            {
                return (Pain001BLevelQuery)EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(Pain001BLevelQuery));
            }
		}
}
