/*
 * Base entity for a finance-links row. The row is keyed by a GUID LinkId and holds a name, a URL
 * and a MandatorId that links to a Mandator. Loading by key goes through either a
 * FinanceLinksQuery or the stored procedure, chosen by the SQL access type. The typed setters
 * raise change notifications only when the base setter reports a change. SetProperty and the
 * nested esStrings class let callers assign columns from text. Each entity keeps a lazily created
 * query that InitQuery wires back to it, so loading that query fills this entity.
 */
using System;
using System.Collections;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using System.Runtime.Serialization;

namespace ZalroRix.Shared.DAL.DalUserData
{	
	[Serializable]
	[System.Runtime.Serialization.DataContractAttribute]	
	abstract public class esFinanceLinks : esEntity
	{
		public esFinanceLinks()
		{

		}
	
		/// <summary>
		/// Chooses dynamic SQL or the stored procedure from the connection's configured access
		/// type. The overload below lets the caller pick the access type instead.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.Guid linkId)
		{
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return this.LoadByPrimaryKeyDynamic(linkId);
			else
				return this.LoadByPrimaryKeyStoredProcedure(linkId);
		}

		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Guid linkId)
		{
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return this.LoadByPrimaryKeyDynamic(linkId);
			else
				return this.LoadByPrimaryKeyStoredProcedure(linkId);
		}
		
		private bool LoadByPrimaryKeyDynamic(System.Guid linkId)
		{
			FinanceLinksQuery query = new FinanceLinksQuery();
			query.Where(query.LinkId == linkId);
			return this.Load(query);
		}
		
		private bool LoadByPrimaryKeyStoredProcedure(System.Guid linkId)
		{
			esParameters parms = new esParameters();
			parms.Add("LinkId",linkId);
			// Loads through the entity's spLoadByPrimaryKey procedure, passing the key as the
			// parameter named LinkId.
			return this.Load(esQueryType.ByPrimaryKey, this.es.spLoadByPrimaryKey, parms);
		}

		#region Properties
		
		[DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.Guid? LinkId
		{
			get
			{
				return base.GetSystemGuid("LinkId");
			}
		
			set
			{
				if(base.SetSystemGuid("LinkId", value))
					this.OnPropertyChanged("LinkId");
			}
		}		
		
		[DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String Bezeichnung
		{
			get
			{
				return base.GetSystemString("Bezeichnung");
			}
		
			set
			{
				if(base.SetSystemString("Bezeichnung", value))
					this.OnPropertyChanged("Bezeichnung");
			}
		}		
		
		[DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String Url
		{
			get
			{
				// The property is named Url but reads and writes the column named URL, while the
				// change notification uses the property name.
				return base.GetSystemString("URL");
			}
		
			set
			{
				if(base.SetSystemString("URL", value))
					this.OnPropertyChanged("Url");
			}
		}		
		
		[DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.Int32? MandatorId
		{
			get
			{
				return base.GetSystemInt32("MandatorId");
			}
		
			set
			{
				if(base.SetSystemInt32("MandatorId", value))
				{
					// Drops the cached Mandator so it cannot stay tied to the old MandatorId, then
					// notifies listeners of both the navigation property and the key.
					this._UpToMandatorByMandatorId = null;
					this.OnPropertyChanged("UpToMandatorByMandatorId");
					this.OnPropertyChanged("MandatorId");
				}
			}
		}		
		#endregion
		
		public override void SetProperties(IDictionary values)
		{	
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName,values[propertyName]);
			}
		}		
		
		public override void SetProperty(string name, object value)
		{
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// Null and string values go through the esStrings conversions. For example,
				// SetProperty("MandatorId", "7") stores 7, an empty string stores null, and LinkId
				// text must parse as a GUID.
				if(value == null || value is System.String)
				{
					switch (name)
					{
					
						case "LinkId": 			this.str().LinkId = (string)value; break;
						case "Bezeichnung": this.str().Bezeichnung = (string)value; break;
						case "Url": this.str().Url = (string)value; break;
						case "MandatorId": this.str().MandatorId = (string)value; break;
					}
				}
				else
				{
					// Only LinkId and MandatorId accept typed values here, and only when the
					// value's type matches exactly. A mismatched value, such as a long for
					// MandatorId, is not stored but still raises PropertyChanged. A non-string
					// value for Bezeichnung or Url matches no case and is ignored.
					switch (name)
					{
					
						case "LinkId": 
							if (value == null || value is System.Guid)
								this.LinkId = (System.Guid?)value;
							OnPropertyChanged("LinkId");
							break;
					
						case "MandatorId": 
							if (value == null || value is System.Int32)
								this.MandatorId = (System.Int32?)value;
							OnPropertyChanged("MandatorId");
							break;
					}
				}
			}
			else
			{
				// A name missing from the metadata may still be an extra column held by the
				// entity, and it is written there. Any other name throws.
				if (base.ContainsColumn(name))
					base.SetColumn(name, value);
				else
					throw new System.Exception("SetProperty Error: '" + name + "' not found");
			}
		}		
		
		#region Query Logic
				
		[CLSCompliant(false)]
		internal protected Mandator _UpToMandatorByMandatorId;
		[NonSerialized] private esStrings esstrings;	

		/// <summary>
		/// Creates the text-conversion helper on first use and keeps one per entity. It is not
		/// serialized.
		/// </summary>
		public esStrings str()
		{
			if (esstrings == null)
			{
				esstrings = new esStrings(this);
			}
			return esstrings;
		}
		
		public sealed class esStrings	
		{
			public esStrings(esFinanceLinks entity)
			{
				this.entity = entity;
			}
			
			public System.String LinkId
			{
				get
				{
					// Convert.ToString turns a null key into an empty string and a GUID into its
					// standard text form.
					return System.Convert.ToString(entity.LinkId);
				}

				set
				{
					// Null or empty text clears the key; Guid.Parse throws FormatException on other
					// text that is not a GUID.
					entity.LinkId = string.IsNullOrEmpty(value) ? null : new System.Nullable<System.Guid>(System.Guid.Parse(value));
				}
			}
			
			public System.String Bezeichnung
			{
				get
				{
					// A null name reads back as an empty string, and writing that empty string
					// back stores "" rather than null.
					System.String data = entity.Bezeichnung;
					return data == null ? string.Empty : data.ToString();
				}
				
				set
				{
					if(value == null)
						entity.Bezeichnung = null;
					else
						entity.Bezeichnung = value;
				}
			}
			
			public System.String Url
			{
				get
				{
					System.String data = entity.Url;
					return data == null ? string.Empty : data.ToString();
				}
				
				set
				{
					if(value == null)
						entity.Url = null;
					else
						entity.Url = value;
				}
			}
			
			public System.String MandatorId
			{
				get
				{
					return System.Convert.ToString(entity.MandatorId);
				}
				
				set
				{
					// A null or empty string stores null.
					// Text that is not a number throws.
					entity.MandatorId = string.IsNullOrEmpty(value) ? null : new System.Nullable<System.Int32>(System.Convert.ToInt32(value));
				}
			}
			

			private esFinanceLinks entity;
		}

		#endregion
			
		#region Query Logic
		
		protected override IMetadata Meta
		{
			get
			{
				return FinanceLinksMetadata.Meta();
			}
		}	
		
		public FinanceLinksQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new FinanceLinksQuery();
					this.InitQuery(query);
				}

				return this.query;
			}
		}
		
		/// <summary>
		/// Replaces any earlier query and wires the new one to this entity before loading, so Query
		/// returns this same instance afterwards.
		/// </summary>
		public bool Load(FinanceLinksQuery query)
		{
			this.query = query;
			this.InitQuery(query);
			return this.Query.Load();
		}

		[IgnoreDataMember]
		private FinanceLinksQuery query;
		
		/// <summary>
		/// OnLoadDelegate sends loaded data into this entity. A query that already has its own
		/// connection keeps it; otherwise it takes the entity's connection.
		/// </summary>
		protected void InitQuery(FinanceLinksQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
		
			if(!query.es2.HasConnection)
				query.es2.Connection = ((IEntity)this).Connection;
		}
		#endregion
	}
}
