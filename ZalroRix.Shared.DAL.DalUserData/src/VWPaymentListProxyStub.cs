/*
 * Wraps a VWPaymentList entity so it can travel through XML or binary serialization, exposing its
 * six columns as nullable properties whose getters can hide values. The single-row stub keeps the
 * entity in two fields that must point to the same object. Row state and column filtering read
 * theEntity, while every accessor goes through Entity, which creates an empty entity when none is
 * set. Row state crosses the wire as a string and is re-applied on arrival. The collection stub
 * picks rows by their row state, adds the deleted entities, and GetCollection rebuilds and caches
 * a VWPaymentListCollection from the stubs.
 */
#region Using Directives

using System;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;

#endregion

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[XmlType("VWPaymentListProxyStub")]
	public class VWPaymentListProxyStub
	{
		/// <summary>
		/// Serializers ignore this field; the Entity property fills it lazily when it is null.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		public VWPaymentList entity;
		
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		protected esEntity theEntity;
		
		/// <summary>
		/// When true, each column getter returns null unless that column is listed in the entity's
		/// ModifiedColumns, so only changed columns carry values.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		protected bool dirtyColumnsOnly = false;
		
		/// <summary>
		/// XmlSerializer needs a parameterless constructor. Starting with a fresh entity gives the
		/// deserialized property setters an object to write into.
		/// </summary>
		public VWPaymentListProxyStub()
		{
			this.theEntity = entity = new VWPaymentList();
		}

		public VWPaymentListProxyStub(VWPaymentList obj)
		{
			this.theEntity = entity = obj;
		}
		
		public VWPaymentListProxyStub(VWPaymentList obj, bool dirtyColumnsOnly)
		{
			this.theEntity = entity = obj;			
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}

		/// <summary>
		/// Goes through Entity, so a stub whose entity is null converts to a new empty entity; a
		/// null stub throws NullReferenceException.
		/// </summary>
		public static implicit operator VWPaymentList(VWPaymentListProxyStub entity)
		{
			return entity.Entity;
		}
		
		#region IProxyStub Members
		public Type GetEntityType()
		{
			return typeof(VWPaymentList);
		}
		#endregion
		///<summary>
		/// Maps to VWPaymentList.PaymentListId
		/// </summary>
		public Guid? PaymentListId
		{
			get
			{
				// Every column getter follows this pattern and setters never filter. For example,
				// with dirtyColumnsOnly set and ModifiedColumns holding only Name, this returns
				// null even when a key is stored; without dirtyColumnsOnly, a deleted entity
				// returns null for every column.
				return this.IncludeColumn(VWPaymentListMetadata.ColumnNames.PaymentListId) ? Entity.PaymentListId : null;
			}
			set { Entity.PaymentListId = value; }				
		}
		///<summary>
		/// Maps to VWPaymentList.Name
		/// </summary>
		public String Name
		{
			get
			{
				return this.IncludeColumn(VWPaymentListMetadata.ColumnNames.Name) ? Entity.Name : null;
			}
			set { Entity.Name = value; }				
		}
		///<summary>
		/// Maps to VWPaymentList.Description
		/// </summary>
		public String Description
		{
			get
			{
				return this.IncludeColumn(VWPaymentListMetadata.ColumnNames.Description) ? Entity.Description : null;
			}
			set { Entity.Description = value; }				
		}
		///<summary>
		/// Maps to VWPaymentList.Count
		/// </summary>
		public Int32? Count
		{
			get
			{
				return this.IncludeColumn(VWPaymentListMetadata.ColumnNames.Count) ? Entity.Count : null;
			}
			set { Entity.Count = value; }				
		}
		///<summary>
		/// Maps to VWPaymentList.Amount
		/// </summary>
		public Decimal? Amount
		{
			get
			{
				return this.IncludeColumn(VWPaymentListMetadata.ColumnNames.Amount) ? Entity.Amount : null;
			}
			set { Entity.Amount = value; }				
		}
		///<summary>
		/// Maps to VWPaymentList.MandatorId
		/// </summary>
		public Int32? MandatorId
		{
			get
			{
				return this.IncludeColumn(VWPaymentListMetadata.ColumnNames.MandatorId) ? Entity.MandatorId : null;
			}
			set { Entity.MandatorId = value; }				
		}

		/// <summary>
		/// Carries the row state as its enum name, such as "Modified"; assigning it on
		/// deserialization rewrites the entity's state as TheRowState describes.
		/// </summary>
		public string esRowState { get { return this.TheRowState; } set { this.TheRowState = value; } }
		
		/// <summary>
		/// The setter appends to the entity's existing list instead of replacing it.
		/// </summary>
		private List<String> ModifiedColumns
		{
			get { return this.Entity.es.ModifiedColumns; }
			set { this.Entity.es.ModifiedColumns.AddRange(value); }
		}
																		
		/// <summary>
		/// XmlSerializer cannot handle a Dictionary, so this view is excluded and _x_ExtraColumns
		/// carries the same pairs as an array.
		/// </summary>
		[XmlIgnore]
		public Dictionary<string, object> esExtraColumns
		{
			get { return this.Entity.GetExtraColumns(); }
			set { this.Entity.SetExtraColumns(value); }
		}
		
		///<summary>
		/// Used internally by the framework.
		///</summary>
		[XmlArray("_x_ExtraColumns")]
		[XmlArrayItem("_x_ExtraColumns", Type=typeof(DictionaryEntry))]
		public DictionaryEntry[] _x_ExtraColumns
		{
			get
			{
				Dictionary<string, object> myDictionary = Entity.GetExtraColumns();

				// The array is sized to the dictionary count and filled in the dictionary's
				// enumeration order.
				DictionaryEntry[] _x_extraColumns = new DictionaryEntry[myDictionary.Count];
				
				int i = 0;
				DictionaryEntry d;
				
				foreach(var kp in myDictionary)
				{
					d = new DictionaryEntry();
					d.Key = kp.Key;
					d.Value = kp.Value;
					_x_extraColumns[i] = d;
					i += 1;
				}
				
				return _x_extraColumns;
			}

			set
			{
				Dictionary<string, object> myDictionary = new Dictionary<string,object>();			  

				// A null array throws, a non-string key fails the cast, and a repeated key makes
				// Dictionary.Add throw ArgumentException.
				for(int i = 0; i < value.Length; i++)
				  myDictionary.Add((string)value[i].Key, value[i].Value);

				Entity.SetExtraColumns(myDictionary);
			}
		}
		
		///<summary>
		/// Used internally by the framework.
		///</summary>
		[XmlIgnore]
		public VWPaymentList Entity
		{
			get
			{
				// Recreating the entity here also resets theEntity, keeping both fields on the
				// same object.
				if(this.entity == null)
				{
					this.theEntity = entity = new VWPaymentList();					
				}
				return entity;
			}

			set
			{										
				// Both fields are replaced, so row state and column filtering use the new entity.
				this.theEntity = this.entity = value;
			}
		}
		
		#region RowState Handling
		/// <summary>
		/// The getter returns the enum name of the entity's row state.
		/// </summary>
		protected string TheRowState
		{
			get
			{
				return this.theEntity.es.RowState.ToString();				
			}			
			
			set
			{
				switch(value)
				{
					// Each recognised state first calls AcceptChanges to clear pending changes and
					// then re-applies the state. "Deleted" goes through MarkAsDeleted; any other
					// string leaves the entity untouched.
					case "Unchanged":		this.theEntity.AcceptChanges();
											break;
																	
					case "Added":			this.theEntity.AcceptChanges();
											this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;
											break;
					
					case "Modified":		this.theEntity.AcceptChanges();
											this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
											break;

					case "Deleted":			this.theEntity.AcceptChanges();
											this.theEntity.MarkAsDeleted();
											break;

					default:
											break;
				}
			}			
		}
		
		/// <summary>
		/// Decides whether a column getter exposes its value; it reads theEntity rather than
		/// Entity.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool success = false;
			
			if(this.dirtyColumnsOnly)
			{
				// In this mode a deleted entity still exposes its modified columns.
				success = 
				(
				  this.theEntity.es.ModifiedColumns != null && 
				  this.theEntity.es.ModifiedColumns.Contains(columnName)
				);
			}
			else
			{
				success = !this.theEntity.es.IsDeleted;
			}

			return success;
		}
		
		#endregion
	}
	
	/// <summary>
	/// Serializable carrier for a whole VWPaymentList collection, holding one stub per selected
	/// row.
	/// </summary>
	[Serializable]
	[XmlType("VWPaymentListCollectionProxyStub")]
	public class VWPaymentListCollectionProxyStub
	{
		[NonSerialized]
		[XmlIgnore]
		private VWPaymentListCollection _coll;

		/// <summary>
		/// This public list is what gets serialized; the cached collection is excluded.
		/// </summary>
		public List<VWPaymentListProxyStub> Collection = new List<VWPaymentListProxyStub>();
		
		/// <summary>
		/// Do not use. Serializer looks at this but does not use it.
		/// </summary>
		protected VWPaymentListCollectionProxyStub()
		{
		}

		public VWPaymentListCollectionProxyStub(esEntityCollection<VWPaymentList> coll) : this(coll, false, false)
		{
		}
		
		public VWPaymentListCollectionProxyStub(esEntityCollection<VWPaymentList> coll, bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false)
		{
		}

		public static implicit operator VWPaymentListCollection(VWPaymentListCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}
		
		#region IProxyStubCollection Members
		public Type GetEntityType()
		{
			return typeof(VWPaymentList);
		}
		#endregion
		
		/// <summary>
		/// Added and Modified rows are always kept, and Unchanged rows only when dirtyRowsOnly is
		/// false; other states fall through. For example, three unchanged rows, one modified row
		/// and one deleted entity with dirtyRowsOnly set give two stubs.
		/// </summary>
		public VWPaymentListCollectionProxyStub(esEntityCollection<VWPaymentList> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly) 
		{
			foreach(VWPaymentList entity in coll)
			{
				switch(entity.RowState)
				{
					case esDataRowState.Added:
					case esDataRowState.Modified:
				
						Collection.Add(new VWPaymentListProxyStub(entity, dirtyColumnsOnly));
						break;
						
					case esDataRowState.Unchanged:
								if(!dirtyRowsOnly)
								Collection.Add(new VWPaymentListProxyStub(entity, dirtyColumnsOnly));
			
							   break;

					default:
							   break;
				}
			}

			// Deleted entities are added whatever dirtyRowsOnly says, so deletions are never
			// dropped.
			if(coll.es.DeletedEntities != null)
			foreach(VWPaymentList entity in coll.es.DeletedEntities)
			{
				Collection.Add(new VWPaymentListProxyStub(entity, dirtyColumnsOnly));								
			}
		}
		
		/// <summary>
		/// The first call builds the collection; later calls return that cached object, so stubs
		/// added to Collection afterwards are not attached.
		/// </summary>
		public VWPaymentListCollection GetCollection()
		{
			if(this._coll == null)
			{
				this._coll = new VWPaymentListCollection();
				
				foreach(VWPaymentListProxyStub proxyStub in this.Collection)
				{													
					this._coll.AttachEntity(proxyStub.Entity);
				}
			}
			
			return this._coll;
		}
	}
}
