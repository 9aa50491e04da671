using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Encapsulates the 'VWContract' table
	/// </summary>
	/// 
	[Serializable]
	[DataContract]
	public abstract class esVWContract : esEntity
	{
		/// <summary>
		/// Abstract entity for one row of the VWContract view.
		/// </summary>
		public esVWContract()
		{
		}
		
		/// <summary>
		/// Contact Id
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Int32? ContractId
		{
			get
			{
				return base.GetSystemInt32(VWContractMetadata.ColumnNames.ContractId);
			}
			
			set
			{
				if(base.SetSystemInt32(VWContractMetadata.ColumnNames.ContractId, value))
					OnPropertyChanged(VWContractMetadata.PropertyNames.ContractId);
			}
		}
		
		/// <summary>
		/// Contact No from R_CNT
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String ContractNo
		{
			get
			{
				return base.GetSystemString(VWContractMetadata.ColumnNames.ContractNo);
			}
			
			set
			{
				if(base.SetSystemString(VWContractMetadata.ColumnNames.ContractNo, value))
					OnPropertyChanged(VWContractMetadata.PropertyNames.ContractNo);
			}
		}
		
		/// <summary>
		/// A setter raises OnPropertyChanged only when SetSystem* reports that the value really
		/// changed.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BankConnectionTypeName
		{
			get
			{
				return base.GetSystemString(VWContractMetadata.ColumnNames.BankConnectionTypeName);
			}
			
			set
			{
				if(base.SetSystemString(VWContractMetadata.ColumnNames.BankConnectionTypeName, value))
					OnPropertyChanged(VWContractMetadata.PropertyNames.BankConnectionTypeName);
			}
		}
		
		/// <summary>
		/// Anzahl der Unterschriften
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Int32? AnzMand
		{
			get
			{
				return base.GetSystemInt32(VWContractMetadata.ColumnNames.AnzMand);
			}
			
			set
			{
				if(base.SetSystemInt32(VWContractMetadata.ColumnNames.AnzMand, value))
					OnPropertyChanged(VWContractMetadata.PropertyNames.AnzMand);
			}
		}
		
		/// <summary>
		/// Anzahl der Unterzeichner
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Int32? AnzUser
		{
			get
			{
				return base.GetSystemInt32(VWContractMetadata.ColumnNames.AnzUser);
			}
			
			set
			{
				if(base.SetSystemInt32(VWContractMetadata.ColumnNames.AnzUser, value))
					OnPropertyChanged(VWContractMetadata.PropertyNames.AnzUser);
			}
		}
		
		/// <summary>
		/// Bezeichnung eines LBV-Bankvertrages
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String Description
		{
			get
			{
				return base.GetSystemString(VWContractMetadata.ColumnNames.Description);
			}
			
			set
			{
				if(base.SetSystemString(VWContractMetadata.ColumnNames.Description, value))
					OnPropertyChanged(VWContractMetadata.PropertyNames.Description);
			}
		}
		
		/// <summary>
		/// Config-Infos der Market Bankvertrages (bspw. Key-Index, Key-Seite)
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String ConfigInfo
		{
			get
			{
				return base.GetSystemString(VWContractMetadata.ColumnNames.ConfigInfo);
			}
			
			set
			{
				if(base.SetSystemString(VWContractMetadata.ColumnNames.ConfigInfo, value))
					OnPropertyChanged(VWContractMetadata.PropertyNames.ConfigInfo);
			}
		}
		
		/// <summary>
		/// Vertragsnummer bei First-Traders
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String ValnerelContractId
		{
			get
			{
				return base.GetSystemString(VWContractMetadata.ColumnNames.ValnerelContractId);
			}
			
			set
			{
				if(base.SetSystemString(VWContractMetadata.ColumnNames.ValnerelContractId, value))
					OnPropertyChanged(VWContractMetadata.PropertyNames.ValnerelContractId);
			}
		}
		
		/// <summary>
		/// ClearingNummer bei First-Trader
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String ValnerelClearingNo
		{
			get
			{
				return base.GetSystemString(VWContractMetadata.ColumnNames.ValnerelClearingNo);
			}
			
			set
			{
				if(base.SetSystemString(VWContractMetadata.ColumnNames.ValnerelClearingNo, value))
					OnPropertyChanged(VWContractMetadata.PropertyNames.ValnerelClearingNo);
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String ContractName
		{
			get
			{
				return base.GetSystemString(VWContractMetadata.ColumnNames.ContractName);
			}
			
			set
			{
				if(base.SetSystemString(VWContractMetadata.ColumnNames.ContractName, value))
					OnPropertyChanged(VWContractMetadata.PropertyNames.ContractName);
			}
		}
		
		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}
		
		/// <summary>
		/// Strings and null go through str(), so "" clears a field and numeric text is parsed with
		/// Convert.ToInt32, which throws FormatException on non-numeric text. Typed values go to
		/// the nullable properties instead.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
			// A name matching a property is handled first; a name matching only a raw column falls
			// through to SetColumn, and any other name throws.
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				if(value == null || value is System.String)
				{
					switch (name)
					{
						case "ContractId": this.str().ContractId = (string)value; break;
						case "ContractNo": this.str().ContractNo = (string)value; break;
						case "BankConnectionTypeName": this.str().BankConnectionTypeName = (string)value; break;
						case "AnzMand": this.str().AnzMand = (string)value; break;
						case "AnzUser": this.str().AnzUser = (string)value; break;
						case "Description": this.str().Description = (string)value; break;
						case "ConfigInfo": this.str().ConfigInfo = (string)value; break;
						case "ValnerelContractId": this.str().ValnerelContractId = (string)value; break;
						case "ValnerelClearingNo": this.str().ValnerelClearingNo = (string)value; break;
						case "ContractName": this.str().ContractName = (string)value; break;
					}
				}
				else
				{
					// Only the Int32 columns appear in this switch, so a non-string value for a
					// string property is dropped without error.
					switch (name)
					{
						case "ContractId":
							
							// A non-Int32 value, such as a long, is silently ignored here, yet
							// OnPropertyChanged still fires.
							if(value == null || value is System.Int32)
								this.ContractId = (System.Int32?)value;
							OnPropertyChanged(VWContractMetadata.PropertyNames.ContractId);
							break;
						case "AnzMand":
							
							if(value == null || value is System.Int32)
								this.AnzMand = (System.Int32?)value;
							OnPropertyChanged(VWContractMetadata.PropertyNames.AnzMand);
							break;
						case "AnzUser":
							
							if(value == null || value is System.Int32)
								this.AnzUser = (System.Int32?)value;
							OnPropertyChanged(VWContractMetadata.PropertyNames.AnzUser);
							break;
					}
				}
			}
			else if (this.ContainsColumn(name))
			{
				base.SetColumn(name, value);
			}
			else
			{
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}
			
		/// <summary>
		/// Gets an esStrings object that can access the class and set/get string values
		/// </summary>
		public esStrings str()
		{
			// Created lazily and not serialized, so after deserialization it is rebuilt on first
			// call.
			if (esstrings == null)
			{
				esstrings = new esStrings(this);
			}
			
			return esstrings;
		}
		
		/// <summary>
		/// Gets the Meta Data object for the class
		/// </summary>
		protected override IMetadata Meta
		{
			get
			{
				return VWContractMetadata.Meta();
			}
		}
		
		/// <summary>
		/// Gets the <see cref="VWContractQuery"/> of this instance, creating it on first use.
		/// </summary>
		public VWContractQuery Query
		{
			get
			{
				if (query == null)
				{
					query = new VWContractQuery();
					InitQuery(query);
				}
				return query;
			}
		}

		/// <summary>
		/// Loads this instance from the database via a <see cref="ZalroRix.Shared.DAL.DalUserData.VWContractQuery"/> object.
		/// When called fills this instance with no regards to object state.
		/// (Refresh Semantics)
		/// </summary>
		/// <returns>
		/// Returns true upon successful completion, false if the instance performed no LoadFromXXX
		/// </returns>
		public bool Load(VWContractQuery query)
		{
			// Replaces any cached query. The caller's query gets this entity's load callback and a
			// connection if it has none.
			this.query = query;
			InitQuery(this.query);
			return this.Query.Load();
		}
		/// <summary>
		/// Initializes this object's esDynamicQuery object with defaults specific to this object.
		/// </summary>
		/// <param name="query">
		/// The esDynamicQuery instance to initialize with defaults
		/// </param>
		protected void InitQuery(VWContractQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;
			
			// Keeps a connection already set on the query; otherwise the entity's own connection
			// is used.
			if(!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}
		}
		
		#region esStrings
		/// <summary>
		/// Used internally by the entity's dynamic addressing via indexers.
		/// Contains properties that return and set a string representation that
		/// is quite useful in various binding and under the hood scenarios.
		/// </summary>
		public sealed class esStrings
		{
			/// <summary>
			/// Used internally.
			/// </summary>
			/// <param name="entity">The underlying entity object</param>
			public esStrings(esVWContract entity)
			{
				this.entity = entity;
			}
			
	
	
			/// <summary>
			/// Gets or sets the string representation of <see cref="VWContract.ContractId"/>.
			/// Will return or set string.Empty if the value is null.
			/// </summary>
			/// <value>A string representation of <see cref="ZalroRix.Shared.DAL.DalUserData.VWContract.ContractId"/></value>
			public System.String ContractId
			{
				get
				{
					System.Int32? data = entity.ContractId;
					// A null number reads as string.Empty, and an empty or null string writes back
					// as null, so "" and null round-trip the same way.
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.ContractId = null;
					else
					{
						// Convert.ToInt32 throws FormatException on non-numeric text and
						// OverflowException beyond Int32 range, for example "3000000000".
						entity.ContractId = Convert.ToInt32(value);
					}
				}
			}
			
			/// <summary>
			/// Gets or sets the string representation of <see cref="VWContract.ContractNo"/>.
			/// Will return or set string.Empty if the value is null.
			/// </summary>
			/// <value>A string representation of <see cref="ZalroRix.Shared.DAL.DalUserData.VWContract.ContractNo"/></value>
			public System.String ContractNo
			{
				get
				{
					System.String data = entity.ContractNo;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.ContractNo = null;
					else
					{
						entity.ContractNo = Convert.ToString(value);
					}
				}
			}
			
			/// <summary>
			/// Gets or sets the string representation of <see cref="VWContract.BankConnectionTypeName"/>.
			/// Will return or set string.Empty if the value is null.
			/// </summary>
			/// <value>A string representation of <see cref="ZalroRix.Shared.DAL.DalUserData.VWContract.BankConnectionTypeName"/></value>
			public System.String BankConnectionTypeName
			{
				get
				{
					System.String data = entity.BankConnectionTypeName;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.BankConnectionTypeName = null;
					else
					{
						entity.BankConnectionTypeName = Convert.ToString(value);
					}
				}
			}
			
			/// <summary>
			/// Gets or sets the string representation of <see cref="VWContract.AnzMand"/>.
			/// Will return or set string.Empty if the value is null.
			/// </summary>
			/// <value>A string representation of <see cref="ZalroRix.Shared.DAL.DalUserData.VWContract.AnzMand"/></value>
			public System.String AnzMand
			{
				get
				{
					System.Int32? data = entity.AnzMand;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.AnzMand = null;
					else
					{
						entity.AnzMand = Convert.ToInt32(value);
					}
				}
			}
			
			/// <summary>
			/// Gets or sets the string representation of <see cref="VWContract.AnzUser"/>.
			/// Will return or set string.Empty if the value is null.
			/// </summary>
			/// <value>A string representation of <see cref="ZalroRix.Shared.DAL.DalUserData.VWContract.AnzUser"/></value>
			public System.String AnzUser
			{
				get
				{
					System.Int32? data = entity.AnzUser;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.AnzUser = null;
					else
					{
						entity.AnzUser = Convert.ToInt32(value);
					}
				}
			}
			
			/// <summary>
			/// Gets or sets the string representation of <see cref="VWContract.Description"/>.
			/// Will return or set string.Empty if the value is null.
			/// </summary>
			/// <value>A string representation of <see cref="ZalroRix.Shared.DAL.DalUserData.VWContract.Description"/></value>
			public System.String Description
			{
				get
				{
					System.String data = entity.Description;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.Description = null;
					else
					{
						entity.Description = Convert.ToString(value);
					}
				}
			}
			
			/// <summary>
			/// Gets or sets the string representation of <see cref="VWContract.ConfigInfo"/>.
			/// Will return or set string.Empty if the value is null.
			/// </summary>
			/// <value>A string representation of <see cref="ZalroRix.Shared.DAL.DalUserData.VWContract.ConfigInfo"/></value>
			public System.String ConfigInfo
			{
				get
				{
					System.String data = entity.ConfigInfo;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.ConfigInfo = null;
					else
					{
						entity.ConfigInfo = Convert.ToString(value);
					}
				}
			}
			
			/// <summary>
			/// Gets or sets the string representation of <see cref="VWContract.ValnerelContractId"/>.
			/// Will return or set string.Empty if the value is null.
			/// </summary>
			/// <value>A string representation of <see cref="ZalroRix.Shared.DAL.DalUserData.VWContract.ValnerelContractId"/></value>
			public System.String ValnerelContractId
			{
				get
				{
					System.String data = entity.ValnerelContractId;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.ValnerelContractId = null;
					else
					{
						entity.ValnerelContractId = Convert.ToString(value);
					}
				}
			}
			
			/// <summary>
			/// Gets or sets the string representation of <see cref="VWContract.ValnerelClearingNo"/>.
			/// Will return or set string.Empty if the value is null.
			/// </summary>
			/// <value>A string representation of <see cref="ZalroRix.Shared.DAL.DalUserData.VWContract.ValnerelClearingNo"/></value>
			public System.String ValnerelClearingNo
			{
				get
				{
					System.String data = entity.ValnerelClearingNo;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.ValnerelClearingNo = null;
					else
					{
						entity.ValnerelClearingNo = Convert.ToString(value);
					}
				}
			}
			
			/// <summary>
			/// Gets or sets the string representation of <see cref="VWContract.ContractName"/>.
			/// Will return or set string.Empty if the value is null.
			/// </summary>
			/// <value>A string representation of <see cref="ZalroRix.Shared.DAL.DalUserData.VWContract.ContractName"/></value>
			public System.String ContractName
			{
				get
				{
					System.String data = entity.ContractName;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.ContractName = null;
					else
					{
						entity.ContractName = Convert.ToString(value);
					}
				}
			}
			

			private esVWContract entity;
		}
		#endregion
		
		#region Query Logic
		[NonSerialized]
		private esVWContract.esStrings esstrings;	
		
		[IgnoreDataMember]
		private VWContractQuery query;
		#endregion
	}
}
