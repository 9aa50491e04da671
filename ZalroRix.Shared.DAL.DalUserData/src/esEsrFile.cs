/*
 * Defines the base entity for an EsrFile row: typed nullable properties over named columns, text
 * conversion of those values, and loading by its Guid key. Property setters store values through
 * the base class's typed setters and raise change notification only when those setters return
 * true. SetProperty sends text or null through the esStrings converters and other values through
 * the typed properties. Names that are not properties go to extra columns or raise an exception.
 * Loading goes through an EsrFileQuery that InitQuery wires to this entity's load callback and
 * connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;


namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[DataContract]
	abstract public class esEsrFile : esEntity
	{

		public esEsrFile()
		{

		}
	
		/// <summary>
		/// Picks the load path from the connection's access type. Dynamic SQL builds a WHERE query
		/// on EsrFileId; any other setting calls the stored procedure. Either way the loader's bool
		/// result is returned.
		/// </summary>
		virtual public bool LoadByPrimaryKey(System.Guid esrFileId)
		{
			if(this.es.Connection.SqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(esrFileId);
			else
				return LoadByPrimaryKeyStoredProcedure(esrFileId);
		}

		/// <summary>
		/// Works like the overload above, but the caller chooses the access type instead of the
		/// connection's setting.
		/// </summary>
		virtual public bool LoadByPrimaryKey(EntitySpaces.Interfaces.esSqlAccessType sqlAccessType, System.Guid esrFileId)
		{
			if(sqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(esrFileId);
			else
				return LoadByPrimaryKeyStoredProcedure(esrFileId);
		}
      
		/// <summary>
		/// EmitDefaultValue=false leaves the member out of data-contract output when it is null.
		/// The other properties follow the same pattern.
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		virtual public System.Nullable<System.Guid> EsrFileId
		{
			get	{ return base.GetSystemGuid("EsrFileId"); } 
			set
			{ 
				// OnPropertyChanged fires only when SetSystemGuid returns true.
				if(base.SetSystemGuid("EsrFileId", value))
				{
					this.OnPropertyChanged("EsrFileId"); 
				}
			}
		}
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		virtual public System.Nullable<System.Int32> FileNumber
		{
			get	{ return base.GetSystemInt32("FileNumber"); } 
			set
			{ 
				if(base.SetSystemInt32("FileNumber", value))
				{
					this.OnPropertyChanged("FileNumber"); 
				}
			}
		}
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		virtual public System.Nullable<System.Int32> Type
		{
			get	{ return base.GetSystemInt32("Type"); } 
			set
			{ 
				if(base.SetSystemInt32("Type", value))
				{
					this.OnPropertyChanged("Type"); 
				}
			}
		}
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		virtual public System.Nullable<System.DateTime> Created
		{
			get	{ return base.GetSystemDateTime("Created"); } 
			set
			{ 
				if(base.SetSystemDateTime("Created", value))
				{
					this.OnPropertyChanged("Created"); 
				}
			}
		}
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		virtual public System.String UserName
		{
			get	{ return base.GetSystemString("UserName"); } 
			set
			{ 
				if(base.SetSystemString("UserName", value))
				{
					this.OnPropertyChanged("UserName"); 
				}
			}
		}
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		virtual public System.Nullable<System.Int32> Count
		{
			get	{ return base.GetSystemInt32("Count"); } 
			set
			{ 
				if(base.SetSystemInt32("Count", value))
				{
					this.OnPropertyChanged("Count"); 
				}
			}
		}
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		virtual public System.String TechBankName
		{
			get	{ return base.GetSystemString("TechBankName"); } 
			set
			{ 
				if(base.SetSystemString("TechBankName", value))
				{
					this.OnPropertyChanged("TechBankName"); 
				}
			}
		}
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		virtual public System.Byte[] FileData
		{
			get	{ return base.GetSystemByteArray("FileData"); } 
			set
			{ 
				if(base.SetSystemByteArray("FileData", value))
				{
					this.OnPropertyChanged("FileData"); 
				}
			}
		}


		/// <summary>
		/// Applies the keys in the dictionary's enumeration order through SetProperty. One unknown
		/// name throws and leaves the earlier keys already set.
		/// </summary>
		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		/// <summary>
		/// A name is matched first against the metadata's property names, then against the entity's
		/// other columns; otherwise an Exception naming it is thrown. Example:
		/// SetProperty("FileNumber", "42") takes the text branch, where str().FileNumber parses it
		/// with Convert.ToInt32 and stores 42. SetProperty("FileNumber", null) also takes that
		/// branch and stores null, because the null text is treated as empty.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				if (value == null || value is System.String)
				{
					switch (name)
					{
						case "EsrFileId": this.str().EsrFileId = (string)value; break;
						case "FileNumber": this.str().FileNumber = (string)value; break;
						case "Type": this.str().Type = (string)value; break;
						case "Created": this.str().Created = (string)value; break;
						case "UserName": this.str().UserName = (string)value; break;
						case "Count": this.str().Count = (string)value; break;
						case "TechBankName": this.str().TechBankName = (string)value; break;
					}
				}
				else
				{
					// A value that is not text is stored only when its runtime type matches the
					// column, for example an Int32 for FileNumber or a Guid for EsrFileId.
					switch (name)
					{
						case "EsrFileId":

							if (value == null || value is System.Guid)
								this.EsrFileId = (System.Nullable<System.Guid>)value;

							this.OnPropertyChanged("EsrFileId");
							break;

						case "FileNumber":

							if (value == null || value is System.Int32)
								this.FileNumber = (System.Nullable<System.Int32>)value;

							this.OnPropertyChanged("FileNumber");
							break;

						case "Type":

							if (value == null || value is System.Int32)
								this.Type = (System.Nullable<System.Int32>)value;

							this.OnPropertyChanged("Type");
							break;

						case "Created":

							if (value == null || value is System.DateTime)
								this.Created = (System.Nullable<System.DateTime>)value;

							this.OnPropertyChanged("Created");
							break;

						case "Count":

							if (value == null || value is System.Int32)
								this.Count = (System.Nullable<System.Int32>)value;

							this.OnPropertyChanged("Count");
							break;

						case "FileData":

							if (value == null || value is System.Byte[])
								this.FileData = (System.Byte[])value;

							this.OnPropertyChanged("FileData");
							break;

						default:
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
		
		/// <summary>
		/// Not serialized, so str() creates the helper again on first use, including after
		/// deserialization.
		/// </summary>
		[NonSerialized]
		private esEsrFile.esStrings _esstrings;

		public esEsrFile.esStrings str()
		{
			if (_esstrings == null)
			{
				_esstrings = new esEsrFile.esStrings(this);
			}
			return _esstrings;
		}

		/// <summary>
		/// Presents each column as text. Getters turn null into an empty string, except UserName,
		/// which returns the stored value as it is. Setters parse text back, using the Guid
		/// constructor for the key and Convert for numbers and dates, so malformed text throws from
		/// those parsers.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esEsrFile entity)
			{
				this.entity = entity;
			}
			
	
			public System.String EsrFileId
			{
				get
				{
					System.Nullable<System.Guid> data = entity.EsrFileId;
					// The Guid's default text form, hyphenated hex groups, is also what the
					// setter's Guid constructor accepts back.
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.EsrFileId = string.IsNullOrEmpty(value) ? null : new System.Nullable<System.Guid>(new System.Guid(value));
				}
			}
			
			public System.String FileNumber
			{
				get
				{
					System.Nullable<System.Int32> data = entity.FileNumber;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.FileNumber = string.IsNullOrEmpty(value) ? null : new System.Nullable<System.Int32>(System.Convert.ToInt32(value));
				}
			}
			
			public System.String Type
			{
				get
				{
					System.Nullable<System.Int32> data = entity.Type;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.Type = string.IsNullOrEmpty(value) ? null : new System.Nullable<System.Int32>(System.Convert.ToInt32(value));
				}
			}
			
			public System.String Created
			{
				get
				{
					System.Nullable<System.DateTime> data = entity.Created;
					// Both this ToString and Convert.ToDateTime use the current culture, so text
					// written here parses back only under a matching culture.
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.Created = value == null ? null : new System.Nullable<System.DateTime>(System.Convert.ToDateTime(value));
				}
			}
			
			public System.String UserName
			{
				get
				{
					return entity.UserName;
				}
				set
				{
					entity.UserName = value == null ? null : value;
				}
			}
			
			public System.String Count
			{
				get
				{
					System.Nullable<System.Int32> data = entity.Count;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					entity.Count = string.IsNullOrEmpty(value) ? null : new System.Nullable<System.Int32>(System.Convert.ToInt32(value));
				}
			}
			
			public System.String TechBankName
			{
				get
				{
					System.String data = entity.TechBankName;
					return data == null ? string.Empty : data;
				}
				set
				{
					entity.TechBankName = value == null ? null : value;
				}
			}
			

			private esEsrFile entity;
		}
		#region Query Logic
		[IgnoreDataMember]
		private EsrFileQuery query;		

		/// <summary>
		/// Created and wired by InitQuery on first access. The same instance is then returned until
		/// Load replaces it.
		/// </summary>
		public EsrFileQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new EsrFileQuery();
					this.InitQuery(query);
				}

				return this.query;
			}
		}	
		
		/// <summary>
		/// Stores the caller's query as this entity's query before wiring it, so later reads of
		/// Query return that query.
		/// </summary>
		public bool Load(EsrFileQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}

		private bool LoadByPrimaryKeyDynamic(System.Guid esrFileId)
		{
			EsrFileQuery query = new EsrFileQuery();

			// The == operator on the query item builds a WHERE condition rather than a bool.
			query.Where(query.EsrFileId == esrFileId);
			return this.Load(query);
		}
				
		private bool LoadByPrimaryKeyStoredProcedure(System.Guid esrFileId)
		{
			esParameters parms = new esParameters();
			parms.Add("EsrFileId",esrFileId);

			// The procedure name comes from es.spLoadByPrimaryKey, and its single parameter is
			// named EsrFileId.
			return base.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}
		#endregion
		
		#region IMetadata, Connection and QueryItem Properties
		override protected IMetadata Meta
		{
			get { return EsrFileMetadata.Meta(); }
		}
		
		/// <summary>
		/// Sets the load callback on every call, but assigns this entity's connection only when the
		/// query has none, so a connection the caller set is kept.
		/// </summary>
		protected void InitQuery(EsrFileQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;

			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}
		}	
		#endregion		
	}	
}
