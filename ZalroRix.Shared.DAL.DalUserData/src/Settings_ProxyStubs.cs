using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Serializable Entity Proxy Stub. 
	/// Indended to be used with WebServices where 
	/// only dirty columns are serialized to minimize bandwidth.
	/// </summary>
	[Serializable]
	[XmlType("SettingsProxyStub")]
	public class SettingsProxyStub
	{
		/// <summary>
		/// Both fields point at the same entity. TheRowState and IncludeColumn read theEntity,
		/// while the properties read Entity.
		/// </summary>
		public SettingsProxyStub()
		{
			theEntity = this.entity = new Settings();
		}

		public SettingsProxyStub(Settings obj)
		{
			theEntity = this.entity = obj;
		}

		public SettingsProxyStub(Settings obj, bool dirtyColumnsOnly)
		{
			theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		
		[NonSerialized]															
		[XmlIgnore]															
		[CLSCompliant(false)]
		public Settings entity = null;

		[NonSerialized]															
		[XmlIgnore]															
		[CLSCompliant(false)]
		protected esEntity theEntity;
		[NonSerialized]
		[XmlIgnore]
		protected bool dirtyColumnsOnly;

		public static implicit operator Settings(SettingsProxyStub entity)
		{
			return entity.Entity;
		}

		public Type GetEntityType()
		{
			return typeof(Settings);
		}

		/// <summary>
		/// A deleted row reports its original id, because only the key is needed to identify it for
		/// removal.
		/// </summary>
		public System.Guid? SettingsId
		{
			get
			{
				if (this.Entity.es.IsDeleted)
					return (System.Guid?)Entity.GetOriginalColumnValue(SettingsMetadata.ColumnNames.SettingsId);
				else
					return Entity.SettingsId;
			}
			set	{ Entity.SettingsId = value;	}
		}
		public System.String Section
		{
			get	
			{
				// When the column is excluded the getter returns null, so the XML serializer omits
				// it instead of sending an empty value.
				if (IncludeColumn(SettingsMetadata.ColumnNames.Section))
					return Entity.Section; 
				else
					return null;
			}

			set	{ Entity.Section = value;	}
		}
		public System.String Key
		{
			get	
			{
				if (IncludeColumn(SettingsMetadata.ColumnNames.Key))
					return Entity.Key; 
				else
					return null;
			}

			set	{ Entity.Key = value;	}
		}
		public System.String Value
		{
			get	
			{
				if (IncludeColumn(SettingsMetadata.ColumnNames.Value))
					return Entity.Value; 
				else
					return null;
			}

			set	{ Entity.Value = value;	}
		}
		public System.Int32? MandatorId
		{
			get	
			{
				if(IncludeColumn(SettingsMetadata.ColumnNames.MandatorId))
					return Entity.MandatorId; 
				else
					return null;
			}

			set	{ Entity.MandatorId = value;	}
		}


		#region  Our Custom Stuff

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

		public List<string> ModifiedColumns
		{
			get { return this.Entity.es.ModifiedColumns; }
			// The setter appends to the existing list rather than replacing it.
			set { this.Entity.es.ModifiedColumns.AddRange(value); }
		}

		[XmlIgnore]
		public Dictionary<string, object> esExtraColumns
		{
			get
			{
				return this.Entity.GetExtraColumns();
			}
			set
			{
				this.Entity.SetExtraColumns(value);
			}
		}

		/// <summary>
		/// Extra columns go over XML as key/value pairs, because a Dictionary cannot be
		/// XML-serialized. On read-back each value is stored as it was read. A duplicate key throws.
		/// </summary>
		[XmlArray("_x_ExtraColumns")]
		[XmlArrayItem("_x_ExtraColumns", Type = typeof(DictionaryEntry))]
		public DictionaryEntry[] _x_ExtraColumns
		{
			get
			{
				Dictionary<string, object> extraColumns = this.Entity.GetExtraColumns();
				DictionaryEntry[] columns = new DictionaryEntry[extraColumns.Count];

				int i = 0;
				DictionaryEntry d;
				foreach (KeyValuePair<string, object> pair in extraColumns)
				{
					d = new DictionaryEntry();
					d.Key = pair.Key;
					d.Value = pair.Value;
					columns[i] = d;
					i++;
				}
				return columns;
			}
			set
			{
				Dictionary<string, object> extraColumns = new Dictionary<string, object>();

				for (int i = 0; i < value.Length; i++)
				{
					extraColumns.Add((string)value[i].Key, value[i].Value);
				}

				this.Entity.SetExtraColumns(extraColumns);

			}

		}

		[XmlIgnore]															
		public Settings Entity
		{
			// Created on demand so that a stub made by the XML serializer has an entity before its
			// properties are set. The setter updates theEntity too.
			get { if (this.entity == null)
				{
					this.theEntity = this.entity = new Settings();
				}
				return this.entity; }
			set	{ this.theEntity = this.entity = value; }
		}

		protected string TheRowState
		{
			get { return this.theEntity.es.RowState.ToString(); }
			// AcceptChanges runs first so the state is set on a clean row. For example, "Modified"
			// makes the row look changed and keeps the changed-column list the setters made. An
			// unknown state string leaves the row as it is.
			set {
				switch (value)
				{
					case "Unchanged":
						this.theEntity.AcceptChanges();
						break;
					
					case "Added":
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;
						break;

					case "Modified":
						List<string> modified = new List<string>(this.theEntity.es.ModifiedColumns);
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
						this.theEntity.es.ModifiedColumns.AddRange(modified);
						break;

					case "Deleted":
						this.theEntity.AcceptChanges();
						this.theEntity.MarkAsDeleted();
						break;
				}
			}
		}

		/// <summary>
		/// We want properties with NULL values to be included in the XmlSerialization
		/// But only if the column was explicitly set to NULL
		/// </summary>
		/// <returns></returns>
		protected bool IncludeColumn(string columnName)
		{
			// With dirtyColumnsOnly, only the listed modified columns are included, so a column
			// explicitly set to null is still sent. Otherwise every column is included unless the
			// row is deleted.
			bool includeProp = false;

			if (this.dirtyColumnsOnly) // isDirty | isDelete
			{
				if(this.theEntity.es.ModifiedColumns != null && this.theEntity.es.ModifiedColumns.Contains(columnName))
					includeProp = true;
			}
			else 
			{
				if(!this.theEntity.es.IsDeleted)
					includeProp = true;
			}

			return includeProp;
		}

		#endregion		
	}

	[Serializable]														
	[XmlType("SettingsCollectionProxyStub")]
	public class SettingsCollectionProxyStub
	{
		public List<SettingsProxyStub> Collection = new List<SettingsProxyStub>();

		[NonSerialized]														
		[XmlIgnore]															
		private SettingsCollection _coll = null;

		protected SettingsCollectionProxyStub()
		{		
		}

		/// <summary>
		/// Default is include all and only dirty rows.
		/// </summary>
		/// <param name="coll"></param>
		public SettingsCollectionProxyStub(esEntityCollection<Settings> coll)
			: this(coll, false, false)
		{
		}

		/// <summary>
		/// Defaults include all the dirty columns, only.
		/// </summary>
		/// <param name="coll"></param>
		public SettingsCollectionProxyStub(esEntityCollection<Settings> coll, bool dirtyRowsOnly)
			: this(coll, dirtyRowsOnly, false)
		{
		}

		public static implicit operator SettingsCollection(SettingsCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}

		public Type GetEntityType()
		{
			return typeof(Settings);
		}

		/// <summary>
		/// Unchanged rows are included only when dirtyRowsOnly is false. Added and modified rows
		/// are always included. Other states are skipped in this loop. Deleted rows are added
		/// afterwards from DeletedEntities, because they are no longer enumerated with the
		/// collection.
		/// </summary>
		public SettingsCollectionProxyStub(esEntityCollection<Settings> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach (Settings entity in coll)
			{
				esDataRowState state = entity.RowState;

				switch (state)
				{
					case esDataRowState.Unchanged:
						if (!dirtyRowsOnly)
						{
							this.Collection.Add(new SettingsProxyStub(entity, dirtyColumnsOnly));
						}
						break;
					case esDataRowState.Added:
					case esDataRowState.Modified:
						this.Collection.Add(new SettingsProxyStub(entity, dirtyColumnsOnly));
						break;
					default:
						break;
				}
			}

			// Need the deleted's
			if (coll.es.DeletedEntities != null)
			{
				foreach (Settings entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new SettingsProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}

		/// <summary>
		/// Built once and cached. Stubs added to Collection after the first call are not attached.
		/// </summary>
		public SettingsCollection GetCollection()
		{
			if (this._coll == null)
			{
				this._coll = new SettingsCollection();

				foreach (SettingsProxyStub entityStub in this.Collection)
				{
					this._coll.AttachEntity(entityStub.Entity);
				}
			}

			return this._coll;
		}
	}

}
