/*
 * Provides the abstract EntitySpaces bases for the Pain001File table: a collection type and an
 * entity type that both take their column layout from Pain001FileMetadata. Each creates a
 * Pain001FileQuery on demand, points its load callback at itself, and gives it its own connection
 * when the query has none. The collection's Save goes through DalDBManager.SaveCollectionWithRetry
 * and uses a flag so that a nested Save falls through to the base save. The entity exposes typed
 * nullable column properties and string views of them through str(). It also has name-based
 * setters that pick the typed or the string path by the value's runtime type.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

using ZalroRix.Shared.DAL;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.Shared.DAL.DalUserData
{
  #region Pain001FileCollection

  [Serializable]
	abstract public class esPain001FileCollection : esEntityCollection<Pain001File>
	{
		#region Protected Properties
		protected override EntitySpaces.Interfaces.IMetadata Meta
		{
			get { return Pain001FileMetadata.Meta(); }
		}
		protected override string GetCollectionName() 
        { 
            return "Pain001FileCollection"; 
        }
        #endregion
		
        
        #region Arbitrary DynamicQuery

        /// <summary>
        /// Created on first access and kept, so conditions added to it accumulate until Load
        /// replaces it.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Pain001FileQuery Query
		{
			get
			{
				
				if (this.query == null) 
				{
					this.query = new Pain001FileQuery();
					InitQuery(this.query);
				}

				return this.query;
			}
		}		
        #endregion
		
		#region LoadAll / LoadByPrimaryKey Methods
		
		/// <summary>
		/// Replaces the stored query, so later Query reads return this one, and wires it to this
		/// collection before loading.
		/// </summary>
		public bool Load(Pain001FileQuery query)
		{
			this.query = query;
			InitQuery(this.query);
			return this.query.Load();
		}	

		#endregion
	
	   #region Save OverloadsTo Active Transaction, saving Exceptions along the way for error resolution

        /// <summary>
        /// Guards Save against recursion: true sends the call to the retry helper, false sends it
        /// to base.Save.
        /// </summary>
        public bool RetryOperations = true;

        /// <summary>
        /// The flag is cleared before the helper runs and restored in finally, even when the save
        /// throws. If the helper calls Save on this collection, that inner call sees false and
        /// performs the base save.
        /// </summary>
        public override void Save()
        {
            if (RetryOperations)
            {
                RetryOperations = false;

                try
                {
                    Shared.DAL.DalShared.DalDBManager.SaveCollectionWithRetry(this);
                }
                finally
                {
                    RetryOperations = true;
                }
            }
            else
            {
                base.Save();
            }
        }

        #endregion
		
		#region DynamicQuery Hookup

        /// <summary>
        /// Uses the same lazy creation as Query.
        /// </summary>
        protected override EntitySpaces.Interfaces.esDynamicQuery GetDynamicQuery()
        {
            if (this.query == null)
            {
                this.query = new Pain001FileQuery();
                this.InitQuery(this.query);
            }

            return this.query;
        }
		
		/// <summary>
		/// Points the query's load callback at this collection's OnQueryLoaded. The collection's
		/// connection is copied only when the query has none, so a connection already set on the
		/// query is kept.
		/// </summary>
		protected void InitQuery(Pain001FileQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			if(!query.es2.HasConnection)
				query.es2.Connection = ((IEntityCollection)this).Connection;
			
		}

		/// <summary>
		/// A query that is not a Pain001FileQuery makes the cast throw InvalidCastException.
		/// </summary>
		protected override void HookupQuery(EntitySpaces.Interfaces.esDynamicQuery query)
		{
			this.InitQuery((Pain001FileQuery)query);
		}

		#endregion
			
		private Pain001FileQuery query;
	}

	#endregion
	
  #region Pain001File

  /// <summary>
  /// Encapsulates the 'Pain001File' table
  /// </summary>

  [Serializable]
  [DataContract]
	abstract public class esPain001File : esEntity
	{
		#region Constructors
		
		public esPain001File() 
		{

		}
        #endregion

        #region Load Methods

        /// <summary>
        /// Loads an instance of Pain001File using the Primary Key.
        /// </summary>
        public virtual bool LoadByPrimaryKey(Guid pain001FileId)
        {
            // Uses dynamic SQL when the entity's connection is set to DynamicSQL; any other access
            // type goes to the stored procedure.
            if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
                return LoadByPrimaryKeyDynamic(pain001FileId);
            else	
                return LoadByPrimaryKeyStoredProcedure( pain001FileId);
        }

        /// <summary>
        /// Loads an instance of Pain001File using the Primary Key.
        /// </summary>
        public virtual bool LoadByPrimaryKey(EntitySpaces.Interfaces.esSqlAccessType sqlAccessType, Guid pain001FileId)
        {
            // Makes the same choice, but from the access type the caller passes instead of the
            // connection's.
            if (sqlAccessType == esSqlAccessType.DynamicSQL)
                return LoadByPrimaryKeyDynamic(pain001FileId);
            else	
                return LoadByPrimaryKeyStoredProcedure( pain001FileId);
        }

        /// <summary>
        /// Loads an instance of Pain001File using the Primary Key.
        /// Loads using a select statement.
        /// </summary>
        private bool LoadByPrimaryKeyDynamic(Guid pain001FileId)
        {
            // Builds a fresh query on the key and loads it through Load, so this query also
            // becomes the entity's stored query.
            Pain001FileQuery query = new Pain001FileQuery();
            query.Where(query.Pain001FileId == pain001FileId);
            return this.Load(query);
        }

        /// <summary>
        /// Loads an instance of Pain001File using the Primary Key.
        /// Loads using a stored procedure.
        /// </summary>
        private bool LoadByPrimaryKeyStoredProcedure(Guid pain001FileId)
        {
            // The key is passed to the procedure named by es.spLoadByPrimaryKey under the
            // parameter name Pain001FileId.
            EntitySpaces.Interfaces.esParameters parms = new EntitySpaces.Interfaces.esParameters();
            parms.Add("Pain001FileId", pain001FileId);

            return base.Load(EntitySpaces.DynamicQuery.esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
        }

        #endregion
        
		#region Properties	
			
		///<summary>
		/// Maps to Pain001File.Pain001FileId
		///</summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Guid? Pain001FileId
		{
			get
			{
				// With EmitDefaultValue false, a null value is left out of the data contract
				// output; this holds for every column property here.
				return base.GetSystemGuid(Pain001FileMetadata.ColumnNames.Pain001FileId);
			}
			
			set
			{
				// OnPropertyChanged fires only when SetSystemGuid returns true. The other column
				// properties follow the same pattern with their own typed getter and setter.
				if(base.SetSystemGuid(Pain001FileMetadata.ColumnNames.Pain001FileId, value))
					OnPropertyChanged(Pain001FileMetadata.PropertyNames.Pain001FileId);
			}
		}		

		/// <summary>
		/// Maps to Pain001File.MsgId
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String MsgId
		{
			get
			{
				return base.GetSystemString(Pain001FileMetadata.ColumnNames.MsgId);
			}
			
			set
			{
				if(base.SetSystemString(Pain001FileMetadata.ColumnNames.MsgId, value))
					OnPropertyChanged(Pain001FileMetadata.PropertyNames.MsgId);
			}
		}		

		///<summary>
		/// Maps to Pain001File.Created
		///</summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.DateTime? Created
		{
			get
			{
				return base.GetSystemDateTime(Pain001FileMetadata.ColumnNames.Created);
			}
			
			set
			{
				if(base.SetSystemDateTime(Pain001FileMetadata.ColumnNames.Created, value))
					OnPropertyChanged(Pain001FileMetadata.PropertyNames.Created);
			}
		}		

		///<summary>
		/// Maps to Pain001File.NbOfTxs
		///</summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Int32? NbOfTxs
		{
			get
			{
				return base.GetSystemInt32(Pain001FileMetadata.ColumnNames.NbOfTxs);
			}
			
			set
			{
				if(base.SetSystemInt32(Pain001FileMetadata.ColumnNames.NbOfTxs, value))
					OnPropertyChanged(Pain001FileMetadata.PropertyNames.NbOfTxs);
			}
		}		

		///<summary>
		/// Maps to Pain001File.CtrlSum
		///</summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Decimal? CtrlSum
		{
			get
			{
				return base.GetSystemDecimal(Pain001FileMetadata.ColumnNames.CtrlSum);
			}
			
			set
			{
				if(base.SetSystemDecimal(Pain001FileMetadata.ColumnNames.CtrlSum, value))
					OnPropertyChanged(Pain001FileMetadata.PropertyNames.CtrlSum);
			}
		}		
		
		/// <summary>
		/// Maps to Pain001File.ValnerelClearingNo
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String ValnerelClearingNo
		{
			get
			{
				return base.GetSystemString(Pain001FileMetadata.ColumnNames.ValnerelClearingNo);
			}
			
			set
			{
				if(base.SetSystemString(Pain001FileMetadata.ColumnNames.ValnerelClearingNo, value))
					OnPropertyChanged(Pain001FileMetadata.PropertyNames.ValnerelClearingNo);
			}
		}		

		///<summary>
		/// Maps to Pain001File.XmlData
		///</summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Byte[] XmlData
		{
			get
			{
				// XmlData has no string counterpart in esStrings, so only a byte array value
				// reaches this setter through SetProperty.
				return base.GetSystemByteArray(Pain001FileMetadata.ColumnNames.XmlData);
			}
			
			set
			{
				if(base.SetSystemByteArray(Pain001FileMetadata.ColumnNames.XmlData, value))
					OnPropertyChanged(Pain001FileMetadata.PropertyNames.XmlData);
			}
		}		
		
		#endregion

        #region String Properties

        /// <summary>
        /// Creates the string view on the first call and reuses it. The cached wrapper is not
        /// serialized, so it is recreated after deserialization.
        /// </summary>
        public esPain001File.esStrings str()
		{
			if (esstrings == null)
			{
				esstrings = new esPain001File.esStrings(this);
			}
			return (esPain001File.esStrings)esstrings;
		}

		#region esStrings Class (Public)

		/// <summary>
		/// Used internally by the entity's DynamicQuery mechanism. It is recommended that
		/// you use  the "str()" function
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esPain001File entity)
			{
				this.entity = entity;
			}
			public System.String Pain001FileId
			{
				get
				{
					// A null key reads as an empty string, and so do the other non-string columns
					// when null.
					System.Nullable<System.Guid> data = entity.Pain001FileId;
					return (data == null) ? System.String.Empty : ((System.Nullable<System.Guid>)data).ToString();
				}
				
				// Null or empty clears the column; other text that is not a Guid throws FormatException.
				set { if (value == null || value.Length == 0) entity.Pain001FileId = null; else entity.Pain001FileId = new System.Guid(value); }
			}
			
			public System.String MsgId
			{
				get { return entity.MsgId; }
				
				set { entity.MsgId = value; }
			}
			
			public System.String Created
			{
				get
				{
					System.Nullable<System.DateTime> data = entity.Created;
					return (data == null) ? System.String.Empty : ((System.Nullable<System.DateTime>)data).ToString();
				}
				
				// Convert.ToDateTime parses with the current culture; a null or empty string clears
				// the column.
				set { if (value == null || value.Length == 0) entity.Created = null; else entity.Created = System.Convert.ToDateTime(value); }
			}
			
			public System.String NbOfTxs
			{
				get
				{
					System.Nullable<System.Int32> data = entity.NbOfTxs;
					return (data == null) ? System.String.Empty : ((System.Nullable<System.Int32>)data).ToString();
				}
				
				// A null or empty string gives null; non-numeric text throws FormatException.
				set { if (value == null || value.Length == 0) entity.NbOfTxs = null; else entity.NbOfTxs = System.Convert.ToInt32(value); }
			}
			
			public System.String CtrlSum
			{
				get
				{
					System.Nullable<System.Decimal> data = entity.CtrlSum;
					return (data == null) ? System.String.Empty : ((System.Nullable<System.Decimal>)data).ToString();
				}
				
				// A null or empty string gives null, and parsing follows the current
				// culture's decimal separator.
				set { if (value == null || value.Length == 0) entity.CtrlSum = null; else entity.CtrlSum = System.Convert.ToDecimal(value); }
			}
			
			public System.String ValnerelClearingNo
			{
				get { return entity.ValnerelClearingNo; }
				
				set { entity.ValnerelClearingNo = value; }
			}
			
			
			private esPain001File entity;
		}
		#endregion
		
		#region Mapping Property to ES String (PrivateProperty, Public Method)
		
		public override void SetProperties(IDictionary values)
        {
            // Each key is cast to string, so a non-string key throws InvalidCastException. Values
            // go through SetProperty one at a time in the dictionary's order.
            foreach (string propertyName in values.Keys)
                this.SetProperty(propertyName, values[propertyName]);
        }

        public override void SetProperty(string name, object value)
        {
            // The name is looked up among the metadata property names first.
            esColumnMetadata column = this.Meta.Columns.FindByPropertyName(name);
            if (column != null)
            {
                // Null and string values take the string path through str(), which parses text
                // into the column type, so "12" for NbOfTxs becomes 12. A name with no string
                // counterpart, such as XmlData, is ignored on this path.
                if (value == null || value is System.String)
                {
                    // Use the strongly typed property
                    switch (name)
                    {
                        case "Pain001FileId": this.str().Pain001FileId = (string)value; break;							
                        case "MsgId": this.str().MsgId = (string)value; break;							
                        case "Created": this.str().Created = (string)value; break;							
                        case "NbOfTxs": this.str().NbOfTxs = (string)value; break;							
                        case "CtrlSum": this.str().CtrlSum = (string)value; break;							
                        case "ValnerelClearingNo": this.str().ValnerelClearingNo = (string)value; break;							
                        default: break;
                    }
                }
                else
                {
                    // Other values are assigned only when their runtime type matches the column
                    // exactly, so an Int64 of 5 for NbOfTxs is not stored. MsgId and
                    // ValnerelClearingNo accept no non-string value here.
                    switch (name)
                    {
                        case "Pain001FileId":
                            if (value == null || value is System.Guid)
                                this.Pain001FileId = (System.Guid?)value; 
							OnPropertyChanged("Pain001FileId");
                            break;
                            
                        case "Created":
                            if (value == null || value is System.DateTime)
                                this.Created = (System.DateTime?)value; 
							OnPropertyChanged("Created");
                            break;
                            
                        case "NbOfTxs":
                            if (value == null || value is System.Int32)
                                this.NbOfTxs = (System.Int32?)value; 
							OnPropertyChanged("NbOfTxs");
                            break;
                            
                        case "CtrlSum":
                            if (value == null || value is System.Decimal)
                                this.CtrlSum = (System.Decimal?)value; 
							OnPropertyChanged("CtrlSum");
                            break;
                            
                        case "XmlData":
                            if (value == null || value is System.Byte[])
                                this.XmlData = (System.Byte[])value; 
							OnPropertyChanged("XmlData");
                            break;
                        
                        default:
                            break;
                    }
                }
            }
            else if (this.ContainsColumn(name))
            {
                // Names unknown to the metadata are still accepted if the entity already contains
                // a column of that name; anything else throws.
                this.SetColumn(name, value);
            }
            else
            {
              throw new Exception("SetProperty Error: '" + name + "' not found");
            }
        }

		#endregion		
		
		#endregion
				
		protected override IMetadata Meta
		{
			get { return Pain001FileMetadata.Meta(); }
		}

        #region Dynamic Query Hookups
    
        /// <summary>
        /// Created on first access like the collection's Query and kept for later loads.
        /// </summary>
        public Pain001FileQuery Query
        {
            get
            {
                if (this.query == null) 
                {
                    this.query = new Pain001FileQuery();
                    this.InitQuery(query);
                }
                return this.query; 
            }
        }

        /// <summary>
        /// Stores the query before calling InitQuery, because InitQuery checks the connection on
        /// the field rather than on its parameter. Loading then runs through Query, which now
        /// returns this query.
        /// </summary>
        public bool Load(Pain001FileQuery query)
        {
            this.query = query;
            InitQuery(this.query);
            return this.Query.Load();
        }

        /// <summary>
        /// Sets the load callback from the parameter but checks and assigns the connection on
        /// this.query. It therefore depends on callers assigning this.query first, as Query and
        /// Load do.
        /// </summary>
        protected void InitQuery(Pain001FileQuery query)
        {
            query.OnLoadDelegate = this.OnQueryLoaded;
            if (!this.query.es2.HasConnection)
                this.query.es2.Connection = ((IEntity)this).Connection;

        }
		#endregion

        [NonSerialized]
        private esStrings esstrings;

        /// <summary>
        /// Left out of the data contract, so a deserialized entity starts without a query and
        /// creates one on first use.
        /// </summary>
        [IgnoreDataMember]
        Pain001FileQuery query;
	}
	#endregion
}
