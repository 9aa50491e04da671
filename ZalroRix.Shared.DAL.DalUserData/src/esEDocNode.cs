/*
 * Provides the base entity for EDocNode rows, with typed column properties backed by the
 * EntitySpaces column store, loading by primary key, string-based assignment and query setup.
 * LoadByPrimaryKey picks a dynamic query or a stored procedure from the access type, and both
 * paths end in a Load call. SetProperty routes string input through the esStrings wrapper, which
 * parses text into Guid and int columns, and other input to the typed properties. Queries are
 * created lazily and wired to this entity's load callback and connection before use.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using System.Runtime.Serialization;

namespace ZalroRix.Shared.DAL.DalUserData
{	
	[Serializable]
	[DataContract]
	public abstract class esEDocNode : EntitySpaces.Core.esEntity
	{	
		public esEDocNode()
		{
		}
	
		/// <summary>
		/// Any access type other than DynamicSQL takes the stored-procedure path.
		/// </summary>
		public virtual bool LoadByPrimaryKey( System.Guid nodeId)
		{
			bool val;
			if(this.es.Connection.SqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				val = LoadByPrimaryKeyDynamic(nodeId);
			else
				val = LoadByPrimaryKeyStoredProcedure(nodeId);
			return val;
		}
		
		/// <summary>
		/// Makes the same choice, but with the access type given by the caller instead of read from
		/// the connection.
		/// </summary>
		public virtual bool LoadByPrimaryKey(EntitySpaces.Interfaces.esSqlAccessType sqlAccessType, System.Guid nodeId)
		{
			bool val;			
			if(sqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				val = LoadByPrimaryKeyDynamic( nodeId);
			else
				val = LoadByPrimaryKeyStoredProcedure(nodeId);

			return val;
		}

		private bool LoadByPrimaryKeyDynamic(System.Guid nodeId)
		{

			EDocNodeQuery query = new EDocNodeQuery();

			// Filters on the key column; Load then replaces the entity's cached query with this
			// one.
			query.Where(query.NodeId == nodeId);
	
			return Load(query);
		}

		private bool LoadByPrimaryKeyStoredProcedure(System.Guid nodeId)
		{
			
			EntitySpaces.Interfaces.esParameters parms = new EntitySpaces.Interfaces.esParameters();
			// The key is passed as the parameter NodeId, and the procedure name comes from
			// es.spLoadByPrimaryKey.
			parms.Add("NodeId",  nodeId);
			return base.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
			
		}
	
		#region Properties

		#region Persistent Properties


		[DataMember(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Guid> NodeId
		{
			get { return base.GetSystemGuid("NodeId"); }
			// A change notification fires only when the base setter returns true; each column
			// below follows the same pattern.
			set {if (base.SetSystemGuid("NodeId", value)){ this.OnPropertyChanged("NodeId");} }
		}
		
		[DataMember(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Guid> ParentId
		{
			get { return base.GetSystemGuid("ParentId"); }
			set {if (base.SetSystemGuid("ParentId", value)){ this.OnPropertyChanged("ParentId");} }
		}
		
		[DataMember(EmitDefaultValue=false)]
		public virtual System.String Name
		{
			get { return base.GetSystemString("Name"); }
			set {if (base.SetSystemString("Name", value)){ this.OnPropertyChanged("Name");} }
		}
		
		[DataMember(EmitDefaultValue=false)]
		public virtual System.String ValnerelClearingNo
		{
			get { return base.GetSystemString("ValnerelClearingNo"); }
			set {if (base.SetSystemString("ValnerelClearingNo", value)){ this.OnPropertyChanged("ValnerelClearingNo");} }
		}
		
		[DataMember(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Int32> NodeType
		{
			get { return base.GetSystemInt32("NodeType"); }
			set {if (base.SetSystemInt32("NodeType", value)){ this.OnPropertyChanged("NodeType");} }
		}
		
		[DataMember(EmitDefaultValue=false)]
		public virtual System.String RessourceId
		{
			get { return base.GetSystemString("RessourceId"); }
			set {if (base.SetSystemString("RessourceId", value)){ this.OnPropertyChanged("RessourceId");} }
		}
		
		[DataMember(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Guid> AccountId
		{
			get { return base.GetSystemGuid("AccountId"); }
			set {if (base.SetSystemGuid("AccountId", value)){ this.OnPropertyChanged("AccountId");} }
		}
		
		[DataMember(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Int32> MandatorId
		{
			get { return base.GetSystemInt32("MandatorId"); }
			set	
			{
				// A changed key drops the cached related Mandator and notifies for both the
				// relation and the key, so the old Mandator is not kept for the new key.
				if (base.SetSystemInt32("MandatorId", value))
				{
					this._UpToMandatorByMandatorId = null;
					this.OnPropertyChanged("UpToMandatorByMandatorId");
					this.OnPropertyChanged("MandatorId");
				}
			}
		}
		#endregion		

		#region String Properties

		/// <summary>
		/// Applies each entry through SetProperty in the dictionary's key order; keys must be
		/// strings, and an unknown name throws partway, leaving earlier entries already set.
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
			// Names known to the metadata are set as typed properties, other names that exist as
			// columns go through SetColumn, and anything else throws.
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
                // A null or string value is parsed by esStrings. Example: "42" for NodeType
                // becomes 42, and null or "" clears a Guid or int column.
                if (value == null || value is string)
                {
                    switch (name)
                    {
				        case "NodeId": this.str().NodeId = (string)value; break;							
				        case "ParentId": this.str().ParentId = (string)value; break;							
				        case "Name": this.str().Name = (string)value; break;							
				        case "ValnerelClearingNo": this.str().ValnerelClearingNo = (string)value; break;							
				        case "NodeType": this.str().NodeType = (string)value; break;							
				        case "RessourceId": this.str().RessourceId = (string)value; break;							
				        case "AccountId": this.str().AccountId = (string)value; break;							
				        case "MandatorId": this.str().MandatorId = (string)value; break;							
                    }
                }
                else
                {
                    // A typed value is assigned only when its type matches the column; a value of
                    // another type, such as a long for NodeType, leaves the column as it was. The
                    // string columns have no case here, so a non-string value for them is ignored.
                    switch (name)
                    {
						case "NodeId":
						
							if (value == null || value is System.Guid)					
								this.NodeId = (System.Nullable<System.Guid>)value;
							this.OnPropertyChanged("NodeId");
							break;								
						case "ParentId":
						
							if (value == null || value is System.Guid)					
								this.ParentId = (System.Nullable<System.Guid>)value;
							this.OnPropertyChanged("ParentId");
							break;
						case "NodeType":
						
							if (value == null || value is System.Int32)					
								this.NodeType = (System.Nullable<System.Int32>)value;
							this.OnPropertyChanged("NodeType");
							break;
						case "AccountId":
						
							if (value == null || value is System.Guid)					
								this.AccountId = (System.Nullable<System.Guid>)value;
							this.OnPropertyChanged("AccountId");
							break;
						case "MandatorId":
						
							if (value == null || value is System.Int32)					
								this.MandatorId = (System.Nullable<System.Int32>)value;
							this.OnPropertyChanged("MandatorId");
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
		#endregion
		

		#endregion

		#region esStrings
		/// <summary>
		/// Created once per entity and cached; esstrings is NonSerialized, so it is rebuilt after
		/// deserialization.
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
		/// Provides a text view over the entity's columns: getters format values as strings and
		/// setters parse strings back into the typed properties.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esEDocNode entity)
			{
				this.entity = entity;
			}

            public System.String NodeId
			{
				get
				{
                    // Convert.ToString of a null boxed Guid gives an empty string.
                    return System.Convert.ToString(entity.NodeId);
					
				}
				
				set
				{
					// A null or empty string clears the key, as for ParentId and AccountId; a
					// malformed string throws.
					entity.NodeId = String.IsNullOrEmpty(value) ? (Guid?)null : new System.Guid(value);
				}
				
			}
		
            public System.String ParentId
			{
				get
				{
				    System.Nullable<System.Guid> data = entity.ParentId;
					// A null Guid reads as an empty string, and assigning an empty string back
					// stores null again.
					return (data == null) ? String.Empty : System.Convert.ToString(data);
					
				}
				
				set
				{
                    entity.ParentId = String.IsNullOrEmpty(value) ? (Guid?)null : new System.Guid(value);
				}
				
			}
		
            public System.String Name
			{
				get
				{
                    return System.Convert.ToString(entity.Name);
					
				}
				
				set
				{
					entity.Name = System.Convert.ToString(value);
				}
				
			}
		
            public System.String ValnerelClearingNo
			{
				get
				{
				    System.String data = entity.ValnerelClearingNo;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
					
				}
				
				set
				{
                    // A null stays null; any other string is stored as given.
                    entity.ValnerelClearingNo = (value == null) ? null : System.Convert.ToString(value);
				}
				
			}
		
            public System.String NodeType
			{
				get
				{
                    return System.Convert.ToString(entity.NodeType);
					
				}
				
				set
				{
					// A null or empty string clears the column.
					entity.NodeType = String.IsNullOrEmpty(value) ? (int?)null : System.Convert.ToInt32(value);
				}
				
			}
		
            public System.String RessourceId
			{
				get
				{
				    System.String data = entity.RessourceId;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
					
				}
				
				set
				{
                    entity.RessourceId = (value == null) ? null : System.Convert.ToString(value);
				}
				
			}
		
            public System.String AccountId
			{
				get
				{
				    System.Nullable<System.Guid> data = entity.AccountId;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
					
				}
				
				set
				{
                    entity.AccountId = String.IsNullOrEmpty(value) ? (Guid?)null : new System.Guid(value);
				}
				
			}
		
            public System.String MandatorId
			{
				get
				{
                    return System.Convert.ToString(entity.MandatorId);
					
				}
				
				set
				{
					// Non-numeric text throws FormatException and values outside the Int32 range
					// throw OverflowException.
					entity.MandatorId = String.IsNullOrEmpty(value) ? (int?)null : System.Convert.ToInt32(value);
				}
				
			}
			
			/// <summary>
			/// The entity every property reads and writes; set once by the constructor.
			/// </summary>
			private esEDocNode entity;
		}
		#endregion
		
		#region Query Logic
		/// <summary>
		/// Column metadata comes from EDocNodeMetadata; SetProperty uses it to recognize property
		/// names.
		/// </summary>
		protected override EntitySpaces.Interfaces.IMetadata Meta
		{
			get { return EDocNodeMetadata.Meta(); }
		}
		
		[IgnoreDataMember]
		private EDocNodeQuery query;		
		/// <summary>
		/// Created and initialized on first access, so callers can add conditions before calling
		/// Load.
		/// </summary>
		public EDocNodeQuery Query
		{
			get
			{			
				if(this.query == null)
				{
					this.query = new EDocNodeQuery();
					this.InitQuery(query);
				} 
				
				return this.query;
			}
		}
		
		/// <summary>
		/// Replaces the cached query with the one given, so Query returns it afterwards, then loads
		/// through it.
		/// </summary>
		public bool Load(EDocNodeQuery query)
		{		
			this.query = query;
			
			this.InitQuery(this.query);

			return this.Query.Load();
		}
		
		/// <summary>
		/// Routes load results to OnQueryLoaded and lends this entity's connection only when the
		/// query has none of its own.
		/// </summary>
		protected void InitQuery(EDocNodeQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			if(!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}
		}

		#endregion
		
		/// <summary>
		/// Cached related Mandator, cleared by the MandatorId setter when the key changes.
		/// </summary>
		[CLSCompliant(false)]
		protected internal Mandator _UpToMandatorByMandatorId;
		
		#region esDataRequest
			
		[NonSerialized]
		private esEDocNode.esStrings esstrings;
			
		#endregion
			
	}
}
