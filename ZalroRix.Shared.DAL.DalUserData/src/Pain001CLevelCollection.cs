/*
 * Holds a set of Pain001CLevel rows and adds creation, lookup and WCF transfer helpers to the
 * generated collection base. Every entity created through AddNew gets a new Guid key, and
 * AddCLevel fills one such row from payment data. LoadAll runs through DalDBManager's retry
 * helper. Rows added here are not written until the collection is saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable, DebuggerDisplay("Count = {Count}"), CollectionDataContract, XmlType("Pain001CLevelCollection")]
	public class Pain001CLevelCollection : esPain001CLevelCollection, IEnumerable<Pain001CLevel>
	{
        #region Members & Properties
        /// <summary>
        /// Appends one unsaved row under the B-level bLvlId and returns its new key. The cast
        /// succeeds because the AddNew override has just set the key. Example: two calls with the
        /// same bLvlId give two rows with different Guids, and both are written only when the
        /// collection is saved.
        /// </summary>
        public Guid AddCLevel(Guid bLvlId, Guid PaymentId, string InstrId, string EndToEndId, string LclInstrm, string Currency, decimal Amount, string CdtrRefInf)
        {
            Pain001CLevel pain001CLevel = this.AddNew();
            pain001CLevel.Pain001BLevelId = bLvlId;
            pain001CLevel.PaymentId = PaymentId;
            pain001CLevel.InstrId = InstrId;
            pain001CLevel.EndToEndId = EndToEndId;
            pain001CLevel.LclInstrm = LclInstrm;
            pain001CLevel.Currency = Currency;
            pain001CLevel.Amount = Amount;
            pain001CLevel.CdtrRefInf = CdtrRefInf;

            return (Guid) pain001CLevel.Pain001CLevelId;
        }

        #endregion // Members & Properties

        #region Constructors
        public Pain001CLevelCollection()
        {
        }

		/// <summary>
		/// Connects for reading only. Use the overload with DbOpenMode to write.
		/// </summary>
		public Pain001CLevelCollection(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ForReading);
        }

        public Pain001CLevelCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }
        #endregion // Constructors

        #region Overridden database access methods
        /// <summary>
        /// Passes base.LoadAll as a delegate to DalDBManager.LoadAllWithRetry, so the helper
        /// controls how the base load is run.
        /// </summary>
        public override bool LoadAll()
        {
            return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
        }

        /// <summary>
        /// Every row added to this collection, including those from AddCLevel, gets a fresh Guid
        /// key here.
        /// </summary>
        public override Pain001CLevel AddNew()
        {
            Pain001CLevel entity = base.AddNew();
            entity.Pain001CLevelId = Guid.NewGuid();
            return entity;
        }
        #endregion // Overridden database access methods


        #region Explicit Find Methods

        /// <summary>
        /// Searches only the rows already in memory and runs no query. Returns null when no row
        /// matches, and SingleOrDefault throws InvalidOperationException if several rows share the
        /// key.
        /// </summary>
        public Pain001CLevel FindByPrimaryKey(Guid pain001CLevelId)
        {
            return this.SingleOrDefault(e => e.Pain001CLevelId == pain001CLevelId);
        }

        #endregion // Explicit Find Methods

        #region Query Logic
		/// <summary>
		/// Converts to Pain001CLevelCollectionProxyStub; used for WCF services.
		/// </summary>
		/// <param name="coll"></param>
		/// <returns></returns>
		public static implicit operator Pain001CLevelCollectionProxyStub(Pain001CLevelCollection coll)
		{
			return new Pain001CLevelCollectionProxyStub(coll);
		}
        #endregion

        #region WCF

        /// <summary>
        /// Define a data transfer object (DTO) for sending collections of Pain001CLevel data to WCF clients.
        /// </summary>
        [DataContract]
        [KnownType(typeof(Pain001CLevel))]
        public class Pain001CLevelCollectionWCFPacket : esCollectionWCFPacket<Pain001CLevelCollection>
        {
            /// <summary>
            /// Converting a packet yields its Collection property, and converting a collection
            /// wraps it in a new packet. Either type can therefore be passed where the other is
            /// expected.
            /// </summary>
            public static implicit operator Pain001CLevelCollection(Pain001CLevelCollectionWCFPacket packet)
            {
                return packet.Collection;
            }

            public static implicit operator Pain001CLevelCollectionWCFPacket(Pain001CLevelCollection collection)
            {
                return new Pain001CLevelCollectionWCFPacket { Collection = collection };
            }
        }

        #endregion
	}

}
