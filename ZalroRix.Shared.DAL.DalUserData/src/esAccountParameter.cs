/*
 * Maps the AccountParameter row to typed nullable properties on the EntitySpaces entity base,
 * storing each value through the base Get and Set helpers. Property setters raise change events
 * only when the Set helper reports a change. Primary-key loads choose between a dynamic query and
 * a stored procedure from the access type. The dynamic path builds a fresh AccountParameterQuery,
 * attaches this entity's connection and load callback through InitQuery, and loads through the
 * query's retry wrapper. SetProperty and the nested esStrings class parse text into the typed
 * properties, and changing AccountId drops the cached related Account.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.Data;
	using System.Collections;
	using System.Data.SqlClient;
	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
	using System.Collections.Generic;
	using EntitySpaces.DynamicQuery;
 	using System.Runtime.Serialization;


	[Serializable]
	[DataContract]
	public abstract class esAccountParameter : esEntity
	{

		/// <summary>
		/// Cache for the Account reached through AccountId; the AccountId setter resets it and the
		/// UpToAccountByAccountId property refills it.
		/// </summary>
		[CLSCompliant(false)]
		protected internal Account _UpToAccountByAccountId;

		public esAccountParameter()
		{

		}

		/// <summary>
		/// Loads an entity by it's Primary Key(s) taking into account if a SqlAccessType
		/// was passed via a proper constructor or if the base esProviderSpecificMetadata SqlAccessType is set to Dynamic.
		/// If the SqlAccessType is dynamic then it is assumed the PK values are not null
		/// and then LoadByPrimaryKeyDynamic is called. If the SqlAccessType is StoredProcedure
		/// and the PK values are not null LoadByPrimaryKeyStoredProcedure is called, otherwise
		/// LoadByPrimaryKeyDynamic is called.
		/// </summary>
		/// <param name="AccountParameterId"></param>
		/// <returns>True if the entity is found, False otherwise.</returns>
		/// <remarks>If true, the entity's current collection is cleared, and the keyed data is loaded.</remarks>
		public virtual bool LoadByPrimaryKey(System.Guid AccountParameterId)
		{
			// Any access type other than DynamicSQL, not just StoredProcedure, takes the stored
			// procedure path.
			if (this.es.Connection.SqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(AccountParameterId);
			else
				return LoadByPrimaryKeyStoredProcedure(AccountParameterId);
		}

		/// <summary>
		/// Forces an immediate load from the datasource regardless of the SqlExcessType.
		/// </summary>
		/// <param name="sqlAccessType">The override SqlAccessType to use.</param>
		/// <param name="AccountParameterId"></param>
		/// <returns>True if the entity is found, False otherwise.</returns>
		public virtual bool LoadByPrimaryKey(EntitySpaces.Interfaces.esSqlAccessType sqlAccessType, System.Guid AccountParameterId)
		{
			// Same branching as above, but decided by the argument rather than by the connection.
			if (sqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(AccountParameterId);
			else
				return LoadByPrimaryKeyStoredProcedure(AccountParameterId);
		}

		#region PrimaryKey - Dynamic
		private bool LoadByPrimaryKeyDynamic(System.Guid AccountParameterId)
		{
			// Created without a connection; Load(query) runs InitQuery, which gives it this
			// entity's connection because it has none yet.
			AccountParameterQuery query = new AccountParameterQuery();
			query.Where(query.Id == AccountParameterId);
			// Load(query) also replaces this entity's cached Query, so later use of Query starts
			// from this key filter.
			return this.Load(query);
		}
		#endregion
		
		#region PrimaryKey - StoredProcedure
		private bool LoadByPrimaryKeyStoredProcedure(System.Guid AccountParameterId)
		{
				esParameters parms = new esParameters();
				// Passed under the name AccountParameterId to the procedure named by
				// es.spLoadByPrimaryKey; this path calls base.Load directly and so skips the
				// query's retry wrapper.
				parms.Add("AccountParameterId",AccountParameterId);
				return base.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}
		#endregion
		
		
		#region Properties
		
		#region AccountParameterId
		
		/// <summary>
		/// Maps to AccountParameter.Id
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Nullable<System.Guid> Id
		{
			get
			{
				// Reads the column named "Id", while the change event and the text accessors use
				// the name AccountParameterId.
				return base.GetSystemGuid("Id");
			}
			
			set	
			{
				// The event fires only when SetSystemGuid reports a change, so assigning the same
				// Guid again raises nothing.
				if( base.SetSystemGuid("Id", value) ) 
					OnPropertyChanged("AccountParameterId");
			}
		}
		
		#endregion

		#region AccountId
		
		/// <summary>
		/// Maps to AccountParameter.AccountId
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Nullable<System.Guid> AccountId
		{
			get
			{
				return base.GetSystemGuid(AccountParameterMetadata.ColumnNames.AccountId);
			}
			
			set
			{
				// A changed key invalidates the cached related Account, and both the navigation
				// property and AccountId are announced as changed.
				if( base.SetSystemGuid(AccountParameterMetadata.ColumnNames.AccountId, value) )
				{
					this._UpToAccountByAccountId = null;
					this.OnPropertyChanged("UpToAccountByAccountId");
					this.OnPropertyChanged("AccountId");
				}
			}
		}


		#endregion

		#region Checked

		[DataMember(EmitDefaultValue=false)]
		virtual public System.Nullable<System.Boolean> Checked
		{
			get
			{
				return base.GetSystemBoolean(AccountParameterMetadata.ColumnNames.Checked);
			}

			set
			{
				if( base.SetSystemBoolean(AccountParameterMetadata.ColumnNames.Checked, value) )
					OnPropertyChanged("Checked");
			}
		}		
		#endregion
		
		#region IsTargetAccount		
	
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Nullable<System.Boolean> IsTargetAccount
		{
			get
			{
				return base.GetSystemBoolean(AccountParameterMetadata.ColumnNames.IsTargetAccount);
			}

			set
			{
				if( base.SetSystemBoolean(AccountParameterMetadata.ColumnNames.IsTargetAccount, value) )
					OnPropertyChanged("IsTargetAccount");
			}
		}		
		#endregion

		#region CreditLimit

		/// <summary>
		/// The decimal properties below share one pattern: null means no value is stored, and the
		/// setter raises its event only when the base helper reports a change.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Nullable<System.Decimal> CreditLimit
		{
			get
			{
				return base.GetSystemDecimal(AccountParameterMetadata.ColumnNames.CreditLimit);
			}

			set
			{
				if( base.SetSystemDecimal(AccountParameterMetadata.ColumnNames.CreditLimit, value) )
					OnPropertyChanged("CreditLimit");
			}
		}		
		#endregion
		
		#region InterestCredit		
	
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Nullable<System.Decimal> InterestCredit
		{
			get
			{
				return base.GetSystemDecimal(AccountParameterMetadata.ColumnNames.InterestCredit);
			}

			set
			{
				if( base.SetSystemDecimal(AccountParameterMetadata.ColumnNames.InterestCredit, value) )
					OnPropertyChanged("InterestCredit");
			}
		}		
		#endregion
		
		#region InterestOverdraft		
	
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Nullable<System.Decimal> InterestOverdraft
		{
			get
			{
				return base.GetSystemDecimal(AccountParameterMetadata.ColumnNames.InterestOverdraft);
			}

			set
			{
				if( base.SetSystemDecimal(AccountParameterMetadata.ColumnNames.InterestOverdraft, value) )
					OnPropertyChanged("InterestOverdraft");
			}
		}		
		#endregion
		
		#region UpperBasicAmount		
	
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Nullable<System.Decimal> UpperBasicAmount
		{
			get
			{
				return base.GetSystemDecimal(AccountParameterMetadata.ColumnNames.UpperBasicAmount);
			}

			set
			{
				if( base.SetSystemDecimal(AccountParameterMetadata.ColumnNames.UpperBasicAmount, value) )
					OnPropertyChanged("UpperBasicAmount");
			}
		}		
		#endregion
		
		#region LowerBasicAmount		
	
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Nullable<System.Decimal> LowerBasicAmount
		{
			get
			{
				return base.GetSystemDecimal(AccountParameterMetadata.ColumnNames.LowerBasicAmount);
			}

			set
			{
				if( base.SetSystemDecimal(AccountParameterMetadata.ColumnNames.LowerBasicAmount, value) )
					OnPropertyChanged("LowerBasicAmount");
			}
		}		
		#endregion
		
		#region SuggestedMovementAmount		
	
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Nullable<System.Decimal> SuggestedMovementAmount
		{
			get
			{
				return base.GetSystemDecimal(AccountParameterMetadata.ColumnNames.SuggestedMovementAmount);
			}

			set
			{
				if( base.SetSystemDecimal(AccountParameterMetadata.ColumnNames.SuggestedMovementAmount, value) )
					OnPropertyChanged("SuggestedMovementAmount");
			}
		}		
		#endregion
		#endregion

		#region String Properties

		public override void SetProperties(System.Collections.IDictionary values)
		{
			// Applies each entry through SetProperty in the dictionary's enumeration order, so an
			// unknown key throws part-way with earlier entries already set.
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		public override void SetProperty(string name, object value)
		{
			// Names the metadata knows as properties get typed handling; other names fall back to
			// raw column access, and a name matching neither throws.
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// Text or null goes through the esStrings parsers; for example "12.5" for
				// CreditLimit becomes 12.5m via Convert.ToDecimal, which follows the current
				// culture.
				if (value == null || value is System.String)
				{
					switch (name)
					{
						case "AccountParameterId": this.str().AccountParameterId = (string)value; break;							
						case "AccountId": this.str().AccountId = (string)value; break;							
						case "Checked": this.str().Checked = (string)value; break;							
						case "IsTargetAccount": this.str().IsTargetAccount = (string)value; break;							
						case "CreditLimit": this.str().CreditLimit = (string)value; break;							
						case "InterestCredit": this.str().InterestCredit = (string)value; break;							
						case "InterestOverdraft": this.str().InterestOverdraft = (string)value; break;							
						case "UpperBasicAmount": this.str().UpperBasicAmount = (string)value; break;							
						// LowerBasicAmount is parsed here directly with Convert.ToDecimal rather
						// than through str(); null gives null.
						case "LowerBasicAmount": this.LowerBasicAmount = (value == null) ? (System.Nullable<System.Decimal>)null : System.Convert.ToDecimal((string)value); break;
						case "SuggestedMovementAmount": this.str().SuggestedMovementAmount = (string)value; break;							
					}
				}
				else
				{
				// Non-text values are assigned only when their runtime type matches the property,
				// and the change event below fires either way; an int 5 for CreditLimit fails the
				// Decimal check and leaves CreditLimit as it was.
				switch (name)
				{
					case "AccountParameterId":
						if (value == null || value is System.Guid)
							this.Id = (System.Nullable<System.Guid>)value;
						// Raised even when the typed setter has already raised it, so a real
						// change can produce this event twice.
						OnPropertyChanged("AccountParameterId");
						break;
					case "AccountId":
						if (value == null || value is System.Guid)
							this.AccountId = (System.Nullable<System.Guid>)value;
						OnPropertyChanged("AccountId");
						break;
					case "Checked":
						if (value == null || value is System.Boolean)
							this.Checked = (System.Nullable<System.Boolean>)value;
						OnPropertyChanged("Checked");
						break;
					case "IsTargetAccount":
						if (value == null || value is System.Boolean)
							this.IsTargetAccount = (System.Nullable<System.Boolean>)value;
						OnPropertyChanged("IsTargetAccount");
						break;
					case "CreditLimit":
						if (value == null || value is System.Decimal)
							this.CreditLimit = (System.Nullable<System.Decimal>)value;
						OnPropertyChanged("CreditLimit");
						break;
					case "InterestCredit":
						if (value == null || value is System.Decimal)
							this.InterestCredit = (System.Nullable<System.Decimal>)value;
						OnPropertyChanged("InterestCredit");
						break;
					case "InterestOverdraft":
						if (value == null || value is System.Decimal)
							this.InterestOverdraft = (System.Nullable<System.Decimal>)value;
						OnPropertyChanged("InterestOverdraft");
						break;
					case "UpperBasicAmount":
						if (value == null || value is System.Decimal)
							this.UpperBasicAmount = (System.Nullable<System.Decimal>)value;
						OnPropertyChanged("UpperBasicAmount");
						break;
					case "LowerBasicAmount":
						if (value == null || value is System.Decimal)
							this.LowerBasicAmount = (System.Nullable<System.Decimal>)value;
						OnPropertyChanged("LowerBasicAmount");
						break;
					case "SuggestedMovementAmount":
						if (value == null || value is System.Decimal)
							this.SuggestedMovementAmount = (System.Nullable<System.Decimal>)value;
						OnPropertyChanged("SuggestedMovementAmount");
						break;
				}
				}
			}
			else if (base.ContainsColumn(name))
			{
				// Columns that are not mapped properties are written raw, with no parsing and no
				// change event from this method.
				base.SetColumn(name, value);
			}
			else
				throw new Exception("SetProperty Error: '" + name + "' not found");
		}

		public esStrings str()
		{
			// Created on first use and then reused; the field is NonSerialized, so after
			// deserialization it starts null and is rebuilt here.
			if (esstrings == null)
			{
				esstrings = new esStrings(this);
			}
			return esstrings;
		}

		protected override IMetadata Meta
		{
			get { return AccountParameterMetadata.Meta(); }
		}

		#endregion

		#region Query Logic
		protected void InitQuery(AccountParameterQuery query)
		{
			// Routes loaded data back into this entity through OnQueryLoaded.
			query.OnLoadDelegate = this.OnQueryLoaded;
			// A connection the query already has is kept, so a query built with a KindOfDB
			// constructor stays on its own database.
			if(!query.es2.HasConnection)
				query.es2.Connection = ((IEntity)this).Connection;
		}
		/// <summary>
		/// Excluded from data-contract serialization, so after such a round trip it is null and
		/// Query builds a new one.
		/// </summary>
		[IgnoreDataMember]
		private AccountParameterQuery query;
		#endregion

		/// <summary>
		/// Used internally for retrieving AccountParameterQuery objects.
		/// </summary>
		public AccountParameterQuery Query
		{
			get
			{
				// The query is created once and reused, so Where conditions added through Query
				// stay on it for later loads.
				if (this.query == null)
				{
					this.query = new AccountParameterQuery();
					this.InitQuery(query);
				}
				return this.query;
			}
		}


		/// <summary>
		/// This method is obsolete, use Query.Load() or a more explicitly named load.
		/// </summary>
		public bool Load(AccountParameterQuery query)
		{
			// Replaces the cached query with the one passed in before loading, so this.Query
			// returns that same object afterwards.
			this.query = query;			
			this.InitQuery(this.query);
			// Goes to AccountParameterQuery.Load, which wraps the base load in the retry helper.
			return this.Query.Load();
		}


		#region esStrings
		public sealed class esStrings
		{
			public esStrings(esAccountParameter entity)
			{
				// Holds a reference to the entity, so reads and writes go straight to its current
				// values.
				this.entity = entity;
			}
			#region Properties		
		
			public System.String AccountParameterId
			{
				get
				{
					System.Nullable<System.Guid> data = entity.Id;
					// Null maps to an empty string, and the setter treats an empty string as null,
					// so writing it back clears the value.
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{
					// Null or empty text clears the key; new Guid throws FormatException for other
					// text that is not a Guid.
					entity.Id = string.IsNullOrEmpty(value) ? (System.Nullable<System.Guid>)null : new System.Guid(value);
				}
			}
			
			public System.String AccountId
			{
				get
				{
					System.Nullable<System.Guid> data = entity.AccountId;
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{
					// Same rules as the key: empty text clears the value, and text that is not a
					// Guid throws FormatException.
					entity.AccountId = string.IsNullOrEmpty(value) ? (System.Nullable<System.Guid>)null : new System.Guid(value);
				}
			}
			
			public System.String CreditLimit
			{
				get
				{
					System.Nullable<System.Decimal> data = entity.CreditLimit;
					// Decimals are formatted here and parsed by the setter using the current
					// culture, so text from this getter reads back to the same value under the
					// same culture.
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.CreditLimit = string.IsNullOrEmpty(value) ? (System.Nullable<System.Decimal>)null : System.Convert.ToDecimal(value);
				}
			}
			
			public System.String InterestCredit
			{
				get
				{
					System.Nullable<System.Decimal> data = entity.InterestCredit;
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.InterestCredit = string.IsNullOrEmpty(value) ? (System.Nullable<System.Decimal>)null : System.Convert.ToDecimal(value);
				}
			}
			
			public System.String InterestOverdraft
			{
				get
				{
					System.Nullable<System.Decimal> data = entity.InterestOverdraft;
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.InterestOverdraft = string.IsNullOrEmpty(value) ? (System.Nullable<System.Decimal>)null : System.Convert.ToDecimal(value);
				}
			}
			
			public System.String Checked
			{
				get
				{
					System.Nullable<System.Boolean> data = entity.Checked;
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{
					// Only null clears Checked; any other text goes to Convert.ToBoolean, which
					// accepts "True" or "False" in any letter case.
					entity.Checked = (value == null) ? (System.Nullable<System.Boolean>)null : System.Convert.ToBoolean(value);
				}
			}
			
			public System.String IsTargetAccount
			{
				get
				{
					System.Nullable<System.Boolean> data = entity.IsTargetAccount;
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.IsTargetAccount = (value == null) ? (System.Nullable<System.Boolean>)null : System.Convert.ToBoolean(value);
				}
			}
			
			public System.String UpperBasicAmount
			{
				get
				{
					System.Nullable<System.Decimal> data = entity.UpperBasicAmount;
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.UpperBasicAmount = string.IsNullOrEmpty(value) ? (System.Nullable<System.Decimal>)null : System.Convert.ToDecimal(value);
				}
			}
			
			public System.String SuggestedMovementAmount
			{
				get
				{
					System.Nullable<System.Decimal> data = entity.SuggestedMovementAmount;
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.SuggestedMovementAmount = string.IsNullOrEmpty(value) ? (System.Nullable<System.Decimal>)null : System.Convert.ToDecimal(value);
				}
			}
			

			#endregion
		
			#region Private Members
			private esAccountParameter entity;
			#endregion
		}
		#endregion
		
		[NonSerialized]
		private esStrings esstrings = null;
	}
}
