/*
 * Abstract entity base for one EDocPackage row. The typed properties read and write column values
 * through the esEntity Get/Set helpers and raise change notifications. The nested esStrings view
 * converts each value to and from text for callers that work with strings. SetProperty routes a
 * name/value pair to the string view, to a typed property or to the raw column store. Loading uses
 * either a dynamic EDocPackageQuery or the key-lookup stored procedure named in the metadata. The
 * entity keeps the last query it loaded through, wired to the entity's connection and load
 * callback.
 */
using System;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[System.Runtime.Serialization.DataContract]
	abstract public class esEDocPackage : esEntity
	{	
		#region Class Members
		#region LoadByPrimaryKey Methods
		/// <summary>
		/// Takes the path from the entity's connection setting: only DynamicSQL uses a generated
		/// query, and every other access type calls the stored procedure. Returns whatever Load
		/// returns.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.Guid packageId)
		{
			if(es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
			{
				return LoadByPrimaryKeyDynamic(packageId);
			}
			else
			{
				return LoadByPrimaryKeyStoredProcedure(packageId);
			}
		}

		/// <summary>
		/// Same choice as above, except that the caller's access type is used in place of the
		/// connection's setting.
		/// </summary>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Guid packageId)
		{
			if(sqlAccessType == esSqlAccessType.DynamicSQL)
			{
				return LoadByPrimaryKeyDynamic(packageId);
			}
			else
			{
				return LoadByPrimaryKeyStoredProcedure(packageId);
			}
		}

		private bool LoadByPrimaryKeyDynamic(System.Guid packageId)
		{
			// This new query replaces any query the entity held before, because Load(query) stores
			// it on the entity.
			EDocPackageQuery query = new EDocPackageQuery();
			query.Where(query.PackageId == packageId);
			return Load(query);
		}

		private bool LoadByPrimaryKeyStoredProcedure(System.Guid packageId)
		{
			esParameters parms = new esParameters();
			// The procedure name comes from the metadata's spLoadByPrimaryKey, and the key is
			// passed to it as the parameter PackageId.
			parms.Add("PackageId", packageId);
			return Load(esQueryType.ByPrimaryKey, this.es.spLoadByPrimaryKey, parms);
		}
		
		#endregion
		#endregion

		#region Class Properties

		/// <summary>
		/// Each setter raises OnPropertyChanged only when its Set helper returns true. Every
		/// property below follows this pattern except MandatorId, whose setter does more.
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Guid> PackageId
		{
			get
			{
				return base.GetSystemGuid(EDocPackageMetadata.ColumnNames.PackageId);
			}
			
			set
			{
				if(base.SetSystemGuid(EDocPackageMetadata.ColumnNames.PackageId, value)) OnPropertyChanged(EDocPackageMetadata.PropertyNames.PackageId);
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String ValnerelClearingNo
		{
			get
			{
				return base.GetSystemString(EDocPackageMetadata.ColumnNames.ValnerelClearingNo);
			}
			
			set
			{
				if(base.SetSystemString(EDocPackageMetadata.ColumnNames.ValnerelClearingNo, value)) OnPropertyChanged(EDocPackageMetadata.PropertyNames.ValnerelClearingNo);
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String FileName
		{
			get
			{
				return base.GetSystemString(EDocPackageMetadata.ColumnNames.FileName);
			}
			
			set
			{
				if(base.SetSystemString(EDocPackageMetadata.ColumnNames.FileName, value)) OnPropertyChanged(EDocPackageMetadata.PropertyNames.FileName);
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.Byte[] FileContent
		{
			get
			{
				return base.GetSystemByteArray(EDocPackageMetadata.ColumnNames.FileContent);
			}
			
			set
			{
				if(base.SetSystemByteArray(EDocPackageMetadata.ColumnNames.FileContent, value)) OnPropertyChanged(EDocPackageMetadata.PropertyNames.FileContent);
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.Nullable<System.DateTime> DateTimeCreation
		{
			get
			{
				return base.GetSystemDateTime(EDocPackageMetadata.ColumnNames.DateTimeCreation);
			}
			
			set
			{
				if(base.SetSystemDateTime(EDocPackageMetadata.ColumnNames.DateTimeCreation, value)) OnPropertyChanged(EDocPackageMetadata.PropertyNames.DateTimeCreation);
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.Nullable<System.DateTime> DateTimeDownload
		{
			get
			{
				return base.GetSystemDateTime(EDocPackageMetadata.ColumnNames.DateTimeDownload);
			}
			
			set
			{
				if(base.SetSystemDateTime(EDocPackageMetadata.ColumnNames.DateTimeDownload, value)) OnPropertyChanged(EDocPackageMetadata.PropertyNames.DateTimeDownload);
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.Nullable<System.DateTime> DateTimeImport
		{
			get
			{
				return base.GetSystemDateTime(EDocPackageMetadata.ColumnNames.DateTimeImport);
			}
			
			set
			{
				if(base.SetSystemDateTime(EDocPackageMetadata.ColumnNames.DateTimeImport, value)) OnPropertyChanged(EDocPackageMetadata.PropertyNames.DateTimeImport);
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Int32> DeliveryType
		{
			get
			{
				return base.GetSystemInt32(EDocPackageMetadata.ColumnNames.DeliveryType);
			}
			
			set
			{
				if(base.SetSystemInt32(EDocPackageMetadata.ColumnNames.DeliveryType, value)) OnPropertyChanged(EDocPackageMetadata.PropertyNames.DeliveryType);
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String Description
		{
			get
			{
				return base.GetSystemString(EDocPackageMetadata.ColumnNames.Description);
			}
			
			set
			{
				if(base.SetSystemString(EDocPackageMetadata.ColumnNames.Description, value)) OnPropertyChanged(EDocPackageMetadata.PropertyNames.Description);
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Int32> MandatorId
		{
			get
			{
				return base.GetSystemInt32(EDocPackageMetadata.ColumnNames.MandatorId);
			}
			
			set
			{
				// When MandatorId changes, the cached Mandator is dropped so it no longer stands
				// for the old id. Then both the relation and the key are announced as changed.
				if(base.SetSystemInt32(EDocPackageMetadata.ColumnNames.MandatorId, value))
				{
					this._UpToMandatorByMandatorId = null;
					this.OnPropertyChanged("UpToMandatorByMandatorId");
					OnPropertyChanged(EDocPackageMetadata.PropertyNames.MandatorId);
				}
			}
		}
		
		/// <summary>
		/// Cached related Mandator for the current MandatorId. The MandatorId setter clears it, and
		/// it is left out of data-contract serialization.
		/// </summary>
		[CLSCompliant(false)]
		[System.Runtime.Serialization.IgnoreDataMember]
		protected internal Mandator _UpToMandatorByMandatorId;

		#endregion

		#region Source/Target/Set Implementation

		/// <summary>
		/// Applies the keys in enumeration order. If SetProperty throws for an unknown name, the
		/// keys applied before it stay applied. Every key must be a string, or the foreach cast
		/// throws InvalidCastException.
		/// </summary>
		public override void SetProperties(System.Collections.IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		/// <summary>
		/// Resolves the name in three steps: first a mapped property name, then any column the
		/// entity holds, and otherwise an exception that includes the name.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
			if(this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// Null and strings go through the esStrings converters, which parse the text into
				// the column's type; for example, "42" for MandatorId is stored as 42.
				if(value == null || value is System.String)
				{
					switch(name)
					{
						// A null or empty string clears the key.
						case "PackageId": this.str().PackageId = (System.String)value; break;
						case "ValnerelClearingNo": this.str().ValnerelClearingNo = (System.String)value; break;
						case "FileName": this.str().FileName = (System.String)value; break;
						case "DateTimeCreation": this.str().DateTimeCreation = (System.String)value; break;
						case "DateTimeDownload": this.str().DateTimeDownload = (System.String)value; break;
						case "DateTimeImport": this.str().DateTimeImport = (System.String)value; break;
						// A null or empty string clears DeliveryType rather than storing 0;
						// MandatorId behaves the same.
						case "DeliveryType": this.str().DeliveryType = (System.String)value; break;
						case "Description": this.str().Description = (System.String)value; break;
						case "MandatorId": this.str().MandatorId = (System.String)value; break;
					}
				}
				else
				{
					// Typed values are assigned only when their runtime type matches exactly. A
					// boxed long for DeliveryType, for example, skips the assignment.
					switch(name)
					{
						case "PackageId": 
						
							if(value == null || value is System.Guid)
								this.PackageId = (System.Nullable<System.Guid>)value;
							// Raised whether or not the assignment ran, and in addition to any
							// notification the property setter raised.
							OnPropertyChanged(EDocPackageMetadata.PropertyNames.PackageId);
							break;
						case "FileContent": 
						
							if(value == null || value is System.Byte[])
								this.FileContent = (System.Byte[])value;
							OnPropertyChanged(EDocPackageMetadata.PropertyNames.FileContent);
							break;
						case "DateTimeCreation": 
						
							if(value == null || value is System.DateTime)
								this.DateTimeCreation = (System.Nullable<System.DateTime>)value;
							OnPropertyChanged(EDocPackageMetadata.PropertyNames.DateTimeCreation);
							break;
						case "DateTimeDownload": 
						
							if(value == null || value is System.DateTime)
								this.DateTimeDownload = (System.Nullable<System.DateTime>)value;
							OnPropertyChanged(EDocPackageMetadata.PropertyNames.DateTimeDownload);
							break;
						case "DateTimeImport": 
						
							if(value == null || value is System.DateTime)
								this.DateTimeImport = (System.Nullable<System.DateTime>)value;
							OnPropertyChanged(EDocPackageMetadata.PropertyNames.DateTimeImport);
							break;
						case "DeliveryType": 
						
							if(value == null || value is System.Int32)
								this.DeliveryType = (System.Nullable<System.Int32>)value;
							OnPropertyChanged(EDocPackageMetadata.PropertyNames.DeliveryType);
							break;
						case "MandatorId": 
						
							if(value == null || value is System.Int32)
								this.MandatorId = (System.Nullable<System.Int32>)value;
							OnPropertyChanged(EDocPackageMetadata.PropertyNames.MandatorId);
							break;
					}
				}
			}
			else if(this.ContainsColumn(name))
			{
				// Handles names that are columns in the entity's data but have no mapped property;
				// the value is stored as-is.
				this.SetColumn(name, value);
			}
			else
			{
				throw new Exception("SetProperty Error: '" + name + "' not found");		
			}
		}
		

		#endregion

		#region esStrings
		
		/// <summary>
		/// Creates the string view once and reuses it. Because esstrings is not serialized, a
		/// deserialized entity builds a new view on the first call.
		/// </summary>
		public esStrings str()
		{
			if (esstrings == null)
			{
				esstrings = new esStrings(this);
			}
			
			return esstrings;
		}

		/// <summary>
		/// String view over the entity. Getters turn null into String.Empty, except FileName, which
		/// passes null through. Setters parse the text and assign it through the typed properties,
		/// so every write still raises the entity's change notifications.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esEDocPackage entity)
			{
				this.entity = entity;
			}
			
		
			public System.String PackageId
			{
				get
				{
					System.Nullable<System.Guid> data = entity.PackageId;
					// Guid.ToString gives the hyphenated 36-character form, which the Guid
					// constructor in the setter accepts.
					return data == null ? System.String.Empty : data.ToString();			
				}
				
				set
				{
					// Text that the Guid constructor cannot parse throws FormatException.
					entity.PackageId = System.String.IsNullOrEmpty(value) ? (System.Nullable<System.Guid>)null : new System.Guid(value);
				}
			}
				
			public System.String ValnerelClearingNo
			{
				get
				{
					System.String data = entity.ValnerelClearingNo;
					return data == null ? System.String.Empty : data;			
				}
				
				set
				{
					entity.ValnerelClearingNo = value;
				}
			}
				
			public System.String FileName
			{
				get
				{
					return entity.FileName;
				}
				
				set
				{
					entity.FileName = value;
				}
			}
				
			public System.String DateTimeCreation
			{
				get
				{
					System.Nullable<System.DateTime> data = entity.DateTimeCreation;
					// Formatted with the current culture. The setter also parses with the current
					// culture, so a round trip works as long as the culture doesn't change.
					return data == null ? System.String.Empty : data.ToString();			
				}
				
				set
				{
					// Only null clears the date. Any other text, including an empty string, goes
					// to Convert.ToDateTime, which throws FormatException on text it cannot parse.
					entity.DateTimeCreation = value == null ? (System.Nullable<System.DateTime>)null : Convert.ToDateTime(value);
				}
			}
				
			public System.String DateTimeDownload
			{
				get
				{
					System.Nullable<System.DateTime> data = entity.DateTimeDownload;
					return data == null ? System.String.Empty : data.ToString();			
				}
				
				set
				{
					entity.DateTimeDownload = value == null ? (System.Nullable<System.DateTime>)null : Convert.ToDateTime(value);
				}
			}
				
			public System.String DateTimeImport
			{
				get
				{
					System.Nullable<System.DateTime> data = entity.DateTimeImport;
					return data == null ? System.String.Empty : data.ToString();			
				}
				
				set
				{
					entity.DateTimeImport = value == null ? (System.Nullable<System.DateTime>)null : Convert.ToDateTime(value);
				}
			}
				
			public System.String DeliveryType
			{
				get
				{
					System.Nullable<System.Int32> data = entity.DeliveryType;
					return data == null ? System.String.Empty : data.ToString();			
				}
				
				set
				{
					// Convert.ToInt32 throws FormatException on non-numeric text and
					// OverflowException on values outside the Int32 range, such as "3000000000".
					entity.DeliveryType = System.String.IsNullOrEmpty(value) ? (System.Nullable<System.Int32>)null : Convert.ToInt32(value);
				}
			}
				
			public System.String Description
			{
				get
				{
					System.String data = entity.Description;
					return data == null ? System.String.Empty : data;			
				}
				
				set
				{
					entity.Description = value;
				}
			}
				
			public System.String MandatorId
			{
				get
				{
					System.Nullable<System.Int32> data = entity.MandatorId;
					return data == null ? System.String.Empty : data.ToString();			
				}
				
				set
				{
					entity.MandatorId = System.String.IsNullOrEmpty(value) ? (System.Nullable<System.Int32>)null : Convert.ToInt32(value);
				}
			}
			

			private esEDocPackage entity;
		}
		#endregion
		
		#region IMetadata Members

		/// <summary>
		/// Shared EDocPackage metadata singleton. SetProperty looks property names up in its
		/// Columns.
		/// </summary>
		protected override IMetadata Meta
		{
			get { return EDocPackageMetadata.Meta(); }
		}
		#endregion
		
		#region Query Logic
		[System.Runtime.Serialization.IgnoreDataMember]
		private EDocPackageQuery query;
		
		/// <summary>
		/// Created and wired on first access. Load(query) replaces it with the caller's query.
		/// </summary>
		public EDocPackageQuery Query
		{
			get
			{
				if(this.query == null)
				{
					this.query = new EDocPackageQuery();
					this.InitQuery(this.query);
				}
				
				return this.query;
			}
		}

		/// <summary>
		/// The query passed in becomes the entity's query, so the final this.Query.Load() runs that
		/// same object and returns its result.
		/// </summary>
		public bool Load(EDocPackageQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		protected void InitQuery(EDocPackageQuery query)
		{
			// Rows loaded by the query reach this entity through OnQueryLoaded.
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			// A connection already set on the query is kept; only a query without one gets the
			// entity's connection.
			if(!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}

		}
		#endregion
		
		/// <summary>
		/// Left out of binary serialization; str() recreates it when needed.
		/// </summary>
		[NonSerialized]
		private esStrings esstrings = null;
	}
}
