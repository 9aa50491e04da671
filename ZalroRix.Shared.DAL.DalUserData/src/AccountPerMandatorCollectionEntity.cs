/*
 * Wraps AccountPerMandator entities in serializable stubs so that one row or a whole collection
 * can pass through XML serialization and be turned back into live entities. A collection stub
 * copies selected rows from an esEntityCollection into stub objects. Each stub forwards column
 * reads and writes to its wrapped entity, and it can hide columns that are not dirty or that
 * belong to a deleted row. Row state travels as a string through esRowState, and setting that
 * string replays the state on the entity; modified column names and extra columns travel alongside
 * it. On the receiving side, GetCollection or the implicit conversion attaches each stub's entity
 * to a new AccountPerMandatorCollection once and reuses that collection afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Xml;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;

namespace ZalroRix.Shared.DAL.DalUserData
{
	#region AccountPerMandatorProxyStub
	/// <summary>
	/// Keeps entity and theEntity pointing at the same object: every constructor and the Entity
	/// setter assign both together. The column properties read through the typed Entity, while row
	/// state and column filtering read theEntity.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType("AccountPerMandatorProxyStub")]
	public class AccountPerMandatorProxyStub
	{
		#region Constructors
		public AccountPerMandatorProxyStub()
		{
			this.theEntity = this.entity = new AccountPerMandator();
		}

		public AccountPerMandatorProxyStub(AccountPerMandator obj)
		{
			this.theEntity = this.entity = obj;
		}

		/// <summary>
		/// With dirtyColumnsOnly true, the nullable column getters return null for any column that
		/// is not in the entity's ModifiedColumns list; the key column is never filtered.
		/// </summary>
		public AccountPerMandatorProxyStub(AccountPerMandator obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		#endregion

		/// <summary>
		/// The conversion goes through Entity, so a stub whose entity was set to null yields a
		/// fresh empty AccountPerMandator rather than null.
		/// </summary>
		public static implicit operator AccountPerMandator(AccountPerMandatorProxyStub entity)
		{
			return entity.Entity;
		}

		public Type GetEntityType()
		{
			return typeof(AccountPerMandator);
		}

		/// <summary>
		/// The key ignores column filtering. For a deleted row it is read from the original column
		/// values through GetOriginalColumnValue, so a deleted stub still carries the key of the
		/// row it stands for.
		/// </summary>
		public Nullable<Guid> AccountPerMandatorId
		{
			 get
			 {
				if(this.Entity.es.IsDeleted)
				{
					return (Nullable<Guid>)this.Entity.GetOriginalColumnValue("AccountPerMandatorId");
				}
				else
				{
					return this.Entity.AccountPerMandatorId;
				}
			}
			set { this.Entity.AccountPerMandatorId = value; }
		}

		/// <summary>
		/// Like AccountId and Active, this returns null when IncludeColumn rejects the column. For
		/// example, a stub built with dirtyColumnsOnly true, whose entity changed only Active,
		/// yields null here but yields the real value from Active. The setters always write
		/// through.
		/// </summary>
		public Nullable<Int32> MandatorId
		{
			get
			{
				if(this.IncludeColumn("MandatorId"))
				{
					return this.Entity.MandatorId;
				}
				else
				{
					return null;
				}
			}
			set { this.Entity.MandatorId = value; }
		}

		public Nullable<Guid> AccountId
		{
			get
			{
				if(this.IncludeColumn("AccountId"))
				{
					return this.Entity.AccountId;
				}
				else
				{
					return null;
				}
			}
			set { this.Entity.AccountId = value; }
		}

		public Nullable<Boolean> Active
		{
			get
			{
				if(this.IncludeColumn("Active"))
				{
					return this.Entity.Active;
				}
				else
				{
					return null;
				}
			}
			set { this.Entity.Active = value; }
		}


		#region ModifiedColumns
		/// <summary>
		/// Reading gives the name of the entity's row state. Writing Unchanged, Added, Modified or
		/// Deleted resets the entity to that state; any other string is ignored.
		/// </summary>
		public string esRowState
		{
			 get
			 {
				return this.TheRowState;
			}
			set { this.TheRowState = value; }
		}

		#region ModifiedColumns
		/// <summary>
		/// The setter appends to the entity's existing list instead of replacing it, so names
		/// already present stay and a repeated name is added a second time.
		/// </summary>
		public List<string> ModifiedColumns
		{
			get { return this.Entity.es.ModifiedColumns; }
			set { this.Entity.es.ModifiedColumns.AddRange(value); }
		}
		#endregion
		#endregion


		#region Extra Columns
		/// <summary>
		/// Excluded from XML because XmlSerializer cannot serialize a Dictionary; the extra columns
		/// travel through _x_ExtraColumns instead.
		/// </summary>
		[XmlIgnore]
		public Dictionary<string, object> esExtraColumns
		{
			get { return this.Entity.GetExtraColumns(); }
			set { this.Entity.SetExtraColumns(value); }
		}

		[XmlArray("_x_ExtraColumns")]
		[XmlArrayItem("_x_ExtraColumns", typeof(DictionaryEntry))]
		public DictionaryEntry[] _x_ExtraColumns
		{
			// Copies each key/value pair, in the dictionary's enumeration order, into a
			// DictionaryEntry array sized to the dictionary; an empty dictionary gives an empty
			// array.
			get 
			{ 
				Dictionary<string, object> extraColumns = this.Entity.GetExtraColumns();
				DictionaryEntry[] myColumns = new DictionaryEntry[extraColumns.Count];

				int count = 0;
				foreach(KeyValuePair<string, object> pair in extraColumns)
				{
					DictionaryEntry de = new DictionaryEntry();
					de.Key = pair.Key;
					de.Value = pair.Value;
					myColumns[count] = de;
					++count;
				}
				
				return myColumns; 
			}
			
			// Every extra column value is stored as it was read; a duplicate key throws from
			// Dictionary.Add.
			set 
			{ 
				Dictionary<string, object> extraColumns = new Dictionary<string, object>();
				for (int i = 0; i < value.Length; i++)
				{
					extraColumns.Add((string) value[i].Key, value[i].Value);
				}

				this.Entity.SetExtraColumns(extraColumns); 
			}
		}
		#endregion


		#region Private Methods, Properties

		/// <summary>
		/// Creates an empty entity when none is set, so the column properties never dereference
		/// null; both backing fields are updated together.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public AccountPerMandator Entity
		{
			get
			{
				if(this.entity == null)
				{
					this.theEntity = this.entity = new AccountPerMandator();
				}
				return this.entity;
			}

			set{ this.theEntity = this.entity = value; }
		}

		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		[System.CLSCompliant(false)]
		public ZalroRix.Shared.DAL.DalUserData.AccountPerMandator entity;
		[System.Xml.Serialization.XmlIgnore]
		[NonSerialized]
		[System.CLSCompliant(false)]
		protected EntitySpaces.Core.esEntity theEntity;
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		protected bool dirtyColumnsOnly;
		/// <summary>
		/// Reads and writes go through theEntity directly, which is set only by the constructors or
		/// by Entity; the lazy creation in Entity does not apply here.
		/// </summary>
		protected string TheRowState
		{
			get
			{
				return this.theEntity.es.RowState.ToString();
			}

			set
			{
				switch (value)
				{
					// Each case first calls AcceptChanges to clear the current state, then applies
					// the target state.
					case "Unchanged":
						theEntity.AcceptChanges();
						break;
					case "Added":
						theEntity.AcceptChanges();
						theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;
						break;
					case "Modified":
						// The modified column names are copied before AcceptChanges and added back
						// after the state is set, so the row comes back as Modified with the same
						// column list.
						List<string> modified = new List<string>(theEntity.es.ModifiedColumns);
						theEntity.AcceptChanges();
						theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
						theEntity.es.ModifiedColumns.AddRange(modified);
						break;
					case "Deleted":
						theEntity.AcceptChanges();
						theEntity.MarkAsDeleted();
						break;
				}
			}
		}

		/// <summary>
		/// Decides visibility per column. With dirtyColumnsOnly, only names listed in
		/// ModifiedColumns pass, and a null list lets none pass. Otherwise every column passes
		/// unless the row is deleted, so in that mode a deleted row exposes only its key.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool include = false;

			if(this.dirtyColumnsOnly)
			{
				if(this.theEntity.es.ModifiedColumns != null && this.theEntity.es.ModifiedColumns.Contains(columnName))
				{
					include = true;
				}
			}
			else
			{
				if(!this.theEntity.es.IsDeleted)
				{
					include = true;
				}
			}

			return include;
		}
		#endregion
	}
	#endregion


	#region AccountPerMandatorCollectionProxyStub
	/// <summary>
	/// The public Collection list of stubs is what gets serialized; _coll is built only when
	/// GetCollection is called.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType("AccountPerMandatorCollectionProxyStub")]
	public class AccountPerMandatorCollectionProxyStub
	{
		protected AccountPerMandatorCollectionProxyStub()
		{
		}

		public AccountPerMandatorCollectionProxyStub(esEntityCollection<AccountPerMandator> coll)
			: this(coll, false, false)
		{
		}

		public AccountPerMandatorCollectionProxyStub(esEntityCollection<AccountPerMandator> coll, bool dirtyRowsOnly)
			: this(coll, dirtyRowsOnly, false)
		{
		}

		public static implicit operator AccountPerMandatorCollection(AccountPerMandatorCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}

		public Type GetEntityType()
		{
			return typeof(AccountPerMandator);
		}

		/// <summary>
		/// Added and Modified rows are always copied, and Unchanged rows are copied only when
		/// dirtyRowsOnly is false; rows in any other state are skipped in this pass. Deleted
		/// entities come from es.DeletedEntities and are appended afterwards. For example, 2 Added
		/// rows, 3 Unchanged rows and 1 deleted entity with dirtyRowsOnly true give 3 stubs.
		/// </summary>
		public AccountPerMandatorCollectionProxyStub(esEntityCollection<AccountPerMandator> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach(AccountPerMandator entity in coll)
			{
				switch (entity.RowState)
				{
					case esDataRowState.Added:
					case esDataRowState.Modified:
						this.Collection.Add(new AccountPerMandatorProxyStub(entity, dirtyColumnsOnly));
						break;
					case esDataRowState.Unchanged:
						if(!dirtyRowsOnly)
						{
							this.Collection.Add(new AccountPerMandatorProxyStub(entity, dirtyColumnsOnly));
						}
						break;
				}
			}

			if(coll.es.DeletedEntities != null)
			{
				foreach(AccountPerMandator entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new AccountPerMandatorProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}

		/// <summary>
		/// On the first call, builds the collection by attaching each stub's entity in list order,
		/// then caches it. Stubs added to Collection later do not appear in the cached collection.
		/// </summary>
		public AccountPerMandatorCollection GetCollection()
		{
			if(this._coll == null)
			{
				this._coll = new AccountPerMandatorCollection();
				foreach(AccountPerMandatorProxyStub proxyStub in this.Collection)
				{
					this._coll.AttachEntity(proxyStub.Entity);	
				}
			}
			return this._coll;
		}

		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private AccountPerMandatorCollection _coll;
		/// <summary>
		/// Starts empty, and the parameterless constructor leaves it empty.
		/// </summary>
		public System.Collections.Generic.List<AccountPerMandatorProxyStub> Collection = new System.Collections.Generic.List<AccountPerMandatorProxyStub>();
	}
	#endregion

}
