/*
 * Base entity for one MandatorUser row, identified by the pair MandatorId and UserId.
 * LoadByPrimaryKey picks a dynamic query or the stored procedure named in the provider metadata,
 * based on the connection's access type or the type passed in. The two keys are exposed as
 * nullable Int32 properties; changing either one clears the cached parent reference and raises
 * change notifications. SetProperty takes untyped values and sends strings through the nested
 * esStrings helper, which parses text into the typed properties.
 */
using System;  
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Data.SqlTypes;
using System.Runtime.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[DataContract]
	public abstract class esMandatorUser : esEntity
	{
		#region Foreign Key Properties
		
		/// <summary>
		/// Cached parent rows; each is nulled by its key's setter when the key value changes.
		/// </summary>
		[CLSCompliant(false)]
		protected internal Mandator _UpToMandatorByMandatorId;
		[CLSCompliant(false)]
		protected internal User _UpToUserByUserId;

		#endregion

		#region Constructor
		public esMandatorUser()
		{
		}
		#endregion

		#region LoadBy... Methods
		public virtual bool LoadByPrimaryKey(System.Int32 mandatorId, System.Int32 userId)
		{
			// Uses the access type of the entity's own connection: DynamicSQL builds a query, and
			// any other type calls the stored procedure.
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(mandatorId, userId);
			else
				return LoadByPrimaryKeyStoredProcedure(mandatorId, userId);
		}

		/// <summary>
		/// Same as above, but the caller chooses the access type instead of the connection.
		/// </summary>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Int32 mandatorId, System.Int32 userId)
		{
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(mandatorId, userId);
			else
				return LoadByPrimaryKeyStoredProcedure(mandatorId, userId);
		}
		
		private bool LoadByPrimaryKeyDynamic(System.Int32 mandatorId, System.Int32 userId)
		{
			MandatorUserQuery query = new MandatorUserQuery();
			// Both key conditions go into one Where, so only the row with this exact pair matches;
			// the result of Load is returned.
			query.Where(query.MandatorId == mandatorId, query.UserId == userId);
			return this.Load(query);
		}
		
		private bool LoadByPrimaryKeyStoredProcedure(System.Int32 mandatorId, System.Int32 userId)
		{
			esParameters parms = new esParameters();
			// These names must match the parameters of the stored procedure named by
			// spLoadByPrimaryKey.
			parms.Add("MandatorId", mandatorId);
			parms.Add("UserId", userId);
			// The stored-procedure name is run with query type StoredProcedure, so the provider
			// calls the procedure with the named parameters.
			return base.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		} 
		#endregion

		#region Properties

		[DataMember(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Int32> MandatorId
		{
			get
			{
				return base.GetSystemInt32("MandatorId");
			}
			
			set
			{
				// The cached parent is cleared and the notifications raised only when
				// SetSystemInt32 returns true; writing the same value again does neither.
				if(base.SetSystemInt32("MandatorId", value))
				{
					this._UpToMandatorByMandatorId = null;
					this.OnPropertyChanged("UpToMandatorByMandatorId");
					OnPropertyChanged("MandatorId");
				}
			}
		}

		[DataMember(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Int32> UserId
		{
			get
			{
				return base.GetSystemInt32("UserId");
			}
			
			set
			{
				if(base.SetSystemInt32("UserId", value))
				{
					this._UpToUserByUserId = null;
					this.OnPropertyChanged("UpToUserByUserId");
					OnPropertyChanged("UserId");
				}
			}
		}

		/// <summary>
		/// Applies values in the dictionary's key order; an unknown name throws partway through,
		/// and values already applied stay set.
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
			// A name is tried first as a mapped property, then as an extra column already on the
			// entity; if neither matches, it throws.
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// Null and strings go through the string accessors; null or empty text stores
				// null, other text converts with Convert.ToInt32.
				if(value == null || value is string)
				{
					switch (name)
					{
				case "MandatorId":				this.str().MandatorId = (string)value; break;
				case "UserId":				this.str().UserId = (string)value; break;
					}
				}
				else
				{
					switch (name)
					{
				case "MandatorId":				
						// A non-null value that is not an Int32, such as a boxed long, is not
						// assigned, but OnPropertyChanged is still raised.
						if(value == null || value is System.Int32)
							this.MandatorId = (System.Nullable<System.Int32>)value;
						OnPropertyChanged("MandatorId");
						break;
				case "UserId":				
						if(value == null || value is System.Int32)
							this.UserId = (System.Nullable<System.Int32>)value;
						OnPropertyChanged("UserId");
						break;
					}
				}
			}
			else if (this.ContainsColumn(name))
			{
				// Covers columns outside the metadata that are already present on the entity, such
				// as extra columns.
				this.SetColumn(name, value);
			}
			else
			{
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}
		
		/// <summary>
		/// Creates the helper on first use and reuses it afterward.
		/// </summary>
		public esStrings str()
		{
		    if (this.esstrings == null)
			{
				this.esstrings = new esStrings(this);
			}
		
			return this.esstrings;
		}
		
		#region esStrings
		
		public sealed class esStrings
		{
			public esStrings(esMandatorUser entity)
			{
				this.entity = entity;
			}
			
			public System.String MandatorId
			{
				get
				{
					// A null key gives an empty string, because Convert.ToString returns "" for
					// null.
					return Convert.ToString(entity.MandatorId);
				}
				set 
				{
					// "42" sets 42, null or "" sets null, and text that is not a number, such as
					// "abc", makes Convert.ToInt32 throw FormatException.
					entity.MandatorId = string.IsNullOrEmpty(value) ? (System.Nullable<System.Int32>)null : Convert.ToInt32(value);
				}
			}
			public System.String UserId
			{
				get
				{
					return Convert.ToString(entity.UserId);
				}
				set 
				{
					entity.UserId = string.IsNullOrEmpty(value) ? (System.Nullable<System.Int32>)null : Convert.ToInt32(value);
				}
			}
			private esMandatorUser entity;
		}
		
		/// <summary>
		/// Not serialized; str() recreates it when needed after deserialization.
		/// </summary>
		[NonSerialized]
		private esStrings esstrings;
		#endregion
		
		#endregion

		protected override IMetadata Meta
		{
			get
			{
				return MandatorUserMetadata.Meta();
			}
		}
		
		#region Query Logic
		/// <summary>
		/// Sends the query's load callback to this entity and gives the query this entity's
		/// connection, unless it already has one.
		/// </summary>
		protected void InitQuery(MandatorUserQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;

			if(!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}
		}
		
		#region Properties
		[System.Runtime.Serialization.IgnoreDataMember]
		private MandatorUserQuery query;
	
		/// <summary>
		/// Created and initialized on first read; Load can replace it.
		/// </summary>
		public MandatorUserQuery Query
		{
			get
			{
				if(this.query == null)
				{
					this.query = new MandatorUserQuery();
					this.InitQuery(this.query);
				}

				return this.query;
			}
		}
		#endregion

		
		
		/// <summary>
		/// Stores the caller's query as this entity's query, initializes it, and runs it; a
		/// connection already set on that query is kept.
		/// </summary>
		public bool Load(MandatorUserQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}

		#endregion
	}
}
