/*
 * Base entity for one row of the VWUserMandator view: typed nullable properties read and write
 * column values through the esEntity getters and setters, and raise OnPropertyChanged when the
 * base setter returns true. A lazily created esStrings wrapper exposes every column as text and
 * parses text back. SetProperty routes a name and value through that wrapper, through the typed
 * properties or, for columns outside the metadata, through SetColumn. Column metadata comes from
 * VWUserMandatorMetadata, and a VWUserMandatorQuery is wired to this entity's load callback and
 * connection before it loads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Marked both Serializable and DataContract, so it can pass through binary and data-contract
	/// serialization; members marked NonSerialized or IgnoreDataMember are left out.
	/// </summary>
	[Serializable]
	[ DataContract ] 
	public abstract class esVWUserMandator : esEntity
	{
        /// <summary>
        /// Excluded from serialization; after deserialization it is null, and str() creates a fresh
        /// wrapper on demand.
        /// </summary>
        [NonSerialized]
        private esStrings esstrings;
        
        /// <summary>
        /// Left out of the data contract; the Query property builds a new query whenever this is
        /// null.
        /// </summary>
        [ IgnoreDataMember ]
		private VWUserMandatorQuery query;
		
	    public esVWUserMandator()
        {   
	    }
		
		/// <summary>
		/// EmitDefaultValue=false leaves a null value out of the serialized data contract. The
		/// setter raises OnPropertyChanged only when SetSystemInt32 returns true, and every
		/// property below follows the same pattern.
		/// </summary>
		[ DataMember(EmitDefaultValue=false) ] 
		virtual public System.Int32? UserId
		{
			get { return base.GetSystemInt32("UserId"); }
			set { if (base.SetSystemInt32("UserId", value)) { OnPropertyChanged("UserId"); } }
		}
		
		[ DataMember(EmitDefaultValue=false) ] 
		virtual public String Name
		{
			get { return base.GetSystemString("Name"); }
			set { if (base.SetSystemString("Name", value)) { OnPropertyChanged("Name"); } }
		}
		
		[ DataMember(EmitDefaultValue=false) ] 
		virtual public System.Int32? MandatorId
		{
			get { return base.GetSystemInt32("MandatorId"); }
			set { if (base.SetSystemInt32("MandatorId", value)) { OnPropertyChanged("MandatorId"); } }
		}
		
		[ DataMember(EmitDefaultValue=false) ] 
		virtual public String Mandator
		{
			get { return base.GetSystemString("Mandator"); }
			set { if (base.SetSystemString("Mandator", value)) { OnPropertyChanged("Mandator"); } }
		}
		
		[ DataMember(EmitDefaultValue=false) ] 
		virtual public System.Int32? Number
		{
			get { return base.GetSystemInt32("Number"); }
			set { if (base.SetSystemInt32("Number", value)) { OnPropertyChanged("Number"); } }
		}
		
		[ DataMember(EmitDefaultValue=false) ] 
		virtual public String Password
		{
			get { return base.GetSystemString("Password"); }
			set { if (base.SetSystemString("Password", value)) { OnPropertyChanged("Password"); } }
		}
		
		[ DataMember(EmitDefaultValue=false) ] 
		virtual public String Description
		{
			get { return base.GetSystemString("Description"); }
			set { if (base.SetSystemString("Description", value)) { OnPropertyChanged("Description"); } }
		}
		
		[ DataMember(EmitDefaultValue=false) ] 
		virtual public String Address1
		{
			get { return base.GetSystemString("Address1"); }
			set { if (base.SetSystemString("Address1", value)) { OnPropertyChanged("Address1"); } }
		}
		
		[ DataMember(EmitDefaultValue=false) ] 
		virtual public String Address2
		{
			get { return base.GetSystemString("Address2"); }
			set { if (base.SetSystemString("Address2", value)) { OnPropertyChanged("Address2"); } }
		}
		
		[ DataMember(EmitDefaultValue=false) ] 
		virtual public String Address3
		{
			get { return base.GetSystemString("Address3"); }
			set { if (base.SetSystemString("Address3", value)) { OnPropertyChanged("Address3"); } }
		}
		
		[ DataMember(EmitDefaultValue=false) ] 
		virtual public String Address4
		{
			get { return base.GetSystemString("Address4"); }
			set { if (base.SetSystemString("Address4", value)) { OnPropertyChanged("Address4"); } }
		}
		
		[ DataMember(EmitDefaultValue=false) ] 
		virtual public System.Int32? DBType
		{
			get { return base.GetSystemInt32("DBType"); }
			set { if (base.SetSystemInt32("DBType", value)) { OnPropertyChanged("DBType"); } }
		}
		
		[ DataMember(EmitDefaultValue=false) ] 
		virtual public String DBConnectionString
		{
			get { return base.GetSystemString("DBConnectionString"); }
			set { if (base.SetSystemString("DBConnectionString", value)) { OnPropertyChanged("DBConnectionString"); } }
		}
		
		[ DataMember(EmitDefaultValue=false) ] 
		virtual public System.Int32? FIBUType
		{
			get { return base.GetSystemInt32("FIBUType"); }
			set { if (base.SetSystemInt32("FIBUType", value)) { OnPropertyChanged("FIBUType"); } }
		}
		
		[ DataMember(EmitDefaultValue=false) ] 
		virtual public System.Int32? CMMandator
		{
			get { return base.GetSystemInt32("CMMandator"); }
			set { if (base.SetSystemInt32("CMMandator", value)) { OnPropertyChanged("CMMandator"); } }
		}
		
		[ DataMember(EmitDefaultValue=false) ] 
		virtual public String CMPassword
		{
			get { return base.GetSystemString("CMPassword"); }
			set { if (base.SetSystemString("CMPassword", value)) { OnPropertyChanged("CMPassword"); } }
		}
		
		[ DataMember(EmitDefaultValue=false) ] 
		virtual public System.Int32? Type
		{
			get { return base.GetSystemInt32("Type"); }
			set { if (base.SetSystemInt32("Type", value)) { OnPropertyChanged("Type"); } }
		}

        /// <summary>
        /// Applies each pair through SetProperty in the dictionary's enumeration order; keys must
        /// be strings, and if one pair throws, the pairs already applied stay set.
        /// </summary>
        public override void SetProperties(IDictionary values)
        {
            foreach (string propertyName in values.Keys)
            {
                this.SetProperty(propertyName, values[propertyName]);
            }
        }

        /// <summary>
        /// Takes one of three routes: a property listed in the metadata, an extra column held by
        /// this entity, or an exception.
        /// </summary>
        public override void SetProperty(string name, object value)
        {
            if (this.Meta.Columns.FindByPropertyName(name) != null)
            {
                // Null and string values go through the esStrings converters, so null clears the
                // column, and for UserId the text "42" becomes 42; text that is not a number makes
                // Convert.ToInt32 throw FormatException.
                if (value == null || value is string)
                {
                    switch (name)
                    {
                        case "UserId": this.str().UserId = (string)value; break;
                        case "Name": this.str().Name = (string)value; break;
                        case "MandatorId": this.str().MandatorId = (string)value; break;
                        case "Mandator": this.str().Mandator = (string)value; break;
                        case "Number": this.str().Number = (string)value; break;
                        case "Password": this.str().Password = (string)value; break;
                        case "Description": this.str().Description = (string)value; break;
                        case "Address1": this.str().Address1 = (string)value; break;
                        case "Address2": this.str().Address2 = (string)value; break;
                        case "Address3": this.str().Address3 = (string)value; break;
                        case "Address4": this.str().Address4 = (string)value; break;
                        case "DBType": this.str().DBType = (string)value; break;
                        case "DBConnectionString": this.str().DBConnectionString = (string)value; break;
                        case "FIBUType": this.str().FIBUType = (string)value; break;
                        case "CMMandator": this.str().CMMandator = (string)value; break;
                        case "CMPassword": this.str().CMPassword = (string)value; break;
                        case "Type": this.str().Type = (string)value; break;
                    }
                }
                else
                {
                    // Only the integer columns have cases here, and a boxed Int32 is assigned
                    // directly; a non-string value for a string column such as Name matches no
                    // case and changes nothing.
                    switch (name)
                    {
                        case "UserId": if (value == null || value is System.Int32) this.UserId = (System.Int32?)value; OnPropertyChanged("UserId"); break;
                        case "MandatorId": if (value == null || value is System.Int32) this.MandatorId = (System.Int32?)value; OnPropertyChanged("MandatorId"); break;
                        case "Number": if (value == null || value is System.Int32) this.Number = (System.Int32?)value; OnPropertyChanged("Number"); break;
                        case "DBType": if (value == null || value is System.Int32) this.DBType = (System.Int32?)value; OnPropertyChanged("DBType"); break;
                        case "FIBUType": if (value == null || value is System.Int32) this.FIBUType = (System.Int32?)value; OnPropertyChanged("FIBUType"); break;
                        case "CMMandator": if (value == null || value is System.Int32) this.CMMandator = (System.Int32?)value; OnPropertyChanged("CMMandator"); break;
                        case "Type": if (value == null || value is System.Int32) this.Type = (System.Int32?)value; OnPropertyChanged("Type"); break;
                    }
                }
            }
            else if (this.ContainsColumn(name))
            {
                this.SetColumn(name, value);
            }
            else
            {
                // The message names the unknown property; nothing has been changed at this point.
                throw new Exception("SetProperty Error: '" + name + "' not found");
            }
        }

		/// <summary>
		/// Creates the wrapper on first use and reuses it afterwards; it keeps a reference to this
		/// entity, so reads through it reflect the current values.
		/// </summary>
		public esStrings str()
		{
			if (esstrings == null)
			{
				esstrings = new esStrings(this);
			}
			
			return esstrings;
		}
		
		/// <summary>
		/// Each property formats the typed value as text, with null shown as an empty string, and
		/// parses text back; empty text and null both store null, so an empty string can never be
		/// stored through this wrapper.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esVWUserMandator entity)
			{
				this.entity = entity;
			}
			
	
			/// <summary>
			/// Round trip: UserId 7 reads as "7"; writing "" stores null, writing "12" stores 12,
			/// and "99999999999" makes Convert.ToInt32 throw OverflowException.
			/// </summary>
			public System.String UserId
			{
				get
				{
					System.Int32? data = entity.UserId;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					if(value == null || value.Length == 0) 
						entity.UserId = null;
					else 
					{
						entity.UserId = Convert.ToInt32(value);
					}
				}
			}
				
			/// <summary>
			/// For string columns, Convert.ToString returns the given text unchanged, so the
			/// empty-to-null rule is the only change made.
			/// </summary>
			public System.String Name
			{
				get
				{
					System.String data = entity.Name;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					if(value == null || value.Length == 0) 
						entity.Name = null;
					else 
					{
						entity.Name = Convert.ToString(value);
					}
				}
			}
				
			public System.String MandatorId
			{
				get
				{
					System.Int32? data = entity.MandatorId;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					if(value == null || value.Length == 0) 
						entity.MandatorId = null;
					else 
					{
						entity.MandatorId = Convert.ToInt32(value);
					}
				}
			}
				
			public System.String Mandator
			{
				get
				{
					System.String data = entity.Mandator;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					if(value == null || value.Length == 0) 
						entity.Mandator = null;
					else 
					{
						entity.Mandator = Convert.ToString(value);
					}
				}
			}
				
			public System.String Number
			{
				get
				{
					System.Int32? data = entity.Number;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					if(value == null || value.Length == 0) 
						entity.Number = null;
					else 
					{
						entity.Number = Convert.ToInt32(value);
					}
				}
			}
				
			public System.String Password
			{
				get
				{
					System.String data = entity.Password;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					if(value == null || value.Length == 0) 
						entity.Password = null;
					else 
					{
						entity.Password = Convert.ToString(value);
					}
				}
			}
				
			public System.String Description
			{
				get
				{
					System.String data = entity.Description;
					return data == null ? System.String.Empty : data.ToString();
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
				
			public System.String Address1
			{
				get
				{
					System.String data = entity.Address1;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					if(value == null || value.Length == 0) 
						entity.Address1 = null;
					else 
					{
						entity.Address1 = Convert.ToString(value);
					}
				}
			}
				
			public System.String Address2
			{
				get
				{
					System.String data = entity.Address2;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					if(value == null || value.Length == 0) 
						entity.Address2 = null;
					else 
					{
						entity.Address2 = Convert.ToString(value);
					}
				}
			}
				
			public System.String Address3
			{
				get
				{
					System.String data = entity.Address3;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					if(value == null || value.Length == 0) 
						entity.Address3 = null;
					else 
					{
						entity.Address3 = Convert.ToString(value);
					}
				}
			}
				
			public System.String Address4
			{
				get
				{
					System.String data = entity.Address4;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					if(value == null || value.Length == 0) 
						entity.Address4 = null;
					else 
					{
						entity.Address4 = Convert.ToString(value);
					}
				}
			}
				
			public System.String DBType
			{
				get
				{
					System.Int32? data = entity.DBType;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					if(value == null || value.Length == 0) 
						entity.DBType = null;
					else 
					{
						entity.DBType = Convert.ToInt32(value);
					}
				}
			}
				
			public System.String DBConnectionString
			{
				get
				{
					System.String data = entity.DBConnectionString;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					if(value == null || value.Length == 0) 
						entity.DBConnectionString = null;
					else 
					{
						entity.DBConnectionString = Convert.ToString(value);
					}
				}
			}
				
			public System.String FIBUType
			{
				get
				{
					System.Int32? data = entity.FIBUType;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					if(value == null || value.Length == 0) 
						entity.FIBUType = null;
					else 
					{
						entity.FIBUType = Convert.ToInt32(value);
					}
				}
			}
				
			public System.String CMMandator
			{
				get
				{
					System.Int32? data = entity.CMMandator;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					if(value == null || value.Length == 0) 
						entity.CMMandator = null;
					else 
					{
						entity.CMMandator = Convert.ToInt32(value);
					}
				}
			}
				
			public System.String CMPassword
			{
				get
				{
					System.String data = entity.CMPassword;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					if(value == null || value.Length == 0) 
						entity.CMPassword = null;
					else 
					{
						entity.CMPassword = Convert.ToString(value);
					}
				}
			}
				
			public System.String Type
			{
				get
				{
					System.Int32? data = entity.Type;
					return data == null ? System.String.Empty : data.ToString();
				}
				set
				{
					if(value == null || value.Length == 0) 
						entity.Type = null;
					else 
					{
						entity.Type = Convert.ToInt32(value);
					}
				}
			}
			

			private esVWUserMandator entity;
		}
		
		#region IMetadata Members

		/// <summary>
		/// Delegates to the static VWUserMandatorMetadata.Meta(); SetProperty uses it to find
		/// columns by property name.
		/// </summary>
		protected override IMetadata Meta
		{
			get { return VWUserMandatorMetadata.Meta(); }
		}
		#endregion
		
		
		#region Query Logic
		/// <summary>
		/// Created on first access and wired by InitQuery; the same query object is reused by later
		/// calls until Load replaces it.
		/// </summary>
		public VWUserMandatorQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new VWUserMandatorQuery();
					this.InitQuery(query);
				}

				return this.query;
			}
		}		
		
		/// <summary>
		/// Stores the caller's query and wires it to this entity, then loads through the Query
		/// property, which now returns that same object; the result is whatever the query's Load
		/// returns.
		/// </summary>
		public bool Load(VWUserMandatorQuery query)
		{
		    this.query = query;
			this.InitQuery(this.query);
		    return this.Query.Load();
		}
		
		/// <summary>
		/// Sets the load callback so that loaded data reaches this entity through OnQueryLoaded;
		/// the entity's connection is copied only when the query has none, so a connection set on
		/// the query beforehand is kept.
		/// </summary>
		protected void InitQuery(VWUserMandatorQuery query)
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
