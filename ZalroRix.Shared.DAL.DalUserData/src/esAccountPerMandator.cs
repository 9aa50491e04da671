/*
 * Base class for the entity that links an Account to a Mandator, holding the link key, both
 * foreign keys and an Active flag in EntitySpaces column storage. Loading by primary key goes
 * through either a dynamic query or a stored procedure, depending on the access type. Typed
 * setters raise change notifications and drop the cached related object when a foreign key
 * changes. The nested esStrings view converts each property to and from text, and SetProperty uses
 * it for null or string input. Query and Load(query) attach the query to this entity's connection
 * and load callback before it runs.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using System.Runtime.Serialization;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[DataContract]
	public abstract class esAccountPerMandator : esEntity
	{
		/// <summary>
		/// Cached related Account; the AccountId setter resets it to null so an object for the old
		/// key is not kept.
		/// </summary>
		[CLSCompliant(false)]
		internal protected Account _UpToAccountByAccountId;

		/// <summary>
		/// Cached related Mandator; reset to null whenever the MandatorId setter reports a change.
		/// </summary>
		[CLSCompliant(false)]
		internal protected Mandator _UpToMandatorByMandatorId;

		/// <summary>
		/// Text view created on the first str() call. Because it is NonSerialized, str() recreates
		/// it lazily after deserialization.
		/// </summary>
		[NonSerialized]
		private esStrings esstrings;

		/// <summary>
		/// Excluded from the data contract; created lazily by Query or replaced by Load.
		/// </summary>
		[IgnoreDataMember]
		private AccountPerMandatorQuery query;

		public esAccountPerMandator()
		{
		}

		#region LoadByPrimaryKey
		/// <summary>
		/// Picks the load path from the connection's access type: DynamicSQL builds a WHERE query,
		/// and any other type calls the stored procedure.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.Guid accountPerMandatorId)
		{
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(accountPerMandatorId);
			else
				return LoadByPrimaryKeyStoredProcedure(accountPerMandatorId);
		}

		/// <summary>
		/// Same choice, but the caller supplies the access type instead of the connection.
		/// </summary>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Guid accountPerMandatorId)
		{
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(accountPerMandatorId);
			else
				return LoadByPrimaryKeyStoredProcedure(accountPerMandatorId);
		}

		private bool LoadByPrimaryKeyDynamic(System.Guid accountPerMandatorId)
		{
			AccountPerMandatorQuery query = new AccountPerMandatorQuery();
			// The == here builds the WHERE condition through the query API rather than comparing
			// values. Load then makes this query the entity's stored query.
			query.Where(query.AccountPerMandatorId == accountPerMandatorId);
			return this.Load(query);
		}

		private bool LoadByPrimaryKeyStoredProcedure(System.Guid accountPerMandatorId)
		{
			esParameters parms = new esParameters();
			// The parameter name must match what the load-by-key stored procedure expects.
			parms.Add("AccountPerMandatorId", accountPerMandatorId);
			return this.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}
		#endregion

		#region Properties

		[DataMember(EmitDefaultValue = false)]
		public virtual System.Guid? AccountPerMandatorId
		{
			get
			{
				return base.GetSystemGuid("AccountPerMandatorId");
			}

			set
			{
				// The notification is raised only when the base setter returns true.
				if (base.SetSystemGuid("AccountPerMandatorId", value))
				{
					OnPropertyChanged("AccountPerMandatorId");
				}
			}
		}

		[DataMember(EmitDefaultValue = false)]
		public virtual System.Int32? MandatorId
		{
			get
			{
				return base.GetSystemInt32("MandatorId");
			}

			set
			{
				if (base.SetSystemInt32("MandatorId", value))
				{
					// Dropping the cached Mandator and announcing UpToMandatorByMandatorId tells
					// bindings the related object no longer matches the new key.
					this._UpToMandatorByMandatorId = null;
					this.OnPropertyChanged("UpToMandatorByMandatorId");
					OnPropertyChanged("MandatorId");
				}
			}
		}

		[DataMember(EmitDefaultValue = false)]
		public virtual System.Guid? AccountId
		{
			get
			{
				return base.GetSystemGuid("AccountId");
			}

			set
			{
				if (base.SetSystemGuid("AccountId", value))
				{
					this._UpToAccountByAccountId = null;
					this.OnPropertyChanged("UpToAccountByAccountId");
					OnPropertyChanged("AccountId");
				}
			}
		}

		[DataMember(EmitDefaultValue = false)]
		public virtual System.Boolean? Active
		{
			get
			{
				return base.GetSystemBoolean("Active");
			}

			set
			{
				if (base.SetSystemBoolean("Active", value))
				{
					OnPropertyChanged("Active");
				}
			}
		}

		#endregion

		#region .str() Properties

		/// <summary>
		/// Applies each key through SetProperty, so an unknown key throws partway through and
		/// leaves the keys handled before it already set.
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
			// Metadata is searched by property name first. A name that is not a property but is a
			// loaded column goes to SetColumn, and any other name throws.
			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
			if (col != null)
			{
				// Null or text goes through the esStrings parsers. For example, "42" for
				// MandatorId becomes 42, and null clears the value.
				if (value == null || value is System.String)
				{
					switch (name)
					{
						case "AccountPerMandatorId": this.str().AccountPerMandatorId = (string)value; break;
						case "MandatorId": this.str().MandatorId = (string)value; break;
						case "AccountId": this.str().AccountId = (string)value; break;
						case "Active": this.str().Active = (string)value; break;
					}
				}
				else
				{
					// A typed value is assigned only when its runtime type matches exactly, so a
					// long passed for MandatorId is not assigned; the notification below is raised
					// in either case.
					switch (name)
					{
						case "AccountPerMandatorId":
							if (value == null || value is System.Guid)
								this.AccountPerMandatorId = (System.Guid?)value;
							OnPropertyChanged("AccountPerMandatorId");
							break;

						case "MandatorId":
							if (value == null || value is System.Int32)
								this.MandatorId = (System.Int32?)value;
							OnPropertyChanged("MandatorId");
							break;

						case "AccountId":
							if (value == null || value is System.Guid)
								this.AccountId = (System.Guid?)value;
							OnPropertyChanged("AccountId");
							break;

						case "Active":
							if (value == null || value is System.Boolean)
								this.Active = (System.Boolean?)value;
							OnPropertyChanged("Active");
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
		/// Returns the same esStrings instance on every call once it has been created.
		/// </summary>
		public esStrings str()
		{
			if (esstrings == null)
			{
				esstrings = new esStrings(this);
			}
			return esstrings;
		}

		sealed public class esStrings
		{
			public esStrings(esAccountPerMandator entity)
			{
				this.entity = entity;
			}

			public System.String AccountPerMandatorId
			{
				get
				{
					// Convert.ToString of a null key yields an empty string, the same result the
					// AccountId getter produces explicitly.
					return Convert.ToString(entity.AccountPerMandatorId);
				}

				set
				{
					// Null text clears the key; new Guid throws for badly formatted text.
					if (string.IsNullOrEmpty(value)) entity.AccountPerMandatorId = null;
					else entity.AccountPerMandatorId = new Guid(value);
				}
			}

			public System.String MandatorId
			{
				get
				{
					return Convert.ToString(entity.MandatorId);
				}

				set
				{
					// Null or empty text clears the key; Convert.ToInt32 throws FormatException
					// for other text that is not a number.
					if (String.IsNullOrEmpty(value)) entity.MandatorId = null;
					else entity.MandatorId = Convert.ToInt32(value);
				}
			}

			public System.String AccountId
			{
				get
				{
					System.Guid? data = entity.AccountId;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}

				set
				{
					// Null text maps back to a null key.
					if (string.IsNullOrEmpty(value)) entity.AccountId = null;
					else entity.AccountId = new Guid(value);
				}
			}

			public System.String Active
			{
				get
				{
					return Convert.ToString(entity.Active);
				}

				set
				{
					// Convert.ToBoolean accepts only "True" or "False" (case-insensitive); null
					// clears the flag.
					if (value == null) entity.Active = null;
					else entity.Active = Convert.ToBoolean(value);
				}
			}

			private esAccountPerMandator entity;
		}

		#endregion

		#region Query Logic

		protected override IMetadata Meta
		{
			// Entity metadata comes from the AccountPerMandatorMetadata singleton.
			get { return AccountPerMandatorMetadata.Meta(); }
		}

		/// <summary>
		/// Created on first access and wired by InitQuery, so filters added to it load into this
		/// entity.
		/// </summary>
		public AccountPerMandatorQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new AccountPerMandatorQuery();
					InitQuery(this.query);
				}

				return this.query;
			}
		}

		/// <summary>
		/// Replaces the stored query and wires it, then runs it through the Query getter, which now
		/// returns that same object.
		/// </summary>
		public bool Load(AccountPerMandatorQuery query)
		{
			this.query = query;
			InitQuery(this.query);
			return this.Query.Load();
		}

		/// <summary>
		/// Sets OnQueryLoaded as the load callback so results populate this entity. A connection
		/// the query already has is kept; the entity's connection is used only when the query has
		/// none.
		/// </summary>
		protected void InitQuery(AccountPerMandatorQuery query)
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
