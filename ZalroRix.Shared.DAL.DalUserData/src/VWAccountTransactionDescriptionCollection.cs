/*
 * Provides the EntitySpaces collection, query and serialization proxy classes for the
 * VWAccountTransactionDescription view, which has five columns. The collection lazily creates one
 * query, wires it so loaded rows come back to the collection, and routes Save through
 * DalDBManager's retry helper. The proxy stubs wrap entities and collections for serialization.
 * They filter rows by row state and, optionally, columns by whether they were modified.
 * GetCollection then rebuilds a collection from the stubs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{	
	/// <summary>
	/// Abstract base for the concrete collection; Meta supplies the shared metadata that drives
	/// column mapping.
	/// </summary>
	[Serializable]
	abstract public class esVWAccountTransactionDescriptionCollection : esEntityCollection<VWAccountTransactionDescription>
	{
		override protected IMetadata Meta
		{
			get
			{
				return VWAccountTransactionDescriptionMetadata.Meta();
			}
		}

		protected override string GetCollectionName()
		{
			return "VWAccountTransactionDescriptionCollection";
		}

		#region Query Logic
		/// <summary>
		/// Creates and initializes the query on first use and then returns the same instance, which
		/// is also the one behind the Query property.
		/// </summary>
		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new VWAccountTransactionDescriptionQuery();
				this.InitQuery(query);
			}

			return this.query;
		}

		/// <summary>
		/// OnLoadDelegate routes loaded rows into this collection; the collection's connection is
		/// copied only when the query has none, so a query already bound to a connection keeps it.
		/// </summary>
		protected void InitQuery(VWAccountTransactionDescriptionQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			if (!query.es2.HasConnection)
				query.es2.Connection = ((IEntityCollection)this).Connection;
		}		
	
		/// <summary>
		/// Casts to VWAccountTransactionDescriptionQuery, so a query of any other type throws
		/// InvalidCastException.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((VWAccountTransactionDescriptionQuery)query);
		}
		#endregion
		
		[BrowsableAttribute( false )]
		public VWAccountTransactionDescriptionQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new VWAccountTransactionDescriptionQuery();
					this.InitQuery(query);
				}
	
				return this.query;
			}
		}
		
		/// <summary>
		/// Replaces the stored query, so the Query property returns the passed-in query from then
		/// on; the result is whatever that query's Load returns.
		/// </summary>
		public bool Load(VWAccountTransactionDescriptionQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
	    	
		#region Save with RetryOperation
		/// <summary>
		/// Public field that also acts as a reentrancy guard for Save.
		/// </summary>
		public bool RetryOperations = true;
			
		/// <summary>
		/// With the flag true, Save clears it and hands the collection to SaveCollectionWithRetry,
		/// so any Save call made while that runs goes straight to base.Save instead of starting
		/// another retry. The finally block restores the flag even when saving throws; a caller
		/// that sets the flag false always gets a plain base.Save.
		/// </summary>
		public override void Save()
		{
			if( RetryOperations == true)
			{
				RetryOperations = false;
				try
				{
					DalDBManager.SaveCollectionWithRetry(this);
				}
				finally
				{
					RetryOperations = true;
				}
			}
			else
			{
				base.Save();
			}
		}
		#endregion
		
		private VWAccountTransactionDescriptionQuery query = null;
	}



	/// <summary>
	/// Each column property returns a new esQueryItem on every access, carrying the column name and
	/// its type.
	/// </summary>
	[Serializable]
	abstract public class esVWAccountTransactionDescriptionQuery : esDynamicQuery
	{
		override protected IMetadata Meta
		{
			get
			{
				return VWAccountTransactionDescriptionMetadata.Meta();
			}
		}
		
		
		
	
		public esQueryItem AccountTransactionId
		{
			get
			{
				return new esQueryItem(this, "AccountTransactionId", esSystemType.Guid);
			}
		} 
		
		public esQueryItem SplitCount
		{
			get
			{
				return new esQueryItem(this, "SplitCount", esSystemType.Int32);
			}
		} 
		
		public esQueryItem Category
		{
			get
			{
				return new esQueryItem(this, "Category", esSystemType.String);
			}
		} 
		
		public esQueryItem CostCenter
		{
			get
			{
				return new esQueryItem(this, "CostCenter", esSystemType.String);
			}
		} 
		
		public esQueryItem Comment
		{
			get
			{
				return new esQueryItem(this, "Comment", esSystemType.String);
			}
		} 
		
	}



	/// <summary>
	/// Serializable wrapper around one entity; entity and theEntity always point to the same object
	/// and are excluded from serialization.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType("VWAccountTransactionDescriptionProxyStub")]
	public class VWAccountTransactionDescriptionProxyStub
	{	
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		[CLSCompliant(false)]
		public VWAccountTransactionDescription entity;

		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		[CLSCompliant(false)]
		protected esEntity theEntity;

		/// <summary>
		/// When true, column getters return null for every column not listed in ModifiedColumns.
		/// </summary>
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		protected bool dirtyColumnsOnly = false;

		public VWAccountTransactionDescriptionProxyStub()
		{
			this.theEntity = this.entity = new VWAccountTransactionDescription();
		}

		/// <summary>
		/// Wraps the given object without copying it, so changes made through the stub reach the
		/// original entity.
		/// </summary>
		public VWAccountTransactionDescriptionProxyStub(VWAccountTransactionDescription obj)
		{
			this.theEntity = this.entity = obj;
		}

		public VWAccountTransactionDescriptionProxyStub(VWAccountTransactionDescription obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}

		/// <summary>
		/// Extracts the entity from the proxy stub.
		/// </summary>
		/// <param name="entity"></param>
		/// <returns></returns>
		static public implicit operator VWAccountTransactionDescription(VWAccountTransactionDescriptionProxyStub entity)
		{
			// Goes through Entity, so a stub whose entity is null yields a fresh empty entity
			// instead of null.
			return entity.Entity;
		}

		/// <summary>
		/// Gets the underlying entities type.
		/// </summary>
		/// <returns></returns>
		public Type GetEntityType()
		{
			return typeof(VWAccountTransactionDescription);
		}
				
	    /// <summary>
	    /// The getters return null when IncludeColumn excludes the column, so null means either an
	    /// excluded column or a database null; the setters always write through.
	    /// </summary>
	    public System.Nullable<System.Guid> AccountTransactionId
		{
			get
			{
				if (this.IncludeColumn("AccountTransactionId"))
					return Entity.AccountTransactionId;
				else
					return null;
			}

			set
			{
				Entity.AccountTransactionId = value;
			}
		}

	    public System.Nullable<System.Int32> SplitCount
		{
			get
			{
				if (this.IncludeColumn("SplitCount"))
					return Entity.SplitCount;
				else
					return null;
			}

			set
			{
				Entity.SplitCount = value;
			}
		}

	    public System.String Category
		{
			get
			{
				if (this.IncludeColumn("Category"))
					return Entity.Category;
				else
					return null;
			}

			set
			{
				Entity.Category = value;
			}
		}

	    public System.String CostCenter
		{
			get
			{
				if (this.IncludeColumn("CostCenter"))
					return Entity.CostCenter;
				else
					return null;
			}

			set
			{
				Entity.CostCenter = value;
			}
		}

	    public System.String Comment
		{
			get
			{
				if (this.IncludeColumn("Comment"))
					return Entity.Comment;
				else
					return null;
			}

			set
			{
				Entity.Comment = value;
			}
		}
		
		/// <summary>
		/// Exposes the row state as text so it survives serialization; see TheRowState for how text
		/// is mapped back.
		/// </summary>
		public string esRowState
		{
			get
			{
				return this.TheRowState;
			}
			set
			{
				this.TheRowState = value;
			}
		}
		
		private System.Collections.Generic.List<string> ModifiedColumns
		{
			get
			{
				return Entity.es.ModifiedColumns;
			}
			set
			{
				// Appends to the entity's list instead of replacing it.
				Entity.es.ModifiedColumns.AddRange(value);
			}
		}

		/// <summary>
		/// Extra columns of the underlying entity
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public Dictionary<string, object> esExtraColumns
		{
			get
			{
				return Entity.GetExtraColumns();
			}
			set
			{
				Entity.SetExtraColumns(value);
			}
		}																
				
		/// <summary>
		/// Flattens the extra-columns dictionary into DictionaryEntry items, because XmlSerializer
		/// cannot serialize a Dictionary; two extra columns give an array of length two, in
		/// enumeration order.
		/// </summary>
		[System.Xml.Serialization.XmlArray("_x_ExtraColumns")]
		[System.Xml.Serialization.XmlArrayItem("_x_ExtraColumns", Type = typeof(System.Collections.DictionaryEntry))]
		public System.Collections.DictionaryEntry[] _x_ExtraColumns
		{
			get
			{
				System.Collections.Generic.Dictionary<string, object> extra = Entity.GetExtraColumns();
				System.Collections.DictionaryEntry[] result = new System.Collections.DictionaryEntry[extra.Count];

				int index = 0;
				foreach (System.Collections.Generic.KeyValuePair<string, object> pair in extra)
				{
					System.Collections.DictionaryEntry entry = new System.Collections.DictionaryEntry();
					entry.Key = pair.Key;
					entry.Value = pair.Value;
					result[index] = entry;
					index++;
				}

				return result;
			}
			set
			{
				System.Collections.Generic.Dictionary<string, object> extra = 
						new System.Collections.Generic.Dictionary<string, object>();
						
				// Each value is stored as it was read, and a repeated key makes Add throw.
				for(int i = 0; i < value.Length; i++)
				{
					extra.Add((string)value[i].Key, value[i].Value);
				}
																  
				Entity.SetExtraColumns(extra);
			}
		}											

		/// <summary>
		/// Underlying entity
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public VWAccountTransactionDescription Entity
		{
			get
			{
				if (null == entity)
					this.theEntity = this.entity = new VWAccountTransactionDescription();

				return entity;
			}

			set
			{
				theEntity = entity = value;
			}
		}
		
		/// <summary>
		/// The setter first calls AcceptChanges and then reapplies the requested state; for example
		/// "Modified" leaves the entity Modified with its earlier changes accepted, and any
		/// unrecognized string changes nothing.
		/// </summary>
		protected string TheRowState
		{
			get
			{
				return theEntity.es.RowState.ToString();
			}
		
			set
			{
				switch(value)
				{
					case "Unchanged":
						theEntity.AcceptChanges();
						break;
					case "Added":
						theEntity.AcceptChanges();
						theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;
						break;
					case "Modified":
						theEntity.AcceptChanges();
						theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
						break;
					case "Deleted":
						theEntity.AcceptChanges();
						theEntity.MarkAsDeleted();
						break;
					default:
						break;
				}
			}
		}
		
		/// <summary>
		/// In dirty-columns mode a column is included only if ModifiedColumns lists it. Otherwise
		/// every column is included unless the entity is deleted, in which case all getters return
		/// null.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool include = false;

			if (this.dirtyColumnsOnly)
			{
				if (theEntity.es.ModifiedColumns != null)
				{
					if (theEntity.es.ModifiedColumns.Contains(columnName))
					{
						include = true;
					}
				}
			}
			else
			{
				if (!theEntity.es.IsDeleted)
				{
					include = true;
				}
			}

			return include;
		}
	}


	/// <summary>
	/// Serializable wrapper that holds one proxy stub per selected entity of a collection.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType("VWAccountTransactionDescriptionCollectionProxyStub")]
	public class VWAccountTransactionDescriptionCollectionProxyStub
	{
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private VWAccountTransactionDescriptionCollection _coll;
		
		/// <summary>
		/// Public list so the serializer writes and reads it; GetCollection rebuilds the collection
		/// from it.
		/// </summary>
		public List<VWAccountTransactionDescriptionProxyStub> Collection = new List<VWAccountTransactionDescriptionProxyStub>();
		
		/// <summary>
		/// Protected parameterless constructor so the serializer can create an instance.
		/// </summary>
		protected VWAccountTransactionDescriptionCollectionProxyStub()
		{
		}

		public VWAccountTransactionDescriptionCollectionProxyStub(
			esEntityCollection<VWAccountTransactionDescription> coll)
			: this(coll, false, false)
		{
		}

		public VWAccountTransactionDescriptionCollectionProxyStub(
			esEntityCollection<VWAccountTransactionDescription> coll, 
			bool dirtyRowsOnly)
		: this(coll, dirtyRowsOnly, false)
		{
		}

		/// <summary>
		/// Gets the collection from the proxy stub
		/// </summary>
		/// <param name="proxyStubCollection"></param>
		/// <returns></returns>
		static public implicit operator VWAccountTransactionDescriptionCollection(
			VWAccountTransactionDescriptionCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}
		
		/// <summary>
		/// Gets the underlying entities type.
		/// </summary>
		/// <returns></returns>
		public Type GetEntityType()
		{
			return typeof(VWAccountTransactionDescription);
		}

		/// <summary>
		/// Unchanged rows are kept only when dirtyRowsOnly is false, Added and Modified rows are
		/// always kept, and other states are skipped in this pass. Deleted entities are then
		/// appended from DeletedEntities, so they come after all live rows.
		/// </summary>
		public VWAccountTransactionDescriptionCollectionProxyStub(esEntityCollection<VWAccountTransactionDescription> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach (VWAccountTransactionDescription entity in coll)
			{
				switch (entity.RowState)
				{
					case EntitySpaces.Interfaces.esDataRowState.Unchanged:
						if (!dirtyRowsOnly)
							this.Collection.Add(new VWAccountTransactionDescriptionProxyStub(entity, dirtyColumnsOnly));
						break;

					case EntitySpaces.Interfaces.esDataRowState.Added:
					case EntitySpaces.Interfaces.esDataRowState.Modified:
						this.Collection.Add(new VWAccountTransactionDescriptionProxyStub(entity, dirtyColumnsOnly));
						break;
				}
			}

			// For deleted entities, we don't care about the dirty columns only. We don't want
			// to create entities with only the keys loaded.
			if(null != coll.es.DeletedEntities)
			{
				foreach (VWAccountTransactionDescription entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new VWAccountTransactionDescriptionProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}

		/// <summary>
		/// Builds the collection once by attaching each stub's entity and caches it, so stubs added
		/// to Collection after the first call are not reflected.
		/// </summary>
		public VWAccountTransactionDescriptionCollection GetCollection()
		{
			if (null == _coll)
			{
				_coll = new VWAccountTransactionDescriptionCollection();
				foreach (VWAccountTransactionDescriptionProxyStub entity in this.Collection)
				{
					_coll.AttachEntity(entity.Entity);
				}
			}

			return _coll;
		}
	}
}
