/*
 * Holds GlobalSettings rows read through one connection and routes LoadAll through DalDBManager's
 * retry helper. It finds loaded rows by Dsn and converts to and from a WCF packet. The static
 * profile methods of GlobalSettings build and query it.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.Runtime.Serialization;
	using System.Diagnostics;
	using System.ComponentModel;
	using System.Collections;
	using System.Collections.Generic;
	using System.Xml.Serialization;
	using System.Data.SqlClient;
	using System.Linq;

	using EntitySpaces.Interfaces;
	using EntitySpaces.Core;
	using EntitySpaces.DynamicQuery;

	using ZalroRix.Shared.Core;
	using ZalroRix.Shared.DAL.DalShared;

	[Serializable]
	[DebuggerDisplay("Count = {Count}")]
	[ToolboxItem(false)]
	[CollectionDataContract]
	[XmlType("GlobalSettingsCollection")]
	public class GlobalSettingsCollection : esGlobalSettingsCollection, IEnumerable<GlobalSettings>
	{
		public GlobalSettingsCollection()
		{
		}

		public GlobalSettingsCollection(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(es.Connection, kindOfDB);
		}

		public GlobalSettingsCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
		}

		/// <summary>
		/// GetProfileString and GetProfileStringsBySection read rows only when this returns true.
		/// </summary>
		public override bool LoadAll()
		{
			return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
		}

		/// <summary>
		/// Looks only at rows already loaded. Returns null if no Dsn matches and throws
		/// InvalidOperationException if several do.
		/// </summary>
		public GlobalSettings FindByPrimaryKey(int dsn)
		{
			return this.SingleOrDefault(e => e.Dsn == dsn);
		}

		public static implicit operator GlobalSettingsCollectionProxyStub(GlobalSettingsCollection coll)
		{
			return new GlobalSettingsCollectionProxyStub(coll);
		}

		[System.Runtime.Serialization.DataContractAttribute, KnownType(typeof(GlobalSettings))]
		public class GlobalSettingsCollectionWCFPacket : esCollectionWCFPacket<GlobalSettingsCollection>
		{
			/// <summary>
			/// Both conversions wrap or unwrap the same collection instance, so a packet can stand
			/// wherever the collection is expected.
			/// </summary>
			public static implicit operator GlobalSettingsCollection(GlobalSettingsCollectionWCFPacket packet)
			{
				return packet.Collection;
			}

			public static implicit operator GlobalSettingsCollectionWCFPacket(GlobalSettingsCollection collection)
			{
				return new GlobalSettingsCollectionWCFPacket() { Collection = collection };
			}
		}

	}
}
