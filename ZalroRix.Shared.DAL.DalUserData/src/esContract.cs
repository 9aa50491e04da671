#region Using directives

using System;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

#endregion

using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Base entity for one Contract row, keyed by an Int32 ContractId, holding bank connection,
	/// login and config text.
	/// </summary>
	[Serializable]
	[DataContract]
	public abstract class esContract : esEntity
	{
		public esContract()
		{

		}
	
		/// <summary>
		/// Uses the access type of the entity's connection to choose between a dynamic query and
		/// the key stored procedure.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.Int32 contractId)
		{
				if(es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
					return LoadByPrimaryKeyDynamic(contractId);
				else
					return LoadByPrimaryKeyStoredProcedure(contractId);				
		}

		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Int32 contractId)
		{
			if(sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(contractId);
			else
				return LoadByPrimaryKeyStoredProcedure(contractId);			
		}
		
		
		
		
		/// <summary>
		/// Loads through a new ContractQuery. Load(query) makes it the entity's current query, so
		/// the Query property then returns it.
		/// </summary>
		private bool LoadByPrimaryKeyDynamic(System.Int32 contractId)
		{
			ContractQuery query = new ContractQuery();
			query.Where(query.ContractId == contractId );
			return Load(query);		
		}
		
		private bool LoadByPrimaryKeyStoredProcedure(System.Int32 contractId)
		{
			esParameters parms = new esParameters();
			parms.Add("ContractId",contractId);
			// The parameter name "ContractId" has to match the parameter name of the stored
			// procedure set in spLoadByPrimaryKey.
			return Load(esQueryType.ByPrimaryKey, this.es.spLoadByPrimaryKey, parms);
		}

		#region Properties
	
		/// <summary>
		/// Sets each key through SetProperty, so one unknown name throws partway through and the
		/// keys before it stay applied.
		/// </summary>
		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		/// <summary>
		/// Names found in the metadata are set by value type. Other names that are still columns of
		/// the entity are set raw. Anything else throws.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// A null or a string is routed through the str() accessors, so a null or empty
				// string for ContractId or Iso20022 clears the column.
				if (value == null || value is System.String)
				{
					switch (name)
					{
						case "ContractId":
							this.str().ContractId = (string)value; break;
						case "Iso20022":
							this.str().Iso20022 = (string)value; break;
						case "ContractNo":
							this.str().ContractNo = (string)value; break;
						case "BankTechnicalName":
							this.str().BankTechnicalName = (string)value; break;
						case "BankConnectionTypeName":
							this.str().BankConnectionTypeName = (string)value; break;
						case "Password":
							this.str().Password = (string)value; break;
						case "Description":
							this.str().Description = (string)value; break;
						case "LoginInfo":
							this.str().LoginInfo = (string)value; break;
						case "ConfigInfo":
							this.str().ConfigInfo = (string)value; break;
						case "ConnectionInfo":
							this.str().ConnectionInfo = (string)value; break;
						case "ValnerelContractId":
							this.str().ValnerelContractId = (string)value; break;
						case "ValnerelClearingNo":
							this.str().ValnerelClearingNo = (string)value; break;
						case "ContractName":
							this.str().ContractName = (string)value; break;
					}
				}
				else
				{
					// Only the two Int32 columns are handled for non-string values. A value of
					// another type is dropped, but OnPropertyChanged still fires. Non-string
					// values for any other column are ignored.
					switch (name)
					{
						case "ContractId":
							if (value == null || value is System.Int32)
								this.ContractId = (System.Int32?)value;
							this.OnPropertyChanged("ContractId");
							break;
						case "Iso20022":
							if (value == null || value is System.Int32)
								this.Iso20022 = (System.Int32?)value;
							this.OnPropertyChanged("Iso20022");
							break;
					}
				}
			}
			else if (this.ContainsColumn(name))
				this.SetColumn(name, value);
			else
				throw new Exception("SetProperty Error: '" + name + "' not found");
		}
		
		/// <summary>
		/// Maps to Contract.ContractId
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Int32? ContractId
		{
			get
			{
				return base.GetSystemInt32(ContractMetadata.ColumnNames.ContractId);
			}
			
			set
			{
				// SetSystemInt32 returns true only when the stored value changed, so assigning the
				// same value raises no change event.
				if(base.SetSystemInt32(ContractMetadata.ColumnNames.ContractId, value))
					OnPropertyChanged("ContractId");
			}
		}
		
		/// <summary>
		/// Maps to Contract.Iso20022
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Int32? Iso20022
		{
			get
			{
				return base.GetSystemInt32(ContractMetadata.ColumnNames.Iso20022);
			}
			
			set
			{
				if(base.SetSystemInt32(ContractMetadata.ColumnNames.Iso20022, value))
					OnPropertyChanged("Iso20022");
			}
		}
		
		/// <summary>
		/// Maps to Contract.ContractNo
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String ContractNo
		{
			get
			{
				return base.GetSystemString(ContractMetadata.ColumnNames.ContractNo);
			}
			
			set
			{
				if(base.SetSystemString(ContractMetadata.ColumnNames.ContractNo, value))
					OnPropertyChanged("ContractNo");
			}
		}
		
		/// <summary>
		/// Maps to Contract.BankTechnicalName
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BankTechnicalName
		{
			get
			{
				return base.GetSystemString(ContractMetadata.ColumnNames.BankTechnicalName);
			}
			
			set
			{
				if(base.SetSystemString(ContractMetadata.ColumnNames.BankTechnicalName, value))
					OnPropertyChanged("BankTechnicalName");
			}
		}
		
		/// <summary>
		/// Maps to Contract.BankConnectionTypeName
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BankConnectionTypeName
		{
			get
			{
				return base.GetSystemString(ContractMetadata.ColumnNames.BankConnectionTypeName);
			}
			
			set
			{
				if(base.SetSystemString(ContractMetadata.ColumnNames.BankConnectionTypeName, value))
					OnPropertyChanged("BankConnectionTypeName");
			}
		}
		
		/// <summary>
		/// Maps to Contract.Password
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String Password
		{
			get
			{
				return base.GetSystemString(ContractMetadata.ColumnNames.Password);
			}
			
			set
			{
				if(base.SetSystemString(ContractMetadata.ColumnNames.Password, value))
					OnPropertyChanged("Password");
			}
		}
		
		/// <summary>
		/// Maps to Contract.Description
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String Description
		{
			get
			{
				return base.GetSystemString(ContractMetadata.ColumnNames.Description);
			}
			
			set
			{
				if(base.SetSystemString(ContractMetadata.ColumnNames.Description, value))
					OnPropertyChanged("Description");
			}
		}
		
		/// <summary>
		/// Maps to Contract.LoginInfo
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String LoginInfo
		{
			get
			{
				return base.GetSystemString(ContractMetadata.ColumnNames.LoginInfo);
			}
			
			set
			{
				if(base.SetSystemString(ContractMetadata.ColumnNames.LoginInfo, value))
					OnPropertyChanged("LoginInfo");
			}
		}
		
		/// <summary>
		/// Maps to Contract.ConfigInfo
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String ConfigInfo
		{
			get
			{
				return base.GetSystemString(ContractMetadata.ColumnNames.ConfigInfo);
			}
			
			set
			{
				if(base.SetSystemString(ContractMetadata.ColumnNames.ConfigInfo, value))
					OnPropertyChanged("ConfigInfo");
			}
		}
		
		/// <summary>
		/// Maps to Contract.ConnectionInfo
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String ConnectionInfo
		{
			get
			{
				return base.GetSystemString(ContractMetadata.ColumnNames.ConnectionInfo);
			}
			
			set
			{
				if(base.SetSystemString(ContractMetadata.ColumnNames.ConnectionInfo, value))
					OnPropertyChanged("ConnectionInfo");
			}
		}
		
		/// <summary>
		/// Maps to Contract.ValnerelContractId
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String ValnerelContractId
		{
			get
			{
				return base.GetSystemString(ContractMetadata.ColumnNames.ValnerelContractId);
			}
			
			set
			{
				if(base.SetSystemString(ContractMetadata.ColumnNames.ValnerelContractId, value))
					OnPropertyChanged("ValnerelContractId");
			}
		}
		
		/// <summary>
		/// Maps to Contract.ValnerelClearingNo
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String ValnerelClearingNo
		{
			get
			{
				return base.GetSystemString(ContractMetadata.ColumnNames.ValnerelClearingNo);
			}
			
			set
			{
				if(base.SetSystemString(ContractMetadata.ColumnNames.ValnerelClearingNo, value))
					OnPropertyChanged("ValnerelClearingNo");
			}
		}
		
		/// <summary>
		/// Maps to Contract.ContractName
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String ContractName
		{
			get
			{
				return base.GetSystemString(ContractMetadata.ColumnNames.ContractName);
			}
			
			set
			{
				if(base.SetSystemString(ContractMetadata.ColumnNames.ContractName, value))
					OnPropertyChanged("ContractName");
			}
		}
		
		/// <summary>
		/// Not serialized; str() rebuilds the accessor on demand.
		/// </summary>
		[NonSerialized]
		private esStrings esstrings;
		
		/// <summary>
		/// Provides strong type access to the <see cref="esStrings"/> class
		/// which contains the raw string values for the columns in the database.
		/// </summary>
		public esStrings str()
		{
			if (esstrings == null)
				esstrings = new esStrings(this); 
			
			return esstrings;
		}

		/// <summary>
		/// String view of the entity's columns for binding and SetProperty.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esContract entity) : base()
			{
				this.entity = entity;
			}

			#region MyRegion
			
			/// <summary>
			/// Provides strong type access to the <see cref="Contract.ContractId"/> 
			/// property as a <see cref="System.String"/> type. 
			/// </summary>
			public System.String ContractId
			{
				get { return Convert.ToString(entity.ContractId); }
				// A null or empty string sets null; Convert.ToInt32 throws FormatException on
				// other text that is not a number. For example, "42" gives 42.
				set { entity.ContractId = System.String.IsNullOrEmpty(value) ? (System.Int32?)null : Convert.ToInt32(value); }
			}
			
			
			/// <summary>
			/// Provides strong type access to the <see cref="Contract.Iso20022"/> 
			/// property as a <see cref="System.String"/> type. 
			/// </summary>
			public System.String Iso20022
			{
				get { return Convert.ToString(entity.Iso20022); }
				set { entity.Iso20022 = System.String.IsNullOrEmpty(value) ? (System.Int32?)null : Convert.ToInt32(value); }
			}
			
			
			/// <summary>
			/// Provides strong type access to the <see cref="Contract.ContractNo"/> 
			/// property as a <see cref="System.String"/> type. 
			/// </summary>
			public System.String ContractNo
			{
				get 
				{
					System.String data = entity.ContractNo;
					// A null column reads as an empty string here. BankTechnicalName and
					// BankConnectionTypeName instead return Convert.ToString(null), which is null.
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				set { entity.ContractNo = Convert.ToString(value); }
			}
			
			
			/// <summary>
			/// Provides strong type access to the <see cref="Contract.BankTechnicalName"/> 
			/// property as a <see cref="System.String"/> type. 
			/// </summary>
			public System.String BankTechnicalName
			{
				get { return Convert.ToString(entity.BankTechnicalName); }
				set { entity.BankTechnicalName = Convert.ToString(value); }
			}
			
			
			/// <summary>
			/// Provides strong type access to the <see cref="Contract.BankConnectionTypeName"/> 
			/// property as a <see cref="System.String"/> type. 
			/// </summary>
			public System.String BankConnectionTypeName
			{
				get { return Convert.ToString(entity.BankConnectionTypeName); }
				set { entity.BankConnectionTypeName = Convert.ToString(value); }
			}
			
			
			/// <summary>
			/// Provides strong type access to the <see cref="Contract.Password"/> 
			/// property as a <see cref="System.String"/> type. 
			/// </summary>
			public System.String Password
			{
				get 
				{
					System.String data = entity.Password;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				set { entity.Password = Convert.ToString(value); }
			}
			
			
			/// <summary>
			/// Provides strong type access to the <see cref="Contract.Description"/> 
			/// property as a <see cref="System.String"/> type. 
			/// </summary>
			public System.String Description
			{
				get 
				{
					System.String data = entity.Description;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				set { entity.Description = Convert.ToString(value); }
			}
			
			
			/// <summary>
			/// Provides strong type access to the <see cref="Contract.LoginInfo"/> 
			/// property as a <see cref="System.String"/> type. 
			/// </summary>
			public System.String LoginInfo
			{
				get 
				{
					System.String data = entity.LoginInfo;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				set { entity.LoginInfo = Convert.ToString(value); }
			}
			
			
			/// <summary>
			/// Provides strong type access to the <see cref="Contract.ConfigInfo"/> 
			/// property as a <see cref="System.String"/> type. 
			/// </summary>
			public System.String ConfigInfo
			{
				get 
				{
					System.String data = entity.ConfigInfo;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				set { entity.ConfigInfo = Convert.ToString(value); }
			}
			
			
			/// <summary>
			/// Provides strong type access to the <see cref="Contract.ConnectionInfo"/> 
			/// property as a <see cref="System.String"/> type. 
			/// </summary>
			public System.String ConnectionInfo
			{
				get 
				{
					System.String data = entity.ConnectionInfo;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				set { entity.ConnectionInfo = Convert.ToString(value); }
			}
			
			
			/// <summary>
			/// Provides strong type access to the <see cref="Contract.ValnerelContractId"/> 
			/// property as a <see cref="System.String"/> type. 
			/// </summary>
			public System.String ValnerelContractId
			{
				get 
				{
					System.String data = entity.ValnerelContractId;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				set { entity.ValnerelContractId = Convert.ToString(value); }
			}
			
			
			/// <summary>
			/// Provides strong type access to the <see cref="Contract.ValnerelClearingNo"/> 
			/// property as a <see cref="System.String"/> type. 
			/// </summary>
			public System.String ValnerelClearingNo
			{
				get 
				{
					System.String data = entity.ValnerelClearingNo;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				set { entity.ValnerelClearingNo = Convert.ToString(value); }
			}
			
			
			/// <summary>
			/// Provides strong type access to the <see cref="Contract.ContractName"/> 
			/// property as a <see cref="System.String"/> type. 
			/// </summary>
			public System.String ContractName
			{
				get 
				{
					System.String data = entity.ContractName;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				set { entity.ContractName = Convert.ToString(value); }
			}
			
		
			private esContract entity;
			#endregion
		
		}
		#endregion


		#region IMetadata

		protected override IMetadata Meta
		{
			get { return ContractMetadata.Meta(); }
		}
		
		#endregion
		


		#region Query Logic
		/// <summary>
		/// Sets the load callback, and gives the query this entity's connection only if it has
		/// none, so a connection already set on the query is kept.
		/// </summary>
		protected void InitQuery(ContractQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			if(!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}
		}
		#endregion
		
		#region Query - Static Factory
		[IgnoreDataMember]
		private ContractQuery query;
		
		/// <summary>
		/// Provides direct access to the query object used to load this entity
		/// </summary>
		public ContractQuery Query
		{
			get
			{
				if(this.query == null)
				{
					this.query = new ContractQuery();
					this.InitQuery(query);
				}
				return this.query;
			}
		}

		/// <summary>
		/// Loads the Contract object. 
		/// </summary>
		/// <param name="query">A ContractQuery instance</param>
		/// <returns>bool. True if succeeds, false not.</returns>
		public bool Load(ContractQuery query)
		{
			// The given query replaces any earlier query and is bound to this entity before it
			// runs.
			this.query = query;
			this.InitQuery(this.query);
			
			
			
			return Query.Load();
		}		
		
		#endregion
	}
}
