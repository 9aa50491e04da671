/*
 * Abstract EntitySpaces base types for the PaymentList table: a collection class and an entity
 * class. Each creates a PaymentListQuery lazily through InitQuery, which points the query's load
 * callback at the owner's OnQueryLoaded and gives it the owner's connection when it has none.
 * Loading through the query therefore fills the owner. The entity maps each column to a nullable
 * typed property and raises property-change notifications only when the base setter returns true.
 * SetProperty sends text values through the esStrings converters and other values to the typed
 * properties. The collection's Save goes through DalDBManager once, with a flag that sends nested
 * calls to the base save.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.DAL.DalShared;

#endregion

namespace ZalroRix.Shared.DAL.DalUserData
{
#region esPaymentListCollection
    /// <summary>
    /// Encapsulates a collection of PaymentList objects.
    /// Populated from stored procedures and the dynamic query API.
    /// </summary>
    [Serializable]
	public abstract class esPaymentListCollection : esEntityCollection<PaymentList>
	{
        /// <summary>
        /// True to automatically reattempt saving the collection if it fails
        /// </summary>
		public System.Boolean RetryOperations = true;

		/// <summary>
		/// Shared by Query, GetDynamicQuery and Load; whichever runs first creates it, and Load
		/// replaces it.
		/// </summary>
		private PaymentListQuery query;

		protected override string GetCollectionName()
		{
			return "PaymentListCollection";
		}

		#region DynamicQuery
        /// <summary>
        /// Used for querying the collection.
        ///
        /// Use the Query property to load the Collection.
        /// </summary>
        [Browsable(false)]
		public PaymentListQuery Query
		{
			get
			{
				// InitQuery runs only when the query is created, so the connection is copied at
				// that moment and not again.
				if(this.query == null)
				{
					this.query = new PaymentListQuery();
					InitQuery(this.query);
				}

				return this.query;
			}
		}

		/// <summary>
		/// Loads the Collection with the results obtained from the passed in query.
		/// 
		/// </summary>
        /// <exception cref="System.Data.SqlClient.SqlException">
        /// One of many SqlExceptions those can be raised depending on the underlying data store.
        /// </exception>  
		public bool Load(PaymentListQuery query)
		{
			// The caller's query becomes the cached one, so later reads of Query return it.
			this.query = query;
			InitQuery(this.query);
			// The field was just set, so Query returns the passed query without creating a new
			// one.
			return this.Query.Load();
		}

		/// <summary>
		/// Saves the entire collection to the database. Uses retry logic
        /// to harden against deadlocks.
		/// </summary>
		public override void Save()
        {
            // While the call runs the flag is false, so a Save on this same instance inside it
            // takes the base.Save branch; the finally restores true even when the call throws.
            if (this.RetryOperations)
            {
                // Retry saving the collection in case a deadlock occurs.
                this.RetryOperations = false; // avoid an infinite loop

                try
                {
                    DalDBManager.SaveCollectionWithRetry(this);
                }
                finally
                {
                    // restore the retry value
                    this.RetryOperations = true;
                }

            }
            else
            {
                // Reached when a caller set RetryOperations to false, or on the nested call
                // described above.
                base.Save();
            }
        }
		#endregion
		
		#region IEntityCollection Members
		protected override IMetadata Meta
		{
			get	{ return PaymentListMetadata.Meta(); }
		}
		
		/// <summary>
		/// Same lazy creation as Query, for callers in the base class.
		/// </summary>
		protected override esDynamicQuery GetDynamicQuery()
		{
			if(this.query == null)
			{
				this.query = new PaymentListQuery();
				InitQuery(this.query);
			}

			return this.query;
		}
		
		protected void InitQuery(PaymentListQuery query)
		{
			// Results the query loads are passed to this collection's OnQueryLoaded.
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			// A connection the caller already set on the query is kept.
			if(!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}	
		}
	
		/// <summary>
		/// A query of any other type makes this cast throw InvalidCastException.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((PaymentListQuery)query);
		}

		#endregion
	}
#endregion

#region esPaymentList

	/// <summary>
	/// Encapsulates the 'PaymentList' table
	/// </summary>
	
	[Serializable]
	[DataContract]
	public abstract class esPaymentList : esEntity
	{
		public esPaymentList()
		{ }

		#region Foreign Keys

		/// <summary>
		/// Many-To-One
		/// Mandator 'PaymentList' to 'Mandator'
		/// </summary>
		[System.CLSCompliant(false)]
        protected internal Mandator _UpToMandatorByMandatorId;
		

		#endregion		
		
		#region esLoadByPrimaryKey
		
		/// <summary>
		/// Loads an entity by primary key
		/// </summary>
		/// <param name="paymentListId"></param>
		/// <returns>bool indicating whether or not a row was loaded</returns>
		public virtual bool LoadByPrimaryKey(System.Guid paymentListId)
		{
			// Any access type other than DynamicSQL uses the stored procedure.
			if(this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return this.LoadByPrimaryKeyDynamic(paymentListId);
			else
				return this.LoadByPrimaryKeyStoredProcedure(paymentListId);
		}

		/// <summary>
		/// Loads an entity by primary key
		/// </summary>
		/// <param name="sqlAccessType">An override of the default SQL access type</param>
		/// <param name="paymentListId"></param>
		/// <returns>bool indicating whether or not a row was loaded</returns>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Guid paymentListId)
		{
			// The caller's access type takes the place of the connection's setting.
			if(sqlAccessType == esSqlAccessType.DynamicSQL)
				return this.LoadByPrimaryKeyDynamic(paymentListId);
			else
				return this.LoadByPrimaryKeyStoredProcedure(paymentListId);
		}

		private bool LoadByPrimaryKeyDynamic(System.Guid paymentListId)
		{
			PaymentListQuery query = new PaymentListQuery();
			// Builds a WHERE on the key column and loads this entity through the query.
			query.Where(query.PaymentListId == paymentListId);
			return this.Load(query);
		}
		
		private bool LoadByPrimaryKeyStoredProcedure(System.Guid paymentListId)
		{
            esParameters parms = new esParameters();
			parms.Add("PaymentListId", paymentListId);
			// The parameter is named "PaymentListId"; the procedure name comes from
			// es.spLoadByPrimaryKey.
			return this.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}

		#endregion
		
		#region Properties

		#region MetadataPropertyName
		/// <summary>
		/// EmitDefaultValue false leaves a null column out of data-contract output.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.Guid> PaymentListId
		{
			get	{ return base.GetSystemGuid(PaymentListMetadata.ColumnNames.PaymentListId); }
			// OnPropertyChanged runs only when SetSystemGuid returns true.
			set { if(base.SetSystemGuid(PaymentListMetadata.ColumnNames.PaymentListId, value)) OnPropertyChanged("PaymentListId"); }
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String Name
		{
			get	{ return base.GetSystemString(PaymentListMetadata.ColumnNames.Name); }
			set { if(base.SetSystemString(PaymentListMetadata.ColumnNames.Name, value)) OnPropertyChanged("Name"); }
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String Description
		{
			get	{ return base.GetSystemString(PaymentListMetadata.ColumnNames.Description); }
			set { if(base.SetSystemString(PaymentListMetadata.ColumnNames.Description, value)) OnPropertyChanged("Description"); }
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String DtaAbsId
		{
			get	{ return base.GetSystemString(PaymentListMetadata.ColumnNames.DtaAbsId); }
			set { if(base.SetSystemString(PaymentListMetadata.ColumnNames.DtaAbsId, value)) OnPropertyChanged("DtaAbsId"); }
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String DtaAufId
		{
			get	{ return base.GetSystemString(PaymentListMetadata.ColumnNames.DtaAufId); }
			set { if(base.SetSystemString(PaymentListMetadata.ColumnNames.DtaAufId, value)) OnPropertyChanged("DtaAufId"); }
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.Int32> Flag
		{
			get	{ return base.GetSystemInt32(PaymentListMetadata.ColumnNames.Flag); }
			set { if(base.SetSystemInt32(PaymentListMetadata.ColumnNames.Flag, value)) OnPropertyChanged("Flag"); }
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.Int32> MandatorId
		{
			get	{ return base.GetSystemInt32(PaymentListMetadata.ColumnNames.MandatorId); }
			set
			{
				if(base.SetSystemInt32(PaymentListMetadata.ColumnNames.MandatorId, value))
				{
					// The cached related Mandator is dropped so it does not stay tied to the
					// previous MandatorId, and listeners are told about both the relation and the
					// column.
					this._UpToMandatorByMandatorId = null;
					this.OnPropertyChanged("UpToMandatorByMandatorId");
					OnPropertyChanged("MandatorId");
				}
			}
		}
		#endregion
		#endregion

        #region Set Properties Methods

        public override void SetProperties(IDictionary values)
        {
            // Keys are cast to string by the foreach, so a non-string key throws
            // InvalidCastException.
            foreach (string propertyName in values.Keys)
            {
                this.SetProperty(propertyName, values[propertyName]);
            }
        }

        public override void SetProperty(string name, object value)
        {
            // Three paths: a mapped property, an extra column the base class holds, or an
            // exception for any other name.
            if (this.Meta.Columns.FindByPropertyName(name) != null)
            {
                // Null takes the text path; for example, SetProperty("Flag", null) reaches
                // str().Flag = null, which clears Flag.
                if (value == null || value is System.String)
                {
                    switch (name)
                    {
                        // The string converter clears the key for null or empty text and calls new
                        // Guid(value) for other text, so badly formed text throws here.
                        case "PaymentListId": this.str().PaymentListId = (string)value; break;
                        
                        // For text columns the string is stored as given, and an empty string
                        // stays empty rather than becoming null.
                        case "Name": this.str().Name = (string)value; break;
                        
                        case "Description": this.str().Description = (string)value; break;
                        
                        case "DtaAbsId": this.str().DtaAbsId = (string)value; break;
                        
                        case "DtaAufId": this.str().DtaAufId = (string)value; break;
                        
                        case "Flag": this.str().Flag = (string)value; break;
                        
                        // The string converter turns null or empty text into a null MandatorId.
                        case "MandatorId": this.str().MandatorId = (string)value; break;
                        
                        // A property found in metadata but not listed here is ignored without
                        // error.
                        default:
                            break;
                    }
                }
                else
                {
                    // Only the three non-text columns take typed values; a non-string value for
                    // Name or another text column reaches default and is ignored.
                    switch (name)
                    {
                        case "PaymentListId":

                            // A value of another type is not assigned, yet the notification below
                            // is still raised.
                            if (value == null || value is System.Guid)
                                this.PaymentListId = (System.Guid?)value;

                            OnPropertyChanged(PaymentListMetadata.PropertyNames.PaymentListId);
                            break;
                        
                        case "Flag":

                            // For example, a boxed long 5 is not Int32, so Flag keeps its old
                            // value.
                            if (value == null || value is System.Int32)
                                this.Flag = (System.Int32?)value;

                            OnPropertyChanged(PaymentListMetadata.PropertyNames.Flag);
                            break;

                        case "MandatorId":

                            if (value == null || value is System.Int32)
                                this.MandatorId = (System.Int32?)value;

                            OnPropertyChanged(PaymentListMetadata.PropertyNames.MandatorId);
                            break;

                        default:
                            break;
                    }
                }
            }
            else if (base.ContainsColumn(name))
            {
                // Extra columns outside the metadata are set by name.
                base.SetColumn(name, value);
            }
            else
            {
                // For example, SetProperty("Foo", 1) with no such property or column throws here.
                throw new Exception("SetProperty Error: '" + name + "' not found");
            }
        }

        #endregion
        #region String Properties

		/// <summary>
		/// One esStrings per entity, made on first use; the field is not serialized, so it is made
		/// again after deserialization.
		/// </summary>
		public esStrings str()
		{
			if(esstrings == null)
			{
				esstrings = new esStrings(this);
			}
			
			return esstrings;
		}
		
		[NonSerialized]
		private esStrings esstrings = null;
		/// <summary>
		/// Text view of each column, read and written through the owning entity.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esPaymentList entity)
			{
				this.entity = entity;
			}
			
			public System.String PaymentListId
			{
				get
				{
					System.Guid? data = entity.PaymentListId;
					// A null key is boxed as null, and Convert.ToString returns an empty string,
					// so null reads as "".
					return Convert.ToString(data);
				}
				set
				{
					// Null round-trips: null reads as "", and "" writes back as null.
					entity.PaymentListId = string.IsNullOrEmpty(value) ? (System.Nullable<System.Guid>)null : new System.Guid(value);
				}
			}
			
			public System.String Name
			{
				get
				{
					System.String data = entity.Name;
					// Only Name gives null for null here; the other text columns give an empty
					// string.
					return data == null ? null : Convert.ToString(data);
				}
				set
				{
					entity.Name = value == null ? null : Convert.ToString(value);
				}
			}
			
			public System.String Description
			{
				get
				{
					System.String data = entity.Description;
					// Null and empty read the same, but writing "" stores "" and not null.
					return data == null ? String.Empty : Convert.ToString(data);
				}
				set
				{
					entity.Description = value == null ? null : Convert.ToString(value);
				}
			}
			
			public System.String DtaAbsId
			{
				get
				{
					System.String data = entity.DtaAbsId;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				set
				{
					entity.DtaAbsId = value == null ? null : Convert.ToString(value);
				}
			}
			
			public System.String DtaAufId
			{
				get
				{
					System.String data = entity.DtaAufId;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				set
				{
					entity.DtaAufId = value == null ? null : Convert.ToString(value);
				}
			}
			
			public System.String Flag
			{
				get
				{
					System.Int32? data = entity.Flag;
					// For example, Flag 7 reads as "7" and null reads as "".
					return data == null ? String.Empty : Convert.ToString(data);
				}
				set
				{
					// Null or empty text clears Flag; any other text must parse as an integer,
					// otherwise Convert.ToInt32 throws FormatException.
					entity.Flag = string.IsNullOrEmpty(value) ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			
			public System.String MandatorId
			{
				get
				{
					System.Int32? data = entity.MandatorId;
					// A null MandatorId gives "", the same as the Flag getter.
					return Convert.ToString(data);
				}
				set
				{
					// Null or empty text clears MandatorId; other text must parse as an integer.
					entity.MandatorId = String.IsNullOrEmpty(value) ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			

			/// <summary>
			/// The entity whose properties this view reads and writes.
			/// </summary>
			private esPaymentList entity;
		}
		#endregion
	
		#region IEntity Members

		protected override IMetadata Meta
		{
			get	{ return PaymentListMetadata.Meta(); }
		}
		
		#region Query Logic
		public PaymentListQuery Query
		{
			get
			{
				// Lazy creation, as in the collection; InitQuery takes the entity's connection
				// only here.
				if(this.query == null)
				{
					this.query = new PaymentListQuery();
					InitQuery(this.query);
				}

				return this.query;
			}
		}

		protected void InitQuery(PaymentListQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			if(!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}	
		}
		
		public bool Load(PaymentListQuery query)
		{
			// Replaces the cached query and wires it to this entity before loading.
			this.query = query;
			this.InitQuery(query);
			return this.Query.Load();
		}
		
		/// <summary>
		/// Left out of data-contract serialization, so a deserialized entity creates a new query on
		/// first use.
		/// </summary>
		[IgnoreDataMember]
		private PaymentListQuery query;
		#endregion
		
		#endregion
		
	}
	#endregion
}
