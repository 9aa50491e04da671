/*
 * Defines the abstract base for an EDocDocument row on EntitySpaces, with twelve nullable column
 * properties stored through the esEntity typed getters and setters. LoadByPrimaryKey picks dynamic
 * SQL or a stored procedure. The dynamic path builds an EDocDocumentQuery and calls Load, which
 * stores the query, wires it with InitQuery and runs it so results return through OnQueryLoaded.
 * SetProperty routes each value by its runtime type and sends strings through the nested esStrings
 * view, which parses text into the typed properties. Changing PackageId or NodeId drops the cached
 * related object for that key.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

using System.Collections.Generic;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;


namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[DataContract]
	public abstract class esEDocDocument : esEntity
	{
		/// <summary>
		/// These hold the related EDocNode and EDocPackage for the current foreign keys. The NodeId
		/// and PackageId setters reset them to null whenever the key value changes, so an object
		/// for an old key isn't kept.
		/// </summary>
		[CLSCompliant(false)]
		protected internal EDocNode _UpToEDocNodeByNodeId = null;
		[CLSCompliant(false)]
		protected internal EDocPackage _UpToEDocPackageByPackageId = null;

		/// <summary>
		/// str() builds the string view lazily. Because the field is excluded from binary
		/// serialization, the view is rebuilt on first use after deserialization.
		/// </summary>
		[NonSerialized]
		private esEDocDocument.esStrings esstrings;
		
		/// <summary>
		/// The query is excluded from data contract serialization, and the Query getter recreates
		/// it on demand.
		/// </summary>
		[IgnoreDataMember]
		private EDocDocumentQuery query;

		public esEDocDocument()
		{
		}
		
		public virtual bool LoadByPrimaryKey(System.Guid documentId)
		{
			// The access type comes from the entity's connection, and any value other than
			// DynamicSQL takes the stored-procedure path.
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
			{
			    return LoadByPrimaryKeyDynamic(documentId);
			}
			else
			{
				return LoadByPrimaryKeyStoredProcedure(documentId);
			}
		}

		/// <summary>
		/// This overload lets the caller choose the access type for a single load instead of taking
		/// it from the connection.
		/// </summary>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Guid documentId)
		{
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
			{
			    return LoadByPrimaryKeyDynamic(documentId);
			}
			else
			{
				return LoadByPrimaryKeyStoredProcedure(documentId);
			}
		}

		//==============================================
		// DYNAMIC SQL ONLY
		//==============================================

		private bool LoadByPrimaryKeyDynamic(System.Guid documentId)
		{
			// Load stores this query as the entity's own, so Query returns it afterwards.
			EDocDocumentQuery query = new EDocDocumentQuery();
			query.Where(query.DocumentId == documentId);
			return this.Load(query);
		}
		//==============================================
		// STORE PROCEDURE ONLY
		//==============================================
		
		private bool LoadByPrimaryKeyStoredProcedure(System.Guid documentId)
		{
			esParameters parms = new esParameters();
			// The key is passed by the parameter name "DocumentId" to the procedure named in
			// es.spLoadByPrimaryKey.
			parms.Add("DocumentId", documentId);			
			
			// Create the Command and call the SQL statement or call a Stored Procedure
			return base.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}

		#region Properties
		/// <summary>
		/// EmitDefaultValue = false leaves a null column out of data contract output; every column
		/// below uses the same setting.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.Guid> DocumentId
		{
			get
			{
				return base.GetSystemGuid("DocumentId");
			}
			set
			{
				// OnPropertyChanged fires only when SetSystemGuid returns true, and every other
				// column setter follows the same pattern.
				if (base.SetSystemGuid("DocumentId", value))
				{
					this.OnPropertyChanged("DocumentId");
				}
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.Guid> PackageId
		{
			get
			{
				return base.GetSystemGuid("PackageId");
			}
			set
			{
				if (base.SetSystemGuid("PackageId", value))
				{
					// The cached package is cleared before the notifications, so listeners for
					// UpToEDocPackageByPackageId see it already null; one notification goes out
					// for the relation and one for the key.
					this._UpToEDocPackageByPackageId = null;
					this.OnPropertyChanged("UpToEDocPackageByPackageId");
					this.OnPropertyChanged("PackageId");
				}
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.Guid> AccountId
		{
			get
			{
				return base.GetSystemGuid("AccountId");
			}
			set
			{
				if (base.SetSystemGuid("AccountId", value))
				{
					this.OnPropertyChanged("AccountId");
				}
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.Guid> NodeId
		{
			get
			{
				return base.GetSystemGuid("NodeId");
			}
			set
			{
				if (base.SetSystemGuid("NodeId", value))
				{
					// Same as PackageId: the cached node is cleared and both the relation and the
					// key are announced.
					this._UpToEDocNodeByNodeId = null;
					this.OnPropertyChanged("UpToEDocNodeByNodeId");
					this.OnPropertyChanged("NodeId");
				}
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<Int32> DocumentType
		{
			get
			{
				return base.GetSystemInt32("DocumentType");
			}
			set
			{
				if (base.SetSystemInt32("DocumentType", value))
				{
					this.OnPropertyChanged("DocumentType");
				}
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<bool> ReadState
		{
			get
			{
				return base.GetSystemBoolean("ReadState");
			}
			set
			{
				if (base.SetSystemBoolean("ReadState", value))
				{
					this.OnPropertyChanged("ReadState");
				}
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.DateTime> DateTimeCreation
		{
			get
			{
				return base.GetSystemDateTime("DateTimeCreation");
			}
			set
			{
				if (base.SetSystemDateTime("DateTimeCreation", value))
				{
					this.OnPropertyChanged("DateTimeCreation");
				}
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<Int32> Language
		{
			get
			{
				return base.GetSystemInt32("Language");
			}
			set
			{
				if (base.SetSystemInt32("Language", value))
				{
					this.OnPropertyChanged("Language");
				}
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<Int32> FileType
		{
			get
			{
				return base.GetSystemInt32("FileType");
			}
			set
			{
				if (base.SetSystemInt32("FileType", value))
				{
					this.OnPropertyChanged("FileType");
				}
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.DateTime> StartDate
		{
			get
			{
				return base.GetSystemDateTime("StartDate");
			}
			set
			{
				if (base.SetSystemDateTime("StartDate", value))
				{
					this.OnPropertyChanged("StartDate");
				}
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.DateTime> EndDate
		{
			get
			{
				return base.GetSystemDateTime("EndDate");
			}
			set
			{
				if (base.SetSystemDateTime("EndDate", value))
				{
					this.OnPropertyChanged("EndDate");
				}
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.DateTime> DueDate
		{
			get
			{
				return base.GetSystemDateTime("DueDate");
			}
			set
			{
				if (base.SetSystemDateTime("DueDate", value))
				{
					this.OnPropertyChanged("DueDate");
				}
			}
		}
		
		#endregion
		
		public override void SetProperties(IDictionary values)
		{
			// Each key must be a string or the foreach cast throws. Values are applied in the
			// dictionary's enumeration order, so an unknown name throws after the earlier values
			// are already set.
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		public override void SetProperty(string name, object value)
		{
			// A mapped property name goes to the typed setters, a name that is only a column goes
			// to SetColumn, and any other name throws.
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// Null takes this path too, and each string setter clears its column for null.
				if (value == null || value is System.String)
				{
					// Example: SetProperty("Language", "3") sets str().Language to "3", which
					// Convert.ToInt32 parses so that Language becomes 3. A mapped name missing
					// from this switch is ignored.
					switch (name)
					{
						case "DocumentId": this.str().DocumentId = (string)value; break;
						case "PackageId": this.str().PackageId = (string)value; break;
						case "AccountId": this.str().AccountId = (string)value; break;
						case "NodeId": this.str().NodeId = (string)value; break;
						case "DocumentType": this.str().DocumentType = (string)value; break;
						case "ReadState": this.str().ReadState = (string)value; break;
						case "DateTimeCreation": this.str().DateTimeCreation = (string)value; break;
						case "Language": this.str().Language = (string)value; break;
						case "FileType": this.str().FileType = (string)value; break;
						case "StartDate": this.str().StartDate = (string)value; break;
						case "EndDate": this.str().EndDate = (string)value; break;
						case "DueDate": this.str().DueDate = (string)value; break;
					}
				}
				else
				{
					// A boxed value must be exactly the column's type. SetProperty("Language", 3)
					// sets 3, but a long 3L fails the Int32 test and is ignored while
					// OnPropertyChanged still fires.
					switch (name)
					{
						case "DocumentId":
							
							if (value == null || value is System.Guid)
								this.DocumentId = (System.Nullable<System.Guid>)value;
							OnPropertyChanged("DocumentId");
							break;
						case "PackageId":
							
							if (value == null || value is System.Guid)
								this.PackageId = (System.Nullable<System.Guid>)value;
							OnPropertyChanged("PackageId");
							break;
						case "AccountId":
							
							if (value == null || value is System.Guid)
								this.AccountId = (System.Nullable<System.Guid>)value;
							OnPropertyChanged("AccountId");
							break;
						case "NodeId":
							
							if (value == null || value is System.Guid)
								this.NodeId = (System.Nullable<System.Guid>)value;
							OnPropertyChanged("NodeId");
							break;
						case "DocumentType":
							
							if (value == null || value is System.Int32)
								this.DocumentType = (System.Nullable<Int32>)value;
							OnPropertyChanged("DocumentType");
							break;
						case "ReadState":
							
							if (value == null || value is System.Boolean)
								this.ReadState = (System.Nullable<bool>)value;
							OnPropertyChanged("ReadState");
							break;
						case "DateTimeCreation":
							
							if (value == null || value is System.DateTime)
								this.DateTimeCreation = (System.Nullable<System.DateTime>)value;
							OnPropertyChanged("DateTimeCreation");
							break;
						case "Language":
							
							if (value == null || value is System.Int32)
								this.Language = (System.Nullable<Int32>)value;
							OnPropertyChanged("Language");
							break;
						case "FileType":
							
							if (value == null || value is System.Int32)
								this.FileType = (System.Nullable<Int32>)value;
							OnPropertyChanged("FileType");
							break;
						case "StartDate":
							
							if (value == null || value is System.DateTime)
								this.StartDate = (System.Nullable<System.DateTime>)value;
							OnPropertyChanged("StartDate");
							break;
						case "EndDate":
							
							if (value == null || value is System.DateTime)
								this.EndDate = (System.Nullable<System.DateTime>)value;
							OnPropertyChanged("EndDate");
							break;
						case "DueDate":
							
							if (value == null || value is System.DateTime)
								this.DueDate = (System.Nullable<System.DateTime>)value;
							OnPropertyChanged("DueDate");
							break;
					}
				}
			}
			else if (this.ContainsColumn(name))
			{
				this.SetColumn(name, value);
			}
			else
			{
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}

		public esStrings str()
		{
			// The view is created once and reused; it wraps this entity, so reads and writes
			// through it act on the live column values.
			if (esstrings == null)
			{
				esstrings = new esStrings(this);
			}
			
			return esstrings;
		}
		
	    override protected IMetadata Meta
        {
            get
            {
				// The entity, its collection and its query all read metadata from
				// EDocDocumentMetadata.Meta(); SetProperty uses it to resolve property names.
				return EDocDocumentMetadata.Meta();
            }
        }

		public EDocDocumentQuery Query
		{
			get
			{
				// The query is created on first access and wired by InitQuery, so a query built
				// through this property loads into this entity.
				if (this.query == null)
				{
					this.query = new EDocDocumentQuery();
					this.InitQuery(this.query);
				}

				return this.query;
			}

		}
		
		public bool Load(EDocDocumentQuery query)
		{
			// Because the query is stored first, the Query getter returns it instead of building a
			// new one; InitQuery runs even for a query that was already wired.
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}

		protected void InitQuery(EDocDocumentQuery query)
		{
			// The load delegate routes the query's results back into this entity through
			// OnQueryLoaded. The connection is copied only when the query has none, so a
			// connection the caller set on the query is kept.
			query.OnLoadDelegate = this.OnQueryLoaded;

			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}
		}

		#region String Property Names
		
		public sealed class esStrings
		{
			/// <summary>
			/// The view keeps no values of its own, only a reference to the entity.
			/// </summary>
			public esStrings(esEDocDocument entity)
			{
				this.entity = entity;
			}

			public System.String DocumentId
			{
				get
				{
					// Convert.ToString turns a null column into an empty string, so each getter
					// here returns "" rather than null for a missing value.
					return Convert.ToString(entity.DocumentId);
				}
				
				set
				{
					// Null or empty text clears the key; malformed text throws.
					entity.DocumentId = string.IsNullOrEmpty(value) ? (System.Nullable<System.Guid>)null : new System.Guid(value);
				}
			}

			public System.String PackageId
			{
				get
				{
					return Convert.ToString(entity.PackageId);
				}
				
				set
				{
					entity.PackageId = string.IsNullOrEmpty(value) ? (System.Nullable<System.Guid>)null : new System.Guid(value);
				}
			}

			public System.String AccountId
			{
				get
				{
					System.Nullable<System.Guid> data = entity.AccountId;
					return data == null ? string.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (string.IsNullOrEmpty(value))
					{
						entity.AccountId = null;
					}
					else
					{
						// new Guid throws FormatException for text that isn't a GUID.
						entity.AccountId = new System.Guid(value);
					}
				}
			}

			public System.String NodeId
			{
				get
				{
					return Convert.ToString(entity.NodeId);
				}
				
				set
				{
					entity.NodeId = string.IsNullOrEmpty(value) ? (System.Nullable<System.Guid>)null : new System.Guid(value);
				}
			}

			public System.String DocumentType
			{
				get
				{
					return Convert.ToString(entity.DocumentType);
				}
				
				set
				{
					if (string.IsNullOrEmpty(value))
					{
						entity.DocumentType = null;
					}
					else
					{
						// Convert.ToInt32 parses with the current culture. Non-numeric text throws
						// FormatException, and a value outside Int32, such as "3000000000", throws
						// OverflowException.
						entity.DocumentType = Convert.ToInt32(value);
					}
				}
			}

			public System.String ReadState
			{
				get
				{
					return Convert.ToString(entity.ReadState);
				}
				
				set
				{
					// Null clears the flag; Convert.ToBoolean accepts only "True" or "False" in
					// any case, and other text throws.
					if (value == null)
					{
						entity.ReadState = null;
					}
					else
					{
						entity.ReadState = Convert.ToBoolean(value);
					}
				}
			}

			public System.String DateTimeCreation
			{
				get
				{
					System.Nullable<System.DateTime> data = entity.DateTimeCreation;
					// The value is formatted with the current culture, so the text parses back
					// through the setter only under the same culture.
					return data == null ? string.Empty : Convert.ToString(data);
				}
				
				set
				{
					// Only null clears this column. Any other text, empty included, goes to
					// Convert.ToDateTime, which parses with the current culture and throws
					// FormatException for text it can't parse.
					if (value == null)
					{
						entity.DateTimeCreation = null;
					}
					else
					{
						entity.DateTimeCreation = Convert.ToDateTime(value);
					}
				}
			}

			public System.String Language
			{
				get
				{
					return Convert.ToString(entity.Language);
				}
				
				set
				{
					if (string.IsNullOrEmpty(value))
					{
						entity.Language = null;
					}
					else
					{
						entity.Language = Convert.ToInt32(value);
					}
				}
			}

			public System.String FileType
			{
				get
				{
					return Convert.ToString(entity.FileType);
				}
				
				set
				{
					if (string.IsNullOrEmpty(value))
					{
						entity.FileType = null;
					}
					else
					{
						entity.FileType = Convert.ToInt32(value);
					}
				}
			}

			public System.String StartDate
			{
				get
				{
					System.Nullable<System.DateTime> data = entity.StartDate;
					return data == null ? string.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null)
					{
						entity.StartDate = null;
					}
					else
					{
						entity.StartDate = Convert.ToDateTime(value);
					}
				}
			}

			public System.String EndDate
			{
				get
				{
					System.Nullable<System.DateTime> data = entity.EndDate;
					return data == null ? string.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null)
					{
						entity.EndDate = null;
					}
					else
					{
						entity.EndDate = Convert.ToDateTime(value);
					}
				}
			}

			public System.String DueDate
			{
				get
				{
					System.Nullable<System.DateTime> data = entity.DueDate;
					return data == null ? string.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null)
					{
						entity.DueDate = null;
					}
					else
					{
						entity.DueDate = Convert.ToDateTime(value);
					}
				}
			}

			/// <summary>
			/// The entity is assigned once in the constructor and never replaced.
			/// </summary>
			private esEDocDocument entity;
		}
		#endregion
	}
}
