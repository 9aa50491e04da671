/*
 * Abstract base for a PainPerMandator entity with four columns: a Guid key, MsgId, MandatorId and
 * LastDueDate. LoadByPrimaryKey picks either a dynamic query or the stored procedure named in
 * metadata. The typed properties read and write through the base column storage and raise change
 * notifications only when the Set call reports a change. SetProperty sends string or null values
 * through the esStrings view, which parses them, and typed values through the typed properties;
 * names that are not properties go to extra columns or raise an exception. The Query property and
 * Load share one stored query, wired by InitQuery to this entity's load callback and connection.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[DataContract]
	public abstract class esPainPerMandator : esEntity
	{
		// ##BEGIN [Assoc-Block] Many-To-One
		[CLSCompliant(false)]
		protected internal Mandator _UpToMandatorByMandatorId;
		// ##END [Assoc-Block] Many-To-One
	
		#region esConstructors
	
		public esPainPerMandator()
		{
		}
		#endregion
	
		/// <summary>
		/// Loads an entity from the datasource by the table's Primary Key.
		/// </summary>
		/// <param name="painPerMandatorId">PainPerMandatorId</param>
		/// <returns>
		///   <para>Returns true on success (found),</para>
		///	  <para>Returns false on not-found,</para>
		///	  <para>Will throw an exception on failure.</para>
		/// </returns>
		public virtual bool LoadByPrimaryKey(System.Guid painPerMandatorId)
		{
			// Any access type other than DynamicSQL takes the stored-procedure path.
			if (base.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return this.LoadByPrimaryKeyDynamic(painPerMandatorId);
			else
				return this.LoadByPrimaryKeyStoredProcedure(painPerMandatorId);
		}

		/// <summary>
		/// Loads an entity from the datasource by the table's Primary Key.
		/// </summary>
		/// <param name="painPerMandatorId">PainPerMandatorId</param>
		/// <param name="sqlAccessType">Hint for the DAL to use a particular mode "DynamicSQL = Use a dynamic query" or "StoredProcedure = Use a sp"</param>
		/// <returns>
		///   <para>Returns true on success (found),</para>
		///	  <para>Returns false on not-found,</para>
		///	  <para>Will throw an exception on failure.</para>
		/// </returns>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Guid painPerMandatorId)
		{
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return this.LoadByPrimaryKeyDynamic(painPerMandatorId);
			else
				return this.LoadByPrimaryKeyStoredProcedure(painPerMandatorId);
		}

		private bool LoadByPrimaryKeyDynamic(System.Guid painPerMandatorId)
		{
			PainPerMandatorQuery query = new PainPerMandatorQuery();
			// Load replaces this entity's stored query with this one.
			query.Where(query.PainPerMandatorId == painPerMandatorId);
			return this.Load(query);
		}
	
		private bool LoadByPrimaryKeyStoredProcedure(System.Guid painPerMandatorId)
		{
			esParameters parms = new esParameters();
			// The parameter name has to match the key parameter of the procedure named in
			// spLoadByPrimaryKey.
			parms.Add("PainPerMandatorId", painPerMandatorId);
			return base.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}	
	
		#region Properties
	
			
		/// <summary>
		/// Maps to PainPerMandator.PainPerMandatorId
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Guid? PainPerMandatorId
		{
			get
			{
				return base.GetSystemGuid(PainPerMandatorMetadata.ColumnNames.PainPerMandatorId);
			}
			
			set
			{
				// The Set call returns whether the value changed, so assigning the current value
				// raises no notification.
				if(base.SetSystemGuid(PainPerMandatorMetadata.ColumnNames.PainPerMandatorId, value))
					this.OnPropertyChanged(PainPerMandatorMetadata.PropertyNames.PainPerMandatorId);
			}
		}
	
		/// <summary>
		/// Maps to PainPerMandator.MsgId
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String MsgId
		{
			get
			{
				return base.GetSystemString(PainPerMandatorMetadata.ColumnNames.MsgId);
			}
			
			set
			{
				if(base.SetSystemString(PainPerMandatorMetadata.ColumnNames.MsgId, value))
					this.OnPropertyChanged(PainPerMandatorMetadata.PropertyNames.MsgId);
			}
		}
	
		/// <summary>
		/// Maps to PainPerMandator.MandatorId
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Int32? MandatorId
		{
			get
			{
				return base.GetSystemInt32(PainPerMandatorMetadata.ColumnNames.MandatorId);
			}
			
			set
			{
				if(base.SetSystemInt32(PainPerMandatorMetadata.ColumnNames.MandatorId, value))
				{
					// Clears the cached Mandator and notifies for the association as well as for
					// MandatorId.
					this._UpToMandatorByMandatorId = null;
					this.OnPropertyChanged("UpToMandatorByMandatorId");
					this.OnPropertyChanged(PainPerMandatorMetadata.PropertyNames.MandatorId);
				}
			}
		}
	
		/// <summary>
		/// Maps to PainPerMandator.LastDueDate
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.DateTime? LastDueDate
		{
			get
			{
				return base.GetSystemDateTime(PainPerMandatorMetadata.ColumnNames.LastDueDate);
			}
			
			set
			{
				if(base.SetSystemDateTime(PainPerMandatorMetadata.ColumnNames.LastDueDate, value))
					this.OnPropertyChanged(PainPerMandatorMetadata.PropertyNames.LastDueDate);
			}
		}
		#endregion

		
		#region String Properties

		#region SetProperties 

        public override void SetProperties(IDictionary values)
        { 
			// Each key is cast to string, so a dictionary with a non-string key throws
			// InvalidCastException.
			foreach (string propertyName in values.Keys) 
			{	
				this.SetProperty(propertyName, values[propertyName]);
			}
		}
			
		public override void SetProperty(string name, object value)
		{
			// Metadata decides whether the name is a mapped property; a name that is not fails
			// this check.
			if(this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// Null takes the string branch. Example: SetProperty("MandatorId", null) sets
				// str().MandatorId to null, which becomes a null MandatorId.
				if(value == null || value is string)
				{
					switch (name)
					{
					
					case "PainPerMandatorId" : this.str().PainPerMandatorId = (string)value; break;
							
					case "MsgId" : this.str().MsgId = (string)value; break;
							
					case "MandatorId" : this.str().MandatorId = (string)value; break;
							
					case "LastDueDate" : this.str().LastDueDate = (string)value; break;
							
						default:
							break;
					}
				}
				else
				{
					// Typed values are assigned only when their type matches. Example: a long for
					// "MandatorId" is not assigned, but OnPropertyChanged("MandatorId") still
					// fires. A non-string MsgId falls to default and is ignored.
					switch (name)
					{
					
					case "PainPerMandatorId" :
							if (value == null || value is System.Guid)
								this.PainPerMandatorId = (System.Guid?)value;
							OnPropertyChanged("PainPerMandatorId");
							break;
						
					case "MandatorId" :
							if (value == null || value is System.Int32)
								this.MandatorId = (System.Int32?)value;
							OnPropertyChanged("MandatorId");
							break;
						
					case "LastDueDate" :
							if (value == null || value is System.DateTime)
								this.LastDueDate = (System.DateTime?)value;
							OnPropertyChanged("LastDueDate");
							break;
						
						default:
							break;
					}
				}	
			}	
			else if(base.ContainsColumn(name))
			{
				base.SetColumn(name, value);
			}
			else
			{
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}
		#endregion
		
		/// <summary>
		/// Created once per entity and reused.
		/// </summary>
		public esStrings str()
		{
			if (esstrings == null)
			{
				esstrings = new esStrings(this);
			}

			return esstrings;
		}
		

		#region esStrings Class (Public)
		
		/// <summary>
		/// A string view of the entity's columns. Getters turn null into an empty string, and
		/// setters parse text into the typed properties.
		/// </summary>
		public sealed class esStrings
		{
			private esPainPerMandator entity;
			public esStrings(esPainPerMandator entity)
			{
				this.entity = entity;
			}
			
		
			public System.String PainPerMandatorId
			{
				get
				{
					System.Guid? data = entity.PainPerMandatorId;
					// Guid.ToString gives the default hyphenated format, which new Guid(string) in
					// the setter accepts back.
					return data == null ? System.String.Empty : data.Value.ToString();
				}
				
				set
				{
					// Empty or null text gives a null key; text that is not a valid Guid makes the
					// Guid constructor throw FormatException.
					entity.PainPerMandatorId = string.IsNullOrEmpty(value) ? (System.Guid?)null : new System.Guid(value);
				}
			}
		
			public System.String MsgId
			{
				get
				{
					System.String data = entity.MsgId;
					return data == null ? System.String.Empty : data.ToString();
				}
				
				set
				{
					entity.MsgId = value == null ? (System.String)null : System.Convert.ToString(value);
				}
			}
		
			public System.String MandatorId
			{
				get
				{
					System.Int32? data = entity.MandatorId;
					return data == null ? System.String.Empty : data.Value.ToString();
				}
				
				set
				{
					// Empty text gives null. Otherwise Convert.ToInt32 parses with the current
					// culture, so "abc" throws FormatException and "3000000000" throws
					// OverflowException.
					entity.MandatorId = string.IsNullOrEmpty(value) ? (System.Int32?)null : System.Convert.ToInt32(value);
				}
			}
		
			public System.String LastDueDate
			{
				get
				{
					System.DateTime? data = entity.LastDueDate;
					return data == null ? System.String.Empty : data.Value.ToString();
				}
				
				set
				{
					// Only null maps to null here. An empty string reaches Convert.ToDateTime,
					// which throws FormatException, and parsing follows the current culture.
					entity.LastDueDate = value == null ? (System.DateTime?)null : System.Convert.ToDateTime(value);
				}
			}
		}
		#endregion

		/// <summary>
		/// Not serialized, so a deserialized entity builds a new view on its first str() call.
		/// </summary>
		[NonSerialized]
		private esStrings esstrings = null;

		#endregion		

		#region IEsEntity Members

		protected override IMetadata Meta
		{
			get
			{
				// Every entity of this type shares the one metadata instance.
				return PainPerMandatorMetadata.Meta();
			}
		}
		
		#endregion
		
		public PainPerMandatorQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new PainPerMandatorQuery();
					this.InitQuery(query);
				}
				return this.query;
			}
		}

		/// <summary>
		/// Because this.query is set first, the Query getter below returns the given query rather
		/// than creating a new one.
		/// </summary>
		public bool Load(PainPerMandatorQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}

		protected void InitQuery(PainPerMandatorQuery query)
		{
			// Query results come back to this entity through OnQueryLoaded.
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			// A connection already set on the query is kept; only a query without one gets the
			// entity's connection.
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}
		}
		
		[IgnoreDataMember]
		private PainPerMandatorQuery query;
		
	}
}
