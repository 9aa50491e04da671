/*
 * Holds theme entities that are loaded together. Its constructors bind the connection through
 * DalDBManager, and LoadAll runs through DalDBManager.LoadAllWithRetry. The collection can be
 * searched by ThemeId in memory, converted to a proxy stub, or wrapped in a nested packet type to
 * carry it over WCF.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using System.Runtime.Serialization;
using System.ComponentModel;
using ZalroRix.Shared.Core;


namespace ZalroRix.Shared.DAL.DalShared
{
	[Serializable]
	[XmlType("ThemeCollection"), CollectionDataContract]
	[System.Diagnostics.DebuggerDisplay("Count = {Count}")]
	[ToolboxItem(false)]
	public class ThemeCollection : esThemeCollection, System.Collections.Generic.IEnumerable<Theme>
	{
        public ThemeCollection()
        {
        }

        public ThemeCollection(KindOfDB kindOfDB) 
        {
            DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }

        public ThemeCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode) 
        {
            DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, dbOpenMode);
        }

        public override bool LoadAll()
        {
            // Passing base.LoadAll as the delegate lets the retry helper run the inherited load
            // without recursing into this override.
            return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
        }

        public Theme FindByPrimaryKey(int themeId)
        {
            // Looks only at rows already loaded. It returns null when no row matches and throws
            // InvalidOperationException if two loaded rows share the id.
            return this.SingleOrDefault(e => e.ThemeId == themeId);
        }

		#region ThemeCollectionProxyStub Converter
		public static implicit operator ThemeCollectionProxyStub(ThemeCollection coll)
		{
			return new ThemeCollectionProxyStub(coll);
		}
		#endregion

        #region ThemeCollectionWCFPacket Class

	    /// <summary>
		/// Used to transport a ThemeCollection object over a WCF Service
		/// </summary>
		[DataContract]
        [KnownType(typeof(Theme))]
	    public class ThemeCollectionWCFPacket : esCollectionWCFPacket<ThemeCollection>
		{
			public static implicit operator ThemeCollection(ThemeCollectionWCFPacket packet)
			{
				// Returns the packet's Collection unchanged. A null packet throws
				// NullReferenceException.
				return packet.Collection;
			}

			public static implicit operator ThemeCollectionWCFPacket(ThemeCollection collection)
			{
				return new ThemeCollectionWCFPacket { Collection = collection };
			}
		}
		#endregion

	}
}
