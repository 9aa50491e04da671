/*
 * Base entity for a ContractDtaOrder row. Its typed nullable properties read and write column
 * values through the EntitySpaces base getters and setters keyed by ColumnNames, and they raise
 * change notifications only when a setter reports a change. Loading by key uses either dynamic SQL
 * or a stored procedure; the dynamic path goes through Load(query), which binds the query to this
 * entity before it runs. SetProperty assigns values by name, from strings or typed values, with
 * strings converted by the nested esStrings helper. Metadata comes from the shared
 * ContractDtaOrderMetadata instance.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Runtime.Serialization;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[DataContract, Serializable]
	abstract public class esContractDtaOrder : esEntity
	{
		/// <summary>
		/// Cached related Contract for ContractId; the ContractId setter clears it whenever the
		/// value changes.
		/// </summary>
		[CLSCompliant(false)]
		protected internal Contract _UpToContractByContractId;

		public esContractDtaOrder()
		{
		}

		#region Quick Access Methods
		
		/// <summary>
		/// Picks the load path from the entity's connection setting; any access type other than
		/// DynamicSQL uses the stored procedure.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.Guid contractDtaOrderId)
		{
			if (base.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(contractDtaOrderId);
			else
				return LoadByPrimaryKeyStoredProcedure(contractDtaOrderId);
		}

		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Guid contractDtaOrderId)
		{
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(contractDtaOrderId);
			else
				return LoadByPrimaryKeyStoredProcedure(contractDtaOrderId);
		}

		private bool LoadByPrimaryKeyDynamic(System.Guid contractDtaOrderId)
		{
			// This new query replaces any query the entity already held, because Load stores it in
			// the query field.
			ContractDtaOrderQuery query = new ContractDtaOrderQuery();
			query.Where(query.ContractDtaOrderId == contractDtaOrderId);
			return this.Load(query);
		}
		
		private bool LoadByPrimaryKeyStoredProcedure(System.Guid contractDtaOrderId)
		{
			esParameters parms = new esParameters();
			// The parameter is named after the key column, and the procedure name is read from
			// base.es.spLoadByPrimaryKey.
			parms.Add("ContractDtaOrderId",contractDtaOrderId);
			return base.Load(esQueryType.StoredProcedure, base.es.spLoadByPrimaryKey, parms);
		}
		#endregion
		
		#region Properties
		
		[DataMember(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Guid> ContractDtaOrderId
		{
			get
			{
				return base.GetSystemGuid(ContractDtaOrderMetadata.ColumnNames.ContractDtaOrderId);
			}
			
			set
			{
				// OnPropertyChanged runs only when SetSystemGuid returns true.
				if(base.SetSystemGuid(ContractDtaOrderMetadata.ColumnNames.ContractDtaOrderId, value))
					this.OnPropertyChanged("ContractDtaOrderId");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Int32> ContractId
		{
			get
			{
				return base.GetSystemInt32(ContractDtaOrderMetadata.ColumnNames.ContractId);
			}
			
			set
			{
				// When a change is reported, the cached Contract is dropped and two notifications
				// fire, first for UpToContractByContractId and then for ContractId.
				if(base.SetSystemInt32(ContractDtaOrderMetadata.ColumnNames.ContractId, value))
				{
					this._UpToContractByContractId = null;
					this.OnPropertyChanged("UpToContractByContractId");
					this.OnPropertyChanged("ContractId");
				}
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		public virtual System.Nullable<System.DateTime> Issued
		{
			get
			{
				return base.GetSystemDateTime(ContractDtaOrderMetadata.ColumnNames.Issued);
			}
			
			set
			{
				if(base.SetSystemDateTime(ContractDtaOrderMetadata.ColumnNames.Issued, value))
					this.OnPropertyChanged("Issued");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		public virtual System.String DtaOrderId
		{
			get
			{
				return base.GetSystemString(ContractDtaOrderMetadata.ColumnNames.DtaOrderId);
			}
			
			set
			{
				if(base.SetSystemString(ContractDtaOrderMetadata.ColumnNames.DtaOrderId, value))
					this.OnPropertyChanged("DtaOrderId");
			}
		}
		
		#endregion

		
		#region Source Based Properties
		
		/// <summary>
		/// Applies each key in the dictionary's key order through SetProperty. A non-string key
		/// throws InvalidCastException in the foreach, and an unknown name throws after the earlier
		/// keys have already been applied.
		/// </summary>
		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		public override void SetProperty(string name, object value)
		{
			// Names known to the metadata are assigned through the typed properties; other names
			// fall back to columns the base already holds, and any other name throws.
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// DtaOrderId is a string, so it is only handled here; a null value routes through
				// str() too, where it clears the column.
				if (value == null || value is System.String)
				{
					switch (name)
					{
						case "ContractDtaOrderId" : this.str().ContractDtaOrderId = (string)value; break;
						case "ContractId" : this.str().ContractId = (string)value; break;
						case "Issued" : this.str().Issued = (string)value; break;
						case "DtaOrderId" : this.str().DtaOrderId = (string)value; break;
					}
				}
				else
				{
					// A non-string value must match the exact runtime type. For ContractId, a long
					// 5 has type "System.Int64", so nothing is assigned, yet
					// OnPropertyChanged("ContractId") still fires. A non-string value for
					// DtaOrderId matches no case and is ignored.
					switch (name)
					{
						case "ContractDtaOrderId":
						
							if (value == null || value.GetType().ToString() == "System.Guid")
								this.ContractDtaOrderId = (System.Nullable<System.Guid>)value;
							this.OnPropertyChanged("ContractDtaOrderId");
							break;
							
						case "ContractId":
						
							if (value == null || value.GetType().ToString() == "System.Int32")
								this.ContractId = (System.Nullable<System.Int32>)value;
							this.OnPropertyChanged("ContractId");
							break;
							
						case "Issued":
						
							if (value == null || value.GetType().ToString() == "System.DateTime")
								this.Issued = (System.Nullable<System.DateTime>)value;
							this.OnPropertyChanged("Issued");
							break;
					}
				}
			}
			else if (base.ContainsColumn(name))
			{
				base.SetColumn(name, value);
			}
			else
			{
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}
		#endregion
		

		#region String Properties
		
		/// <summary>
		/// Creates the helper once and reuses it. The field is NonSerialized, so after
		/// deserialization it is null and is rebuilt on the next call.
		/// </summary>
		public esStrings str()
		{
			if (this.esstrings == null)
				this.esstrings = new esStrings(this);
			
			return this.esstrings;
		}

		/// <summary>
		/// This nested class is used to set and get type library (string) values.
		/// </summary>
		public sealed class esStrings
		{
			#region Constructors
			
			private esContractDtaOrder entity;
			public esStrings(esContractDtaOrder entity)
			{
				this.entity = entity;
			}
			#endregion
			
			#region Public String Properties
			
			public System.String ContractDtaOrderId
			{
				get
				{
					System.Nullable<System.Guid> data = entity.ContractDtaOrderId;
					// Null becomes an empty string; otherwise the Guid's default text form is
					// returned.
					return (data == null) ? System.String.Empty : data.ToString();
				}
				
				set
				{
					// A null or empty string clears the column; a malformed string throws
					// FormatException from the Guid constructor.
					if (System.String.IsNullOrEmpty(value)) { entity.ContractDtaOrderId = null; return; }
					System.Nullable<System.Guid> data = new System.Nullable<System.Guid>(new Guid(value));
					entity.ContractDtaOrderId = data;
				}
			}
			
			public System.String ContractId
			{
				get
				{
					System.Nullable<System.Int32> data = entity.ContractId;
					// Example: a ContractId of 42 gives "42", and null gives "".
					return (data == null) ?  System.String.Empty : data.ToString();
				}
				
				set
				{
					// A null or empty string clears the column rather than storing 0.
					if (System.String.IsNullOrEmpty(value)) { entity.ContractId = null; return; }
					// Convert.ToInt32 throws FormatException for text such as "abc", and
					// OverflowException for numbers outside the Int32 range.
					System.Nullable<System.Int32> data = new System.Nullable<System.Int32>(System.Convert.ToInt32(value));
					entity.ContractId = data;
				}
			}
			
			public System.String Issued
			{
				get
				{
					System.Nullable<System.DateTime> data = entity.Issued;
					// Formatted with the current culture, so reading the text and setting it back
					// round-trips only under the same culture.
					return (data == null) ? System.String.Empty : data.ToString();
				}
				
				set
				{
					// Convert.ToDateTime uses the current culture, so the same text can parse
					// differently on other machines; a null or empty string clears the column.
					if (System.String.IsNullOrEmpty(value)) { entity.Issued = null; return; }
					System.Nullable<System.DateTime> data = new System.Nullable<System.DateTime>(System.Convert.ToDateTime(value));
					entity.Issued = data;
				}
			}
			
			public System.String DtaOrderId
			{
				get
				{
					System.String data = entity.DtaOrderId;
					// Convert.ToString of a string returns it unchanged, so a null column stays
					// null here instead of becoming "" as in the other properties.
					return System.Convert.ToString(data);
				}
				
				set
				{
					// Null passes through and clears the column, and an empty string is stored as
					// an empty string, not cleared.
					System.String data = System.Convert.ToString(value);
					entity.DtaOrderId = data;
				}
			}
			
			#endregion
		}

		[NonSerialized]
		private esStrings esstrings;
		#endregion

		#region Definition

		/// <summary>
		/// Every entity uses the single static metadata instance.
		/// </summary>
		protected override IMetadata Meta
		{
			get { return ContractDtaOrderMetadata.Meta(); }
		}

		/// <summary>
		/// Created and bound on first access; Load(query) can replace it.
		/// </summary>
		public ContractDtaOrderQuery Query
		{
			get
			{
				if(this.query == null)
				{
					this.query = new ContractDtaOrderQuery();
					this.InitQuery(this.query);
				}
				
				return this.query;
			}
		}

		public bool Load(ContractDtaOrderQuery query)
		{
			// The passed query replaces the stored one and is bound before loading, so
			// Query.Load() runs on the caller's query.
			this.query = query;
			this.InitQuery(this.query);
			return Query.Load();
		}

		protected void InitQuery(ContractDtaOrderQuery query)
		{
			// Binds the query's load callback to this entity; a query previously bound to another
			// entity or collection is rebound here.
			query.OnLoadDelegate = this.OnQueryLoaded;

			// A connection already set on the query is kept; only a query without one takes the
			// entity's connection.
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}
		}

		#endregion
		
		/// <summary>
		/// Excluded from data contract serialization, so a deserialized entity starts with no query
		/// and builds one on demand.
		/// </summary>
		[IgnoreDataMember]
		private ContractDtaOrderQuery query;
	}
}
