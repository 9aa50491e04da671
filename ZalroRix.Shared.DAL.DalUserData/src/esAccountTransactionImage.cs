/*
 * Base entity for one AccountTransactionImage row: a Guid key, a Guid link to an account
 * transaction, a file name and type, and the image bytes. Typed properties read and write columns
 * through esEntity helpers, and notify listeners only when the helper reports a change. Loading by
 * key runs either a dynamic query or a stored procedure, chosen by access type. The dynamic path
 * goes through Load(query), where InitQuery wires the query so its results land in this entity.
 * SetProperty and the esStrings view allow untyped and text-based assignment.
 */
using System;
using System.Data;
using System.Collections;
using System.Data.SqlTypes;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[System.Runtime.Serialization.DataContractAttribute]
	abstract public class esAccountTransactionImage : esEntity
	{		
		/// <summary>
		/// Cached related AccountTransaction for AccountTransactionId. The AccountTransactionId
		/// setter clears it whenever the key changes.
		/// </summary>
		[CLSCompliant(false)]
		protected internal AccountTransaction _UpToAccountTransactionByAccountTransactionId;
		
		/// <summary>
		/// The choice follows the access type of the entity's own connection; the overload below
		/// lets the caller pick it instead.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.Guid accountTransactionImageId)
		{
			if(base.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(accountTransactionImageId);
			else
				return LoadByPrimaryKeyStoredProcedure(accountTransactionImageId);
		}

        public virtual bool LoadByPrimaryKey(EntitySpaces.Interfaces.esSqlAccessType sqlAccessType, System.Guid accountTransactionImageId)
        {
            if (sqlAccessType == esSqlAccessType.DynamicSQL)
                return LoadByPrimaryKeyDynamic(accountTransactionImageId);
            else
                return LoadByPrimaryKeyStoredProcedure(accountTransactionImageId);
        }

		/// <summary>
		/// Builds a fresh query filtered on the key and loads it through Load(query), which also
		/// makes it this entity's stored query.
		/// </summary>
		private bool LoadByPrimaryKeyDynamic(System.Guid accountTransactionImageId)
		{
			  AccountTransactionImageQuery query = new AccountTransactionImageQuery();
			  query.Where(query.AccountTransactionImageId == accountTransactionImageId);
			  return Load(query);
		}
		
		/// <summary>
		/// Passes the key as parameter AccountTransactionImageId to the procedure named by
		/// es.spLoadByPrimaryKey.
		/// </summary>
		private bool LoadByPrimaryKeyStoredProcedure(System.Guid accountTransactionImageId)
		{
			esParameters parms = new esParameters();
			parms.Add("AccountTransactionImageId", accountTransactionImageId);
			return Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}
		
		#region Properties
		
			
		/// <summary>
		/// Maps to AccountTransactionImage.AccountTransactionImageId
		/// </summary> 
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		virtual public System.Guid? AccountTransactionImageId
		{
			get
			{
				return base.GetSystemGuid(AccountTransactionImageMetadata.ColumnNames.AccountTransactionImageId);
			}
			
			set
			{
				// The helper's result gates the notification, so a set that the helper reports as
				// no change raises nothing.
				if(base.SetSystemGuid(AccountTransactionImageMetadata.ColumnNames.AccountTransactionImageId, value))
					OnPropertyChanged("AccountTransactionImageId");
			}
		}
		
			
		/// <summary>
		/// Maps to AccountTransactionImage.AccountTransactionId
		/// </summary> 
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		virtual public System.Guid? AccountTransactionId
		{
			get
			{
				return base.GetSystemGuid(AccountTransactionImageMetadata.ColumnNames.AccountTransactionId);
			}
			
			set
			{
				if(base.SetSystemGuid(AccountTransactionImageMetadata.ColumnNames.AccountTransactionId, value))
				{
					// A changed key makes any cached parent out of date, so it is dropped and
					// listeners are told to read it again before the id's own notification goes
					// out.
					this._UpToAccountTransactionByAccountTransactionId = null;
					this.OnPropertyChanged("UpToAccountTransactionByAccountTransactionId");
					OnPropertyChanged("AccountTransactionId");
				}
			}
		}
		
			
		/// <summary>
		/// Maps to AccountTransactionImage.Filename
		/// </summary> 
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		virtual public System.String Filename
		{
			get
			{
				return base.GetSystemString(AccountTransactionImageMetadata.ColumnNames.Filename);
			}
			
			set
			{
				if(base.SetSystemString(AccountTransactionImageMetadata.ColumnNames.Filename, value))
					OnPropertyChanged("Filename");
			}
		}
		
			
		/// <summary>
		/// Maps to AccountTransactionImage.Filetype
		/// </summary> 
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		virtual public System.String Filetype
		{
			get
			{
				return base.GetSystemString(AccountTransactionImageMetadata.ColumnNames.Filetype);
			}
			
			set
			{
				if(base.SetSystemString(AccountTransactionImageMetadata.ColumnNames.Filetype, value))
					OnPropertyChanged("Filetype");
			}
		}
		
			
		/// <summary>
		/// Maps to AccountTransactionImage.SlipImage
		/// </summary> 
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		virtual public System.Byte[] SlipImage
		{
			get
			{
				return base.GetSystemByteArray(AccountTransactionImageMetadata.ColumnNames.SlipImage);
			}
			
			set
			{
				if(base.SetSystemByteArray(AccountTransactionImageMetadata.ColumnNames.SlipImage, value))
					OnPropertyChanged("SlipImage");
			}
		}
		
		#endregion
		
		#region String Properties

		/// <summary>
		/// Text view over the entity. Guid properties convert to and from strings, string
		/// properties pass through, and SlipImage has no text form here.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esAccountTransactionImage entity)
			{
				this.entity = entity;
			}
			
			public System.String AccountTransactionImageId
			{
				get
				{
					// Convert.ToString on a null Guid? uses the object overload and returns an
					// empty string, so a missing id reads as "" rather than null.
					System.Guid? data = entity.AccountTransactionImageId;
					return System.Convert.ToString(data);
				}
				
				set
				{
					// new Guid(string) throws on badly formed text. Null or empty text clears the value.
					if (value == null || value.Length == 0) entity.AccountTransactionImageId = null;
					else entity.AccountTransactionImageId = new System.Guid(value);
				}
			}
			
			public System.String AccountTransactionId
			{
				get
				{
					System.Guid? data = entity.AccountTransactionId;
					return System.Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0) entity.AccountTransactionId = null;
					else entity.AccountTransactionId = new System.Guid(value);
				}
			}
			
			public System.String Filename
			{
				get
				{
					System.String data = entity.Filename;
					// Unlike the Guid getters, a null string stays null.
					return data == null ? null : data.ToString();
				}
				
				set
				{
					entity.Filename = System.Convert.ToString(value);
				}
			}
			
			public System.String Filetype
			{
				get
				{
					System.String data = entity.Filetype;
					return data == null ? null : data.ToString();
				}
				
				set
				{
					entity.Filetype = System.Convert.ToString(value);
				}
			}
			
						
			private esAccountTransactionImage entity;
		}
		#endregion
		
		/// <summary>
		/// Sets all the values in the properties array
		/// </summary>
		/// <param name="values"></param>
		public override void SetProperties(IDictionary values)
		{
			// The foreach casts each key to string, so a dictionary with a non-string key throws
			// InvalidCastException.
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		/// <summary>
		/// Overrides the SetProperty() method to throw an exception for an unknown key
		/// </summary>
		public override void SetProperty(string name, object value)
		{
			// A name that is not a mapped property may still be an extra column loaded by a query;
			// those go to SetColumn, and any other name throws.
			if (this.Meta.Columns.FindByPropertyName(name) == null)
			{
				if(this.ContainsColumn(name))
				{
					base.SetColumn(name, value);
				}
				else
				{
					throw new Exception("SetProperty Error: '" + name + "' not found");
				}
			}
			else
			{
				// Null and string values are routed through str(), so a null Guid assignment clears
				// the value, and a string for SlipImage is silently ignored.
				if (value == null || value is System.String)
				{
					switch (name)
					{
						case "AccountTransactionImageId":
							this.str().AccountTransactionImageId = (System.String)value;
							break;
						case "AccountTransactionId":
							this.str().AccountTransactionId = (System.String)value;
							break;
						case "Filename":
							this.str().Filename = (System.String)value;
							break;
						case "Filetype":
							this.str().Filetype = (System.String)value;
							break;
						default:
							break;
					}
				}
				else
				{
					// Only a value of the column's own type is assigned; anything else is ignored,
					// but OnPropertyChanged still fires. Example:
					// SetProperty("AccountTransactionId", 42) changes nothing and still raises the
					// event. A real change raises it twice, once from the setter and once here.
					// Filename and Filetype with a non-string value fall to default and are
					// ignored.
					switch (name)
					{
						case "AccountTransactionImageId":
						{
							if(value == null || value is System.Guid)
								this.AccountTransactionImageId = (System.Guid?)value;
							OnPropertyChanged("AccountTransactionImageId");
							
							break;
						}
					
						case "AccountTransactionId":
						{
							if(value == null || value is System.Guid)
								this.AccountTransactionId = (System.Guid?)value;
							OnPropertyChanged("AccountTransactionId");
							
							break;
						}
					
						case "SlipImage":
						{
							if(value == null || value is Byte[])
								this.SlipImage = (Byte[])value;
							OnPropertyChanged("SlipImage");
							
							break;
						}
					
						default:
							break;
					}
				}
			}
		}
		
		/// <summary>
		/// Provides access to the strongly typed properties.
		/// </summary> 
		public esStrings str()
		{
			// Created on first use and kept. The field is NonSerialized, so after deserialization
			// it is created again on demand.
			if(esstrings == null)
				esstrings = new esStrings(this);
			return esstrings;
		}

		[NonSerialized()]
		private esStrings esstrings;
		
		protected override IMetadata Meta
		{
			// Columns come from the shared AccountTransactionImageMetadata instance, so the
			// entity, its collection and its query all see the same column list.
			get { return AccountTransactionImageMetadata.Meta(); }
		}

		public AccountTransactionImageQuery Query
		{
		// Created and wired the first time it is read; Load(query) replaces it.
		get { if (query == null) {query = new AccountTransactionImageQuery(); InitQuery(query);}; return query; }
		}

		/// <summary>
		/// Quick access to query
		/// </summary>
        /// <param name="query"></param>
		public bool Load(AccountTransactionImageQuery query)
		{
			// The given query becomes the stored query, so a later read of Query returns it.
			this.query = query;
			this.InitQuery(this.query);
			return this.query.Load();
		}
		
		protected void InitQuery(AccountTransactionImageQuery query)
		{
			// OnQueryLoaded receives the loaded data, which is how query results fill this entity.
			query.OnLoadDelegate = this.OnQueryLoaded;

			// A connection already on the query is kept; only a query without one borrows the
			// entity's connection.
			if (!query.es2.HasConnection)
				query.es2.Connection = ((IEntity)this).Connection;
		}

		[System.Runtime.Serialization.IgnoreDataMember]
		AccountTransactionImageQuery query;
	}

}
