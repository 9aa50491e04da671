/*
 * Defines the abstract base for a QrInvoice row. It provides typed column properties over the base
 * entity's string, date and integer storage, loads by primary key through dynamic SQL or a stored
 * procedure, and lets callers set properties from text. SetProperty sends string or null values
 * through the nested esStrings helper, which converts text to each column's type, and sends typed
 * date and integer values to the column properties directly. Queries are created lazily or
 * supplied through Load, and InitQuery wires each one to this entity's load callback and
 * connection before it runs.
 */
#region Using Directives

using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using EntitySpaces.Core;
using System.Collections.Generic;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;

#endregion

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[System.Runtime.Serialization.DataContractAttribute]
	public abstract class esQrInvoice : esEntity
	{
		/// <summary>
		/// Created on the first call to str() and not serialized, so a deserialized entity builds a
		/// new one on demand.
		/// </summary>
		[System.NonSerialized]
		private esQrInvoice.esStrings esstrings;
		
		[System.Runtime.Serialization.IgnoreDataMember]
		private QrInvoiceQuery query;

		public esQrInvoice()
		{
		}
		
		/// <summary>
		/// Chooses the load path from the connection's SqlAccessType. DynamicSQL builds a WHERE
		/// clause on Id; any other value calls the stored procedure named by es.spLoadByPrimaryKey.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.String id)
		{
			if (es.Connection.SqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(id);
			else				
				return LoadByPrimaryKeyStoredProcedure(id);
		}
		
		/// <summary>
		/// Same as the one-argument overload, except that the caller chooses the access type
		/// instead of the connection.
		/// </summary>
		public virtual bool LoadByPrimaryKey(EntitySpaces.Interfaces.esSqlAccessType sqlAccessType, System.String id)
		{
			if (sqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(id);
			else
				return LoadByPrimaryKeyStoredProcedure(id);
		}

		private bool LoadByPrimaryKeyDynamic(System.String id)
		{
			QrInvoiceQuery query = new QrInvoiceQuery();
			// Load replaces this entity's cached query with this one, so later reads of Query
			// return it.
			query.Where(query.Id == id);
			return Load(query);
		}
		
		private bool LoadByPrimaryKeyStoredProcedure(System.String id)
		{
			EntitySpaces.Interfaces.esParameters parms = new EntitySpaces.Interfaces.esParameters();
			// Passes the key as the single parameter, named Id.
			parms.Add("Id",id);
			return Load(EntitySpaces.DynamicQuery.esQueryType.StoredProcedure, es.spLoadByPrimaryKey, parms);
		}

		#region Columns

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String Id
		{
			get
			{
				return base.GetSystemString("Id");
			}
			
			// OnPropertyChanged is raised only when SetSystemString returns true. The other column
			// setters follow the same pattern with their typed setters.
			set
			{
				if(base.SetSystemString("Id", value))
					OnPropertyChanged("Id");
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String MandatorId
		{
			get
			{
				return base.GetSystemString("MandatorId");
			}
			
			set
			{
				if(base.SetSystemString("MandatorId", value))
					OnPropertyChanged("MandatorId");
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String InvoiceNumber
		{
			get
			{
				return base.GetSystemString("InvoiceNumber");
			}
			
			set
			{
				if(base.SetSystemString("InvoiceNumber", value))
					OnPropertyChanged("InvoiceNumber");
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String TemplateName
		{
			get
			{
				return base.GetSystemString("TemplateName");
			}
			
			set
			{
				if(base.SetSystemString("TemplateName", value))
					OnPropertyChanged("TemplateName");
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String InvoiceDescription
		{
			get
			{
				return base.GetSystemString("InvoiceDescription");
			}
			
			set
			{
				if(base.SetSystemString("InvoiceDescription", value))
					OnPropertyChanged("InvoiceDescription");
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.DateTime? DueDate
		{
			get
			{
				return base.GetSystemDateTime("DueDate");
			}
			
			set
			{
				if(base.SetSystemDateTime("DueDate", value))
					OnPropertyChanged("DueDate");
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.Int32? DueDatePeriod
		{
			get
			{
				return base.GetSystemInt32("DueDatePeriod");
			}
			
			set
			{
				if(base.SetSystemInt32("DueDatePeriod", value))
					OnPropertyChanged("DueDatePeriod");
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String InvoiceItems
		{
			get
			{
				return base.GetSystemString("InvoiceItems");
			}
			
			set
			{
				if(base.SetSystemString("InvoiceItems", value))
					OnPropertyChanged("InvoiceItems");
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String InvoiceSeries
		{
			get
			{
				return base.GetSystemString("InvoiceSeries");
			}
			
			set
			{
				if(base.SetSystemString("InvoiceSeries", value))
					OnPropertyChanged("InvoiceSeries");
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String QrCode
		{
			get
			{
				return base.GetSystemString("QrCode");
			}
			
			set
			{
				if(base.SetSystemString("QrCode", value))
					OnPropertyChanged("QrCode");
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.DateTime? Created
		{
			get
			{
				return base.GetSystemDateTime("Created");
			}
			
			set
			{
				if(base.SetSystemDateTime("Created", value))
					OnPropertyChanged("Created");
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.DateTime? Updated
		{
			get
			{
				return base.GetSystemDateTime("Updated");
			}
			
			set
			{
				if(base.SetSystemDateTime("Updated", value))
					OnPropertyChanged("Updated");
			}
		}
		#endregion
		
		#region String Properties

		/// <summary>
		/// Applies each dictionary key through SetProperty in enumeration order. An unknown key
		/// throws, and keys applied before it stay set.
		/// </summary>
		public override void SetProperties(System.Collections.IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		public override void SetProperty(string name, object value)
		{
			// Names known to the metadata are handled by type below. Other names fall through to
			// extra columns, and an exception is thrown if no such column exists either.
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// Null and string values go through esStrings for conversion. For example,
				// SetProperty("DueDatePeriod", "30") stores 30 via Convert.ToInt32, while
				// SetProperty("DueDatePeriod", 30) takes the typed branch below.
				if (value == null || value is System.String)
				{
					switch (name)
					{
						case "Id": this.str().Id = (string)value; break;
						case "MandatorId": this.str().MandatorId = (string)value; break;
						case "InvoiceNumber": this.str().InvoiceNumber = (string)value; break;
						case "TemplateName": this.str().TemplateName = (string)value; break;
						case "InvoiceDescription": this.str().InvoiceDescription = (string)value; break;
						case "DueDate": this.str().DueDate = (string)value; break;
						case "DueDatePeriod": this.str().DueDatePeriod = (string)value; break;
						case "InvoiceItems": this.str().InvoiceItems = (string)value; break;
						case "InvoiceSeries": this.str().InvoiceSeries = (string)value; break;
						case "QrCode": this.str().QrCode = (string)value; break;
						case "Created": this.str().Created = (string)value; break;
						case "Updated": this.str().Updated = (string)value; break;
					}
				}
				else
				{
					// Only the date and integer columns accept non-string values. A non-string
					// value for a string column, such as an int for InvoiceNumber, reaches default
					// and is ignored.
					switch (name)
					{
						case "DueDate": 										
							if (value == null || value is System.DateTime)
								this.DueDate = (System.DateTime?)value;
							OnPropertyChanged("DueDate");
							break;

						case "DueDatePeriod": 										
							if (value == null || value is System.Int32)
								this.DueDatePeriod = (System.Int32?)value;
							OnPropertyChanged("DueDatePeriod");
							break;

						case "Created": 										
							if (value == null || value is System.DateTime)
								this.Created = (System.DateTime?)value;
							OnPropertyChanged("Created");
							break;

						case "Updated": 										
							if (value == null || value is System.DateTime)
								this.Updated = (System.DateTime?)value;
							OnPropertyChanged("Updated");
							break;

						default:
							break;
					}
				}
			}
			else
			{
				// Names absent from the metadata can still be extra columns on this entity; these
				// are stored as given, without conversion.
				if (this.ContainsColumn(name)) {
					this.SetColumn(name, value);
				} else {
					throw new Exception("SetProperty Error: '" + name + "' not found");
				}
			}
		}
		
		public esQrInvoice.esStrings str()
		{
			if (esstrings == null)
			{
				esstrings = new esQrInvoice.esStrings(this);
			}
			return esstrings;
		}
		#endregion
		

		/// <summary>
		/// Metadata that SetProperty consults through FindByPropertyName.
		/// </summary>
		protected override IMetadata Meta
		{
			get
			{
				return QrInvoiceMetadata.Meta();
			}
		}	
		
		
		/// <summary>
		/// Created and wired by InitQuery on first access; Load replaces it with the caller's
		/// query.
		/// </summary>
		public QrInvoiceQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new QrInvoiceQuery();
					this.InitQuery(query);
				}

				return this.query;
			}
		}

		
		/// <summary>
		/// Stores and initializes the supplied query before loading, so this.Query returns it
		/// rather than creating a new one. The result is whatever that query's Load returns.
		/// </summary>
		public bool Load(QrInvoiceQuery query)
		{
			this.query = query;
			this.InitQuery(query);
			return this.Query.Load();
		}
		
		/// <summary>
		/// Sets the load callback on every call, but assigns this entity's connection only when the
		/// query has none, so a query given its own connection keeps it.
		/// </summary>
		protected void InitQuery(QrInvoiceQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			if (!query.es2.HasConnection)
				query.es2.Connection = ((IEntity)this).Connection;
		}

			
		/// <summary>
		/// Text view of the entity's columns: getters format values as strings, and setters parse
		/// strings into the column types through Convert.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esQrInvoice entity)
			{
				this.entity = entity;
			}

			public System.String Id
			{
				get
				{
					// Returns null for a null Id, unlike the getters that map null to
					// String.Empty.
					return System.Convert.ToString(entity.Id);
				}

				set
				{
					entity.Id = System.Convert.ToString(value);
				}
			}
				
			public System.String MandatorId
			{
				get
				{
					// Null becomes String.Empty here, and the setter keeps null as null.
					// InvoiceItems, InvoiceSeries and QrCode behave the same way.
					System.String data = entity.MandatorId;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}

				set
				{
					if (value == null)
						entity.MandatorId = null;
					else
						entity.MandatorId = System.Convert.ToString(value);
				}
			}
				
			public System.String InvoiceNumber
			{
				get
				{
					return System.Convert.ToString(entity.InvoiceNumber);
				}

				set
				{
					entity.InvoiceNumber = System.Convert.ToString(value);
				}
			}
				
			public System.String TemplateName
			{
				get
				{
					return System.Convert.ToString(entity.TemplateName);
				}

				set
				{
					entity.TemplateName = System.Convert.ToString(value);
				}
			}
				
			public System.String InvoiceDescription
			{
				get
				{
					return System.Convert.ToString(entity.InvoiceDescription);
				}

				set
				{
					entity.InvoiceDescription = System.Convert.ToString(value);
				}
			}
				
			public System.String DueDate
			{
				get
				{
					return System.Convert.ToString(entity.DueDate);
				}

				set
				{
					// Parses with Convert.ToDateTime under the current culture, so a string that
					// cannot be parsed throws FormatException.
					entity.DueDate = System.Convert.ToDateTime(value);
				}
			}
				
			public System.String DueDatePeriod
			{
				get
				{
					return System.Convert.ToString(entity.DueDatePeriod);
				}

				set
				{
					// Example: "30" stores 30. A non-numeric string throws FormatException, and a
					// value beyond Int32 range throws OverflowException.
					entity.DueDatePeriod = System.Convert.ToInt32(value);
				}
			}
				
			public System.String InvoiceItems
			{
				get
				{
					System.String data = entity.InvoiceItems;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}

				set
				{
					if (value == null)
						entity.InvoiceItems = null;
					else
						entity.InvoiceItems = System.Convert.ToString(value);
				}
			}
				
			public System.String InvoiceSeries
			{
				get
				{
					System.String data = entity.InvoiceSeries;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}

				set
				{
					if (value == null)
						entity.InvoiceSeries = null;
					else
						entity.InvoiceSeries = System.Convert.ToString(value);
				}
			}
				
			public System.String QrCode
			{
				get
				{
					System.String data = entity.QrCode;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}

				set
				{
					if (value == null)
						entity.QrCode = null;
					else
						entity.QrCode = System.Convert.ToString(value);
				}
			}
				
			public System.String Created
			{
				get
				{
					return System.Convert.ToString(entity.Created);
				}

				set
				{
					entity.Created = System.Convert.ToDateTime(value);
				}
			}
				
			public System.String Updated
			{
				get
				{
					return System.Convert.ToString(entity.Updated);
				}

				set
				{
					entity.Updated = System.Convert.ToDateTime(value);
				}
			}
			

			/// <summary>
			/// The entity whose columns this helper reads and writes, fixed at construction.
			/// </summary>
			private esQrInvoice entity;
		}
	}
}
