/*
 * Defines the abstract base for a mandator row entity built on EntitySpaces: eight typed
 * properties read and write named columns through the esEntity getters and setters, and each
 * raises a change notification only when its setter reports a change. SetProperty routes a name
 * and value either to the string adapter, for null or string input, or to the typed setters, and
 * falls back to the entity's other columns. The nested esStrings class converts each field to and
 * from text. Query and Load share one cached query object, which InitQuery wires to this entity's
 * load callback and connection.
 */
using System; 
using System.Data.Common; 
using System.Data.SqlTypes; 
using System.Collections;
using System.Collections.Generic;
using EntitySpaces.Core; 
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery; 
using System.Runtime.Serialization;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[DataContract]
	abstract public class esVWMandator : esEntity
	{

		/// <summary>
		/// Created on the first call to str() and excluded from binary serialization, so a
		/// deserialized entity builds a fresh adapter on demand.
		/// </summary>
		[NonSerialized]
		private esStrings esstrings;
		
		/// <summary>
		/// Cached query shared by Query and Load; data-contract serialization skips it, and the
		/// Query getter recreates it lazily.
		/// </summary>
		[IgnoreDataMember]
		private VWMandatorQuery query;	
	
		public esVWMandator()
		{
		}

		#region Data Properties
	
        /// <summary>
        /// The value is kept in the entity's column storage under the name "MandatorId". The setter
        /// raises PropertyChanged only when SetSystemInt32 returns true, so assigning the current
        /// value again stays silent; the other properties follow the same pattern.
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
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
                    base.OnPropertyChanged("MandatorId");
                }
            }
        }

        /// <summary>
        /// String column where null means no value; esStrings shows null as an empty string when
        /// read as text.
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual System.String Name
        {
            get
            {
                return base.GetSystemString("Name");
            }
		
            set
            {
                if(base.SetSystemString("Name", value))
                {
                    base.OnPropertyChanged("Name");
                }
            }
        }

        [DataMember(EmitDefaultValue=false)]
        public virtual System.Int32? Number
        {
            get
            {
                return base.GetSystemInt32("Number");
            }
		
            set
            {
                if(base.SetSystemInt32("Number", value))
                {
                    base.OnPropertyChanged("Number");
                }
            }
        }

        [DataMember(EmitDefaultValue=false)]
        public virtual System.String Description
        {
            get
            {
                return base.GetSystemString("Description");
            }
		
            set
            {
                if(base.SetSystemString("Description", value))
                {
                    base.OnPropertyChanged("Description");
                }
            }
        }
        /// <summary>
        /// Integer column stored as Int32?, so null can be assigned and read back like the other
        /// integer columns.
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual System.Int32? DBType
        {
            get
            {
                return base.GetSystemInt32("DBType");
            }
		
            set
            {
                if(base.SetSystemInt32("DBType", value))
                {
                    base.OnPropertyChanged("DBType");
                }
            }
        }		
        [DataMember(EmitDefaultValue=false)]
        public virtual System.String DBConnectionString
        {
            get
            {
                return base.GetSystemString("DBConnectionString");
            }
		
            set
            {
                if(base.SetSystemString("DBConnectionString", value))
                {
                    base.OnPropertyChanged("DBConnectionString");
                }
            }
        }		
        [DataMember(EmitDefaultValue=false)]
        public virtual System.Int32? AnzUser
        {
            get
            {
                return base.GetSystemInt32("AnzUser");
            }
		
            set
            {
                if(base.SetSystemInt32("AnzUser", value))
                {
                    base.OnPropertyChanged("AnzUser");
                }
            }
        }		
        [DataMember(EmitDefaultValue=false)]
        public virtual System.Int32? AnzContract
        {
            get
            {
                return base.GetSystemInt32("AnzContract");
            }
		
            set
            {
                if(base.SetSystemInt32("AnzContract", value))
                {
                    base.OnPropertyChanged("AnzContract");
                }
            }
        }		

		#endregion
		
		#region Override Methods
		
			#region SetProperties

			/// <summary>
			/// Applies each key of the dictionary in turn through SetProperty, so an unknown key
			/// throws and stops the loop, leaving the keys applied before it in place.
			/// </summary>
			public override void SetProperties(IDictionary values)
			{
				foreach (string propertyName in values.Keys) 
				{
					this.SetProperty(propertyName, values[propertyName]);
				}
			}
			
			#endregion
	
			#region SetProperty

			public override void SetProperty(string name, object value)
			{
				// There are three outcomes: a mapped property name is handled by the switches
				// below, a name found only among the entity's columns goes to SetColumn, and any
				// other name throws.
				if (this.Meta.Columns.FindByPropertyName(name) != null) 
				{
					// Null and string values go through the esStrings adapter, which parses text
					// for the integer columns; for example "12" assigned to Number becomes 12, and
					// "" or null becomes null.
					if (value == null || value is System.String) 
					{
						switch (name) 
						{ 
							case "MandatorId": this.str().MandatorId = (string)value; break; 
							
							case "Name": this.str().Name = (string)value; break; 
							
							case "Number": this.str().Number = (string)value; break; 
							
							case "Description": this.str().Description = (string)value; break; 
							
							case "DBType": this.str().DBType = (string)value; break;
							
							case "DBConnectionString": this.str().DBConnectionString = (string)value; break;
							
							case "AnzUser": this.str().AnzUser = (string)value; break;
							
							case "AnzContract": this.str().AnzContract = (string)value; break;
							
						}
					}
					else 
					{
                    	// Non-string values reach only the integer columns here. An Int32 is
                    	// assigned, while a value of another type, such as a long 5, leaves the
                    	// property unchanged; the string columns have no case, so a non-string
                    	// value for them is not stored.
                    	switch (name) 
						{ 
							case "MandatorId":
								if (value == null || value is System.Int32)
									this.MandatorId = (System.Int32?)value;
								OnPropertyChanged("MandatorId");
								break; 

							case "Number":
								if (value == null || value is System.Int32)
									this.Number = (System.Int32?)value;
								OnPropertyChanged("Number");
								break; 

							case "DBType":
								if (value == null || value is System.Int32)
									this.DBType = (System.Int32?)value;
								OnPropertyChanged("DBType");
								break; 

							case "AnzUser":
								if (value == null || value is System.Int32)
									this.AnzUser = (System.Int32?)value;
								OnPropertyChanged("AnzUser");
								break; 

							case "AnzContract":
								if (value == null || value is System.Int32)
									this.AnzContract = (System.Int32?)value;
								OnPropertyChanged("AnzContract");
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
	
		#endregion
		
		#region String Properties

		/// <summary>
		/// Use esStrings for <see cref="System.String"/> representations of the fields for <see cref="VWMandator"/>.
		/// Useful when attempting to retrieve or assign strongly typed fields as <see cref="System.String"/> types.
		/// </summary>
		/// <example>
		/// If you have a ComboBox called cboMandator and you want to bind the SelectedValue to on the MandatorId field
		/// <code>
		/// cboMandator.DataBindings.Add("SelectedValue", myVWMandator.str(), VWMandatorMetadata.ColumnNames.MandatorId);
		/// </code>
		/// Or you want to assign it manually, you can use:
		/// <code>
		/// myVWMandator.str().MandatorId = cboMandator.SelectedValue.ToString();
		/// </code>
		/// </example>
		/// <seealso cref="VWMandator" />
		/// <seealso cref="esStrings" />
        public esStrings str()
		{
			// Created once per entity and reused, so bindings made against str() keep pointing to
			// the same adapter.
			if (esstrings == null)
			{
				esstrings = new esStrings(this);
			}
			
			return esstrings;
		}

		/// <summary>
		/// Use esStrings for <see cref="System.String"/> representations of the fields for <see cref="VWMandator"/>.
		/// Useful when attempting to retrieve or assign strongly typed fields as <see cref="System.String"/> types.
		/// </summary>
		/// <example>
		/// If you have a ComboBox called cboMandator and you want to bind the SelectedValue to on the MandatorId field
		/// <code>
		/// cboMandator.DataBindings.Add("SelectedValue", myVWMandator.str(), VWMandatorMetadata.ColumnNames.MandatorId);
		/// </code>
		/// Or you want to assign it manually, you can use:
		/// <code>
		/// myVWMandator.str().MandatorId = cboMandator.SelectedValue.ToString();
		/// </code>
		/// </example>
		/// <seealso cref="VWMandator" />
		/// <seealso cref="esStrings" />
		public sealed class esStrings
		{ 
			/// <summary>
			/// The adapter holds no values itself; every read and write goes straight to the
			/// wrapped entity's typed properties.
			/// </summary>
			public esStrings(esVWMandator entity)
			{
				this.entity = entity;
			}
			
			/// <summary>
			/// The getter turns null into an empty string and a number into its text, so 42 becomes
			/// "42". The setter maps null or "" to null and otherwise calls Convert.ToInt32, which
			/// throws FormatException for text such as "abc" and OverflowException beyond the Int32
			/// range.
			/// </summary>
			public System.String MandatorId
			{
				get
				{
					System.Int32? data = entity.MandatorId;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.MandatorId = null;
					else
						entity.MandatorId = Convert.ToInt32(value);
				}
			}
			
			/// <summary>
			/// Empty text and null are both stored as null, so after assigning "" the entity's Name
			/// is null while this getter still returns "".
			/// </summary>
			public System.String Name
			{
				get
				{
					System.String data = entity.Name;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{	
					if(value == null || value.Length == 0) 
						entity.Name = null;
					else
						entity.Name = Convert.ToString(value);			
				}
			}
			
			public System.String Number
			{
				get
				{
					System.Int32? data = entity.Number;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.Number = null;
					else
						entity.Number = Convert.ToInt32(value);
				}
			}
			
			public System.String Description
			{
				get
				{
					System.String data = entity.Description;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{	
					if(value == null || value.Length == 0) 
						entity.Description = null;
					else
						entity.Description = Convert.ToString(value);			
				}
			}			
			public System.String DBType
			{
				get
				{
					System.Int32? data = entity.DBType;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.DBType = null;
					else
						entity.DBType = Convert.ToInt32(value);
				}
			}			
			public System.String DBConnectionString
			{
				get
				{
					System.String data = entity.DBConnectionString;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{	
					if(value == null || value.Length == 0) 
						entity.DBConnectionString = null;
					else
						entity.DBConnectionString = Convert.ToString(value);			
				}
			}			
			public System.String AnzUser
			{
				get
				{
					System.Int32? data = entity.AnzUser;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.AnzUser = null;
					else
						entity.AnzUser = Convert.ToInt32(value);
				}
			}			
			public System.String AnzContract
			{
				get
				{
					System.Int32? data = entity.AnzContract;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.AnzContract = null;
					else
						entity.AnzContract = Convert.ToInt32(value);
				}
			}			

			/// <summary>
			/// Set once by the constructor; the adapter never replaces it.
			/// </summary>
			private esVWMandator entity;
		}

		#endregion
		
		#region IMetadata
		
		/// <summary>
		/// Column metadata from VWMandatorMetadata; SetProperty uses it to decide which names are
		/// mapped properties.
		/// </summary>
		protected override IMetadata Meta
		{
			get
			{
				return VWMandatorMetadata.Meta();
			}
		}
		
		#endregion

		#region Query Logic
		
		/// <summary>
		/// Gets an instance of this entity's associated "entity query" it has 
		/// including all loaded properties.
		/// </summary>
		/// <returns>An instance of <see cref="VWMandatorQuery"/>.</returns>
		public VWMandatorQuery Query
		{
			// Creates the query on first access and wires it through InitQuery; later accesses
			// return the same instance until Load replaces it.
			get
			{
				if (this.query == null)
				{
					this.query = new VWMandatorQuery();
					this.InitQuery(query);
				}

				return this.query;
			}
		}
		
		/// <summary>
		/// Loads a single entity based on its primary key or keys (if it has 
		/// a compound primary key)
		/// </summary>
		/// <returns>True if the entity was successfully loaded, otherwise false</returns>
		public bool Load(VWMandatorQuery query)
		{
			// The passed query replaces the cached one before it is wired, so the Query getter
			// below returns it instead of creating a new query.
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();			
		}	
				
		/// <summary>
		/// Must run before a query loads. It routes the load results to this entity's OnQueryLoaded
		/// callback, and it assigns the entity's connection only when the query has none, so a
		/// connection the caller set on the query is kept.
		/// </summary>
		protected void InitQuery(VWMandatorQuery query)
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
