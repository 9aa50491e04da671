/*
 * Wraps one database table as an EzagLand entity, an EzagLandCollection and an EzagLandQuery. Each
 * type can have its connection string set through DalDBManager for a chosen database and open
 * mode. Entity saves, collection LoadAll and query Load are handed to DalDBManager retry helpers.
 * The static Load and Delete helpers report problems through UserContext.Instance.LastErrorMessage
 * instead of throwing, and all of them work on the Advert database.
 */
using System;
using System.Linq;
using EntitySpaces.Core;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using System.Runtime.Serialization;
using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.DAL.DalShared
{
	[Serializable]
	[DebuggerDisplay("Data = {Debug}")]
	[DataContract, XmlType("EzagLand")]
	public class EzagLand : esEzagLand
	{
		#region Public variables

		public bool RetryOperations = true;

		#endregion

		#region Constructors

		public EzagLand() : base() {}

		public EzagLand(ZalroRix.Shared.Core.KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
		}

		public EzagLand(ZalroRix.Shared.Core.KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
		}
		#endregion
  
		#region Collection Initializers and AddNew	
		public virtual void AddNew()
		{							
		}
		#endregion
    
		#region Protected attributes		
		[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
		protected override esEntityDebuggerView[] Debug
		{
			get
			{
				return base.Debug;
			}
		}
		#endregion
		
		public override esEntity CreateInstance()
		{
			return new EzagLand();
		}
		#region Save & Delete Methods
		/// <summary>
		/// The flag is cleared before calling the retry helper. If that helper calls Save on this
		/// entity again, the call drops into base.Save instead of going back into the helper. The
		/// finally block restores the flag even when the helper throws, so later Save calls take
		/// the retry path again.
		/// </summary>
		public override void Save()
		{
			if (this.RetryOperations == true)
			{
				this.RetryOperations = false;

				try
				{					
					DalDBManager.SaveEntityWithRetry(this);
				}
				finally
				{
                    this.RetryOperations = true;
				}
			}
			else
			{
				base.Save();
			}
		}
		
		/// <summary>
		/// Returns the row with this key, or null. Because LastErrorMessage is cleared first,
		/// callers can tell the two null cases apart. For example, a missing key 42 gives null with
		/// an empty message, while a thrown exception gives null with the exception's message,
		/// after it has been logged.
		/// </summary>
		public static EzagLand Load(int ezagLandId, DbOpenMode dbOpenMode = DbOpenMode.ReadOnly)
		{
			ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = "";
			EzagLand entity = new EzagLand(ZalroRix.Shared.Core.KindOfDB.Advert, dbOpenMode);
			try
			{
				if (entity.LoadByPrimaryKey(ezagLandId))
				{
					return entity;
				}
				return null;
			}
			catch (Exception ex)
			{
				ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = ex.Message;
				ZalroRix.Shared.Core.Utilities.LogException(ex);
				return null;
			}
		}
		/// <summary>
		/// Opens read-write because the loaded row is deleted in place through the overridden Save.
		/// Returns true only after that save returns. A missing key sets LastErrorMessage to
		/// Strings.String1 and returns false. An exception is logged, its message is stored, and
		/// false is returned.
		/// </summary>
		public static bool Delete(int ezagLandId)
		{
			ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = "";
			EzagLand entity = new EzagLand(ZalroRix.Shared.Core.KindOfDB.Advert, DbOpenMode.ReadWrite);
			try
			{
				if (entity.LoadByPrimaryKey(ezagLandId))
				{
					entity.MarkAsDeleted();
					entity.Save();
					return true;
				}
				ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = Strings.String1;
				return false;
			}
			catch (Exception ex)
			{
				ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = ex.Message;
				ZalroRix.Shared.Core.Utilities.LogException(ex);
				return false;
			}
		}

		/// <summary>
		/// Deletes by key without reading the row first. AcceptChanges makes the freshly keyed
		/// entity count as unchanged, so MarkAsDeleted treats it as an existing row. Unlike Delete,
		/// this sets no connection string and lets exceptions reach the caller.
		/// </summary>
		public static void DeleteOptimistic(int ezagLandId)
		{
			EzagLand entity = new EzagLand();
			entity.EzagLandId = ezagLandId;
					
			entity.AcceptChanges();
			entity.MarkAsDeleted();
			
			entity.Save();
		}
		
		public static void DeleteOptimistic(int ezagLandId, EntitySpaces.Interfaces.esSqlAccessType sqlAccessType)
		{
			EzagLand entity = new EzagLand();
			entity.EzagLandId = ezagLandId;
					
			entity.AcceptChanges();
			entity.MarkAsDeleted();
			
			entity.Save(sqlAccessType);
		}
		#endregion
		
		#region Custom Class methods and properties
		public static implicit operator EzagLandProxyStub(EzagLand entity)
		{
			return new EzagLandProxyStub(entity);
		}		
		#endregion

	}


	[Serializable]
	[ToolboxItem(false)]
	[DebuggerDisplay("Count = {Count}")]
	[CollectionDataContract, XmlType("EzagLandCollection")]
	public class EzagLandCollection : esEzagLandCollection, IEnumerable<EzagLand>
	{
		#region Constructors

		public EzagLandCollection() : base() {}

		public EzagLandCollection(ZalroRix.Shared.Core.KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
		}
		
		public EzagLandCollection(ZalroRix.Shared.Core.KindOfDB kindOfDB,  DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
		}
		#endregion

		#region LoadAll
		
		public override bool LoadAll()
		{			
			return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
		}
		#endregion

		#region IEnumerable<> Members

		/// <summary>
		/// Count is read once before the loop, so entities added during enumeration are not
		/// yielded.
		/// </summary>
		IEnumerator<EzagLand> IEnumerable<EzagLand>.GetEnumerator()
		{
			int length = this.Count;
			
			for(int i = 0; i < length; i++)
			{
				yield return this[i];
			}
		}

		#endregion


		#region LINQ extension methods		
		/// <summary>
		/// Searches only the entities already loaded in memory. Returns null when none match, and
		/// SingleOrDefault throws InvalidOperationException if two loaded entities share the key.
		/// </summary>
		public EzagLand FindByPrimaryKey(int ezagLandId)
		{
			return this.SingleOrDefault(e => e.EzagLandId == ezagLandId);
		}
		
		#endregion

		#region Custom Class methods and properties
		public static implicit operator EzagLandCollectionProxyStub(EzagLandCollection coll)
		{
            return new EzagLandCollectionProxyStub(coll);
		}

		[DataContract, KnownType(typeof(EzagLand))]
		public class EzagLandCollectionWCFPacket : EntitySpaces.Core.esCollectionWCFPacket<EzagLandCollection>
		{
			public static implicit operator EzagLandCollection(EzagLandCollectionWCFPacket packet)
			{
				return packet.Collection;
			}
			
			public static implicit operator EzagLandCollectionWCFPacket(EzagLandCollection collection)
			{
				return new EzagLandCollectionWCFPacket(){ Collection = collection };
			}
		}
		#endregion
		
		
	}



	[Serializable]
	[DebuggerDisplay("Query = {Parse()}")]
	public class EzagLandQuery : esEzagLandQuery
	{
		public EzagLandQuery() : base() {}	

		public EzagLandQuery(ZalroRix.Shared.Core.KindOfDB kindOfDB)
		{
			// Queries keep their connection on es2 rather than es, so the connection string is
			// applied there.
			DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, DbOpenMode.ReadOnly);
		}
		
		public EzagLandQuery(ZalroRix.Shared.Core.KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
		}

		public EzagLandQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}
		#region LoadAll

		override public bool Load()
		{			
			return DalDBManager.LoadWithRetry(this, base.Load);
		}
		#endregion
		
		#region Private Methods
		protected override string GetQueryName()
		{
			return "EzagLandQuery";
		}
		
		#endregion
				
		#region Operators
		
		public static explicit operator string(EzagLandQuery query)
		{
			return (string)esDynamicQuerySerializable.SerializeHelper.ToXml(query);
		}
		
		public static explicit operator EzagLandQuery(string query)
		{
			return (EzagLandQuery)esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(EzagLandQuery));
		}
		#endregion
	}
}
